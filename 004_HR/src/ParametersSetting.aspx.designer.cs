public partial class ParametersSetting
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl departmentlist;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl cardheadergreen;
    protected global::System.Web.UI.WebControls.CheckBox chkActiveDashboardPopup;
    protected global::System.Web.UI.WebControls.TextBox tempcntrl;
    protected global::System.Web.UI.WebControls.TextBox hightemp;
    protected global::System.Web.UI.WebControls.CheckBox chkAllowHighTemperatureNotifications;
    protected global::System.Web.UI.WebControls.Button BtnAdd;
    protected global::System.Web.UI.WebControls.Button Button1;
}
