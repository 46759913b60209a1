public partial class UploadFromUsb
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl uploadfromusb;
    protected global::System.Web.UI.WebControls.Label lblUploadFromUSB;
    protected global::System.Web.UI.WebControls.Label lblSelectModel;
    protected global::System.Web.UI.WebControls.DropDownList DropDownList1;
    protected global::System.Web.UI.WebControls.Label lblSelectFile;
    protected global::System.Web.UI.WebControls.FileUpload FileUpload1;
    protected global::System.Web.UI.WebControls.Label lblMachineNo;
    protected global::System.Web.UI.WebControls.TextBox txtmachineno;
    protected global::System.Web.UI.WebControls.Label lblFromDate;
    protected global::System.Web.UI.WebControls.TextBox txtfromData;
    protected global::Heidarpour.WebControlUI.DatePicker txtfromData1;
    protected global::System.Web.UI.WebControls.Label lblToDate;
    protected global::System.Web.UI.WebControls.TextBox txttoDate;
    protected global::Heidarpour.WebControlUI.DatePicker txttoDate1;
    protected global::System.Web.UI.WebControls.Button Button1;
    protected global::System.Web.UI.WebControls.Button cmdcancel0;
    protected global::System.Web.UI.WebControls.Button cmdcancel;
    protected global::System.Web.UI.WebControls.Label msg;
    protected global::System.Web.UI.WebControls.Label lblfolderpath;
    protected global::System.Web.UI.WebControls.ListBox ListBox1;
}
