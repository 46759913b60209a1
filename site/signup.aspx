<%@ Page Language="C#" AutoEventWireup="true" Inherits="signup" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title id="PageTitle" runat="server"></title>
    <script type="text/javascript">
        function show(id, on) { document.getElementById(id).style.display = on ? 'block' : 'none'; }
        function sig() { }
        function otpver() { show('otpbox', true); }
        function helo() { show('otpbox', false); show('accountbox', true); }
        function versign() { show('accountbox', false); show('donebox', true); }
    </script>
</head>
<body id="main127" runat="server">
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <h3>Sign up: <asp:Label ID="lblcompanyname" runat="server" /></h3>
        <p>Free for <asp:Label ID="lblfreeuser" runat="server" /> users and <asp:Label ID="lblmonths" runat="server" /> months.</p>
        <div id="Pricelist" runat="server"><a href="NewPrice.aspx">Price list</a></div>

        <p>Company name <asp:TextBox ID="txtcompanyname" runat="server" /></p>
        <p>Company address <asp:TextBox ID="txtcompanyaddress" runat="server" /></p>
        <p>E-mail <asp:TextBox ID="txtemail" runat="server" /></p>
        <p id="country" runat="server">Country <asp:DropDownList ID="DropDownList1" runat="server" /></p>
        <p><asp:Label ID="lblphones" runat="server" Text="Phone" /> <asp:TextBox ID="txtphone" runat="server" /></p>
        <p>The OTP is sent to your e-mail<span id="and" runat="server" visible="false"> and </span><span id="phlabl" runat="server" visible="false">phone</span>.
            <asp:Button ID="Button2" runat="server" Text="Send OTP" OnClick="Button2_Click" /></p>

        <div id="otpbox" style="display:none">
            <p>OTP <asp:TextBox ID="TextBox1" runat="server" /> <asp:Label ID="invotp" runat="server" /></p>
            <asp:Button ID="verify" runat="server" Text="Verify" OnClick="verify_Click" />
            <asp:Button ID="Button1" runat="server" Text="Resend OTP" OnClick="Button1_Click" />
        </div>

        <div id="accountbox" style="display:none">
            <div id="PartnerSection" runat="server" visible="false">
                <p><asp:Label ID="PartnerIdLabel" runat="server" Text="Partner id" />
                    <asp:TextBox ID="txtPartnerid" runat="server" AutoPostBack="true" OnTextChanged="txtPartnerid_TextChanged" /></p>
                <p><asp:Label ID="CompanyNameLabel" runat="server" Text="Partner name" /> <asp:TextBox ID="Cname" runat="server" /></p>
            </div>
            <p>Corporate id <asp:TextBox ID="LoginName" runat="server" /></p>
            <p>User name <asp:TextBox ID="txtuid" runat="server" /></p>
            <p>Password <asp:TextBox ID="txtpwd" runat="server" TextMode="Password" /></p>
            <p>Confirm password <asp:TextBox ID="txt_confirm_pass" runat="server" TextMode="Password" /></p>
            <asp:Button ID="BtnLogin" runat="server" Text="Create account" OnClick="BtnLogin_Click" />
        </div>

        <div id="donebox" style="display:none">
            <p>Your account is created. <a href="Default.aspx">Sign in</a></p>
        </div>

        <p><asp:Label ID="lblemail" runat="server" /> <asp:Label ID="lblphoneno" runat="server" /></p>
    </form>
</body>
</html>
