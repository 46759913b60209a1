<%@ Page Title="Realtime Log View" Language="C#" MasterPageFile="~/Realtimesite.Master" AutoEventWireup="true" Inherits="RealtimeLogView" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
    <h3>Realtime Log View <asp:Label ID="StatusTxt" runat="server" /></h3>
    <asp:Timer ID="Timer" runat="server" Interval="10000" OnTick="Timer_Watch" />
    <p><asp:Image ID="UserPhoto" runat="server" Width="120" /></p>
    <p>User ID <asp:Label ID="LblEnrollID" runat="server" /> Time <asp:Label ID="LblDatetime" runat="server" />
       Device <asp:Label ID="LblDeviceName" runat="server" /> Serial No. <asp:Label ID="LblSerialNo" runat="server" /></p>
    <asp:Button ID="Button2" runat="server" Text="Staff Log Report With Photo" OnClick="Button2_Click" />
    <asp:Button ID="Button3" runat="server" Text="Close" OnClick="Button3_Click" />
    <asp:GridView ID="gvLog" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="20" AllowSorting="true"
        OnPageIndexChanging="gvLog_PageIndexChanging" OnSorting="gvLog_Sorting">
        <Columns>
            <asp:BoundField DataField="CardNo" HeaderText="User ID" SortExpression="CardNo" />
            <asp:BoundField DataField="PunchDatetime" HeaderText="Punch Time" SortExpression="Dateime1" />
            <asp:BoundField DataField="DeviceName" HeaderText="Device" SortExpression="DeviceName" />
            <asp:BoundField DataField="DeviceSrno" HeaderText="Serial No." SortExpression="DeviceSrno" />
            <asp:BoundField DataField="In_out" HeaderText="In/Out" SortExpression="In_out" />
            <asp:BoundField DataField="log_image" HeaderText="Photo" HtmlEncode="false" />
        </Columns>
    </asp:GridView>
</asp:Content>
