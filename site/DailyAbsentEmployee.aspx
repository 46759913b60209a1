<%@ Page Title="Daily Absent Employees" Language="C#" MasterPageFile="~/Realtimesite.Master" AutoEventWireup="true" Inherits="DailyAbsentEmployee" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
    <div id="dailyabsent123" runat="server">
        <h3>Today's Absent Employees</h3>
        <asp:Button ID="BtnImportFromExcel" runat="server" Text="Export CSV" OnClick="BtnImportFromExcel_Click" />
        <asp:Button ID="BtnDel" runat="server" Text="Delete" OnClick="BtnDel_Click" OnClientClick="return confirm('Delete the checked employees?');" />
        <asp:Button ID="Button1" runat="server" Text="Close" OnClick="Button1_Click" />
        <asp:GridView ID="Grid1" runat="server" AutoGenerateColumns="false" DataKeyNames="EmpId" OnSelectedIndexChanged="Grid1_SelectedIndexChanged" OnDataBound="Grid1_DataBound" OnRowDataBound="Grid1_RowDataBound">
            <Columns>
                <asp:TemplateField HeaderText="Select">
                    <ItemTemplate><asp:CheckBox ID="cbRows" runat="server" /></ItemTemplate>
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
