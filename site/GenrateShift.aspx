<%@ Page Title="Genrate Shift" Language="C#" MasterPageFile="~/Realtimesite.Master" AutoEventWireup="true" Inherits="GenrateShift" %>
<%@ Register Assembly="Heidarpour.WebControlUI" Namespace="Heidarpour.WebControlUI" TagPrefix="rhp" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
    <div id="genrateshift" runat="server">
        <h3><asp:Label ID="lblGenerateShift" runat="server" Text="Generate Shift" /></h3>
        <h4><asp:Label ID="lblSelectionBy" runat="server" Text="Selection By" /></h4>
        <table>
            <tr>
                <td>
                    <asp:RadioButton ID="SelectAllCommany" runat="server" GroupName="company" Checked="true" AutoPostBack="true" OnCheckedChanged="SelectAllCommany_CheckedChanged" /><asp:Label ID="lblAllCompany" runat="server" Text="All Company" />
                    <asp:RadioButton ID="FewCompany" runat="server" GroupName="company" AutoPostBack="true" OnCheckedChanged="FewCompany_CheckedChanged" /><asp:Label ID="lblFewCompany" runat="server" Text="Few Company" /><br />
                    <asp:CheckBox ID="CheckBox1" runat="server" AutoPostBack="true" OnCheckedChanged="CheckBox1_CheckedChanged" /><asp:Label ID="lblcompanySelectAllDeSelectAll" runat="server" Text="Select all / deselect all" />
                    <asp:CheckBoxList ID="chkcompanylist" runat="server" AutoPostBack="true" OnSelectedIndexChanged="chkcompanylist_SelectedIndexChanged" />
                </td>
                <td>
                    <asp:RadioButton ID="Allshift" runat="server" GroupName="branch" Checked="true" AutoPostBack="true" OnCheckedChanged="Allshift_CheckedChanged" /><asp:Label ID="lblAllBranch" runat="server" Text="All Branch" />
                    <asp:RadioButton ID="Allshift1" runat="server" GroupName="branch" AutoPostBack="true" OnCheckedChanged="Allshift1_CheckedChanged" /><asp:Label ID="lblFewBranch" runat="server" Text="Few Branch" /><br />
                    <asp:CheckBox ID="CheckBox2" runat="server" AutoPostBack="true" OnCheckedChanged="CheckBox2_CheckedChanged" /><asp:Label ID="lblbranchSelectAllDeSelectAll" runat="server" Text="Select all / deselect all" />
                    <asp:CheckBoxList ID="Chkshiftlist" runat="server" AutoPostBack="true" OnSelectedIndexChanged="Chkshiftlist_SelectedIndexChanged" />
                </td>
                <td>
                    <asp:RadioButton ID="AllDesignation" runat="server" GroupName="dept" Checked="true" AutoPostBack="true" OnCheckedChanged="AllDesignation_CheckedChanged" /><asp:Label ID="lblAllDepartment" runat="server" Text="All Department" />
                    <asp:RadioButton ID="optfewDesignation" runat="server" GroupName="dept" AutoPostBack="true" OnCheckedChanged="optfewdept_CheckedChanged" /><asp:Label ID="lblFewDepartment" runat="server" Text="Few Department" /><br />
                    <asp:CheckBox ID="CheckBox3" runat="server" AutoPostBack="true" OnCheckedChanged="CheckBox3_CheckedChanged" /><asp:Label ID="lbldeptSelectAllDeSelectAll" runat="server" Text="Select all / deselect all" />
                    <asp:CheckBoxList ID="chkdepartmentlist" runat="server" AutoPostBack="true" OnSelectedIndexChanged="chkdepartmentlist_SelectedIndexChanged" />
                </td>
                <td>
                    <asp:RadioButton ID="RadioButton1" runat="server" GroupName="desig" Checked="true" AutoPostBack="true" OnCheckedChanged="RadioButton1_CheckedChanged" /><asp:Label ID="lblAllDesignation" runat="server" Text="All Designation" />
                    <asp:RadioButton ID="optFewEmployee0" runat="server" GroupName="desig" /><asp:Label ID="lblFewDesignation" runat="server" Text="Few Designation" /><br />
                    <asp:CheckBox ID="CheckBox4" runat="server" AutoPostBack="true" OnCheckedChanged="CheckBox4_CheckedChanged" /><asp:Label ID="lblDesignationSelectAllDeSelectAll" runat="server" Text="Select all / deselect all" />
                    <asp:CheckBoxList ID="ChkDesignationList" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ChkDesignationList_SelectedIndexChanged" />
                </td>
                <td>
                    <asp:RadioButton ID="optAllemployee" runat="server" GroupName="emp" Checked="true" AutoPostBack="true" OnCheckedChanged="optAllemployee_CheckedChanged" /><asp:Label ID="lblAllemployee" runat="server" Text="All employee" />
                    <asp:RadioButton ID="optFewEmployee" runat="server" GroupName="emp" AutoPostBack="true" OnCheckedChanged="optFewEmployee_CheckedChanged" /><asp:Label ID="lblFewEmployee" runat="server" Text="Few Employee" /><br />
                    <asp:CheckBox ID="CheckBox5" runat="server" AutoPostBack="true" OnCheckedChanged="CheckBox5_CheckedChanged" /><asp:Label ID="lblemployeeSelectAllDeSelectAll" runat="server" Text="Select all / deselect all" />
                    <asp:CheckBoxList ID="chkemployeelist" runat="server" AutoPostBack="true" OnSelectedIndexChanged="chkemployeelist_SelectedIndexChanged" />
                </td>
            </tr>
        </table>
        <p><asp:Label ID="lblSelectReport" runat="server" Text="Select Report" />
           <asp:TextBox ID="TxtfromDate" runat="server" /> <asp:Label ID="Label1" runat="server" Text="(dd/MM/yyyy)" />
           <asp:Panel ID="Panel6" runat="server" Visible="false"><rhp:DatePicker ID="TxtfromDate1" runat="server" /></asp:Panel></p>
        <p><asp:Label ID="lblWithProcessData" runat="server" Text="With Process Data" /></p>
        <p><asp:Button ID="cmdsave" runat="server" Text="Save" OnClick="cmdsave_Click" />
           <asp:Button ID="btnprocessdate" runat="server" Text="Process Data" OnClick="btnprocessdate_Click" />
           <asp:Button ID="Button2" runat="server" Text="Genrate" OnClick="Button2_Click" />
           <asp:Button ID="Button1" runat="server" Text="Home" OnClick="Button1_Click" />
           <asp:Button ID="btnClose" runat="server" Text="Close" OnClick="btnClose_Click" /></p>
        <p><asp:Label ID="Label3" runat="server" /></p>
    </div>
</asp:Content>
