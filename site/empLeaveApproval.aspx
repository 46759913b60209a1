<%@ Page Title="Leave Approval" Language="C#" MasterPageFile="~/EmpSite.master" AutoEventWireup="true" Inherits="empLeaveApproval" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
    <h3>Leave Approval</h3>
    <p>Employee Code <asp:TextBox ID="txtpaycode" runat="server" AutoPostBack="true" OnTextChanged="txtpaycode_TextChanged" /></p>
    <p>Name <asp:TextBox ID="txtName" runat="server" /></p>
    <p>Card No <asp:TextBox ID="txtcardno" runat="server" /></p>
    <p>Father's Name <asp:TextBox ID="txtfarther" runat="server" /></p>
    <p>Email <asp:TextBox ID="TxtEmail" runat="server" /></p>
    <p>Designation <asp:TextBox ID="txtdesignation" runat="server" /></p>
    <p>Company <asp:TextBox ID="txtcompnay" runat="server" /></p>
    <p>Department <asp:TextBox ID="txtdepartment" runat="server" /></p>
    <p>Leave <asp:DropDownList ID="cboleavename" runat="server" /></p>
    <p>From Date (dd/MM/yyyy) <asp:TextBox ID="txtfromdate" runat="server" /></p>
    <p>To Date (dd/MM/yyyy) <asp:TextBox ID="txtdateto" runat="server" /></p>
    <p>Leave Duration
       <asp:RadioButton ID="cboquarter" runat="server" GroupName="duration" Text="Quarter" />
       <asp:RadioButton ID="cbohalfday" runat="server" GroupName="duration" Text="Half Day" />
       <asp:RadioButton ID="cbothreefourth" runat="server" GroupName="duration" Text="Three Fourth" />
       <asp:RadioButton ID="cbofullday" runat="server" GroupName="duration" Text="Full Day" /></p>
    <p>Reason <asp:TextBox ID="txtreason" runat="server" TextMode="MultiLine" /></p>
    <p>Remark <asp:TextBox ID="Txtremark" runat="server" /></p>
    <p>Status <asp:DropDownList ID="cboStatus" runat="server">
           <asp:ListItem>Approved</asp:ListItem>
           <asp:ListItem>UnApproved</asp:ListItem>
       </asp:DropDownList></p>
    <asp:Button ID="cmdsave" runat="server" Text="Save" OnClick="cmdsave_Click" />
    <asp:Button ID="cmdcancel" runat="server" Text="Cancel" OnClick="cmdcancel_Click" />
</asp:Content>
