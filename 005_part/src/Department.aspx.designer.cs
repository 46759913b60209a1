public partial class Department
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl department;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl cardheadergreen;
    protected global::System.Web.UI.WebControls.Label lblDepartmentDetails;
    protected global::System.Web.UI.WebControls.Label lblDepartmentName;
    protected global::System.Web.UI.WebControls.TextBox txtdept;
    protected global::System.Web.UI.WebControls.Label lblDepartmentHeadEmailAddress;
    protected global::System.Web.UI.WebControls.TextBox txtdeptdesc;
    protected global::System.Web.UI.WebControls.Button cmdsave;
    protected global::System.Web.UI.WebControls.Button cmdcancel;
}
