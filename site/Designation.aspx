<%@ Page Title="Designation" Language="C#" MasterPageFile="~/Realtimesite.Master" AutoEventWireup="true" Inherits="Designation" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
    <div id="designation" runat="server">
        <div id="cardheadergreen" runat="server">
            <h3><asp:Label ID="lblDesignationDetails" runat="server" Text="Designation Details" /></h3>
        </div>
        <p><asp:Label ID="lblDesignationName" runat="server" Text="Designation Name" /> <asp:TextBox ID="txtdesignation" runat="server" MaxLength="50" /></p>
        <p><asp:Label ID="lblDescription" runat="server" Text="Description" /> <asp:TextBox ID="txtdesgdesc" runat="server" /></p>
        <asp:Button ID="cmdsave" runat="server" Text="Save" OnClick="cmdsave_Click" />
        <asp:Button ID="cmdcancel" runat="server" Text="Cancel" OnClick="cmdcancel_Click" />
    </div>
</asp:Content>
