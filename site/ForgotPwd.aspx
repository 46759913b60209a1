<%@ Page Language="C#" AutoEventWireup="true" Inherits="ForgotPwd" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Forgot password</title>
</head>
<body>
    <form id="form1" runat="server">
        <div id="main142" runat="server">
            <asp:Button ID="Button1" runat="server" Text="Send Partner id and password" OnClick="Button1_Click" />
        </div>
    </form>
</body>
</html>
