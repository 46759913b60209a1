<%@ Page Language="C#" AutoEventWireup="true" Inherits="visitordata" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Visitor details</title>
</head>
<body>
    <form id="form1" runat="server">
        <p><asp:Image ID="Image1" runat="server" /></p>
        <p>Temperature <asp:Label ID="Temp_In_Celsius" runat="server" /></p>
        <p>Name <asp:TextBox ID="txtName" runat="server" /></p>
        <p>Address <asp:TextBox ID="txtaddress" runat="server" /></p>
        <p>Contact No <asp:TextBox ID="no" runat="server" /></p>
        <p>E-mail <asp:TextBox ID="txtemail" runat="server" /></p>
        <asp:Button ID="Button1" runat="server" Text="Submit" OnClick="Button1_Click" />
    </form>
</body>
</html>
