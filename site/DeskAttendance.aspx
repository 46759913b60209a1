<%@ Page Title="Desk Attendance" Language="C#" MasterPageFile="~/EmpSite.master" AutoEventWireup="true" Inherits="DeskAttendance" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
    <h3>Desk Attendance</h3>
    <p>Employee Code <asp:TextBox ID="txtempcode" runat="server" ReadOnly="true" />
       Employee Name <asp:TextBox ID="TxtemployeeName" runat="server" ReadOnly="true" /></p>
    <p>Department <asp:TextBox ID="txtDepartment" runat="server" ReadOnly="true" />
       Designation <asp:TextBox ID="txtdesignation" runat="server" ReadOnly="true" /></p>
    <p><video id="camera" width="320" height="240" autoplay="autoplay"></video>
       <canvas id="snapshot" width="320" height="240" style="display:none"></canvas></p>
    <asp:HiddenField ID="HiddenField1" runat="server" />
    <p><asp:Button ID="BtnSave" runat="server" Text="Check In / Out" OnClientClick="capture();" OnClick="BtnSave_Click" />
       <asp:Button ID="Button3" runat="server" Text="Close" OnClick="Button3_Click" /></p>
    <p><asp:Label ID="LblResult" runat="server" /></p>
    <asp:GridView ID="Grid1" runat="server" AutoGenerateColumns="false" DataKeyNames="id" OnRowDataBound="Grid1_RowDataBound" OnRowCommand="Grid1_RowCommand">
        <Columns>
            <asp:BoundField DataField="EmpCode" HeaderText="Employee Code" />
            <asp:BoundField DataField="EmpName" HeaderText="Employee Name" />
            <asp:BoundField DataField="Desk_Check_In" HeaderText="Desk Check In" />
            <asp:TemplateField HeaderText="In Photo">
                <ItemTemplate><asp:Image ID="Image1" runat="server" Width="60" /></ItemTemplate>
            </asp:TemplateField>
            <asp:BoundField DataField="Desk_Check_Out" HeaderText="Desk Check Out" />
            <asp:TemplateField HeaderText="Out Photo">
                <ItemTemplate><asp:Image ID="Image2" runat="server" Width="60" /></ItemTemplate>
            </asp:TemplateField>
            <asp:BoundField DataField="Device_In_Punch" HeaderText="Device In" />
            <asp:BoundField DataField="Device_Out_Punch" HeaderText="Device Out" />
        </Columns>
    </asp:GridView>
    <script type="text/javascript">
        if (navigator.mediaDevices) {
            navigator.mediaDevices.getUserMedia({ video: true }).then(function (s) { document.getElementById('camera').srcObject = s; });
        }
        function capture() {
            var c = document.getElementById('snapshot');
            c.getContext('2d').drawImage(document.getElementById('camera'), 0, 0, 320, 240);
            document.getElementById('<%= HiddenField1.ClientID %>').value = c.toDataURL('image/png');
        }
        function openModal1() { alert('Capture a photo from the camera first.'); }
    </script>
</asp:Content>
