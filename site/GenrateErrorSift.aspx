<%@ Page Title="Repair Shift Errors" Language="C#" MasterPageFile="~/Realtimesite.Master" AutoEventWireup="true" Inherits="GenrateErrorSift" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
    <h3>Employees with fewer than 28 attendance rows this month</h3>
    <asp:Button ID="Btnadd" runat="server" Text="Generate" OnClick="Btnadd_Click" />
    <asp:Button ID="Button1" runat="server" Text="Close" OnClick="Button1_Click" />
    <%-- pnlRows: Mono keeps view state for the search row Grid1_DataBound inserts; on a postback that state lands on
         the first cell of the first row, which a panel takes and a check box cannot. --%>
    <asp:GridView ID="Grid1" runat="server" AutoGenerateColumns="false" DataKeyNames="empid" OnDataBound="Grid1_DataBound">
        <Columns>
            <asp:TemplateField HeaderText="Select">
                <ItemTemplate><asp:Panel ID="pnlRows" runat="server"><asp:CheckBox ID="cbRows" runat="server" /></asp:Panel></ItemTemplate>
            </asp:TemplateField>
            <asp:BoundField DataField="Empcode" HeaderText="Employee Code" />
            <asp:BoundField DataField="EmpName" HeaderText="Employee Name" />
            <asp:BoundField DataField="count" HeaderText="Rows" />
            <asp:BoundField DataField="ShiftStartDate" HeaderText="Shift Start Date" />
        </Columns>
    </asp:GridView>
</asp:Content>
