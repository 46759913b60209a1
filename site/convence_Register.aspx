<%@ Page Title="Conveyance register" Language="C#" MasterPageFile="~/EmpSite.master" AutoEventWireup="true" Inherits="convence_Register" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
    <h3>Conveyance claim</h3>
    <p>Date (dd/MM/yyyy) <input type="text" id="txtdate" runat="server" /></p>
    <p>Claim head <asp:TextBox ID="Txtconvenceheadname" runat="server" /></p>
    <p>Amount <asp:TextBox ID="txtamount" runat="server" Text="0" /></p>
    <p>Bill <asp:FileUpload ID="empcvfile" runat="server" /></p>
    <asp:Button ID="Btnsave" runat="server" Text="Save" OnClick="Btnsave_Click" />
    <asp:GridView ID="Grid1" runat="server" AutoGenerateColumns="false">
        <Columns>
            <asp:BoundField DataField="dd" HeaderText="Date" />
            <asp:BoundField DataField="Remakr1" HeaderText="Claim Head" />
            <asp:BoundField DataField="Amount" HeaderText="Amount" />
            <asp:BoundField DataField="Convence_Approved_Status" HeaderText="Status" />
            <asp:BoundField DataField="Approved_Date" HeaderText="Approved Date" />
        </Columns>
    </asp:GridView>
</asp:Content>
