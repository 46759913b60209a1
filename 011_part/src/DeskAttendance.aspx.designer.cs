public partial class DeskAttendance
{
    protected global::System.Web.UI.WebControls.TextBox txtempcode;
    protected global::System.Web.UI.WebControls.TextBox TxtemployeeName;
    protected global::System.Web.UI.WebControls.TextBox txtDepartment;
    protected global::System.Web.UI.WebControls.TextBox txtdesignation;
    protected global::System.Web.UI.WebControls.HiddenField HiddenField1;
    protected global::System.Web.UI.WebControls.Button BtnSave;
    protected global::System.Web.UI.WebControls.Button Button3;
    protected global::System.Web.UI.WebControls.Label LblResult;
    protected global::System.Web.UI.WebControls.GridView Grid1;
}
