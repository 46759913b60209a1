public partial class ActivityList
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl activitylist;
    protected global::System.Web.UI.WebControls.Button BtnAdd;
    protected global::System.Web.UI.WebControls.Button Button1;
    protected global::System.Web.UI.WebControls.GridView Grid1;
}
