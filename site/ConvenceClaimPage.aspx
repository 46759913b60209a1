<%@ Page Title="Conveyance claim" Language="C#" MasterPageFile="~/EmpSite.master" AutoEventWireup="true" Inherits="ConvenceClaimPage" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
    <p>Claim head <asp:TextBox ID="Txtconvenceheadname" runat="server" /></p>
    <p>Amount <asp:TextBox ID="txtamount" runat="server" /></p>
    <p>Bill <asp:FileUpload ID="empcvfile" runat="server" /></p>
    <asp:Button ID="Btnsave" runat="server" Text="Save" OnClick="Btnsave_Click" />
    <asp:GridView ID="Grid1" runat="server" />
</asp:Content>
