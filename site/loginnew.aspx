<%@ Page Language="C#" AutoEventWireup="true" Inherits="loginnew" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Sign in</title>
</head>
<body>
    <form id="form1" runat="server">
        <div id="main125" runat="server">
            <img id="output" runat="server" alt="" />
            <img id="Img" runat="server" alt="" />
            <p><asp:Label ID="Lblsub" runat="server" /></p>
            <p>Login as <asp:DropDownList ID="Cbologinas" runat="server" AutoPostBack="true" OnSelectedIndexChanged="Cbologinas_SelectedIndexChanged" /></p>
            <div id="pms" runat="server" visible="false">
                <asp:DropDownList ID="DropDownList1" runat="server" />
            </div>
            <p>User name <asp:TextBox ID="TextBox2" runat="server" /></p>
            <p>Password <asp:TextBox ID="TextBox3" runat="server" TextMode="Password" OnTextChanged="TextBox3_TextChanged" /></p>
            <p>Language
                <asp:DropDownList ID="ddlLanguage" runat="server" OnSelectedIndexChanged="ddlLanguage_SelectedIndexChanged">
                    <asp:ListItem>Select</asp:ListItem>
                    <asp:ListItem>English</asp:ListItem>
                    <asp:ListItem>Arabic</asp:ListItem>
                    <asp:ListItem>Persian</asp:ListItem>
                    <asp:ListItem>Turkish</asp:ListItem>
                    <asp:ListItem>Thai</asp:ListItem>
                    <asp:ListItem>Chiness</asp:ListItem>
                    <asp:ListItem>vietnamese</asp:ListItem>
                    <asp:ListItem>Spanish</asp:ListItem>
                    <asp:ListItem>Danish</asp:ListItem>
                    <asp:ListItem>Swedish</asp:ListItem>
                    <asp:ListItem>Norwegian</asp:ListItem>
                    <asp:ListItem>French</asp:ListItem>
                </asp:DropDownList>
            </p>
            <asp:Button ID="Button1" runat="server" Text="Sign in" OnClick="Button1_Click" />
            <asp:Button ID="Button2" runat="server" Text="Update database" OnClick="Button2_Click" />
            <p><asp:Label ID="lblphoneno" runat="server" /> <asp:Label ID="lblemail" runat="server" /></p>
            <p><asp:Label ID="lblFooter" runat="server" /></p>
        </div>
    </form>
</body>
</html>
