<%@ Page Title="Upgrade Account" Language="C#" MasterPageFile="~/Realtimesite.Master" AutoEventWireup="true" Inherits="AccountUpgradeMessage" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
    <div id="branchlist" runat="server">
        <h3>Your staff count is over the user limit of your plan</h3>
        <p>Upgrade the plan, or delete staff to get under the limit.</p>
        <p>Support <asp:Label ID="Lblsupportno" runat="server" /></p>
        <p>Users
           <asp:DropDownList ID="DropDownList12" runat="server" AutoPostBack="true" OnSelectedIndexChanged="users_SelectedIndexChanged" />
           Amount <asp:Label ID="lblamounts" runat="server" /></p>
        <p><asp:Label ID="textLbl" runat="server" /></p>
        <asp:Button ID="Button1" runat="server" Text="Pay" OnClick="Button1_Click" />
        <asp:Button ID="Button2" runat="server" Text="Upgrade" />
        <asp:LinkButton ID="LinkButton1" runat="server" Text="Price list" OnClick="LinkButton1_Click" />
        <p><asp:Label ID="Label1" runat="server" /></p>
        <p><asp:CheckBox ID="CheckBox1" runat="server" Text="Select all" AutoPostBack="true" OnCheckedChanged="CheckBox1_CheckedChanged" />
           <asp:Button ID="BtnDel" runat="server" Text="Delete" OnClick="BtnDel_Click" OnClientClick="return confirm('Delete the checked staff?');" /></p>
        <asp:GridView ID="Grid1" runat="server" AutoGenerateColumns="false" DataKeyNames="EmpId" AllowPaging="true" PageSize="50"
            OnPageIndexChanging="Grid1_PageIndexChanging" OnDataBound="Grid1_DataBound">
            <Columns>
                <asp:TemplateField>
                    <ItemTemplate><asp:CheckBox ID="cbRows" runat="server" /></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="EmpCode" HeaderText="Code" />
                <asp:BoundField DataField="EmpName" HeaderText="Name" />
                <asp:BoundField DataField="Cardno" HeaderText="Card No" />
                <asp:BoundField DataField="Dept_Name" HeaderText="Department" />
                <asp:BoundField DataField="Desig_Name" HeaderText="Designation" />
                <asp:BoundField DataField="Branch" HeaderText="Branch" />
            </Columns>
        </asp:GridView>
    </div>
</asp:Content>
