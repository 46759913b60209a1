public partial class RealtimeLogView
{
    protected global::System.Web.UI.WebControls.Label StatusTxt;
    protected global::System.Web.UI.WebControls.Image UserPhoto;
    protected global::System.Web.UI.WebControls.Label LblEnrollID;
    protected global::System.Web.UI.WebControls.Label LblDatetime;
    protected global::System.Web.UI.WebControls.Label LblDeviceName;
    protected global::System.Web.UI.WebControls.Label LblSerialNo;
    protected global::System.Web.UI.WebControls.GridView gvLog;
}
