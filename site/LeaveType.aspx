<%@ Page Title="Leave Type" Language="C#" MasterPageFile="~/Realtimesite.Master" AutoEventWireup="true" Inherits="LeaveType" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
    <div id="Leavetype" runat="server">
        <div id="cardheadergreen" runat="server">
            <h3><asp:Label ID="lblAddEditLeaveDetails" runat="server" Text="Add / Edit Leave Details" /></h3>
        </div>
        <h4><asp:Label ID="lblDefineLeaveDetails" runat="server" Text="Define Leave Details" /> <asp:Label ID="OLdLeaveCOde" runat="server" Visible="false" /></h4>
        <p><asp:Label ID="lblLeaveCode" runat="server" Text="Leave Code" /> <asp:TextBox ID="txtleavecode" runat="server" MaxLength="3" /></p>
        <p><asp:Label ID="lblLeaveTypeName" runat="server" Text="Leave Type Name" /> <asp:TextBox ID="txtleavename" runat="server" /></p>
        <p>Accrual <asp:DropDownList ID="txtLeaveType" runat="server" AutoPostBack="true" OnSelectedIndexChanged="txtLeaveType_SelectedIndexChanged">
                <asp:ListItem>Yearly</asp:ListItem>
                <asp:ListItem>Monthly</asp:ListItem>
            </asp:DropDownList>
           <asp:Label ID="Label3" runat="server" Text="Leave per month" Visible="false" /> <asp:TextBox ID="txtleaveleave" runat="server" Visible="false" /></p>
        <p><asp:CheckBox ID="chkleavecarryforward" runat="server" Text="Carry forward" /></p>
        <h4><asp:Label ID="lblHolidaysandweeklyOffSummary" runat="server" Text="Holidays and Weekly Off in Summary" /></h4>
        <p><asp:Label ID="lblWeeklyoffIncude" runat="server" Text="Include Weekly Off" /> <asp:CheckBox ID="Chkweekly" runat="server" /></p>
        <p><asp:Label ID="lblHolidayIncude" runat="server" Text="Include Holiday" /> <asp:CheckBox ID="ChkHoliday" runat="server" /></p>
        <h4><asp:Label ID="Label1" runat="server" Text="Paid / Unpaid" /></h4>
        <p><asp:Label ID="lblPaidLeave" runat="server" Text="Paid Leave" /> <asp:CheckBox ID="Chkpaid" runat="server" /></p>
        <asp:Button ID="cmdsave" runat="server" Text="Save" OnClick="cmdsave_Click" />
        <asp:Button ID="cmdcancel" runat="server" Text="Cancel" OnClick="cmdcancel_Click" />
    </div>
</asp:Content>
