<%@ Page Language="C#" AutoEventWireup="true" Inherits="otplogin" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>OTP sign in</title>
</head>
<body>
    <form id="form1" runat="server">
        <p>We have sent an OTP to <asp:Label ID="lblmob" runat="server" /></p>
        <p>OTP
            <input type="text" id="first" runat="server" maxlength="1" size="1" />
            <input type="text" id="second" runat="server" maxlength="1" size="1" />
            <input type="text" id="third" runat="server" maxlength="1" size="1" />
            <input type="text" id="fourth" runat="server" maxlength="1" size="1" />
            <input type="text" id="fifth" runat="server" maxlength="1" size="1" />
            <input type="text" id="sixth" runat="server" maxlength="1" size="1" />
        </p>
        <p><asp:Label ID="wrongpass" runat="server" /></p>
        <asp:Button ID="btn_process" runat="server" Text="Verify" OnClick="btn_process_Click" />
        <asp:LinkButton ID="LinkButton1" runat="server" Text="Resend OTP" OnClick="LinkButton1_Click" />
    </form>
</body>
</html>
