<%@ Page Title="Loans and Advances" Language="C#" MasterPageFile="~/Realtimesite.Master" AutoEventWireup="true" Inherits="LoanNew" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
    <h3>Loans and Advances</h3>
    <div id="loanList" runat="server">
        <p>Status
           <asp:DropDownList ID="ddlLoanStatus" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlLoanStatus_SelectedIndexChanged">
               <asp:ListItem Value="1" Text="Live Loans" />
               <asp:ListItem Value="2" Text="Closed Loans" />
           </asp:DropDownList>
           <asp:Button ID="Btnadd" runat="server" Text="Add" OnClick="Btnadd_Click" CausesValidation="false" /></p>
        <p>From (dd/MM/yyyy) <asp:TextBox ID="txtFromDate" runat="server" />
           To (dd/MM/yyyy) <asp:TextBox ID="txtToDate" runat="server" />
           <asp:Button ID="btnSearchDate" runat="server" Text="Search" OnClick="btnSearchDate_Click" CausesValidation="false" />
           <asp:Button ID="btnExportPdf" runat="server" Text="Export PDF" Visible="false" OnClick="btnExportPdf_Click" CausesValidation="false" /></p>
        <p><asp:Label ID="lblTotalRecords" runat="server" /> <asp:Label ID="lblNoData" runat="server" /></p>
        <asp:GridView ID="gvLoans" runat="server" AutoGenerateColumns="false" DataKeyNames="LoanId" AllowPaging="true" PageSize="20"
            OnRowCommand="gvLoans_RowCommand" OnPageIndexChanging="gvLoans_PageIndexChanging">
            <Columns>
                <asp:BoundField DataField="LoanId" HeaderText="ID" />
                <asp:BoundField DataField="Loan_Type" HeaderText="Type" />
                <asp:BoundField DataField="Loan_Name" HeaderText="Loan Name" />
                <asp:BoundField DataField="EmpDisplay" HeaderText="Employee" />
                <asp:BoundField DataField="Amount" HeaderText="Amount" DataFormatString="{0:N2}" />
                <asp:BoundField DataField="IntRate" HeaderText="Interest" />
                <asp:BoundField DataField="Term" HeaderText="Term" />
                <asp:BoundField DataField="TotalAmount" HeaderText="Total Amount" DataFormatString="{0:N2}" />
                <asp:BoundField DataField="StartFrom" HeaderText="Start From" DataFormatString="{0:dd/MM/yyyy}" />
                <asp:TemplateField>
                    <ItemTemplate>
                        <asp:LinkButton ID="lnkEdit" runat="server" Text="Edit" CommandName="EditLoan" CommandArgument='<%# Eval("LoanId") %>' CausesValidation="false" />
                        <asp:LinkButton ID="lnkEmi" runat="server" Text="EMI" CommandName="ShowEMI" CommandArgument='<%# Eval("LoanId") %>' CausesValidation="false" />
                        <asp:LinkButton ID="lnkReceipt" runat="server" Text="Receipt" CommandName="ViewEmiReceipt" CommandArgument='<%# Eval("LoanId") %>' CausesValidation="false" />
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
    </div>
    <div id="loanForm" runat="server" visible="false">
        <h4><asp:Label ID="lblLoanFormTitle" runat="server" Text="Add New Loan" /></h4>
        <asp:HiddenField ID="hdnLoanId" runat="server" />
        <p>Loan name <asp:TextBox ID="txtLoanName" runat="server" />
           <asp:RequiredFieldValidator ID="rfvLoanName" runat="server" ControlToValidate="txtLoanName" ErrorMessage="Loan name is required" /></p>
        <p>Employee <asp:DropDownList ID="ddlEmployee" runat="server" /></p>
        <p>Type
           <asp:DropDownList ID="ddlLoanType" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlLoanType_SelectedIndexChanged" CausesValidation="false">
               <asp:ListItem Value="Loan" Text="Loan" />
               <asp:ListItem Value="Advance" Text="Advance" />
           </asp:DropDownList></p>
        <p>Amount <asp:TextBox ID="txtAmount" runat="server" />
           <asp:RequiredFieldValidator ID="rfvAmount" runat="server" ControlToValidate="txtAmount" ErrorMessage="Amount is required" /></p>
        <p>Interest rate (%) <asp:TextBox ID="txtIntRate" runat="server" Text="0" /></p>
        <p>Term (months) <asp:TextBox ID="txtTerm" runat="server" Text="1" /></p>
        <p>Start from (dd/MM/yyyy) <asp:TextBox ID="txtStartFrom" runat="server" />
           <asp:RequiredFieldValidator ID="rfvStartFrom" runat="server" ControlToValidate="txtStartFrom" ErrorMessage="Start date is required" /></p>
        <p>Total amount <asp:TextBox ID="txtTotalAmount" runat="server" ReadOnly="true" /></p>
        <button id="btnSave" runat="server" type="submit" onserverclick="btnSave_Click">Save</button>
        <asp:Button ID="btnCancel" runat="server" Text="Cancel" OnClick="btnCancel_Click" CausesValidation="false" />
    </div>
    <div id="emiModal">
        <div id="emiResult"></div>
    </div>
</asp:Content>
