<%@ Page Title="Machine" Language="C#" MasterPageFile="~/Realtimesite.Master" AutoEventWireup="true" Inherits="MachineManagement" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
    <div id="MachineManagement12" runat="server">
        <h3><asp:Label ID="lblAddEditMachine" runat="server" Text="Add / Edit Machine" /></h3>
        <p>Server <asp:Label ID="Label1" runat="server" /> <asp:Label ID="lbloldsrno" runat="server" Visible="false" /></p>
        <p><asp:Label ID="Label39" runat="server" Text="Machine No" /> <asp:TextBox ID="txtmachineno" runat="server" /></p>
        <p><asp:Label ID="lblMachineType" runat="server" Text="Machine Model" />
           <asp:DropDownList ID="cbomachinetype" runat="server" AutoPostBack="true" OnSelectedIndexChanged="cbomachinetype_SelectedIndexChanged" /></p>
        <img id="productimg" runat="server" alt="" width="120" />
        <p><asp:Label ID="Label38" runat="server" Text="Serial No" /> <asp:TextBox ID="txtmachineip" runat="server" /></p>
        <p><asp:Label ID="lblPortNo" runat="server" Text="Port No" /> <asp:TextBox ID="txtportno" runat="server" /></p>
        <p><asp:Label ID="lblMachineName" runat="server" Text="Machine Name" /> <asp:TextBox ID="txtpwd" runat="server" /></p>
        <p><asp:Label ID="lblBranchName" runat="server" Text="Branch" />
           <asp:DropDownList ID="CboBranch" runat="server" OnSelectedIndexChanged="CboBranch_SelectedIndexChanged" /></p>
        <p><asp:Label ID="lblInOutOnlyforAccessControl" runat="server" Text="In/Out (only for access control)" />
           <asp:DropDownList ID="DropDownList1" runat="server">
               <asp:ListItem Value=""></asp:ListItem>
               <asp:ListItem Value="In">IN</asp:ListItem>
               <asp:ListItem Value="Out">OUT</asp:ListItem>
           </asp:DropDownList></p>
        <p>Linked devices <asp:ListBox ID="txtDeviceId" runat="server" SelectionMode="Multiple" /></p>
        <p><asp:Label ID="lblSelectCountrieTimeZone" runat="server" Text="Time zone" />
           <asp:DropDownList ID="DropDownList2" runat="server" /></p>
        <asp:Button ID="cmdsave" runat="server" Text="Save" OnClick="cmdsave_Click" />
        <asp:Button ID="cmdcancel" runat="server" Text="Cancel" OnClick="cmdcancel_Click" />
    </div>
</asp:Content>
