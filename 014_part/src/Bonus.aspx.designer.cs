public partial class Bonus
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl branchlist;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl loanList;
    protected global::System.Web.UI.WebControls.DropDownList ddlBonusStatus;
    protected global::System.Web.UI.WebControls.Button Btnadd;
    protected global::System.Web.UI.WebControls.TextBox txtFromDate;
    protected global::System.Web.UI.WebControls.TextBox txtToDate;
    protected global::System.Web.UI.WebControls.Button btnExportPdf;
    protected global::System.Web.UI.WebControls.Label lblTotalRecords;
    protected global::System.Web.UI.WebControls.Label lblNoData;
    protected global::System.Web.UI.WebControls.GridView gvLoans;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl loanForm;
    protected global::System.Web.UI.WebControls.Label lblLoanFormTitle;
    protected global::System.Web.UI.WebControls.HiddenField hdnBonusID;
    protected global::System.Web.UI.WebControls.DropDownList ddlEmployee;
    protected global::System.Web.UI.WebControls.DropDownList ddlLoanType;
    protected global::System.Web.UI.WebControls.TextBox txtAmount;
    protected global::System.Web.UI.WebControls.TextBox txtStartFrom;
    protected global::System.Web.UI.WebControls.TextBox TxtRemark;
    protected global::System.Web.UI.HtmlControls.HtmlButton btnSave;
}
