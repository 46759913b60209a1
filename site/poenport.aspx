<%@ Page Language="C#" AutoEventWireup="true" Inherits="poenport" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>poenport</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:Button ID="Button1" runat="server" Text="Write" OnClick="Button1_Click" />
    </form>
</body>
</html>
