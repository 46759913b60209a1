<%@ Page Title="Upload User Rights" Language="C#" MasterPageFile="~/Realtimesite.Master" AutoEventWireup="true" Inherits="F_uploadUserRights" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
    <h3>Users on FCARD devices</h3>
    <p>Device <asp:DropDownList ID="Device_List" runat="server" AutoPostBack="true" OnSelectedIndexChanged="Device_List_SelectedIndexChanged" />
       <asp:Label ID="LDev_ID" runat="server" /> <asp:Label ID="LDev_Name" runat="server" />
       <asp:Image ID="StatusImg" runat="server" ImageUrl="~/images/redon.png" />
       <asp:Button ID="BtnConnect" runat="server" Text="Connect" OnClick="Button1_Click1" />
       <asp:Button ID="Btn_set_Time" runat="server" Text="Set Time" OnClick="Btn_set_Time_Click" />
       <asp:Button ID="BtnResetIndex" runat="server" Text="Repair Log Index" OnClick="BtnResetIndex_Click" /></p>
    <p>
       <asp:Button ID="BtnDownloaduser" runat="server" Text="Download Users" OnClick="BtnDownloaduser_Click" />
       <asp:Button ID="Button2" runat="server" Text="Refresh List" OnClick="Button2_Click" />
       <asp:Button ID="Button7" runat="server" Text="Download Photos / Fingers" OnClick="Button7_Click" />
       <asp:CheckBox ID="checkd" runat="server" Text="Only users without photo" />
       <asp:Button ID="BtnuploadPhotofromOthermodel" runat="server" Text="Photos from Other Models" OnClick="BtnuploadPhotofromOthermodel_Click" />
       <asp:Button ID="btndeletefromdb" runat="server" Text="Delete from List" OnClick="btndeletefromdb_Click" /></p>
    <p>
       <asp:Button ID="Button3" runat="server" Text="Upload Users" OnClick="Button3_Click" />
       <asp:Button ID="BtnuploadEnroll" runat="server" Text="Upload Enroll Data" OnClick="BtnuploadEnroll_Click" />
       <asp:Button ID="Btn_uploadcard" runat="server" Text="Upload Cards" OnClick="Btn_uploadcard_Click" />
       <asp:Button ID="BtnRemovecard" runat="server" Text="Remove Cards" OnClick="BtnRemovecard_Click" />
       <asp:Button ID="BtnSetAdmin" runat="server" Text="Set Admin" OnClick="BtnSetAdmin_Click" />
       <asp:Button ID="BtnRemoveAdmin" runat="server" Text="Remove Admin" OnClick="BtnRemoveAdmin_Click" />
       <asp:Button ID="Btn_Deleteuser" runat="server" Text="Delete Users from Device" OnClick="Btn_Deleteuser_Click" OnClientClick="return confirm('Delete the checked users from the device?');" /></p>
    <p>Devices (several) <asp:ListBox ID="lstBoxTest" runat="server" SelectionMode="Multiple" Rows="5" />
       <asp:Button ID="Button6" runat="server" Text="Upload Enroll Data to Selected Devices" OnClick="Button6_Click" /></p>
    <p>Enroll No <asp:TextBox ID="txtuserid" runat="server" /> Name <asp:TextBox ID="txtusername" runat="server" />
       Photo <asp:FileUpload ID="FileUpload1" runat="server" />
       <asp:Button ID="btnuploadPhoto" runat="server" Text="Enroll from Photo" OnClick="btnuploadPhoto_Click" /></p>
    <p><asp:Label ID="Label16" runat="server" /></p>
    <asp:GridView ID="Grid1" runat="server" AutoGenerateColumns="false" DataKeyNames="UserNo">
        <Columns>
            <asp:TemplateField HeaderText="Select">
                <ItemTemplate><asp:CheckBox ID="cbRows" runat="server" /></ItemTemplate>
            </asp:TemplateField>
            <asp:BoundField DataField="UserNo" HeaderText="User No" />
            <asp:BoundField DataField="UserName" HeaderText="Name" />
            <asp:BoundField DataField="Face" HeaderText="Face" />
            <asp:BoundField DataField="CardNo" HeaderText="Card No" />
            <asp:BoundField DataField="Numberoffingerprint" HeaderText="Fingers" />
            <asp:BoundField DataField="status" HeaderText="Status" />
        </Columns>
    </asp:GridView>
    <asp:Button ID="Button1" runat="server" Text="Close" OnClick="Button1_Click" />
</asp:Content>
