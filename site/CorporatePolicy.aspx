<%@ Page Title="Corporate Policy" Language="C#" MasterPageFile="~/Realtimesite.Master" AutoEventWireup="true" Inherits="CorporatePolicy" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
    <h3>Corporate Policy</h3>
    <p>Remove duplicate punch within (HH:mm) <asp:TextBox ID="txtchekmin" runat="server" OnTextChanged="txtchekmin_TextChanged" /></p>
    <p>Max. early arrival (HH:mm) <asp:TextBox ID="txtmaxearly" runat="server" OnTextChanged="txtmaxearly_TextChanged" /></p>
    <p>Max. late departure (HH:mm) <asp:TextBox ID="txtmaxrate" runat="server" OnTextChanged="txtmaxrate_TextChanged" /></p>
    <p>Min. present days for week off <asp:TextBox ID="txtnoofweek" runat="server" /></p>
    <p><asp:CheckBox ID="chkaaa" runat="server" Text="Absent-Weekoff-Absent as Absent-Absent-Absent" /></p>
    <p><asp:CheckBox ID="chkpayroll" runat="server" Text="Show payroll" /></p>
    <p><asp:CheckBox ID="chk2" runat="server" Text="Absent on single punch" /></p>
    <p><asp:CheckBox ID="Chkfix" runat="server" Text="Fixed salary calculation" /></p>
    <p>Overtime:
       <asp:RadioButton ID="optout" runat="server" GroupName="ot" Text="Out time - shift end" />
       <asp:RadioButton ID="optworking" runat="server" GroupName="ot" Text="Working hours - shift hours" />
       <asp:RadioButton ID="optearly" runat="server" GroupName="ot" Text="Early arrival + late departure" /></p>
    <p>Hours worked:
       <asp:RadioButton ID="rdcalallinout" runat="server" GroupName="wh" Text="All in/out" />
       <asp:RadioButton ID="RdCalFirstinLastOut" runat="server" GroupName="wh" Text="First in, last out" />
       <asp:RadioButton ID="RdCalFirstInLastOutWithLunch" runat="server" GroupName="wh" Text="First in, last out with lunch" /></p>
    <asp:Button ID="BtnAdd" runat="server" Text="Save" OnClick="BtnAdd_Click" />
    <asp:Button ID="Button2" runat="server" Text="Close" OnClick="Button2_Click" />
</asp:Content>
