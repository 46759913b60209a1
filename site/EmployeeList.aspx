<%@ Page Title="Employee List" Language="C#" MasterPageFile="~/Realtimesite.Master" AutoEventWireup="true" Inherits="EmployeeList" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
    <script type="text/javascript">
        function checkedEmpIds() {
            var ids = '', boxes = document.getElementsByName('chk1');
            for (var i = 0; i < boxes.length; i++) { if (boxes[i].checked) { ids += boxes[i].value + ','; } }
            document.getElementById('<%= HiddenField1.ClientID %>').value = ids;
            return ids;
        }
        function DeleteConfirm() { return checkedEmpIds() != '' && confirm('Delete the checked employees?'); }
        function uploadConfirm() { return checkedEmpIds() != '' && confirm('Send the checked employees to the chosen devices?'); }
        function loadempimg(img) { window.open(img.src); }
        document.addEventListener('change', function (e) {
            if (e.target.id == 'chkallop') {
                var boxes = document.getElementsByName('chk1');
                for (var i = 0; i < boxes.length; i++) { boxes[i].checked = e.target.checked; }
            }
        });
    </script>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
    <div id="Employee1234" runat="server">
        <div id="cardheadergreen" runat="server">
            <h3><asp:Label ID="lblListofAllEmployee" runat="server" Text="List of All Employees" /></h3>
        </div>
        <p><asp:Label ID="totalemp" runat="server" /></p>
        <p><asp:RadioButton ID="RadioButton1" runat="server" GroupName="empstatus" Text="Active" Checked="true" AutoPostBack="true" OnCheckedChanged="RadioButton1_CheckedChanged" />
           <asp:RadioButton ID="RadioButton2" runat="server" GroupName="empstatus" Text="Resigned" AutoPostBack="true" OnCheckedChanged="RadioButton2_CheckedChanged" />
           <asp:RadioButton ID="RadioButton3" runat="server" GroupName="empstatus" Text="All" AutoPostBack="true" OnCheckedChanged="RadioButton3_CheckedChanged" /></p>
        <p><asp:Button ID="BtnAdd" runat="server" Text="Add" OnClick="BtnAdd_Click" />
           <asp:Button ID="BtnDel" runat="server" Text="Delete" OnClick="BtnDel_Click" />
           <asp:Button ID="BtnImportFromExcel" runat="server" Text="Import from Excel" OnClick="BtnImportFromExcel_Click" />
           <asp:Button ID="Button2" runat="server" Text="Export to Excel" OnClick="Button2_Click" />
           <asp:Button ID="btnassinebatchshift" runat="server" Text="Batch Settings" OnClick="btnassinebatchshift_Click" />
           <asp:Button ID="Button1" runat="server" Text="Close" OnClick="Button1_Click" /></p>
        <p><asp:Label ID="Label9" runat="server" Text="Devices" /> <asp:ListBox ID="lstBoxTest" runat="server" SelectionMode="Multiple" Rows="4" />
           <asp:Button ID="Btn_uploadName" runat="server" Text="Upload Names to Device" OnClick="Btn_uploadName_Click" /></p>
        <p><asp:CheckBox ID="CheckBox1" runat="server" Text="Select All / Un-Select All" OnCheckedChanged="CheckBox1_CheckedChanged" /></p>
        <asp:HiddenField ID="HiddenField1" runat="server" />
        <input type="hidden" id="HiddenField3" runat="server" />
        <asp:PlaceHolder ID="PlaceHolder1" runat="server" />
    </div>
</asp:Content>
