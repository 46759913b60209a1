<%@ Page Title="Salary Setup List" Language="C#" MasterPageFile="~/Realtimesite.Master" AutoEventWireup="true" Inherits="PaySetupList" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
    <div id="paysetuplist12" runat="server">
        <h3><asp:Label ID="lblEmployeeListInSalary" runat="server" Text="Employee List In Salary" /></h3>
        <asp:Button ID="BtnAdd" runat="server" Text="Add" OnClick="BtnAdd_Click" />
        <asp:Button ID="BtnDel" runat="server" Text="Delete" OnClick="BtnDel_Click" OnClientClick="return confirm('Delete the checked salary setups?');" />
        <asp:Button ID="Button1" runat="server" Text="Close" OnClick="Button1_Click" />
        <asp:GridView ID="Grid1" runat="server" AutoGenerateColumns="false" DataKeyNames="EmpId">
            <Columns>
                <asp:TemplateField HeaderText="Select">
                    <ItemTemplate><asp:CheckBox ID="cbRows" runat="server" /></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="EmpCode" HeaderText="Employee Code" />
                <asp:BoundField DataField="EmpName" HeaderText="Employee Name" />
                <asp:BoundField DataField="Addition1" HeaderText="Basic Salary" />
                <asp:TemplateField HeaderText="Gross Salary" />
            </Columns>
        </asp:GridView>
    </div>
</asp:Content>
