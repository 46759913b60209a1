<%@ Page Title="Leave Approval" Language="C#" MasterPageFile="~/Realtimesite.Master" AutoEventWireup="true" Inherits="LeaveApproval" %>
<%@ Register Assembly="Heidarpour.WebControlUI" Namespace="Heidarpour.WebControlUI" TagPrefix="rhp" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
    <div id="LeaveApproval12" runat="server">
        <h3><asp:Label ID="lblAddEditLeaveApplication" runat="server" Text="Leave Approval" /></h3>
        <h4><asp:Label ID="lblEmployeeDetails" runat="server" Text="Employee Details" /></h4>
        <p><asp:Label ID="Label22" runat="server" Text="Employee Code" /> <asp:TextBox ID="txtpaycode" runat="server" AutoPostBack="true" OnTextChanged="txtpaycode_TextChanged" /></p>
        <p><asp:Label ID="Label21" runat="server" Text="Name" /> <asp:TextBox ID="txtName" runat="server" /></p>
        <p><asp:Label ID="Label24" runat="server" Text="Card No" /> <asp:TextBox ID="txtcardno" runat="server" /></p>
        <p><asp:Label ID="Label12" runat="server" Text="Father's Name" /> <asp:TextBox ID="txtfarther" runat="server" /></p>
        <p><asp:Label ID="Label13" runat="server" Text="Email" /> <asp:TextBox ID="TxtEmail" runat="server" /></p>
        <p><asp:Label ID="Label5" runat="server" Text="Designation" /> <asp:TextBox ID="txtdesignation" runat="server" /></p>
        <p><asp:Label ID="Label7" runat="server" Text="Company" /> <asp:TextBox ID="txtcompnay" runat="server" /></p>
        <p><asp:Label ID="Label8" runat="server" Text="Department" /> <asp:TextBox ID="txtdepartment" runat="server" /></p>
        <h4><asp:Label ID="lblLeaveDetails" runat="server" Text="Leave Details" /></h4>
        <p><asp:Label ID="Label1" runat="server" Text="Leave" /> <asp:DropDownList ID="cboleavename" runat="server" /></p>
        <p><asp:Label ID="Label2" runat="server" Text="From Date (dd/MM/yyyy)" /> <asp:TextBox ID="txtfromdate" runat="server" />
           <asp:Panel ID="Panel6" runat="server" Visible="false"><rhp:DatePicker ID="txtfromdate1" runat="server" /></asp:Panel></p>
        <p><asp:Label ID="Label3" runat="server" Text="To Date (dd/MM/yyyy)" /> <asp:TextBox ID="txtdateto" runat="server" />
           <asp:Panel ID="Panel1" runat="server" Visible="false"><rhp:DatePicker ID="txtdateto1" runat="server" /></asp:Panel></p>
        <p><asp:Label ID="lblLeaveDuration" runat="server" Text="Leave Duration" />
           <asp:RadioButton ID="cboquarter" runat="server" GroupName="duration" AutoPostBack="true" OnCheckedChanged="cbothreefourth_CheckedChanged" /> <asp:Label ID="lblQuarter" runat="server" Text="Quarter" />
           <asp:RadioButton ID="cbohalfday" runat="server" GroupName="duration" AutoPostBack="true" OnCheckedChanged="cbothreefourth_CheckedChanged" /> <asp:Label ID="lblHalfDay" runat="server" Text="Half Day" />
           <asp:RadioButton ID="cbothreefourth" runat="server" GroupName="duration" Text="Hourly" AutoPostBack="true" OnCheckedChanged="cbothreefourth_CheckedChanged" />
           <asp:RadioButton ID="cbofullday" runat="server" GroupName="duration" Checked="true" AutoPostBack="true" OnCheckedChanged="cbothreefourth_CheckedChanged" /> <asp:Label ID="lblFullDay" runat="server" Text="Full Day" /></p>
        <p><asp:Label ID="Label6" runat="server" Text="From Time" Visible="false" /> <input type="text" id="TxtHours" runat="server" value="00:00" visible="false" />
           <asp:Label ID="Label9" runat="server" Text="To Time" Visible="false" /> <input type="text" id="TxttoHours" runat="server" value="00:00" visible="false" /></p>
        <p><asp:Label ID="Label4" runat="server" Text="Reason" /> <asp:TextBox ID="txtreason" runat="server" TextMode="MultiLine" /></p>
        <p><asp:Label ID="Label25" runat="server" Text="Remark" /> <asp:TextBox ID="Txtremark" runat="server" /></p>
        <p>Status <asp:DropDownList ID="cboStatus" runat="server">
               <asp:ListItem>Approved</asp:ListItem>
               <asp:ListItem>UnApproved</asp:ListItem>
           </asp:DropDownList></p>
        <asp:Button ID="cmdsave" runat="server" Text="Save" OnClick="cmdsave_Click" />
        <asp:Button ID="cmdcancel" runat="server" Text="Cancel" OnClick="cmdcancel_Click" />
    </div>
</asp:Content>
