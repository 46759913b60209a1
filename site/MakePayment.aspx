<%-- Stand-in for the payment gateway's hand-off page (MakePayment.aspx), which is not in the code and
     can't be had here. It shows the order that CloudPayment.aspx or RssPayment.aspx left in the session
     and returns to Thanks.aspx as the gateway's post does, always unpaid (status "failure", with a
     transaction id of its own that matches no stored order): nothing is paid or renewed through it. --%>
<%@ Page Language="C#" AutoEventWireup="true" %>
<!DOCTYPE html>
<html>
<head>
    <title>Payment (stand-in)</title>
</head>
<body>
    <h3>Payment gateway (stand-in): no payment can be made here</h3>
    <p>Account <%: Session["DbName"] %>, users <%: Session["LblUsercountt"] %>, amount <%: Session["Amount"] %></p>
    <form method="post" action="Thanks.aspx">
        <input type="hidden" name="TXNID" value="<%: "standin-" + Guid.NewGuid().ToString("N") %>" />
        <input type="hidden" name="status" value="failure" />
        <input type="hidden" name="amount" value="<%: Session["Amount"] %>" />
        <input type="hidden" name="firstname" value="<%: Session["DbName"] %>" />
        <input type="hidden" name="address1" value="<%: Session["LblUsercountt"] %>" />
        <input type="submit" name="back" value="Back to the shop (not paid)" />
    </form>
</body>
</html>
