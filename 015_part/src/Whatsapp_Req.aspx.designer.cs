public partial class Whatsapp_Req
{
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl main123;
    protected global::System.Web.UI.WebControls.Label lblcompany;
    protected global::System.Web.UI.WebControls.DropDownList cbocolor;
    protected global::System.Web.UI.WebControls.RadioButton RDVertical;
    protected global::System.Web.UI.WebControls.RadioButton RdHorzental;
    protected global::System.Web.UI.WebControls.DropDownList DropDownList1;
    protected global::System.Web.UI.WebControls.DropDownList DropDownList2;
    protected global::System.Web.UI.WebControls.DropDownList DropDownList3;
    protected global::System.Web.UI.WebControls.DropDownList DropDownList4;
    protected global::System.Web.UI.WebControls.DropDownList DropDownList5;
    protected global::System.Web.UI.WebControls.DropDownList DropDownList6;
    protected global::System.Web.UI.WebControls.DropDownList DropDownList7;
    protected global::System.Web.UI.WebControls.DropDownList DropDownList8;
    protected global::System.Web.UI.WebControls.Label lbltotal;
    protected global::System.Web.UI.WebControls.Label Label1;
    protected global::System.Web.UI.WebControls.GridView Grid1;
}
