<%@ Page Title="Leave Application List" Language="C#" MasterPageFile="~/EmpSite.master" AutoEventWireup="true" Inherits="empLeaveApplicationList" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
    <h3>Leave Application List</h3>
    <asp:Button ID="Button1" runat="server" Text="Close" OnClick="Button1_Click" />
    <asp:GridView ID="Grid1" runat="server" AutoGenerateColumns="false" DataKeyNames="RwId">
        <Columns>
            <asp:HyperLinkField DataTextField="EmpName" HeaderText="Employee" DataNavigateUrlFields="RwId" DataNavigateUrlFormatString="empLeaveApproval.aspx?RowId={0}" />
            <asp:BoundField DataField="LTypeName" HeaderText="Leave" />
            <asp:BoundField DataField="LeaveFromDate" HeaderText="From" />
            <asp:BoundField DataField="LeavetoDate" HeaderText="To" />
            <asp:BoundField DataField="Reason" HeaderText="Reason" />
            <asp:BoundField DataField="ApprovedStatus" HeaderText="Status" />
        </Columns>
    </asp:GridView>
</asp:Content>
