<%@ Page Title="Daily Access Activity" Language="C#" MasterPageFile="~/Realtimesite.Master" AutoEventWireup="true" Inherits="DailyAccessActivity" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
    <div id="dailyaccessactivity" runat="server">
        <h3>Daily Access Activity</h3>
        <asp:Button ID="BtnDel" runat="server" Text="Export to Excel" OnClick="BtnDel_Click" />
        <asp:Button ID="BtnAdd" runat="server" Text="Open / Close Door" OnClick="BtnAdd_Click" />
        <asp:Button ID="Button1" runat="server" Text="Close" OnClick="Button1_Click" />
        <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false">
            <Columns>
                <asp:BoundField DataField="Empname" HeaderText="Employee" />
                <asp:BoundField DataField="Cardno" HeaderText="Card No." />
                <asp:BoundField DataField="punchdate" HeaderText="Date" />
                <asp:BoundField DataField="InGateName" HeaderText="In Gate" />
                <asp:BoundField DataField="In" HeaderText="In" />
                <asp:BoundField DataField="Out" HeaderText="Out" />
                <asp:BoundField DataField="totalHrs" HeaderText="Total Hrs" />
                <asp:BoundField DataField="OutGateName" HeaderText="Out Gate" />
                <asp:BoundField DataField="Status" HeaderText="Status" />
                <asp:BoundField DataField="FromDate" HeaderText="From Date" />
                <asp:BoundField DataField="Todate" HeaderText="To Date" />
            </Columns>
        </asp:GridView>
    </div>
</asp:Content>
