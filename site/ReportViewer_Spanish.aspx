<%@ Page Title="Report Viewer" Language="C#" MasterPageFile="~/Blank.master" AutoEventWireup="true" Inherits="ReportViewer_Spanish" %>
<%@ Register Assembly="Microsoft.ReportViewer.WebForms" Namespace="Microsoft.Reporting.WebForms" TagPrefix="rsweb" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="body" runat="server">
    <div id="ReportViewer12" runat="server">
        <p><asp:Button ID="cmdsave" runat="server" Text="Back" OnClick="cmdsave_Click" />
           <asp:Button ID="cmdcancel" runat="server" Text="Cancel" OnClick="cmdcancel_Click" /></p>
        <rsweb:ReportViewer ID="ReportViewer1" runat="server" Width="100%" />
    </div>
</asp:Content>
