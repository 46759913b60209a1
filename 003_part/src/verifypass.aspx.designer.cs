public partial class verifypass
{
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    protected global::System.Web.UI.WebControls.Label phone;
    protected global::System.Web.UI.HtmlControls.HtmlInputPassword paswd;
    protected global::System.Web.UI.WebControls.Button btn_process;
    protected global::System.Web.UI.WebControls.LinkButton loginwithotp;
}
