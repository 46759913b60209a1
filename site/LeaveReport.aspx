<%@ Page Title="Leave Report" Language="C#" MasterPageFile="~/Blank.master" AutoEventWireup="true" Inherits="LeaveReport" %>
<%@ Register Assembly="Heidarpour.WebControlUI" Namespace="Heidarpour.WebControlUI" TagPrefix="rhp" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="body" runat="server">
    <div id="leave12" runat="server">
        <h3><asp:Label ID="lblMonthlyReport" runat="server" Text="Leave Report" /></h3>
        <p><asp:Label ID="lblReportDate" runat="server" Text="From date" /> <asp:TextBox ID="txtdate" runat="server" OnTextChanged="txtdate_TextChanged1" /> <rhp:DatePicker ID="txtdate1" runat="server" />
            <asp:Label ID="lblToDate" runat="server" Text="To date" /> <asp:TextBox ID="txttodate" runat="server" OnTextChanged="txttodate_TextChanged" /> <rhp:DatePicker ID="txttodate1" runat="server" /></p>
        <div>
            <p><asp:Label ID="lblSelectionBy" runat="server" Text="Selection by" /></p>
            <p><asp:RadioButton ID="SelectAllCommany" runat="server" GroupName="company" Checked="true" AutoPostBack="true" OnCheckedChanged="SelectAllCommany_CheckedChanged" /> <asp:Label ID="lblAllCompany" runat="server" Text="All company" />
                <asp:RadioButton ID="FewCompany" runat="server" GroupName="company" OnCheckedChanged="FewCompany_CheckedChanged" /> <asp:Label ID="lblFewCompany" runat="server" Text="Few company" />
                <asp:CheckBox ID="CheckBox1" runat="server" AutoPostBack="true" OnCheckedChanged="CheckBox1_CheckedChanged" /> <asp:Label ID="lblCompanySelectAllDeSelectAll" runat="server" Text="Select all / deselect all" /></p>
            <asp:CheckBoxList ID="chkcompanylist" runat="server" AutoPostBack="true" OnSelectedIndexChanged="chkcompanylist_SelectedIndexChanged" />
            <p><asp:RadioButton ID="Allshift" runat="server" GroupName="branch" Checked="true" AutoPostBack="true" OnCheckedChanged="Allshift_CheckedChanged" /> <asp:Label ID="lblAllBranch" runat="server" Text="All branch" />
                <asp:RadioButton ID="Allshift1" runat="server" GroupName="branch" AutoPostBack="true" OnCheckedChanged="Allshift1_CheckedChanged" /> <asp:Label ID="lblFewBranch" runat="server" Text="Few branch" />
                <asp:CheckBox ID="CheckBox2" runat="server" AutoPostBack="true" OnCheckedChanged="CheckBox2_CheckedChanged" /> <asp:Label ID="lblBranchSelectAllDeSelectAll" runat="server" Text="Select all / deselect all" /></p>
            <asp:CheckBoxList ID="Chkshiftlist" runat="server" AutoPostBack="true" OnSelectedIndexChanged="Chkshiftlist_SelectedIndexChanged" />
            <p><asp:RadioButton ID="AllDesignation" runat="server" GroupName="dept" Checked="true" OnCheckedChanged="AllDesignation_CheckedChanged" /> <asp:Label ID="lblAllDepartment" runat="server" Text="All department" />
                <asp:RadioButton ID="optfewDesignation" runat="server" GroupName="dept" OnCheckedChanged="optfewdept_CheckedChanged" /> <asp:Label ID="lblFewDepartment" runat="server" Text="Few department" />
                <asp:CheckBox ID="CheckBox3" runat="server" AutoPostBack="true" OnCheckedChanged="CheckBox3_CheckedChanged" /> <asp:Label ID="lblDepartmentSelectAllDeSelectAll" runat="server" Text="Select all / deselect all" /></p>
            <asp:CheckBoxList ID="chkdepartmentlist" runat="server" AutoPostBack="true" OnSelectedIndexChanged="chkdepartmentlist_SelectedIndexChanged" />
            <p><asp:RadioButton ID="RadioButton1" runat="server" GroupName="desig" Checked="true" AutoPostBack="true" OnCheckedChanged="RadioButton1_CheckedChanged" /> <asp:Label ID="lblAllDesignation" runat="server" Text="All designation" />
                <asp:RadioButton ID="optFewEmployee0" runat="server" GroupName="desig" /> <asp:Label ID="lblFewDesignation" runat="server" Text="Few designation" />
                <asp:CheckBox ID="CheckBox4" runat="server" AutoPostBack="true" OnCheckedChanged="CheckBox4_CheckedChanged" /> <asp:Label ID="lblDesignationSelectAllDeSelectAll" runat="server" Text="Select all / deselect all" /></p>
            <asp:CheckBoxList ID="ChkDesignationList" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ChkDesignationList_SelectedIndexChanged" />
            <p><asp:RadioButton ID="optAllemployee" runat="server" GroupName="emp" Checked="true" AutoPostBack="true" OnCheckedChanged="optAllemployee_CheckedChanged" /> <asp:Label ID="lblAllemployee" runat="server" Text="All employee" />
                <asp:RadioButton ID="optFewEmployee" runat="server" GroupName="emp" AutoPostBack="true" OnCheckedChanged="optFewEmployee_CheckedChanged" /> <asp:Label ID="lblFewEmployee" runat="server" Text="Few employee" />
                <asp:CheckBox ID="CheckBox5" runat="server" AutoPostBack="true" OnCheckedChanged="CheckBox5_CheckedChanged" /> <asp:Label ID="lblEmployeeSelectAllDeSelectAll" runat="server" Text="Select all / deselect all" /></p>
            <asp:CheckBoxList ID="chkemployeelist" runat="server" Enabled="false" OnSelectedIndexChanged="chkemployeelist_SelectedIndexChanged" />
        </div>
        <h4><asp:Label ID="lblSelectReport" runat="server" Text="Select report" /></h4>
        <p><asp:RadioButton ID="OptLeaveTran" runat="server" GroupName="report" Checked="true" /> <asp:Label ID="lblLeaveTransaction" runat="server" Text="Leave transaction" /></p>
        <p><asp:RadioButton ID="OptLeaveBalance" runat="server" GroupName="report" OnCheckedChanged="OptLeaveBalance_CheckedChanged" /> <asp:Label ID="lblYearlyLeaveBalanceReport" runat="server" Text="Yearly leave balance" /></p>
        <p><asp:RadioButton ID="RD_yearholiday_wo" runat="server" GroupName="report" Text="Holiday / weekly off worked" /></p>
        <p><asp:RadioButton ID="RDyearlysummary" runat="server" GroupName="report" Text="Yearly attendance summary (Excel)" /></p>
        <p><asp:RadioButton ID="Rdlwp" runat="server" GroupName="report" /> <asp:Label ID="lblLWPReportinExcel" runat="server" Text="LWP report in Excel" /></p>
        <p><asp:RadioButton ID="RadioButton2" runat="server" GroupName="report" /> <asp:Label ID="lblLWPReportinpdf" runat="server" Text="LWP report in PDF" /></p>
        <p><asp:RadioButton ID="RdleaveEncash" runat="server" GroupName="report" Text="Leave encashment (Excel)" /></p>
        <p><asp:CheckBox ID="chknewwindow" runat="server" Text="Open in new window" /></p>
        <p><asp:Button ID="cmdShowReport" runat="server" Text="Show report" OnClick="cmdShowReport_Click" />
            <asp:Button ID="btnClose" runat="server" Text="Close" OnClick="btnClose_Click" /></p>
    </div>
</asp:Content>
