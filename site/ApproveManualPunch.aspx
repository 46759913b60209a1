<%@ Page Title="Approval GPS Punch" Language="C#" MasterPageFile="~/Realtimesite.Master" AutoEventWireup="true" Inherits="ApproveManualPunch" %>
<%@ Register Assembly="Heidarpour.WebControlUI" Namespace="Heidarpour.WebControlUI" TagPrefix="rhp" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
    <div id="approvemanualpunch" runat="server">
        <h3><asp:Label ID="lblGPSPunchListWithLocation" runat="server" Text="GPS Punch List With Location" /></h3>
        <p><asp:Label ID="lblSelectMonth" runat="server" Text="Date (dd/MM/yyyy)" />
           <asp:TextBox ID="txtdate" runat="server" AutoPostBack="true" OnTextChanged="txtdate_TextChanged" />
           <asp:Panel ID="Panel6" runat="server" Visible="false"><rhp:DatePicker ID="txtdate1" runat="server" AutoPostBack="true" OnTextChanged="txtdate1_TextChanged" /></asp:Panel></p>
        <p><asp:CheckBox ID="CheckBox1" runat="server" Text="Select all" AutoPostBack="true" OnCheckedChanged="CheckBox1_CheckedChanged" />
           <asp:CheckBox ID="CheckBox2" runat="server" Text="With photo" AutoPostBack="true" OnCheckedChanged="CheckBox2_CheckedChanged" /></p>
        <p><asp:Button ID="Btnadd" runat="server" Text="Approve" OnClick="Btnadd_Click" />
           <asp:Button ID="BtnDel" runat="server" Text="Delete" OnClick="BtnDel_Click" OnClientClick="return confirm('Delete the checked punches?');" />
           <asp:Button ID="Button2" runat="server" Text="Shrink photos" OnClick="Button2_Click" />
           <asp:Button ID="Button1" runat="server" Text="Close" OnClick="Button1_Click" /></p>
        <%-- Grid1_DataBound (an empty filter row put into the grid's table) is not wired: under Mono the extra
             row shifts the rows' view state and every postback of the grid fails with InvalidCastException. --%>
        <asp:GridView ID="Grid1" runat="server" AutoGenerateColumns="false" DataKeyNames="id">
            <Columns>
                <asp:TemplateField HeaderText="Select">
                    <ItemTemplate><asp:CheckBox ID="cbRows" runat="server" /></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="cardno" HeaderText="Card No" />
                <asp:BoundField DataField="empname" HeaderText="Employee Name" />
                <asp:BoundField DataField="Empcode" HeaderText="Employee Code" />
                <asp:BoundField DataField="PunchDate" HeaderText="Punch Date" />
                <asp:BoundField DataField="Time1" HeaderText="Time" />
                <asp:BoundField DataField="location" HeaderText="Location" />
                <asp:BoundField DataField="Remark1" HeaderText="Remark" />
            </Columns>
        </asp:GridView>
    </div>
</asp:Content>
