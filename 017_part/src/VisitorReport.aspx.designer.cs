public partial class VisitorReport
{
    protected global::System.Web.UI.WebControls.TextBox txtfromdate;
    protected global::System.Web.UI.WebControls.TextBox txttodate;
    protected global::System.Web.UI.WebControls.ListBox cbobranch;
    protected global::System.Web.UI.WebControls.ListBox cbodepartment;
    protected global::System.Web.UI.WebControls.ListBox cbodesignation;
    protected global::System.Web.UI.WebControls.ListBox cboemployee;
    protected global::System.Web.UI.WebControls.TextBox txtContactNumber;
    protected global::System.Web.UI.WebControls.TextBox txtcompanyname;
    protected global::System.Web.UI.WebControls.GridView Grid1;
}
