public partial class ReportViewer
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl ReportViewer12;
    protected global::Microsoft.Reporting.WebForms.ReportViewer ReportViewer1;
}
