<%@ Page Language="C#" AutoEventWireup="true" Inherits="verifypass" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Sign in</title>
</head>
<body>
    <form id="form1" runat="server">
        <p>Mobile number <asp:Label ID="phone" runat="server" /></p>
        <p>Password <input type="password" id="paswd" runat="server" /></p>
        <asp:Button ID="btn_process" runat="server" Text="Sign in" OnClick="btn_process_Click" />
        <asp:LinkButton ID="loginwithotp" runat="server" Text="Sign in with OTP" OnClick="loginwithotp_Click" />
    </form>
</body>
</html>
