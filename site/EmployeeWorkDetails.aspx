<%@ Page Title="Employee Work Details" Language="C#" MasterPageFile="~/Realtimesite.Master" AutoEventWireup="true" Inherits="EmployeeWorkDetails" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
    <h3>Employee Work Details</h3>
</asp:Content>
