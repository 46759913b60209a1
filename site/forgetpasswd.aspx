<%@ Page Language="C#" AutoEventWireup="true" Inherits="forgetpasswd" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Recover login</title>
</head>
<body id="main128" runat="server">
    <form id="form1" runat="server">
        <p>Find my account by
            <asp:RadioButton ID="rdcorp" runat="server" GroupName="by" Text="Corporate Id" Checked="true" />
            <asp:RadioButton ID="rdem" runat="server" GroupName="by" Text="E-mail" />
            <asp:RadioButton ID="rdmob" runat="server" GroupName="by" Text="Phone No" />
            <asp:RadioButton ID="rdser" runat="server" GroupName="by" Text="Device serial number" />
        </p>
        <p><asp:TextBox ID="txtloginname" runat="server" /></p>
        <asp:Button ID="Button1" runat="server" Text="Send" OnClick="Button1_Click" />
        <p><asp:Label ID="dd" runat="server" /></p>
        <p><asp:HyperLink ID="Pricelist" runat="server" NavigateUrl="NewPrice.aspx" Text="Price list" /></p>
        <p><asp:Label ID="lblphoneno" runat="server" /> <asp:Label ID="lblemail" runat="server" /></p>
    </form>
</body>
</html>
