<%@ Page Title="Employee List" Language="C#" MasterPageFile="~/Realtimesite.Master" AutoEventWireup="true" Inherits="ChangeShiftNew" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
    <div id="Employee1234" runat="server">
        <div id="cardheadergreen" runat="server">
            <h3>Employee List</h3>
        </div>
        <p><asp:Label ID="totalemp" runat="server" /></p>
        <p><asp:Button ID="BtnAdd" runat="server" Text="Add" OnClick="BtnAdd_Click" />
            <asp:Button ID="BtnDel" runat="server" Text="Delete" OnClick="BtnDel_Click" OnClientClick="return confirm('Delete the checked employees?');" />
            <asp:Button ID="Button2" runat="server" Text="Export CSV" OnClick="Button2_Click" />
            <asp:Button ID="BtnImportFromExcel" runat="server" Text="Import from Excel" OnClick="BtnImportFromExcel_Click" />
            <asp:Button ID="Button1" runat="server" Text="Close" OnClick="Button1_Click" /></p>
        <p><asp:CheckBox ID="CheckBox1" runat="server" Text="Select all" AutoPostBack="true" OnCheckedChanged="CheckBox1_CheckedChanged" /></p>
        <asp:GridView ID="Grid1" runat="server" AutoGenerateColumns="false" DataKeyNames="EmpId" AllowPaging="true" PageSize="50"
            OnPageIndexChanging="Grid1_PageIndexChanging" OnRowDataBound="Grid1_RowDataBound" OnRowCommand="Grid1_RowCommand" OnDataBound="Grid1_DataBound">
            <Columns>
                <asp:TemplateField>
                    <ItemTemplate><asp:CheckBox ID="cbRows" runat="server" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate><asp:Image ID="Image1" runat="server" Width="40" /></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="EmpName" HeaderText="Employee" />
                <asp:BoundField DataField="EmpCode" HeaderText="Code" />
                <asp:BoundField DataField="Cardno" HeaderText="Card No." />
                <asp:BoundField DataField="Dept_Name" HeaderText="Department" />
                <asp:BoundField DataField="Desig_Name" HeaderText="Designation" />
                <asp:BoundField DataField="Branch" HeaderText="Branch" />
                <asp:TemplateField>
                    <ItemTemplate><asp:LinkButton ID="lnkShift" runat="server" CommandName="ChangeShift" CommandArgument='<%# Eval("EmpId") %>' Text="Change shift" /></ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>

        <h4>Change shift</h4>
        <p><asp:Label ID="empopid" runat="server" /> <asp:Label ID="lblEMpidid" runat="server" Visible="false" /></p>
        <p>From <input type="text" id="fromdate" runat="server" placeholder="dd/MM/yyyy" />
            To <input type="text" id="todate" runat="server" placeholder="dd/MM/yyyy" />
            <asp:Button ID="generatedate" runat="server" Text="Show" OnClick="generatedate_Click" /></p>
        <div id="updatelogdiv" runat="server" visible="false">
            <table>
                <tr><th>Date</th><th>Shift</th><th><asp:Label ID="lblt3" runat="server" Text="Date" /></th><th><asp:Label ID="lblt4" runat="server" Text="Shift" /></th></tr>
                <tr><td><asp:TextBox ID="date1" runat="server" /></td><td><asp:DropDownList ID="in1" runat="server" /></td><td><asp:TextBox ID="date17" runat="server" /></td><td><asp:DropDownList ID="in17" runat="server" /></td></tr>
                <tr><td><asp:TextBox ID="date2" runat="server" /></td><td><asp:DropDownList ID="in2" runat="server" /></td><td><asp:TextBox ID="date18" runat="server" /></td><td><asp:DropDownList ID="in18" runat="server" /></td></tr>
                <tr><td><asp:TextBox ID="date3" runat="server" /></td><td><asp:DropDownList ID="in3" runat="server" /></td><td><asp:TextBox ID="date19" runat="server" /></td><td><asp:DropDownList ID="in19" runat="server" /></td></tr>
                <tr><td><asp:TextBox ID="date4" runat="server" /></td><td><asp:DropDownList ID="in4" runat="server" /></td><td><asp:TextBox ID="date20" runat="server" /></td><td><asp:DropDownList ID="in20" runat="server" /></td></tr>
                <tr><td><asp:TextBox ID="date5" runat="server" /></td><td><asp:DropDownList ID="in5" runat="server" /></td><td><asp:TextBox ID="date21" runat="server" /></td><td><asp:DropDownList ID="in21" runat="server" /></td></tr>
                <tr><td><asp:TextBox ID="date6" runat="server" /></td><td><asp:DropDownList ID="in6" runat="server" /></td><td><asp:TextBox ID="date22" runat="server" /></td><td><asp:DropDownList ID="in22" runat="server" /></td></tr>
                <tr><td><asp:TextBox ID="date7" runat="server" /></td><td><asp:DropDownList ID="in7" runat="server" /></td><td><asp:TextBox ID="date23" runat="server" /></td><td><asp:DropDownList ID="in23" runat="server" /></td></tr>
                <tr><td><asp:TextBox ID="date8" runat="server" /></td><td><asp:DropDownList ID="in8" runat="server" /></td><td><asp:TextBox ID="date24" runat="server" /></td><td><asp:DropDownList ID="in24" runat="server" /></td></tr>
                <tr><td><asp:TextBox ID="date9" runat="server" /></td><td><asp:DropDownList ID="in9" runat="server" /></td><td><asp:TextBox ID="date25" runat="server" /></td><td><asp:DropDownList ID="in25" runat="server" /></td></tr>
                <tr><td><asp:TextBox ID="date10" runat="server" /></td><td><asp:DropDownList ID="in10" runat="server" /></td><td><asp:TextBox ID="date26" runat="server" /></td><td><asp:DropDownList ID="in26" runat="server" /></td></tr>
                <tr><td><asp:TextBox ID="date11" runat="server" /></td><td><asp:DropDownList ID="in11" runat="server" /></td><td><asp:TextBox ID="date27" runat="server" /></td><td><asp:DropDownList ID="in27" runat="server" /></td></tr>
                <tr><td><asp:TextBox ID="date12" runat="server" /></td><td><asp:DropDownList ID="in12" runat="server" /></td><td><asp:TextBox ID="date28" runat="server" /></td><td><asp:DropDownList ID="in28" runat="server" /></td></tr>
                <tr><td><asp:TextBox ID="date13" runat="server" /></td><td><asp:DropDownList ID="in13" runat="server" /></td><td><asp:TextBox ID="date29" runat="server" /></td><td><asp:DropDownList ID="in29" runat="server" /></td></tr>
                <tr><td><asp:TextBox ID="date14" runat="server" /></td><td><asp:DropDownList ID="in14" runat="server" /></td><td><asp:TextBox ID="date30" runat="server" /></td><td><asp:DropDownList ID="in30" runat="server" /></td></tr>
                <tr><td><asp:TextBox ID="date15" runat="server" /></td><td><asp:DropDownList ID="in15" runat="server" /></td><td><asp:TextBox ID="date31" runat="server" /></td><td><asp:DropDownList ID="in31" runat="server" /></td></tr>
                <tr><td><asp:TextBox ID="date16" runat="server" /></td><td><asp:DropDownList ID="in16" runat="server" /></td></tr>
            </table>
            <asp:Button ID="btnsavelog" runat="server" Text="Save" OnClick="btnsavelog_Click" />
        </div>
    </div>
</asp:Content>
