<%@ Page Title="Monthly Leave Forward" Language="C#" MasterPageFile="~/Realtimesite.Master" AutoEventWireup="true" Inherits="Monthly_LeaveForward" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
    <div id="Leavebalance" runat="server">
        <h3><asp:Label ID="lblAddEditLeaveOpeningEntry" runat="server" Text="Monthly Leave Forward" /></h3>
        <h4><asp:Label ID="lblLeaveOpeningEntry" runat="server" Text="Leave opening entry" /></h4>
        <p><asp:Label ID="lblYearName" runat="server" Text="Year" /> <asp:TextBox ID="txtyear" runat="server" /></p>
        <p><asp:Label ID="lblselectioncriteria" runat="server" Text="Selection criteria" /></p>
        <p><asp:RadioButton ID="SelectAllCommany" runat="server" GroupName="company" Checked="true" AutoPostBack="true" OnCheckedChanged="SelectAllCommany_CheckedChanged" /> <asp:Label ID="lblAllCompany" runat="server" Text="All company" />
            <asp:RadioButton ID="FewCompany" runat="server" GroupName="company" /> <asp:Label ID="lblFewCompany" runat="server" Text="Few company" /></p>
        <asp:CheckBoxList ID="chkcompanylist" runat="server" OnSelectedIndexChanged="chkcompanylist_SelectedIndexChanged" />
        <p><asp:RadioButton ID="Allshift" runat="server" GroupName="branch" Checked="true" AutoPostBack="true" OnCheckedChanged="Allshift_CheckedChanged" /> <asp:Label ID="lblAllBranch" runat="server" Text="All branch" />
            <asp:RadioButton ID="Allshift1" runat="server" GroupName="branch" AutoPostBack="true" OnCheckedChanged="Allshift_CheckedChanged" /> <asp:Label ID="lblFewBranch" runat="server" Text="Few branch" /></p>
        <asp:CheckBoxList ID="Chkshiftlist" runat="server" OnSelectedIndexChanged="Chkshiftlist_SelectedIndexChanged" />
        <p><asp:RadioButton ID="AllDesignation" runat="server" GroupName="dept" Checked="true" OnCheckedChanged="AllDesignation_CheckedChanged" /> <asp:Label ID="lblAllDepartment" runat="server" Text="All department" />
            <asp:RadioButton ID="optfewDesignation" runat="server" GroupName="dept" OnCheckedChanged="optfewdept_CheckedChanged" /> <asp:Label ID="lblFewDepartment" runat="server" Text="Few department" /></p>
        <asp:CheckBoxList ID="chkdepartmentlist" runat="server" AutoPostBack="true" OnSelectedIndexChanged="chkdepartmentlist_SelectedIndexChanged" />
        <p><asp:RadioButton ID="RadioButton1" runat="server" GroupName="desig" Checked="true" OnCheckedChanged="RadioButton1_CheckedChanged" /> <asp:Label ID="lblAllDesignation" runat="server" Text="All designation" />
            <asp:RadioButton ID="optFewEmployee0" runat="server" GroupName="desig" /> <asp:Label ID="lblFewDesignation" runat="server" Text="Few designation" /></p>
        <asp:CheckBoxList ID="ChkDesignationList" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ChkDesignationList_SelectedIndexChanged" />
        <p><asp:RadioButton ID="optAllemployee" runat="server" GroupName="emp" Checked="true" AutoPostBack="true" OnCheckedChanged="optAllemployee_CheckedChanged" /> <asp:Label ID="lblAllemployee" runat="server" Text="All employee" />
            <asp:RadioButton ID="optFewEmployee" runat="server" GroupName="emp" AutoPostBack="true" OnCheckedChanged="optFewEmployee_CheckedChanged" /> <asp:Label ID="lblFewEmployee" runat="server" Text="Few employee" /></p>
        <asp:CheckBoxList ID="chkemployeelist" runat="server" Enabled="false" OnSelectedIndexChanged="chkemployeelist_SelectedIndexChanged" />
        <table>
            <tr><td><asp:Label ID="Label1" runat="server" Visible="false" /></td><td><asp:TextBox ID="txt1" runat="server" Text="0" Visible="false" /></td></tr>
            <tr><td><asp:Label ID="Label3" runat="server" Visible="false" /></td><td><asp:TextBox ID="txt2" runat="server" Text="0" Visible="false" OnTextChanged="txt2_TextChanged" /></td></tr>
            <tr><td><asp:Label ID="Label4" runat="server" Visible="false" /></td><td><asp:TextBox ID="txt3" runat="server" Text="0" Visible="false" OnTextChanged="txt3_TextChanged" /></td></tr>
            <tr><td><asp:Label ID="Label5" runat="server" Visible="false" /></td><td><asp:TextBox ID="txt4" runat="server" Text="0" Visible="false" /></td></tr>
            <tr><td><asp:Label ID="Label6" runat="server" Visible="false" /></td><td><asp:TextBox ID="txt5" runat="server" Text="0" Visible="false" /></td></tr>
            <tr><td><asp:Label ID="Label8" runat="server" Visible="false" /></td><td><asp:TextBox ID="txt6" runat="server" Text="0" Visible="false" /></td></tr>
        </table>
        <asp:Button ID="cmdchangeshift" runat="server" Text="Save" OnClick="cmdsave_Click" />
        <asp:Button ID="cmdcancel" runat="server" Text="Close" OnClick="cmdcancel_Click" />
    </div>
</asp:Content>
