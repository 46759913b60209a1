<%@ Page Title="Machine List" Language="C#" MasterPageFile="~/Realtimesite.Master" AutoEventWireup="true" Inherits="MachineList" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
    <div id="Machinelist" runat="server">
        <h3>List of Machine</h3>
        <asp:Button ID="Btnadd" runat="server" Text="Add" OnClick="Btnadd_Click" />
        <asp:Button ID="BtnDel" runat="server" Text="Delete" OnClick="BtnDel_Click" OnClientClick="return confirm('Delete the checked machines?');" />
        <asp:Button ID="Button1" runat="server" Text="Close" OnClick="Button1_Click" />
        <asp:GridView ID="Grid1" runat="server" AutoGenerateColumns="false" DataKeyNames="MachineId" OnPageIndexChanging="Grid1_PageIndexChanging">
            <Columns>
                <asp:TemplateField>
                    <ItemTemplate><asp:CheckBox ID="cbRows" runat="server" /></ItemTemplate>
                </asp:TemplateField>
                <asp:HyperLinkField DataTextField="MachineNo" HeaderText="Machine No" DataNavigateUrlFields="MachineId" DataNavigateUrlFormatString="MachineManagement.aspx?RowId={0}" />
                <asp:BoundField DataField="MachineType" HeaderText="Model" />
                <asp:BoundField DataField="MachineIp" HeaderText="Serial No" />
                <asp:BoundField DataField="Port" HeaderText="Port" />
                <asp:BoundField DataField="pwd" HeaderText="Name" />
                <asp:BoundField DataField="Branch_Name" HeaderText="Branch" />
                <asp:BoundField DataField="in_out" HeaderText="In/Out" />
            </Columns>
        </asp:GridView>
    </div>
</asp:Content>
