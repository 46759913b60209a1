public partial class loginnew
{
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl main125;
    protected global::System.Web.UI.HtmlControls.HtmlImage output;
    protected global::System.Web.UI.HtmlControls.HtmlImage Img;
    protected global::System.Web.UI.WebControls.Label Lblsub;
    protected global::System.Web.UI.WebControls.DropDownList Cbologinas;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl pms;
    protected global::System.Web.UI.WebControls.DropDownList DropDownList1;
    protected global::System.Web.UI.WebControls.TextBox TextBox2;
    protected global::System.Web.UI.WebControls.TextBox TextBox3;
    protected global::System.Web.UI.WebControls.DropDownList ddlLanguage;
    protected global::System.Web.UI.WebControls.Button Button1;
    protected global::System.Web.UI.WebControls.Button Button2;
    protected global::System.Web.UI.WebControls.Label lblphoneno;
    protected global::System.Web.UI.WebControls.Label lblemail;
    protected global::System.Web.UI.WebControls.Label lblFooter;
}
