<%@ Page Language="C#" AutoEventWireup="true" Inherits="Maptest" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Maptest</title>
</head>
<body>
    <form id="form1" runat="server">
    </form>
</body>
</html>
