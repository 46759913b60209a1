<%@ Page Language="C#" AutoEventWireup="true" Inherits="CloudPayment" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Renew or upgrade</title>
</head>
<body id="main131" runat="server">
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <p><asp:Label ID="lblbrand" runat="server" /> <asp:Label ID="lblphoneno" runat="server" /> <asp:Label ID="lblemail" runat="server" />
            <asp:LinkButton ID="LinkButton1" runat="server" Text="Log out" OnClick="LinkButton1_Click" /></p>
        <p><asp:Label ID="Label4" runat="server" Text="Corporate Id" /> <asp:Label ID="lblAccountName" runat="server" />
            <asp:TextBox ID="txtloginname" runat="server" AutoPostBack="true" OnTextChanged="txtloginname_TextChanged" />
            <asp:LinkButton ID="LinkButton121" runat="server" Text="Change" OnClick="LinkButton121_Click" /></p>
        <p><asp:Label ID="Label6" runat="server" Text="Users" /> <asp:Label ID="lblusertype" runat="server" />
            <asp:DropDownList ID="DropDownList12" runat="server" AutoPostBack="true" OnSelectedIndexChanged="users_SelectedIndexChanged" /></p>
        <p>Licence days <asp:Label ID="lblLicenceDays" runat="server" /></p>
        <div id="ds" runat="server">
            <p><asp:Label ID="Label3" runat="server" Text="Amount" /> <asp:Label ID="Label2" runat="server" />
                <asp:Label ID="lblValidforMonth" runat="server" /></p>
            <p>Product <asp:Label ID="Label5" runat="server" /></p>
            <p>Discount code <asp:TextBox ID="txtdiscountCode" runat="server" AutoPostBack="true" OnTextChanged="txtdiscountCode_TextChanged" />
                <asp:Label ID="lbldiscount" runat="server" /> <asp:Label ID="txtcode1" runat="server" Visible="false" /></p>
            <p>Tax <asp:Label ID="lblservicetax" runat="server" /></p>
            <p>To pay <asp:Label ID="lblpaidamount" runat="server" /></p>
            <p><asp:Label ID="Label1" runat="server" /></p>
        </div>
        <asp:Button ID="btnpayment" runat="server" Text="Pay" OnClick="btnpayment_Click" />
    </form>
</body>
</html>
