<%@ Page Title="Device selection" Language="C#" MasterPageFile="~/Realtimesite.Master" AutoEventWireup="true" Inherits="DeviceselectionD" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
    <div id="userlist12" runat="server">
        <h3>Download Logs: Device selection</h3>
        <p>Device model <asp:DropDownList ID="DropDownList1" runat="server" OnSelectedIndexChanged="DropDownList1_SelectedIndexChanged" /></p>
        <p><asp:Button ID="Btnadd" runat="server" Text="Next" OnClick="Btnadd_Click" />
            <asp:Button ID="Button1" runat="server" Text="Close" OnClick="Button1_Click" /></p>
    </div>
</asp:Content>
