<%@ Page Title="Employee List For Leave" Language="C#" MasterPageFile="~/Realtimesite.Master" AutoEventWireup="true" Inherits="LeaveEmployeeList" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
    <div id="Leaveemployeelist" runat="server">
        <h3><asp:Label ID="lblListofEmployeeforLeave" runat="server" Text="List of Employee for Leave" /></h3>
        <asp:Button ID="BtnAdd" runat="server" Text="Add" OnClick="BtnAdd_Click" />
        <asp:Button ID="BtnDel" runat="server" Text="Delete" OnClick="BtnDel_Click" OnClientClick="return confirm('Delete the checked employees?');" />
        <asp:Button ID="BtnImportFromExcel" runat="server" Text="Import" OnClick="BtnImportFromExcel_Click" />
        <asp:Button ID="Button1" runat="server" Text="Close" OnClick="Button1_Click" />
        <asp:GridView ID="Grid1" runat="server" AutoGenerateColumns="false" DataKeyNames="EmpId"
            OnSelectedIndexChanged="Grid1_SelectedIndexChanged" OnDataBound="Grid1_DataBound">
            <Columns>
                <asp:TemplateField>
                    <ItemTemplate><asp:CheckBox ID="cbRows" runat="server" /></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="EmpCode" HeaderText="Code" />
                <asp:BoundField DataField="EmpName" HeaderText="Name" />
                <asp:BoundField DataField="Cardno" HeaderText="Card No" />
                <asp:BoundField DataField="Dept_Name" HeaderText="Department" />
                <asp:BoundField DataField="Desig_Name" HeaderText="Designation" />
                <asp:BoundField DataField="DateofJoin" HeaderText="Date of Join" />
                <asp:BoundField DataField="Branch" HeaderText="Branch" />
            </Columns>
        </asp:GridView>
    </div>
</asp:Content>
