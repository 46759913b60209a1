<%@ Page Title="Desk Attendance Report" Language="C#" MasterPageFile="~/Realtimesite.Master" AutoEventWireup="true" Inherits="DeskAttendanceReport" %>
<%@ Register Assembly="Heidarpour.WebControlUI" Namespace="Heidarpour.WebControlUI" TagPrefix="rhp" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
    <div id="approvemanualpunch" runat="server">
        <h3>Desk Attendance Report</h3>
        <p>Date (MM/dd/yyyy)
           <asp:TextBox ID="txtdate" runat="server" AutoPostBack="true" OnTextChanged="txtdate_TextChanged" />
           <asp:Panel ID="Panel6" runat="server" Visible="false">
               <rhp:DatePicker ID="txtdate1" runat="server" AutoPostBack="true" OnTextChanged="txtdate1_TextChanged" />
           </asp:Panel></p>
        <asp:Button ID="Btnadd" runat="server" Text="Export to Excel" OnClick="Btnadd_Click" />
        <asp:Button ID="Button1" runat="server" Text="Close" OnClick="Button1_Click" />
        <asp:GridView ID="Grid1" runat="server" AutoGenerateColumns="false" DataKeyNames="id"
            OnDataBound="Grid1_DataBound" OnRowDataBound="Grid1_RowDataBound"
            OnSelectedIndexChanging="Grid1_SelectedIndexChanging" OnSelectedIndexChanged="Grid1_SelectedIndexChanged">
            <Columns>
                <asp:TemplateField HeaderText="Sr No">
                    <ItemTemplate><asp:Label ID="lblSrNo" runat="server" Text='<%# Container.DataItemIndex + 1 %>' /></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="EmpCode" HeaderText="Code" />
                <asp:BoundField DataField="EmpName" HeaderText="Name" />
                <asp:BoundField DataField="Dept_Names" HeaderText="Department" />
                <asp:BoundField DataField="Desig_Names" HeaderText="Designation" />
                <asp:BoundField DataField="Desk_Check_In" HeaderText="Desk Check In" />
                <asp:BoundField DataField="Desk_Check_Out" HeaderText="Desk Check Out" />
                <asp:TemplateField HeaderText="Photos">
                    <ItemTemplate><asp:Image ID="Image1" runat="server" Width="60" /><asp:Image ID="Image2" runat="server" Width="60" /></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="Device_In_Punch" HeaderText="Device In" />
                <asp:BoundField DataField="Device_Out_Punch" HeaderText="Device Out" />
            </Columns>
        </asp:GridView>
    </div>
</asp:Content>
