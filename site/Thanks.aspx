<%@ Page Language="C#" AutoEventWireup="true" Inherits="Thanks" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Payment</title>
</head>
<body id="main135" runat="server">
    <form id="form1" runat="server">
        <p><asp:Label ID="lblbrand" runat="server" /> <asp:Label ID="Label3" runat="server" /> <asp:Label ID="lblemail" runat="server" /></p>
        <div id="ss4" runat="server">
            <p>Thank you, your payment is received. <asp:Label ID="lblresult" runat="server" /></p>
            <asp:DataList ID="GridView1" runat="server">
            <ItemTemplate>
                <p>Invoice <%# Eval("InvoiceNUmber") %> dated <%# Eval("in_date") %>, transaction <%# Eval("TRan_id") %></p>
                <p><%# Eval("companyName") %>, <%# Eval("Contactperson") %>, <%# Eval("Address") %>, <%# Eval("Mobileno") %>, <%# Eval("EmailAddress") %>, GST <%# Eval("GSTNumber") %></p>
                <p><%# Eval("noofmonth") %> for <%# Eval("users") %> users: <%# Eval("Payamount_withoutTAX") %> + CGST <%# Eval("CGST") %> + SGST <%# Eval("SGST") %> + IGST <%# Eval("IGST") %> = <%# Eval("Payamount_withTAX") %></p>
            </ItemTemplate>
            </asp:DataList>
            <asp:DataList ID="DataList1" runat="server">
            <ItemTemplate>
                <p>Invoice <%# Eval("InvoiceNUmber") %> dated <%# Eval("in_date") %>, transaction <%# Eval("TRan_id") %></p>
                <p><%# Eval("companyName") %>, <%# Eval("Contactperson") %>, <%# Eval("Address") %>, <%# Eval("Mobileno") %>, <%# Eval("EmailAddress") %>, GST <%# Eval("GSTNumber") %></p>
                <p><%# Eval("noofmonth") %> for <%# Eval("users") %> users: <%# Eval("Payamount_withoutTAX") %> + CGST <%# Eval("CGST") %> + SGST <%# Eval("SGST") %> + IGST <%# Eval("IGST") %> = <%# Eval("Payamount_withTAX") %></p>
            </ItemTemplate>
            </asp:DataList>
        </div>
        <div id="printablediv" runat="server">
            <p>Your payment is not complete.</p>
        </div>
        <p>Transaction <asp:Label ID="TXNID" runat="server" />, status <asp:Label ID="ORDERID" runat="server" />, amount <asp:Label ID="lblamount" runat="server" /></p>
        <p>Corporate Id <asp:Label ID="Label4" runat="server" />, users <asp:Label ID="Label5" runat="server" />, date <asp:Label ID="Label6" runat="server" /></p>
        <asp:Button ID="btnpayment" runat="server" Text="Pay again" OnClick="btnpayment_Click" />
        <asp:LinkButton ID="LinkButton1" runat="server" Text="Home" OnClick="LinkButton1_Click" />
        <asp:Button ID="Button1" runat="server" Text="Send test bill" OnClick="Button1_Click" />
    </form>
</body>
</html>
