<%@ Page Title="Leave Application List" Language="C#" MasterPageFile="~/Realtimesite.Master" AutoEventWireup="true" Inherits="LeaveApplicationList" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
    <div id="Leaveapplication" runat="server">
        <h3><asp:Label ID="lblLeaveApplicationList" runat="server" Text="Leave Application List" /></h3>
        <asp:Button ID="Btnadd" runat="server" Text="Delete" OnClick="BtnDel_Click" OnClientClick="return confirm('Delete the checked applications?');" />
        <asp:Button ID="Button1" runat="server" Text="Close" OnClick="Button1_Click1" />
        <asp:GridView ID="Grid1" runat="server" AutoGenerateColumns="false" DataKeyNames="Rwid" AllowPaging="true" PageSize="20"
            OnPageIndexChanging="Grid1_PageIndexChanging" OnDataBound="Grid1_DataBound">
            <Columns>
                <asp:TemplateField>
                    <ItemTemplate><asp:CheckBox ID="cbRows" runat="server" /></ItemTemplate>
                </asp:TemplateField>
                <asp:HyperLinkField DataTextField="EmpName" HeaderText="Employee" />
                <asp:BoundField DataField="Dept_name" HeaderText="Department" />
                <asp:BoundField DataField="LTypeName" HeaderText="Leave" />
                <asp:BoundField DataField="LeaveFromDate" HeaderText="From" />
                <asp:BoundField DataField="LeavetoDate" HeaderText="To" />
                <asp:BoundField DataField="Reason" HeaderText="Reason" />
                <asp:BoundField DataField="ApprovedStatus" HeaderText="Status" />
            </Columns>
        </asp:GridView>
    </div>
</asp:Content>
