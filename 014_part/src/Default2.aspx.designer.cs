public partial class ReportViewer_Chinese
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl ReportViewer13;
    protected global::Microsoft.Reporting.WebForms.ReportViewer ReportViewer1;
}
