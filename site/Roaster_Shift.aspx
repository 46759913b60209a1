<%@ Page Title="Shift Roster" Language="C#" MasterPageFile="~/Realtimesite.Master" AutoEventWireup="true" Inherits="Roaster_Shift" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
    <div id="roastershift" runat="server">
        <h3><asp:Label ID="lblRosterShiftDetails" runat="server" Text="Roster Shift Details" /></h3>
        <table>
            <tr>
                <td><asp:RadioButton ID="SelectAllCommany" runat="server" GroupName="company" Checked="true" AutoPostBack="true" OnCheckedChanged="SelectAllCommany_CheckedChanged" /> <asp:Label ID="lblAllCompany" runat="server" Text="All Company" />
                    <asp:RadioButton ID="FewCompany" runat="server" GroupName="company" AutoPostBack="true" OnCheckedChanged="FewCompany_CheckedChanged" /> <asp:Label ID="lblFewCompany" runat="server" Text="Few Company" /><br />
                    <asp:CheckBox ID="CheckBox1" runat="server" AutoPostBack="true" OnCheckedChanged="CheckBox1_CheckedChanged" /> <asp:Label ID="lblcompanySelectAllDeSelectAll" runat="server" Text="Select all / deselect all" />
                    <asp:CheckBoxList ID="chkcompanylist" runat="server" AutoPostBack="true" OnSelectedIndexChanged="chkcompanylist_SelectedIndexChanged" /></td>
                <td><asp:RadioButton ID="Allshift" runat="server" GroupName="branch" Checked="true" AutoPostBack="true" OnCheckedChanged="Allshift_CheckedChanged" /> <asp:Label ID="lblAllBranch" runat="server" Text="All Branch" />
                    <asp:RadioButton ID="Allshift1" runat="server" GroupName="branch" AutoPostBack="true" OnCheckedChanged="Allshift1_CheckedChanged" /> <asp:Label ID="lblFewBranch" runat="server" Text="Few Branch" /><br />
                    <asp:CheckBox ID="CheckBox2" runat="server" AutoPostBack="true" OnCheckedChanged="CheckBox2_CheckedChanged" /> <asp:Label ID="lblbranchSelectAllDeSelectAll" runat="server" Text="Select all / deselect all" />
                    <asp:CheckBoxList ID="Chkshiftlist" runat="server" AutoPostBack="true" OnSelectedIndexChanged="Chkshiftlist_SelectedIndexChanged" /></td>
                <td><asp:RadioButton ID="AllDesignation" runat="server" GroupName="department" Checked="true" AutoPostBack="true" OnCheckedChanged="AllDesignation_CheckedChanged" /> <asp:Label ID="lblAllDepartment" runat="server" Text="All Department" />
                    <asp:RadioButton ID="optfewDesignation" runat="server" GroupName="department" AutoPostBack="true" OnCheckedChanged="optfewdept_CheckedChanged" /> <asp:Label ID="lblFewDepartment" runat="server" Text="Few Department" /><br />
                    <asp:CheckBox ID="CheckBox3" runat="server" AutoPostBack="true" OnCheckedChanged="CheckBox3_CheckedChanged" /> <asp:Label ID="lbldeptSelectAllDeSelectAll" runat="server" Text="Select all / deselect all" />
                    <asp:CheckBoxList ID="chkdepartmentlist" runat="server" AutoPostBack="true" OnSelectedIndexChanged="chkdepartmentlist_SelectedIndexChanged" /></td>
                <td><asp:RadioButton ID="RadioButton1" runat="server" GroupName="designation" Checked="true" AutoPostBack="true" OnCheckedChanged="RadioButton1_CheckedChanged" /> <asp:Label ID="lblAllDesignation" runat="server" Text="All Designation" />
                    <asp:RadioButton ID="optFewEmployee0" runat="server" GroupName="designation" AutoPostBack="true" /> <asp:Label ID="lblFewDesignation" runat="server" Text="Few Designation" /><br />
                    <asp:CheckBox ID="CheckBox4" runat="server" AutoPostBack="true" OnCheckedChanged="CheckBox4_CheckedChanged" /> <asp:Label ID="lblDesignationSelectAllDeSelectAll" runat="server" Text="Select all / deselect all" />
                    <asp:CheckBoxList ID="ChkDesignationList" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ChkDesignationList_SelectedIndexChanged" /></td>
                <td><asp:RadioButton ID="optAllemployee" runat="server" GroupName="employee" Checked="true" AutoPostBack="true" OnCheckedChanged="optAllemployee_CheckedChanged" /> <asp:Label ID="lblAllemployee" runat="server" Text="All Employee" />
                    <asp:RadioButton ID="optFewEmployee" runat="server" GroupName="employee" AutoPostBack="true" OnCheckedChanged="optFewEmployee_CheckedChanged" /> <asp:Label ID="lblFewEmployee" runat="server" Text="Few Employee" /><br />
                    <asp:CheckBox ID="CheckBox5" runat="server" AutoPostBack="true" OnCheckedChanged="CheckBox5_CheckedChanged" /> <asp:Label ID="lblewEmployeeSelectAllDeSelectAll" runat="server" Text="Select all / deselect all" />
                    <asp:CheckBoxList ID="chkemployeelist" runat="server" OnSelectedIndexChanged="chkemployeelist_SelectedIndexChanged" /></td>
            </tr>
        </table>
        <p><asp:Label ID="Label18" runat="server" Text="Shift Pattern" /> <asp:DropDownList ID="cboAddpatern" runat="server" />
           <asp:Button ID="btnadd" runat="server" Text="Add" OnClick="btnadd_Click" /></p>
        <p><asp:Label ID="Label19" runat="server" Text="Remove Pattern" /> <asp:DropDownList ID="cboRemovepat" runat="server" />
           <asp:Button ID="btnremove" runat="server" Text="Remove" OnClick="btnremove_Click" /></p>
        <p><asp:Label ID="Label1" runat="server" Text="Shift Order" /> <asp:Label ID="lblshiftorder" runat="server" /></p>
        <p><asp:RadioButton ID="RdDaily" runat="server" GroupName="rotation" Checked="true" OnCheckedChanged="RdDaily_CheckedChanged" /> <asp:Label ID="lblDaily" runat="server" Text="Daily" />
           <asp:RadioButton ID="RdWeekly" runat="server" GroupName="rotation" OnCheckedChanged="RdWeekly_CheckedChanged" /> <asp:Label ID="lblWeekly" runat="server" Text="Weekly" />
           <asp:RadioButton ID="RdBreakMonthly" runat="server" GroupName="rotation" OnCheckedChanged="RdBreakMonthly_CheckedChanged" /> <asp:Label ID="lblBreakMonth" runat="server" Text="Break Monthly" />
           <asp:RadioButton ID="RdMonthly" runat="server" GroupName="rotation" OnCheckedChanged="RdMonthly_CheckedChanged" /> <asp:Label ID="lblMonthly" runat="server" Text="Monthly" /></p>
        <p><asp:Label ID="lbldays0" runat="server" Text="Start Date (dd/MM/yyyy)" /> <asp:TextBox ID="TxtDate" runat="server" />
           <asp:Panel ID="Panel6" runat="server" Visible="false" /></p>
        <asp:Button ID="cmdShowReport" runat="server" Text="Generate" OnClick="cmdShowReport_Click" />
        <asp:Button ID="btnClose" runat="server" Text="Close" OnClick="btnClose_Click" />
    </div>
</asp:Content>
