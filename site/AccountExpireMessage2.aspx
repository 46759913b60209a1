<%@ Page Language="C#" AutoEventWireup="true" Inherits="AccountExpireMessage2" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Account expired</title>
</head>
<body>
    <form id="form1" runat="server">
        <h3>Your account has expired</h3>
        <p>Account <asp:Label ID="acc" runat="server" /></p>
        <p>Employees <asp:Label ID="Label1" runat="server" /></p>
        <p><asp:Label ID="Label12" runat="server" /></p>
        <p><asp:LinkButton ID="LinkButton1" runat="server" Text="Renew" OnClick="LinkButton1_Click" />
           <asp:LinkButton ID="LinkButton2" runat="server" Text="Add device" OnClick="LinkButton2_Click" />
           <asp:LinkButton ID="LinkButton3" runat="server" Text="Upgrade" OnClick="LinkButton3_Click" /></p>
        <div id="div1" runat="server">
            <asp:Label ID="Label5" runat="server" Text="Your partner" /> <asp:Label ID="Label2" runat="server" />
        </div>
        <div id="div2" runat="server">
            <asp:Label ID="Label3" runat="server" />
        </div>
        <div id="div3" runat="server">
            <asp:Label ID="Label4" runat="server" />
        </div>
    </form>
</body>
</html>
