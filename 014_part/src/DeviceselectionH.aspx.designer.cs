public partial class DeviceselectionH
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl userlist12;
    protected global::System.Web.UI.WebControls.DropDownList DropDownList1;
}
