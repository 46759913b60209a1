<%-- 004_HR/src/HR/ReportViewer_Macedonian.aspx for this host: the class is built (no CodeFile), and Mono wants a Duration with OutputCache. --%>
<%@ Page Language="C#"  MasterPageFile="~/Blank.master" AutoEventWireup="true"  Inherits="ReportViewer_Macedonian"  Culture="en-GB"      Title="Report Viewer" EnableEventValidation="false" EnableViewState="false" ViewStateMode="Disabled"  %>
<%@ OutputCache  NoStore="true" Duration="1" Location="None" VaryByParam="none"%>
<%@ Register assembly="Microsoft.ReportViewer.WebForms" namespace="Microsoft.Reporting.WebForms" tagprefix="rsweb" %>


<asp:Content ID="Content1" ContentPlaceHolderID="head" Runat="Server">
</asp:Content>

<asp:Content ID="Content2" ContentPlaceHolderID="body" Runat="Server">
 
<iframe id="frmPrint" runat="server" style="width: 0px; height: 0px; border: 0px"></iframe>
 
<div class="container" runat="server" id="ReportViewer12">
    <div class="row">
    <div class="col-sm-12">
        <asp:Button ID="cmdsave" runat="server" Text="Back" CssClass="btn btn-default" OnClick="cmdsave_Click" />
        <asp:Button ID="cmdcancel" runat="server" Text="Cancel" CssClass="btn btn-default" OnClick="cmdcancel_Click" />
        <rsweb:ReportViewer ID="ReportViewer1" runat="server" Font-Names="Verdana" 
            Font-Size="8pt" InteractiveDeviceInfos="(Collection)"
            WaitMessageFont-Names="Verdana" WaitMessageFont-Size="14pt" Height="753px" 
            Width="100%" ClientIDMode="AutoID" 
            CssClass="table table-responsive table-bordered">
            <LocalReport ReportPath="" >
            </LocalReport>
        </rsweb:ReportViewer>
        <asp:ObjectDataSource ID="ObjectDataSource1" runat="server"></asp:ObjectDataSource>
</div>
</div>
</div>
<script>
    function PrintPartOfPage() {
        document.getElementById("frmPrint").contentWindow.print();
    }
</script>
</asp:Content>
