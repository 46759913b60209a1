<%@ Page Title="Daily Report" Language="C#" MasterPageFile="~/Blank.master" AutoEventWireup="true" Inherits="Emp_Daily" %>
<%@ Register Assembly="Heidarpour.WebControlUI" Namespace="Heidarpour.WebControlUI" TagPrefix="rhp" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="body" runat="server">
    <div id="daily12" runat="server">
        <h3><asp:Label ID="lblDailyReport" runat="server" Text="Daily Report" /></h3>
        <p><asp:Label ID="lblReportDate" runat="server" Text="Report Date" /> (dd/MM/yyyy)
           <asp:TextBox ID="txtdate" runat="server" OnTextChanged="txtdate_TextChanged" />
           <asp:Panel ID="Panel6" runat="server" Visible="false"><rhp:DatePicker ID="txtdate1" runat="server" /></asp:Panel>
           <asp:CheckBox ID="chknewwindow" runat="server" Text="Open in new window" /></p>
        <p><asp:Label ID="lblSearchByEmployeeName" runat="server" Text="Search By Employee Name" /></p>
        <h4><asp:Label ID="lblSelectionBy" runat="server" Text="Selection By" /></h4>
        <fieldset>
            <p><asp:RadioButton ID="SelectAllCommany" runat="server" GroupName="company" Checked="true" AutoPostBack="true" OnCheckedChanged="SelectAllCommany_CheckedChanged" /> <asp:Label ID="lblAllCompany" runat="server" Text="All Company" />
               <asp:RadioButton ID="FewCompany" runat="server" GroupName="company" AutoPostBack="true" OnCheckedChanged="FewCompany_CheckedChanged" /> <asp:Label ID="lblFewCompany" runat="server" Text="Few Company" /></p>
            <p><asp:CheckBox ID="CheckBox1" runat="server" AutoPostBack="true" OnCheckedChanged="CheckBox1_CheckedChanged" /> <asp:Label ID="lblCompanySelectAllDeSelectAll" runat="server" Text="Select all / deselect all" /></p>
            <asp:CheckBoxList ID="chkcompanylist" runat="server" AutoPostBack="true" OnSelectedIndexChanged="chkcompanylist_SelectedIndexChanged" />
        </fieldset>
        <fieldset>
            <p><asp:RadioButton ID="Allshift" runat="server" GroupName="branch" Checked="true" AutoPostBack="true" OnCheckedChanged="Allshift_CheckedChanged" /> <asp:Label ID="lblAllBranch" runat="server" Text="All Branch" />
               <asp:RadioButton ID="Allshift1" runat="server" GroupName="branch" AutoPostBack="true" OnCheckedChanged="Allshift1_CheckedChanged" /> <asp:Label ID="lblFewBranch" runat="server" Text="Few Branch" /></p>
            <p><asp:CheckBox ID="CheckBox2" runat="server" AutoPostBack="true" OnCheckedChanged="CheckBox2_CheckedChanged" /> <asp:Label ID="lblBranchSelectAllDeSelectAll" runat="server" Text="Select all / deselect all" /></p>
            <asp:CheckBoxList ID="Chkshiftlist" runat="server" AutoPostBack="true" OnSelectedIndexChanged="Chkshiftlist_SelectedIndexChanged" />
        </fieldset>
        <fieldset>
            <p><asp:RadioButton ID="AllDesignation" runat="server" GroupName="department" Checked="true" AutoPostBack="true" OnCheckedChanged="AllDesignation_CheckedChanged" /> <asp:Label ID="lblAllDepartment" runat="server" Text="All Department" />
               <asp:RadioButton ID="optfewDesignation" runat="server" GroupName="department" AutoPostBack="true" OnCheckedChanged="optfewdept_CheckedChanged" /> <asp:Label ID="lblFewDepartment" runat="server" Text="Few Department" /></p>
            <p><asp:CheckBox ID="CheckBox3" runat="server" AutoPostBack="true" OnCheckedChanged="CheckBox3_CheckedChanged" /> <asp:Label ID="lblDepartmentSelectAllDeSelectAll" runat="server" Text="Select all / deselect all" /></p>
            <asp:CheckBoxList ID="chkdepartmentlist" runat="server" AutoPostBack="true" OnSelectedIndexChanged="chkdepartmentlist_SelectedIndexChanged" />
        </fieldset>
        <fieldset>
            <p><asp:RadioButton ID="RadioButton1" runat="server" GroupName="designation" Checked="true" AutoPostBack="true" OnCheckedChanged="RadioButton1_CheckedChanged" /> <asp:Label ID="lblAllDesignation" runat="server" Text="All Designation" />
               <asp:RadioButton ID="optFewEmployee0" runat="server" GroupName="designation" /> <asp:Label ID="lblFewDesignation" runat="server" Text="Few Designation" /></p>
            <p><asp:CheckBox ID="CheckBox4" runat="server" AutoPostBack="true" OnCheckedChanged="CheckBox4_CheckedChanged" /> <asp:Label ID="lblDesignationSelectAllDeSelectAll" runat="server" Text="Select all / deselect all" /></p>
            <asp:CheckBoxList ID="ChkDesignationList" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ChkDesignationList_SelectedIndexChanged" />
        </fieldset>
        <fieldset>
            <p><asp:RadioButton ID="optAllemployee" runat="server" GroupName="employee" Checked="true" AutoPostBack="true" OnCheckedChanged="optAllemployee_CheckedChanged" /> <asp:Label ID="lblAllemployee" runat="server" Text="All employee" />
               <asp:RadioButton ID="optFewEmployee" runat="server" GroupName="employee" AutoPostBack="true" OnCheckedChanged="optFewEmployee_CheckedChanged" /> <asp:Label ID="lblFewEmployee" runat="server" Text="Few Employee" /></p>
            <p><asp:CheckBox ID="CheckBox5" runat="server" AutoPostBack="true" OnCheckedChanged="CheckBox5_CheckedChanged" /> <asp:Label ID="lblEmployeeSelectAllDeSelectAll" runat="server" Text="Select all / deselect all" /></p>
            <asp:CheckBoxList ID="chkemployeelist" runat="server" AutoPostBack="true" OnSelectedIndexChanged="chkemployeelist_SelectedIndexChanged" />
        </fieldset>
        <fieldset>
            <p><asp:RadioButton ID="RadioButton2" runat="server" GroupName="shift" Checked="true" AutoPostBack="true" OnCheckedChanged="RadioButton2_CheckedChanged" /> <asp:Label ID="lblAllShift" runat="server" Text="All Shift" />
               <asp:RadioButton ID="RadioButton3" runat="server" GroupName="shift" AutoPostBack="true" OnCheckedChanged="RadioButton3_CheckedChanged" /> <asp:Label ID="lblFewShift" runat="server" Text="Few Shift" /></p>
            <p><asp:CheckBox ID="CheckBox6" runat="server" AutoPostBack="true" OnCheckedChanged="CheckBox6_CheckedChanged" /> <asp:Label ID="lblshiftSelectAllDeSelectAll" runat="server" Text="Select all / deselect all" /></p>
            <asp:CheckBoxList ID="CheckBoxList1" runat="server" AutoPostBack="true" OnSelectedIndexChanged="CheckBoxList1_SelectedIndexChanged" />
        </fieldset>
        <h4><asp:Label ID="lblSelectReport" runat="server" Text="Select Report" /></h4>
        <p><asp:RadioButton ID="optperfomence" runat="server" GroupName="report" Checked="true" OnCheckedChanged="optperfomence_CheckedChanged" /> <asp:Label ID="lblPerformence" runat="server" Text="Performance" /></p>
        <p><asp:RadioButton ID="optattendence" runat="server" GroupName="report" OnCheckedChanged="optattendence_CheckedChanged" /> <asp:Label ID="lblAttendence" runat="server" Text="Attendance" /></p>
        <p><asp:RadioButton ID="optabsent" runat="server" GroupName="report" OnCheckedChanged="optabsent_CheckedChanged" /> <asp:Label ID="lblAbsent" runat="server" Text="Absent" /></p>
        <p><asp:RadioButton ID="optpresent" runat="server" GroupName="report" OnCheckedChanged="optpresent_CheckedChanged" /> <asp:Label ID="lblPresent" runat="server" Text="Present" /></p>
        <p><asp:RadioButton ID="optmispunch" runat="server" GroupName="report" OnCheckedChanged="optmispunch_CheckedChanged" /> <asp:Label ID="lblMissingPunch" runat="server" Text="Missing Punch" /></p>
        <p><asp:RadioButton ID="DailyPunhingreport" runat="server" GroupName="report" OnCheckedChanged="DailyPunhingreport_CheckedChanged" /> <asp:Label ID="lblDailyPunchingReport" runat="server" Text="Daily Punching Report" /></p>
        <p><asp:RadioButton ID="optmanualpunch" runat="server" GroupName="report" OnCheckedChanged="optmanualpunch_CheckedChanged" /> <asp:Label ID="lblManualPunch" runat="server" Text="Manual Punch" /></p>
        <p><asp:RadioButton ID="LunchBreak" runat="server" GroupName="report" OnCheckedChanged="LunchBreak_CheckedChanged" Text="Lunch Break" /></p>
        <p><asp:RadioButton ID="optdeptsummry" runat="server" GroupName="report" OnCheckedChanged="optdeptsummry_CheckedChanged" /> <asp:Label ID="lblDepartmentSummary" runat="server" Text="Department Summary" /></p>
        <p><asp:RadioButton ID="OutDutyReport" runat="server" GroupName="report" OnCheckedChanged="OutDutyReport_CheckedChanged" /> <asp:Label ID="lblOutDutyReport" runat="server" Text="Out Duty Report" /></p>
        <p><asp:RadioButton ID="optlatearrival" runat="server" GroupName="report" OnCheckedChanged="optlatearrival_CheckedChanged" /> <asp:Label ID="lblLateArrival" runat="server" Text="Late Arrival" /></p>
        <p><asp:RadioButton ID="optearlydeparture" runat="server" GroupName="report" OnCheckedChanged="optearlydeparture_CheckedChanged" /> <asp:Label ID="lblEarlyDeparture" runat="server" Text="Early Departure" /></p>
        <p><asp:RadioButton ID="AllIn_OutReport" runat="server" GroupName="report" OnCheckedChanged="AllIn_OutReport_CheckedChanged" /> <asp:Label ID="lblAllInOutReport" runat="server" Text="All In Out Report" /></p>
        <p><asp:RadioButton ID="oldAllIn_OutReport" runat="server" GroupName="report" Text="All In Out Report (old)" /></p>
        <p><asp:RadioButton ID="RdPerformancewithLeave" runat="server" GroupName="report" OnCheckedChanged="RdPerformancewithLeave_CheckedChanged" /> <asp:Label ID="lblPerformanceWithLeave" runat="server" Text="Performance With Leave" /></p>
        <p><asp:RadioButton ID="NytShiftReportWithDate" runat="server" GroupName="report" OnCheckedChanged="NytShiftReportWithDate_CheckedChanged" /> <asp:Label ID="lblNytShiftReportWithDate" runat="server" Text="Night Shift Report With Date" /></p>
        <p><asp:RadioButton ID="OptEmpwiseinExcel" runat="server" GroupName="report" OnCheckedChanged="OptEmpwiseinExcel_CheckedChanged" /> <asp:Label ID="lblEmpWiseSummary" runat="server" Text="Employee Wise Summary" /></p>
        <p><asp:RadioButton ID="RdDDDformat" runat="server" GroupName="report" OnCheckedChanged="RdDDDformat_CheckedChanged" /> <asp:Label ID="lblDDDFormat" runat="server" Text="DDD Format" />
           <asp:DropDownList ID="DropDownList1" runat="server" /></p>
        <asp:Button ID="cmdShowReport" runat="server" Text="Show Report" OnClick="cmdShowReport_Click" />
        <asp:Button ID="btnClose" runat="server" Text="Close" OnClick="btnClose_Click" />
    </div>
</asp:Content>
