public partial class adminlogin
{
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    protected global::System.Web.UI.WebControls.TextBox txtuser;
    protected global::System.Web.UI.WebControls.TextBox txtpwd;
    protected global::System.Web.UI.WebControls.Label wrongpass;
    protected global::System.Web.UI.WebControls.Button btnlogin;
}
