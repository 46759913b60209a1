<%@ Page Title="Dashboard" Language="C#" MasterPageFile="~/Realtimesite.Master" AutoEventWireup="true" Inherits="Welcome" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
    <div id="abc" runat="server">
        <p>Theme
            <asp:DropDownList ID="cbocolor" runat="server" AutoPostBack="true" OnSelectedIndexChanged="cbocolor_SelectedIndexChanged">
                <asp:ListItem Value="">Default</asp:ListItem>
                <asp:ListItem Value="theme-blue">Blue</asp:ListItem>
                <asp:ListItem Value="theme-green">Green</asp:ListItem>
                <asp:ListItem Value="theme-dark">Dark</asp:ListItem>
            </asp:DropDownList>
            Menu
            <asp:Button ID="btnVertical" runat="server" Text="Vertical" OnClick="btnVertical_Click" />
            <asp:Button ID="btnHorzental" runat="server" Text="Horizontal" OnClick="btnHorzental_Click" />
        </p>
        <asp:Timer ID="Timer1" runat="server" Interval="60000" OnTick="Timer1_Tick" />
        <asp:Timer ID="Timer2" runat="server" Interval="300000" OnTick="Timer2_Tick" />
        <div id="color_tpe" runat="server">
            <div id="color_icon_tpe" runat="server"></div>
            <p><asp:Label ID="txtTotalPresentEmployees" runat="server" Text="Total Present Employees" />:
               <asp:Label ID="LblPresent" runat="server" Text="0" />
               <asp:Label ID="txtViewDetails1" runat="server" Text="View Details" /></p>
        </div>
        <div id="color_te" runat="server">
            <div id="color_icon_te" runat="server"></div>
            <p><asp:Label ID="txtTotalEmployees" runat="server" Text="Total Employees" />:
               <asp:Label ID="lbltotalemp" runat="server" Text="0" />
               <asp:Label ID="txtViewDetails2" runat="server" Text="View Details" /></p>
        </div>
        <div id="color_tae" runat="server">
            <div id="color_icon_tae" runat="server"></div>
            <p><asp:Label ID="txtTotalAbsentEmployees" runat="server" Text="Total Absent Employees" />:
               <asp:Label ID="LblAbsent" runat="server" Text="0" />
               <asp:Label ID="txtViewDetails3" runat="server" Text="View Details" /></p>
        </div>
        <div id="color_tle" runat="server">
            <div id="color_icon_tle" runat="server"></div>
            <p><asp:Label ID="txtTotalLateEmployees" runat="server" Text="Total Late Employees" />:
               <asp:Label ID="LblLAteArrival" runat="server" Text="0" />
               <asp:Label ID="txtViewDetails4" runat="server" Text="View Details" /></p>
        </div>

        <h3><asp:Label ID="lblAttendanceCharts" runat="server" Text="Attendance Charts" /></h3>
        <h4><asp:Label ID="lblDepartmentChart" runat="server" Text="Department Chart" /></h4>
        <p><asp:Label ID="lblDepartmentwisepresentChart" runat="server" Text="Department-wise Present" /></p>
        <div id="chartPresent"></div>
        <p><asp:Label ID="lblDepartmentwiseAbsentChart" runat="server" Text="Department-wise Absent" /></p>
        <div id="chartAbsent"></div>

        <h3><asp:Label ID="lblMachineStatus" runat="server" Text="Machine Status" /></h3>
        <p><asp:Label ID="lblConnectedMachineStatus" runat="server" Text="Connected Machine Status" />
           <asp:Label ID="lblMachineConnectionStatus" runat="server" Text="Machine Connection Status" />
           <asp:Label ID="lblLastMachineStatus" runat="server" Text="Last Machine Status" /></p>
        <asp:GridView ID="Grid1" runat="server" AutoGenerateColumns="false" OnRowDataBound="Grid1_RowDataBound">
            <Columns>
                <asp:BoundField DataField="S.N." HeaderText="S.N." />
                <asp:BoundField DataField="machineno" HeaderText="Machine No" />
                <asp:BoundField DataField="location" HeaderText="Location" />
                <asp:BoundField DataField="totalpunch" HeaderText="Total Punch" />
                <asp:TemplateField HeaderText="Last Status">
                    <ItemTemplate>
                        <asp:Image ID="Image1" runat="server" ImageUrl="~/images/redon.png" />
                        <%# Eval("LastStatus") %>
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false">
            <Columns>
                <asp:BoundField HeaderText="Device ID" />
                <asp:BoundField HeaderText="Biometric ID" />
                <asp:BoundField HeaderText="Emp Name" />
                <asp:BoundField HeaderText="Punch Date" />
                <asp:BoundField HeaderText="Punch Time" />
            </Columns>
        </asp:GridView>

        <h3><asp:Label ID="lblGPSPunches" runat="server" Text="GPS Punches" /></h3>
        <asp:GridView ID="Gpspunch" runat="server" AutoGenerateColumns="false">
            <Columns>
                <asp:BoundField DataField="empname" HeaderText="Employee" />
                <asp:BoundField DataField="Time1" HeaderText="Time" />
                <asp:BoundField DataField="location" HeaderText="Location" />
            </Columns>
        </asp:GridView>
        <p><asp:Label ID="lblViewAllGpspunch" runat="server" Text="View All" /></p>
        <p><asp:LinkButton ID="LinkButton1" runat="server" Text="Generate missing shifts" OnClick="LinkButton1_Click" /></p>

        <asp:Panel ID="MyPanel" runat="server" OnUnload="MyPanel_Unload">
            <asp:Button ID="Button1" runat="server" Text="Close" OnClick="Button1_Click" />
        </asp:Panel>
        <div id="gg" runat="server" visible="false">
            <asp:Image ID="Image1" runat="server" />
            <p>Type <asp:Label ID="lblvisitorno" runat="server" /> Gate <asp:Label ID="lblgateName" runat="server" />
               Temperature <asp:Label ID="lblbodytemp" runat="server" />
               Date <asp:TextBox ID="txtdate" runat="server" /> Time <asp:Label ID="lbltime" runat="server" /></p>
        </div>
    </div>
    <script type="text/javascript">
        function showChart(method, target) {
            var x = new XMLHttpRequest();
            x.open("POST", "welcome.aspx/" + method, true);
            x.setRequestHeader("Content-Type", "application/json; charset=utf-8");
            x.onload = function () {
                var rows = JSON.parse(x.responseText).d, html = "<table>";
                for (var i = 0; i < rows.length; i++)
                    html += "<tr><td>" + rows[i][0] + "</td><td>" + rows[i][1] + "</td></tr>";
                document.getElementById(target).innerHTML = html + "</table>";
            };
            x.send("{}");
        }
        showChart("GetChartData", "chartPresent");
        showChart("GetChartDataabsent", "chartAbsent");
    </script>
</asp:Content>
