<%@ Page Title="Employee Policy" Language="C#" MasterPageFile="~/Realtimesite.Master" AutoEventWireup="true" Inherits="EmployeePolicy" EnableEventValidation="false" %>
<%-- Event validation off: Mono's RadioButton validates its group even when neither late-cut radio is checked, which a new policy leaves so. --%>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
    <div id="Employeepolicy" runat="server">
        <div id="cardheadergreen" runat="server">
            <h3><asp:Label ID="lblEmployeesPolicyDetails" runat="server" Text="Employee Policy Details" /></h3>
        </div>
        <p><asp:Label ID="lblPolicyName" runat="server" Text="Policy Name" /> <asp:TextBox ID="txtpolicyname" runat="server" /></p>
        <h4><asp:Label ID="lblAdvancedEmployeePolicyDetails" runat="server" Text="Advanced Policy Details (hh:mm)" /></h4>
        <p><asp:Label ID="lblPermittedLateArrival" runat="server" Text="Permitted Late Arrival" /> <input type="text" id="txtlatearrival" runat="server" value="00:00" /></p>
        <p><asp:Label ID="lblPermitedEarlyDeparture" runat="server" Text="Permitted Early Departure" /> <input type="text" id="txtearlydeparture" runat="server" value="00:00" /></p>
        <p>Duration for marking present <input type="text" id="txtdurationformakingpresent" runat="server" value="00:00" onserverchange="txtdurationformakingpresent_changed" />
           Max working hours <asp:TextBox ID="txtmaxworkinghour" runat="server" Text="00:00" /></p>
        <p><asp:Label ID="lblMarkasHalfDayifworkinghourLessThan" runat="server" Text="Mark as half day if working hours less than" /> <asp:TextBox ID="txtmaxworkinghourhalf" runat="server" Text="00:00" /></p>
        <p><asp:Label ID="lblMarkasAbsentifworkinghourLessThan" runat="server" Text="Mark as absent if working hours less than" /> <input type="text" id="txtmaxabsentsortday" runat="server" value="00:00" /></p>
        <p><asp:CheckBox ID="chkroundclock" runat="server" Text="Round the clock" />
           <asp:CheckBox ID="chkconsidertimeless" runat="server" Text="Consider time loss" />
           <asp:CheckBox ID="chkhalfdaymaking" runat="server" Text="Half day marking" />
           <asp:CheckBox ID="chkshortleavemaking" runat="server" Text="Short leave marking" />
           <asp:CheckBox ID="chkoverstayallow" runat="server" Text="Allow over stay" />
           <asp:CheckBox ID="chkovertimeallow" runat="server" Text="Allow over time" /></p>
        <p>Over time rate <asp:TextBox ID="txtovertimerate" runat="server" /></p>
        <h4><asp:Label ID="lblOtherEmployeePolicyDetails" runat="server" Text="Other Policy Details" /></h4>
        <p><asp:Label ID="lblRequiredPunchesInDay" runat="server" Text="Required punches in a day" />
           <asp:DropDownList ID="cboRequiredpunchinday" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropDownList1_change">
               <asp:ListItem Value="0">No Punch</asp:ListItem>
               <asp:ListItem Value="1">1</asp:ListItem>
               <asp:ListItem Value="2" Selected="True">2</asp:ListItem>
               <asp:ListItem Value="4">4</asp:ListItem>
               <asp:ListItem Value="5">Multiple</asp:ListItem>
           </asp:DropDownList></p>
        <p><asp:Label ID="lblSinglePunchOnly" runat="server" Text="Single punch only" />
           <asp:DropDownList ID="cbosinglepunchonly" runat="server">
               <asp:ListItem Value="0">None</asp:ListItem>
               <asp:ListItem Value="1">In</asp:ListItem>
               <asp:ListItem Value="2">Out</asp:ListItem>
           </asp:DropDownList></p>
        <p><asp:CheckBox ID="chkLateactive" runat="server" AutoPostBack="true" OnCheckedChanged="chkLateactive_CheckedChanged" />
           <asp:Label ID="lblEnableLateCommingSetting" runat="server" Text="Enable late coming setting" /></p>
        <p><asp:Label ID="lblNoOfLateInaMonth" runat="server" Text="No. of late in a month" />
           <asp:DropDownList ID="Cbonooflate" runat="server">
               <asp:ListItem>0</asp:ListItem><asp:ListItem>1</asp:ListItem><asp:ListItem>2</asp:ListItem><asp:ListItem>3</asp:ListItem>
               <asp:ListItem>4</asp:ListItem><asp:ListItem>5</asp:ListItem><asp:ListItem>6</asp:ListItem><asp:ListItem>7</asp:ListItem>
               <asp:ListItem>8</asp:ListItem><asp:ListItem>9</asp:ListItem><asp:ListItem>10</asp:ListItem>
           </asp:DropDownList></p>
        <p><asp:RadioButton ID="RdCutDays" runat="server" GroupName="latecut" Text="Cut Days" AutoPostBack="true" OnCheckedChanged="RdCutDays_CheckedChanged" />
           <asp:RadioButton ID="RdCutLeave" runat="server" GroupName="latecut" Text="Cut Leave" AutoPostBack="true" OnCheckedChanged="RdCutLeave_CheckedChanged" />
           <asp:Label ID="lblCutDays" runat="server" Text="Cut" /> <asp:DropDownList ID="DropDownList1" runat="server" />
           <asp:TextBox ID="txtlatetime" runat="server" Visible="false" /></p>
        <p><asp:CheckBox ID="ChkShowLunchAsOt" runat="server" AutoPostBack="true" OnCheckedChanged="ChkShowLunchAsOt_CheckedChanged" /> Show lunch as over time
           <input type="text" id="txtShowLunchAsOt" runat="server" value="00:00" /></p>
        <p><asp:CheckBox ID="chkotcal" runat="server" Text="Over time hours in a day" /> <asp:TextBox ID="txtmoofhrs" runat="server" /> = <asp:TextBox ID="txtequaltoday" runat="server" /> day</p>
        <p><asp:CheckBox ID="chkmaxot" runat="server" Text="Max over time in a month" /> <asp:TextBox ID="txtotinmonth" runat="server" /></p>
        <p><asp:Label ID="lblIgnoreOvertime" runat="server" Text="Ignore over time less than" /> <input type="text" id="IgnoreOTSetting" runat="server" value="00:00" /></p>
        <asp:Panel ID="PnlExtradeduction" runat="server">
            <p><asp:CheckBox ID="chkativelate" runat="server" /> <asp:Label ID="lblLateArrival" runat="server" Text="Late arrival deduction (late after hh:mm, deduct %)" /></p>
            <p><input type="text" id="txtlate1" runat="server" value="00:00" /> <asp:DropDownList ID="cbolateded1" runat="server"><asp:ListItem>0</asp:ListItem><asp:ListItem>25</asp:ListItem><asp:ListItem>50</asp:ListItem><asp:ListItem>75</asp:ListItem><asp:ListItem>100</asp:ListItem></asp:DropDownList></p>
            <p><input type="text" id="txtlate2" runat="server" value="00:00" /> <asp:DropDownList ID="cbolateded2" runat="server"><asp:ListItem>0</asp:ListItem><asp:ListItem>25</asp:ListItem><asp:ListItem>50</asp:ListItem><asp:ListItem>75</asp:ListItem><asp:ListItem>100</asp:ListItem></asp:DropDownList></p>
            <p><input type="text" id="txtlate3" runat="server" value="00:00" /> <asp:DropDownList ID="cbolateded3" runat="server"><asp:ListItem>0</asp:ListItem><asp:ListItem>25</asp:ListItem><asp:ListItem>50</asp:ListItem><asp:ListItem>75</asp:ListItem><asp:ListItem>100</asp:ListItem></asp:DropDownList></p>
            <p><input type="text" id="txtlate4" runat="server" value="00:00" /> <asp:DropDownList ID="cbolateded4" runat="server"><asp:ListItem>0</asp:ListItem><asp:ListItem>25</asp:ListItem><asp:ListItem>50</asp:ListItem><asp:ListItem>75</asp:ListItem><asp:ListItem>100</asp:ListItem></asp:DropDownList></p>
            <p><asp:CheckBox ID="chkActiveEralygoing" runat="server" /> <asp:Label ID="lblEarlyDeparture" runat="server" Text="Early departure deduction (early by hh:mm, deduct %)" /></p>
            <p><input type="text" id="txtEalry1" runat="server" value="00:00" /> <asp:DropDownList ID="cboEarlyded1" runat="server"><asp:ListItem>0</asp:ListItem><asp:ListItem>25</asp:ListItem><asp:ListItem>50</asp:ListItem><asp:ListItem>75</asp:ListItem><asp:ListItem>100</asp:ListItem></asp:DropDownList></p>
            <p><input type="text" id="txtEalry2" runat="server" value="00:00" /> <asp:DropDownList ID="cboEarlyded2" runat="server"><asp:ListItem>0</asp:ListItem><asp:ListItem>25</asp:ListItem><asp:ListItem>50</asp:ListItem><asp:ListItem>75</asp:ListItem><asp:ListItem>100</asp:ListItem></asp:DropDownList></p>
            <p><input type="text" id="txtEalry3" runat="server" value="00:00" /> <asp:DropDownList ID="cboEarlyded3" runat="server"><asp:ListItem>0</asp:ListItem><asp:ListItem>25</asp:ListItem><asp:ListItem>50</asp:ListItem><asp:ListItem>75</asp:ListItem><asp:ListItem>100</asp:ListItem></asp:DropDownList></p>
            <p><input type="text" id="txtEalry4" runat="server" value="00:00" /> <asp:DropDownList ID="cboEarlyded4" runat="server"><asp:ListItem>0</asp:ListItem><asp:ListItem>25</asp:ListItem><asp:ListItem>50</asp:ListItem><asp:ListItem>75</asp:ListItem><asp:ListItem>100</asp:ListItem></asp:DropDownList></p>
        </asp:Panel>
        <p><asp:CheckBox ID="chkisRotate" runat="server" Text="Rotate" Checked="true" /></p>
        <asp:Button ID="cmdsave" runat="server" Text="Save" OnClick="cmdsave_Click" />
        <asp:Button ID="cmdcancel" runat="server" Text="Cancel" OnClick="cmdcancel_Click" />
    </div>
</asp:Content>
