<%@ Page Language="C#" AutoEventWireup="true" Inherits="Partner_Board" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Partner board</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <div id="main123" runat="server">
            <h2><asp:Label ID="lblcompany" runat="server" /></h2>
            <p><a href="C_pwd.aspx">Change password</a></p>
            <div id="abc" runat="server">
                <p><asp:LinkButton ID="txtTotalPresentEmployees" runat="server" Text="Total customers" OnClick="txtTotalPresentEmployees_Click" />:
                   <asp:Label ID="LblPresent" runat="server" Text="0" />
                   <asp:LinkButton ID="txtViewDetails1" runat="server" OnClick="txtViewDetails1_Click" /></p>
                <p><asp:LinkButton ID="txtTotalLateEmployees" runat="server" Text="Subscription over a year old" OnClick="txtTotalLateEmployees_Click" />:
                   <asp:Label ID="LblLAteArrival" runat="server" Text="0" /></p>
            </div>
            <h3>Renew or upgrade a customer</h3>
            <p>Corporate id <asp:TextBox ID="TextBox1" runat="server" />
               <asp:RadioButton ID="RadioButton1" runat="server" GroupName="portal" Text="This portal" Checked="true" />
               <asp:RadioButton ID="RadioButton2" runat="server" GroupName="portal" Text="portal.example" />
               <asp:Button ID="Button3" runat="server" Text="Renew" OnClick="Button3_Click" />
               <asp:Button ID="Btnupgrade" runat="server" Text="Upgrade" OnClick="Btnupgrade_Click" /></p>
            <h3>Device serial number</h3>
            <p>Serial no <asp:TextBox ID="txtsearchsrno" runat="server" AutoPostBack="true" OnTextChanged="txtsearchsrno_TextChanged" />
               <asp:Button ID="Button2" runat="server" Text="Search" OnClick="Button2_Click1" />
               <asp:Button ID="Button1" runat="server" Text="Delete" OnClick="Button1_Click" /></p>
            <p><asp:Label ID="txtmessage" runat="server" /> <asp:Label ID="Label2" runat="server" /></p>
            <asp:GridView ID="Grid1" runat="server" DataKeyNames="Domain" OnRowCommand="Grid1_RowCommand1">
                <Columns>
                    <asp:TemplateField>
                        <ItemTemplate>
                            <asp:LinkButton ID="lnkRenew" runat="server" CommandName="Renew" CommandArgument='<%# Eval("Domain") %>' Text="Renew" />
                            <asp:LinkButton ID="lnkBlock" runat="server" CommandName="Block" CommandArgument='<%# Eval("Domain") %>' Text="Block / Unblock" />
                            <asp:LinkButton ID="lnkShow" runat="server" CommandName="Show" CommandArgument='<%# Eval("Domain") %>' Text="Login" />
                        </ItemTemplate>
                    </asp:TemplateField>
                </Columns>
            </asp:GridView>
            <h3>Support engineers</h3>
            <p><asp:TextBox ID="support1" runat="server" Enabled="false" /> <asp:TextBox ID="supp1num" runat="server" Enabled="false" /></p>
            <p><asp:TextBox ID="support2" runat="server" Enabled="false" /> <asp:TextBox ID="supp2num" runat="server" Enabled="false" /></p>
            <p><asp:TextBox ID="support3" runat="server" Enabled="false" /> <asp:TextBox ID="supp3num" runat="server" Enabled="false" /></p>
            <p><asp:TextBox ID="support4" runat="server" Enabled="false" /> <asp:TextBox ID="supp4num" runat="server" Enabled="false" /></p>
            <p><asp:Button ID="edit" runat="server" Text="Edit" OnClick="edit_Click" />
               <asp:Button ID="update" runat="server" Text="Update" OnClick="update_Click" /></p>
            <h3>Bank details</h3>
            <p>Contact person <asp:TextBox ID="txtcontactpersonname" runat="server" /></p>
            <p>E-mail <asp:TextBox ID="txtemailid" runat="server" /></p>
            <p>GST no <asp:TextBox ID="txtGstno" runat="server" /></p>
            <p>Bank name <asp:TextBox ID="txtbankname" runat="server" /></p>
            <p>Name in bank <asp:TextBox ID="ownname" runat="server" /></p>
            <p>Account no <asp:TextBox ID="ownaccount" runat="server" /></p>
            <p>IFSC code <asp:TextBox ID="ownifsc" runat="server" /></p>
            <p>Bank address <asp:TextBox ID="ownaddress" runat="server" /></p>
            <p>Phone <asp:TextBox ID="ownphone" runat="server" /></p>
            <asp:Button ID="savebank" runat="server" Text="Save" OnClick="savebank_Click" />
        </div>
    </form>
</body>
</html>
