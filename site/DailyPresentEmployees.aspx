<%@ Page Title="Daily Present Employees" Language="C#" MasterPageFile="~/Realtimesite.Master" AutoEventWireup="true" Inherits="DailyPresentEmployee" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
    <div id="dailypresent123" runat="server">
        <asp:Panel ID="Panel1" runat="server">
            <h3><asp:Label ID="lblDayofPresent" runat="server" Text="Today's Present Employees" /></h3>
            <asp:Label ID="lblmsg" runat="server" />
        </asp:Panel>
        <asp:Button ID="BtnImportFromExcel" runat="server" Text="Export CSV" OnClick="BtnImportFromExcel_Click" />
        <asp:Button ID="BtnDel" runat="server" Text="Delete" OnClick="BtnDel_Click" OnClientClick="return confirm('Delete the checked employees?');" />
        <asp:Button ID="Button1" runat="server" Text="Close" OnClick="Button1_Click" />
        <%-- pnlRows: Mono keeps view state for the search row Grid1_DataBound inserts; on a postback that state lands on
             the first cell of the first row, which a panel takes and a check box cannot. --%>
        <asp:GridView ID="Grid1" runat="server" AutoGenerateColumns="false" DataKeyNames="empid" OnSelectedIndexChanged="Grid1_SelectedIndexChanged" OnDataBound="Grid1_DataBound" OnRowDataBound="Grid1_RowDataBound">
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
