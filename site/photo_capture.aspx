<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebCam_Captureimage" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>photo_capture</title>
</head>
<body>
    <form id="form1" runat="server">
    </form>
</body>
</html>
