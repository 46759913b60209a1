<%@ Page Title="Shift List" Language="C#" MasterPageFile="~/Realtimesite.Master" AutoEventWireup="true" Inherits="SiftDetailsList" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
    <div id="siftdetaillist" runat="server">
        <div id="cardheadergreen" runat="server">
            <h3><asp:Label ID="lblListofShift" runat="server" Text="List of Shift" /></h3>
        </div>
        <p><asp:Label ID="lblmsg" runat="server" /> <asp:Label ID="Label2" runat="server" /></p>
        <asp:Button ID="Btnadd" runat="server" Text="Add" OnClick="Btnadd_Click" />
        <asp:Button ID="BtnDel" runat="server" Text="Delete" OnClick="BtnDel_Click" OnClientClick="return confirm('Delete the checked shifts?');" />
        <asp:Button ID="Button2" runat="server" Text="Upload Shift" OnClick="Button2_Click" />
        <asp:Button ID="Button1" runat="server" Text="Close" OnClick="Button1_Click" />
        <asp:GridView ID="Grid1" runat="server" AutoGenerateColumns="false" DataKeyNames="ShiftId">
            <Columns>
                <asp:TemplateField>
                    <ItemTemplate><asp:CheckBox ID="cbRows" runat="server" /></ItemTemplate>
                </asp:TemplateField>
                <asp:HyperLinkField DataTextField="ShiftCode" HeaderText="Code" DataNavigateUrlFields="ShiftId" DataNavigateUrlFormatString="SiftDetails.aspx?RowId={0}" />
                <asp:BoundField DataField="ShiftName" HeaderText="Name" />
                <asp:BoundField DataField="StartTime" HeaderText="Start" />
                <asp:BoundField DataField="EndTime" HeaderText="End" />
                <asp:BoundField DataField="ShiftDuration" HeaderText="Duration" />
            </Columns>
        </asp:GridView>
    </div>
</asp:Content>
