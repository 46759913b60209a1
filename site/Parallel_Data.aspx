<%@ Page Title="ERP Integration" Language="C#" MasterPageFile="~/Realtimesite.Master" AutoEventWireup="true" Inherits="Parallel_Data" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
    <div id="uploadfromusb" runat="server">
        <h3>Parallel Database</h3>
        <p><asp:CheckBox ID="Chk_ActiveParallelDB" runat="server" Text="Active parallel database" />
           <asp:CheckBox ID="Chk_IsuploadEmpcode" runat="server" Text="Upload employee code" />
           <asp:CheckBox ID="Chk_upload_Manual_punch" runat="server" Text="Upload manual punches" />
           <asp:Label ID="LblGps" runat="server" Text="Mobile attendance" Visible="false" />
           <asp:CheckBox ID="Chk_uploadMobile_Att" runat="server" Text="Upload mobile attendance" Visible="false" /></p>
        <p>Database type <asp:DropDownList ID="CBODatabasetype" runat="server">
               <asp:ListItem>ORACLE</asp:ListItem>
               <asp:ListItem>SQL SERVER</asp:ListItem>
               <asp:ListItem>MYSQL</asp:ListItem>
           </asp:DropDownList></p>
        <p>Server <asp:TextBox ID="txtserverName" runat="server" /> Port <asp:TextBox ID="txtportno" runat="server" /></p>
        <p>Database <asp:TextBox ID="txtdatabasename" runat="server" /></p>
        <p>User name <asp:TextBox ID="txtusername" runat="server" /> Password <asp:TextBox ID="txtpwd" runat="server" /></p>
        <p>Table name <asp:TextBox ID="TxtTableName" runat="server" /></p>
        <table>
            <tr><th>Use</th><th>Column</th><th>Format</th></tr>
            <tr><td><asp:CheckBox ID="chktxtempcode" runat="server" Text="Employee code" /></td><td><asp:TextBox ID="txtempcode" runat="server" /></td>
                <td><asp:DropDownList ID="CboEmpcodetype" runat="server"><asp:ListItem>Varchar</asp:ListItem><asp:ListItem>Int</asp:ListItem></asp:DropDownList>
                    Digits <asp:TextBox ID="txtdigit" runat="server" /></td></tr>
            <tr><td><asp:CheckBox ID="chktxtLogDateTime" runat="server" Text="Log date-time" /></td><td><asp:TextBox ID="txtLogDateTime" runat="server" /></td><td><asp:TextBox ID="txtLogDateTimeformat" runat="server" /></td></tr>
            <tr><td><asp:CheckBox ID="chktxtLogDate" runat="server" Text="Log date" /></td><td><asp:TextBox ID="txtLogDate" runat="server" /></td><td><asp:TextBox ID="txtLogDateFormat" runat="server" /></td></tr>
            <tr><td><asp:CheckBox ID="chktxtLogTime" runat="server" Text="Log time" /></td><td><asp:TextBox ID="txtLogTime" runat="server" /></td><td><asp:TextBox ID="txtLogTimeFormat" runat="server" /></td></tr>
            <tr><td><asp:CheckBox ID="chktxtDownloadDateTime" runat="server" Text="Download date-time" /></td><td><asp:TextBox ID="txtDownloadDateTime" runat="server" /></td><td><asp:TextBox ID="DownloadDateTimeFormat" runat="server" /></td></tr>
            <tr><td><asp:CheckBox ID="chktxtDirection" runat="server" Text="Direction" /></td><td><asp:TextBox ID="txtDirection" runat="server" /></td>
                <td>In <asp:TextBox ID="txtin" runat="server" /> Out <asp:TextBox ID="txtout" runat="server" /></td></tr>
            <tr><td><asp:CheckBox ID="chktxtDeviceSerialNumber" runat="server" Text="Device serial number" /></td><td><asp:TextBox ID="txtDeviceSerialNumber" runat="server" /></td><td></td></tr>
            <tr><td><asp:CheckBox ID="chktxtdeviceid" runat="server" Text="Device ID" /></td><td><asp:TextBox ID="txtdeviceid" runat="server" /></td><td></td></tr>
            <tr><td><asp:CheckBox ID="chktxtDeviceipAddress" runat="server" Text="Device IP address" /></td><td><asp:TextBox ID="txtDeviceipAddress" runat="server" /></td><td></td></tr>
        </table>
        <asp:Button ID="cmdsave" runat="server" Text="Test Connection" OnClick="cmdsave_Click1" />
        <asp:Button ID="Button1" runat="server" Text="Save" OnClick="Button1_Click2" />
        <asp:Button ID="BtnViewError" runat="server" Text="View Errors" OnClick="BtnViewError_Click" />
        <asp:Button ID="cmdcancel" runat="server" Text="Close" OnClick="cmdcancel_Click" />
        <h4>Upload attendance</h4>
        <p>From date (dd/MM/yyyy) <asp:TextBox ID="txtfromdate" runat="server" /> To date (dd/MM/yyyy) <asp:TextBox ID="txttodate" runat="server" /></p>
        <asp:Button ID="Btn_uploadAttendance" runat="server" Text="Upload Attendance" OnClick="Btn_uploadAttendance_Click" />
    </div>
</asp:Content>
