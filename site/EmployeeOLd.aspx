<%@ Page Title="Employee" Language="C#" MasterPageFile="~/Realtimesite.Master" AutoEventWireup="true" Inherits="EmployeeOLd" %>
<%@ Register Assembly="Heidarpour.WebControlUI" Namespace="Heidarpour.WebControlUI" TagPrefix="rhp" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
    <div id="Employee123" runat="server">
        <div id="cardheadergreen" runat="server"><h3><asp:Label ID="lblAddEditEmployeeDetails" runat="server" Text="Add / Edit Employee Details" /></h3></div>
        <p><img id="output" runat="server" alt="" src="~/images/profile-icon.png" width="100" />
           <asp:Image ID="output1" runat="server" Width="100" />
           <asp:ImageButton ID="deleteImg" runat="server" ImageUrl="~/Image/NOimage.png" AlternateText="Delete photo" OnClick="deleteImg_Click" />
           <asp:FileUpload ID="myfile" runat="server" /> <asp:Button ID="cmdUpLoad" runat="server" Text="Upload photo" OnClick="cmdUpLoad_Click" /></p>
        <p><asp:Label ID="lblEmployeeName" runat="server" Text="Employee Name" /> <asp:TextBox ID="Txtempname" runat="server" /></p>
        <p><asp:Label ID="lblFatherHusbandName" runat="server" Text="Father / Husband Name" /> <asp:TextBox ID="txtfartherhusname" runat="server" /></p>
        <p><asp:Label ID="lblCardNo" runat="server" Text="Card No" /> <asp:TextBox ID="Txtcardno" runat="server" /></p>
        <p><asp:Label ID="lblEmployeeCode" runat="server" Text="Employee Code" /> <asp:TextBox ID="Txtpaycode" runat="server" /></p>
        <p><asp:Label ID="Label3" runat="server" Text="Proximity Card No" /> <asp:TextBox ID="txtpcardno" runat="server" /></p>
        <p><asp:Label ID="lblDateofBirth" runat="server" Text="Date of Birth" /> <asp:TextBox ID="txtDateofBirth" runat="server" />
           <asp:Panel ID="Panel6" runat="server" Visible="false"><rhp:DatePicker ID="txtDateofBirth1" runat="server" /></asp:Panel></p>
        <p><asp:Label ID="lblMobileNo" runat="server" Text="Mobile No" /> <asp:TextBox ID="TxtPhoneNo" runat="server" /></p>
        <p><asp:Label ID="lblEmailAddress" runat="server" Text="E-mail Address" /> <asp:TextBox ID="TxtEmailAddress" runat="server" /></p>
        <p>Address <asp:TextBox ID="txtaddress" runat="server" /></p>
        <p><asp:Label ID="lblCompanyName" runat="server" Text="Company" />
           <asp:DropDownList ID="cbocompnayname" runat="server" AutoPostBack="true" OnSelectedIndexChanged="cbocompnayname_SelectedIndexChanged" /></p>
        <p><asp:Label ID="lblBranchName" runat="server" Text="Branch" /> <asp:DropDownList ID="cbobranchname" runat="server" /></p>
        <p><asp:Label ID="lblDeptName" runat="server" Text="Department" /> <asp:DropDownList ID="cbodeptname" runat="server" /></p>
        <p><asp:Label ID="lblDesignation" runat="server" Text="Designation" /> <asp:DropDownList ID="cbodesignation" runat="server" /></p>
        <p><asp:Label ID="lblOfficeTimePolicy" runat="server" Text="Office Time Policy" /> <asp:DropDownList ID="cboofficetimepolicy" runat="server" /></p>
        <p><asp:Label ID="lblDateOfJoining" runat="server" Text="Date of Joining" /> <asp:Label ID="Label27" runat="server" Text="(dd/MM/yyyy)" />
           <asp:TextBox ID="TxtDOJ" runat="server" />
           <asp:Panel ID="Panel7" runat="server" Visible="false"><rhp:DatePicker ID="TxtDOJ1" runat="server" /></asp:Panel></p>
        <p><asp:Label ID="lblShiftStartDate" runat="server" Text="Shift Start Date" /> <asp:TextBox ID="txtshiftstartdate" runat="server" />
           <asp:Panel ID="Panel5" runat="server" Visible="false"><rhp:DatePicker ID="txtshiftstartdate1" runat="server" /></asp:Panel></p>
        <p><asp:CheckBox ID="chkReginnationdate" runat="server" />
           <asp:Label ID="lblResignationDate" runat="server" Text="Resignation Date" /> <asp:TextBox ID="txtreginnationdate" runat="server" />
           <asp:Panel ID="Panel53" runat="server" Visible="false"><rhp:DatePicker ID="txtreginnationdate1" runat="server" /></asp:Panel></p>
        <p><asp:CheckBox ID="Chknotification" runat="server" Text="Admin notification" /></p>
        <p>Tour amount <asp:TextBox ID="txtTourAmt" runat="server" /></p>
        <p>Leave opening balance <asp:TextBox ID="TxtLeaveOpeningBalance" runat="server" /></p>

        <h4><asp:Label ID="lblShiftDetails" runat="server" Text="Shift Details" /></h4>
        <p><asp:Label ID="lblShiftType" runat="server" Text="Shift Type" />
           <asp:DropDownList ID="cboshifttype" runat="server" AutoPostBack="true" OnSelectedIndexChanged="cboshifttype_SelectedIndexChanged">
               <asp:ListItem Value="1">Fixed</asp:ListItem>
               <asp:ListItem Value="3">Rotational</asp:ListItem>
               <asp:ListItem Value="2">Ignore</asp:ListItem>
           </asp:DropDownList></p>
        <asp:Panel ID="Panel2" runat="server">
            <p><asp:Label ID="lblShiftName" runat="server" Text="Shift" />
               <asp:DropDownList ID="cboshiftname" runat="server" OnSelectedIndexChanged="cboshiftname_SelectedIndexChanged" /></p>
        </asp:Panel>
        <asp:Panel ID="Panel1" runat="server" Visible="false">
            <p>Pattern <asp:DropDownList ID="cboAddpatern" runat="server" /> <asp:Button ID="btnadd" runat="server" Text="Add" OnClick="btnadd_Click" />
               <asp:DropDownList ID="cboRemovepat" runat="server" /> <asp:Button ID="btnremove" runat="server" Text="Remove" OnClick="btnremove_Click" /></p>
            <p>Order <asp:Label ID="lblshiftorder" runat="server" /></p>
            <p>Change every
               <asp:RadioButton ID="RdDaily" runat="server" GroupName="cdays" Text="Day" AutoPostBack="true" OnCheckedChanged="RdDaily_CheckedChanged" Checked="true" />
               <asp:RadioButton ID="RdWeekly" runat="server" GroupName="cdays" Text="Week" AutoPostBack="true" OnCheckedChanged="RdWeekly_CheckedChanged" />
               <asp:RadioButton ID="RdBreakMonthly" runat="server" GroupName="cdays" Text="15 days" AutoPostBack="true" OnCheckedChanged="RdBreakMonthly_CheckedChanged" />
               <asp:RadioButton ID="RdMonthly" runat="server" GroupName="cdays" Text="Month" AutoPostBack="true" OnCheckedChanged="RdMonthly_CheckedChanged" /></p>
            <p>Days <asp:TextBox ID="ShiftDays" runat="server" Text="1" /> Remaining <asp:TextBox ID="ShiftRemainDays" runat="server" Text="0" /></p>
        </asp:Panel>
        <p><asp:CheckBox ID="ChkAutoshift" runat="server" AutoPostBack="true" OnCheckedChanged="ChkAutoshift_CheckedChanged" />
           <asp:Label ID="lblIsAutoShift" runat="server" Text="Auto shift" />
           <asp:Label ID="lblSelectShiftforAutoShift" runat="server" Text="Shifts for auto shift" /></p>
        <asp:CheckBoxList ID="ChkAutoshift1" runat="server" Enabled="false" RepeatDirection="Horizontal" />
        <p><asp:Label ID="lblFirstWeeklyOff" runat="server" Text="First Weekly Off" /> <asp:DropDownList ID="cboFWOff" runat="server" /></p>
        <p><asp:Label ID="lblSecondWeeklyOffDays" runat="server" Text="Second Weekly Off Days" />
           <asp:CheckBox ID="chksw1" runat="server" Text="1st" /> <asp:CheckBox ID="chksw2" runat="server" Text="2nd" />
           <asp:CheckBox ID="chksw3" runat="server" Text="3rd" /> <asp:CheckBox ID="chksw4" runat="server" Text="4th" />
           <asp:CheckBox ID="chksw5" runat="server" Text="5th" /></p>
        <p><asp:Label ID="lblSecondWOType" runat="server" Text="Second WO Type" />
           <asp:DropDownList ID="cboSWOtype" runat="server" AutoPostBack="true" OnSelectedIndexChanged="cboSWOtype_SelectedIndexChanged" /></p>
        <p><asp:Label ID="lblSecondWeeklyOff" runat="server" Text="Second Weekly Off" /> <asp:DropDownList ID="cboSWOff" runat="server" /></p>
        <p><asp:Label ID="Label25" runat="server" Text="Half Day Shift" Visible="false" /> <asp:DropDownList ID="cbohalfdayshift" runat="server" Visible="false" /></p>

        <asp:Panel ID="panel4" runat="server">
            <p><asp:Label ID="Label4" runat="server" Text="Week time zones" />
               <asp:DropDownList ID="cboWeekZone" runat="server"><asp:ListItem>0</asp:ListItem><asp:ListItem>1</asp:ListItem><asp:ListItem>2</asp:ListItem><asp:ListItem>3</asp:ListItem><asp:ListItem>4</asp:ListItem><asp:ListItem>5</asp:ListItem></asp:DropDownList>
               <asp:DropDownList ID="cboWeekZone2" runat="server"><asp:ListItem>0</asp:ListItem><asp:ListItem>1</asp:ListItem><asp:ListItem>2</asp:ListItem><asp:ListItem>3</asp:ListItem><asp:ListItem>4</asp:ListItem><asp:ListItem>5</asp:ListItem></asp:DropDownList>
               <asp:DropDownList ID="cboWeekZone3" runat="server"><asp:ListItem>0</asp:ListItem><asp:ListItem>1</asp:ListItem><asp:ListItem>2</asp:ListItem><asp:ListItem>3</asp:ListItem><asp:ListItem>4</asp:ListItem><asp:ListItem>5</asp:ListItem></asp:DropDownList>
               <asp:DropDownList ID="cboWeekZone4" runat="server"><asp:ListItem>0</asp:ListItem><asp:ListItem>1</asp:ListItem><asp:ListItem>2</asp:ListItem><asp:ListItem>3</asp:ListItem><asp:ListItem>4</asp:ListItem><asp:ListItem>5</asp:ListItem></asp:DropDownList></p>
            <p><asp:Label ID="Label5" runat="server" Text="Validity" />
               <asp:Label ID="Label6" runat="server" Text="Start" /> <asp:TextBox ID="Txtvaliditystart" runat="server" />
               <asp:Panel ID="Panel8" runat="server" Visible="false"><rhp:DatePicker ID="Txtvaliditystart1" runat="server" /></asp:Panel>
               <asp:Label ID="Label7" runat="server" Text="End" /> <asp:TextBox ID="Txtvalidityend" runat="server" />
               <asp:Panel ID="Panel9" runat="server" Visible="false"><rhp:DatePicker ID="Txtvalidityend1" runat="server" /></asp:Panel></p>
        </asp:Panel>
        <asp:Button ID="cmdsave" runat="server" Text="Save" OnClick="cmdsave_Click" />
        <asp:Button ID="cmdcancel" runat="server" Text="Cancel" OnClick="cmdcancel_Click" />
    </div>
</asp:Content>
