<%@ Page Title="Report Viewer" Language="C#" MasterPageFile="~/Blank.master" AutoEventWireup="true" Inherits="Persian_ReportViewer" %>
<%@ Register Assembly="Microsoft.ReportViewer.WebForms" Namespace="Microsoft.Reporting.WebForms" TagPrefix="rsweb" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="body" runat="server">
    <div dir="rtl">
        <asp:Button ID="cmdsave" runat="server" Text="بازگشت" OnClick="cmdsave_Click" />
        <asp:Button ID="cmdcancel" runat="server" Text="بستن" OnClick="cmdcancel_Click" />
        <asp:Button ID="Button1" runat="server" Text="چاپ" OnClick="Button1_Click" />
        <rsweb:ReportViewer ID="ReportViewer1" runat="server" Width="100%" />
        <iframe id="frmPrint" runat="server" style="display:none"></iframe>
        <asp:ObjectDataSource ID="ObjectDataSource1" runat="server" />
    </div>
</asp:Content>
