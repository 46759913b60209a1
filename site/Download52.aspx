<%@ Page Title="Download Attendance" Language="C#" MasterPageFile="~/Realtimesite.Master" AutoEventWireup="true" Inherits="Download52" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
    <div id="download52" runat="server">
        <h3><asp:Label ID="lblConnectDevice" runat="server" Text="Connect Device" /></h3>
        <p><asp:Label ID="Label1" runat="server" Text="Device" />
           <asp:DropDownList ID="Device_List" runat="server" AutoPostBack="true" OnSelectedIndexChanged="Device_List_SelectedIndexChanged" />
           <asp:Image ID="StatusImg" runat="server" ImageUrl="~/images/redon.png" AlternateText="status" /></p>
        <asp:Button ID="Button1" runat="server" Text="Connect" OnClick="Button1_Click1" />
        <asp:Button ID="Button2" runat="server" Text="Close" OnClick="Button2_Click" />
        <h4><asp:Label ID="lblDeviceInfo" runat="server" Text="Device Info" /></h4>
        <p><asp:Label ID="Label2" runat="server" Text="Model" /> <asp:Label ID="LDev_ID" runat="server" /></p>
        <p><asp:Label ID="Label3" runat="server" Text="Serial No" /> <asp:Label ID="LDev_Name" runat="server" /></p>
        <h4><asp:Label ID="lblDownloadAttendanceFrom" runat="server" Text="Download Attendance" /></h4>
        <p><asp:Label ID="lblFromDate" runat="server" Text="From (dd/MM/yyyy)" /> <asp:TextBox ID="txtdate" runat="server" />
           <asp:Label ID="lblToDate" runat="server" Text="To (dd/MM/yyyy)" /> <asp:TextBox ID="txttodate" runat="server" /></p>
        <asp:Button ID="Button3" runat="server" Text="Download All Logs" OnClick="Button3_Click" />
        <asp:Button ID="Button4" runat="server" Text="Download New Logs" Visible="false" OnClick="Button4_Click" />
        <asp:Button ID="BtnViewAttendnace" runat="server" Text="View Attendance" OnClick="BtnViewAttendnace_Click" />
        <asp:GridView ID="Grid1" runat="server" />
    </div>
</asp:Content>
