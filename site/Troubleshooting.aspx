<%@ Page Title="Troubleshooting" Language="C#" MasterPageFile="~/Realtimesite.Master" AutoEventWireup="true" Inherits="Troubleshooting" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
    <h3>Troubleshooting</h3>
</asp:Content>
