public partial class otpverify
{
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    protected global::System.Web.UI.WebControls.Label lblmob;
    protected global::System.Web.UI.HtmlControls.HtmlInputText first;
    protected global::System.Web.UI.HtmlControls.HtmlInputText second;
    protected global::System.Web.UI.HtmlControls.HtmlInputText third;
    protected global::System.Web.UI.HtmlControls.HtmlInputText fourth;
    protected global::System.Web.UI.HtmlControls.HtmlInputText fifth;
    protected global::System.Web.UI.HtmlControls.HtmlInputText sixth;
    protected global::System.Web.UI.WebControls.Label wrongpass;
    protected global::System.Web.UI.WebControls.LinkButton LinkButton1;
    protected global::System.Web.UI.WebControls.Button btn_process;
}
