<%@ Page Title="FK Devices" Language="C#" MasterPageFile="~/Realtimesite.Master" AutoEventWireup="true" Inherits="DownloadFingerFromFace" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
    <h3>FK Devices</h3>
    <asp:Timer ID="Timer" runat="server" Interval="60000" OnTick="Timer_Watch" />
    <p>Device <asp:DropDownList ID="Device_List" runat="server" AutoPostBack="true" OnSelectedIndexChanged="Device_List_SelectedIndexChanged" />
       <asp:Button ID="RefreshBtn" runat="server" Text="Refresh" OnClick="RefreshBtn_Click" /></p>
    <p><asp:Label ID="StatusTxt" runat="server" /></p>
    <p>Status <asp:Image ID="StatusImg" runat="server" ImageUrl="~/images/redon.png" /> Last update <asp:Label ID="UpdateTimeTxt" runat="server" /></p>
    <p>Device ID <asp:Label ID="LDev_ID" runat="server" /></p>
    <p>Device name <asp:Label ID="LDev_Name" runat="server" /></p>
    <p>Firmware <asp:Label ID="LDev_Firmware" runat="server" /></p>
    <p>Supported enroll data <asp:Label ID="LDev_Support" runat="server" /></p>
    <asp:Button ID="UserManBtn" runat="server" Text="User Management" OnClick="UserManBtn_Click" />
    <asp:Button ID="LogManBtn" runat="server" Text="User List" OnClick="LogManBtn_Click" />
    <asp:Button ID="DevManBtn" runat="server" Text="Device Management" OnClick="DevManBtn_Click" />
    <asp:Button ID="RTLogBtn" runat="server" Text="Real-time Log" OnClick="RTLogBtn_Click" />
    <asp:Button ID="RTEnrollBtn" runat="server" Text="Real-time Enroll" OnClick="RTEnrollBtn_Click" />
    <asp:Button ID="cmdcancel" runat="server" Text="Close" OnClick="cmdcancel_Click" />
</asp:Content>
