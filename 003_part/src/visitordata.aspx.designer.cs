public partial class visitordata
{
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    protected global::System.Web.UI.WebControls.Image Image1;
    protected global::System.Web.UI.WebControls.Label Temp_In_Celsius;
    protected global::System.Web.UI.WebControls.TextBox txtName;
    protected global::System.Web.UI.WebControls.TextBox txtaddress;
    protected global::System.Web.UI.WebControls.TextBox no;
    protected global::System.Web.UI.WebControls.TextBox txtemail;
    protected global::System.Web.UI.WebControls.Button Button1;
}
