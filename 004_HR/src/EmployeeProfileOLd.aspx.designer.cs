public partial class EmployeeProfileOLd
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl abc;
    protected global::System.Web.UI.WebControls.Label lblProfileDetails;
    protected global::System.Web.UI.HtmlControls.HtmlImage Procfilepic;
    protected global::System.Web.UI.WebControls.Label lblEmployeeName;
    protected global::System.Web.UI.WebControls.Label Lblempname;
    protected global::System.Web.UI.WebControls.Label lblEmployeeID;
    protected global::System.Web.UI.WebControls.Label LblEmcode;
    protected global::System.Web.UI.WebControls.Label lblEmailIDPhone;
    protected global::System.Web.UI.WebControls.Label LblMob;
    protected global::System.Web.UI.WebControls.Label lblDesignation;
    protected global::System.Web.UI.WebControls.Label lbldesig;
    protected global::System.Web.UI.WebControls.Label lblPresentofMonth;
    protected global::System.Web.UI.WebControls.Label lblPrentofmonth;
    protected global::System.Web.UI.WebControls.Label lblLateinmonth;
    protected global::System.Web.UI.WebControls.Label lbllate;
    protected global::System.Web.UI.WebControls.Label lblAbsentofMonth;
    protected global::System.Web.UI.WebControls.Label lblabsent;
    protected global::System.Web.UI.WebControls.Label lblAttendanceActivities;
    protected global::System.Web.UI.WebControls.GridView GridView2;
    protected global::System.Web.UI.WebControls.Label lblLeaveBalance;
    protected global::System.Web.UI.WebControls.GridView GridView1;
    protected global::System.Web.UI.WebControls.Label lblNewsss;
}
