public partial class partnerlogin
{
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    protected global::System.Web.UI.WebControls.TextBox txtpartnerid;
    protected global::System.Web.UI.WebControls.TextBox txtpwd;
    protected global::System.Web.UI.WebControls.Label wrongpass;
    protected global::System.Web.UI.WebControls.Button btnlogin;
}
