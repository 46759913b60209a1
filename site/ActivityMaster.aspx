<%@ Page Title="Activity" Language="C#" MasterPageFile="~/Realtimesite.Master" AutoEventWireup="true" Inherits="ActivityMaster" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
    <h3>Activity</h3>
    <p>Activity name <asp:TextBox ID="txtdept" runat="server" /></p>
    <p>Address <asp:TextBox ID="txtdeptdesc" runat="server" /></p>
    <asp:Button ID="cmdsave" runat="server" Text="Save" OnClick="cmdsave_Click" />
    <asp:Button ID="cmdcancel" runat="server" Text="Cancel" OnClick="cmdcancel_Click" CausesValidation="false" />
</asp:Content>
