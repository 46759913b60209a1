public partial class Account
{
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl main123;
    protected global::System.Web.UI.WebControls.TextBox Textcorprateid;
    protected global::System.Web.UI.WebControls.TextBox Textnumberofuser;
    protected global::System.Web.UI.WebControls.TextBox TxtPunchDate;
    protected global::System.Web.UI.WebControls.TextBox Textinvoice;
    protected global::System.Web.UI.WebControls.TextBox Textamount;
    protected global::System.Web.UI.WebControls.DropDownList CboPaymentmode;
    protected global::System.Web.UI.WebControls.TextBox Textcustomername;
    protected global::System.Web.UI.WebControls.TextBox Textcustomerephone;
    protected global::System.Web.UI.WebControls.TextBox Textcustomeremail;
    protected global::System.Web.UI.WebControls.TextBox txtuserName;
    protected global::System.Web.UI.WebControls.Label txtmessage;
    protected global::System.Web.UI.WebControls.TextBox TextBox1;
    protected global::System.Web.UI.WebControls.TextBox TextBox2;
}
