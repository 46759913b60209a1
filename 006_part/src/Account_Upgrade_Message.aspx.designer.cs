public partial class AccountUpgradeMessage
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl branchlist;
    protected global::System.Web.UI.WebControls.Label Lblsupportno;
    protected global::System.Web.UI.WebControls.DropDownList DropDownList12;
    protected global::System.Web.UI.WebControls.Label lblamounts;
    protected global::System.Web.UI.WebControls.Label textLbl;
    protected global::System.Web.UI.WebControls.Button Button1;
    protected global::System.Web.UI.WebControls.Button Button2;
    protected global::System.Web.UI.WebControls.LinkButton LinkButton1;
    protected global::System.Web.UI.WebControls.Label Label1;
    protected global::System.Web.UI.WebControls.CheckBox CheckBox1;
    protected global::System.Web.UI.WebControls.Button BtnDel;
    protected global::System.Web.UI.WebControls.GridView Grid1;
}
