<%@ Page Title="Backup" Language="C#" MasterPageFile="~/Realtimesite.Master" AutoEventWireup="true" Inherits="backupdb" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
    <h3>Database Backup</h3>
    <p><asp:Button ID="Atbadd" runat="server" Text="Backup" OnClick="Atbadd_Click" />
       <asp:Button ID="Button1" runat="server" Text="Close" OnClick="Button1_Click" /></p>
    <p>Backups</p>
    <asp:ListBox ID="ListBox1" runat="server" Rows="10" />
</asp:Content>
