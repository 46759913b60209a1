<%@ Page Language="C#" AutoEventWireup="true" Inherits="mobilelogin" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Sign in with mobile</title>
</head>
<body>
    <form id="form1" runat="server">
        <p>Mobile number <asp:TextBox ID="txtmobile" runat="server" /></p>
        <p><asp:Label ID="wrongpass" runat="server" /></p>
        <asp:Button ID="btn_process" runat="server" Text="Continue" OnClick="btn_process_Click" />
    </form>
</body>
</html>
