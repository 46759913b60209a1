public partial class usersList
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl userlist12;
    protected global::System.Web.UI.WebControls.Label txtListofUsers;
    protected global::System.Web.UI.WebControls.Button Btnadd;
    protected global::System.Web.UI.WebControls.Button BtnDel;
    protected global::System.Web.UI.WebControls.Button Button1;
    protected global::System.Web.UI.WebControls.GridView Grid1;
}
