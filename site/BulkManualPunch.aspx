<%@ Page Title="Bulk Manual Punch" Language="C#" MasterPageFile="~/Realtimesite.Master" AutoEventWireup="true" Inherits="BulkManualPunch" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
    <div id="Employee1234" runat="server">
        <div id="cardheadergreen" runat="server">
            <h3>Bulk Manual Punch</h3>
        </div>
        <p><asp:Label ID="totalemp" runat="server" /></p>
        <p><asp:CheckBox ID="CheckBox1" runat="server" Text="Select all / deselect all" AutoPostBack="true" OnCheckedChanged="CheckBox1_CheckedChanged" /></p>
        <asp:GridView ID="Grid1" runat="server" AutoGenerateColumns="false" DataKeyNames="EmpId" AllowPaging="true" PageSize="50"
            OnPageIndexChanging="Grid1_PageIndexChanging" OnRowDataBound="Grid1_RowDataBound" OnDataBound="Grid1_DataBound">
            <Columns>
                <asp:TemplateField>
                    <ItemTemplate><asp:CheckBox ID="cbRows" runat="server" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Photo">
                    <ItemTemplate><asp:Image ID="Image1" runat="server" Width="40" /></ItemTemplate>
                </asp:TemplateField>
                <asp:HyperLinkField DataTextField="EmpCode" HeaderText="Employee Code" DataNavigateUrlFields="EmpId" DataNavigateUrlFormatString="BulkManualPunch.aspx?RowId={0}" />
                <asp:BoundField DataField="EmpName" HeaderText="Employee Name" />
                <asp:BoundField DataField="Cardno" HeaderText="Card No" />
                <asp:BoundField DataField="Dept_Name" HeaderText="Department" />
                <asp:BoundField DataField="Desig_Name" HeaderText="Designation" />
                <asp:BoundField DataField="Branch" HeaderText="Branch" />
            </Columns>
        </asp:GridView>
        <asp:Button ID="BtnAdd" runat="server" Text="Add" OnClick="BtnAdd_Click" />
        <asp:Button ID="BtnDel" runat="server" Text="Delete" OnClick="BtnDel_Click" />
        <asp:Button ID="BtnImportFromExcel" runat="server" Text="Import" OnClick="BtnImportFromExcel_Click" />
        <asp:Button ID="Button2" runat="server" Text="Export CSV" OnClick="Button2_Click" />
        <asp:Button ID="Button1" runat="server" Text="Close" OnClick="Button1_Click" />

        <h4>Punches for <asp:Label ID="empopid" runat="server" /></h4>
        <p>From Date (dd/MM/yyyy) <input type="text" id="fromdate" runat="server" />
           To Date (dd/MM/yyyy) <input type="text" id="todate" runat="server" />
           <asp:Button ID="generatedate" runat="server" Text="Show Days" OnClick="generatedate_Click" /></p>
        <div id="updatelogdiv" runat="server" visible="false">
            <table>
                <tr><th>Date</th><th>In (HH:mm)</th><th>Out (HH:mm)</th><th>Remark</th></tr>
                <tr><td><asp:TextBox ID="date1" runat="server" Visible="false" /></td><td><asp:TextBox ID="in1" runat="server" Visible="false" /></td><td><asp:TextBox ID="out1" runat="server" Visible="false" /></td><td><asp:TextBox ID="remark1" runat="server" Visible="false" /></td></tr>
                <tr><td><asp:TextBox ID="date2" runat="server" Visible="false" /></td><td><asp:TextBox ID="in2" runat="server" Visible="false" /></td><td><asp:TextBox ID="out2" runat="server" Visible="false" /></td><td><asp:TextBox ID="remark2" runat="server" Visible="false" /></td></tr>
                <tr><td><asp:TextBox ID="date3" runat="server" Visible="false" /></td><td><asp:TextBox ID="in3" runat="server" Visible="false" /></td><td><asp:TextBox ID="out3" runat="server" Visible="false" /></td><td><asp:TextBox ID="remark3" runat="server" Visible="false" /></td></tr>
                <tr><td><asp:TextBox ID="date4" runat="server" Visible="false" /></td><td><asp:TextBox ID="in4" runat="server" Visible="false" /></td><td><asp:TextBox ID="out4" runat="server" Visible="false" /></td><td><asp:TextBox ID="remark4" runat="server" Visible="false" /></td></tr>
                <tr><td><asp:TextBox ID="date5" runat="server" Visible="false" /></td><td><asp:TextBox ID="in5" runat="server" Visible="false" /></td><td><asp:TextBox ID="out5" runat="server" Visible="false" /></td><td><asp:TextBox ID="remark5" runat="server" Visible="false" /></td></tr>
                <tr><td><asp:TextBox ID="date6" runat="server" Visible="false" /></td><td><asp:TextBox ID="in6" runat="server" Visible="false" /></td><td><asp:TextBox ID="out6" runat="server" Visible="false" /></td><td><asp:TextBox ID="remark6" runat="server" Visible="false" /></td></tr>
                <tr><td><asp:TextBox ID="date7" runat="server" Visible="false" /></td><td><asp:TextBox ID="in7" runat="server" Visible="false" /></td><td><asp:TextBox ID="out7" runat="server" Visible="false" /></td><td><asp:TextBox ID="remark7" runat="server" Visible="false" /></td></tr>
                <tr><td><asp:TextBox ID="date8" runat="server" Visible="false" /></td><td><asp:TextBox ID="in8" runat="server" Visible="false" /></td><td><asp:TextBox ID="out8" runat="server" Visible="false" /></td><td><asp:TextBox ID="remark8" runat="server" Visible="false" /></td></tr>
                <tr><td><asp:TextBox ID="date9" runat="server" Visible="false" /></td><td><asp:TextBox ID="in9" runat="server" Visible="false" /></td><td><asp:TextBox ID="out9" runat="server" Visible="false" /></td><td><asp:TextBox ID="remark9" runat="server" Visible="false" /></td></tr>
                <tr><td><asp:TextBox ID="date10" runat="server" Visible="false" /></td><td><asp:TextBox ID="in10" runat="server" Visible="false" /></td><td><asp:TextBox ID="out10" runat="server" Visible="false" /></td><td><asp:TextBox ID="remark10" runat="server" Visible="false" /></td></tr>
                <tr><td><asp:TextBox ID="date11" runat="server" Visible="false" /></td><td><asp:TextBox ID="in11" runat="server" Visible="false" /></td><td><asp:TextBox ID="out11" runat="server" Visible="false" /></td><td><asp:TextBox ID="remark11" runat="server" Visible="false" /></td></tr>
                <tr><td><asp:TextBox ID="date12" runat="server" Visible="false" /></td><td><asp:TextBox ID="in12" runat="server" Visible="false" /></td><td><asp:TextBox ID="out12" runat="server" Visible="false" /></td><td><asp:TextBox ID="remark12" runat="server" Visible="false" /></td></tr>
                <tr><td><asp:TextBox ID="date13" runat="server" Visible="false" /></td><td><asp:TextBox ID="in13" runat="server" Visible="false" /></td><td><asp:TextBox ID="out13" runat="server" Visible="false" /></td><td><asp:TextBox ID="remark13" runat="server" Visible="false" /></td></tr>
                <tr><td><asp:TextBox ID="date14" runat="server" Visible="false" /></td><td><asp:TextBox ID="in14" runat="server" Visible="false" /></td><td><asp:TextBox ID="out14" runat="server" Visible="false" /></td><td><asp:TextBox ID="remark14" runat="server" Visible="false" /></td></tr>
                <tr><td><asp:TextBox ID="date15" runat="server" Visible="false" /></td><td><asp:TextBox ID="in15" runat="server" Visible="false" /></td><td><asp:TextBox ID="out15" runat="server" Visible="false" /></td><td><asp:TextBox ID="remark15" runat="server" Visible="false" /></td></tr>
                <tr><td><asp:TextBox ID="date16" runat="server" Visible="false" /></td><td><asp:TextBox ID="in16" runat="server" Visible="false" /></td><td><asp:TextBox ID="out16" runat="server" Visible="false" /></td><td><asp:TextBox ID="remark16" runat="server" Visible="false" /></td></tr>
                <tr><td><asp:TextBox ID="date17" runat="server" Visible="false" /></td><td><asp:TextBox ID="in17" runat="server" Visible="false" /></td><td><asp:TextBox ID="out17" runat="server" Visible="false" /></td><td><asp:TextBox ID="remark17" runat="server" Visible="false" /></td></tr>
                <tr><td><asp:TextBox ID="date18" runat="server" Visible="false" /></td><td><asp:TextBox ID="in18" runat="server" Visible="false" /></td><td><asp:TextBox ID="out18" runat="server" Visible="false" /></td><td><asp:TextBox ID="remark18" runat="server" Visible="false" /></td></tr>
                <tr><td><asp:TextBox ID="date19" runat="server" Visible="false" /></td><td><asp:TextBox ID="in19" runat="server" Visible="false" /></td><td><asp:TextBox ID="out19" runat="server" Visible="false" /></td><td><asp:TextBox ID="remark19" runat="server" Visible="false" /></td></tr>
                <tr><td><asp:TextBox ID="date20" runat="server" Visible="false" /></td><td><asp:TextBox ID="in20" runat="server" Visible="false" /></td><td><asp:TextBox ID="out20" runat="server" Visible="false" /></td><td><asp:TextBox ID="remark20" runat="server" Visible="false" /></td></tr>
                <tr><td><asp:TextBox ID="date21" runat="server" Visible="false" /></td><td><asp:TextBox ID="in21" runat="server" Visible="false" /></td><td><asp:TextBox ID="out21" runat="server" Visible="false" /></td><td><asp:TextBox ID="remark21" runat="server" Visible="false" /></td></tr>
                <tr><td><asp:TextBox ID="date22" runat="server" Visible="false" /></td><td><asp:TextBox ID="in22" runat="server" Visible="false" /></td><td><asp:TextBox ID="out22" runat="server" Visible="false" /></td><td><asp:TextBox ID="remark22" runat="server" Visible="false" /></td></tr>
                <tr><td><asp:TextBox ID="date23" runat="server" Visible="false" /></td><td><asp:TextBox ID="in23" runat="server" Visible="false" /></td><td><asp:TextBox ID="out23" runat="server" Visible="false" /></td><td><asp:TextBox ID="remark23" runat="server" Visible="false" /></td></tr>
                <tr><td><asp:TextBox ID="date24" runat="server" Visible="false" /></td><td><asp:TextBox ID="in24" runat="server" Visible="false" /></td><td><asp:TextBox ID="out24" runat="server" Visible="false" /></td><td><asp:TextBox ID="remark24" runat="server" Visible="false" /></td></tr>
                <tr><td><asp:TextBox ID="date25" runat="server" Visible="false" /></td><td><asp:TextBox ID="in25" runat="server" Visible="false" /></td><td><asp:TextBox ID="out25" runat="server" Visible="false" /></td><td><asp:TextBox ID="remark25" runat="server" Visible="false" /></td></tr>
                <tr><td><asp:TextBox ID="date26" runat="server" Visible="false" /></td><td><asp:TextBox ID="in26" runat="server" Visible="false" /></td><td><asp:TextBox ID="out26" runat="server" Visible="false" /></td><td><asp:TextBox ID="remark26" runat="server" Visible="false" /></td></tr>
                <tr><td><asp:TextBox ID="date27" runat="server" Visible="false" /></td><td><asp:TextBox ID="in27" runat="server" Visible="false" /></td><td><asp:TextBox ID="out27" runat="server" Visible="false" /></td><td><asp:TextBox ID="remark27" runat="server" Visible="false" /></td></tr>
                <tr><td><asp:TextBox ID="date28" runat="server" Visible="false" /></td><td><asp:TextBox ID="in28" runat="server" Visible="false" /></td><td><asp:TextBox ID="out28" runat="server" Visible="false" /></td><td><asp:TextBox ID="remark28" runat="server" Visible="false" /></td></tr>
                <tr><td><asp:TextBox ID="date29" runat="server" Visible="false" /></td><td><asp:TextBox ID="in29" runat="server" Visible="false" /></td><td><asp:TextBox ID="out29" runat="server" Visible="false" /></td><td><asp:TextBox ID="remark29" runat="server" Visible="false" /></td></tr>
                <tr><td><asp:TextBox ID="date30" runat="server" Visible="false" /></td><td><asp:TextBox ID="in30" runat="server" Visible="false" /></td><td><asp:TextBox ID="out30" runat="server" Visible="false" /></td><td><asp:TextBox ID="remark30" runat="server" Visible="false" /></td></tr>
                <tr><td><asp:TextBox ID="date31" runat="server" Visible="false" /></td><td><asp:TextBox ID="in31" runat="server" Visible="false" /></td><td><asp:TextBox ID="out31" runat="server" Visible="false" /></td><td><asp:TextBox ID="remark31" runat="server" Visible="false" /></td></tr>
            </table>
            <asp:Button ID="btnsavelog" runat="server" Text="Save Log" OnClick="btnsavelog_Click" />
        </div>
    </div>
</asp:Content>
