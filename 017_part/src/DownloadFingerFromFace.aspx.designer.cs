public partial class DownloadFingerFromFace
{
    protected global::System.Web.UI.Timer Timer;
    protected global::System.Web.UI.WebControls.DropDownList Device_List;
    protected global::System.Web.UI.WebControls.Label StatusTxt;
    protected global::System.Web.UI.WebControls.Image StatusImg;
    protected global::System.Web.UI.WebControls.Label UpdateTimeTxt;
    protected global::System.Web.UI.WebControls.Label LDev_ID;
    protected global::System.Web.UI.WebControls.Label LDev_Name;
    protected global::System.Web.UI.WebControls.Label LDev_Firmware;
    protected global::System.Web.UI.WebControls.Label LDev_Support;
}
