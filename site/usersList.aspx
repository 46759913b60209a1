<%@ Page Title="User List" Language="C#" MasterPageFile="~/Realtimesite.Master" AutoEventWireup="true" Inherits="usersList" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
    <div id="userlist12" runat="server">
        <h3><asp:Label ID="txtListofUsers" runat="server" Text="List of Users" /></h3>
        <asp:Button ID="Btnadd" runat="server" Text="Add" OnClick="Btnadd_Click" />
        <asp:Button ID="BtnDel" runat="server" Text="Delete" OnClick="BtnDel_Click" OnClientClick="return confirm('Delete the checked users?');" />
        <asp:Button ID="Button1" runat="server" Text="Close" OnClick="Button1_Click" />
        <asp:GridView ID="Grid1" runat="server" AutoGenerateColumns="false" DataKeyNames="User_Id" AllowPaging="true" PageSize="20" OnPageIndexChanging="Grid1_PageIndexChanging">
            <Columns>
                <asp:TemplateField HeaderText="Select">
                    <ItemTemplate><asp:CheckBox ID="cbRows" runat="server" /></ItemTemplate>
                </asp:TemplateField>
                <asp:HyperLinkField DataTextField="User_Login_Id" HeaderText="Login ID" DataNavigateUrlFields="User_Id" DataNavigateUrlFormatString="User.aspx?RowId={0}" />
                <asp:BoundField DataField="User_Name" HeaderText="User Name" />
                <asp:BoundField DataField="email" HeaderText="E-mail" />
                <asp:BoundField DataField="Mobile" HeaderText="Mobile" />
            </Columns>
        </asp:GridView>
    </div>
</asp:Content>
