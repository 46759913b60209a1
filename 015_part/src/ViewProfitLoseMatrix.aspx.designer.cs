public partial class ViewProfitLoseMatrix
{
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl main123;
    protected global::System.Web.UI.WebControls.Label lblcompany;
    protected global::System.Web.UI.WebControls.GridView Grid1;
}
