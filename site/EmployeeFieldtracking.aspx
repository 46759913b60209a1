<%@ Page Title="Employee Field Tracking" Language="C#" MasterPageFile="~/Realtimesite.Master" AutoEventWireup="true" Inherits="EmployeeFieldtracking" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
    <div id="departmentlist" runat="server">
        <div id="cardheadergreen" runat="server">
            <h3><asp:Label ID="lblListofDepartments" runat="server" Text="Employee Field Tracking" /></h3>
        </div>
        <p>Date (dd/MM/yyyy) <asp:TextBox ID="txtdate" runat="server" />
           <asp:Button ID="cmdShowReport" runat="server" Text="Show" OnClick="cmdShowReport_Click" />
           <asp:Button ID="Button2" runat="server" Text="Close" OnClick="Button2_Click" /></p>
        <p><asp:Label ID="msg" runat="server" /></p>
        <asp:DataList ID="dlCustomers" runat="server" OnItemDataBound="dlCustomers_ItemDataBound">
            <ItemTemplate>
                <p><asp:Image ID="Image1" runat="server" Width="60" />
                   <%# HttpUtility.HtmlEncode(Eval("empname").ToString()) %> (<%# Eval("EmpCode") %>), <%# Eval("Desig_name") %>, <%# Eval("dept_name") %>, <%# Eval("companyName") %>, <%# Eval("phoneno") %></p>
                <p>Total time <%# Eval("Dur2") %>, total distance <%# Eval("Distance") %> km</p>
                <asp:DataList ID="dlOrders" runat="server">
                    <ItemTemplate>
                        <%# Eval("punchdatetime1") %> - <%# Eval("punchdatetime2") %>: <%# HttpUtility.HtmlEncode(Eval("Location1").ToString()) %> to <%# HttpUtility.HtmlEncode(Eval("Location2").ToString()) %>,
                        <%# Eval("Distance") %> km, <%# Eval("dur") %> <%# HttpUtility.HtmlEncode(Eval("Remark1").ToString()) %> <%# HttpUtility.HtmlEncode(Eval("Remark2").ToString()) %>
                    </ItemTemplate>
                </asp:DataList>
            </ItemTemplate>
        </asp:DataList>
        <p><asp:Button ID="BtnAdd" runat="server" Text="Add" OnClick="BtnAdd_Click" />
           <asp:Button ID="BtnDel" runat="server" Text="Delete" OnClick="BtnDel_Click" />
           <asp:Button ID="Button1" runat="server" Text="Home" OnClick="Button1_Click" /></p>
    </div>
</asp:Content>
