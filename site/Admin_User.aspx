<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_User" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Users</title>
</head>
<body>
    <form id="form1" runat="server">
        <h2><asp:Label ID="lblcompany" runat="server" /></h2>
        <p><a href="admin.aspx">Dashboard</a></p>
        <p><asp:Label ID="txtTotalPresentEmployees" runat="server" />: <asp:Label ID="LblPresent" runat="server" Text="0" /> <asp:Label ID="txtViewDetails1" runat="server" /></p>
        <p><asp:Label ID="txtTotalEmployees" runat="server" />: <asp:Label ID="lbltotalemp" runat="server" Text="0" /> <asp:Label ID="txtViewDetails2" runat="server" /></p>
        <p><asp:Label ID="txtTotalAbsentEmployees" runat="server" />: <asp:Label ID="LblAbsent" runat="server" Text="0" /> <asp:Label ID="txtViewDetails3" runat="server" /></p>
        <p><asp:Label ID="txtTotalLateEmployees" runat="server" />: <asp:Label ID="LblLAteArrival" runat="server" Text="0" /></p>
        <p><asp:Label ID="txtBlockList" runat="server" />: <asp:Label ID="lblblockuser" runat="server" Text="0" /></p>
        <p>Today's sign-ups: <asp:Label ID="Label6" runat="server" Text="0" /></p>
        <p>Expired accounts from (dd/mm/yyyy) <asp:TextBox ID="txtfromdate" runat="server" />
           to <asp:TextBox ID="txttodate" runat="server" />
           <asp:Button ID="Button1" runat="server" Text="Show" OnClick="Button1_Click" />
           <asp:Button ID="btnExport" runat="server" Text="Export" OnClick="btnExport_Click" /></p>
        <p><asp:Label ID="Label1" runat="server" /></p>
        <asp:GridView ID="Grid1" runat="server" />
    </form>
</body>
</html>
