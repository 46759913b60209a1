<%@ Page Language="C#" AutoEventWireup="true" Inherits="RssPayment" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Subscription payment</title>
</head>
<body id="main131" runat="server">
    <form id="form1" runat="server">
        <h3><asp:Label ID="lblbrand" runat="server" /></h3>
        <p><asp:Label ID="lblemail" runat="server" /> <asp:Label ID="lblphoneno" runat="server" /></p>
        <p><asp:Label ID="Label1" runat="server" /></p>
        <p><asp:Label ID="Label4" runat="server" Text="Your code" /> <asp:Label ID="txtcode1" runat="server" /></p>
        <p><asp:Label ID="Label6" runat="server" Text="Subscribed Package for Users" /> <asp:Label ID="lblusertype" runat="server" />
            <asp:DropDownList ID="DropDownList12" runat="server" AutoPostBack="true" OnSelectedIndexChanged="users_SelectedIndexChanged" /></p>
        <p>Account <asp:Label ID="lblAccountName" runat="server" />
            <asp:TextBox ID="txtloginname" runat="server" AutoPostBack="true" OnTextChanged="txtloginname_TextChanged" />
            <asp:LinkButton ID="LinkButton121" runat="server" Text="Change" OnClick="LinkButton121_Click" /></p>
        <p><asp:Label ID="lblLicenceDays" runat="server" Text="Licence days" /> <asp:Label ID="Label3" runat="server" /></p>
        <div id="ContentPanel" runat="server">
            <p>Amount <asp:Label ID="Label2" runat="server" /></p>
            <p><asp:Label ID="lblValidforMonth" runat="server" Text="Valid for months" /> <asp:Label ID="Label5" runat="server" /></p>
            <p>Discount code <asp:TextBox ID="txtdiscountCode" runat="server" AutoPostBack="true" OnTextChanged="txtdiscountCode_TextChanged" />
                <asp:Label ID="lbldiscount" runat="server" /></p>
            <p>Tax <asp:Label ID="lblservicetax" runat="server" /></p>
            <p>To pay <asp:Label ID="lblpaidamount" runat="server" /></p>
            <asp:Button ID="btnpayment" runat="server" Text="Pay" OnClick="btnpayment_Click" />
        </div>
        <asp:LinkButton ID="LinkButton1" runat="server" Text="Log Out" OnClick="LinkButton1_Click" />
    </form>
</body>
</html>
