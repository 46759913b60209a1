<%@ Page Language="C#" AutoEventWireup="true" Inherits="DeleteAccount" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Delete account</title>
</head>
<body id="main130" runat="server">
    <form id="form1" runat="server">
        <h3><asp:Label ID="lblbrand" runat="server" />: delete your account</h3>
        <p>Corporate id <asp:TextBox ID="txtcorporateid" runat="server" /></p>
        <p>User name <asp:TextBox ID="txtuserName" runat="server" /></p>
        <p>Password <asp:TextBox ID="txtpassword" runat="server" TextMode="Password" /></p>
        <asp:Button ID="cmdsave" runat="server" Text="Delete account" OnClick="cmdsave_Click" />
        <p><asp:Label ID="lblemail" runat="server" /> <asp:Label ID="lblphoneno" runat="server" /></p>
    </form>
</body>
</html>
