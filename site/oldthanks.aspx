<%@ Page Language="C#" AutoEventWireup="true" Inherits="OldThanks" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Payment</title>
</head>
<body id="main135" runat="server">
    <form id="form1" runat="server">
        <p><asp:Label ID="lblbrand" runat="server" /> <asp:Label ID="Label3" runat="server" /> <asp:Label ID="lblemail" runat="server" /></p>
        <p>Transaction <asp:Label ID="TXNID" runat="server" />, status <asp:Label ID="ORDERID" runat="server" /></p>
        <p>Corporate Id <asp:Label ID="Label4" runat="server" />, users <asp:Label ID="Label5" runat="server" />, date <asp:Label ID="Label6" runat="server" /></p>
        <asp:Button ID="btnpayment" runat="server" Text="Pay again" OnClick="btnpayment_Click" />
        <asp:LinkButton ID="LinkButton1" runat="server" Text="Home" OnClick="LinkButton1_Click" />
    </form>
</body>
</html>
