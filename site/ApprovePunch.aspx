<%@ Page Title="Approve Punch" Language="C#" MasterPageFile="~/Realtimesite.Master" AutoEventWireup="true" Inherits="ApprovePunch" %>
<%@ Register Assembly="Heidarpour.WebControlUI" Namespace="Heidarpour.WebControlUI" TagPrefix="rhp" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
    <div id="approvepunch" runat="server">
        <h3><asp:Label ID="lblApprovedEmployeeManualPunch" runat="server" Text="Approve Employee Manual Punch" /></h3>
        <p><asp:Label ID="lblSelectMonth" runat="server" Text="Date (MM/dd/yyyy)" />
           <asp:TextBox ID="txtdate" runat="server" AutoPostBack="true" OnTextChanged="txtdate_TextChanged" />
           <asp:Panel ID="Panel6" runat="server" Visible="false">
               <rhp:DatePicker ID="txtdate1" runat="server" AutoPostBack="true" OnTextChanged="txtdate1_TextChanged" />
           </asp:Panel></p>
        <asp:Button ID="Btnadd" runat="server" Text="Approve" OnClick="Btnadd_Click" />
        <asp:Button ID="BtnDel" runat="server" Text="Delete" OnClick="BtnDel_Click" OnClientClick="return confirm('Delete the checked punches?');" />
        <asp:Button ID="Button1" runat="server" Text="Close" OnClick="Button1_Click" />
        <asp:GridView ID="Grid1" runat="server" AutoGenerateColumns="false" DataKeyNames="id" OnDataBound="Grid1_DataBound">
            <Columns>
                <asp:TemplateField>
                    <ItemTemplate><asp:CheckBox ID="cbRows" runat="server" /></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="Empcode" HeaderText="Code" />
                <asp:BoundField DataField="empname" HeaderText="Name" />
                <asp:BoundField DataField="cardno" HeaderText="Card No" />
                <asp:BoundField DataField="PunchDate" HeaderText="Date" />
                <asp:BoundField DataField="Time1" HeaderText="Time" />
                <asp:BoundField DataField="location" HeaderText="Location" />
            </Columns>
        </asp:GridView>
    </div>
</asp:Content>
