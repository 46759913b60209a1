<%@ Page Title="SMS Setting" Language="C#" MasterPageFile="~/Realtimesite.Master" AutoEventWireup="true" Inherits="Sms_Config" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
    <script type="text/javascript">
        function show() { document.getElementById('requestbox').style.display = 'block'; }
        function unloadpop() { document.getElementById('requestbox').style.display = 'none'; }
        function loadsinghide() { document.getElementById('requestbox').style.display = 'block'; }
    </script>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
    <div id="smsconfig12" runat="server">
        <h3><asp:Label ID="lblSmsApiConfiguration" runat="server" Text="SMS API Configuration" /></h3>
        <p><asp:RadioButton ID="rdstopsms" runat="server" GroupName="mode" Text="Stop" />
           <asp:RadioButton ID="ChkActive" runat="server" GroupName="mode" Text="SMS" />
           <asp:RadioButton ID="rdmail" runat="server" GroupName="mode" Text="Mail" />
           <asp:RadioButton ID="Radionotification" runat="server" GroupName="mode" Text="Mobile notification" /></p>
        <p>SMS API URL<br /><textarea id="txtsmsApi" runat="server" cols="80" rows="3"></textarea></p>
        <p>WhatsApp <asp:Label ID="whatsapps" runat="server" Visible="false" /> <img id="idwhatsapps" runat="server" src="images/whatsappImg.png" alt="WhatsApp" visible="false" />
           <asp:Button ID="Button1" runat="server" Text="WhatsApp Request" OnClick="Button1_Click" /></p>
        <p><asp:CheckBox ID="Chkin" runat="server" Text="In SMS" /><br /><textarea id="txtinsms" runat="server" cols="80" rows="2"></textarea></p>
        <p><asp:CheckBox ID="chkout" runat="server" Text="Out SMS" /><br /><textarea id="txtoutsms" runat="server" cols="80" rows="2"></textarea></p>
        <p><asp:CheckBox ID="chkabsent" runat="server" Text="Absent SMS" /><br /><asp:TextBox ID="txtabsent" runat="server" TextMode="MultiLine" Columns="80" Rows="2" /></p>
        <p><asp:CheckBox ID="chklate" runat="server" Text="Late SMS" /><br /><textarea id="txtLate" runat="server" cols="80" rows="2"></textarea></p>
        <p><asp:CheckBox ID="CheckBox1" runat="server" Text="Android notification" />
           <asp:CheckBox ID="chtemp" runat="server" Text="Temperature" /></p>
        <h4>SMTP</h4>
        <p>Server <asp:TextBox ID="txtsmtp" runat="server" /> Port <asp:TextBox ID="txtmailport" runat="server" /></p>
        <p>E-mail <asp:TextBox ID="txtemail" runat="server" /> Password <asp:TextBox ID="txtemailpwd" runat="server" /></p>
        <asp:Button ID="cmdsave" runat="server" Text="Save" OnClick="cmdsave_Click" />
        <asp:Button ID="cmdcancel" runat="server" Text="Cancel" OnClick="cmdcancel_Click" />
        <div id="requestbox" style="display:none">
            <h4>WhatsApp service request</h4>
            <p>Company name <asp:TextBox ID="txtcompanyname" runat="server" /></p>
            <p>Contact person <asp:TextBox ID="txtpersonname" runat="server" /></p>
            <p>WhatsApp number <asp:TextBox ID="txtnumber" runat="server" /></p>
            <p>E-mail <asp:TextBox ID="txtemailadd" runat="server" /></p>
            <p>Address <asp:TextBox ID="txtaddress" runat="server" /></p>
            <p>Corporate ID <asp:TextBox ID="txtcorporateid" runat="server" /></p>
            <asp:Button ID="BtnSendRequest" runat="server" Text="Send Request" OnClick="BtnSendRequest_Click" />
            <input type="button" value="Close" onclick="unloadpop();" />
        </div>
    </div>
</asp:Content>
