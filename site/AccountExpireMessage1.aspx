<%@ Page Language="C#" AutoEventWireup="true" Inherits="AccountExpireMessage1" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Account expired</title>
</head>
<body>
    <form id="form1" runat="server">
        <p><asp:Label ID="lblmsg" runat="server" /></p>
        <asp:LinkButton ID="LinkButton11111" runat="server" Text="Log Out" OnClick="LinkButton11111_Click" />
    </form>
</body>
</html>
