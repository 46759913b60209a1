public partial class LeaveType
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl Leavetype;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl cardheadergreen;
    protected global::System.Web.UI.WebControls.Label lblAddEditLeaveDetails;
    protected global::System.Web.UI.WebControls.Label lblDefineLeaveDetails;
    protected global::System.Web.UI.WebControls.Label OLdLeaveCOde;
    protected global::System.Web.UI.WebControls.Label lblLeaveCode;
    protected global::System.Web.UI.WebControls.TextBox txtleavecode;
    protected global::System.Web.UI.WebControls.Label lblLeaveTypeName;
    protected global::System.Web.UI.WebControls.TextBox txtleavename;
    protected global::System.Web.UI.WebControls.DropDownList txtLeaveType;
    protected global::System.Web.UI.WebControls.Label Label3;
    protected global::System.Web.UI.WebControls.TextBox txtleaveleave;
    protected global::System.Web.UI.WebControls.CheckBox chkleavecarryforward;
    protected global::System.Web.UI.WebControls.Label lblHolidaysandweeklyOffSummary;
    protected global::System.Web.UI.WebControls.Label lblWeeklyoffIncude;
    protected global::System.Web.UI.WebControls.CheckBox Chkweekly;
    protected global::System.Web.UI.WebControls.Label lblHolidayIncude;
    protected global::System.Web.UI.WebControls.CheckBox ChkHoliday;
    protected global::System.Web.UI.WebControls.Label Label1;
    protected global::System.Web.UI.WebControls.Label lblPaidLeave;
    protected global::System.Web.UI.WebControls.CheckBox Chkpaid;
    protected global::System.Web.UI.WebControls.Button cmdsave;
    protected global::System.Web.UI.WebControls.Button cmdcancel;
}
