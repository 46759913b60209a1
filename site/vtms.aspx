<%@ Page Title="Visitor Dashboard" Language="C#" MasterPageFile="~/Visitor.master" AutoEventWireup="true" Inherits="Vtms" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
    <script type="text/javascript">
        function startcam() {
            navigator.mediaDevices.getUserMedia({ video: true }).then(function (s) { document.getElementById('cam').srcObject = s; });
        }
        function snap() {
            var v = document.getElementById('cam'), c = document.getElementById('snapshot');
            c.getContext('2d').drawImage(v, 0, 0, c.width, c.height);
            var data = c.toDataURL('image/png');
            document.getElementById('<%= HiddenField1.ClientID %>').value = data;
            sessionStorage.setItem('visitimg', data);
        }
        function openModal() { document.getElementById('visitpass').style.display = 'block'; }
        function loadvisitimg() { document.getElementById('visitimg').src = sessionStorage.getItem('visitimg') || ''; }
    </script>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <h3>Visitor Management</h3>
    <asp:Button ID="btnVertical" runat="server" Text="Vertical menu" OnClick="btnVertical_Click" />
    <asp:Button ID="btnHorzental" runat="server" Text="Horizontal menu" OnClick="btnHorzental_Click" />
    <p>Visitor name <asp:TextBox ID="txtVisitorName" runat="server" /></p>
    <p>Contact number <asp:TextBox ID="txtContactNumber" runat="server" AutoPostBack="true" OnTextChanged="txtContactNumber_TextChanged" /></p>
    <p>Company <asp:TextBox ID="txtVisitorCompany" runat="server" /></p>
    <p>Address <asp:TextBox ID="txtAddress" runat="server" /></p>
    <p>E-mail <asp:TextBox ID="txtEmailaddress" runat="server" /></p>
    <p>ID proof <asp:DropDownList ID="cboIdProofCategory" runat="server">
           <asp:ListItem>Identity Card</asp:ListItem>
           <asp:ListItem>Passport</asp:ListItem>
           <asp:ListItem>Driving Licence</asp:ListItem>
       </asp:DropDownList> <asp:TextBox ID="txtIdProof" runat="server" /></p>
    <p>Accessories <asp:TextBox ID="txtAccessories" runat="server" /></p>
    <p>Issued card no. <asp:TextBox ID="txtNumberofIssueCard" runat="server" />
       Valid for <asp:DropDownList ID="cbocarddvalidity" runat="server">
           <asp:ListItem Value="01:00" Text="1 Hour" />
           <asp:ListItem Value="04:00" Text="4 Hours" />
           <asp:ListItem Value="08:00" Text="8 Hours" />
       </asp:DropDownList></p>
    <p>Status <asp:DropDownList ID="cboStatus" runat="server">
           <asp:ListItem>Sign In</asp:ListItem>
           <asp:ListItem>Sign Out</asp:ListItem>
       </asp:DropDownList></p>
    <p>Department <asp:DropDownList ID="cboDeptid" runat="server" />
       Designation <asp:DropDownList ID="cboDesigid" runat="server" /></p>
    <p>To meet <asp:DropDownList ID="cboToMeet" runat="server" /> Floor no. <asp:TextBox ID="txtFloorNo" runat="server" /></p>
    <p>Purpose <asp:TextBox ID="visitper" runat="server" /></p>
    <p>Remark <asp:TextBox ID="txtRemark" runat="server" /></p>
    <p><video id="cam" width="240" height="180" autoplay="autoplay"></video> <canvas id="snapshot" width="240" height="180"></canvas>
       <input type="button" value="Start camera" onclick="startcam();" /> <input type="button" value="Take photo" onclick="snap();" />
       <asp:HiddenField ID="HiddenField1" runat="server" /></p>
    <asp:Button ID="BtnSave" runat="server" Text="Save" OnClick="BtnSave_Click" />
    <p><asp:CheckBox ID="CheckBox1" runat="server" Text="Edit the chosen visitor" /></p>
    <asp:GridView ID="Grid1" runat="server" AutoGenerateColumns="false" OnRowCommand="Grid1_RowCommand">
        <Columns>
            <asp:BoundField DataField="id" HeaderText="Pass No." />
            <asp:BoundField DataField="VisitorNAme" HeaderText="Visitor" />
            <asp:BoundField DataField="contactNumber" HeaderText="Contact" />
            <asp:BoundField DataField="EMailAddress" HeaderText="E-mail" />
            <asp:BoundField DataField="Visitorcompany" HeaderText="Company" />
            <asp:BoundField DataField="EntryDate" HeaderText="Date" />
            <asp:BoundField DataField="InTime" HeaderText="In" />
            <asp:BoundField DataField="OutTime" HeaderText="Out" />
            <asp:TemplateField HeaderText="Status">
                <ItemTemplate><asp:Button ID="btnSign" runat="server" CommandName="SendMail" CommandArgument='<%# Eval("id") %>' Text='<%# Eval("Status") %>' /></ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
    <div id="visitpass" style="display:none">
        <h4><asp:Label ID="lblcompvisitpass" runat="server" /> Visitor Pass No. <asp:Label ID="lblgatepassno" runat="server" /></h4>
        <img id="visitimg" alt="" width="120" />
        <p>Date <asp:Label ID="lbldate" runat="server" /> Time <asp:Label ID="lbltime" runat="server" /></p>
        <p>Visitor <asp:Label ID="lblvisitorname" runat="server" /> Company <asp:Label ID="lblcompany" runat="server" /> Contact <asp:Label ID="lblcontactno" runat="server" /></p>
        <p>To meet <asp:Label ID="lbltomeet" runat="server" /> Department <asp:Label ID="lbldepartment" runat="server" /> Designation <asp:Label ID="lbldesignation" runat="server" /></p>
        <p>Accessories <asp:Label ID="lblaccessories" runat="server" /> Floor <asp:Label ID="lblfloorno" runat="server" /> Card <asp:Label ID="lblcardno" runat="server" /></p>
        <p>Purpose <asp:Label ID="lblperpose" runat="server" /> Valid for <asp:Label ID="lblvalidtime" runat="server" /></p>
        <input type="button" value="Print" onclick="window.print();" />
    </div>
</asp:Content>
