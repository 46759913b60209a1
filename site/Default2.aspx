<%@ Page Language="C#" AutoEventWireup="true" Inherits="Default2" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Default2</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:Button ID="Button2" runat="server" Text="Button" OnClick="Button2_Click" />
    </form>
</body>
</html>
