<%@ Page Title="Manual Punch" Language="C#" MasterPageFile="~/Realtimesite.Master" AutoEventWireup="true" Inherits="Manual_Punch" %>
<%@ Register Assembly="Heidarpour.WebControlUI" Namespace="Heidarpour.WebControlUI" TagPrefix="rhp" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
    <div id="manualpanch" runat="server">
        <h3><asp:Label ID="lblManualPunch" runat="server" Text="Manual Punch" /></h3>
        <p><asp:Label ID="Label7" runat="server" /></p>
        <div id="sdd" runat="server">
            <p><asp:Label ID="lblSelectionBy" runat="server" Text="Selection by" /></p>
            <p><asp:RadioButton ID="SelectAllCommany" runat="server" GroupName="company" Checked="true" AutoPostBack="true" OnCheckedChanged="SelectAllCommany_CheckedChanged" /> <asp:Label ID="lblAllCompany" runat="server" Text="All company" />
                <asp:RadioButton ID="FewCompany" runat="server" GroupName="company" OnCheckedChanged="FewCompany_CheckedChanged" /> <asp:Label ID="lblFewCompany" runat="server" Text="Few company" />
                <asp:CheckBox ID="CheckBox1" runat="server" AutoPostBack="true" OnCheckedChanged="CheckBox1_CheckedChanged" /> <asp:Label ID="lblcompanySelectAllDeSelectAll" runat="server" Text="Select all / deselect all" /></p>
            <asp:CheckBoxList ID="chkcompanylist" runat="server" AutoPostBack="true" OnSelectedIndexChanged="chkcompanylist_SelectedIndexChanged" />
            <p><asp:RadioButton ID="Allshift" runat="server" GroupName="branch" Checked="true" AutoPostBack="true" OnCheckedChanged="Allshift_CheckedChanged" /> <asp:Label ID="lblAllBranch" runat="server" Text="All branch" />
                <asp:RadioButton ID="Allshift1" runat="server" GroupName="branch" AutoPostBack="true" OnCheckedChanged="Allshift1_CheckedChanged" /> <asp:Label ID="lblFewBranch" runat="server" Text="Few branch" />
                <asp:CheckBox ID="CheckBox2" runat="server" AutoPostBack="true" OnCheckedChanged="CheckBox2_CheckedChanged" /> <asp:Label ID="lblbranchSelectAllDeSelectAll" runat="server" Text="Select all / deselect all" /></p>
            <asp:CheckBoxList ID="Chkshiftlist" runat="server" AutoPostBack="true" OnSelectedIndexChanged="Chkshiftlist_SelectedIndexChanged" />
            <p><asp:RadioButton ID="AllDesignation" runat="server" GroupName="dept" Checked="true" OnCheckedChanged="AllDesignation_CheckedChanged" /> <asp:Label ID="lblAllDepartment" runat="server" Text="All department" />
                <asp:RadioButton ID="optfewDesignation" runat="server" GroupName="dept" OnCheckedChanged="optfewdept_CheckedChanged" /> <asp:Label ID="lblFewDepartment" runat="server" Text="Few department" />
                <asp:CheckBox ID="CheckBox3" runat="server" AutoPostBack="true" OnCheckedChanged="CheckBox3_CheckedChanged" /> <asp:Label ID="lbldeptSelectAllDeSelectAll" runat="server" Text="Select all / deselect all" /></p>
            <asp:CheckBoxList ID="chkdepartmentlist" runat="server" AutoPostBack="true" OnSelectedIndexChanged="chkdepartmentlist_SelectedIndexChanged" />
            <p><asp:RadioButton ID="RadioButton1" runat="server" GroupName="desig" Checked="true" AutoPostBack="true" OnCheckedChanged="RadioButton1_CheckedChanged" /> <asp:Label ID="lblAllDesignation" runat="server" Text="All designation" />
                <asp:RadioButton ID="optFewEmployee0" runat="server" GroupName="desig" /> <asp:Label ID="lblFewDesignation" runat="server" Text="Few designation" />
                <asp:CheckBox ID="CheckBox4" runat="server" AutoPostBack="true" OnCheckedChanged="CheckBox4_CheckedChanged" /> <asp:Label ID="lblDesignationSelectAllDeSelectAll" runat="server" Text="Select all / deselect all" /></p>
            <asp:CheckBoxList ID="ChkDesignationList" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ChkDesignationList_SelectedIndexChanged" />
            <p><asp:RadioButton ID="optAllemployee" runat="server" GroupName="emp" Checked="true" AutoPostBack="true" OnCheckedChanged="optAllemployee_CheckedChanged" /> <asp:Label ID="lblAllemployee" runat="server" Text="All employee" />
                <asp:RadioButton ID="optFewEmployee" runat="server" GroupName="emp" AutoPostBack="true" OnCheckedChanged="optFewEmployee_CheckedChanged" /> <asp:Label ID="lblFewEmployee" runat="server" Text="Few employee" />
                <asp:CheckBox ID="CheckBox5" runat="server" AutoPostBack="true" OnCheckedChanged="CheckBox5_CheckedChanged" /> <asp:Label ID="lblemployeeSelectAllDeSelectAll" runat="server" Text="Select all / deselect all" /></p>
            <p>Search <asp:TextBox ID="inputSearch" runat="server" /></p>
            <asp:CheckBoxList ID="chkemployeelist" runat="server" Enabled="false" OnSelectedIndexChanged="chkemployeelist_SelectedIndexChanged" />
        </div>
        <asp:UpdatePanel ID="UpdatePanel1" runat="server">
            <ContentTemplate>
                <h4><asp:Label ID="lblManualPunchEntry" runat="server" Text="Manual punch entry" /></h4>
                <p><asp:Label ID="lblTimeFormat" runat="server" Text="Time format HH:mm" /></p>
            </ContentTemplate>
        </asp:UpdatePanel>
        <p><asp:Label ID="Label1" runat="server" Text="Date" /> <asp:Panel ID="PanelTxtPunchDate" runat="server"><rhp:DatePicker ID="TxtPunchDate1" runat="server" /></asp:Panel>
            <asp:TextBox ID="TxtPunchDate" runat="server" placeholder="dd/MM/yyyy" /></p>
        <p><asp:Label ID="Label2" runat="server" Text="In time" /> <input type="text" id="txttime" runat="server" value="00:00" placeholder="HH:mm" onserverchange="txttime_TextChanged" />
            <asp:Label ID="lblOutTime" runat="server" Text="Out time" /> <input type="text" id="TxtOutTime" runat="server" value="00:00" placeholder="HH:mm" onserverchange="TxtOutTime_TextChanged" /></p>
        <p><asp:Label ID="lblRemark" runat="server" Text="Remark" /> <asp:TextBox ID="txtremark" runat="server" /></p>
        <p><asp:Label ID="Label8" runat="server" Text="Device" /> <asp:DropDownList ID="Cbodevice" runat="server" /></p>
        <p><asp:Button ID="cmdsave" runat="server" Text="Save" OnClick="cmdsave_Click" /></p>

        <h4><asp:Label ID="Label3" runat="server" Text="Punch list" /></h4>
        <p><asp:Label ID="Label6" runat="server" Text="View" /> <asp:CheckBox ID="ChkManualPunch" runat="server" Text="Manual punches only" /></p>
        <p><asp:Label ID="Label4" runat="server" Text="From date" /> <asp:Panel ID="Paneltxtfromdate" runat="server"><rhp:DatePicker ID="txtfromdate1" runat="server" /></asp:Panel>
            <asp:TextBox ID="txtfromdate" runat="server" placeholder="dd/MM/yyyy" />
            <asp:Label ID="Label5" runat="server" Text="To date" /> <asp:Panel ID="Paneltxttodate" runat="server"><rhp:DatePicker ID="txttodate1" runat="server" /></asp:Panel>
            <asp:TextBox ID="txttodate" runat="server" placeholder="dd/MM/yyyy" /></p>
        <p><asp:Button ID="Button1" runat="server" Text="View" OnClick="Button1_Click" />
            <asp:Button ID="cmdShowReport" runat="server" Text="Delete" OnClick="cmdShowReport_Click" OnClientClick="return confirm('Delete the checked punches?');" />
            <asp:Button ID="btnClose" runat="server" Text="Close" OnClick="btnClose_Click" /></p>
        <asp:GridView ID="Grid1" runat="server" AutoGenerateColumns="false" DataKeyNames="Rwid" OnSelectedIndexChanged="Grid1_SelectedIndexChanged">
            <Columns>
                <asp:TemplateField>
                    <ItemTemplate><asp:CheckBox ID="cbRows" runat="server" /></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="Empname" HeaderText="Employee" />
                <asp:BoundField DataField="Dept_Name" HeaderText="Department" />
                <asp:BoundField DataField="Cardno" HeaderText="Card No." />
                <asp:BoundField DataField="PunchDateTime" HeaderText="Punch" />
            </Columns>
        </asp:GridView>
        <input type="hidden" id="HiddenField3" runat="server" />
        <asp:HiddenField ID="HiddenField1" runat="server" />
    </div>
</asp:Content>
