using System.Web;
using System.Web.Profile;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;


/// <summary>
/// Employee
/// </summary>
public partial class Employee {
    
    /// <summary>
    /// LDev_ID control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label LDev_ID;
    
    /// <summary>
    /// UpdateTimeTxt control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label UpdateTimeTxt;
    
    /// <summary>
    /// Device_List control.
    /// </summary>
    protected global::System.Web.UI.WebControls.DropDownList Device_List;
    
    /// <summary>
    /// LDev_Name control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label LDev_Name;
    
    /// <summary>
    /// StatusImg control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Image StatusImg;
    
    /// <summary>
    /// Btnconnect control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Button Btnconnect;
    
    /// <summary>
    /// lblmsg control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label lblmsg;
    
    /// <summary>
    /// msgdevice control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label msgdevice;
    
    /// <summary>
    /// Btnuploadname control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Button Btnuploadname;
    
    /// <summary>
    /// BtnEnableUser control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Button BtnEnableUser;
    
    /// <summary>
    /// BtnDisableUser control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Button BtnDisableUser;
    
    /// <summary>
    /// BtnDeleteUser control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Button BtnDeleteUser;
    
    /// <summary>
    /// UpdatePanel3 control.
    /// </summary>
    protected global::System.Web.UI.UpdatePanel UpdatePanel3;
    
    /// <summary>
    /// lblAddEditEmployeeDetails control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label lblAddEditEmployeeDetails;
    
    /// <summary>
    /// cardheadergreen control.
    /// </summary>
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl cardheadergreen;
    
    /// <summary>
    /// Chknotification control.
    /// </summary>
    protected global::System.Web.UI.WebControls.CheckBox Chknotification;
    
    /// <summary>
    /// Label12 control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label Label12;
    
    /// <summary>
    /// chkActiveFlag control.
    /// </summary>
    protected global::System.Web.UI.WebControls.CheckBox chkActiveFlag;
    
    /// <summary>
    /// Label10 control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label Label10;
    
    /// <summary>
    /// myfile control.
    /// </summary>
    protected global::System.Web.UI.WebControls.FileUpload myfile;
    
    /// <summary>
    /// output control.
    /// </summary>
    protected global::System.Web.UI.HtmlControls.HtmlImage output;
    
    /// <summary>
    /// output1 control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Image output1;
    
    /// <summary>
    /// cmdUpLoad control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Button cmdUpLoad;
    
    /// <summary>
    /// deleteImg control.
    /// </summary>
    protected global::System.Web.UI.WebControls.ImageButton deleteImg;
    
    /// <summary>
    /// cboMobileAttendanceMode control.
    /// </summary>
    protected global::System.Web.UI.WebControls.DropDownList cboMobileAttendanceMode;
    
    /// <summary>
    /// lblEmployeeName control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label lblEmployeeName;
    
    /// <summary>
    /// Txtempname control.
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox Txtempname;
    
    /// <summary>
    /// lblFatherHusbandName control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label lblFatherHusbandName;
    
    /// <summary>
    /// txtfartherhusname control.
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox txtfartherhusname;
    
    /// <summary>
    /// lblCardNo control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label lblCardNo;
    
    /// <summary>
    /// Txtcardno control.
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox Txtcardno;
    
    /// <summary>
    /// lblEmployeeCode control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label lblEmployeeCode;
    
    /// <summary>
    /// Txtpaycode control.
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox Txtpaycode;
    
    /// <summary>
    /// Label3 control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label Label3;
    
    /// <summary>
    /// txtpcardno control.
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox txtpcardno;
    
    /// <summary>
    /// lblDateofBirth control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label lblDateofBirth;
    
    /// <summary>
    /// txtDateofBirth control.
    /// </summary>
    protected global::System.Web.UI.HtmlControls.HtmlInputText txtDateofBirth;
    
    /// <summary>
    /// lblMobileNo control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label lblMobileNo;
    
    /// <summary>
    /// TxtPhoneNo control.
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox TxtPhoneNo;
    
    /// <summary>
    /// lblEmailAddress control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label lblEmailAddress;
    
    /// <summary>
    /// TxtEmailAddress control.
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox TxtEmailAddress;
    
    /// <summary>
    /// lblverificationno control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label lblverificationno;
    
    /// <summary>
    /// Txtverifyno control.
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox Txtverifyno;
    
    /// <summary>
    /// lblempcv control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label lblempcv;
    
    /// <summary>
    /// lnkbtnattach1 control.
    /// </summary>
    protected global::System.Web.UI.WebControls.HyperLink lnkbtnattach1;
    
    /// <summary>
    /// empcvfile control.
    /// </summary>
    protected global::System.Web.UI.WebControls.FileUpload empcvfile;
    
    /// <summary>
    /// lblverifyfile control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label lblverifyfile;
    
    /// <summary>
    /// lnkbtnattach2 control.
    /// </summary>
    protected global::System.Web.UI.WebControls.HyperLink lnkbtnattach2;
    
    /// <summary>
    /// verifyfile control.
    /// </summary>
    protected global::System.Web.UI.WebControls.FileUpload verifyfile;
    
    /// <summary>
    /// Label9 control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label Label9;
    
    /// <summary>
    /// txtaddress control.
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox txtaddress;
    
    /// <summary>
    /// Label19 control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label Label19;
    
    /// <summary>
    /// CboGender control.
    /// </summary>
    protected global::System.Web.UI.WebControls.DropDownList CboGender;
    
    /// <summary>
    /// Label14 control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label Label14;
    
    /// <summary>
    /// txtbankName control.
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox txtbankName;
    
    /// <summary>
    /// Label15 control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label Label15;
    
    /// <summary>
    /// txtBankAc_number control.
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox txtBankAc_number;
    
    /// <summary>
    /// Label16 control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label Label16;
    
    /// <summary>
    /// txtBank_Ifsc_Code control.
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox txtBank_Ifsc_Code;
    
    /// <summary>
    /// Label18 control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label Label18;
    
    /// <summary>
    /// txtNationality control.
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox txtNationality;
    
    /// <summary>
    /// LblToken control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label LblToken;
    
    /// <summary>
    /// txtTelegramToken control.
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox txtTelegramToken;
    
    /// <summary>
    /// lblmessage control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label lblmessage;
    
    /// <summary>
    /// Label17 control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label Label17;
    
    /// <summary>
    /// btn_GetChatid control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Button btn_GetChatid;
    
    /// <summary>
    /// TeleGramChatID control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label TeleGramChatID;
    
    /// <summary>
    /// TxtTelegramchat_id control.
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox TxtTelegramchat_id;
    
    /// <summary>
    /// lblCompanyName control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label lblCompanyName;
    
    /// <summary>
    /// cbocompnayname control.
    /// </summary>
    protected global::System.Web.UI.WebControls.DropDownList cbocompnayname;
    
    /// <summary>
    /// lblBranchName control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label lblBranchName;
    
    /// <summary>
    /// cbobranchname control.
    /// </summary>
    protected global::System.Web.UI.WebControls.DropDownList cbobranchname;
    
    /// <summary>
    /// lblDeptName control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label lblDeptName;
    
    /// <summary>
    /// cbodeptname control.
    /// </summary>
    protected global::System.Web.UI.WebControls.DropDownList cbodeptname;
    
    /// <summary>
    /// lblDesignation control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label lblDesignation;
    
    /// <summary>
    /// cbodesignation control.
    /// </summary>
    protected global::System.Web.UI.WebControls.DropDownList cbodesignation;
    
    /// <summary>
    /// lblOfficeTimePolicy control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label lblOfficeTimePolicy;
    
    /// <summary>
    /// cboofficetimepolicy control.
    /// </summary>
    protected global::System.Web.UI.WebControls.DropDownList cboofficetimepolicy;
    
    /// <summary>
    /// lblDateOfJoining control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label lblDateOfJoining;
    
    /// <summary>
    /// Label27 control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label Label27;
    
    /// <summary>
    /// TxtDOJ control.
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox TxtDOJ;
    
    /// <summary>
    /// DropDownList4 control.
    /// </summary>
    protected global::System.Web.UI.WebControls.DropDownList DropDownList4;
    
    /// <summary>
    /// DropDownList1 control.
    /// </summary>
    protected global::System.Web.UI.WebControls.DropDownList DropDownList1;
    
    /// <summary>
    /// lblShiftStartDate control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label lblShiftStartDate;
    
    /// <summary>
    /// txtshiftstartdate control.
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox txtshiftstartdate;
    
    /// <summary>
    /// chkReginnationdate control.
    /// </summary>
    protected global::System.Web.UI.WebControls.CheckBox chkReginnationdate;
    
    /// <summary>
    /// lblResignationDate control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label lblResignationDate;
    
    /// <summary>
    /// txtreginnationdate control.
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox txtreginnationdate;
    
    /// <summary>
    /// Label11 control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label Label11;
    
    /// <summary>
    /// chkbranchccess control.
    /// </summary>
    protected global::System.Web.UI.WebControls.CheckBoxList chkbranchccess;
    
    /// <summary>
    /// lblShiftDetails control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label lblShiftDetails;
    
    /// <summary>
    /// lblShiftType control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label lblShiftType;
    
    /// <summary>
    /// cboshifttype control.
    /// </summary>
    protected global::System.Web.UI.WebControls.DropDownList cboshifttype;
    
    /// <summary>
    /// lblShiftName control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label lblShiftName;
    
    /// <summary>
    /// cboshiftname control.
    /// </summary>
    protected global::System.Web.UI.WebControls.DropDownList cboshiftname;
    
    /// <summary>
    /// lblFirstWeeklyOff control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label lblFirstWeeklyOff;
    
    /// <summary>
    /// cboFWOff control.
    /// </summary>
    protected global::System.Web.UI.WebControls.DropDownList cboFWOff;
    
    /// <summary>
    /// Label13 control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label Label13;
    
    /// <summary>
    /// txtTourAmt control.
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox txtTourAmt;
    
    /// <summary>
    /// lblSecondWeeklyOffDays control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label lblSecondWeeklyOffDays;
    
    /// <summary>
    /// chksw1 control.
    /// </summary>
    protected global::System.Web.UI.WebControls.CheckBox chksw1;
    
    /// <summary>
    /// chksw2 control.
    /// </summary>
    protected global::System.Web.UI.WebControls.CheckBox chksw2;
    
    /// <summary>
    /// chksw3 control.
    /// </summary>
    protected global::System.Web.UI.WebControls.CheckBox chksw3;
    
    /// <summary>
    /// chksw4 control.
    /// </summary>
    protected global::System.Web.UI.WebControls.CheckBox chksw4;
    
    /// <summary>
    /// chksw5 control.
    /// </summary>
    protected global::System.Web.UI.WebControls.CheckBox chksw5;
    
    /// <summary>
    /// lblSecondWOType control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label lblSecondWOType;
    
    /// <summary>
    /// cboSWOtype control.
    /// </summary>
    protected global::System.Web.UI.WebControls.DropDownList cboSWOtype;
    
    /// <summary>
    /// lblSecondWeeklyOff control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label lblSecondWeeklyOff;
    
    /// <summary>
    /// cboSWOff control.
    /// </summary>
    protected global::System.Web.UI.WebControls.DropDownList cboSWOff;
    
    /// <summary>
    /// Label25 control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label Label25;
    
    /// <summary>
    /// cbohalfdayshift control.
    /// </summary>
    protected global::System.Web.UI.WebControls.DropDownList cbohalfdayshift;
    
    /// <summary>
    /// cboAddpatern control.
    /// </summary>
    protected global::System.Web.UI.WebControls.DropDownList cboAddpatern;
    
    /// <summary>
    /// Label20 control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label Label20;
    
    /// <summary>
    /// cboRemovepat control.
    /// </summary>
    protected global::System.Web.UI.WebControls.DropDownList cboRemovepat;
    
    /// <summary>
    /// RdDaily control.
    /// </summary>
    protected global::System.Web.UI.WebControls.RadioButton RdDaily;
    
    /// <summary>
    /// RdWeekly control.
    /// </summary>
    protected global::System.Web.UI.WebControls.RadioButton RdWeekly;
    
    /// <summary>
    /// RdBreakMonthly control.
    /// </summary>
    protected global::System.Web.UI.WebControls.RadioButton RdBreakMonthly;
    
    /// <summary>
    /// RdMonthly control.
    /// </summary>
    protected global::System.Web.UI.WebControls.RadioButton RdMonthly;
    
    /// <summary>
    /// ShiftDays control.
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox ShiftDays;
    
    /// <summary>
    /// lblshiftorder control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label lblshiftorder;
    
    /// <summary>
    /// Label45 control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label Label45;
    
    /// <summary>
    /// ShiftRemainDays control.
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox ShiftRemainDays;
    
    /// <summary>
    /// btnadd control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Button btnadd;
    
    /// <summary>
    /// btnremove control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Button btnremove;
    
    /// <summary>
    /// Panel1 control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Panel Panel1;
    
    /// <summary>
    /// ChkAutoshift control.
    /// </summary>
    protected global::System.Web.UI.WebControls.CheckBox ChkAutoshift;
    
    /// <summary>
    /// lblIsAutoShift control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label lblIsAutoShift;
    
    /// <summary>
    /// ChkAutoshift1 control.
    /// </summary>
    protected global::System.Web.UI.WebControls.CheckBoxList ChkAutoshift1;
    
    /// <summary>
    /// TxtLeaveOpeningBalance control.
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox TxtLeaveOpeningBalance;
    
    /// <summary>
    /// Label4 control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label Label4;
    
    /// <summary>
    /// chkactiveAccess control.
    /// </summary>
    protected global::System.Web.UI.WebControls.CheckBox chkactiveAccess;
    
    /// <summary>
    /// Label5 control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label Label5;
    
    /// <summary>
    /// cboWeekZone control.
    /// </summary>
    protected global::System.Web.UI.WebControls.DropDownList cboWeekZone;
    
    /// <summary>
    /// Label1 control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label Label1;
    
    /// <summary>
    /// cboWeekZone2 control.
    /// </summary>
    protected global::System.Web.UI.WebControls.DropDownList cboWeekZone2;
    
    /// <summary>
    /// Label2 control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label Label2;
    
    /// <summary>
    /// cboWeekZone3 control.
    /// </summary>
    protected global::System.Web.UI.WebControls.DropDownList cboWeekZone3;
    
    /// <summary>
    /// Label8 control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label Label8;
    
    /// <summary>
    /// cboWeekZone4 control.
    /// </summary>
    protected global::System.Web.UI.WebControls.DropDownList cboWeekZone4;
    
    /// <summary>
    /// Label6 control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label Label6;
    
    /// <summary>
    /// Txtvaliditystart control.
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox Txtvaliditystart;
    
    /// <summary>
    /// Txtvaliditystart1 control.
    /// </summary>
    protected global::Heidarpour.WebControlUI.DatePicker Txtvaliditystart1;
    
    /// <summary>
    /// Panel8 control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Panel Panel8;
    
    /// <summary>
    /// Caltvaliditystart control.
    /// </summary>
    protected global::AjaxControlToolkit.CalendarExtender Caltvaliditystart;
    
    /// <summary>
    /// Label7 control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label Label7;
    
    /// <summary>
    /// Txtvalidityend control.
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox Txtvalidityend;
    
    /// <summary>
    /// Txtvalidityend1 control.
    /// </summary>
    protected global::Heidarpour.WebControlUI.DatePicker Txtvalidityend1;
    
    /// <summary>
    /// Panel9 control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Panel Panel9;
    
    /// <summary>
    /// CalTxtvalidityend control.
    /// </summary>
    protected global::AjaxControlToolkit.CalendarExtender CalTxtvalidityend;
    
    /// <summary>
    /// panel4 control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Panel panel4;
    
    /// <summary>
    /// Panel3 control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Panel Panel3;
    
    /// <summary>
    /// Panel2 control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Panel Panel2;
    
    /// <summary>
    /// cmdsave control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Button cmdsave;
    
    /// <summary>
    /// btnupload control.
    /// </summary>
    protected global::System.Web.UI.HtmlControls.HtmlAnchor btnupload;
    
    /// <summary>
    /// cmdcancel control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Button cmdcancel;
    
    /// <summary>
    /// Employee123 control.
    /// </summary>
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl Employee123;
}
