public partial class BulkManualPunch
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl Employee1234;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl cardheadergreen;
    protected global::System.Web.UI.WebControls.Label totalemp;
    protected global::System.Web.UI.WebControls.CheckBox CheckBox1;
    protected global::System.Web.UI.WebControls.GridView Grid1;
    protected global::System.Web.UI.WebControls.Button BtnAdd;
    protected global::System.Web.UI.WebControls.Button BtnDel;
    protected global::System.Web.UI.WebControls.Button BtnImportFromExcel;
    protected global::System.Web.UI.WebControls.Button Button2;
    protected global::System.Web.UI.WebControls.Button Button1;
    protected global::System.Web.UI.WebControls.Label empopid;
    protected global::System.Web.UI.HtmlControls.HtmlInputText fromdate;
    protected global::System.Web.UI.HtmlControls.HtmlInputText todate;
    protected global::System.Web.UI.WebControls.Button generatedate;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl updatelogdiv;
    protected global::System.Web.UI.WebControls.Button btnsavelog;
}
