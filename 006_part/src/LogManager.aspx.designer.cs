public partial class LogManager
{
    protected global::System.Web.UI.Timer Timer;
    protected global::System.Web.UI.WebControls.Label DevID;
    protected global::System.Web.UI.WebControls.TextBox BeginDate;
    protected global::System.Web.UI.WebControls.TextBox EndDate;
    protected global::System.Web.UI.WebControls.Button Button1;
    protected global::System.Web.UI.WebControls.Button Button3;
    protected global::System.Web.UI.WebControls.Button Button2;
    protected global::System.Web.UI.WebControls.Label mTransIdTxt;
    protected global::System.Web.UI.WebControls.Label StatusTxt;
    protected global::System.Web.UI.WebControls.GridView Grid1;
}
