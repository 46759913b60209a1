<%@ Page Title="Shift Change" Language="C#" MasterPageFile="~/Realtimesite.Master" AutoEventWireup="true" Inherits="ChangeShift" %>
<%@ Register Assembly="Heidarpour.WebControlUI" Namespace="Heidarpour.WebControlUI" TagPrefix="rhp" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
    <div id="changeshift" runat="server">
        <h3>Change Shift</h3>
        <table>
            <tr>
                <td>Company<br />
                    <asp:RadioButton ID="SelectAllCommany" runat="server" GroupName="company" Text="All" Checked="true" AutoPostBack="true" OnCheckedChanged="SelectAllCommany_CheckedChanged" />
                    <asp:RadioButton ID="FewCompany" runat="server" GroupName="company" Text="Few" AutoPostBack="true" OnCheckedChanged="FewCompany_CheckedChanged" /><br />
                    <asp:CheckBox ID="CheckBox1" runat="server" Text="Select all / deselect all" AutoPostBack="true" OnCheckedChanged="CheckBox1_CheckedChanged" />
                    <asp:CheckBoxList ID="chkcompanylist" runat="server" AutoPostBack="true" OnSelectedIndexChanged="chkcompanylist_SelectedIndexChanged" /></td>
                <td>Branch<br />
                    <asp:RadioButton ID="Allshift" runat="server" GroupName="branch" Text="All" Checked="true" AutoPostBack="true" OnCheckedChanged="Allshift_CheckedChanged" />
                    <asp:RadioButton ID="Allshift1" runat="server" GroupName="branch" Text="Few" AutoPostBack="true" OnCheckedChanged="Allshift1_CheckedChanged" /><br />
                    <asp:CheckBox ID="CheckBox2" runat="server" Text="Select all / deselect all" AutoPostBack="true" OnCheckedChanged="CheckBox2_CheckedChanged" />
                    <asp:CheckBoxList ID="Chkshiftlist" runat="server" AutoPostBack="true" OnSelectedIndexChanged="Chkshiftlist_SelectedIndexChanged" /></td>
                <td>Department<br />
                    <asp:RadioButton ID="AllDesignation" runat="server" GroupName="department" Text="All" Checked="true" AutoPostBack="true" OnCheckedChanged="AllDesignation_CheckedChanged" />
                    <asp:RadioButton ID="optfewDesignation" runat="server" GroupName="department" Text="Few" AutoPostBack="true" OnCheckedChanged="optfewdept_CheckedChanged" /><br />
                    <asp:CheckBox ID="CheckBox3" runat="server" Text="Select all / deselect all" AutoPostBack="true" OnCheckedChanged="CheckBox3_CheckedChanged" />
                    <asp:CheckBoxList ID="chkdepartmentlist" runat="server" AutoPostBack="true" OnSelectedIndexChanged="chkdepartmentlist_SelectedIndexChanged" /></td>
                <td>Designation<br />
                    <asp:RadioButton ID="RadioButton1" runat="server" GroupName="designation" Text="All" Checked="true" AutoPostBack="true" OnCheckedChanged="RadioButton1_CheckedChanged" />
                    <asp:RadioButton ID="optFewEmployee0" runat="server" GroupName="designation" Text="Few" AutoPostBack="true" /><br />
                    <asp:CheckBox ID="CheckBox4" runat="server" Text="Select all / deselect all" AutoPostBack="true" OnCheckedChanged="CheckBox4_CheckedChanged" />
                    <asp:CheckBoxList ID="ChkDesignationList" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ChkDesignationList_SelectedIndexChanged" /></td>
                <td>Employee<br />
                    <asp:RadioButton ID="optAllemployee" runat="server" GroupName="employee" Text="All" Checked="true" AutoPostBack="true" OnCheckedChanged="optAllemployee_CheckedChanged" />
                    <asp:RadioButton ID="optFewEmployee" runat="server" GroupName="employee" Text="Few" AutoPostBack="true" OnCheckedChanged="optFewEmployee_CheckedChanged" /><br />
                    <asp:CheckBox ID="CheckBox5" runat="server" Text="Select all / deselect all" AutoPostBack="true" OnCheckedChanged="CheckBox5_CheckedChanged" />
                    <asp:CheckBoxList ID="chkemployeelist" runat="server" OnSelectedIndexChanged="chkemployeelist_SelectedIndexChanged" /></td>
            </tr>
        </table>

        <h4>Shift for a date range</h4>
        <p>From date (dd/MM/yyyy) <asp:TextBox ID="txtdate" runat="server" OnTextChanged="txtdate_TextChanged1" />
           <asp:Panel ID="Panel53" runat="server" Visible="false"><rhp:DatePicker ID="txtdate1" runat="server" /></asp:Panel>
           To date (dd/MM/yyyy) <asp:TextBox ID="txttodate" runat="server" OnTextChanged="txttodate_TextChanged" />
           <asp:Panel ID="Panel1" runat="server" Visible="false"><rhp:DatePicker ID="txttodate1" runat="server" /></asp:Panel></p>
        <p>Shift <asp:DropDownList ID="Cboshift1" runat="server" OnSelectedIndexChanged="Cboshift1_SelectedIndexChanged" /></p>
        <asp:Button ID="cmdShowReport" runat="server" Text="Change Shift" OnClick="cmdShowReport_Click" />
        <asp:Button ID="btnClose" runat="server" Text="Close" OnClick="btnClose_Click" />

        <h4>Shift roster</h4>
        <p>From date (dd/MM/yyyy) <asp:TextBox ID="txtdate11" runat="server" />
           To date (dd/MM/yyyy) <asp:TextBox ID="txttodate11" runat="server" /></p>
        <asp:Button ID="cmdShowReport11" runat="server" Text="Show Roster" OnClick="cmdShowReport11_Click" />
        <asp:Button ID="Button1" runat="server" Text="Export CSV" OnClick="Button1_Click" />
        <p>Roster CSV <asp:FileUpload ID="FileUpload1" runat="server" />
           <asp:Button ID="btnupload" runat="server" Text="Upload" OnClick="btnupload_Click" /></p>
        <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" DataKeyNames="Empid"
            OnRowEditing="GridView1_RowEditing" OnRowCancelingEdit="GridView1_RowCancelingEdit" OnRowUpdating="GridView1_RowUpdating"
            OnRowDataBound="GridView1_RowDataBound" OnRowCommand="GridView1_RowCommand" OnRowUpdated="GridView1_RowUpdated" OnSelectedIndexChanged="GridView1_SelectedIndexChanged">
            <Columns>
                <asp:CommandField ShowEditButton="true" />
                <asp:BoundField DataField="Empname" HeaderText="Employee" ReadOnly="true" />
                <asp:TemplateField HeaderText="1">
                    <ItemTemplate><%# Eval("1") %></ItemTemplate>
                    <EditItemTemplate><asp:DropDownList ID="ddlSubCategories1" runat="server" /></EditItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="2">
                    <ItemTemplate><%# Eval("2") %></ItemTemplate>
                    <EditItemTemplate><asp:DropDownList ID="ddlSubCategories2" runat="server" /></EditItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="3">
                    <ItemTemplate><%# Eval("3") %></ItemTemplate>
                    <EditItemTemplate><asp:DropDownList ID="ddlSubCategories3" runat="server" /></EditItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="4">
                    <ItemTemplate><%# Eval("4") %></ItemTemplate>
                    <EditItemTemplate><asp:DropDownList ID="ddlSubCategories4" runat="server" /></EditItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="5">
                    <ItemTemplate><%# Eval("5") %></ItemTemplate>
                    <EditItemTemplate><asp:DropDownList ID="ddlSubCategories5" runat="server" /></EditItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="6">
                    <ItemTemplate><%# Eval("6") %></ItemTemplate>
                    <EditItemTemplate><asp:DropDownList ID="ddlSubCategories6" runat="server" /></EditItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="7">
                    <ItemTemplate><%# Eval("7") %></ItemTemplate>
                    <EditItemTemplate><asp:DropDownList ID="ddlSubCategories7" runat="server" /></EditItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="8">
                    <ItemTemplate><%# Eval("8") %></ItemTemplate>
                    <EditItemTemplate><asp:DropDownList ID="ddlSubCategories8" runat="server" /></EditItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="9">
                    <ItemTemplate><%# Eval("9") %></ItemTemplate>
                    <EditItemTemplate><asp:DropDownList ID="ddlSubCategories9" runat="server" /></EditItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="10">
                    <ItemTemplate><%# Eval("10") %></ItemTemplate>
                    <EditItemTemplate><asp:DropDownList ID="ddlSubCategories10" runat="server" /></EditItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="11">
                    <ItemTemplate><%# Eval("11") %></ItemTemplate>
                    <EditItemTemplate><asp:DropDownList ID="ddlSubCategories11" runat="server" /></EditItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="12">
                    <ItemTemplate><%# Eval("12") %></ItemTemplate>
                    <EditItemTemplate><asp:DropDownList ID="ddlSubCategories12" runat="server" /></EditItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="13">
                    <ItemTemplate><%# Eval("13") %></ItemTemplate>
                    <EditItemTemplate><asp:DropDownList ID="ddlSubCategories13" runat="server" /></EditItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="14">
                    <ItemTemplate><%# Eval("14") %></ItemTemplate>
                    <EditItemTemplate><asp:DropDownList ID="ddlSubCategories14" runat="server" /></EditItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="15">
                    <ItemTemplate><%# Eval("15") %></ItemTemplate>
                    <EditItemTemplate><asp:DropDownList ID="ddlSubCategories15" runat="server" /></EditItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="16">
                    <ItemTemplate><%# Eval("16") %></ItemTemplate>
                    <EditItemTemplate><asp:DropDownList ID="ddlSubCategories16" runat="server" /></EditItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="17">
                    <ItemTemplate><%# Eval("17") %></ItemTemplate>
                    <EditItemTemplate><asp:DropDownList ID="ddlSubCategories17" runat="server" /></EditItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="18">
                    <ItemTemplate><%# Eval("18") %></ItemTemplate>
                    <EditItemTemplate><asp:DropDownList ID="ddlSubCategories18" runat="server" /></EditItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="19">
                    <ItemTemplate><%# Eval("19") %></ItemTemplate>
                    <EditItemTemplate><asp:DropDownList ID="ddlSubCategories19" runat="server" /></EditItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="20">
                    <ItemTemplate><%# Eval("20") %></ItemTemplate>
                    <EditItemTemplate><asp:DropDownList ID="ddlSubCategories20" runat="server" /></EditItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="21">
                    <ItemTemplate><%# Eval("21") %></ItemTemplate>
                    <EditItemTemplate><asp:DropDownList ID="ddlSubCategories21" runat="server" /></EditItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="22">
                    <ItemTemplate><%# Eval("22") %></ItemTemplate>
                    <EditItemTemplate><asp:DropDownList ID="ddlSubCategories22" runat="server" /></EditItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="23">
                    <ItemTemplate><%# Eval("23") %></ItemTemplate>
                    <EditItemTemplate><asp:DropDownList ID="ddlSubCategories23" runat="server" /></EditItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="24">
                    <ItemTemplate><%# Eval("24") %></ItemTemplate>
                    <EditItemTemplate><asp:DropDownList ID="ddlSubCategories24" runat="server" /></EditItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="25">
                    <ItemTemplate><%# Eval("25") %></ItemTemplate>
                    <EditItemTemplate><asp:DropDownList ID="ddlSubCategories25" runat="server" /></EditItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="26">
                    <ItemTemplate><%# Eval("26") %></ItemTemplate>
                    <EditItemTemplate><asp:DropDownList ID="ddlSubCategories26" runat="server" /></EditItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="27">
                    <ItemTemplate><%# Eval("27") %></ItemTemplate>
                    <EditItemTemplate><asp:DropDownList ID="ddlSubCategories27" runat="server" /></EditItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="28">
                    <ItemTemplate><%# Eval("28") %></ItemTemplate>
                    <EditItemTemplate><asp:DropDownList ID="ddlSubCategories28" runat="server" /></EditItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="29">
                    <ItemTemplate><%# Eval("29") %></ItemTemplate>
                    <EditItemTemplate><asp:DropDownList ID="ddlSubCategories29" runat="server" /></EditItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="30">
                    <ItemTemplate><%# Eval("30") %></ItemTemplate>
                    <EditItemTemplate><asp:DropDownList ID="ddlSubCategories30" runat="server" /></EditItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="31">
                    <ItemTemplate><%# Eval("31") %></ItemTemplate>
                    <EditItemTemplate><asp:DropDownList ID="ddlSubCategories31" runat="server" /></EditItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
    </div>
</asp:Content>
