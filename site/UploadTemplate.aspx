<%@ Page Title="Upload Employees" Language="C#" MasterPageFile="~/Realtimesite.Master" AutoEventWireup="true" Inherits="UploadTemplate" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
    <div id="uploadtemplate" runat="server">
        <h3>Upload Employees from CSV Template</h3>
        <p>Separator <asp:DropDownList ID="DropDownList1" runat="server">
               <asp:ListItem>,</asp:ListItem>
               <asp:ListItem>;</asp:ListItem>
               <asp:ListItem>Tab</asp:ListItem>
           </asp:DropDownList></p>
        <p><asp:FileUpload ID="FileUpload1" runat="server" />
           <asp:Button ID="UploadExl" runat="server" Text="Upload" OnClick="UploadExl_Click" /></p>
        <p><asp:Label ID="msg" runat="server" /></p>
        <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="true" />
        <asp:Button ID="cmdsave" runat="server" Text="Save" OnClick="cmdsave_Click" />
        <asp:Button ID="cmdcancel" runat="server" Text="Cancel" OnClick="cmdcancel_Click" />
    </div>
</asp:Content>
