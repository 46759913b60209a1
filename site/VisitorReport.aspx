<%@ Page Title="Visitor Report" Language="C#" MasterPageFile="~/Visitor.master" AutoEventWireup="true" Inherits="VisitorReport" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
    <h3>Visitor Report</h3>
    <p>From (dd/MM/yyyy) <asp:TextBox ID="txtfromdate" runat="server" />
       To (dd/MM/yyyy) <asp:TextBox ID="txttodate" runat="server" /></p>
    <p>Branch <asp:ListBox ID="cbobranch" runat="server" SelectionMode="Multiple" AutoPostBack="true" OnSelectedIndexChanged="cbobranch_SelectedIndexChanged" />
       Department <asp:ListBox ID="cbodepartment" runat="server" SelectionMode="Multiple" AutoPostBack="true" OnSelectedIndexChanged="cbodepartment_SelectedIndexChanged" />
       Designation <asp:ListBox ID="cbodesignation" runat="server" SelectionMode="Multiple" AutoPostBack="true" OnSelectedIndexChanged="cbodesignation_SelectedIndexChanged" />
       Host <asp:ListBox ID="cboemployee" runat="server" SelectionMode="Multiple" OnSelectedIndexChanged="cboemployee_SelectedIndexChanged" /></p>
    <p>Contact number <asp:TextBox ID="txtContactNumber" runat="server" />
       Company <asp:TextBox ID="txtcompanyname" runat="server" /></p>
    <asp:Button ID="btnSubmit" runat="server" Text="Submit" OnClick="Submit" />
    <asp:Button ID="btnExport" runat="server" Text="Export to CSV" OnClick="csvexport" />
    <asp:Button ID="Button1" runat="server" Text="Close" OnClick="Button1_Click1" />
    <asp:GridView ID="Grid1" runat="server" AutoGenerateColumns="false">
        <Columns>
            <asp:ImageField DataImageUrlField="id" HeaderText="Photo" ControlStyle-Width="60" />
            <asp:BoundField DataField="visitorname" HeaderText="Visitor" />
            <asp:BoundField DataField="ContactNumber" HeaderText="Contact Number" />
            <asp:BoundField DataField="VisitorCompany" HeaderText="Company" />
            <asp:BoundField DataField="visitper" HeaderText="Purpose" />
            <asp:BoundField DataField="Dept_Names" HeaderText="Department" />
            <asp:BoundField DataField="ToMeet" HeaderText="To Meet" />
            <asp:BoundField DataField="InTime" HeaderText="In Time" />
            <asp:BoundField DataField="Outtime" HeaderText="Out Time" />
        </Columns>
    </asp:GridView>
</asp:Content>
