public partial class Emp_ReportViewer
{
    protected global::System.Web.UI.WebControls.Button cmdsave;
    protected global::System.Web.UI.WebControls.Button cmdcancel;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl ReportViewer12;
    protected global::Microsoft.Reporting.WebForms.ReportViewer ReportViewer1;
}
