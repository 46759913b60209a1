<%@ Page Language="C#" AutoEventWireup="true" Inherits="ViewProfitLoseMatrix" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Profit / loss matrix</title>
</head>
<body>
    <form id="form1" runat="server">
        <div id="main123" runat="server">
            <h2><asp:Label ID="lblcompany" runat="server" /></h2>
            <p><asp:Button ID="Btn_View_Profit_Lose_Matrix" runat="server" Text="Up to March 2022" OnClick="Btn_View_Profit_Lose_Matrix_Click" />
               <asp:Button ID="Btn_View_Profit_Lose_MatrixNew" runat="server" Text="From April 2022" OnClick="Btn_View_Profit_Lose_MatrixNew_Click" />
               <asp:Button ID="Button3" runat="server" Text="Back" OnClick="Button3_Click" /></p>
            <asp:GridView ID="Grid1" runat="server" />
        </div>
    </form>
</body>
</html>
