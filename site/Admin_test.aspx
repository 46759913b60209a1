<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_test" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Account exports</title>
</head>
<body>
    <form id="form1" runat="server">
        <div id="d" runat="server">
            <p><a href="admin.aspx">Dashboard</a></p>
            <p><asp:Button ID="Button1" runat="server" Text="Accounts with more than 5 users" OnClick="Button1_Click" />
               <asp:Button ID="Button2" runat="server" Text="Recent free accounts" OnClick="Button2_Click" /></p>
            <p><asp:Button ID="Button3" runat="server" Text="Export accounts with more than 5 users" OnClick="Button3_Click" />
               <asp:Button ID="Button4" runat="server" Text="Export free accounts of the last year" OnClick="Button4_Click" />
               <asp:Button ID="Export" runat="server" Text="Export free accounts since 16/06/2024" OnClick="Export_Click" />
               <asp:Button ID="BtnPaidUsers" runat="server" Text="Export paid accounts" OnClick="BtnPaidUsers_Click" /></p>
            <p><asp:Button ID="Btn_set_Verification" runat="server" Text="Ask free accounts for e-mail and phone verification" OnClick="Btn_set_Verification_Click" /></p>
            <asp:GridView ID="Grid1" runat="server" />
        </div>
    </form>
</body>
</html>
