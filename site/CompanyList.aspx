<%@ Page Title="Company List" Language="C#" MasterPageFile="~/Realtimesite.Master" AutoEventWireup="true" Inherits="CompanyList" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
    <div id="companylist" runat="server">
        <h3>List of Companies</h3>
        <asp:Button ID="BtnAdd" runat="server" Text="Add" OnClick="BtnAdd_Click" />
        <asp:Button ID="Button1" runat="server" Text="Close" OnClick="Button1_Click" />
        <asp:GridView ID="Grid1" runat="server" AutoGenerateColumns="false" DataKeyNames="CompanyId">
            <Columns>
                <asp:HyperLinkField DataTextField="CompanyName" HeaderText="Company" DataNavigateUrlFields="CompanyId" DataNavigateUrlFormatString="Company.aspx?RowId={0}" />
                <asp:BoundField DataField="Address" HeaderText="Address" />
                <asp:BoundField DataField="PhoneNo" HeaderText="Phone No" />
            </Columns>
        </asp:GridView>
    </div>
</asp:Content>
