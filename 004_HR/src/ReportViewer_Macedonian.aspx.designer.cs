public partial class ReportViewer_Macedonian
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl ReportViewer12;
    protected global::System.Web.UI.WebControls.Button cmdsave;
    protected global::System.Web.UI.WebControls.Button cmdcancel;
    protected global::Microsoft.Reporting.WebForms.ReportViewer ReportViewer1;
    protected global::System.Web.UI.WebControls.ObjectDataSource ObjectDataSource1;
}
