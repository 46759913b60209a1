<%@ Page Title="Device User Manager" Language="C#" MasterPageFile="~/Realtimesite.Master" AutoEventWireup="true" Inherits="Pro_PHardware" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
    <div id="usermanger12" runat="server">
        <h3>Device User Manager</h3>
        <asp:Timer ID="Timer" runat="server" Interval="3000" Enabled="false" OnTick="Timer_Watch" />
        <p>Device <asp:DropDownList ID="Device_List" runat="server" AutoPostBack="true" OnSelectedIndexChanged="Device_List_SelectedIndexChanged" />
           <asp:Button ID="Button1" runat="server" Text="Connect" OnClick="Button1_Click1" />
           <asp:Button ID="ButtonClose" runat="server" Text="Close" OnClick="Button1_Click" /></p>
        <p>Model <asp:Label ID="LDev_ID" runat="server" /> Serial <asp:Label ID="LDev_Name" runat="server" />
           <asp:Image ID="StatusImg" runat="server" ImageUrl="~/images/redon.png" /> <asp:Label ID="UpdateTimeTxt" runat="server" /></p>
        <p><asp:Label ID="StatusTxt" runat="server" /> Transaction <asp:Label ID="mTransIdTxt" runat="server" />
           <asp:Label ID="Label16" runat="server" /></p>

        <h4>Devices for multi-device commands</h4>
        <asp:ListBox ID="lstBoxTest" runat="server" SelectionMode="Multiple" Rows="5" />
        <p><asp:Button ID="Button6" runat="server" Text="Clear enrolments" OnClick="Button6_Click" />
           <asp:Button ID="BtnDeleteUser" runat="server" Text="Delete users" OnClick="BtnDeleteUser_Click" />
           <asp:Button ID="Btndisableuser" runat="server" Text="Disable users" OnClick="Btndisableuser_Click" />
           <asp:Button ID="btnenableuser" runat="server" Text="Enable users" OnClick="btnenableuser_Click" />
           <asp:Button ID="Btnuploadname" runat="server" Text="Upload names" OnClick="Btnuploadname_Click" />
           <asp:Button ID="Btn_Settime" runat="server" Text="Set time" OnClick="Btn_Settime_Click" />
           <asp:Button ID="Button12" runat="server" Text="Upload checked to devices" OnClick="Button12_Click" />
           <asp:Button ID="Button9" runat="server" Text="Upload selected to devices" OnClick="Button9_Click1" /></p>
        <p>Time <asp:TextBox ID="TextBox3" runat="server" />
           <asp:Button ID="btnsettime" runat="server" Text="Set device time" OnClick="btnsettime_Click" /></p>

        <h4>Users in the device</h4>
        <p><asp:CheckBox ID="checkbox" runat="server" Text="Unique records" />
           <asp:Button ID="Button8" runat="server" Text="Read user list" OnClick="Button8_Click1" />
           <asp:Button ID="Btnadd" runat="server" Text="Download all users" OnClick="Btnadd_Click" /></p>
        <p>Users <asp:DropDownList ID="UserList" runat="server" /> <asp:DropDownList ID="DropDownList1" runat="server" /></p>

        <asp:Panel ID="Panel2" runat="server">
            <p>Select a device and connect it first.</p>
        </asp:Panel>
        <div>
            <p>User ID <asp:TextBox ID="UserID" runat="server" /> Name <asp:TextBox ID="UserName" runat="server" />
               Password <asp:TextBox ID="Password" runat="server" /> Card <asp:TextBox ID="CardNum" runat="server" />
               Privilege <asp:DropDownList ID="UserPriv" runat="server">
                   <asp:ListItem>USER</asp:ListItem>
                   <asp:ListItem>MANAGER</asp:ListItem>
               </asp:DropDownList></p>
            <p><asp:CheckBox ID="Fp" runat="server" Text="Fingerprint" /> <asp:CheckBox ID="Face" runat="server" Text="Face" /></p>
            <asp:Image ID="UserPhoto" runat="server" Width="120" />
            <p><asp:Button ID="Button11" runat="server" Text="Show user" OnClick="Button11_Click1" />
               <asp:Button ID="btnviewphoto" runat="server" Text="View photo" OnClick="btnviewphoto_Click" />
               <asp:Button ID="btnsetuser" runat="server" Text="Set user" OnClick="btnsetuser_Click" /></p>
        </div>
        <p><asp:Button ID="Button5" runat="server" Text="Upload all stored users" OnClick="Button5_Click" />
           <asp:Button ID="Button4" runat="server" Text="Upload checked users" Visible="false" OnClick="Button4_Click" />
           <asp:Button ID="ButtonUploadFace" runat="server" Text="Upload checked users (face devices)" OnClick="Button11_Click" />
           <asp:Button ID="Button3" runat="server" Text="Clear log" Visible="false" OnClick="Button3_Click" /></p>

        <h4>Stored enrolments</h4>
        <p><asp:Button ID="Button2" runat="server" Text="Load from database" OnClick="Button2_Click" />
           <asp:Button ID="btnshowfromDB" runat="server" Text="Show checked" OnClick="btnshowfromDB_Click" />
           <asp:Button ID="Button7" runat="server" Text="Delete from database" OnClick="Button7_Click" />
           <asp:Button ID="ButtonCards" runat="server" Text="Employees with cards" OnClick="Button8_Click" />
           <asp:Button ID="ButtonCheck" runat="server" Text="Check" OnClick="Button9_Click" />
           <asp:Button ID="btnref" runat="server" Text="Refresh" OnClick="btnref_Click" /></p>
        <asp:GridView ID="Grid1" runat="server" DataKeyNames="id" OnRowCommand="Grid1_RowCommand" OnDataBound="Grid1_DataBound">
            <Columns>
                <asp:TemplateField>
                    <ItemTemplate><asp:CheckBox ID="cbRows" runat="server" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate><asp:LinkButton ID="lnkView" runat="server" Text="View" CommandName="viewdetails" CommandArgument='<%# Eval("id") %>' /></ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <asp:GridView ID="Gridstatus" runat="server" DataKeyNames="device_id">
            <Columns>
                <asp:TemplateField>
                    <ItemTemplate><asp:CheckBox ID="CheckBox2" runat="server" /></ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>

        <h4>Enrol photo</h4>
        <p>Enroll number <asp:TextBox ID="txtuserid" runat="server" /> Name <asp:TextBox ID="txtusername" runat="server" />
           Photo <asp:FileUpload ID="FileUpload1" runat="server" />
           <asp:Button ID="btnuploadPhoto" runat="server" Text="Upload photo" OnClick="btnuploadPhoto_Click" /></p>
        <p id="dds" runat="server"></p>
    </div>
</asp:Content>
