<%@ Page Title="Vehicle Map" Language="C#" MasterPageFile="~/Realtimesite.Master" AutoEventWireup="true" Inherits="V_Map" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
    <div id="map123" runat="server">
        <h3>Vehicle Route Map</h3>
        <p>From (dd/MM/yyyy) <asp:TextBox ID="txtdate" runat="server" />
           To (dd/MM/yyyy) <asp:TextBox ID="txttodate" runat="server" /></p>
        <p>Vehicle <asp:DropDownList ID="cbodeptname" runat="server" AutoPostBack="true" OnSelectedIndexChanged="cbodeptname_SelectedIndexChanged" /></p>
        <asp:Button ID="cmdShowReport" runat="server" Text="Show" OnClick="cmdShowReport_Click" />
        <asp:Button ID="Button1" runat="server" Text="Route Map" OnClick="Button1_Click" />
        <asp:Button ID="Button2" runat="server" Text="Close" OnClick="Button2_Click" />
        <input type="hidden" id="Hidden1" runat="server" />
        <script type="text/javascript">
            var markers = [
            <asp:Repeater ID="rptMarkers" runat="server">
                <ItemTemplate>{ "title": '<%# HttpUtility.JavaScriptStringEncode(Eval("Name").ToString()) %>', "lat": '<%# Eval("Latitude") %>', "lng": '<%# Eval("Longitude") %>', "description": '<%# HttpUtility.JavaScriptStringEncode(Eval("Description").ToString()) %>', "image": '<%# HttpUtility.JavaScriptStringEncode(Eval("ImageData").ToString()) %>' }</ItemTemplate>
                <SeparatorTemplate>,</SeparatorTemplate>
            </asp:Repeater>
            ];
        </script>
        <table>
            <asp:Repeater ID="rptMarkers12" runat="server">
                <ItemTemplate>
                    <tr><td><%# Eval("date1") %> <%# Eval("time1") %></td><td><%# HttpUtility.HtmlEncode(Eval("EmpName").ToString()) %></td><td><%# HttpUtility.HtmlEncode(Eval("Name").ToString()) %></td>
                        <td><%# Eval("Latitude") %>, <%# Eval("Longitude") %></td><td><%# HttpUtility.HtmlEncode(Eval("Description").ToString()) %></td><td><%# HttpUtility.HtmlEncode(Eval("GpsAddress").ToString()) %></td></tr>
                </ItemTemplate>
            </asp:Repeater>
        </table>
    </div>
</asp:Content>
