<%@ Page Language="C#" AutoEventWireup="true" Inherits="adminlogin" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Back-office sign in</title>
</head>
<body>
    <form id="form1" runat="server">
        <p>User name <asp:TextBox ID="txtuser" runat="server" /></p>
        <p>Password <asp:TextBox ID="txtpwd" runat="server" TextMode="Password" /></p>
        <p><asp:Label ID="wrongpass" runat="server" /></p>
        <asp:Button ID="btnlogin" runat="server" Text="Sign in" OnClick="btnlogin_Click" />
    </form>
</body>
</html>
