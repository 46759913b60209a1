public partial class Master
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl master12;
    protected global::System.Web.UI.WebControls.Label lblMasterReport;
    protected global::System.Web.UI.WebControls.Label lblSelectReport;
    protected global::System.Web.UI.WebControls.RadioButton optCompany;
    protected global::System.Web.UI.WebControls.Label Label1;
    protected global::System.Web.UI.WebControls.RadioButton optBranch;
    protected global::System.Web.UI.WebControls.Label Label2;
    protected global::System.Web.UI.WebControls.RadioButton optShiftDetails;
    protected global::System.Web.UI.WebControls.Label Label3;
    protected global::System.Web.UI.WebControls.RadioButton optEmployee;
    protected global::System.Web.UI.WebControls.Label Label4;
    protected global::System.Web.UI.WebControls.DropDownList DropDownList1;
    protected global::System.Web.UI.WebControls.RadioButton optLeaveType;
    protected global::System.Web.UI.WebControls.Label Label5;
    protected global::System.Web.UI.WebControls.RadioButton optDesignation;
    protected global::System.Web.UI.WebControls.Label Label6;
    protected global::System.Web.UI.WebControls.RadioButton optDepartment;
    protected global::System.Web.UI.WebControls.Label Label7;
    protected global::System.Web.UI.WebControls.RadioButton optHoliday;
    protected global::System.Web.UI.WebControls.Label Label8;
    protected global::System.Web.UI.WebControls.Button cmdsave;
    protected global::System.Web.UI.WebControls.Button cmdcancel;
}
