<%@ Page Title="GPS Report" Language="C#" MasterPageFile="~/Realtimesite.Master" AutoEventWireup="true" Inherits="GpsLogReport" %>
<%@ Register Assembly="Heidarpour.WebControlUI" Namespace="Heidarpour.WebControlUI" TagPrefix="rhp" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
    <div id="approvemanualpunch" runat="server">
        <h3>GPS Report</h3>
        <p>Date (MM/dd/yyyy) <asp:TextBox ID="txtdate" runat="server" AutoPostBack="true" OnTextChanged="txtdate_TextChanged" />
            <asp:Panel ID="Panel6" runat="server" Visible="false">
                <rhp:DatePicker ID="txtdate1" runat="server" AutoPostBack="true" OnTextChanged="txtdate1_TextChanged" />
            </asp:Panel></p>
        <asp:Button ID="Button2" runat="server" Text="Fetch Addresses" OnClick="Button2_Click" />
        <asp:Button ID="Btnadd" runat="server" Text="Export to Excel" OnClick="Btnadd_Click" />
        <asp:Button ID="Button1" runat="server" Text="Close" OnClick="Button1_Click" />
        <asp:GridView ID="Grid1" runat="server" AutoGenerateColumns="false" OnDataBound="Grid1_DataBound" OnRowDataBound="Grid1_RowDataBound"
            OnSelectedIndexChanging="Grid1_SelectedIndexChanging" OnSelectedIndexChanged="Grid1_SelectedIndexChanged">
            <Columns>
                <asp:BoundField DataField="GpsAddress" HeaderText="Address" />
                <asp:BoundField DataField="deviceID" HeaderText="Device" />
                <asp:BoundField DataField="cardno" HeaderText="Card No" />
                <asp:BoundField DataField="Punch_Date" HeaderText="Date" />
                <asp:BoundField DataField="Punch_Time" HeaderText="Time" />
                <asp:BoundField DataField="status" HeaderText="Status" />
                <asp:BoundField DataField="latitude" HeaderText="Latitude" />
                <asp:BoundField DataField="longitude" HeaderText="Longitude" />
            </Columns>
        </asp:GridView>
    </div>
</asp:Content>
