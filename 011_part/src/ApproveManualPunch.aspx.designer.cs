public partial class ApproveManualPunch
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl approvemanualpunch;
    protected global::System.Web.UI.WebControls.Label lblGPSPunchListWithLocation;
    protected global::System.Web.UI.WebControls.Label lblSelectMonth;
    protected global::System.Web.UI.WebControls.TextBox txtdate;
    protected global::System.Web.UI.WebControls.Panel Panel6;
    protected global::Heidarpour.WebControlUI.DatePicker txtdate1;
    protected global::System.Web.UI.WebControls.CheckBox CheckBox1;
    protected global::System.Web.UI.WebControls.CheckBox CheckBox2;
    protected global::System.Web.UI.WebControls.Button Btnadd;
    protected global::System.Web.UI.WebControls.Button BtnDel;
    protected global::System.Web.UI.WebControls.Button Button2;
    protected global::System.Web.UI.WebControls.Button Button1;
    protected global::System.Web.UI.WebControls.GridView Grid1;
}
