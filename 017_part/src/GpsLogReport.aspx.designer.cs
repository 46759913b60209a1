public partial class GpsLogReport
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl approvemanualpunch;
    protected global::System.Web.UI.WebControls.TextBox txtdate;
    protected global::Heidarpour.WebControlUI.DatePicker txtdate1;
    protected global::System.Web.UI.WebControls.Panel Panel6;
    protected global::System.Web.UI.WebControls.GridView Grid1;
}
