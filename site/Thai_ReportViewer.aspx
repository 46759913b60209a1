<%@ Page Title="Report Viewer" Language="C#" MasterPageFile="~/Blank.master" AutoEventWireup="true" Inherits="Thai_ReportViewer" %>
<%@ Register Assembly="Microsoft.ReportViewer.WebForms" Namespace="Microsoft.Reporting.WebForms" TagPrefix="rsweb" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="body" runat="server">
    <asp:Button ID="cmdsave" runat="server" Text="Back" OnClick="cmdsave_Click" />
    <asp:Button ID="cmdcancel" runat="server" Text="Close" OnClick="cmdcancel_Click" />
    <asp:Button ID="Button1" runat="server" Text="Print" OnClick="Button1_Click" />
    <rsweb:ReportViewer ID="ReportViewer1" runat="server" Width="100%" />
    <iframe id="frmPrint" runat="server" style="display:none"></iframe>
    <asp:ObjectDataSource ID="ObjectDataSource1" runat="server" />
</asp:Content>
