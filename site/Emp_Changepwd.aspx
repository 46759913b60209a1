<%@ Page Title="Change Password" Language="C#" MasterPageFile="~/EmpSite.master" AutoEventWireup="true" Inherits="Emp_Changepwd" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
    <h3><asp:Label ID="lblChangePassword" runat="server" Text="Change Password" /></h3>
    <p><asp:Label ID="lblOldPassword" runat="server" Text="Old Password" /> <asp:TextBox ID="txtOld" runat="server" TextMode="Password" /></p>
    <p><asp:Label ID="lblNewPassword" runat="server" Text="New Password" /> <asp:TextBox ID="txtNew" runat="server" TextMode="Password" /></p>
    <asp:Button ID="cmdsave" runat="server" Text="Save" OnClick="cmdsave_Click" />
    <asp:Button ID="cmdcancel" runat="server" Text="Cancel" OnClick="cmdcancel_Click" />
</asp:Content>
