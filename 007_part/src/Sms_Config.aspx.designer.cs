public partial class Sms_Config
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl smsconfig12;
    protected global::System.Web.UI.WebControls.Label lblSmsApiConfiguration;
    protected global::System.Web.UI.WebControls.RadioButton rdstopsms;
    protected global::System.Web.UI.WebControls.RadioButton ChkActive;
    protected global::System.Web.UI.WebControls.RadioButton rdmail;
    protected global::System.Web.UI.WebControls.RadioButton Radionotification;
    protected global::System.Web.UI.HtmlControls.HtmlTextArea txtsmsApi;
    protected global::System.Web.UI.WebControls.Label whatsapps;
    protected global::System.Web.UI.HtmlControls.HtmlImage idwhatsapps;
    protected global::System.Web.UI.WebControls.CheckBox Chkin;
    protected global::System.Web.UI.HtmlControls.HtmlTextArea txtinsms;
    protected global::System.Web.UI.WebControls.CheckBox chkout;
    protected global::System.Web.UI.HtmlControls.HtmlTextArea txtoutsms;
    protected global::System.Web.UI.WebControls.CheckBox chkabsent;
    protected global::System.Web.UI.WebControls.TextBox txtabsent;
    protected global::System.Web.UI.WebControls.CheckBox chklate;
    protected global::System.Web.UI.HtmlControls.HtmlTextArea txtLate;
    protected global::System.Web.UI.WebControls.CheckBox CheckBox1;
    protected global::System.Web.UI.WebControls.CheckBox chtemp;
    protected global::System.Web.UI.WebControls.TextBox txtsmtp;
    protected global::System.Web.UI.WebControls.TextBox txtmailport;
    protected global::System.Web.UI.WebControls.TextBox txtemail;
    protected global::System.Web.UI.WebControls.TextBox txtemailpwd;
    protected global::System.Web.UI.WebControls.Button cmdsave;
    protected global::System.Web.UI.WebControls.Button cmdcancel;
    protected global::System.Web.UI.WebControls.TextBox txtcompanyname;
    protected global::System.Web.UI.WebControls.TextBox txtpersonname;
    protected global::System.Web.UI.WebControls.TextBox txtnumber;
    protected global::System.Web.UI.WebControls.TextBox txtemailadd;
    protected global::System.Web.UI.WebControls.TextBox txtaddress;
    protected global::System.Web.UI.WebControls.TextBox txtcorporateid;
    protected global::System.Web.UI.WebControls.Button BtnSendRequest;
}
