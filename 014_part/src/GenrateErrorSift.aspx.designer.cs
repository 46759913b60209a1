public partial class GenrateErrorSift
{
    protected global::System.Web.UI.WebControls.GridView Grid1;
}
