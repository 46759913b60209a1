<%@ Page Title="Bonus" Language="C#" MasterPageFile="~/Realtimesite.Master" AutoEventWireup="true" Inherits="Bonus" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
    <div id="branchlist" runat="server">
        <h3>Employee Bonus</h3>
        <div id="loanList" runat="server">
            <p>Status
               <asp:DropDownList ID="ddlBonusStatus" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlBonusStatus_SelectedIndexChanged">
                   <asp:ListItem Value="0" Text="All" />
                   <asp:ListItem Value="1" Text="Pending In Salary" />
                   <asp:ListItem Value="2" Text="Bonus Process in Salary" />
               </asp:DropDownList>
               <asp:Button ID="Btnadd" runat="server" Text="Add" OnClick="Btnadd_Click" CausesValidation="false" /></p>
            <p>From (dd/MM/yyyy) <asp:TextBox ID="txtFromDate" runat="server" />
               To (dd/MM/yyyy) <asp:TextBox ID="txtToDate" runat="server" />
               <asp:Button ID="btnSearchDate" runat="server" Text="Search" OnClick="btnSearchDate_Click" CausesValidation="false" />
               <asp:Button ID="btnExportPdf" runat="server" Text="Export PDF" Visible="false" OnClick="btnExportPdf_Click" CausesValidation="false" /></p>
            <p><asp:Label ID="lblTotalRecords" runat="server" /> <asp:Label ID="lblNoData" runat="server" /></p>
            <asp:GridView ID="gvLoans" runat="server" AutoGenerateColumns="false" DataKeyNames="BonusID" AllowPaging="true" PageSize="20"
                OnRowCommand="gvLoans_RowCommand" OnPageIndexChanging="gvLoans_PageIndexChanging">
                <Columns>
                    <asp:BoundField DataField="BonusID" HeaderText="ID" />
                    <asp:BoundField DataField="EmpDisplay" HeaderText="Employee" />
                    <asp:BoundField DataField="Dept_Names" HeaderText="Department" />
                    <asp:BoundField DataField="BonusAmount" HeaderText="Amount" DataFormatString="{0:N2}" />
                    <asp:BoundField DataField="BonusType" HeaderText="Type" />
                    <asp:BoundField DataField="BonusDate" HeaderText="Date" DataFormatString="{0:dd/MM/yyyy}" />
                    <asp:BoundField DataField="Remarks" HeaderText="Remarks" />
                    <asp:BoundField DataField="Remarks1" HeaderText="Status" />
                    <asp:TemplateField>
                        <ItemTemplate>
                            <asp:LinkButton ID="lnkEdit" runat="server" Text="Edit" CommandName="EditBonus" CommandArgument='<%# Eval("BonusID") %>' CausesValidation="false" />
                            <asp:LinkButton ID="lnkDelete" runat="server" Text="Delete" CommandName="DeleteBonus" CommandArgument='<%# Eval("BonusID") %>' CausesValidation="false" OnClientClick="return confirm('Delete this bonus?');" />
                        </ItemTemplate>
                    </asp:TemplateField>
                </Columns>
            </asp:GridView>
        </div>
        <div id="loanForm" runat="server" visible="false">
            <h4><asp:Label ID="lblLoanFormTitle" runat="server" Text="Add New Bonus" /></h4>
            <asp:HiddenField ID="hdnBonusID" runat="server" />
            <p>Employee <asp:DropDownList ID="ddlEmployee" runat="server" AppendDataBoundItems="true" /></p>
            <p>Bonus type
               <asp:DropDownList ID="ddlLoanType" runat="server">
                   <asp:ListItem Value="" Text="-- Select --" />
                   <asp:ListItem Value="Festival Bonus" Text="Festival Bonus" />
                   <asp:ListItem Value="Performance Bonus" Text="Performance Bonus" />
               </asp:DropDownList></p>
            <p>Amount <asp:TextBox ID="txtAmount" runat="server" /></p>
            <p>Bonus date (dd/MM/yyyy) <asp:TextBox ID="txtStartFrom" runat="server" /></p>
            <p>Remarks <asp:TextBox ID="TxtRemark" runat="server" /></p>
            <button id="btnSave" runat="server" type="submit" onserverclick="btnSave_Click">Save</button>
            <asp:Button ID="btnCancel" runat="server" Text="Cancel" OnClick="btnCancel_Click" CausesValidation="false" />
        </div>
    </div>
</asp:Content>
