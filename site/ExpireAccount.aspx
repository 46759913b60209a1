<%@ Page Language="C#" AutoEventWireup="true" Inherits="ExpireAccount" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Expired accounts</title>
</head>
<body>
    <form id="form1" runat="server">
        <div id="main123" runat="server">
            <h2><asp:Label ID="lblcompany" runat="server" /></h2>
            <p>From (dd/mm/yyyy) <asp:TextBox ID="txtfromdate" runat="server" />
               To <asp:TextBox ID="txttodate" runat="server" /></p>
            <p><asp:Button ID="Button1" runat="server" Text="Expiring in range" OnClick="Button1_Click" />
               <asp:Button ID="Button2" runat="server" Text="Created in range" OnClick="Button2_Click" />
               <asp:Button ID="btnExport" runat="server" Text="Export" OnClick="btnExport_Click" />
               <asp:Button ID="Button3" runat="server" Text="Back" OnClick="Button3_Click" /></p>
            <p><asp:Label ID="Label1" runat="server" /> <asp:Label ID="Label2" runat="server" /></p>
            <asp:GridView ID="Grid1" runat="server" />
        </div>
    </form>
</body>
</html>
