public partial class Persian_ReportViewer
{
    protected System.Web.UI.WebControls.Button cmdsave;
    protected System.Web.UI.WebControls.Button cmdcancel;
    protected Microsoft.Reporting.WebForms.ReportViewer ReportViewer1;
    protected System.Web.UI.HtmlControls.HtmlIframe frmPrint;
    protected System.Web.UI.WebControls.ObjectDataSource ObjectDataSource1;
}
