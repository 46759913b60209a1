public partial class ReportViewer_vietnamese
{
    protected global::System.Web.UI.WebControls.Button cmdsave;
    protected global::System.Web.UI.WebControls.Button cmdcancel;
    protected global::Microsoft.Reporting.WebForms.ReportViewer ReportViewer1;
}
