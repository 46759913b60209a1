<%@ Page Language="C#" AutoEventWireup="true" Inherits="Account" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Account</title>
</head>
<body>
    <form id="form1" runat="server">
        <div id="main123" runat="server">
            <p><a href="admin.aspx">Dashboard</a></p>
            <h3>Manual payment</h3>
            <p>Corporate id <asp:TextBox ID="Textcorprateid" runat="server" /></p>
            <p>Number of users <asp:TextBox ID="Textnumberofuser" runat="server" /></p>
            <p>Date (dd/mm/yyyy) <asp:TextBox ID="TxtPunchDate" runat="server" /></p>
            <p>Invoice no <asp:TextBox ID="Textinvoice" runat="server" /></p>
            <p>Amount <asp:TextBox ID="Textamount" runat="server" /></p>
            <p>Payment mode <asp:DropDownList ID="CboPaymentmode" runat="server">
                <asp:ListItem>Cash</asp:ListItem>
                <asp:ListItem>Cheque</asp:ListItem>
                <asp:ListItem>Bank Transfer</asp:ListItem>
                <asp:ListItem>Online</asp:ListItem>
            </asp:DropDownList></p>
            <p>Customer name <asp:TextBox ID="Textcustomername" runat="server" /></p>
            <p>Customer phone <asp:TextBox ID="Textcustomerephone" runat="server" /></p>
            <p>Customer e-mail <asp:TextBox ID="Textcustomeremail" runat="server" /></p>
            <p>Updated by <asp:TextBox ID="txtuserName" runat="server" /></p>
            <p><asp:Button ID="Button1" runat="server" Text="Renew" OnClick="Button1_Click" />
               <asp:Button ID="Button2" runat="server" Text="Add users" OnClick="Button2_Click" />
               <asp:Button ID="Button5" runat="server" Text="Activate" OnClick="Button5_Click" /></p>
            <p><asp:Label ID="txtmessage" runat="server" /></p>
            <h3>Look up an account</h3>
            <p>Corporate id or device serial no <asp:TextBox ID="TextBox1" runat="server" />
               <asp:Button ID="Button3" runat="server" Text="By corporate id" OnClick="Button3_Click" />
               <asp:Button ID="Button4" runat="server" Text="By serial no" OnClick="Button4_Click" /></p>
            <p><asp:TextBox ID="TextBox2" runat="server" TextMode="MultiLine" Rows="4" Columns="80" /></p>
        </div>
    </form>
</body>
</html>
