public partial class ConvenceClaimPage
{
    protected global::System.Web.UI.WebControls.TextBox Txtconvenceheadname;
    protected global::System.Web.UI.WebControls.TextBox txtamount;
    protected global::System.Web.UI.WebControls.FileUpload empcvfile;
    protected global::System.Web.UI.WebControls.Button Btnsave;
    protected global::System.Web.UI.WebControls.GridView Grid1;
}
