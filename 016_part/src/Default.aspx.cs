/*
 * Serves as an HTTP endpoint for devices connected as WebSocket sessions, each keyed by a serial
 * number. Each query-string action looks up the device's session through WebSocketLoader. It
 * writes "1" if the session exists and any requested command was issued, and "0" otherwise. The
 * actions run independently, so a request with several keys gets their digits joined; for example,
 * Devicesrno plus Download_Newlog for a connected device yields "11". The first non-postback load
 * also starts the socket server on the configured port.
 */
using System;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class _Default : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        int IPPort=0;

        // Everything below, including socket startup, runs only while the current year is below a
        // fixed cutoff; after that, the page writes nothing.
        if (DateTime.Now.Year < 2026)
        {
            try
            {
                if (Request.QueryString["Devicesrno"] != null)
                {
                    ConnectDevice(Request.QueryString["Devicesrno"].ToString());
                }
            }

            catch (Exception) { }

            try
            {
                if (Request.QueryString["Download_Newlog"] != null)
                {
                    Download_Newlog(Request.QueryString["Download_Newlog"].ToString());
                }
            }
            catch (Exception) { }

            try
            {
                if (Request.QueryString["Download_All_log"] != null)
                {
                    // If from_date or to_date is missing, ToString throws on null and the catch
                    // swallows it, so this action writes nothing at all.
                    Download_All_log(Request.QueryString["Download_All_log"].ToString(),Request.QueryString["from_date"].ToString(), Request.QueryString["to_date"].ToString());
                }
            }
            catch (Exception) { }
            if (IsPostBack == false)
            {
                // The port is stored as the ServerPort connection string; a non-numeric value
                // throws here, outside any try.
                IPPort = int.Parse(ConfigurationManager.ConnectionStrings["ServerPort"].ConnectionString);
                WebSocketLoader.startsocket(IPPort);
            }
        }
       
    }

    protected void Button1_Click(object sender, EventArgs e)
    {
        string ConstrFk = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
        try
        {
            // Selects the SQLconstr of an active user linked to one fixed machine serial whose
            // On_Date is under 400 days old; any exception is ignored.
            DataTable sdt = Database.ExecuteTextDataTable(ConstrFk, "Select u.SQLconstr as Domain  from  MachineDetails m,User_info u Where u.Active=1 and   Srno='ZX0006827500'   and m.loginID=u.Domain  and   DATEDIFF(DAY, u.On_Date , GETDATE()) <400");
        }
        catch (Exception dd)
        {
           
        }

    }

    public void Download_Newlog(string DeviceSrno)
    {
        string retval = "0";

        try
        {
            SuperWebSocket.WebSocketSession session = WebSocketLoader.GetSessionByID(DeviceSrno);
            // No session means the device is not connected, so no command is sent.
            if (session == null)
            { retval = "0"; }
            else
            {
                 WebSocketLoader.getnewlog(DeviceSrno);
                retval = "1";
            }
          
        }
        catch (Exception ee)
        { retval = "0"; }

        Response.Write(retval);
    }


    public void ConnectDevice(string DeviceSrno)
    {
        string retval = "0";

        try
        {
            SuperWebSocket.WebSocketSession session = WebSocketLoader.GetSessionByID(DeviceSrno);
            if (session == null)
            { retval = "0"; }
            else
            {
                retval = "1";
            }
         

        }
        catch (Exception ee)
        { retval = "0"; }

        Response.Write(retval);
    }

    public void Download_All_log(string DeviceSrno, string from_Date, string to_date)
    {
        string retval = "0";

        try
        {
            SuperWebSocket.WebSocketSession session = WebSocketLoader.GetSessionByID(DeviceSrno);
            if (session == null)
            { retval = "0"; }
            else
            {
                 // An unparsable date throws before the command is sent, and the catch then
                 // reports "0".
                 WebSocketLoader.getalllog(DeviceSrno, DateTime.Parse(from_Date), DateTime.Parse(to_date));
                retval = "1";
            }
           

        }
        catch (Exception ee)
        { retval = "0"; }

        Response.Write(retval);
    }


}
