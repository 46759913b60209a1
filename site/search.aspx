<%@ Page Language="C#" AutoEventWireup="true" Inherits="search" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>search</title>
</head>
<body>
    <form id="form1" runat="server">
    </form>
</body>
</html>
