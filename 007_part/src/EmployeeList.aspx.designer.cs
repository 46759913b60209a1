public partial class EmployeeList
{
    protected System.Web.UI.WebControls.Label lblListofAllEmployee;
    protected System.Web.UI.WebControls.Label totalemp;
    protected System.Web.UI.WebControls.CheckBox CheckBox1;
    protected System.Web.UI.WebControls.Label Label9;
    protected System.Web.UI.WebControls.ListBox lstBoxTest;
    protected System.Web.UI.WebControls.RadioButton RadioButton3;
    protected System.Web.UI.WebControls.RadioButton RadioButton1;
    protected System.Web.UI.WebControls.RadioButton RadioButton2;
    protected System.Web.UI.HtmlControls.HtmlGenericControl cardheadergreen;
    protected System.Web.UI.WebControls.PlaceHolder PlaceHolder1;
    protected System.Web.UI.HtmlControls.HtmlInputHidden HiddenField3;
    protected System.Web.UI.WebControls.HiddenField HiddenField1;
    protected System.Web.UI.WebControls.Button BtnAdd;
    protected System.Web.UI.WebControls.Button BtnDel;
    protected System.Web.UI.WebControls.Button Btn_uploadName;
    protected System.Web.UI.WebControls.Button BtnImportFromExcel;
    protected System.Web.UI.WebControls.Button Button2;
    protected System.Web.UI.WebControls.Button btnassinebatchshift;
    protected System.Web.UI.WebControls.Button Button1;
    protected System.Web.UI.HtmlControls.HtmlGenericControl Employee1234;
}
