public partial class Map1
{
    protected global::System.Web.UI.WebControls.Repeater rptMarkers;
    protected global::System.Web.UI.WebControls.Repeater rptMarkers12;
    protected global::System.Web.UI.WebControls.Label lblReportDate;
    protected global::System.Web.UI.WebControls.CheckBox chknewwindow;
    protected global::Heidarpour.WebControlUI.DatePicker txtdate1;
    protected global::System.Web.UI.WebControls.Panel Panel53;
    protected global::System.Web.UI.WebControls.TextBox txtdate;
    protected global::AjaxControlToolkit.CalendarExtender cal1;
    protected global::System.Web.UI.WebControls.Label Label1;
    protected global::System.Web.UI.WebControls.TextBox txttodate;
    protected global::AjaxControlToolkit.CalendarExtender CalendarExtender1;
    protected global::System.Web.UI.WebControls.DropDownList cbodeptname;
    protected global::System.Web.UI.WebControls.Button cmdShowReport;
    protected global::System.Web.UI.WebControls.Button Button1;
    protected global::System.Web.UI.WebControls.Button Button2;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden GFG;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden Hidden1;
    protected global::System.Web.UI.WebControls.Label lblempname;
    protected global::System.Web.UI.WebControls.DataList Gpspunch;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl map123;
}
