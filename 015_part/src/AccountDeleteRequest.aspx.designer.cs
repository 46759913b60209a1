public partial class AccountDeleteRequest
{
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    protected global::System.Web.UI.WebControls.DropDownList DropDownList1;
    protected global::System.Web.UI.WebControls.FileUpload FileUpload1;
    protected global::System.Web.UI.WebControls.Label msg;
    protected global::System.Web.UI.WebControls.GridView GridView1;
}
