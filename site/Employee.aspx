<%@ Page Title="Employee" Language="C#" MasterPageFile="~/Realtimesite.Master" AutoEventWireup="true" Inherits="Employee" %>
<%@ Register Assembly="Heidarpour.WebControlUI" Namespace="Heidarpour.WebControlUI" TagPrefix="rhp" %>
<%@ Register Assembly="AjaxControlToolkit" Namespace="AjaxControlToolkit" TagPrefix="ajaxToolkit" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
    <div id="Employee123" runat="server">
        <asp:UpdatePanel ID="UpdatePanel3" runat="server">
            <ContentTemplate>
                <p>Device <asp:DropDownList ID="Device_List" runat="server" AutoPostBack="true" OnSelectedIndexChanged="availdevices_SelectedIndexChanged" />
                    <asp:Label ID="LDev_ID" runat="server" /> <asp:Label ID="LDev_Name" runat="server" />
                    <asp:Image ID="StatusImg" runat="server" ImageUrl="~/images/redon.png" /> <asp:Label ID="UpdateTimeTxt" runat="server" />
                    <asp:Button ID="Btnconnect" runat="server" Text="Connect" OnClick="Btnconnect_Click" /></p>
                <p><asp:Button ID="Btnuploadname" runat="server" Text="Upload name" OnClick="Btnuploadname_Click" />
                    <asp:Button ID="BtnEnableUser" runat="server" Text="Enable user" OnClick="BtnEnableUser_Click" />
                    <asp:Button ID="BtnDisableUser" runat="server" Text="Disable user" OnClick="BtnDisableUser_Click" />
                    <asp:Button ID="BtnDeleteUser" runat="server" Text="Delete user" OnClick="BtnDeleteUser_Click" /></p>
                <p><asp:Label ID="lblmsg" runat="server" /> <asp:Label ID="msgdevice" runat="server" /></p>
            </ContentTemplate>
        </asp:UpdatePanel>

        <div id="cardheadergreen" runat="server">
            <h3><asp:Label ID="lblAddEditEmployeeDetails" runat="server" Text="Add / Edit Employee Details" /></h3>
        </div>
        <p><asp:CheckBox ID="Chknotification" runat="server" /> <asp:Label ID="Label12" runat="server" Text="Admin notification" />
            <asp:CheckBox ID="chkActiveFlag" runat="server" /> <asp:Label ID="Label10" runat="server" Text="Active" /></p>
        <p><img id="output" runat="server" src="~/images/profile-icon.png" alt="" /> <asp:Image ID="output1" runat="server" />
            <asp:FileUpload ID="myfile" runat="server" />
            <asp:Button ID="cmdUpLoad" runat="server" Text="Upload photo" OnClick="cmdUpLoad_Click" />
            <asp:ImageButton ID="deleteImg" runat="server" ImageUrl="~/images/redon.png" AlternateText="Delete photo" OnClick="deleteImg_Click" /></p>
        <p>Mobile attendance <asp:DropDownList ID="cboMobileAttendanceMode" runat="server">
            <asp:ListItem>GPS Attendance</asp:ListItem>
        </asp:DropDownList></p>
        <p><asp:Label ID="lblEmployeeName" runat="server" Text="Employee Name" /> <asp:TextBox ID="Txtempname" runat="server" OnTextChanged="Txtempname_TextChanged" /></p>
        <p><asp:Label ID="lblFatherHusbandName" runat="server" Text="Father / Husband Name" /> <asp:TextBox ID="txtfartherhusname" runat="server" /></p>
        <p><asp:Label ID="lblCardNo" runat="server" Text="Card No." /> <asp:TextBox ID="Txtcardno" runat="server" /></p>
        <p><asp:Label ID="lblEmployeeCode" runat="server" Text="Employee Code" /> <asp:TextBox ID="Txtpaycode" runat="server" /></p>
        <p><asp:Label ID="Label3" runat="server" Text="Proximity Card No." /> <asp:TextBox ID="txtpcardno" runat="server" /></p>
        <p><asp:Label ID="lblDateofBirth" runat="server" Text="Date of Birth" /> <input type="text" id="txtDateofBirth" runat="server" placeholder="dd/MM/yyyy" /></p>
        <p><asp:Label ID="lblMobileNo" runat="server" Text="Mobile No." /> <asp:TextBox ID="TxtPhoneNo" runat="server" /></p>
        <p><asp:Label ID="lblEmailAddress" runat="server" Text="Email Address" /> <asp:TextBox ID="TxtEmailAddress" runat="server" /></p>
        <p><asp:Label ID="lblverificationno" runat="server" Text="Verification No." /> <asp:TextBox ID="Txtverifyno" runat="server" /></p>
        <p><asp:Label ID="lblempcv" runat="server" Text="Employee CV" /> <asp:HyperLink ID="lnkbtnattach1" runat="server" Text="View" /> <asp:FileUpload ID="empcvfile" runat="server" /></p>
        <p><asp:Label ID="lblverifyfile" runat="server" Text="Verification file" /> <asp:HyperLink ID="lnkbtnattach2" runat="server" Text="View" /> <asp:FileUpload ID="verifyfile" runat="server" /></p>
        <p><asp:Label ID="Label9" runat="server" Text="Address" /> <asp:TextBox ID="txtaddress" runat="server" /></p>
        <p><asp:Label ID="Label19" runat="server" Text="Gender" /> <asp:DropDownList ID="CboGender" runat="server">
            <asp:ListItem>Select Gender</asp:ListItem>
            <asp:ListItem>Male</asp:ListItem>
            <asp:ListItem>Female</asp:ListItem>
        </asp:DropDownList></p>
        <p><asp:Label ID="Label14" runat="server" Text="Bank Name" /> <asp:TextBox ID="txtbankName" runat="server" /></p>
        <p><asp:Label ID="Label15" runat="server" Text="Bank A/c No." /> <asp:TextBox ID="txtBankAc_number" runat="server" /></p>
        <p><asp:Label ID="Label16" runat="server" Text="IFSC Code" /> <asp:TextBox ID="txtBank_Ifsc_Code" runat="server" /></p>
        <p><asp:Label ID="Label18" runat="server" Text="Nationality" /> <asp:TextBox ID="txtNationality" runat="server" /></p>
        <p><asp:Label ID="LblToken" runat="server" Text="Telegram Token" /> <asp:TextBox ID="txtTelegramToken" runat="server" />
            <asp:Label ID="Label17" runat="server" /> <asp:Button ID="btn_GetChatid" runat="server" Text="Get chat id" OnClick="btn_GetChatid_Click" />
            <asp:Label ID="lblmessage" runat="server" /></p>
        <p><asp:Label ID="TeleGramChatID" runat="server" Text="Telegram Chat Id" /> <asp:TextBox ID="TxtTelegramchat_id" runat="server" /></p>

        <p><asp:Label ID="lblCompanyName" runat="server" Text="Company" /> <asp:DropDownList ID="cbocompnayname" runat="server" AutoPostBack="true" OnSelectedIndexChanged="cbocompnayname_SelectedIndexChanged" /></p>
        <p><asp:Label ID="lblBranchName" runat="server" Text="Branch" /> <asp:DropDownList ID="cbobranchname" runat="server" /></p>
        <p><asp:Label ID="lblDeptName" runat="server" Text="Department" /> <asp:DropDownList ID="cbodeptname" runat="server" /></p>
        <p><asp:Label ID="lblDesignation" runat="server" Text="Designation" /> <asp:DropDownList ID="cbodesignation" runat="server" /></p>
        <p><asp:Label ID="lblOfficeTimePolicy" runat="server" Text="Office Time Policy" /> <asp:DropDownList ID="cboofficetimepolicy" runat="server" /></p>
        <p><asp:Label ID="lblDateOfJoining" runat="server" Text="Date of Joining" /> <asp:Label ID="Label27" runat="server" Text="(dd/MM/yyyy)" /> <asp:TextBox ID="TxtDOJ" runat="server" />
            <asp:DropDownList ID="DropDownList4" runat="server" Visible="false" /> <asp:DropDownList ID="DropDownList1" runat="server" Visible="false" /></p>
        <p><asp:Label ID="lblShiftStartDate" runat="server" Text="Shift Start Date" /> <asp:TextBox ID="txtshiftstartdate" runat="server" /></p>
        <p><asp:CheckBox ID="chkReginnationdate" runat="server" /> <asp:Label ID="lblResignationDate" runat="server" Text="Resignation Date" /> <asp:TextBox ID="txtreginnationdate" runat="server" /></p>
        <p><asp:Label ID="Label11" runat="server" Text="Branch access" /> <asp:CheckBoxList ID="chkbranchccess" runat="server" RepeatDirection="Horizontal" /></p>

        <h4><asp:Label ID="lblShiftDetails" runat="server" Text="Shift Details" /></h4>
        <p><asp:Label ID="lblShiftType" runat="server" Text="Shift Type" /> <asp:DropDownList ID="cboshifttype" runat="server" AutoPostBack="true" OnSelectedIndexChanged="cboshifttype_SelectedIndexChanged">
            <asp:ListItem Value="1">Fixed</asp:ListItem>
            <asp:ListItem Value="2">Ignore</asp:ListItem>
            <asp:ListItem Value="3">Rotational</asp:ListItem>
        </asp:DropDownList></p>
        <asp:Panel ID="Panel2" runat="server">
            <p><asp:Label ID="lblShiftName" runat="server" Text="Shift" /> <asp:DropDownList ID="cboshiftname" runat="server" AutoPostBack="true" OnSelectedIndexChanged="cboshiftname_SelectedIndexChanged" /></p>
            <p><asp:Label ID="lblFirstWeeklyOff" runat="server" Text="First Weekly Off" /> <asp:DropDownList ID="cboFWOff" runat="server" /></p>
            <p><asp:Label ID="Label13" runat="server" Text="Tour Amount" /> <asp:TextBox ID="txtTourAmt" runat="server" /></p>
            <p><asp:Label ID="lblSecondWeeklyOffDays" runat="server" Text="Second Weekly Off Days" />
                <asp:CheckBox ID="chksw1" runat="server" Text="1st" /> <asp:CheckBox ID="chksw2" runat="server" Text="2nd" />
                <asp:CheckBox ID="chksw3" runat="server" Text="3rd" /> <asp:CheckBox ID="chksw4" runat="server" Text="4th" />
                <asp:CheckBox ID="chksw5" runat="server" Text="5th" /></p>
            <p><asp:Label ID="lblSecondWOType" runat="server" Text="Second Weekly Off Type" /> <asp:DropDownList ID="cboSWOtype" runat="server" AutoPostBack="true" OnSelectedIndexChanged="cboSWOtype_SelectedIndexChanged" /></p>
            <p><asp:Label ID="lblSecondWeeklyOff" runat="server" Text="Second Weekly Off" /> <asp:DropDownList ID="cboSWOff" runat="server" /></p>
            <p><asp:Label ID="Label25" runat="server" Text="Half Day Shift" /> <asp:DropDownList ID="cbohalfdayshift" runat="server" /></p>
        </asp:Panel>
        <asp:Panel ID="Panel1" runat="server" Visible="false">
            <p><asp:DropDownList ID="cboAddpatern" runat="server" /> <asp:Button ID="btnadd" runat="server" Text="Add" OnClick="btnadd_Click" />
                <asp:Label ID="Label20" runat="server" Text="Remove" /> <asp:DropDownList ID="cboRemovepat" runat="server" /> <asp:Button ID="btnremove" runat="server" Text="Remove" OnClick="btnremove_Click" /></p>
            <p><asp:RadioButton ID="RdDaily" runat="server" GroupName="cycle" Text="Daily" Checked="true" />
                <asp:RadioButton ID="RdWeekly" runat="server" GroupName="cycle" Text="Weekly" />
                <asp:RadioButton ID="RdBreakMonthly" runat="server" GroupName="cycle" Text="15 Days" />
                <asp:RadioButton ID="RdMonthly" runat="server" GroupName="cycle" Text="Monthly" />
                <asp:TextBox ID="ShiftDays" runat="server" /></p>
            <p>Roster <asp:Label ID="lblshiftorder" runat="server" /> <asp:Label ID="Label45" runat="server" Text="Remaining days" /> <asp:TextBox ID="ShiftRemainDays" runat="server" /></p>
        </asp:Panel>
        <asp:Panel ID="Panel3" runat="server">
            <p><asp:CheckBox ID="ChkAutoshift" runat="server" AutoPostBack="true" OnCheckedChanged="ChkAutoshift_CheckedChanged" /> <asp:Label ID="lblIsAutoShift" runat="server" Text="Auto Shift" /></p>
            <asp:CheckBoxList ID="ChkAutoshift1" runat="server" RepeatDirection="Horizontal" />
            <p>Leave opening balance <asp:TextBox ID="TxtLeaveOpeningBalance" runat="server" /></p>
        </asp:Panel>

        <asp:Panel ID="panel4" runat="server">
            <p><asp:CheckBox ID="chkactiveAccess" runat="server" /> <asp:Label ID="Label4" runat="server" Text="Access control" /></p>
            <p><asp:Label ID="Label5" runat="server" Text="Week time zone 1" /> <asp:DropDownList ID="cboWeekZone" runat="server">
                <asp:ListItem>0</asp:ListItem><asp:ListItem>1</asp:ListItem><asp:ListItem>2</asp:ListItem><asp:ListItem>3</asp:ListItem><asp:ListItem>4</asp:ListItem><asp:ListItem>5</asp:ListItem>
            </asp:DropDownList></p>
            <p><asp:Label ID="Label1" runat="server" Text="Week time zone 2" /> <asp:DropDownList ID="cboWeekZone2" runat="server">
                <asp:ListItem>0</asp:ListItem><asp:ListItem>1</asp:ListItem><asp:ListItem>2</asp:ListItem><asp:ListItem>3</asp:ListItem><asp:ListItem>4</asp:ListItem><asp:ListItem>5</asp:ListItem>
            </asp:DropDownList></p>
            <p><asp:Label ID="Label2" runat="server" Text="Week time zone 3" /> <asp:DropDownList ID="cboWeekZone3" runat="server">
                <asp:ListItem>0</asp:ListItem><asp:ListItem>1</asp:ListItem><asp:ListItem>2</asp:ListItem><asp:ListItem>3</asp:ListItem><asp:ListItem>4</asp:ListItem><asp:ListItem>5</asp:ListItem>
            </asp:DropDownList></p>
            <p><asp:Label ID="Label8" runat="server" Text="Week time zone 4" /> <asp:DropDownList ID="cboWeekZone4" runat="server">
                <asp:ListItem>0</asp:ListItem><asp:ListItem>1</asp:ListItem><asp:ListItem>2</asp:ListItem><asp:ListItem>3</asp:ListItem><asp:ListItem>4</asp:ListItem><asp:ListItem>5</asp:ListItem>
            </asp:DropDownList></p>
            <p><asp:Label ID="Label6" runat="server" Text="Validity start" /> <asp:TextBox ID="Txtvaliditystart" runat="server" />
                <ajaxToolkit:CalendarExtender ID="Caltvaliditystart" runat="server" TargetControlID="Txtvaliditystart" Format="dd/MM/yyyy" />
                <asp:Panel ID="Panel8" runat="server" Visible="false"><rhp:DatePicker ID="Txtvaliditystart1" runat="server" /></asp:Panel></p>
            <p><asp:Label ID="Label7" runat="server" Text="Validity end" /> <asp:TextBox ID="Txtvalidityend" runat="server" />
                <ajaxToolkit:CalendarExtender ID="CalTxtvalidityend" runat="server" TargetControlID="Txtvalidityend" Format="dd/MM/yyyy" />
                <asp:Panel ID="Panel9" runat="server" Visible="false"><rhp:DatePicker ID="Txtvalidityend1" runat="server" /></asp:Panel></p>
        </asp:Panel>

        <p><asp:Button ID="cmdsave" runat="server" Text="Save" OnClick="cmdsave_Click" />
            <a id="btnupload" runat="server">Upload to device</a>
            <asp:Button ID="cmdcancel" runat="server" Text="Cancel" OnClick="cmdcancel_Click" /></p>
    </div>
</asp:Content>
