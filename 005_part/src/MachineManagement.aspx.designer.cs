public partial class MachineManagement
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl MachineManagement12;
    protected global::System.Web.UI.WebControls.Label lblAddEditMachine;
    protected global::System.Web.UI.WebControls.Label Label1;
    protected global::System.Web.UI.WebControls.Label lbloldsrno;
    protected global::System.Web.UI.WebControls.Label Label39;
    protected global::System.Web.UI.WebControls.TextBox txtmachineno;
    protected global::System.Web.UI.WebControls.Label lblMachineType;
    protected global::System.Web.UI.WebControls.DropDownList cbomachinetype;
    protected global::System.Web.UI.HtmlControls.HtmlImage productimg;
    protected global::System.Web.UI.WebControls.Label Label38;
    protected global::System.Web.UI.WebControls.TextBox txtmachineip;
    protected global::System.Web.UI.WebControls.Label lblPortNo;
    protected global::System.Web.UI.WebControls.TextBox txtportno;
    protected global::System.Web.UI.WebControls.Label lblMachineName;
    protected global::System.Web.UI.WebControls.TextBox txtpwd;
    protected global::System.Web.UI.WebControls.Label lblBranchName;
    protected global::System.Web.UI.WebControls.DropDownList CboBranch;
    protected global::System.Web.UI.WebControls.Label lblInOutOnlyforAccessControl;
    protected global::System.Web.UI.WebControls.DropDownList DropDownList1;
    protected global::System.Web.UI.WebControls.ListBox txtDeviceId;
    protected global::System.Web.UI.WebControls.Label lblSelectCountrieTimeZone;
    protected global::System.Web.UI.WebControls.DropDownList DropDownList2;
    protected global::System.Web.UI.WebControls.Button cmdsave;
    protected global::System.Web.UI.WebControls.Button cmdcancel;
}
