<%@ Page Title="Salary Report" Language="C#" MasterPageFile="~/Blank.master" AutoEventWireup="true" Inherits="SalaryReport" %>
<%@ Register Assembly="AjaxControlToolkit" Namespace="AjaxControlToolkit" TagPrefix="ajaxToolkit" %>
<%@ Register Assembly="Heidarpour.WebControlUI" Namespace="Heidarpour.WebControlUI" TagPrefix="rhp" %>
<%@ Register Assembly="Microsoft.ReportViewer.WebForms" Namespace="Microsoft.Reporting.WebForms" TagPrefix="rsweb" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="body" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <div id="Salaryreport" runat="server">
        <h3><asp:Label ID="lblSalaryReport" runat="server" Text="Salary Report" /></h3>
        <p><asp:Label ID="lblSelectMonth" runat="server" Text="Select Month" /> <asp:Label ID="lblForMonth" runat="server" Text="For Month" /> (MM/yyyy)
           <asp:TextBox ID="txtdate" runat="server" OnTextChanged="txtdate_TextChanged1" />
           <ajaxToolkit:CalendarExtender ID="cal1" runat="server" TargetControlID="txtdate" Format="MM/yyyy" />
           <asp:Panel ID="Panel6" runat="server" Visible="false"><rhp:DatePicker ID="txtdate1" runat="server" /></asp:Panel>
           <asp:CheckBox ID="CheckBox6" runat="server" /> <asp:Label ID="Label1" runat="server" Text="Send by mail" /></p>
        <h4><asp:Label ID="lblSelectionBy" runat="server" Text="Selection By" /></h4>
        <asp:UpdatePanel ID="UpdatePanel1" runat="server">
            <ContentTemplate>
                <p><asp:RadioButton ID="SelectAllCommany" runat="server" GroupName="company" Checked="true" AutoPostBack="true" OnCheckedChanged="SelectAllCommany_CheckedChanged" /> <asp:Label ID="lblAllCompany" runat="server" Text="All Company" />
                   <asp:RadioButton ID="FewCompany" runat="server" GroupName="company" AutoPostBack="true" OnCheckedChanged="FewCompany_CheckedChanged" /> <asp:Label ID="lblFewCompany" runat="server" Text="Few Company" />
                   <asp:CheckBox ID="CheckBox1" runat="server" AutoPostBack="true" OnCheckedChanged="CheckBox1_CheckedChanged" /> <asp:Label ID="lblCompanySelectAllDeSelectAll" runat="server" Text="Select all / deselect all" /></p>
                <asp:CheckBoxList ID="chkcompanylist" runat="server" AutoPostBack="true" OnSelectedIndexChanged="chkcompanylist_SelectedIndexChanged" />
                <p><asp:RadioButton ID="Allshift" runat="server" GroupName="branch" Checked="true" AutoPostBack="true" OnCheckedChanged="Allshift_CheckedChanged" /> <asp:Label ID="lblAllBranch" runat="server" Text="All Branch" />
                   <asp:RadioButton ID="Allshift1" runat="server" GroupName="branch" AutoPostBack="true" OnCheckedChanged="Allshift1_CheckedChanged" /> <asp:Label ID="lblFewBranch" runat="server" Text="Few Branch" />
                   <asp:CheckBox ID="CheckBox2" runat="server" AutoPostBack="true" OnCheckedChanged="CheckBox2_CheckedChanged" /> <asp:Label ID="lblBranchSelectAllDeSelectAll" runat="server" Text="Select all / deselect all" /></p>
                <asp:CheckBoxList ID="Chkshiftlist" runat="server" AutoPostBack="true" OnSelectedIndexChanged="Chkshiftlist_SelectedIndexChanged" />
                <p><asp:RadioButton ID="AllDesignation" runat="server" GroupName="department" Checked="true" AutoPostBack="true" OnCheckedChanged="AllDesignation_CheckedChanged" /> <asp:Label ID="lblAllDepartment" runat="server" Text="All Department" />
                   <asp:RadioButton ID="optfewDesignation" runat="server" GroupName="department" AutoPostBack="true" OnCheckedChanged="optfewdept_CheckedChanged" /> <asp:Label ID="lblFewDepartment" runat="server" Text="Few Department" />
                   <asp:CheckBox ID="CheckBox3" runat="server" AutoPostBack="true" OnCheckedChanged="CheckBox3_CheckedChanged" /> <asp:Label ID="lblDepartmentSelectAllDeSelectAll" runat="server" Text="Select all / deselect all" /></p>
                <asp:CheckBoxList ID="chkdepartmentlist" runat="server" AutoPostBack="true" OnSelectedIndexChanged="chkdepartmentlist_SelectedIndexChanged" />
                <p><asp:RadioButton ID="RadioButton1" runat="server" GroupName="designation" Checked="true" AutoPostBack="true" OnCheckedChanged="RadioButton1_CheckedChanged" /> <asp:Label ID="lblAllDesignation" runat="server" Text="All Designation" />
                   <asp:RadioButton ID="optFewEmployee0" runat="server" GroupName="designation" /> <asp:Label ID="lblFewDesignation" runat="server" Text="Few Designation" />
                   <asp:CheckBox ID="CheckBox4" runat="server" AutoPostBack="true" OnCheckedChanged="CheckBox4_CheckedChanged" /> <asp:Label ID="lblDesignationSelectAllDeSelectAll" runat="server" Text="Select all / deselect all" /></p>
                <asp:CheckBoxList ID="ChkDesignationList" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ChkDesignationList_SelectedIndexChanged" />
                <p><asp:RadioButton ID="optAllemployee" runat="server" GroupName="employee" Checked="true" AutoPostBack="true" OnCheckedChanged="optAllemployee_CheckedChanged" /> <asp:Label ID="lblAllemployee" runat="server" Text="All employee" />
                   <asp:RadioButton ID="optFewEmployee" runat="server" GroupName="employee" AutoPostBack="true" OnCheckedChanged="optFewEmployee_CheckedChanged" /> <asp:Label ID="lblFewEmployee" runat="server" Text="Few Employee" />
                   <asp:CheckBox ID="CheckBox5" runat="server" AutoPostBack="true" OnCheckedChanged="CheckBox5_CheckedChanged" /> <asp:Label ID="lblEmployeeSelectAllDeSelectAll" runat="server" Text="Select all / deselect all" /></p>
                <p>Search <asp:TextBox ID="inputSearch" runat="server" /></p>
                <asp:CheckBoxList ID="chkemployeelist" runat="server" OnSelectedIndexChanged="chkemployeelist_SelectedIndexChanged" />
            </ContentTemplate>
        </asp:UpdatePanel>
        <h4><asp:Label ID="lblSelectReport" runat="server" Text="Select Report" /></h4>
        <p><asp:RadioButton ID="RdMonthlyStatement" runat="server" GroupName="report" Checked="true" OnCheckedChanged="RdMonthlyStatement_CheckedChanged" /> <asp:Label ID="lblMonthlyStatement" runat="server" Text="Monthly Statement" />
           <asp:RadioButton ID="Rdpayslip" runat="server" GroupName="report" OnCheckedChanged="Rdpayslip_CheckedChanged" /> <asp:Label ID="lblPaySlip" runat="server" Text="Pay Slip" />
           <asp:RadioButton ID="RdBankupload" runat="server" GroupName="report" /> <asp:Label ID="Label2" runat="server" Text="Bank Upload" />
           <asp:RadioButton ID="RdPfStatement" runat="server" GroupName="report" OnCheckedChanged="RdPfStatement_CheckedChanged" /> <asp:Label ID="lblPFStatement" runat="server" Text="PF Statement" />
           <asp:RadioButton ID="RdEsi" runat="server" GroupName="report" OnCheckedChanged="RdEsi_CheckedChanged" /> <asp:Label ID="lblESIStatement" runat="server" Text="ESI Statement" />
           <asp:RadioButton ID="Overtime" runat="server" GroupName="report" OnCheckedChanged="Overtime_CheckedChanged" /> <asp:Label ID="lblOverTime" runat="server" Text="Overtime" />
           <asp:RadioButton ID="RdpayslipV" runat="server" GroupName="report" OnCheckedChanged="RdpayslipV_CheckedChanged" /> <asp:Label ID="lblPaySlipvertical" runat="server" Text="Pay Slip (Vertical)" />
           <asp:RadioButton ID="Rd_Esi_Report" runat="server" GroupName="report" /> <asp:Label ID="Label3" runat="server" Text="ESI Report" /></p>
        <asp:Button ID="cmdShowReport" runat="server" Text="Show Report" OnClick="cmdShowReport_Click" />
        <asp:Button ID="Btn_SendEmail" runat="server" Text="Mail Pay Slips" OnClick="Btn_SendEmail_Click" />
        <asp:Button ID="btnClose" runat="server" Text="Close" OnClick="btnClose_Click" />
        <rsweb:ReportViewer ID="ReportViewer1" runat="server" Visible="false" />
    </div>
</asp:Content>
