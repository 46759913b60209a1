<%@ Page Title="Upload Manual Punch" Language="C#" MasterPageFile="~/Realtimesite.Master" AutoEventWireup="true" Inherits="UploadManual_Punch" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
    <h3><asp:Label ID="lblUploadManualPunchfromCSV" runat="server" Text="Upload Manual Punch from CSV" /></h3>
    <p><asp:Label ID="lblDownloadFormatfromthisLink" runat="server" Text="Download Format from this Link" />
       <asp:Label ID="lblDownload" runat="server" Text="Download" /></p>
    <p><asp:Label ID="lblTimeFormat" runat="server" Text="Time Format Should be (HH:MM) in 24 Hrs Format" /></p>
    <p><asp:FileUpload ID="FileUpload1" runat="server" />
       <asp:Button ID="UploadExl" runat="server" Text="Upload" OnClick="UploadExl_Click" /></p>
    <p><asp:Label ID="msg" runat="server" /></p>
    <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="true" />
    <asp:Button ID="cmdShowReport" runat="server" Text="Save Log" OnClick="cmdShowReport_Click" />
    <asp:Button ID="btnClose" runat="server" Text="Close" OnClick="btnClose_Click" />
</asp:Content>
