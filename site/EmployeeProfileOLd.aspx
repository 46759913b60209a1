<%@ Page Title="Profile" Language="C#" MasterPageFile="~/EmpSite.master" AutoEventWireup="true" Inherits="EmployeeProfileOLd" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
    <div id="abc" runat="server">
        <h3><asp:Label ID="lblProfileDetails" runat="server" Text="Profile Details" /></h3>
        <img id="Procfilepic" runat="server" alt="" src="~/images/profile-icon.png" width="100" />
        <p><asp:Label ID="lblEmployeeName" runat="server" Text="Employee Name" />: <asp:Label ID="Lblempname" runat="server" /></p>
        <p><asp:Label ID="lblEmployeeID" runat="server" Text="Employee ID" />: <asp:Label ID="LblEmcode" runat="server" /></p>
        <p><asp:Label ID="lblEmailIDPhone" runat="server" Text="E-mail ID, Phone" />: <asp:Label ID="LblMob" runat="server" /></p>
        <p><asp:Label ID="lblDesignation" runat="server" Text="Designation" />: <asp:Label ID="lbldesig" runat="server" /></p>
        <p><asp:Label ID="lblPresentofMonth" runat="server" Text="Present of Month" />: <asp:Label ID="lblPrentofmonth" runat="server" Text="0" /></p>
        <p><asp:Label ID="lblLateinmonth" runat="server" Text="Late in Month" />: <asp:Label ID="lbllate" runat="server" Text="0" /></p>
        <p><asp:Label ID="lblAbsentofMonth" runat="server" Text="Absent of Month" />: <asp:Label ID="lblabsent" runat="server" Text="0" /></p>
        <h4><asp:Label ID="lblAttendanceActivities" runat="server" Text="Attendance-Activities" /></h4>
        <asp:GridView ID="GridView2" runat="server" />
        <h4><asp:Label ID="lblLeaveBalance" runat="server" Text="Leave Balance" /></h4>
        <asp:GridView ID="GridView1" runat="server" />
        <h4><asp:Label ID="lblNewsss" runat="server" Text="News" /></h4>
    </div>
</asp:Content>
