public partial class F_uploadUserRights
{
    protected global::System.Web.UI.WebControls.DropDownList Device_List;
    protected global::System.Web.UI.WebControls.Label LDev_ID;
    protected global::System.Web.UI.WebControls.Label LDev_Name;
    protected global::System.Web.UI.WebControls.Image StatusImg;
    protected global::System.Web.UI.WebControls.ListBox lstBoxTest;
    protected global::System.Web.UI.WebControls.CheckBox checkd;
    protected global::System.Web.UI.WebControls.TextBox txtuserid;
    protected global::System.Web.UI.WebControls.TextBox txtusername;
    protected global::System.Web.UI.WebControls.FileUpload FileUpload1;
    protected global::System.Web.UI.WebControls.Label Label16;
    protected global::System.Web.UI.WebControls.GridView Grid1;
}
