public partial class RSS
{
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    protected global::System.Web.UI.WebControls.DropDownList DropDownList1;
    protected global::System.Web.UI.WebControls.FileUpload FileUpload1;
    protected global::System.Web.UI.WebControls.Button UploadExl;
    protected global::System.Web.UI.WebControls.Label msg;
    protected global::System.Web.UI.WebControls.GridView GridView1;
    protected global::System.Web.UI.WebControls.Button UploadExl0;
    protected global::System.Web.UI.WebControls.TextBox txtserialno;
    protected global::System.Web.UI.WebControls.TextBox TxtRemark;
    protected global::System.Web.UI.WebControls.Button Button1;
}
