public partial class LoanNew
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl loanList;
    protected global::System.Web.UI.WebControls.DropDownList ddlLoanStatus;
    protected global::System.Web.UI.WebControls.Button Btnadd;
    protected global::System.Web.UI.WebControls.TextBox txtFromDate;
    protected global::System.Web.UI.WebControls.TextBox txtToDate;
    protected global::System.Web.UI.WebControls.Button btnSearchDate;
    protected global::System.Web.UI.WebControls.Button btnExportPdf;
    protected global::System.Web.UI.WebControls.Label lblTotalRecords;
    protected global::System.Web.UI.WebControls.Label lblNoData;
    protected global::System.Web.UI.WebControls.GridView gvLoans;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl loanForm;
    protected global::System.Web.UI.WebControls.Label lblLoanFormTitle;
    protected global::System.Web.UI.WebControls.HiddenField hdnLoanId;
    protected global::System.Web.UI.WebControls.TextBox txtLoanName;
    protected global::System.Web.UI.WebControls.DropDownList ddlEmployee;
    protected global::System.Web.UI.WebControls.DropDownList ddlLoanType;
    protected global::System.Web.UI.WebControls.TextBox txtAmount;
    protected global::System.Web.UI.WebControls.TextBox txtIntRate;
    protected global::System.Web.UI.WebControls.TextBox txtTerm;
    protected global::System.Web.UI.WebControls.TextBox txtStartFrom;
    protected global::System.Web.UI.WebControls.TextBox txtTotalAmount;
    protected global::System.Web.UI.HtmlControls.HtmlButton btnSave;
    protected global::System.Web.UI.WebControls.Button btnCancel;
}
