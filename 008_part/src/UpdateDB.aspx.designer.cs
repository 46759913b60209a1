public partial class updatedb
{
    protected global::System.Web.UI.WebControls.Label lblListofMachine;
    protected global::System.Web.UI.WebControls.ListBox ListBox1;
    protected global::System.Web.UI.WebControls.Button Btnadd;
    protected global::System.Web.UI.WebControls.Button Button2;
    protected global::System.Web.UI.WebControls.Button Button1;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl Machinelist;
}
