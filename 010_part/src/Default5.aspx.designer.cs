public partial class signup
{
    protected global::System.Web.UI.HtmlControls.HtmlTitle PageTitle;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl main127;
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    protected global::System.Web.UI.WebControls.Label lblcompanyname;
    protected global::System.Web.UI.WebControls.Label lblfreeuser;
    protected global::System.Web.UI.WebControls.Label lblmonths;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl Pricelist;
    protected global::System.Web.UI.WebControls.TextBox txtcompanyname;
    protected global::System.Web.UI.WebControls.TextBox txtcompanyaddress;
    protected global::System.Web.UI.WebControls.TextBox txtemail;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl country;
    protected global::System.Web.UI.WebControls.DropDownList DropDownList1;
    protected global::System.Web.UI.WebControls.Label lblphones;
    protected global::System.Web.UI.WebControls.TextBox txtphone;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl and;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl phlabl;
    protected global::System.Web.UI.WebControls.Button Button2;
    protected global::System.Web.UI.WebControls.TextBox TextBox1;
    protected global::System.Web.UI.WebControls.Label invotp;
    protected global::System.Web.UI.WebControls.Button verify;
    protected global::System.Web.UI.WebControls.Button Button1;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl PartnerSection;
    protected global::System.Web.UI.WebControls.Label PartnerIdLabel;
    protected global::System.Web.UI.WebControls.TextBox txtPartnerid;
    protected global::System.Web.UI.WebControls.Label CompanyNameLabel;
    protected global::System.Web.UI.WebControls.TextBox Cname;
    protected global::System.Web.UI.WebControls.TextBox LoginName;
    protected global::System.Web.UI.WebControls.TextBox txtuid;
    protected global::System.Web.UI.WebControls.TextBox txtpwd;
    protected global::System.Web.UI.WebControls.TextBox txt_confirm_pass;
    protected global::System.Web.UI.WebControls.Button BtnLogin;
    protected global::System.Web.UI.WebControls.Label lblemail;
    protected global::System.Web.UI.WebControls.Label lblphoneno;
}
