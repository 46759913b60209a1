<%@ Page Title="Holiday List" Language="C#" MasterPageFile="~/Realtimesite.Master" AutoEventWireup="true" Inherits="HolidayList" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
    <div id="holidaylist" runat="server">
        <h3>List of Holidays</h3>
        <asp:Button ID="BtnAdd" runat="server" Text="Add" OnClick="BtnAdd_Click" />
        <asp:Button ID="Button1" runat="server" Text="Close" OnClick="Button1_Click" />
        <asp:GridView ID="Grid1" runat="server" AutoGenerateColumns="false" DataKeyNames="HolidayId">
            <Columns>
                <asp:HyperLinkField DataTextField="HolidayName" HeaderText="Holiday" DataNavigateUrlFields="HolidayId" DataNavigateUrlFormatString="Holiday.aspx?RowId={0}" />
                <asp:BoundField DataField="HolidayDate" HeaderText="Date" />
                <asp:BoundField DataField="Description" HeaderText="Description" />
            </Columns>
        </asp:GridView>
    </div>
</asp:Content>
