<%@ Page Language="C#" AutoEventWireup="true" Inherits="Update_Details" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <title>Update company details</title>
    <script>function verifyOTP() { alert('Details updated'); }</script>
</head>
<body id="main135" runat="server">
    <form id="Form1" runat="server">
        <asp:Panel ID="pnl" runat="server">
            <p>E-mail <asp:TextBox ID="txtemailid" runat="server" /></p>
            <p><asp:Label ID="Label5" runat="server" Text="Phone No" /> <asp:TextBox ID="txtphoneno" runat="server" /></p>
            <asp:Button ID="btnsendOTP" runat="server" Text="Send OTP" OnClick="btnsendOTP_Click" />
            <p>OTP <asp:TextBox ID="txtOTPfor" runat="server" /></p>
            <asp:Button ID="save" runat="server" Text="Save" Enabled="false" OnClick="save_Click" />
            <p><asp:Label ID="ddd" runat="server" /></p>
        </asp:Panel>
    </form>
</body>
</html>
