<%@ Page Title="Device User Manager" Language="C#" MasterPageFile="~/Realtimesite.Master" AutoEventWireup="true" Inherits="S_Hardware" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
    <div id="usermanger12" runat="server">
        <h3>Device User Manager</h3>
        <asp:Timer ID="Timer" runat="server" Interval="3000" Enabled="false" OnTick="Timer_Watch" />
        <p>Device <asp:DropDownList ID="Device_List" runat="server" AutoPostBack="true" OnSelectedIndexChanged="Device_List_SelectedIndexChanged" />
           <asp:Button ID="Button1" runat="server" Text="Connect" OnClick="Button1_Click1" /></p>
        <p>Model <asp:Label ID="LDev_ID" runat="server" /> Serial <asp:Label ID="LDev_Name" runat="server" />
           <asp:Image ID="StatusImg" runat="server" ImageUrl="~/images/redon.png" /> <asp:Label ID="UpdateTimeTxt" runat="server" /></p>
        <p><asp:Label ID="StatusTxt" runat="server" /> <asp:Label ID="mTransIdTxt" runat="server" />
           <asp:Label ID="Label16" runat="server" /> <asp:Label ID="Label17" runat="server" /> <asp:Label ID="Label9" runat="server" /></p>

        <h4>Devices for multi-device commands</h4>
        <asp:ListBox ID="lstBoxTest" runat="server" SelectionMode="Multiple" Rows="5" />
        <p><asp:Button ID="Button6" runat="server" Text="Clear enrolments" OnClick="Button6_Click" />
           <asp:Button ID="BtnDeleteUser" runat="server" Text="Delete users" OnClick="BtnDeleteUser_Click" />
           <asp:Button ID="Btndisableuser" runat="server" Text="Disable users" OnClick="Btndisableuser_Click" />
           <asp:Button ID="btnenableuser" runat="server" Text="Enable users" OnClick="btnenableuser_Click" />
           <asp:Button ID="Btnuploadname" runat="server" Text="Upload names" OnClick="Btnuploadname_Click" />
           <asp:Button ID="BtnClearAllAdmin" runat="server" Text="Clear all admins" OnClick="BtnClearAllAdmin_Click" />
           <asp:Button ID="BtnOpenDoor" runat="server" Text="Open door" OnClick="BtnOpenDoor_Click" />
           <asp:Button ID="Btn_Settime" runat="server" Text="Set time" OnClick="Btn_Settime_Click" />
           <asp:Button ID="Button12" runat="server" Text="Upload selected to devices" OnClick="Button12_Click" />
           <asp:Button ID="Button10" runat="server" Text="Upload all to devices" OnClick="Button10_Click" />
           <asp:Button ID="Btn_UploadPhotoDbEnrollPhoto" runat="server" Text="Upload employee photos" OnClick="Btn_UploadPhotoDbEnrollPhoto_Click" /></p>

        <h4>Users in the device</h4>
        <p><asp:CheckBox ID="checkbox" runat="server" Text="Unique records" />
           <asp:Button ID="Button8" runat="server" Text="Read user list" OnClick="Button8_Click1" />
           <asp:Button ID="Btnadd" runat="server" Text="Download all users" OnClick="Btnadd_Click" />
           <asp:Button ID="Button9" runat="server" Text="Download selected users" OnClick="Button9_Click1" />
           <asp:Button ID="Btn_ExportUserList" runat="server" Text="Export user list" OnClick="Btn_ExportUserList_Click" /></p>
        <p>Users <asp:DropDownList ID="UserList" runat="server" /> <asp:DropDownList ID="DropDownList1" runat="server" /></p>

        <asp:Panel ID="Panel2" runat="server">
            <p>User ID <asp:TextBox ID="UserID" runat="server" /> Name <asp:TextBox ID="UserName" runat="server" />
               Password <asp:TextBox ID="Password" runat="server" /> Card <asp:TextBox ID="CardNum" runat="server" />
               Privilege <asp:DropDownList ID="UserPriv" runat="server">
                   <asp:ListItem>User</asp:ListItem>
                   <asp:ListItem>Manager</asp:ListItem>
               </asp:DropDownList></p>
            <p><asp:CheckBox ID="Fp" runat="server" Text="Fingerprint" /> <asp:CheckBox ID="Face" runat="server" Text="Face" />
               <asp:CheckBox ID="Face1" runat="server" Text="Photo" /></p>
            <asp:Image ID="UserPhoto" runat="server" Width="120" />
            <p><asp:Button ID="Button11" runat="server" Text="Show user" OnClick="Button11_Click1" />
               <asp:Button ID="Button2" runat="server" Text="Load from database" OnClick="Button2_Click" /></p>
        </asp:Panel>
        <p><asp:Button ID="Button5" runat="server" Text="Upload all stored users" OnClick="Button5_Click" />
           <asp:Button ID="Button4" runat="server" Text="Upload checked users" OnClick="Button4_Click" />
           <asp:Button ID="ButtonUploadFace" runat="server" Text="Upload checked users (face devices)" OnClick="Button11_Click" />
           <asp:Button ID="Button3" runat="server" Text="Clear log" OnClick="Button3_Click" /></p>

        <h4>Stored enrolments</h4>
        <p><asp:DropDownList ID="CboEmp_selection" runat="server" AutoPostBack="true" OnSelectedIndexChanged="CboEmp_selection_SelectedIndexChanged">
               <asp:ListItem>Active Employee</asp:ListItem>
               <asp:ListItem>All Employee</asp:ListItem>
               <asp:ListItem>Not Active Employee</asp:ListItem>
           </asp:DropDownList>
           <asp:Button ID="btnshowfromDB" runat="server" Text="Show from database" OnClick="btnshowfromDB_Click" />
           <asp:Button ID="Button7" runat="server" Text="Delete from database" OnClick="Button7_Click" />
           <asp:Button ID="ButtonCards" runat="server" Text="Employees with cards" OnClick="Button8_Click" /></p>
        <asp:GridView ID="Grid1" runat="server" AutoGenerateColumns="false" DataKeyNames="id" OnRowCommand="Grid1_RowCommand">
            <Columns>
                <asp:TemplateField>
                    <ItemTemplate><asp:CheckBox ID="cbRows" runat="server" /></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="user_id" HeaderText="User ID" />
                <asp:BoundField DataField="EmpName" HeaderText="Name" />
                <asp:BoundField DataField="Dept_Names" HeaderText="Department" />
                <asp:BoundField DataField="Desig_Names" HeaderText="Designation" />
                <asp:BoundField DataField="user_type" HeaderText="Privilege" />
                <asp:BoundField DataField="EnrollmentBackup" HeaderText="Enrolment" />
                <asp:BoundField DataField="update_time" HeaderText="Updated" />
                <asp:ButtonField CommandName="viewdetails" Text="View" />
            </Columns>
        </asp:GridView>

        <h4>Remote enrolment and photos</h4>
        <p>Enroll number <asp:TextBox ID="txtremoteENrollnumber" runat="server" /> Name <asp:TextBox ID="txtremoteName" runat="server" />
           Privilege <asp:DropDownList ID="DropDownList3" runat="server">
               <asp:ListItem>User</asp:ListItem>
               <asp:ListItem>Manager</asp:ListItem>
           </asp:DropDownList>
           Backup <asp:DropDownList ID="cbo_remote_backupnumber" runat="server">
               <asp:ListItem Value="0">Finger 0</asp:ListItem>
               <asp:ListItem Value="1">Finger 1</asp:ListItem>
               <asp:ListItem Value="10">Password</asp:ListItem>
               <asp:ListItem Value="11">Card</asp:ListItem>
               <asp:ListItem Value="12">Face</asp:ListItem>
           </asp:DropDownList>
           <asp:Button ID="Button17" runat="server" Text="Remote enrol" OnClick="Button17_Click" /></p>
        <p>Photo or .zip <asp:FileUpload ID="FileUpload1" runat="server" />
           <asp:Button ID="btnuploadPhoto" runat="server" Text="Upload photo" OnClick="btnuploadPhoto_Click" />
           <asp:Button ID="BtnUploadZip" runat="server" Text="Upload .zip" OnClick="BtnUploadZip_Click" /></p>
        <p id="dds" runat="server"></p>
    </div>
</asp:Content>
