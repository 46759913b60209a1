public partial class AccountExpireMessage2
{
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    protected global::System.Web.UI.WebControls.Label acc;
    protected global::System.Web.UI.WebControls.Label Label1;
    protected global::System.Web.UI.WebControls.Label Label12;
    protected global::System.Web.UI.WebControls.LinkButton LinkButton1;
    protected global::System.Web.UI.WebControls.LinkButton LinkButton2;
    protected global::System.Web.UI.WebControls.LinkButton LinkButton3;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl div1;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl div2;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl div3;
    protected global::System.Web.UI.WebControls.Label Label2;
    protected global::System.Web.UI.WebControls.Label Label3;
    protected global::System.Web.UI.WebControls.Label Label4;
    protected global::System.Web.UI.WebControls.Label Label5;
}
