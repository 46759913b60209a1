public partial class DailyAbsentEmployee
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl dailyabsent123;
    protected global::System.Web.UI.WebControls.GridView Grid1;
}
