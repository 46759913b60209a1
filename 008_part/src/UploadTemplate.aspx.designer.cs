public partial class UploadTemplate
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl uploadtemplate;
    protected global::System.Web.UI.WebControls.DropDownList DropDownList1;
    protected global::System.Web.UI.WebControls.FileUpload FileUpload1;
    protected global::System.Web.UI.WebControls.Button UploadExl;
    protected global::System.Web.UI.WebControls.Label msg;
    protected global::System.Web.UI.WebControls.GridView GridView1;
    protected global::System.Web.UI.WebControls.Button cmdsave;
    protected global::System.Web.UI.WebControls.Button cmdcancel;
}
