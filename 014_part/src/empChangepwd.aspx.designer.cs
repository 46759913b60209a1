public partial class empChangepwd
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl empchangepassword;
    protected global::System.Web.UI.WebControls.Label lblChangePassword;
    protected global::System.Web.UI.WebControls.Label lblOldPassword;
    protected global::System.Web.UI.WebControls.Label lblNewPassword;
    protected global::System.Web.UI.WebControls.TextBox txtOld;
    protected global::System.Web.UI.WebControls.TextBox txtNew;
    protected global::System.Web.UI.WebControls.Button cmdsave;
    protected global::System.Web.UI.WebControls.Button cmdcancel;
}
