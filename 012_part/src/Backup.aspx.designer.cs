public partial class backupdb
{
    protected global::System.Web.UI.WebControls.Button Atbadd;
    protected global::System.Web.UI.WebControls.Button Button1;
    protected global::System.Web.UI.WebControls.ListBox ListBox1;
}
