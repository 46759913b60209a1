<%@ Page Language="C#" AutoEventWireup="true" Inherits="partnerlogin" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Partner sign in</title>
</head>
<body>
    <form id="form1" runat="server">
        <p>Partner id <asp:TextBox ID="txtpartnerid" runat="server" /></p>
        <p>Password <asp:TextBox ID="txtpwd" runat="server" TextMode="Password" /></p>
        <p><asp:Label ID="wrongpass" runat="server" /></p>
        <asp:Button ID="btnlogin" runat="server" Text="Sign in" OnClick="btnlogin_Click" />
        <p><a href="ForgotPwd.aspx">Forgot password</a></p>
    </form>
</body>
</html>
