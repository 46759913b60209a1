<%@ Page Title="Upload From USB" Language="C#" MasterPageFile="~/Realtimesite.Master" AutoEventWireup="true" Inherits="UploadFromUsb" %>
<%@ Register Assembly="Heidarpour.WebControlUI" Namespace="Heidarpour.WebControlUI" TagPrefix="rhp" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
    <div id="uploadfromusb" runat="server">
        <h3><asp:Label ID="lblUploadFromUSB" runat="server" Text="Upload From USB" /></h3>
        <p><asp:Label ID="lblSelectModel" runat="server" Text="Select Model" />
           <asp:DropDownList ID="DropDownList1" runat="server" OnSelectedIndexChanged="DropDownList1_SelectedIndexChanged1" /></p>
        <p><asp:Label ID="lblSelectFile" runat="server" Text="Select File" /> <asp:FileUpload ID="FileUpload1" runat="server" /></p>
        <p><asp:Label ID="lblMachineNo" runat="server" Text="Machine No" /> <asp:TextBox ID="txtmachineno" runat="server" /></p>
        <p><asp:Label ID="lblFromDate" runat="server" Text="From Date" /> (dd/MM/yyyy) <asp:TextBox ID="txtfromData" runat="server" />
           <rhp:DatePicker ID="txtfromData1" runat="server" ToolTip="Persian yyyy/MM/dd" /></p>
        <p><asp:Label ID="lblToDate" runat="server" Text="To Date" /> (dd/MM/yyyy) <asp:TextBox ID="txttoDate" runat="server" />
           <rhp:DatePicker ID="txttoDate1" runat="server" ToolTip="Persian yyyy/MM/dd" /></p>
        <asp:Button ID="Button1" runat="server" Text="Upload" OnClick="Button1_Click1" />
        <asp:Button ID="cmdcancel0" runat="server" Text="Clear" OnClick="cmdcancel0_Click1" />
        <asp:Button ID="cmdcancel" runat="server" Text="Cancel" OnClick="cmdcancel_Click1" />
        <p><asp:Label ID="msg" runat="server" /></p>
        <asp:Label ID="lblfolderpath" runat="server" Visible="false" />
        <p><asp:ListBox ID="ListBox1" runat="server" Rows="15" Width="600" /></p>
    </div>
</asp:Content>
