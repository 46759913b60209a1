<%@ Page Title="GPS Punch Map" Language="C#" MasterPageFile="~/Realtimesite.Master" AutoEventWireup="true" Inherits="Map1" %>
<%@ Register Assembly="AjaxControlToolkit" Namespace="AjaxControlToolkit" TagPrefix="ajaxToolkit" %>
<%@ Register Assembly="Heidarpour.WebControlUI" Namespace="Heidarpour.WebControlUI" TagPrefix="rhp" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
    <div id="map123" runat="server">
        <h3>GPS Punch Map</h3>
        <p><asp:Label ID="lblReportDate" runat="server" Text="Date (dd/MM/yyyy)" />
           <asp:TextBox ID="txtdate" runat="server" />
           <ajaxToolkit:CalendarExtender ID="cal1" runat="server" TargetControlID="txtdate" Format="dd/MM/yyyy" />
           <asp:Panel ID="Panel53" runat="server" Visible="false"><rhp:DatePicker ID="txtdate1" runat="server" /></asp:Panel>
           <asp:Label ID="Label1" runat="server" Text="Day (dd/MM/yyyy)" />
           <asp:TextBox ID="txttodate" runat="server" />
           <ajaxToolkit:CalendarExtender ID="CalendarExtender1" runat="server" TargetControlID="txttodate" Format="dd/MM/yyyy" /></p>
        <asp:Button ID="cmdShowReport" runat="server" Text="Load Employees" OnClick="cmdShowReport_Click" />
        <p>Employee <asp:DropDownList ID="cbodeptname" runat="server" AutoPostBack="true" OnSelectedIndexChanged="cbodeptname_SelectedIndexChanged" /></p>
        <p><asp:CheckBox ID="chknewwindow" runat="server" Text="Open in new window" /></p>
        <asp:Button ID="Button1" runat="server" Text="Route Map" OnClick="Button1_Click" />
        <asp:Button ID="Button2" runat="server" Text="Close" OnClick="Button2_Click" />
        <input type="hidden" id="GFG" runat="server" />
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
                    <tr><td><%# Eval("date1") %> <%# Eval("time1") %></td><td><%# HttpUtility.HtmlEncode(Eval("Name").ToString()) %></td>
                        <td><%# Eval("Latitude") %>, <%# Eval("Longitude") %></td><td><%# HttpUtility.HtmlEncode(Eval("Description").ToString()) %></td></tr>
                </ItemTemplate>
            </asp:Repeater>
        </table>
        <h4><asp:Label ID="lblempname" runat="server" /></h4>
        <asp:DataList ID="Gpspunch" runat="server" RepeatColumns="4">
            <ItemTemplate>
                <img src='<%# Eval("ImageData") %>' alt="" width="120" />
                <p><%# Eval("ItemNo") %>. <%# Eval("date1") %> <%# Eval("time1") %></p>
                <p><%# HttpUtility.HtmlEncode(Eval("Description").ToString()) %></p>
            </ItemTemplate>
        </asp:DataList>
    </div>
</asp:Content>
