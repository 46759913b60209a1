public partial class V_Map
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl map123;
    protected global::System.Web.UI.WebControls.TextBox txtdate;
    protected global::System.Web.UI.WebControls.TextBox txttodate;
    protected global::System.Web.UI.WebControls.DropDownList cbodeptname;
    protected global::System.Web.UI.WebControls.Button cmdShowReport;
    protected global::System.Web.UI.WebControls.Button Button1;
    protected global::System.Web.UI.WebControls.Button Button2;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden Hidden1;
    protected global::System.Web.UI.WebControls.Repeater rptMarkers;
    protected global::System.Web.UI.WebControls.Repeater rptMarkers12;
}
