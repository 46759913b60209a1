<%@ Page Title="Branch List" Language="C#" MasterPageFile="~/Realtimesite.Master" AutoEventWireup="true" Inherits="BranchList" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
    <div id="branchlist" runat="server">
        <h3><asp:Label ID="lblListofBranches" runat="server" Text="List of Branches" /></h3>
        <asp:Button ID="Btnadd" runat="server" Text="Add" OnClick="Btnadd_Click" />
        <asp:Button ID="BtnDel" runat="server" Text="Delete" OnClick="BtnDel_Click" OnClientClick="return confirm('Delete the checked branches?');" />
        <asp:Button ID="Button1" runat="server" Text="Close" OnClick="Button1_Click" />
        <asp:GridView ID="Grid1" runat="server" AutoGenerateColumns="false" DataKeyNames="BranchId" OnSelectedIndexChanged="Grid1_SelectedIndexChanged">
            <Columns>
                <asp:TemplateField HeaderText="Select">
                    <ItemTemplate><asp:CheckBox ID="cbRows" runat="server" /></ItemTemplate>
                </asp:TemplateField>
                <asp:HyperLinkField DataTextField="Branch_Name" HeaderText="Branch Name" DataNavigateUrlFields="BranchId" DataNavigateUrlFormatString="Branch.aspx?RowId={0}" />
                <asp:BoundField DataField="Address" HeaderText="Address" />
                <asp:BoundField DataField="PhoneNo" HeaderText="Phone No." />
                <asp:BoundField DataField="EmailId" HeaderText="E-mail ID" />
            </Columns>
        </asp:GridView>
    </div>
</asp:Content>
