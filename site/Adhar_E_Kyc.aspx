<%@ Page Title="Adhar e-Kyc" Language="C#" MasterPageFile="~/Realtimesite.Master" AutoEventWireup="true" Inherits="Adhar_E_Kyc" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
    <div id="userlist12" runat="server">
        <h3>Aadhaar e-KYC</h3>
        <p>Aadhaar No <input type="text" id="aadhaar" runat="server" maxlength="12" />
           <asp:Button ID="Btn_sendOtp" runat="server" Text="Send OTP" OnClick="Btn_sendOtp_Click" /></p>
        <p>OTP <asp:TextBox ID="otp" runat="server" Enabled="false" />
           <asp:Button ID="Btn_verify_otp" runat="server" Text="Verify OTP" Enabled="false" OnClick="Btn_verify_otp_Click" /></p>
        <p><img id="output" runat="server" alt="" width="150" /></p>
        <p>Name <span id="Names" runat="server"></span></p>
        <p>Aadhaar No <span id="LblAdharNo" runat="server"></span></p>
        <p><asp:Button ID="Btn_UpdateImagein_device" runat="server" Text="Send photo to devices" OnClick="Btn_UpdateImagein_device_Click" />
           <asp:Button ID="Button1" runat="server" Text="Close" OnClick="Button1_Click" /></p>
    </div>
</asp:Content>
