<%@ Page Title="Leave Entry" Language="C#" MasterPageFile="~/Realtimesite.Master" AutoEventWireup="true" Inherits="LeaveEntry" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
    <div id="paysetuplist12" runat="server">
        <h3>Opening Leave Balance</h3>
        <p>Year <asp:TextBox ID="txtyear" runat="server" /></p>
        <p>Employees</p>
        <asp:ListBox ID="lstBoxTest" runat="server" SelectionMode="Multiple" Rows="8" />
        <p><asp:Button ID="Button2" runat="server" Text="Show" OnClick="Button2_Click" /></p>
        <table>
            <tr><td><asp:Label ID="Label1" runat="server" Visible="false" /></td><td><asp:TextBox ID="txt1" runat="server" Text="0" Visible="false" /></td></tr>
            <tr><td><asp:Label ID="Label3" runat="server" Visible="false" /></td><td><asp:TextBox ID="txt2" runat="server" Text="0" Visible="false" /></td></tr>
            <tr><td><asp:Label ID="Label4" runat="server" Visible="false" /></td><td><asp:TextBox ID="txt3" runat="server" Text="0" Visible="false" /></td></tr>
            <tr><td><asp:Label ID="Label5" runat="server" Visible="false" /></td><td><asp:TextBox ID="txt4" runat="server" Text="0" Visible="false" /></td></tr>
            <tr><td><asp:Label ID="Label6" runat="server" Visible="false" /></td><td><asp:TextBox ID="txt5" runat="server" Text="0" Visible="false" /></td></tr>
            <tr><td><asp:Label ID="Label8" runat="server" Visible="false" /></td><td><asp:TextBox ID="txt6" runat="server" Text="0" Visible="false" /></td></tr>
            <tr><td><asp:Label ID="lbltxt7" runat="server" Visible="false" /></td><td><asp:TextBox ID="txt7" runat="server" Text="0" Visible="false" /></td></tr>
            <tr><td><asp:Label ID="lbltxt8" runat="server" Visible="false" /></td><td><asp:TextBox ID="txt8" runat="server" Text="0" Visible="false" /></td></tr>
            <tr><td><asp:Label ID="lbltxt9" runat="server" Visible="false" /></td><td><asp:TextBox ID="txt9" runat="server" Text="0" Visible="false" /></td></tr>
            <tr><td><asp:Label ID="lbltxt10" runat="server" Visible="false" /></td><td><asp:TextBox ID="txt10" runat="server" Text="0" Visible="false" /></td></tr>
        </table>
        <asp:Button ID="BtnAdd" runat="server" Text="Save" OnClick="BtnAdd_Click" />
        <asp:Button ID="Btn_Remove" runat="server" Text="Reset balances" OnClick="Btn_Remove_Click" />
        <p>Leave <asp:DropDownList ID="cboleavename" runat="server" />
           <asp:Button ID="Button1" runat="server" Text="Clear this leave" OnClick="Button1_Click1" /></p>
        <asp:Button ID="Btn_OLd_leaveEntry" runat="server" Text="Old leave entry" OnClick="Btn_OLd_leaveEntry_Click" />
        <asp:Button ID="BtnForward" runat="server" Text="Monthly leave forward" OnClick="Button2_Click1" />
        <asp:Button ID="BtnClose" runat="server" Text="Close" OnClick="Button1_Click" />
        <asp:GridView ID="Grid1" runat="server" AutoGenerateColumns="false" DataKeyNames="Empid">
            <Columns>
                <asp:BoundField DataField="EmpCode" HeaderText="Code" />
                <asp:BoundField DataField="empname" HeaderText="Name" />
                <asp:BoundField DataField="Dept_Names" HeaderText="Department" />
                <asp:BoundField DataField="Desig_Names" HeaderText="Designation" />
                <asp:BoundField DataField="Branch_Name" HeaderText="Branch" />
            </Columns>
        </asp:GridView>
    </div>
</asp:Content>
