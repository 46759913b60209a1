public partial class LeaveApplicationList
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl Leaveapplication;
    protected global::System.Web.UI.WebControls.Label lblLeaveApplicationList;
    protected global::System.Web.UI.WebControls.Button Btnadd;
    protected global::System.Web.UI.WebControls.Button Button1;
    protected global::System.Web.UI.WebControls.GridView Grid1;
}
