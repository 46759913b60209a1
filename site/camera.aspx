<%@ Page Language="C#" AutoEventWireup="true" Inherits="camera" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>camera</title>
</head>
<body>
    <form id="form1" runat="server">
    </form>
</body>
</html>
