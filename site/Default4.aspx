<%@ Page Language="C#" AutoEventWireup="true" Inherits="Default4" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Default4</title>
</head>
<body>
    <form id="form1" runat="server">
    </form>
</body>
</html>
