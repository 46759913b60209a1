<%@ Page Title="Activity List" Language="C#" MasterPageFile="~/Realtimesite.Master" AutoEventWireup="true" Inherits="ActivityList" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
    <div id="activitylist" runat="server">
        <h3>List of Activities</h3>
        <asp:Button ID="BtnAdd" runat="server" Text="Add" OnClick="BtnAdd_Click" />
        <asp:Button ID="Button1" runat="server" Text="Close" OnClick="Button1_Click" />
        <asp:GridView ID="Grid1" runat="server" AutoGenerateColumns="false" DataKeyNames="ActivityID">
            <Columns>
                <asp:HyperLinkField DataTextField="ActivityName" HeaderText="Activity" DataNavigateUrlFields="ActivityID" DataNavigateUrlFormatString="ActivityMaster.aspx?RowId={0}" />
                <asp:BoundField DataField="ActivityAddress" HeaderText="Address" />
            </Columns>
        </asp:GridView>
    </div>
</asp:Content>
