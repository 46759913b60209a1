<%@ Page Language="C#" AutoEventWireup="true" Inherits="RSS" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Device serials for the free year</title>
</head>
<body>
    <form id="form1" runat="server">
        <p>Separator
            <asp:DropDownList ID="DropDownList1" runat="server">
                <asp:ListItem>,</asp:ListItem>
                <asp:ListItem>;</asp:ListItem>
                <asp:ListItem>Tab</asp:ListItem>
            </asp:DropDownList>
            <asp:FileUpload ID="FileUpload1" runat="server" />
            <asp:Button ID="UploadExl" runat="server" Text="Upload" OnClick="UploadExl_Click" />
            <asp:Label ID="msg" runat="server" /></p>
        <asp:GridView ID="GridView1" runat="server" />
        <asp:Button ID="UploadExl0" runat="server" Text="Save all" OnClick="UploadExl0_Click" />
        <p>Serial no <asp:TextBox ID="txtserialno" runat="server" />
            Remark <asp:TextBox ID="TxtRemark" runat="server" />
            <asp:Button ID="Button1" runat="server" Text="Add" OnClick="Button1_Click" /></p>
    </form>
</body>
</html>
