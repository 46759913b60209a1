<%@ Page Title="Download Attendance" Language="C#" MasterPageFile="~/Realtimesite.Master" AutoEventWireup="true" Inherits="Download_M" %>
<%@ Register Assembly="AjaxControlToolkit" Namespace="AjaxControlToolkit" TagPrefix="ajaxToolkit" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
    <div id="download52" runat="server">
        <h3><asp:Label ID="lblDownloadAttendanceFrom" runat="server" Text="Download Attendance From Device" /></h3>
        <p><asp:Label ID="Label1" runat="server" Text="Device" /></p>
        <asp:ListBox ID="Device_List" runat="server" SelectionMode="Multiple" Rows="6" OnSelectedIndexChanged="Device_List_SelectedIndexChanged" />
        <p><asp:Label ID="lblFromDate" runat="server" Text="From date" /> <asp:TextBox ID="txtdate" runat="server" />
           <ajaxToolkit:CalendarExtender ID="cal1" runat="server" TargetControlID="txtdate" Format="dd/MM/yyyy" />
           <asp:Label ID="lblToDate" runat="server" Text="To date" /> <asp:TextBox ID="txttodate" runat="server" />
           <ajaxToolkit:CalendarExtender ID="CalendarExtender1" runat="server" TargetControlID="txttodate" Format="dd/MM/yyyy" /></p>
        <h4><asp:Label ID="lblDeviceInfo" runat="server" Text="Device Info" /></h4>
        <p><asp:Label ID="Label2" runat="server" Text="ID" /> <asp:Label ID="LDev_ID" runat="server" />
           <asp:Label ID="Label3" runat="server" Text="Name" /> <asp:Label ID="LDev_Name" runat="server" />
           <asp:Label ID="Label11" runat="server" Text="Status" /> <asp:Image ID="StatusImg" runat="server" ImageUrl="~/images/redon.png" /></p>
        <p><asp:Label ID="lblConnectDevice" runat="server" Text="Connect Device" />
           <asp:Button ID="Button1" runat="server" Text="Connect" OnClick="Button1_Click1" />
           <asp:Button ID="Button3" runat="server" Text="Download" OnClick="Button3_Click" />
           <asp:Button ID="Button4" runat="server" Text="Stop" OnClick="Button4_Click" Visible="false" />
           <asp:Button ID="Button2" runat="server" Text="Close" OnClick="Button2_Click" /></p>
        <p><asp:Label ID="UpdateTimeTxt" runat="server" /> <asp:Label ID="StatusTxt" runat="server" /> <asp:Label ID="mTransIdTxt" runat="server" /></p>
        <asp:GridView ID="Grid1" runat="server" />
    </div>
</asp:Content>
