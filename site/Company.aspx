<%@ Page Title="Company" Language="C#" MasterPageFile="~/Realtimesite.Master" AutoEventWireup="true" Inherits="Company" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
    <div id="abcs" runat="server">
        <div id="cardheadergreen" runat="server"></div>
        <p><asp:Label ID="lblCompanyDetails" runat="server" Text="Company Details" /></p>
        <p><asp:Label ID="lblCompanyName" runat="server" Text="Company Name" /> <asp:TextBox ID="txtComname" runat="server" /></p>
        <p><asp:Label ID="lblAddress" runat="server" Text="Address" /> <asp:TextBox ID="txtComaddress" runat="server" /></p>
        <p><asp:Label ID="lblEmailId" runat="server" Text="E-mail ID" /> <asp:TextBox ID="txtComEmail" runat="server" /></p>
        <p><asp:Label ID="lblPhoneNo" runat="server" Text="Phone No" /> <asp:TextBox ID="txtComPhone" runat="server" /></p>
        <p><asp:Label ID="lblAdvancedCompanyDetails" runat="server" Text="Advanced Company Details" /></p>
        <p><asp:Label ID="lblDescription" runat="server" Text="Description" /> <asp:TextBox ID="txtComDesc" runat="server" /></p>
        <p><asp:Label ID="lblVATNo" runat="server" Text="VAT No" /> <asp:DropDownList ID="txtComvat" runat="server" /></p>
        <p><asp:Label ID="lblPFNo" runat="server" Text="PF No" /> <asp:TextBox ID="txtComPf" runat="server" /></p>
        <p><asp:Label ID="lblTaxNo" runat="server" Text="Tax No" /> <asp:TextBox ID="txtEmpDesignId" runat="server" /></p>
        <p><asp:Label ID="lblTinNo" runat="server" Text="Tin No" /> <asp:TextBox ID="txtComtan" runat="server" /></p>
        <p><asp:Label ID="lblRegistrationNo" runat="server" Text="Registration No" /> <asp:TextBox ID="txtComReg" runat="server" /></p>
        <p><asp:Label ID="lblESINo" runat="server" Text="ESI No" /> <asp:TextBox ID="txtComEsi" runat="server" /></p>
        <p>PAN No <asp:TextBox ID="txtComPancard" runat="server" /></p>
        <p><asp:Label ID="lblPF" runat="server" Text="PF" /> <asp:TextBox ID="txtpf" runat="server" /></p>
        <p><asp:Label ID="lblEPF" runat="server" Text="EPF" /> <asp:TextBox ID="txtfpf" runat="server" /></p>
        <p><asp:Label ID="lblPPF" runat="server" Text="PPF" /> <asp:TextBox ID="txtppf" runat="server" /></p>
        <p><asp:Label ID="lblESI" runat="server" Text="ESI" /> <asp:TextBox ID="txtesi" runat="server" /></p>
        <p><asp:Label ID="lblDefineAdditionHeads" runat="server" Text="Addition Heads" /></p>
        <p><asp:Label ID="lblDefineAdditionHeadsHead1" runat="server" Text="Head 1" /> <asp:TextBox ID="txtadd1" runat="server" /></p>
        <p><asp:Label ID="lblDefineAdditionHeadsHead2" runat="server" Text="Head 2" /> <asp:TextBox ID="txtadd2" runat="server" /></p>
        <p><asp:Label ID="lblDefineAdditionHeadsHead3" runat="server" Text="Head 3" /> <asp:TextBox ID="txtadd3" runat="server" /></p>
        <p><asp:Label ID="lblDefineAdditionHeadsHead4" runat="server" Text="Head 4" /> <asp:TextBox ID="txtadd4" runat="server" /></p>
        <p><asp:Label ID="lblDefineAdditionHeadsHead5" runat="server" Text="Head 5" /> <asp:TextBox ID="txtadd5" runat="server" /></p>
        <p><asp:Label ID="lblDefineAdditionHeadsHead6" runat="server" Text="Head 6" /> <asp:TextBox ID="txtadd6" runat="server" /></p>
        <p><asp:Label ID="lblDefineAdditionHeadsHead7" runat="server" Text="Head 7" /> <asp:TextBox ID="txtadd7" runat="server" /></p>
        <p><asp:Label ID="lblDefineAdditionHeadsHead8Fix" runat="server" Text="Head 8 (fixed)" /> <asp:TextBox ID="txtadd8" runat="server" /></p>
        <p><asp:Label ID="lblDefineAdditionHeadsHead9Fix" runat="server" Text="Head 9 (fixed)" /> <asp:TextBox ID="txtadd9" runat="server" /></p>
        <p><asp:Label ID="lblDefineAdditionHeadsHead10Fix" runat="server" Text="Head 10 (fixed)" /> <asp:TextBox ID="txtadd10" runat="server" /></p>
        <p><asp:Label ID="lblFixedDeductionHeads" runat="server" Text="Fixed Deduction Heads" /></p>
        <p><asp:Label ID="lblFixedDeductionHeadsHead1" runat="server" Text="Head 1" /> <asp:TextBox ID="txtFDed1" runat="server" /></p>
        <p><asp:Label ID="lblFixedDeductionHeadsHead2" runat="server" Text="Head 2" /> <asp:TextBox ID="txtFDed2" runat="server" /></p>
        <p><asp:Label ID="lblFixedDeductionHeadsHead3" runat="server" Text="Head 3" /> <asp:TextBox ID="txtFDed3" runat="server" /></p>
        <p><asp:Label ID="lblFixedDeductionHeadsHead4" runat="server" Text="Head 4" /> <asp:TextBox ID="txtFDed4" runat="server" /></p>
        <p><asp:Label ID="lblFixedDeductionHeadsHead5" runat="server" Text="Head 5" /> <asp:TextBox ID="txtFDed5" runat="server" /></p>
        <p><asp:Label ID="lblDefineDeductionHeads" runat="server" Text="Define Deduction Heads" /></p>
        <p><asp:Label ID="lblDefineDeductionHeadsHead1" runat="server" Text="Head 1" /> <asp:TextBox ID="txtsub1" runat="server" /></p>
        <p><asp:Label ID="lblDefineDeductionHeadsHead2" runat="server" Text="Head 2" /> <asp:TextBox ID="txtsub2" runat="server" /></p>
        <p><asp:Label ID="lblDefineDeductionHeadsHead3" runat="server" Text="Head 3" /> <asp:TextBox ID="txtsub3" runat="server" /></p>
        <p><asp:Label ID="lblDefineDeductionHeadsHead4" runat="server" Text="Head 4" /> <asp:TextBox ID="txtsub4" runat="server" /></p>
        <p><asp:Label ID="lblDefineDeductionHeadsHead5" runat="server" Text="Head 5" /> <asp:TextBox ID="txtsub5" runat="server" /></p>
        <asp:Panel ID="Panel1" runat="server">
            <p>Users with access to this company</p>
            <asp:CheckBoxList ID="chkuser" runat="server" />
        </asp:Panel>
        <asp:Button ID="cmdsave" runat="server" Text="Save" OnClick="cmdsave_Click" />
        <asp:Button ID="cmdcancel" runat="server" Text="Cancel" OnClick="cmdcancel_Click" />
    </div>
</asp:Content>
