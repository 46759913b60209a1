public partial class forgetpasswd
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl main128;
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    protected global::System.Web.UI.WebControls.RadioButton rdcorp;
    protected global::System.Web.UI.WebControls.RadioButton rdem;
    protected global::System.Web.UI.WebControls.RadioButton rdmob;
    protected global::System.Web.UI.WebControls.RadioButton rdser;
    protected global::System.Web.UI.WebControls.TextBox txtloginname;
    protected global::System.Web.UI.WebControls.Button Button1;
    protected global::System.Web.UI.WebControls.Label dd;
    protected global::System.Web.UI.WebControls.HyperLink Pricelist;
    protected global::System.Web.UI.WebControls.Label lblphoneno;
    protected global::System.Web.UI.WebControls.Label lblemail;
}
