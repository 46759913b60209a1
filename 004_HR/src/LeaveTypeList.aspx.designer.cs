public partial class LeaveTypeList
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl Leavetypelist;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl cardheadergreen;
    protected global::System.Web.UI.WebControls.Label lblListofLeaveType;
    protected global::System.Web.UI.WebControls.Button BtnDel;
    protected global::System.Web.UI.WebControls.Button BtnCancel;
    protected global::System.Web.UI.WebControls.Button Button1;
    protected global::System.Web.UI.WebControls.GridView Grid1;
}
