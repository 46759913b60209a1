public partial class Designation
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl designation;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl cardheadergreen;
    protected global::System.Web.UI.WebControls.Label lblDesignationDetails;
    protected global::System.Web.UI.WebControls.Label lblDesignationName;
    protected global::System.Web.UI.WebControls.TextBox txtdesignation;
    protected global::System.Web.UI.WebControls.Label lblDescription;
    protected global::System.Web.UI.WebControls.TextBox txtdesgdesc;
    protected global::System.Web.UI.WebControls.Button cmdsave;
    protected global::System.Web.UI.WebControls.Button cmdcancel;
}
