<%@ Page Title="Holiday" Language="C#" MasterPageFile="~/Realtimesite.Master" AutoEventWireup="true" Inherits="Holiday" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
    <div id="Holiday12" runat="server">
        <div id="cardheadergreen" runat="server">
            <h3><asp:Label ID="lblAddEditHoliDay" runat="server" Text="Add / Edit Holiday" /></h3>
        </div>
        <h4><asp:Label ID="lblHoliDayDetails" runat="server" Text="Holiday Details" /></h4>
        <p><asp:Label ID="lblHolidayName" runat="server" Text="Holiday Name" /> <asp:TextBox ID="txtholidayname" runat="server" /></p>
        <p><asp:Label ID="lblHolidayDate" runat="server" Text="Holiday Date (dd/MM/yyyy)" /> <input type="text" id="txtholidate" runat="server" /></p>
        <p><asp:Label ID="lblDescription" runat="server" Text="Description" /> <asp:TextBox ID="txtholidaydesc" runat="server" /></p>
        <p><asp:CheckBox ID="chkadjust" runat="server" Text="Adjustment" AutoPostBack="true" OnCheckedChanged="chkadjust_CheckedChanged" />
           <asp:TextBox ID="txtholiadjustdate" runat="server" Enabled="false" /></p>
        <p><asp:Label ID="lblSelectionBy" runat="server" Text="Selection By" /></p>
        <table>
            <tr>
                <td><asp:RadioButton ID="SelectAllCommany" runat="server" GroupName="company" Checked="true" AutoPostBack="true" OnCheckedChanged="SelectAllCommany_CheckedChanged" /> <asp:Label ID="lblAllCompany" runat="server" Text="All Company" />
                    <asp:RadioButton ID="FewCompany" runat="server" GroupName="company" AutoPostBack="true" /> <asp:Label ID="lblFewCompany" runat="server" Text="Few Company" /><br />
                    <asp:CheckBox ID="CheckBox1" runat="server" AutoPostBack="true" OnCheckedChanged="CheckBox1_CheckedChanged" /> <asp:Label ID="lblCompanySelectAllDeSelectAll" runat="server" Text="Select all / deselect all" />
                    <asp:CheckBoxList ID="chkcompanylist" runat="server" AutoPostBack="true" OnSelectedIndexChanged="chkcompanylist_SelectedIndexChanged" /></td>
                <td><asp:RadioButton ID="Allshift" runat="server" GroupName="branch" Checked="true" AutoPostBack="true" OnCheckedChanged="Allshift_CheckedChanged" /> <asp:Label ID="lblAllBranch" runat="server" Text="All Branch" />
                    <asp:RadioButton ID="Allshift1" runat="server" GroupName="branch" AutoPostBack="true" OnCheckedChanged="Allshift1_CheckedChanged" /> <asp:Label ID="lblFewBranch" runat="server" Text="Few Branch" /><br />
                    <asp:CheckBox ID="CheckBox2" runat="server" AutoPostBack="true" OnCheckedChanged="CheckBox2_CheckedChanged" /> <asp:Label ID="lblBranchSelectAllDeSelectAll" runat="server" Text="Select all / deselect all" />
                    <asp:CheckBoxList ID="Chkshiftlist" runat="server" AutoPostBack="true" OnSelectedIndexChanged="Chkshiftlist_SelectedIndexChanged" /></td>
                <td><asp:RadioButton ID="AllDesignation" runat="server" GroupName="department" Checked="true" AutoPostBack="true" /> <asp:Label ID="lblAllDepartment" runat="server" Text="All Department" />
                    <asp:RadioButton ID="optfewDesignation" runat="server" GroupName="department" AutoPostBack="true" OnCheckedChanged="optfewdept_CheckedChanged" /> <asp:Label ID="lblFewDepartment" runat="server" Text="Few Department" /><br />
                    <asp:CheckBox ID="CheckBox3" runat="server" AutoPostBack="true" OnCheckedChanged="CheckBox3_CheckedChanged" /> <asp:Label ID="lblDepartmentSelectAllDeSelectAll" runat="server" Text="Select all / deselect all" />
                    <asp:CheckBoxList ID="chkdepartmentlist" runat="server" AutoPostBack="true" OnSelectedIndexChanged="chkdepartmentlist_SelectedIndexChanged" /></td>
                <td><asp:RadioButton ID="RadioButton1" runat="server" GroupName="designation" Checked="true" AutoPostBack="true" /> <asp:Label ID="lblAllDesignation" runat="server" Text="All Designation" />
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
        <asp:Button ID="cmdShowReport" runat="server" Text="Save" OnClick="cmdShowReport_Click" />
        <asp:Button ID="btnClose" runat="server" Text="Close" OnClick="btnClose_Click" />
    </div>
</asp:Content>
