<%@ Page Title="Report Viewer" Language="C#" MasterPageFile="~/Blank.master" AutoEventWireup="true" Inherits="Turkish_ReportViewer" %>
<%@ Register Assembly="Microsoft.ReportViewer.WebForms" Namespace="Microsoft.Reporting.WebForms" TagPrefix="rsweb" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="body" runat="server">
    <div id="ReportViewer12" runat="server">
        <rsweb:ReportViewer ID="ReportViewer1" runat="server" Width="100%" />
    </div>
</asp:Content>
