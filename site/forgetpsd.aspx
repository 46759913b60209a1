<%@ Page Language="C#" AutoEventWireup="true" Inherits="forgetpsd" %>
<!DOCTYPE html>
<html id="main128" runat="server">
<head id="Head1" runat="server">
    <title>Recover login</title>
</head>
<body>
    <form id="form1" runat="server">
        <p><asp:RadioButton ID="RadioButton2" runat="server" GroupName="by" Text="Corporate Id" Checked="true" />
            <asp:TextBox ID="txtloginname" runat="server" /></p>
        <p><asp:RadioButton ID="RadioButton3" runat="server" GroupName="by" Text="E-mail" />
            <asp:TextBox ID="txtemail" runat="server" /></p>
        <asp:Button ID="Button1" runat="server" Text="Send" OnClick="Button1_Click" />
    </form>
</body>
</html>
