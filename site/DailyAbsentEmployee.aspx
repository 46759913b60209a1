<%@ Page Title="Daily Absent Employees" Language="C#" MasterPageFile="~/Realtimesite.Master" AutoEventWireup="true" Inherits="DailyAbsentEmployee" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
    <div id="dailyabsent123" runat="server">
        <h3>Today's Absent Employees</h3>
        <asp:Button ID="BtnImportFromExcel" runat="server" Text="Export CSV" OnClick="BtnImportFromExcel_Click" />
        <asp:Button ID="BtnDel" runat="server" Text="Delete" OnClick="BtnDel_Click" OnClientClick="return confirm('Delete the checked employees?');" />
        <asp:Button ID="Button1" runat="server" Text="Close" OnClick="Button1_Click" />
        <%-- pnlRows: Mono keeps view state for the search row Grid1_DataBound inserts; on a postback that state lands on
             the first cell of the first row, which a panel takes and a check box cannot. --%>
        <asp:GridView ID="Grid1" runat="server" AutoGenerateColumns="false" DataKeyNames="EmpId" OnSelectedIndexChanged="Grid1_SelectedIndexChanged" OnDataBound="Grid1_DataBound" OnRowDataBound="Grid1_RowDataBound">
            <Columns>
                <asp:TemplateField HeaderText="Select">
                    <ItemTemplate><asp:Panel ID="pnlRows" runat="server"><asp:CheckBox ID="cbRows" runat="server" /></asp:Panel></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="EmpCode" HeaderText="Employee Code" />
                <asp:BoundField DataField="EmployeeName" HeaderText="Employee Name" />
                <asp:BoundField DataField="Branch" HeaderText="Branch" />
                <asp:BoundField DataField="Dept_Name" HeaderText="Department" />
                <asp:BoundField DataField="Desig_Name" HeaderText="Designation" />
                <asp:TemplateField HeaderText="Photo">
                    <ItemTemplate><asp:Image ID="Image1" runat="server" Width="40" Height="40" /></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="InTime" HeaderText="In Time" />
                <asp:BoundField DataField="OutTime" HeaderText="Out Time" />
                <asp:BoundField DataField="Status" HeaderText="Status" />
            </Columns>
        </asp:GridView>
    </div>
</asp:Content>
