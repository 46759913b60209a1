public partial class Send_Sms
{
    protected global::System.Web.UI.HtmlControls.HtmlTextArea TextBox1;
    protected global::System.Web.UI.WebControls.FileUpload FileUpload1;
    protected global::System.Web.UI.WebControls.Button UploadExl;
    protected global::System.Web.UI.WebControls.Button Button1;
    protected global::System.Web.UI.WebControls.Button cmdcancel;
    protected global::System.Web.UI.WebControls.Label msg;
    protected global::System.Web.UI.WebControls.GridView GridView1;
}
