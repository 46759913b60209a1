public partial class convence_Register
{
    protected global::System.Web.UI.HtmlControls.HtmlInputText txtdate;
    protected global::System.Web.UI.WebControls.TextBox Txtconvenceheadname;
    protected global::System.Web.UI.WebControls.TextBox txtamount;
    protected global::System.Web.UI.WebControls.FileUpload empcvfile;
    protected global::System.Web.UI.WebControls.GridView Grid1;
}
