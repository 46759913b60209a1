public partial class Deviceselection_UploadUserRights
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl userlist12;
    protected global::System.Web.UI.WebControls.DropDownList DropDownList1;
}
