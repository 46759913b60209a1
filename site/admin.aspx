<%@ Page Language="C#" AutoEventWireup="true" EnableEventValidation="false" Inherits="admin" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Back-office</title>
</head>
<body>
    <form id="form1" runat="server">
        <div id="main123" runat="server">
            <h2><asp:Label ID="lblcompany" runat="server" /></h2>
            <p>
                <a href="Account.aspx">Account</a> |
                <a href="Admin_User.aspx">Users</a> |
                <a href="ExpireAccount.aspx">Expired accounts</a> |
                <a href="Admin_test.aspx">Account exports</a> |
                <a href="AccountDeleteRequest.aspx">Account delete request</a> |
                <a href="ManagePriceCollection.aspx">Prices</a> |
                <a href="Whatsapp_Req.aspx">WhatsApp requests</a> |
                <a href="ChangePwd.aspx">Change password</a>
            </p>
            <p><asp:Label ID="txtTotalPresentEmployees" runat="server" />: <asp:Label ID="LblPresent" runat="server" Text="0" />
               <asp:LinkButton ID="txtViewDetails1" runat="server" OnClick="txtViewDetails1_Click1" /></p>
            <p><asp:Label ID="txtTotalEmployees" runat="server" />: <asp:Label ID="lbltotalemp" runat="server" Text="0" />
               <asp:LinkButton ID="txtViewDetails2" runat="server" OnClick="txtViewDetails2_Click" /></p>
            <p><asp:Label ID="txtTotalAbsentEmployees" runat="server" />: <asp:Label ID="LblAbsent" runat="server" Text="0" />
               <asp:Label ID="txtViewDetails3" runat="server" /></p>
            <p><asp:Label ID="txtTotalLateEmployees" runat="server" />: <asp:Label ID="LblLAteArrival" runat="server" Text="0" />
               <asp:LinkButton ID="lblaccount_Expired" runat="server" Text="View Details" OnClick="lblaccount_Expired_Click" /></p>
            <p><asp:Label ID="txtBlockList" runat="server" />: <asp:Label ID="lblblockuser" runat="server" Text="0" />
               <asp:LinkButton ID="LinkButton_BlockUser" runat="server" Text="View Details" OnClick="LinkButton_BlockUser_Click" /></p>
            <p>Today's sign-ups: <asp:Label ID="Label6" runat="server" Text="0" />
               <asp:LinkButton ID="LinkButton1" runat="server" Text="View Details" OnClick="LinkButton1_Click1" /></p>
            <p>From (dd/mm/yyyy) <asp:TextBox ID="TextBox3" runat="server" />
               To <asp:TextBox ID="TextBox4" runat="server" />
               <asp:Button ID="Button3" runat="server" Text="Renewed in range" OnClick="Button3_Click" />
               <asp:Button ID="Button4" runat="server" Text="Export created in range" OnClick="Button4_Click" /></p>
            <div id="ds" runat="server">
                <p>Corporate id <asp:TextBox ID="TextBox1" runat="server" />
                   Users <asp:TextBox ID="TextBox2" runat="server" />
                   Months <asp:DropDownList ID="DropDownList9" runat="server">
                       <asp:ListItem>1</asp:ListItem>
                       <asp:ListItem>3</asp:ListItem>
                       <asp:ListItem>6</asp:ListItem>
                       <asp:ListItem Selected="True">12</asp:ListItem>
                       <asp:ListItem>24</asp:ListItem>
                   </asp:DropDownList>
                   Date (dd/mm/yyyy) <asp:TextBox ID="TxtPunchDate" runat="server" />
                   <asp:Button ID="Button2" runat="server" Text="Update account" OnClick="Button2_Click" /></p>
                <p>Corporate id <asp:TextBox ID="TextBox52" runat="server" />
                   <asp:Button ID="BtnDeleteAccount" runat="server" Text="Delete account" OnClick="BtnDeleteAccount_Click" /></p>
                <p>Corporate id <input type="text" id="corporateidremark" runat="server" />
                   Remarks <input type="text" id="txtRemarks" runat="server" />
                   <asp:Button ID="Button14444" runat="server" Text="Save remark" OnClick="Button14444_Click" />
                   <asp:Button ID="Button5" runat="server" Text="Ask e-mail and phone verification" OnClick="Button5_Click" /></p>
                <p><asp:Button ID="Btn_View_Profit_Lose_Matrix" runat="server" Text="Profit / loss matrix" OnClick="Btn_View_Profit_Lose_Matrix_Click" /></p>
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
            </div>
            <p><asp:Label ID="txtmessage" runat="server" /></p>
            <asp:GridView ID="Grid1" runat="server" DataKeyNames="Domain" OnRowCommand="Grid1_RowCommand1">
                <Columns>
                    <asp:TemplateField>
                        <ItemTemplate>
                            <asp:LinkButton ID="lnkBlock" runat="server" CommandName="Block" CommandArgument='<%# Eval("Domain") %>' Text="Block / Unblock" />
                            <asp:LinkButton ID="lnkShow" runat="server" CommandName="Show" CommandArgument='<%# Eval("Domain") %>' Text="Login" />
                            <asp:LinkButton ID="lnkReNew" runat="server" CommandName="ReNew" CommandArgument='<%# Eval("Domain") %>' Text="Renew" />
                            <asp:LinkButton ID="lnkDel" runat="server" CommandName="Del" CommandArgument='<%# Eval("Domain") %>' Text="Delete" />
                        </ItemTemplate>
                    </asp:TemplateField>
                </Columns>
            </asp:GridView>
        </div>
    </form>
</body>
</html>
