<%@ Page Title="Designation List" Language="C#" MasterPageFile="~/Realtimesite.Master" AutoEventWireup="true" Inherits="DesignationList" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
    <div id="designationlist" runat="server">
        <div id="cardheadergreen" runat="server">
            <h3><asp:Label ID="lblListofDesignations" runat="server" Text="List of Designations" /></h3>
        </div>
        <asp:Button ID="BtnAdd" runat="server" Text="Add" OnClick="BtnAdd_Click" />
        <asp:Button ID="BtnDel" runat="server" Text="Delete" OnClick="BtnDel_Click" OnClientClick="return confirm('Delete the checked designations?');" />
        <asp:Button ID="Button1" runat="server" Text="Close" OnClick="Button1_Click" />
        <asp:GridView ID="Grid1" runat="server" AutoGenerateColumns="false" DataKeyNames="DesigId">
            <Columns>
                <asp:TemplateField HeaderText="Select">
                    <ItemTemplate><asp:CheckBox ID="cbRows" runat="server" /></ItemTemplate>
                </asp:TemplateField>
                <asp:HyperLinkField DataTextField="Desig_Name" HeaderText="Designation" DataNavigateUrlFields="DesigId" DataNavigateUrlFormatString="Designation.aspx?RowId={0}" />
                <asp:BoundField DataField="Desig_Description" HeaderText="Description" />
            </Columns>
        </asp:GridView>
    </div>
</asp:Content>
