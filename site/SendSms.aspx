<%@ Page Title="Send SMS" Language="C#" MasterPageFile="~/Realtimesite.Master" AutoEventWireup="true" Inherits="Send_Sms" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
    <h3>Send SMS</h3>
    <p>Message <textarea id="TextBox1" runat="server" rows="3" cols="40"></textarea></p>
    <p>Phone numbers (CSV file) <asp:FileUpload ID="FileUpload1" runat="server" />
        <asp:Button ID="UploadExl" runat="server" Text="Upload" OnClick="UploadExl_Click" /></p>
    <p><asp:Label ID="msg" runat="server" /></p>
    <asp:GridView ID="GridView1" runat="server" />
    <asp:Button ID="Button1" runat="server" Text="Send SMS" OnClick="Button1_Click" />
    <asp:Button ID="cmdcancel" runat="server" Text="Cancel" OnClick="cmdcancel_Click" />
</asp:Content>
