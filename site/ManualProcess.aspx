<%@ Page Title="Attendance Process" Language="C#" MasterPageFile="~/Realtimesite.Master" AutoEventWireup="true" Inherits="ManualProcess" %>
<%@ Register Assembly="Heidarpour.WebControlUI" Namespace="Heidarpour.WebControlUI" TagPrefix="rhp" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
    <div id="manualprocess" runat="server">
        <h3><asp:Label ID="lblManualProcess" runat="server" Text="Attendance Process" /></h3>
        <p><asp:Label ID="lblFromDate" runat="server" Text="From Date (dd/MM/yyyy)" /> <asp:TextBox ID="txtdate" runat="server" OnTextChanged="txtdate_TextChanged" />
           <asp:Panel ID="Panel6" runat="server" Visible="false"><rhp:DatePicker ID="txtdate1" runat="server" /></asp:Panel>
           <asp:Label ID="lblToDate" runat="server" Text="To Date (dd/MM/yyyy)" /> <asp:TextBox ID="txttodate" runat="server" OnTextChanged="txttodate_TextChanged" />
           <asp:Panel ID="Panel1" runat="server" Visible="false"><rhp:DatePicker ID="txttodate1" runat="server" /></asp:Panel></p>
        <p><asp:Label ID="lblSelectionBy" runat="server" Text="Selection By" /></p>
        <table>
            <tr>
                <td><asp:RadioButton ID="SelectAllCommany" runat="server" GroupName="company" Checked="true" AutoPostBack="true" OnCheckedChanged="SelectAllCommany_CheckedChanged" /> <asp:Label ID="lblAllCompany" runat="server" Text="All Company" />
                    <asp:RadioButton ID="FewCompany" runat="server" GroupName="company" AutoPostBack="true" OnCheckedChanged="FewCompany_CheckedChanged" /> <asp:Label ID="lblFewCompany" runat="server" Text="Few Company" /><br />
                    <asp:CheckBox ID="CheckBox1" runat="server" AutoPostBack="true" OnCheckedChanged="CheckBox1_CheckedChanged" /> <asp:Label ID="lblCompanySelectAllDeSelectAll" runat="server" Text="Select all / deselect all" />
                    <asp:CheckBoxList ID="chkcompanylist" runat="server" AutoPostBack="true" OnSelectedIndexChanged="chkcompanylist_SelectedIndexChanged" /></td>
                <td><asp:RadioButton ID="Allshift" runat="server" GroupName="branch" Checked="true" AutoPostBack="true" OnCheckedChanged="Allshift_CheckedChanged" /> <asp:Label ID="lblAllBranch" runat="server" Text="All Branch" />
                    <asp:RadioButton ID="Allshift1" runat="server" GroupName="branch" AutoPostBack="true" OnCheckedChanged="Allshift1_CheckedChanged" /> <asp:Label ID="lblFewBranch" runat="server" Text="Few Branch" /><br />
                    <asp:CheckBox ID="CheckBox2" runat="server" AutoPostBack="true" OnCheckedChanged="CheckBox2_CheckedChanged" /> <asp:Label ID="lblbranchSelectAllDeSelectAll" runat="server" Text="Select all / deselect all" />
                    <asp:CheckBoxList ID="Chkshiftlist" runat="server" AutoPostBack="true" OnSelectedIndexChanged="Chkshiftlist_SelectedIndexChanged" /></td>
                <td><asp:RadioButton ID="AllDesignation" runat="server" GroupName="department" Checked="true" AutoPostBack="true" OnCheckedChanged="AllDesignation_CheckedChanged" /> <asp:Label ID="lblAllDepartment" runat="server" Text="All Department" />
                    <asp:RadioButton ID="optfewDesignation" runat="server" GroupName="department" AutoPostBack="true" OnCheckedChanged="optfewdept_CheckedChanged" /> <asp:Label ID="lblFewDepartment" runat="server" Text="Few Department" /><br />
                    <asp:CheckBox ID="CheckBox3" runat="server" AutoPostBack="true" OnCheckedChanged="CheckBox3_CheckedChanged" /> <asp:Label ID="lblDepartmentSelectAllDeSelectAll" runat="server" Text="Select all / deselect all" />
                    <asp:CheckBoxList ID="chkdepartmentlist" runat="server" AutoPostBack="true" OnSelectedIndexChanged="chkdepartmentlist_SelectedIndexChanged" /></td>
                <td><asp:RadioButton ID="RadioButton1" runat="server" GroupName="designation" Checked="true" AutoPostBack="true" OnCheckedChanged="RadioButton1_CheckedChanged" /> <asp:Label ID="lblAllDesignation" runat="server" Text="All Designation" />
                    <asp:RadioButton ID="optFewEmployee0" runat="server" GroupName="designation" AutoPostBack="true" /> <asp:Label ID="lblFewDesignation" runat="server" Text="Few Designation" /><br />
                    <asp:CheckBox ID="CheckBox4" runat="server" AutoPostBack="true" OnCheckedChanged="CheckBox4_CheckedChanged" /> <asp:Label ID="lblDesignationSelectAlDeSelectAll" runat="server" Text="Select all / deselect all" />
                    <asp:CheckBoxList ID="ChkDesignationList" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ChkDesignationList_SelectedIndexChanged" /></td>
                <td><asp:RadioButton ID="optAllemployee" runat="server" GroupName="employee" Checked="true" AutoPostBack="true" OnCheckedChanged="optAllemployee_CheckedChanged" /> <asp:Label ID="lblAllemployee" runat="server" Text="All Employee" />
                    <asp:RadioButton ID="optFewEmployee" runat="server" GroupName="employee" AutoPostBack="true" OnCheckedChanged="optFewEmployee_CheckedChanged" /> <asp:Label ID="lblFewEmployee" runat="server" Text="Few Employee" /><br />
                    <asp:CheckBox ID="CheckBox5" runat="server" AutoPostBack="true" OnCheckedChanged="CheckBox5_CheckedChanged" /> <asp:Label ID="lblEmployeeSelectAllDeSelectAll" runat="server" Text="Select all / deselect all" />
                    <asp:CheckBoxList ID="chkemployeelist" runat="server" OnSelectedIndexChanged="chkemployeelist_SelectedIndexChanged" /></td>
            </tr>
        </table>
        <asp:Button ID="cmdShowReport" runat="server" Text="Process" OnClick="cmdShowReport_Click" />
        <asp:Button ID="cmdShowReport0" runat="server" Text="Process (Persian dates)" OnClick="cmdShowReport0_Click" />
        <asp:Button ID="btnClose" runat="server" Text="Close" OnClick="btnClose_Click" />
        <p><asp:Label ID="Label2" runat="server" /></p>
    </div>
</asp:Content>
