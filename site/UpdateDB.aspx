<%@ Page Title="Update Database" Language="C#" MasterPageFile="~/Realtimesite.Master" AutoEventWireup="true" Inherits="updatedb" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
    <div id="Machinelist" runat="server">
        <h3><asp:Label ID="lblListofMachine" runat="server" Text="Update Database" /></h3>
        <asp:ListBox ID="ListBox1" runat="server" Rows="5" />
        <p><asp:Button ID="Btnadd" runat="server" Text="Update Database" OnClick="Btnadd_Click" />
           <asp:Button ID="Button2" runat="server" Text="Convert Registration Date" OnClick="Button2_Click" />
           <asp:Button ID="Button1" runat="server" Text="Close" OnClick="Button1_Click" /></p>
    </div>
</asp:Content>
