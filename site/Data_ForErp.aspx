<%@ Page Title="Data for ERP" Language="C#" MasterPageFile="~/Realtimesite.Master" AutoEventWireup="true" Inherits="Data_ForErp" %>
<%@ Register Assembly="Heidarpour.WebControlUI" Namespace="Heidarpour.WebControlUI" TagPrefix="rhp" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
    <div id="uploadfromusb" runat="server">
        <h3><asp:Label ID="lblUploadFromUSB" runat="server" Text="Send Punches to ERP" /></h3>
        <p><asp:Label ID="msg" runat="server" /> <asp:Label ID="lblfolderpath" runat="server" /></p>
        <p><asp:Label ID="lblSelectModel" runat="server" Text="ERP" />
           <asp:DropDownList ID="cb_CompanyName" runat="server">
               <asp:ListItem>ORACLE</asp:ListItem>
               <asp:ListItem>KEKA_ERP</asp:ListItem>
               <asp:ListItem>greytHR</asp:ListItem>
               <asp:ListItem>Spine_HRMS</asp:ListItem>
               <asp:ListItem>Ascent_HRMS</asp:ListItem>
           </asp:DropDownList></p>
        <p><asp:Label ID="lblFromDate" runat="server" Text="From Date (dd/MM/yyyy)" /> <asp:TextBox ID="txtfromData" runat="server" />
           <asp:Panel ID="Panel53" runat="server" Visible="false"><rhp:DatePicker ID="txtfromData1" runat="server" /></asp:Panel></p>
        <p><asp:Label ID="lblToDate" runat="server" Text="To Date (dd/MM/yyyy)" /> <asp:TextBox ID="txttoDate" runat="server" />
           <asp:Panel ID="Panel1" runat="server" Visible="false"><rhp:DatePicker ID="txttoDate1" runat="server" /></asp:Panel></p>
        <asp:Button ID="cmdsave" runat="server" Text="Send" OnClick="cmdsave_Click" />
        <asp:Button ID="Button1" runat="server" Text="Send (without Oracle)" OnClick="Button1_Click1" />
        <asp:Button ID="cmdcancel" runat="server" Text="Close" OnClick="cmdcancel_Click" />
        <asp:GridView ID="Grid1" runat="server" AutoGenerateColumns="false" OnSelectedIndexChanged="Gridview1_SelectedIndexChanged">
            <Columns>
                <asp:BoundField DataField="Srno" HeaderText="Sr No" />
                <asp:BoundField DataField="Cardno" HeaderText="Card No" />
                <asp:BoundField DataField="PunchDateTime" HeaderText="Punch Time" />
            </Columns>
        </asp:GridView>
    </div>
</asp:Content>
