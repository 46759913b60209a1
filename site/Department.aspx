<%@ Page Title="Department" Language="C#" MasterPageFile="~/Realtimesite.Master" AutoEventWireup="true" Inherits="Department" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
    <div id="department" runat="server">
        <div id="cardheadergreen" runat="server">
            <h3><asp:Label ID="lblDepartmentDetails" runat="server" Text="Department Details" /></h3>
        </div>
        <p><asp:Label ID="lblDepartmentName" runat="server" Text="Department Name" /> <asp:TextBox ID="txtdept" runat="server" MaxLength="50" /></p>
        <p><asp:Label ID="lblDepartmentHeadEmailAddress" runat="server" Text="Department Head Email Address" /> <asp:TextBox ID="txtdeptdesc" runat="server" /></p>
        <asp:Button ID="cmdsave" runat="server" Text="Save" OnClick="cmdsave_Click" />
        <asp:Button ID="cmdcancel" runat="server" Text="Cancel" OnClick="cmdcancel_Click" />
    </div>
</asp:Content>
