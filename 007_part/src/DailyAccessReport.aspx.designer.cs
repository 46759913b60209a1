public partial class DailyAccessReport
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl Dailyaccessreport12;
    protected global::System.Web.UI.WebControls.TextBox txtdate;
    protected global::System.Web.UI.WebControls.GridView GridView1;
}
