<%@ Page Language="C#" AutoEventWireup="true" Inherits="Default3" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Cloud portal</title>
</head>
<body>
    <form id="form1" runat="server">
    </form>
</body>
</html>
