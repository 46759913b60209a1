<%@ Page Title="User" Language="C#" MasterPageFile="~/Realtimesite.Master" AutoEventWireup="true" Inherits="User" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
    <div id="user12" runat="server">
        <h3><asp:Label ID="txtAddEditUserManager" runat="server" Text="Add / Edit User" /></h3>
        <h4><asp:Label ID="txtUserDetails" runat="server" Text="User Details" /></h4>
        <p><asp:Label ID="lblUserName" runat="server" Text="User Name" /> <asp:TextBox ID="txtuserid" runat="server" /></p>
        <p><asp:Label ID="lblDisplayName" runat="server" Text="Display Name" /> <asp:TextBox ID="txtusername" runat="server" /></p>
        <p><asp:Label ID="lblEMail" runat="server" Text="E-Mail" /> <asp:TextBox ID="txtemail" runat="server" /></p>
        <p><asp:Label ID="lblMobile" runat="server" Text="Mobile" /> <asp:TextBox ID="txtmobile" runat="server" /></p>
        <p><asp:Label ID="lblPassword" runat="server" Text="Password" /> <input type="password" id="txtNew2" runat="server" /></p>
        <p><asp:CheckBox ID="chkasAdmin" runat="server" /> <asp:Label ID="lblChecktoAllowPermissionasAdmin" runat="server" Text="Check to allow permission as admin" /></p>
        <p><asp:CheckBox ID="CheckBox11" runat="server" Text="Full access (payroll)" />
           <asp:CheckBox ID="CheckBox12" runat="server" Text="Access control" />
           <asp:CheckBox ID="chkleave" runat="server" Text="Leave" />
           <asp:CheckBox ID="Chknotification" runat="server" Text="Admin notification" /></p>
        <p>Telegram token <asp:TextBox ID="txtTelegramToken" runat="server" />
           <asp:Button ID="btn_GetChatid" runat="server" Text="Get Chat ID" OnClick="btn_GetChatid_Click" />
           Chat ID <asp:TextBox ID="TxtTelegramchat_id" runat="server" /> <asp:Label ID="lblmessage" runat="server" /></p>

        <h4><asp:Label ID="txtAccesspermissions" runat="server" Text="Access Permissions" /></h4>
        <p><asp:LinkButton ID="LinkButton1" runat="server" Text="File" OnClick="LinkButton1_Click" />
           <asp:LinkButton ID="LinkButton2" runat="server" Text="Transaction" OnClick="LinkButton2_Click" />
           <asp:LinkButton ID="LinkButton4" runat="server" Text="Machine" OnClick="LinkButton4_Click" />
           <asp:LinkButton ID="LinkButton5" runat="server" Text="Report / Payroll" OnClick="LinkButton5_Click" />
           <asp:LinkButton ID="LinkButton6" runat="server" Text="Administration" OnClick="LinkButton6_Click" /></p>
        <%-- Each right is the TabIndex of its check box (Mst_User.per lists the checked ones). --%>
        <asp:MultiView ID="MultiView1" runat="server" ActiveViewIndex="0">
            <asp:View ID="View1" runat="server">
                <h5><asp:Label ID="lblFile" runat="server" Text="File" /></h5>
                <asp:CheckBox ID="chkcompany" runat="server" TabIndex="1" Text="Company" /><br />
                <asp:CheckBox ID="chkemppolicy" runat="server" TabIndex="5" Text="Office Time Policy" /><br />
                <asp:CheckBox ID="chkLeaveApplication" runat="server" TabIndex="9" Text="Define Leave" OnCheckedChanged="chkLeaveApplication_CheckedChanged" /><br />
                <asp:CheckBox ID="chkCopratepolicy0" runat="server" TabIndex="2" Text="Branch" /><br />
                <asp:CheckBox ID="chkholiday" runat="server" TabIndex="10" Text="Define Holiday" /><br />
                <asp:CheckBox ID="chkDept" runat="server" TabIndex="3" Text="Department" /><br />
                <asp:CheckBox ID="chkShiftDetails" runat="server" TabIndex="7" Text="Shift Details" /><br />
                <asp:CheckBox ID="chkDesgi" runat="server" TabIndex="4" Text="Designation" /><br />
                <asp:CheckBox ID="chkEmployee" runat="server" TabIndex="8" Text="Employee" />
            </asp:View>
            <asp:View ID="View2" runat="server">
                <asp:CheckBox ID="CheckBox2" runat="server" TabIndex="26" Text="Leave Opening Entry" /><br />
                <asp:CheckBox ID="chkchangeshift" runat="server" TabIndex="28" Text="Leave Approval / Advance" /><br />
                <asp:CheckBox ID="chkcustomshiftcahnge" runat="server" TabIndex="29" Text="Leave Application" /><br />
                <asp:CheckBox ID="CheckBox1" runat="server" TabIndex="30" Text="Shift Change" /><br />
                <asp:CheckBox ID="CheckBox14" runat="server" TabIndex="31" Text="Shift Roster / Generate Shift" /><br />
                <asp:CheckBox ID="CheckBox3" runat="server" TabIndex="32" Text="Manual Punch" /><br />
                <asp:CheckBox ID="CheckBox10" runat="server" TabIndex="33" Text="Attendance Process" /><br />
                <asp:CheckBox ID="CheckBox20" runat="server" TabIndex="332" Text="GPS / Manual Punch Approval" />
            </asp:View>
            <asp:View ID="View3" runat="server">
                <h5><asp:Label ID="lblMachineManagement" runat="server" Text="Machine Management" /></h5>
                <asp:CheckBox ID="CheckBox4" runat="server" TabIndex="100" Text="Add Machine" /><br />
                <asp:CheckBox ID="CheckBox6" runat="server" TabIndex="101" Text="Download Data" /><br />
                <asp:CheckBox ID="CheckBox18" runat="server" TabIndex="102" Text="Upload AGL File / ERP" /><br />
                <asp:CheckBox ID="CheckBox19" runat="server" TabIndex="103" Text="Machine Hardware" />
            </asp:View>
            <asp:View ID="View4" runat="server">
                <h5><asp:Label ID="lblReport" runat="server" Text="Report" /></h5>
                <asp:CheckBox ID="chkmaster" runat="server" TabIndex="41" Text="Master" /><br />
                <asp:CheckBox ID="chkdaily" runat="server" TabIndex="42" Text="Daily Report" /><br />
                <asp:CheckBox ID="chkmonthly" runat="server" TabIndex="43" Text="Monthly Report" /><br />
                <asp:CheckBox ID="CheckBox5" runat="server" TabIndex="44" Text="Leave Report" /><br />
                <asp:CheckBox ID="CheckBox7" runat="server" TabIndex="34" Text="Pay Setup &amp; Conveyance Approved" /><br />
                <asp:CheckBox ID="CheckBox8" runat="server" TabIndex="35" Text="Monthly Pay Process" /><br />
                <asp:CheckBox ID="CheckBox9" runat="server" TabIndex="36" Text="Salary Report" /><br />
                <asp:CheckBox ID="CheckBox21" runat="server" TabIndex="37" Text="Loan Master" />
            </asp:View>
            <asp:View ID="View5" runat="server">
                <asp:CheckBox ID="chkAccessControl" runat="server" TabIndex="334" Text="Daily Access Report" /><br />
                <asp:CheckBox ID="chkAccessActivity" runat="server" TabIndex="333" Text="Daily Access Activity" /><br />
                <h5><asp:Label ID="lblAdministration" runat="server" Text="Administration" /></h5>
                <asp:CheckBox ID="chkUserManeger" runat="server" TabIndex="51" Text="User Manager" /><br />
                <asp:CheckBox ID="chkchangepwd" runat="server" TabIndex="52" Text="Change Password" /><br />
                <asp:CheckBox ID="chkMail" runat="server" TabIndex="53" Text="SMS / Mail Setting" /><br />
                <asp:CheckBox ID="chkMail0" runat="server" TabIndex="54" Text="Mobile Notification" />
            </asp:View>
        </asp:MultiView>

        <h4><asp:Label ID="lblCompany" runat="server" Text="Company" /></h4>
        <asp:CheckBoxList ID="CheckBoxList2" runat="server" />
        <h4><asp:Label ID="lblBranch" runat="server" Text="Branch" /></h4>
        <p><asp:Label ID="lblAccessPermission" runat="server" Text="Access permission by branch" /></p>
        <asp:CheckBoxList ID="CheckBoxList1" runat="server" />
        <h4><asp:Label ID="lblAccessPermissions" runat="server" Text="Access permission by department" /></h4>
        <asp:CheckBoxList ID="chkdepartment" runat="server" />
        <asp:Button ID="cmdsave" runat="server" Text="Save" OnClick="cmdsave_Click" />
        <asp:Button ID="cmdcancel" runat="server" Text="Cancel" OnClick="cmdcancel_Click" />
    </div>
</asp:Content>
