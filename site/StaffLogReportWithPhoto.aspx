<%@ Page Title="Staff Log Report With Photo" Language="C#" MasterPageFile="~/Realtimesite.Master" AutoEventWireup="true" Inherits="StaffLogReportWithPhoto" %>
<%@ Register Assembly="Heidarpour.WebControlUI" Namespace="Heidarpour.WebControlUI" TagPrefix="rhp" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
    <div id="approvemanualpunch" runat="server">
        <h3>Staff Log Report With Photo</h3>
        <p>Date (MM/dd/yyyy)
           <asp:TextBox ID="txtdate" runat="server" AutoPostBack="true" OnTextChanged="txtdate_TextChanged" />
           <asp:Panel ID="Panel6" runat="server" Visible="false">
               <rhp:DatePicker ID="txtdate1" runat="server" AutoPostBack="true" OnTextChanged="txtdate1_TextChanged" />
           </asp:Panel></p>
        <asp:Button ID="Btnadd" runat="server" Text="Export to Excel" OnClick="Btnadd_Click" />
        <asp:Button ID="Button1" runat="server" Text="Close" OnClick="Button1_Click" />
        <asp:GridView ID="Grid1" runat="server" AutoGenerateColumns="false" OnDataBound="Grid1_DataBound" OnRowDataBound="Grid1_RowDataBound">
            <Columns>
                <asp:TemplateField HeaderText="Sr No">
                    <ItemTemplate><asp:Label ID="lblSrNo" runat="server" Text='<%# Container.DataItemIndex + 1 %>' /></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="DeviceID" HeaderText="Device" />
                <asp:BoundField DataField="Emp Name" HeaderText="Name" />
                <asp:BoundField DataField="Emp Code" HeaderText="Code" />
                <asp:BoundField DataField="Department" HeaderText="Department" />
                <asp:BoundField DataField="Designation" HeaderText="Designation" />
                <asp:BoundField DataField="Punch_Date" HeaderText="Date" />
                <asp:TemplateField HeaderText="Photo">
                    <ItemTemplate><asp:Image ID="Image1" runat="server" Width="60" /></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="Punch_Time" HeaderText="Time" />
                <asp:BoundField DataField="Temp_In_Celsius" HeaderText="Temperature (C)" />
                <asp:BoundField DataField="Temp_In_Fahrenheit" HeaderText="Temperature (F)" />
            </Columns>
        </asp:GridView>
    </div>
</asp:Content>
