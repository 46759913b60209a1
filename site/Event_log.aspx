<%@ Page Title="ERP Log" Language="C#" MasterPageFile="~/Realtimesite.Master" AutoEventWireup="true" Inherits="Event_log" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
    <div id="designationlist" runat="server">
        <div id="cardheadergreen" runat="server">
            <h3><asp:Label ID="lblListofDesignations" runat="server" Text="ERP Log" /></h3>
        </div>
        <asp:GridView ID="Grid1" runat="server" AutoGenerateColumns="false">
            <Columns>
                <asp:BoundField DataField="Command_Name" HeaderText="Command" />
                <asp:BoundField DataField="Error_Name" HeaderText="Message" />
                <asp:BoundField DataField="on_date" HeaderText="Date" />
            </Columns>
        </asp:GridView>
        <asp:Button ID="Btn_delete" runat="server" Text="Clear Log" OnClick="Btn_delete_Click" />
        <asp:Button ID="BtnExport" runat="server" Text="Export" OnClick="BtnExport_Click" />
        <asp:Button ID="BtnDel" runat="server" Text="Back" OnClick="BtnDel_Click" />
        <asp:Button ID="Button1" runat="server" Text="Close" OnClick="Button1_Click" />
    </div>
</asp:Content>
