<%@ Page Title="Branch" Language="C#" MasterPageFile="~/Realtimesite.Master" AutoEventWireup="true" Inherits="Branch" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
    <div id="branch" runat="server">
        <div id="cardheadergreen" runat="server">
            <h3><asp:Label ID="lblBranchDetails" runat="server" Text="Branch Details" /></h3>
        </div>
        <p><asp:Label ID="lblCompanyName" runat="server" Text="Company Name" /> <asp:DropDownList ID="cbocompany" runat="server" /></p>
        <p><asp:Label ID="lblBranchName" runat="server" Text="Branch Name" /> <asp:TextBox ID="txtBranch" runat="server" /></p>
        <p><asp:Label ID="lblAddress" runat="server" Text="Address" /> <asp:TextBox ID="txtAddress" runat="server" /></p>
        <p><asp:Label ID="lblPhoneNo" runat="server" Text="Phone No" /> <asp:TextBox ID="txtphoneno" runat="server" /></p>
        <p><asp:Label ID="lblEmail" runat="server" Text="Email" /> <asp:TextBox ID="txtemail" runat="server" /></p>
        <asp:Button ID="cmdsave" runat="server" Text="Save" OnClick="cmdsave_Click" />
        <asp:Button ID="cmdcancel" runat="server" Text="Cancel" OnClick="cmdcancel_Click" />
    </div>
</asp:Content>
