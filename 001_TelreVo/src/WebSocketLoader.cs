using System;
using System.Configuration;
using System.Linq;
using Newtonsoft.Json.Linq;
using SuperWebSocket;

/// <summary>
/// The device families this installation serves and its licence kind, and the WebSocket server
/// that RT-series devices connect to. The model lists hold
/// quoted model names ('M60','M70') for SQL IN lists; devicemodel picks the edition's family.
/// </summary>
public static partial class WebSocketLoader
{
    public static int devicemodel = 0;
    public static string Useraccess = "";
    public static string M60devicelist = "''";
    public static string Fcarddevicelist = "''";
    public static string Pafisdevicelist = "''";
    public static string Smakbiodevicelist = "''";
    public static string timmydevicelist = "''";
    public static string DefaultDevice = "''";
    private static WebSocketServer socketServer;

    /// <summary>
    /// Reads the model lists and the device family from the configuration.
    /// </summary>
    public static void loaddevice()
    {
        M60devicelist = ConfigurationManager.ConnectionStrings["M60devicelist"].ConnectionString;
        Fcarddevicelist = ConfigurationManager.ConnectionStrings["Fcarddevicelist"].ConnectionString;
        Pafisdevicelist = ConfigurationManager.ConnectionStrings["Pafisdevicelist"].ConnectionString;
        Smakbiodevicelist = ConfigurationManager.ConnectionStrings["Smakbiodevicelist"].ConnectionString;
        timmydevicelist = ConfigurationManager.ConnectionStrings["timmydevicelist"].ConnectionString;
        DefaultDevice = ConfigurationManager.ConnectionStrings["DefaultDevice"].ConnectionString;
        devicemodel = int.Parse(ConfigurationManager.ConnectionStrings["devicemodel"].ConnectionString);
    }

    /// <summary>
    /// The database that holds the device's status and command queue (the master database),
    /// made the current one for the FK command calls that follow.
    /// </summary>
    public static string devicestatus(string DeviceSrno)
    {
        Database._WF_APPLICATION = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
        return Database._WF_APPLICATION;
    }

    /// <summary>
    /// Starts the server the devices connect to, once. A device names itself with
    /// {"cmd":"reg","sn":"..."}; its session is then found by that serial number.
    /// </summary>
    public static void startsocket(int port)
    {
        if (socketServer != null)
        {
            return;
        }
        WebSocketServer server = new WebSocketServer();
        server.NewMessageReceived += (session, message) =>
        {
            JObject json = JObject.Parse(message);
            if ((string)json["cmd"] == "reg")
            {
                session.Items["sn"] = (string)json["sn"];
            }
        };
        if (server.Setup(port) && server.Start())
        {
            socketServer = server;
        }
    }

    public static WebSocketSession GetSessionByID(string DeviceSrno)
    {
        if (socketServer == null)
        {
            return null;
        }
        return socketServer.GetSessions(session => session.Items.ContainsKey("sn") && (string)session.Items["sn"] == DeviceSrno).FirstOrDefault();
    }

    /// <summary>
    /// Asks the device for the logs it has not sent yet.
    /// </summary>
    public static void getnewlog(string DeviceSrno)
    {
        GetSessionByID(DeviceSrno).Send(new JObject { { "cmd", "getnewlog" }, { "stn", true } }.ToString(Newtonsoft.Json.Formatting.None));
    }

    /// <summary>
    /// Asks the device for all its logs between two dates.
    /// </summary>
    public static void getalllog(string DeviceSrno, DateTime from, DateTime to)
    {
        GetSessionByID(DeviceSrno).Send(new JObject { { "cmd", "getalllog" }, { "stn", true }, { "from", from.ToString("yyyy-MM-dd") }, { "to", to.ToString("yyyy-MM-dd") } }.ToString(Newtonsoft.Json.Formatting.None));
    }
}
