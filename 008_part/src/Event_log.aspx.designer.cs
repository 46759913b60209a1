public partial class Event_log
{
    protected global::System.Web.UI.WebControls.Label lblListofDesignations;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl cardheadergreen;
    protected global::System.Web.UI.WebControls.GridView Grid1;
    protected global::System.Web.UI.WebControls.Button Btn_delete;
    protected global::System.Web.UI.WebControls.Button BtnExport;
    protected global::System.Web.UI.WebControls.Button BtnDel;
    protected global::System.Web.UI.WebControls.Button Button1;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl designationlist;
}
