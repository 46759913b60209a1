public partial class HolidayList
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl holidaylist;
    protected global::System.Web.UI.WebControls.Button BtnAdd;
    protected global::System.Web.UI.WebControls.Button Button1;
    protected global::System.Web.UI.WebControls.GridView Grid1;
}
