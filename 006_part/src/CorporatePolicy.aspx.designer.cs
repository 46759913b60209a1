public partial class CorporatePolicy
{
    protected global::System.Web.UI.WebControls.TextBox txtchekmin;
    protected global::System.Web.UI.WebControls.TextBox txtmaxearly;
    protected global::System.Web.UI.WebControls.TextBox txtmaxrate;
    protected global::System.Web.UI.WebControls.TextBox txtnoofweek;
    protected global::System.Web.UI.WebControls.CheckBox chkaaa;
    protected global::System.Web.UI.WebControls.CheckBox chkpayroll;
    protected global::System.Web.UI.WebControls.CheckBox chk2;
    protected global::System.Web.UI.WebControls.CheckBox Chkfix;
    protected global::System.Web.UI.WebControls.RadioButton optout;
    protected global::System.Web.UI.WebControls.RadioButton optworking;
    protected global::System.Web.UI.WebControls.RadioButton optearly;
    protected global::System.Web.UI.WebControls.RadioButton rdcalallinout;
    protected global::System.Web.UI.WebControls.RadioButton RdCalFirstinLastOut;
    protected global::System.Web.UI.WebControls.RadioButton RdCalFirstInLastOutWithLunch;
    protected global::System.Web.UI.WebControls.Button BtnAdd;
    protected global::System.Web.UI.WebControls.Button Button2;
}
