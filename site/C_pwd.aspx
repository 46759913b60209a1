<%@ Page Language="C#" AutoEventWireup="true" Inherits="C_pwd" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Change password</title>
</head>
<body>
    <form id="form1" runat="server">
        <div id="main143" runat="server">
            <p>Old password <asp:TextBox ID="TextBox1" runat="server" TextMode="Password" /></p>
            <p>New password <asp:TextBox ID="TextBox2" runat="server" TextMode="Password" /></p>
            <asp:Button ID="Button1" runat="server" Text="Change password" OnClick="Button1_Click" />
            <p><a href="Partner_Board.aspx">Partner board</a></p>
        </div>
    </form>
</body>
</html>
