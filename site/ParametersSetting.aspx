<%@ Page Title="Parameters Setting" Language="C#" MasterPageFile="~/Realtimesite.Master" AutoEventWireup="true" Inherits="ParametersSetting" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
    <div id="departmentlist" runat="server">
        <div id="cardheadergreen" runat="server"><h3>Parameters Setting</h3></div>
        <p><asp:CheckBox ID="chkActiveDashboardPopup" runat="server" Text="Active dashboard pop-up" /></p>
        <p>Temperature mode <asp:TextBox ID="tempcntrl" runat="server" /></p>
        <p>High temperature <asp:TextBox ID="hightemp" runat="server" /></p>
        <p><asp:CheckBox ID="chkAllowHighTemperatureNotifications" runat="server" Text="Allow high temperature notifications" /></p>
        <asp:Button ID="BtnAdd" runat="server" Text="Save" OnClick="BtnAdd_Click" />
        <asp:Button ID="Button1" runat="server" Text="Close" OnClick="Button1_Click" />
    </div>
</asp:Content>
