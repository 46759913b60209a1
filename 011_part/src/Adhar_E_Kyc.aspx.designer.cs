public partial class Adhar_E_Kyc
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl userlist12;
    protected global::System.Web.UI.HtmlControls.HtmlInputText aadhaar;
    protected global::System.Web.UI.WebControls.Button Btn_sendOtp;
    protected global::System.Web.UI.WebControls.TextBox otp;
    protected global::System.Web.UI.WebControls.Button Btn_verify_otp;
    protected global::System.Web.UI.HtmlControls.HtmlImage output;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl Names;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl LblAdharNo;
    protected global::System.Web.UI.WebControls.Button Btn_UpdateImagein_device;
    protected global::System.Web.UI.WebControls.Button Button1;
}
