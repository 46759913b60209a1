public partial class ChangeShift
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl changeshift;
    protected global::System.Web.UI.WebControls.RadioButton SelectAllCommany;
    protected global::System.Web.UI.WebControls.RadioButton FewCompany;
    protected global::System.Web.UI.WebControls.CheckBox CheckBox1;
    protected global::System.Web.UI.WebControls.CheckBoxList chkcompanylist;
    protected global::System.Web.UI.WebControls.RadioButton Allshift;
    protected global::System.Web.UI.WebControls.RadioButton Allshift1;
    protected global::System.Web.UI.WebControls.CheckBox CheckBox2;
    protected global::System.Web.UI.WebControls.CheckBoxList Chkshiftlist;
    protected global::System.Web.UI.WebControls.RadioButton AllDesignation;
    protected global::System.Web.UI.WebControls.RadioButton optfewDesignation;
    protected global::System.Web.UI.WebControls.CheckBox CheckBox3;
    protected global::System.Web.UI.WebControls.CheckBoxList chkdepartmentlist;
    protected global::System.Web.UI.WebControls.RadioButton RadioButton1;
    protected global::System.Web.UI.WebControls.RadioButton optFewEmployee0;
    protected global::System.Web.UI.WebControls.CheckBox CheckBox4;
    protected global::System.Web.UI.WebControls.CheckBoxList ChkDesignationList;
    protected global::System.Web.UI.WebControls.RadioButton optAllemployee;
    protected global::System.Web.UI.WebControls.RadioButton optFewEmployee;
    protected global::System.Web.UI.WebControls.CheckBox CheckBox5;
    protected global::System.Web.UI.WebControls.CheckBoxList chkemployeelist;
    protected global::Heidarpour.WebControlUI.DatePicker txtdate1;
    protected global::System.Web.UI.WebControls.Panel Panel53;
    protected global::System.Web.UI.WebControls.TextBox txtdate;
    protected global::Heidarpour.WebControlUI.DatePicker txttodate1;
    protected global::System.Web.UI.WebControls.Panel Panel1;
    protected global::System.Web.UI.WebControls.TextBox txttodate;
    protected global::System.Web.UI.WebControls.DropDownList Cboshift1;
    protected global::System.Web.UI.WebControls.TextBox txtdate11;
    protected global::System.Web.UI.WebControls.TextBox txttodate11;
    protected global::System.Web.UI.WebControls.FileUpload FileUpload1;
    protected global::System.Web.UI.WebControls.GridView GridView1;
}
