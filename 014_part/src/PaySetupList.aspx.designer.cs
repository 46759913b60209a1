public partial class PaySetupList
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl paysetuplist12;
    protected global::System.Web.UI.WebControls.Label lblEmployeeListInSalary;
    protected global::System.Web.UI.WebControls.Button BtnAdd;
    protected global::System.Web.UI.WebControls.Button BtnDel;
    protected global::System.Web.UI.WebControls.Button Button1;
    protected global::System.Web.UI.WebControls.GridView Grid1;
}
