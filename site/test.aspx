<%@ Page Language="C#" AutoEventWireup="true" Inherits="test" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Test</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:Button ID="Button1" runat="server" Text="Insert test punch" OnClick="Button1_Click" />
    </form>
</body>
</html>
