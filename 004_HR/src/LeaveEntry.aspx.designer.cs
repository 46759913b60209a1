public partial class LeaveEntry
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl paysetuplist12;
    protected global::System.Web.UI.WebControls.TextBox txtyear;
    protected global::System.Web.UI.WebControls.ListBox lstBoxTest;
    protected global::System.Web.UI.WebControls.Label Label1;
    protected global::System.Web.UI.WebControls.TextBox txt1;
    protected global::System.Web.UI.WebControls.Label Label3;
    protected global::System.Web.UI.WebControls.TextBox txt2;
    protected global::System.Web.UI.WebControls.Label Label4;
    protected global::System.Web.UI.WebControls.TextBox txt3;
    protected global::System.Web.UI.WebControls.Label Label5;
    protected global::System.Web.UI.WebControls.TextBox txt4;
    protected global::System.Web.UI.WebControls.Label Label6;
    protected global::System.Web.UI.WebControls.TextBox txt5;
    protected global::System.Web.UI.WebControls.Label Label8;
    protected global::System.Web.UI.WebControls.TextBox txt6;
    protected global::System.Web.UI.WebControls.Label lbltxt7;
    protected global::System.Web.UI.WebControls.TextBox txt7;
    protected global::System.Web.UI.WebControls.Label lbltxt8;
    protected global::System.Web.UI.WebControls.TextBox txt8;
    protected global::System.Web.UI.WebControls.Label lbltxt9;
    protected global::System.Web.UI.WebControls.TextBox txt9;
    protected global::System.Web.UI.WebControls.Label lbltxt10;
    protected global::System.Web.UI.WebControls.TextBox txt10;
    protected global::System.Web.UI.WebControls.DropDownList cboleavename;
    protected global::System.Web.UI.WebControls.GridView Grid1;
}
