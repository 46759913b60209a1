public partial class empLeaveApproval
{
    protected global::System.Web.UI.WebControls.TextBox txtpaycode;
    protected global::System.Web.UI.WebControls.TextBox txtName;
    protected global::System.Web.UI.WebControls.TextBox txtcardno;
    protected global::System.Web.UI.WebControls.TextBox txtfarther;
    protected global::System.Web.UI.WebControls.TextBox TxtEmail;
    protected global::System.Web.UI.WebControls.TextBox txtdesignation;
    protected global::System.Web.UI.WebControls.TextBox txtcompnay;
    protected global::System.Web.UI.WebControls.TextBox txtdepartment;
    protected global::System.Web.UI.WebControls.DropDownList cboleavename;
    protected global::System.Web.UI.WebControls.TextBox txtfromdate;
    protected global::System.Web.UI.WebControls.TextBox txtdateto;
    protected global::System.Web.UI.WebControls.RadioButton cboquarter;
    protected global::System.Web.UI.WebControls.RadioButton cbohalfday;
    protected global::System.Web.UI.WebControls.RadioButton cbothreefourth;
    protected global::System.Web.UI.WebControls.RadioButton cbofullday;
    protected global::System.Web.UI.WebControls.TextBox txtreason;
    protected global::System.Web.UI.WebControls.TextBox Txtremark;
    protected global::System.Web.UI.WebControls.DropDownList cboStatus;
    protected global::System.Web.UI.WebControls.Button cmdsave;
    protected global::System.Web.UI.WebControls.Button cmdcancel;
}
