public partial class Vtms
{
    protected global::System.Web.UI.WebControls.TextBox txtVisitorName;
    protected global::System.Web.UI.WebControls.TextBox txtVisitorCompany;
    protected global::System.Web.UI.WebControls.TextBox txtAddress;
    protected global::System.Web.UI.WebControls.TextBox txtContactNumber;
    protected global::System.Web.UI.WebControls.TextBox txtEmailaddress;
    protected global::System.Web.UI.WebControls.DropDownList cboIdProofCategory;
    protected global::System.Web.UI.WebControls.TextBox txtIdProof;
    protected global::System.Web.UI.WebControls.TextBox txtAccessories;
    protected global::System.Web.UI.WebControls.TextBox txtNumberofIssueCard;
    protected global::System.Web.UI.WebControls.DropDownList cbocarddvalidity;
    protected global::System.Web.UI.WebControls.DropDownList cboStatus;
    protected global::System.Web.UI.WebControls.DropDownList cboDeptid;
    protected global::System.Web.UI.WebControls.DropDownList cboDesigid;
    protected global::System.Web.UI.WebControls.DropDownList cboToMeet;
    protected global::System.Web.UI.WebControls.TextBox txtFloorNo;
    protected global::System.Web.UI.WebControls.TextBox visitper;
    protected global::System.Web.UI.WebControls.TextBox txtRemark;
    protected global::System.Web.UI.WebControls.HiddenField HiddenField1;
    protected global::System.Web.UI.WebControls.CheckBox CheckBox1;
    protected global::System.Web.UI.WebControls.GridView Grid1;
    protected global::System.Web.UI.WebControls.Label lblcompvisitpass;
    protected global::System.Web.UI.WebControls.Label lblgatepassno;
    protected global::System.Web.UI.WebControls.Label lbldate;
    protected global::System.Web.UI.WebControls.Label lbltime;
    protected global::System.Web.UI.WebControls.Label lblvisitorname;
    protected global::System.Web.UI.WebControls.Label lblcompany;
    protected global::System.Web.UI.WebControls.Label lblcontactno;
    protected global::System.Web.UI.WebControls.Label lbltomeet;
    protected global::System.Web.UI.WebControls.Label lbldepartment;
    protected global::System.Web.UI.WebControls.Label lbldesignation;
    protected global::System.Web.UI.WebControls.Label lblaccessories;
    protected global::System.Web.UI.WebControls.Label lblfloorno;
    protected global::System.Web.UI.WebControls.Label lblcardno;
    protected global::System.Web.UI.WebControls.Label lblperpose;
    protected global::System.Web.UI.WebControls.Label lblvalidtime;
}
