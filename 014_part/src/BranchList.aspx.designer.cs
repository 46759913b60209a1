public partial class BranchList
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl branchlist;
    protected global::System.Web.UI.WebControls.Label lblListofBranches;
    protected global::System.Web.UI.WebControls.Button Btnadd;
    protected global::System.Web.UI.WebControls.Button BtnDel;
    protected global::System.Web.UI.WebControls.Button Button1;
    protected global::System.Web.UI.WebControls.GridView Grid1;
}
