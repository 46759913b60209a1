<%@ Page Title="Batch Settings" Language="C#" MasterPageFile="~/Realtimesite.Master" AutoEventWireup="true" Inherits="AssineBatchShift" %>
<%@ Register Assembly="AjaxControlToolkit" Namespace="AjaxControlToolkit" TagPrefix="ajaxToolkit" %>
<%@ Register Assembly="Heidarpour.WebControlUI" Namespace="Heidarpour.WebControlUI" TagPrefix="rhp" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
    <div id="changeshift" runat="server">
        <h3><asp:Label ID="lblChangeShift" runat="server" Text="Batch Settings" /></h3>
        <p><asp:Label ID="lblSelectionBy" runat="server" Text="Selection By" /></p>
        <table>
            <tr>
                <td><asp:RadioButton ID="SelectAllCommany" runat="server" GroupName="company" Checked="true" AutoPostBack="true" OnCheckedChanged="SelectAllCommany_CheckedChanged" /> <asp:Label ID="lblAllCompany" runat="server" Text="All Company" />
                    <asp:RadioButton ID="FewCompany" runat="server" GroupName="company" AutoPostBack="true" OnCheckedChanged="FewCompany_CheckedChanged" /> <asp:Label ID="lblFewCompany" runat="server" Text="Few Company" /><br />
                    <asp:CheckBox ID="CheckBox1" runat="server" AutoPostBack="true" OnCheckedChanged="CheckBox1_CheckedChanged" /> <asp:Label ID="lblselectionSelectAllDeSelectAll" runat="server" Text="Select all / deselect all" />
                    <asp:CheckBoxList ID="chkcompanylist" runat="server" AutoPostBack="true" OnSelectedIndexChanged="chkcompanylist_SelectedIndexChanged" /></td>
                <td><asp:RadioButton ID="Allshift" runat="server" GroupName="branch" Checked="true" AutoPostBack="true" OnCheckedChanged="Allshift_CheckedChanged" /> <asp:Label ID="lblAllBranch" runat="server" Text="All Branch" />
                    <asp:RadioButton ID="Allshift1" runat="server" GroupName="branch" AutoPostBack="true" OnCheckedChanged="Allshift1_CheckedChanged" /> <asp:Label ID="lblFewBranch" runat="server" Text="Few Branch" /><br />
                    <asp:CheckBox ID="CheckBox2" runat="server" AutoPostBack="true" OnCheckedChanged="CheckBox2_CheckedChanged" /> <asp:Label ID="lblshiftSelectAllDeSelectAll" runat="server" Text="Select all / deselect all" />
                    <asp:CheckBoxList ID="Chkshiftlist" runat="server" AutoPostBack="true" OnSelectedIndexChanged="Chkshiftlist_SelectedIndexChanged" /></td>
                <td><asp:RadioButton ID="AllDesignation" runat="server" GroupName="department" Checked="true" AutoPostBack="true" OnCheckedChanged="AllDesignation_CheckedChanged" /> <asp:Label ID="lblAllDepartment" runat="server" Text="All Department" />
                    <asp:RadioButton ID="optfewDesignation" runat="server" GroupName="department" AutoPostBack="true" OnCheckedChanged="optfewdept_CheckedChanged" /> <asp:Label ID="lblFewDepartment" runat="server" Text="Few Department" /><br />
                    <asp:CheckBox ID="CheckBox3" runat="server" AutoPostBack="true" OnCheckedChanged="CheckBox3_CheckedChanged" /> <asp:Label ID="lblDepartSelectAllDeSelectAll" runat="server" Text="Select all / deselect all" />
                    <asp:CheckBoxList ID="chkdepartmentlist" runat="server" AutoPostBack="true" OnSelectedIndexChanged="chkdepartmentlist_SelectedIndexChanged" /></td>
                <td><asp:RadioButton ID="RadioButton1" runat="server" GroupName="designation" Checked="true" AutoPostBack="true" OnCheckedChanged="RadioButton1_CheckedChanged" /> <asp:Label ID="lblAllDesignation" runat="server" Text="All Designation" />
                    <asp:RadioButton ID="optFewEmployee0" runat="server" GroupName="designation" AutoPostBack="true" /> <asp:Label ID="lblFewDesignation" runat="server" Text="Few Designation" /><br />
                    <asp:CheckBox ID="CheckBox4" runat="server" AutoPostBack="true" OnCheckedChanged="CheckBox4_CheckedChanged" /> <asp:Label ID="lblDesignationSelectAllDeSelectAll" runat="server" Text="Select all / deselect all" />
                    <asp:CheckBoxList ID="ChkDesignationList" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ChkDesignationList_SelectedIndexChanged" /></td>
                <td><asp:RadioButton ID="optAllemployee" runat="server" GroupName="employee" Checked="true" AutoPostBack="true" OnCheckedChanged="optAllemployee_CheckedChanged" /> <asp:Label ID="lblAllemployee" runat="server" Text="All Employee" />
                    <asp:RadioButton ID="optFewEmployee" runat="server" GroupName="employee" AutoPostBack="true" OnCheckedChanged="optFewEmployee_CheckedChanged" /> <asp:Label ID="lblFewEmployee" runat="server" Text="Few Employee" /><br />
                    <asp:CheckBox ID="CheckBox5" runat="server" AutoPostBack="true" OnCheckedChanged="CheckBox5_CheckedChanged" /> <asp:Label ID="lblEmployeeSelectAllDeSelectAll" runat="server" Text="Select all / deselect all" />
                    <asp:TextBox ID="inputSearch" runat="server" />
                    <asp:CheckBoxList ID="chkemployeelist" runat="server" OnSelectedIndexChanged="chkemployeelist_SelectedIndexChanged" /></td>
            </tr>
        </table>
        <asp:UpdatePanel ID="UpdatePanel1" runat="server">
            <ContentTemplate>
                <p><asp:Label ID="lblCompanyName" runat="server" Text="Company" /> <asp:DropDownList ID="cbocompnayname" runat="server" /></p>
                <p><asp:Label ID="lblBranchName" runat="server" Text="Branch" /> <asp:DropDownList ID="cbobranchname" runat="server" /></p>
                <p><asp:Label ID="Label3" runat="server" Text="GPS" /> <asp:CheckBox ID="chkActiveFlag" runat="server" /> <asp:Label ID="Label10" runat="server" Text="Active" /></p>
                <p><asp:Label ID="lblDeptName" runat="server" Text="Department" /> <asp:DropDownList ID="cbodeptname" runat="server" /></p>
                <p><asp:Label ID="lblDesignation" runat="server" Text="Designation" /> <asp:DropDownList ID="cbodesignation" runat="server" /></p>
                <p><asp:Label ID="lblOfficeTimePolicy" runat="server" Text="Office Time Policy" /> <asp:DropDownList ID="cboofficetimepolicy" runat="server" /></p>
                <p><asp:Label ID="Label2" runat="server" Text="Mobile Attendance" /> <asp:DropDownList ID="cboMobileAttendanceMode" runat="server">
                       <asp:ListItem>GPS Attendance</asp:ListItem>
                   </asp:DropDownList></p>
                <h4><asp:Label ID="lblShiftDetails" runat="server" Text="Shift Details" /></h4>
                <p><asp:Label ID="lblShiftType" runat="server" Text="Shift Type" /> <asp:DropDownList ID="cboshifttype" runat="server" AutoPostBack="true" OnSelectedIndexChanged="cboshifttype_SelectedIndexChanged">
                       <asp:ListItem>Fixed</asp:ListItem>
                       <asp:ListItem>Rotational</asp:ListItem>
                   </asp:DropDownList></p>
                <p><asp:Label ID="lblShiftName" runat="server" Text="Shift" /> <asp:DropDownList ID="cboshiftname" runat="server" AutoPostBack="true" OnSelectedIndexChanged="cboshiftname_SelectedIndexChanged" /></p>
                <p><asp:Label ID="lblFirstWeeklyOff" runat="server" Text="First Weekly Off" /> <asp:DropDownList ID="cboFWOff" runat="server" OnSelectedIndexChanged="cboFWOff_SelectedIndexChanged1" /></p>
                <p><asp:Label ID="Label13" runat="server" Text="Tour Amount" /> <asp:TextBox ID="txtTourAmt" runat="server" /></p>
                <p><asp:Label ID="lblSecondWeeklyOffDays" runat="server" Text="Second Weekly Off Days" />
                   <asp:CheckBox ID="chksw1" runat="server" Text="1st" /> <asp:CheckBox ID="chksw2" runat="server" Text="2nd" />
                   <asp:CheckBox ID="chksw3" runat="server" Text="3rd" /> <asp:CheckBox ID="chksw4" runat="server" Text="4th" />
                   <asp:CheckBox ID="chksw5" runat="server" Text="5th" /></p>
                <p><asp:Label ID="lblSecondWOType" runat="server" Text="Second Weekly Off Type" /> <asp:DropDownList ID="cboSWOtype" runat="server" OnSelectedIndexChanged="cboSWOtype_SelectedIndexChanged1" /></p>
                <p><asp:Label ID="lblSecondWeeklyOff" runat="server" Text="Second Weekly Off" /> <asp:DropDownList ID="cboSWOff" runat="server" OnSelectedIndexChanged="cboSWOff_SelectedIndexChanged1" /></p>
                <p><asp:Label ID="Label25" runat="server" Text="Half Day Shift" /> <asp:DropDownList ID="cbohalfdayshift" runat="server" OnSelectedIndexChanged="cbohalfdayshift_SelectedIndexChanged" /></p>
                <asp:Panel ID="Panel2" runat="server" Visible="false">
                    <p>Add <asp:DropDownList ID="cboAddpatern" runat="server" />
                       <asp:Label ID="Label20" runat="server" Text="Remove" /> <asp:DropDownList ID="cboRemovepat" runat="server" /></p>
                    <p><asp:RadioButton ID="RdDaily" runat="server" GroupName="cycle" Text="Daily" Checked="true" AutoPostBack="true" OnCheckedChanged="RdDaily_CheckedChanged" />
                       <asp:RadioButton ID="RdWeekly" runat="server" GroupName="cycle" Text="Weekly" AutoPostBack="true" OnCheckedChanged="RdWeekly_CheckedChanged" />
                       <asp:RadioButton ID="RdBreakMonthly" runat="server" GroupName="cycle" Text="15 Days" AutoPostBack="true" OnCheckedChanged="RdBreakMonthly_CheckedChanged" />
                       <asp:RadioButton ID="RdMonthly" runat="server" GroupName="cycle" Text="Monthly" AutoPostBack="true" OnCheckedChanged="RdMonthly_CheckedChanged" />
                       Days <asp:TextBox ID="ShiftDays" runat="server" Text="1" /></p>
                    <p>Shift order <asp:Label ID="lblshiftorder" runat="server" />
                       <asp:Label ID="Label45" runat="server" Text="Remaining days" /> <asp:TextBox ID="ShiftRemainDays" runat="server" Text="0" /></p>
                    <p><asp:Button ID="btnadd" runat="server" Text="Add" OnClick="btnadd_Click" />
                       <asp:Button ID="btnremove" runat="server" Text="Remove" OnClick="btnremove_Click" /></p>
                </asp:Panel>
                <p><asp:CheckBox ID="ChkAutoshift" runat="server" AutoPostBack="true" OnCheckedChanged="ChkAutoshift_CheckedChanged" /> <asp:Label ID="lblIsAutoShift" runat="server" Text="Auto Shift" /></p>
                <asp:CheckBoxList ID="ChkAutoshift1" runat="server" Enabled="false" />
            </ContentTemplate>
        </asp:UpdatePanel>
        <p><asp:Button ID="Button1" runat="server" Text="Update GPS" OnClick="Button1_Click" />
           <asp:Button ID="Btnupdate" runat="server" Text="Update" OnClick="Btnupdate_Click1" />
           <asp:Button ID="Button2" runat="server" Text="Update Mobile Attendance" OnClick="Button2_Click" />
           <asp:Button ID="btncalcel" runat="server" Text="Cancel" OnClick="btncalcel_Click" />
           <asp:Button ID="btnClose" runat="server" Text="Close" OnClick="btnClose_Click" /></p>

        <h4><asp:Label ID="lblSelectDate" runat="server" Text="Shift for a date range" /></h4>
        <p><asp:Label ID="lblFromDate" runat="server" Text="From Date (dd/MM/yyyy)" />
           <asp:Panel ID="Panel53" runat="server" Visible="false"><rhp:DatePicker ID="txtdate1" runat="server" /></asp:Panel>
           <asp:TextBox ID="txtdate" runat="server" OnTextChanged="txtdate_TextChanged1" />
           <ajaxToolkit:CalendarExtender ID="cal1" runat="server" TargetControlID="txtdate" Format="dd/MM/yyyy" /></p>
        <p><asp:Label ID="lblToDate" runat="server" Text="To Date (dd/MM/yyyy)" />
           <asp:Panel ID="Panel1" runat="server" Visible="false"><rhp:DatePicker ID="txttodate1" runat="server" /></asp:Panel>
           <asp:TextBox ID="txttodate" runat="server" OnTextChanged="txttodate_TextChanged" />
           <ajaxToolkit:CalendarExtender ID="CalendarExtender1" runat="server" TargetControlID="txttodate" Format="dd/MM/yyyy" /></p>
        <p><asp:Label ID="Label1" runat="server" Text="Shift" /> <asp:DropDownList ID="Cboshift1" runat="server" OnSelectedIndexChanged="Cboshift1_SelectedIndexChanged" /></p>
        <asp:Button ID="cmdShowReport" runat="server" Text="Change Shift" OnClick="cmdShowReport_Click" />
    </div>
</asp:Content>
