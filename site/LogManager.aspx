<%@ Page Title="Log Manager" Language="C#" MasterPageFile="~/Realtimesite.Master" AutoEventWireup="true" Inherits="LogManager" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
    <h3>Log Manager</h3>
    <asp:Timer ID="Timer" runat="server" Interval="3000" OnTick="Timer_Watch" />
    <p>Device <asp:Label ID="DevID" runat="server" /></p>
    <p>Begin date (dd/MM/yyyy) <asp:TextBox ID="BeginDate" runat="server" />
       End date (dd/MM/yyyy) <asp:TextBox ID="EndDate" runat="server" /></p>
    <asp:Button ID="Button1" runat="server" Text="Get Log Data" OnClick="Button1_Click1" />
    <asp:Button ID="Button3" runat="server" Text="Save Attendance" OnClick="Button3_Click" />
    <asp:Button ID="Button2" runat="server" Text="Back" OnClick="Button2_Click" />
    <p>Transaction <asp:Label ID="mTransIdTxt" runat="server" /></p>
    <p><asp:Label ID="StatusTxt" runat="server" /></p>
    <asp:GridView ID="Grid1" runat="server" AutoGenerateColumns="false">
        <Columns>
            <asp:BoundField DataField="device_id" HeaderText="Device" />
            <asp:BoundField DataField="user_id" HeaderText="User ID" />
            <asp:BoundField DataField="verify_mode" HeaderText="Verify Mode" />
            <asp:BoundField DataField="io_mode" HeaderText="IO Mode" />
            <asp:BoundField DataField="io_time" HeaderText="IO Time" />
        </Columns>
    </asp:GridView>
</asp:Content>
