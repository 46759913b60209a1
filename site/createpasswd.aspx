<%@ Page Language="C#" AutoEventWireup="true" Inherits="createpasswd" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Create password</title>
</head>
<body>
    <form id="form1" runat="server">
        <p>Password <input type="password" id="paswd" runat="server" /></p>
        <p>Confirm password <input type="password" id="passwd" runat="server" /></p>
        <p><asp:Label ID="message" runat="server" /></p>
        <asp:Button ID="btn_process" runat="server" Text="Create password" OnClick="btn_process_Click" />
    </form>
</body>
</html>
