public partial class DailyAccessActivity
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl dailyaccessactivity;
    protected global::System.Web.UI.WebControls.GridView GridView1;
}
