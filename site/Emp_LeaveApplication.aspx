<%@ Page Title="Leave Application" Language="C#" MasterPageFile="~/EmpSite.master" AutoEventWireup="true" Inherits="Emp_LeaveApplication" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
    <div id="empleaveapplication" runat="server">
        <h3><asp:Label ID="lblLeaveApplication" runat="server" Text="Leave Application" /></h3>
        <p><asp:Label ID="Label22" runat="server" Text="Employee Code" /> <asp:TextBox ID="txtpaycode" runat="server" AutoPostBack="true" OnTextChanged="txtpaycode_TextChanged" /></p>
        <p><asp:Label ID="Label12" runat="server" Text="Employee Name" /> <asp:TextBox ID="txtName" runat="server" OnTextChanged="txtName_TextChanged" /></p>
        <p><asp:Label ID="Label13" runat="server" Text="Father/Husband Name" /> <asp:TextBox ID="txtfarther" runat="server" /></p>
        <p><asp:Label ID="Label5" runat="server" Text="Cardno" /> <asp:TextBox ID="txtcardno" runat="server" /></p>
        <p><asp:Label ID="Label8" runat="server" Text="Department" /> <asp:TextBox ID="txtdepartment" runat="server" /></p>
        <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" OnSelectedIndexChanged="GridView1_SelectedIndexChanged">
            <Columns>
                <asp:BoundField DataField="Leave" HeaderText="Leave" />
                <asp:BoundField DataField="Opening" HeaderText="Opening" />
                <asp:BoundField DataField="Consume" HeaderText="Consumed" />
                <asp:BoundField DataField="Balance" HeaderText="Balance" />
            </Columns>
        </asp:GridView>
        <h4><asp:Label ID="lblLeaveDetails" runat="server" Text="Leave Details" /></h4>
        <p><asp:Label ID="Label1" runat="server" Text="Leave Name" /> <asp:DropDownList ID="cboleavename" runat="server" /></p>
        <p><asp:Label ID="Label21" runat="server" Text="Date From (dd/MM/yyyy)" /> <asp:TextBox ID="txtfromdate" runat="server" OnTextChanged="txtfromdate_TextChanged" />
           <asp:Label ID="Label4" runat="server" Text="To Date (dd/MM/yyyy)" /> <asp:TextBox ID="txtdateto" runat="server" /></p>
        <p><asp:Label ID="lblLeaveDuration" runat="server" Text="Leave Duration" />
           <asp:RadioButton ID="cboquarter" runat="server" GroupName="duration" AutoPostBack="true" OnCheckedChanged="cbothreefourth_CheckedChanged" /> <asp:Label ID="lblQuarter" runat="server" Text="Quarter" />
           <asp:RadioButton ID="cbohalfday" runat="server" GroupName="duration" AutoPostBack="true" OnCheckedChanged="cbothreefourth_CheckedChanged" /> <asp:Label ID="lblHalfDay" runat="server" Text="Half Day" />
           <asp:RadioButton ID="cbothreefourth" runat="server" GroupName="duration" AutoPostBack="true" OnCheckedChanged="cbothreefourth_CheckedChanged" /> <asp:Label ID="lblhreeFourth" runat="server" Text="Three Fourth" />
           <asp:RadioButton ID="cbofullday" runat="server" GroupName="duration" Checked="true" AutoPostBack="true" OnCheckedChanged="cbothreefourth_CheckedChanged" /> <asp:Label ID="lblFullDay" runat="server" Text="Full Day" /></p>
        <p><asp:Label ID="Label6" runat="server" Text="From Time" Visible="false" /> <input type="text" id="TxtHours" runat="server" value="00:00" visible="false" />
           <asp:Label ID="Label9" runat="server" Text="To Time" Visible="false" /> <input type="text" id="TxttoHours" runat="server" value="00:00" visible="false" /></p>
        <p><asp:Label ID="Label2" runat="server" Text="Reason" /> <asp:TextBox ID="txtreason" runat="server" TextMode="MultiLine" /></p>
        <asp:Button ID="cmdsave" runat="server" Text="Save" OnClick="cmdsave_Click" />
        <asp:Button ID="cmdcancel" runat="server" Text="Cancel" OnClick="cmdcancel_Click" />
    </div>
</asp:Content>
