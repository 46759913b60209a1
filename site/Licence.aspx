<%@ Page Language="C#" AutoEventWireup="true" Inherits="Licence" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Licence</title>
</head>
<body>
    <form id="form1" runat="server">
        <p><img id="output" runat="server" alt="" /> <asp:Label ID="lblbrand" runat="server" /></p>
        <h3><asp:Label ID="Label3" runat="server" Text="Registration Form :" /></h3>
        <p><asp:Label ID="Lblsub" runat="server" /></p>
        <p>Company Name <asp:TextBox ID="txtCompanyName" runat="server" /></p>
        <p>Company Address <asp:TextBox ID="txtaddress" runat="server" /></p>
        <p>Phone No <asp:TextBox ID="txtphoneno" runat="server" /></p>
        <p>E-Mail <asp:TextBox ID="txtEmail" runat="server" /></p>
        <p><asp:Label ID="Label4" runat="server" Text="Request Key" /> <asp:TextBox ID="TextBox1" runat="server" /></p>
        <p><asp:Label ID="Label5" runat="server" Text="Registration Key" /> <asp:TextBox ID="TextBox2" runat="server" /></p>
        <asp:Button ID="Button2" runat="server" Text="Register" OnClick="Button2_Click" />
        <asp:Button ID="Button1" runat="server" Text="one year free subscription" OnClick="Button1_Click" />
        <asp:Button ID="Btn2" runat="server" Text="Get Licence" OnClick="Btn2_Click" />
        <p><img id="ff" runat="server" alt="" /> <asp:Label ID="lblemail" runat="server" /> <asp:Label ID="lblphoneno" runat="server" /></p>
        <p><asp:Label ID="lblFooter" runat="server" /></p>
    </form>
</body>
</html>
