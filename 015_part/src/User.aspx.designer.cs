public partial class Admin_User
{
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    protected global::System.Web.UI.WebControls.Label lblcompany;
    protected global::System.Web.UI.WebControls.Label txtTotalPresentEmployees;
    protected global::System.Web.UI.WebControls.Label LblPresent;
    protected global::System.Web.UI.WebControls.Label txtViewDetails1;
    protected global::System.Web.UI.WebControls.Label txtTotalEmployees;
    protected global::System.Web.UI.WebControls.Label lbltotalemp;
    protected global::System.Web.UI.WebControls.Label txtViewDetails2;
    protected global::System.Web.UI.WebControls.Label txtTotalAbsentEmployees;
    protected global::System.Web.UI.WebControls.Label LblAbsent;
    protected global::System.Web.UI.WebControls.Label txtViewDetails3;
    protected global::System.Web.UI.WebControls.Label txtTotalLateEmployees;
    protected global::System.Web.UI.WebControls.Label LblLAteArrival;
    protected global::System.Web.UI.WebControls.Label txtBlockList;
    protected global::System.Web.UI.WebControls.Label lblblockuser;
    protected global::System.Web.UI.WebControls.Label Label6;
    protected global::System.Web.UI.WebControls.TextBox txtfromdate;
    protected global::System.Web.UI.WebControls.TextBox txttodate;
    protected global::System.Web.UI.WebControls.Label Label1;
    protected global::System.Web.UI.WebControls.GridView Grid1;
}
