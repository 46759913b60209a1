<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_ManagePriceCollection" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Prices</title>
</head>
<body>
    <form id="form1" runat="server">
        <p><a href="admin.aspx">Dashboard</a></p>
        <table>
            <tr><th>Users</th><th>Price</th></tr>
            <tr><td><asp:TextBox ID="txtDefineUserCount1" runat="server" /></td><td><asp:TextBox ID="txtPrice1" runat="server" /></td></tr>
            <tr><td><asp:TextBox ID="txtDefineUserCount2" runat="server" /></td><td><asp:TextBox ID="txtPrice2" runat="server" /></td></tr>
            <tr><td><asp:TextBox ID="txtDefineUserCount3" runat="server" /></td><td><asp:TextBox ID="txtPrice3" runat="server" /></td></tr>
            <tr><td><asp:TextBox ID="txtDefineUserCount4" runat="server" /></td><td><asp:TextBox ID="txtPrice4" runat="server" /></td></tr>
            <tr><td><asp:TextBox ID="txtDefineUserCount5" runat="server" /></td><td><asp:TextBox ID="txtPrice5" runat="server" /></td></tr>
            <tr><td><asp:TextBox ID="txtDefineUserCount6" runat="server" /></td><td><asp:TextBox ID="txtPrice6" runat="server" /></td></tr>
        </table>
        <asp:Button ID="Button2" runat="server" Text="Save" OnClick="Button2_Click" />
    </form>
</body>
</html>
