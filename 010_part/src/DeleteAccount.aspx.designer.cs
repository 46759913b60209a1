public partial class DeleteAccount
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl main130;
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    protected global::System.Web.UI.WebControls.Label lblbrand;
    protected global::System.Web.UI.WebControls.TextBox txtcorporateid;
    protected global::System.Web.UI.WebControls.TextBox txtuserName;
    protected global::System.Web.UI.WebControls.TextBox txtpassword;
    protected global::System.Web.UI.WebControls.Button cmdsave;
    protected global::System.Web.UI.WebControls.Label lblemail;
    protected global::System.Web.UI.WebControls.Label lblphoneno;
}
