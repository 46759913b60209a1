public partial class UploadManual_Punch
{
    protected global::System.Web.UI.WebControls.Label lblUploadManualPunchfromCSV;
    protected global::System.Web.UI.WebControls.Label lblDownloadFormatfromthisLink;
    protected global::System.Web.UI.WebControls.Label lblDownload;
    protected global::System.Web.UI.WebControls.Label lblTimeFormat;
    protected global::System.Web.UI.WebControls.FileUpload FileUpload1;
    protected global::System.Web.UI.WebControls.Button UploadExl;
    protected global::System.Web.UI.WebControls.Label msg;
    protected global::System.Web.UI.WebControls.GridView GridView1;
    protected global::System.Web.UI.WebControls.Button cmdShowReport;
    protected global::System.Web.UI.WebControls.Button btnClose;
}
