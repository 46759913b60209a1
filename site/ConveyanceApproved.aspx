<%@ Page Title="Conveyance Approval" Language="C#" MasterPageFile="~/Realtimesite.Master" AutoEventWireup="true" Inherits="ConveyanceApproved" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
    <div id="paysetuplist12" runat="server">
        <h3>Conveyance Approval</h3>
        <p>Employees <asp:ListBox ID="lstBoxTest" runat="server" SelectionMode="Multiple" Rows="6" /></p>
        <p>From date (dd/MM/yyyy) <asp:TextBox ID="txtfromdate" runat="server" /> To date (dd/MM/yyyy) <asp:TextBox ID="txttodate" runat="server" />
           <asp:Button ID="Button2" runat="server" Text="Show" OnClick="Button2_Click" /></p>
        <asp:GridView ID="Grid1" runat="server" AutoGenerateColumns="false" DataKeyNames="id">
            <Columns>
                <asp:TemplateField>
                    <ItemTemplate><asp:CheckBox ID="cbRows" runat="server" /></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="empname" HeaderText="Employee" />
                <asp:BoundField DataField="EmpCode" HeaderText="Code" />
                <asp:BoundField DataField="Dept_Names" HeaderText="Department" />
                <asp:BoundField DataField="Desig_Names" HeaderText="Designation" />
                <asp:BoundField DataField="dd" HeaderText="Date" />
                <asp:BoundField DataField="Remakr1" HeaderText="Remark" />
                <asp:BoundField DataField="Amount" HeaderText="Amount" />
                <asp:BoundField DataField="Convence_Approved_Status" HeaderText="Status" />
                <asp:BoundField DataField="Approved_Date" HeaderText="Approved On" />
            </Columns>
        </asp:GridView>
        <p>Approved total <asp:TextBox ID="TextBox4" runat="server" ReadOnly="true" /></p>
        <asp:Button ID="BtnAdd" runat="server" Text="Approve" OnClick="BtnAdd_Click" />
        <asp:Button ID="BtnDel" runat="server" Text="Delete" OnClick="BtnDel_Click" OnClientClick="return confirm('Delete the checked claims?');" />
        <asp:Button ID="Button1" runat="server" Text="Close" OnClick="Button1_Click" />
    </div>
</asp:Content>
