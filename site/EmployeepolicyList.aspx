<%@ Page Title="Employee Policy List" Language="C#" MasterPageFile="~/Realtimesite.Master" AutoEventWireup="true" Inherits="EmployeepolicyList" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
    <div id="Employeepolicylist" runat="server">
        <div id="cardheadergreen" runat="server">
            <h3><asp:Label ID="lblListoftimingPoliciesEmployees" runat="server" Text="List of Timing Policies of Employees" /></h3>
        </div>
        <asp:Button ID="BtnAdd" runat="server" Text="Add" OnClick="BtnAdd_Click" />
        <asp:Button ID="BtnDel" runat="server" Text="Delete" OnClick="BtnDel_Click" OnClientClick="return confirm('Delete the checked policies?');" />
        <asp:Button ID="Button1" runat="server" Text="Close" OnClick="Button1_Click" />
        <asp:GridView ID="Grid1" runat="server" AutoGenerateColumns="false" DataKeyNames="OTimePoliceId" OnSelectedIndexChanged="Grid1_SelectedIndexChanged1">
            <Columns>
                <asp:TemplateField HeaderText="Select">
                    <ItemTemplate><asp:CheckBox ID="cbRows" runat="server" /></ItemTemplate>
                </asp:TemplateField>
                <asp:HyperLinkField DataTextField="OfficeTimePolicyName" HeaderText="Policy Name" DataNavigateUrlFields="OTimePoliceId" DataNavigateUrlFormatString="EmployeePolicy.aspx?RowId={0}" />
                <asp:BoundField DataField="LateHour" HeaderText="Late Hour" />
                <asp:BoundField DataField="EarlyHour" HeaderText="Early Hour" />
                <asp:BoundField DataField="DayMaxworkHour" HeaderText="Max Work Hour" />
                <asp:BoundField DataField="PresentDuration" HeaderText="Present Duration" />
                <asp:BoundField DataField="HalfDayWorkHour" HeaderText="Half Day Work Hour" />
                <asp:BoundField DataField="HalfDayAbsentHour" HeaderText="Required Punch" />
            </Columns>
        </asp:GridView>
    </div>
</asp:Content>
