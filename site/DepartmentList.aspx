<%@ Page Title="Department List" Language="C#" MasterPageFile="~/Realtimesite.Master" AutoEventWireup="true" Inherits="DepartmentList" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
    <div id="departmentlist" runat="server">
        <div id="cardheadergreen" runat="server">
            <h3><asp:Label ID="lblListofDepartments" runat="server" Text="List of Departments" /></h3>
        </div>
        <asp:Button ID="BtnAdd" runat="server" Text="Add" OnClick="BtnAdd_Click" />
        <asp:Button ID="BtnDel" runat="server" Text="Delete" OnClick="BtnDel_Click" OnClientClick="return confirm('Delete the checked departments?');" />
        <asp:Button ID="Button1" runat="server" Text="Close" OnClick="Button1_Click" />
        <asp:GridView ID="Grid1" runat="server" AutoGenerateColumns="false" DataKeyNames="DeptId" OnSelectedIndexChanged="Grid1_SelectedIndexChanged">
            <Columns>
                <asp:TemplateField HeaderText="Select">
                    <ItemTemplate><asp:CheckBox ID="cbRows" runat="server" /></ItemTemplate>
                </asp:TemplateField>
                <asp:HyperLinkField DataTextField="Dept_Name" HeaderText="Department Name" DataNavigateUrlFields="DeptId" DataNavigateUrlFormatString="Department.aspx?RowId={0}" />
                <asp:BoundField DataField="Dept_Description" HeaderText="Dept. Head E-mail ID" />
            </Columns>
        </asp:GridView>
    </div>
</asp:Content>
