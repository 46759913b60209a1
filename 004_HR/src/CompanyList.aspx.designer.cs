public partial class CompanyList
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl companylist;
    protected global::System.Web.UI.WebControls.Button BtnAdd;
    protected global::System.Web.UI.WebControls.Button Button1;
    protected global::System.Web.UI.WebControls.GridView Grid1;
}
