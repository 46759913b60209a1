public partial class Persian_ReportViewer
{
    protected System.Web.UI.WebControls.Button cmdsave;
    protected System.Web.UI.WebControls.Button cmdcancel;
    protected Microsoft.Reporting.WebForms.ReportViewer ReportViewer1;
    protected System.Web.UI.HtmlControls.HtmlGenericControl frmPrint; // Mono has no HtmlIframe
    protected System.Web.UI.WebControls.ObjectDataSource ObjectDataSource1;
}
