<%@ Page Title="Shift Not Generated" Language="C#" MasterPageFile="~/Realtimesite.Master" AutoEventWireup="true" Inherits="SiftNotGenrate" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
    <h3><asp:Label ID="Label3" runat="server" Text="Employees with no attendance this month" /></h3>
    <asp:Button ID="BtSelect" runat="server" Text="Select all" OnClientClick="var c=document.querySelectorAll('input[id*=cbRows]');for(var i=0;i<c.length;i++)c[i].checked=true;return false;" />
    <asp:Button ID="Btnadd" runat="server" Text="Generate" OnClick="Btnadd_Click" />
    <asp:Button ID="Button1" runat="server" Text="Close" OnClick="Button1_Click" />
    <asp:GridView ID="Grid1" runat="server" AutoGenerateColumns="false" DataKeyNames="empid" OnDataBound="Grid1_DataBound">
        <Columns>
            <%-- Grid1_DataBound inserts a search row after the header; under Mono its saved state is
                 loaded by position into the first data row, so the row's first control is a Label
                 like the search row's, and the check box comes second. --%>
            <asp:TemplateField>
                <ItemTemplate><asp:Label ID="lblRow" runat="server" /><asp:CheckBox ID="cbRows" runat="server" /></ItemTemplate>
            </asp:TemplateField>
            <asp:BoundField DataField="Empcode" HeaderText="Code" />
            <asp:BoundField DataField="EmpName" HeaderText="Name" />
            <asp:BoundField DataField="ShiftStartDate" HeaderText="Shift Start Date" />
        </Columns>
    </asp:GridView>
</asp:Content>
