public partial class Licence
{
    protected global::System.Web.UI.HtmlControls.HtmlImage output;
    protected global::System.Web.UI.WebControls.Label lblbrand;
    protected global::System.Web.UI.WebControls.Label Label3;
    protected global::System.Web.UI.WebControls.Label Lblsub;
    protected global::System.Web.UI.WebControls.TextBox txtCompanyName;
    protected global::System.Web.UI.WebControls.TextBox txtaddress;
    protected global::System.Web.UI.WebControls.TextBox txtphoneno;
    protected global::System.Web.UI.WebControls.TextBox txtEmail;
    protected global::System.Web.UI.WebControls.Label Label4;
    protected global::System.Web.UI.WebControls.TextBox TextBox1;
    protected global::System.Web.UI.WebControls.Label Label5;
    protected global::System.Web.UI.WebControls.TextBox TextBox2;
    protected global::System.Web.UI.WebControls.Button Button2;
    protected global::System.Web.UI.WebControls.Button Button1;
    protected global::System.Web.UI.WebControls.Button Btn2;
    protected global::System.Web.UI.HtmlControls.HtmlImage ff;
    protected global::System.Web.UI.WebControls.Label lblemail;
    protected global::System.Web.UI.WebControls.Label lblphoneno;
    protected global::System.Web.UI.WebControls.Label lblFooter;
}
