public partial class Visitor
{
    protected global::System.Web.UI.HtmlControls.HtmlTitle s2;
    protected global::System.Web.UI.WebControls.ContentPlaceHolder head;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl main12;
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    protected global::System.Web.UI.WebControls.Label lblbrand;
    protected global::System.Web.UI.WebControls.Label LblCompanyName;
    protected global::System.Web.UI.WebControls.TextBox txtsearch;
    protected global::System.Web.UI.WebControls.LinkButton lbllogout;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl sitenavbarcollapse;
    protected global::System.Web.UI.WebControls.RadioButton RadioH;
    protected global::System.Web.UI.WebControls.RadioButton RadioV;
    protected global::System.Web.UI.WebControls.Label lbltotal;
    protected global::System.Web.UI.WebControls.Label lblin;
    protected global::System.Web.UI.WebControls.Label lblout;
    protected global::System.Web.UI.WebControls.Label lblleavecount;
    protected global::System.Web.UI.WebControls.GridView Gpspunch;
    protected global::System.Web.UI.WebControls.ContentPlaceHolder MainContent;
}
