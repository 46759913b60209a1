public partial class Admin_ManagePriceCollection
{
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    protected global::System.Web.UI.WebControls.TextBox txtDefineUserCount1;
    protected global::System.Web.UI.WebControls.TextBox txtPrice1;
    protected global::System.Web.UI.WebControls.TextBox txtDefineUserCount2;
    protected global::System.Web.UI.WebControls.TextBox txtPrice2;
    protected global::System.Web.UI.WebControls.TextBox txtDefineUserCount3;
    protected global::System.Web.UI.WebControls.TextBox txtPrice3;
    protected global::System.Web.UI.WebControls.TextBox txtDefineUserCount4;
    protected global::System.Web.UI.WebControls.TextBox txtPrice4;
    protected global::System.Web.UI.WebControls.TextBox txtDefineUserCount5;
    protected global::System.Web.UI.WebControls.TextBox txtPrice5;
    protected global::System.Web.UI.WebControls.TextBox txtDefineUserCount6;
    protected global::System.Web.UI.WebControls.TextBox txtPrice6;
}
