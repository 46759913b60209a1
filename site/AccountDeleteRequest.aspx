<%@ Page Language="C#" AutoEventWireup="true" Inherits="AccountDeleteRequest" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Account delete request</title>
</head>
<body>
    <form id="form1" runat="server">
        <p><a href="admin.aspx">Dashboard</a></p>
        <p>File of corporate ids <asp:FileUpload ID="FileUpload1" runat="server" />
           Delimiter <asp:DropDownList ID="DropDownList1" runat="server">
               <asp:ListItem>,</asp:ListItem>
               <asp:ListItem>;</asp:ListItem>
               <asp:ListItem>Tab</asp:ListItem>
           </asp:DropDownList>
           <asp:Button ID="UploadExl" runat="server" Text="Upload" OnClick="UploadExl_Click" /></p>
        <p><asp:Button ID="UploadExl0" runat="server" Text="Delete listed accounts" OnClick="UploadExl0_Click" /></p>
        <p><asp:Label ID="msg" runat="server" /></p>
        <asp:GridView ID="GridView1" runat="server" />
    </form>
</body>
</html>
