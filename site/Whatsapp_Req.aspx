<%@ Page Language="C#" AutoEventWireup="true" Inherits="Whatsapp_Req" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>WhatsApp requests</title>
</head>
<body>
    <form id="form1" runat="server">
        <div id="main123" runat="server">
            <h2><asp:Label ID="lblcompany" runat="server" /></h2>
            <p><a href="admin.aspx">Dashboard</a></p>
            <p>Theme
                <asp:DropDownList ID="cbocolor" runat="server" AutoPostBack="true" OnSelectedIndexChanged="cbocolor_SelectedIndexChanged">
                    <asp:ListItem Value="">Default</asp:ListItem>
                    <asp:ListItem Value="theme-blue">Blue</asp:ListItem>
                    <asp:ListItem Value="theme-green">Green</asp:ListItem>
                    <asp:ListItem Value="theme-dark">Dark</asp:ListItem>
                </asp:DropDownList>
                Menu
                <asp:RadioButton ID="RDVertical" runat="server" GroupName="menu" Text="Vertical" />
                <asp:RadioButton ID="RdHorzental" runat="server" GroupName="menu" Text="Horizontal" />
                <asp:Button ID="btnVertical" runat="server" Text="Vertical" OnClick="btnVertical_Click" />
                <asp:Button ID="btnHorzental" runat="server" Text="Horizontal" OnClick="btnHorzental_Click" /></p>
            <p>Cards
                <asp:DropDownList ID="DropDownList1" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropDownList1_SelectedIndexChanged"><asp:ListItem>card card-stats</asp:ListItem></asp:DropDownList>
                <asp:DropDownList ID="DropDownList2" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropDownList2_SelectedIndexChanged"><asp:ListItem>card card-stats</asp:ListItem></asp:DropDownList>
                <asp:DropDownList ID="DropDownList3" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropDownList3_SelectedIndexChanged"><asp:ListItem>card card-stats</asp:ListItem></asp:DropDownList>
                <asp:DropDownList ID="DropDownList4" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropDownList4_SelectedIndexChanged"><asp:ListItem>card card-stats</asp:ListItem></asp:DropDownList>
                Icons
                <asp:DropDownList ID="DropDownList5" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropDownList5_SelectedIndexChanged"><asp:ListItem>card-icon</asp:ListItem></asp:DropDownList>
                <asp:DropDownList ID="DropDownList6" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropDownList6_SelectedIndexChanged"><asp:ListItem>card-icon</asp:ListItem></asp:DropDownList>
                <asp:DropDownList ID="DropDownList7" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropDownList7_SelectedIndexChanged"><asp:ListItem>card-icon</asp:ListItem></asp:DropDownList>
                <asp:DropDownList ID="DropDownList8" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropDownList8_SelectedIndexChanged"><asp:ListItem>card-icon</asp:ListItem></asp:DropDownList></p>
            <p><asp:Label ID="lbltotal" runat="server" /> <asp:Label ID="Label1" runat="server" /></p>
            <asp:GridView ID="Grid1" runat="server" AutoGenerateColumns="false" OnRowEditing="Grid1_RowEditing" OnRowUpdating="Grid1_RowUpdating1" OnRowCancelingEdit="Grid1_RowCancelingEdit1">
                <Columns>
                    <asp:TemplateField HeaderText="Id">
                        <ItemTemplate><asp:Label ID="lbl_ID" runat="server" Text='<%# Eval("id") %>' /></ItemTemplate>
                    </asp:TemplateField>
                    <asp:BoundField DataField="CompanyName" HeaderText="Company" ReadOnly="true" />
                    <asp:BoundField DataField="PersonName" HeaderText="Person" ReadOnly="true" />
                    <asp:BoundField DataField="Whatsappnumber" HeaderText="WhatsApp number" ReadOnly="true" />
                    <asp:BoundField DataField="Address1" HeaderText="Address" ReadOnly="true" />
                    <asp:BoundField DataField="Corporateid" HeaderText="Corporate id" ReadOnly="true" />
                    <asp:BoundField DataField="Emailid" HeaderText="E-mail" ReadOnly="true" />
                    <asp:BoundField DataField="on_date" HeaderText="Date" ReadOnly="true" />
                    <asp:TemplateField HeaderText="Remark">
                        <ItemTemplate><%# Eval("Remark") %></ItemTemplate>
                        <EditItemTemplate><asp:TextBox ID="txtempid" runat="server" Text='<%# Eval("Remark") %>' /></EditItemTemplate>
                    </asp:TemplateField>
                    <asp:CommandField ShowEditButton="true" />
                </Columns>
            </asp:GridView>
        </div>
    </form>
</body>
</html>
