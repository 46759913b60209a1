<%@ Page Title="Leave Application" Language="C#" MasterPageFile="~/Realtimesite.Master" AutoEventWireup="true" Inherits="LeaveApplication" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
    <div id="Leaveapplication" runat="server">
        <h3><asp:Label ID="lblLeaveApplication" runat="server" Text="Leave Application" /></h3>
        <p><asp:Label ID="Label22" runat="server" Text="Employee Code" /> <asp:TextBox ID="txtpaycode" runat="server" AutoPostBack="true" OnTextChanged="txtpaycode_TextChanged" /></p>
        <p><asp:Label ID="Label21" runat="server" Text="Name" /> <asp:TextBox ID="txtName" runat="server" OnTextChanged="txtName_TextChanged" /></p>
        <p><asp:Label ID="Label12" runat="server" Text="Father's Name" /> <asp:TextBox ID="txtfarther" runat="server" /></p>
        <p><asp:Label ID="Label4" runat="server" Text="Card No" /> <asp:TextBox ID="txtcardno" runat="server" /></p>
        <p><asp:Label ID="Label8" runat="server" Text="Department" /> <asp:TextBox ID="txtdepartment" runat="server" />
           <asp:Label ID="Label13" runat="server" /> <asp:Label ID="Label5" runat="server" /></p>
        <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" OnSelectedIndexChanged="GridView1_SelectedIndexChanged">
            <Columns>
                <asp:BoundField DataField="Leave" HeaderText="Leave" />
                <asp:BoundField DataField="Opening" HeaderText="Opening" />
                <asp:BoundField DataField="Consume" HeaderText="Consumed" />
                <asp:BoundField DataField="Balance" HeaderText="Balance" />
            </Columns>
        </asp:GridView>
        <h4><asp:Label ID="lblLeaveDetails" runat="server" Text="Leave Details" /></h4>
        <p><asp:Label ID="Label1" runat="server" Text="Leave" /> <asp:DropDownList ID="cboleavename" runat="server" /></p>
        <p><asp:Label ID="Label2" runat="server" Text="From Date (dd/MM/yyyy)" /> <input type="text" id="txtfromdate" runat="server" />
           To Date (dd/MM/yyyy) <input type="text" id="txtdateto" runat="server" /></p>
        <p><asp:Label ID="lblLeaveDuration" runat="server" Text="Leave Duration" />
           <asp:RadioButton ID="cboquarter" runat="server" GroupName="duration" AutoPostBack="true" OnCheckedChanged="cboquarter_CheckedChanged" /> <asp:Label ID="lblQuarter" runat="server" Text="Quarter" />
           <asp:RadioButton ID="cbohalfday" runat="server" GroupName="duration" AutoPostBack="true" OnCheckedChanged="cbohalfday_CheckedChanged" /> <asp:Label ID="lblHalfDay" runat="server" Text="Half Day" />
           <asp:RadioButton ID="cbothreefourth" runat="server" GroupName="duration" Text="Three Fourth" AutoPostBack="true" OnCheckedChanged="cbothreefourth_CheckedChanged" />
           <asp:RadioButton ID="cbofullday" runat="server" GroupName="duration" Checked="true" AutoPostBack="true" OnCheckedChanged="cbofullday_CheckedChanged" /> <asp:Label ID="lblFullDay" runat="server" Text="Full Day" /></p>
        <p><asp:Label ID="Label9" runat="server" Text="From Time" Visible="false" /> <input type="text" id="TxtHours" runat="server" value="00:00" visible="false" />
           <asp:Label ID="Label6" runat="server" Text="To Time" Visible="false" /> <input type="text" id="TxttoHours" runat="server" value="00:00" visible="false" /></p>
        <p>Reason <asp:TextBox ID="txtreason" runat="server" TextMode="MultiLine" /></p>
        <asp:Button ID="cmdsave" runat="server" Text="Save" OnClick="cmdsave_Click" />
        <asp:Button ID="cmdcancel" runat="server" Text="Cancel" OnClick="cmdcancel_Click" />
    </div>
</asp:Content>
