<%@ Page Language="C#" AutoEventWireup="true" Inherits="Default5" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Default5</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:Button ID="Button1" runat="server" Text="Send notification" OnClick="Button1_Click" />
    </form>
</body>
</html>
