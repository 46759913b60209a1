<%@ Page Language="C#" AutoEventWireup="true" Inherits="ViewDailyAccount" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Daily accounts</title>
</head>
<body>
    <form id="form1" runat="server">
        <div id="main123" runat="server">
            <h2><asp:Label ID="lblcompany" runat="server" /></h2>
            <p>From (dd/mm/yyyy) <asp:TextBox ID="txtfromdate" runat="server" />
               To <asp:TextBox ID="txttodate" runat="server" /></p>
            <p><asp:Button ID="Button1" runat="server" Text="Show" OnClick="Button1_Click" />
               <asp:Button ID="Button2" runat="server" Text="Show with account type" OnClick="Button2_Click" />
               <asp:Button ID="btnExport" runat="server" Text="Export" OnClick="btnExport_Click" />
               <asp:Button ID="Button3" runat="server" Text="Back" OnClick="Button3_Click" /></p>
            <p>Corporate id <asp:TextBox ID="TxtCorporateid" runat="server" />
               <asp:Button ID="Button4" runat="server" Text="Delete account" OnClick="Button4_Click" /></p>
            <p><asp:Label ID="Label1" runat="server" /> <asp:Label ID="Label2" runat="server" /></p>
            <asp:GridView ID="Grid1" runat="server" />
        </div>
    </form>
</body>
</html>
