<%@ Page Title="Master Report" Language="C#" MasterPageFile="~/Realtimesite.Master" AutoEventWireup="true" Inherits="Master" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
    <div id="master12" runat="server">
        <h3><asp:Label ID="lblMasterReport" runat="server" Text="Master Report" /></h3>
        <p><asp:Label ID="lblSelectReport" runat="server" Text="Select Report" /></p>
        <p><asp:RadioButton ID="optCompany" runat="server" GroupName="master" Checked="true" /> <asp:Label ID="Label1" runat="server" Text="Company" /></p>
        <p><asp:RadioButton ID="optBranch" runat="server" GroupName="master" /> <asp:Label ID="Label2" runat="server" Text="Branch" /></p>
        <p><asp:RadioButton ID="optShiftDetails" runat="server" GroupName="master" /> <asp:Label ID="Label3" runat="server" Text="Shift Details" /></p>
        <p><asp:RadioButton ID="optEmployee" runat="server" GroupName="master" /> <asp:Label ID="Label4" runat="server" Text="Employee" />
            <asp:DropDownList ID="DropDownList1" runat="server">
                <asp:ListItem>ALL Employee</asp:ListItem>
                <asp:ListItem>Active Employee</asp:ListItem>
                <asp:ListItem>InActive Employee</asp:ListItem>
            </asp:DropDownList></p>
        <p><asp:RadioButton ID="optLeaveType" runat="server" GroupName="master" /> <asp:Label ID="Label5" runat="server" Text="Leave Type" /></p>
        <p><asp:RadioButton ID="optDesignation" runat="server" GroupName="master" /> <asp:Label ID="Label6" runat="server" Text="Designation" /></p>
        <p><asp:RadioButton ID="optDepartment" runat="server" GroupName="master" /> <asp:Label ID="Label7" runat="server" Text="Department" /></p>
        <p><asp:RadioButton ID="optHoliday" runat="server" GroupName="master" /> <asp:Label ID="Label8" runat="server" Text="Holiday" /></p>
        <asp:Button ID="cmdsave" runat="server" Text="Show Report" OnClick="cmdsave_Click" />
        <asp:Button ID="cmdcancel" runat="server" Text="Cancel" OnClick="btnClose_Click" />
    </div>
</asp:Content>
