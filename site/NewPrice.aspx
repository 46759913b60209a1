<%@ Page Language="C#" AutoEventWireup="true" Inherits="NewPrice" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Price list</title>
</head>
<body id="main130" runat="server">
    <form id="form1" runat="server">
        <p><asp:Label ID="lblbrand" runat="server" /> <asp:Label ID="lblphoneno" runat="server" /> <asp:Label ID="lblemail" runat="server" /></p>
        <p>Package <asp:DropDownList ID="DropDownList12" runat="server" AutoPostBack="true" OnSelectedIndexChanged="users_SelectedIndexChanged" /></p>
        <p><asp:Label ID="Label6" runat="server" /> <asp:Label ID="Label1" runat="server" /></p>
        <asp:Button ID="Button1" runat="server" Text="Buy now" Enabled="false" OnClick="Button1_Click" />
        <p><asp:Label ID="moreinfo" runat="server" /></p>
    </form>
</body>
</html>
