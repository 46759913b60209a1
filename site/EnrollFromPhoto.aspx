<%@ Page Title="Enroll from photo" Language="C#" MasterPageFile="~/Realtimesite.Master" AutoEventWireup="true" Inherits="EnrollFromPhoto" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
    <div id="usermanger12" runat="server">
        <h3>Enroll from photo</h3>
        <p>Device <asp:DropDownList ID="Device_List" runat="server" AutoPostBack="true" OnSelectedIndexChanged="Device_List_SelectedIndexChanged" />
            <asp:Button ID="Button1" runat="server" Text="Connect" OnClick="Button1_Click1" /></p>
        <p><asp:Label ID="LDev_ID" runat="server" /> <asp:Label ID="LDev_Name" runat="server" /> <asp:Label ID="deviceSRno" runat="server" />
            <asp:Image ID="StatusImg" runat="server" ImageUrl="~/images/redon.png" /> <asp:Label ID="UpdateTimeTxt" runat="server" /></p>
        <p>User id <asp:TextBox ID="txtuserid" runat="server" /></p>
        <p>User name <asp:TextBox ID="txtusername" runat="server" /></p>
        <p>Privilege <asp:DropDownList ID="UserPriv" runat="server">
            <asp:ListItem>USER</asp:ListItem>
            <asp:ListItem>MANAGER</asp:ListItem>
        </asp:DropDownList></p>
        <p>Password <asp:TextBox ID="Password" runat="server" /></p>
        <p>Card no. <asp:TextBox ID="CardNum" runat="server" /></p>
        <p><asp:CheckBox ID="Fp" runat="server" Text="Fingerprint" Enabled="false" /> <asp:CheckBox ID="Face" runat="server" Text="Face" Enabled="false" /></p>
        <p>Photo <asp:FileUpload ID="FileUpload1" runat="server" /></p>
        <p><asp:Button ID="Button2" runat="server" Text="Send to device" OnClick="Button2_Click" />
            <asp:Button ID="Button3" runat="server" Text="Enroll photo folder" OnClick="Button3_Click" /></p>
        <asp:UpdatePanel ID="UpdatePanel1" runat="server">
            <ContentTemplate>
                <asp:Timer ID="Timer" runat="server" Interval="2000" Enabled="false" OnTick="Timer_Watch" />
                <p>Transaction <asp:Label ID="mTransIdTxt" runat="server" /> <asp:Label ID="StatusTxt" runat="server" /></p>
            </ContentTemplate>
        </asp:UpdatePanel>
    </div>
</asp:Content>
