<%@ Page Title="Leave Type List" Language="C#" MasterPageFile="~/Realtimesite.Master" AutoEventWireup="true" Inherits="LeaveTypeList" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
    <div id="Leavetypelist" runat="server">
        <div id="cardheadergreen" runat="server">
            <h3><asp:Label ID="lblListofLeaveType" runat="server" Text="List of Leave Type" /></h3>
        </div>
        <asp:Button ID="BtnDel" runat="server" Text="Add" OnClick="BtnDel_Click" />
        <asp:Button ID="BtnCancel" runat="server" Text="Delete" OnClick="BtnCancel_Click" OnClientClick="return confirm('Delete the checked leave types?');" />
        <asp:Button ID="Button1" runat="server" Text="Cancel" OnClick="Button1_Click" />
        <asp:GridView ID="Grid1" runat="server" AutoGenerateColumns="false" DataKeyNames="LeaveTypeId" OnSelectedIndexChanged="Grid1_SelectedIndexChanged1">
            <Columns>
                <asp:TemplateField>
                    <ItemTemplate><asp:CheckBox ID="cbRows" runat="server" /></ItemTemplate>
                </asp:TemplateField>
                <asp:HyperLinkField DataTextField="LTypeCode" HeaderText="Code" DataNavigateUrlFields="LeaveTypeId" DataNavigateUrlFormatString="LeaveType.aspx?RowId={0}" />
                <asp:BoundField DataField="LTypeName" HeaderText="Name" />
                <asp:BoundField DataField="AccrualType" HeaderText="Accrual Type" />
                <asp:BoundField DataField="WeekOff" HeaderText="Week Off" />
                <asp:BoundField DataField="Holiday" HeaderText="Holiday" />
                <asp:BoundField DataField="IsAccrual" HeaderText="Accrual" />
            </Columns>
        </asp:GridView>
    </div>
</asp:Content>
