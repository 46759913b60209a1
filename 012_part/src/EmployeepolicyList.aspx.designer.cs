public partial class EmployeepolicyList
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl Employeepolicylist;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl cardheadergreen;
    protected global::System.Web.UI.WebControls.Label lblListoftimingPoliciesEmployees;
    protected global::System.Web.UI.WebControls.Button BtnAdd;
    protected global::System.Web.UI.WebControls.Button BtnDel;
    protected global::System.Web.UI.WebControls.Button Button1;
    protected global::System.Web.UI.WebControls.GridView Grid1;
}
