public partial class AdvanceList
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl Leaveemployeelist;
    protected global::System.Web.UI.WebControls.Button BtnAdd;
    protected global::System.Web.UI.WebControls.Button BtnDel;
    protected global::System.Web.UI.WebControls.Button BtnImportFromExcel;
    protected global::System.Web.UI.WebControls.Button Button1;
    protected global::System.Web.UI.WebControls.GridView Grid1;
    protected global::System.Web.UI.WebControls.GridView GridView1;
}
