public partial class mobilelogin
{
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    protected global::System.Web.UI.WebControls.TextBox txtmobile;
    protected global::System.Web.UI.WebControls.Label wrongpass;
    protected global::System.Web.UI.WebControls.Button btn_process;
}
