public partial class StaffLogReportWithPhoto
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl approvemanualpunch;
    protected global::System.Web.UI.WebControls.TextBox txtdate;
    protected global::System.Web.UI.WebControls.Panel Panel6;
    protected global::Heidarpour.WebControlUI.DatePicker txtdate1;
    protected global::System.Web.UI.WebControls.Button Btnadd;
    protected global::System.Web.UI.WebControls.Button Button1;
    protected global::System.Web.UI.WebControls.GridView Grid1;
}
