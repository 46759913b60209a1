<%@ Page Language="C#" AutoEventWireup="true" Inherits="testing" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>testing</title>
</head>
<body>
    <form id="form1" runat="server">
        <p><asp:TextBox ID="TextBox1" runat="server" TextMode="MultiLine" Rows="6" Columns="80" /></p>
        <asp:Button ID="Btnget" runat="server" Text="Get" OnClick="Btnget_Click" />
        <asp:Button ID="btnset" runat="server" Text="Set" OnClick="btnset_Click" />
        <asp:Button ID="Button1" runat="server" Text="Update database" OnClick="Button1_Click" />
        <asp:GridView ID="GridView1" runat="server" />
    </form>
</body>
</html>
