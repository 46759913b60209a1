<%@ Page Title="Shift Details" Language="C#" MasterPageFile="~/Realtimesite.Master" AutoEventWireup="true" Inherits="SiftDetails" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
    <div id="siftdetail" runat="server">
        <div id="cardheadergreen" runat="server">
            <h3><asp:Label ID="lblShiftDetails" runat="server" Text="Shift Details" /></h3>
        </div>
        <asp:Panel ID="Panel1" runat="server">
            <p><asp:Label ID="lblShiftCode" runat="server" Text="Shift Code" /> <asp:TextBox ID="txtSftCode" runat="server" MaxLength="3" />
               <asp:Label ID="lblThreecharacteronly" runat="server" Text="(3 characters only)" /></p>
            <p><asp:Label ID="lblShiftName" runat="server" Text="Shift Name" /> <asp:TextBox ID="txtsftname" runat="server" MaxLength="25" /></p>
            <p><asp:Label ID="lblStartTime" runat="server" Text="Start Time" /> <input type="text" id="txtsftstarttime" runat="server" value="09:00" onserverchange="txtsftstarttime_TextChanged" />
               <asp:Label ID="lblEndTime" runat="server" Text="End Time" /> <input type="text" id="txtsiftendtime" runat="server" value="18:00" onserverchange="txtsiftendtime_TextChanged" />
               <asp:Label ID="lblShiftDuration" runat="server" Text="Shift Duration" /> <input type="text" id="txtsiftduration" runat="server" value="09:00" /></p>
            <h4><asp:Label ID="lblShiftBreakDetail" runat="server" Text="Shift Break Detail" /></h4>
            <p><asp:CheckBox ID="Chkbreak1" runat="server" AutoPostBack="true" OnCheckedChanged="Chkbreak1_CheckedChanged" /> <asp:Label ID="lblBreak1" runat="server" Text="Break" />
               <asp:Label ID="lblBeginTime" runat="server" Text="Begin Time" /> <input type="text" id="txtbegen1time" runat="server" value="00:00" />
               <asp:Label ID="lblEndTimes" runat="server" Text="End Time" /> <input type="text" id="txtend1time" runat="server" value="00:00" onserverchange="txtend1time_TextChanged" />
               <asp:Label ID="lblBreak1Duration" runat="server" Text="Break 1 Duration" /> <input type="text" id="txtbreak1duration" runat="server" value="00:00" /></p>
            <p><asp:CheckBox ID="Chkbreak2" runat="server" AutoPostBack="true" OnCheckedChanged="Chkbreak2_CheckedChanged" /> <asp:Label ID="lblBreak2" runat="server" Text="Break 2" />
               Begin Time <input type="text" id="txtbegen2time" runat="server" value="00:00" onserverchange="txtbegen2time_TextChanged" />
               End Time <input type="text" id="txtend2time" runat="server" value="00:00" onserverchange="txtend2time_TextChanged" />
               <asp:Label ID="lblBreak2Duration" runat="server" Text="Break 2 Duration" /> <input type="text" id="txtbreak2duration" runat="server" value="00:00" /></p>
            <p><asp:CheckBox ID="ChkLunchDeductAccordingtopunch" runat="server" Text="Deduct lunch according to punches" />
               <asp:CheckBox ID="ChkLunchDeduct_lunchbreakexceeds" runat="server" Text="Deduct lunch when the break is exceeded" /></p>
            <p><asp:Label ID="lblFirstWeeklyOff" runat="server" Text="First Weekly Off" /> <asp:DropDownList ID="cboFWOff" runat="server" OnSelectedIndexChanged="cboFWOff_SelectedIndexChanged" />
               <asp:Label ID="lblSecondWOType" runat="server" Text="Second Weekly Off Type" /> <asp:DropDownList ID="cboSWOtype" runat="server" OnSelectedIndexChanged="cboSWOtype_SelectedIndexChanged1" />
               <asp:Label ID="lblSecondWeeklyOff" runat="server" Text="Second Weekly Off" /> <asp:DropDownList ID="cboSWOff" runat="server" OnSelectedIndexChanged="cboSWOff_SelectedIndexChanged1" /></p>
            <p><asp:Label ID="lblSecondWeeklyOffDays" runat="server" Text="Second Weekly Off Days" />
               <asp:CheckBox ID="chksw1" runat="server" Text="1st" /> <asp:CheckBox ID="chksw2" runat="server" Text="2nd" /> <asp:CheckBox ID="chksw3" runat="server" Text="3rd" />
               <asp:CheckBox ID="chksw4" runat="server" Text="4th" /> <asp:CheckBox ID="chksw5" runat="server" Text="5th" /></p>
            <p><asp:Label ID="lblHalfDayShift" runat="server" Text="Half Day Shift" /> <asp:DropDownList ID="cbohalfdayshift" runat="server" OnSelectedIndexChanged="cbohalfdayshift_SelectedIndexChanged" /></p>
            <p>Shift type <asp:RadioButton ID="rdnashift" runat="server" GroupName="shifttype" Text="Auto Shift" />
               <asp:RadioButton ID="rdlimitedshift" runat="server" GroupName="shifttype" Text="Limited Shift" />
               <asp:RadioButton ID="Rdnone" runat="server" GroupName="shifttype" Text="None" Checked="true" /></p>
            <p>Night shift <asp:DropDownList ID="cboisnightshift" runat="server">
                   <asp:ListItem Value="No">No</asp:ListItem>
                   <asp:ListItem Value="Yes">Yes</asp:ListItem>
               </asp:DropDownList>
               <asp:CheckBox ID="CheckBox1" runat="server" Text="Always counting" />
               Two shifts in a day <asp:DropDownList ID="DropDownList1" runat="server">
                   <asp:ListItem Value="0">No</asp:ListItem>
                   <asp:ListItem Value="1">Yes</asp:ListItem>
               </asp:DropDownList></p>
            <p><asp:Label ID="lblRemoveDuplicatePunch" runat="server" Text="Remove Duplicate Punch" /> <asp:TextBox ID="txtchekmin" runat="server" Text="00:02" />
               <asp:Label ID="lblMaxEarlyHourAllow" runat="server" Text="Max Early Hours Allowed" /> <asp:TextBox ID="txtmaxearly" runat="server" Text="02:00" />
               <asp:Label ID="lblMaxOTAllow" runat="server" Text="Max OT Allowed" /> <asp:TextBox ID="txtmaxrate" runat="server" Text="06:00" /></p>
            <p><asp:Label ID="lblNoofPresentforWeeklyOff" runat="server" Text="No. of Present Days for Weekly Off" /> <input type="text" id="txtnoofweek" runat="server" value="4" /></p>
            <p><asp:Label ID="lblMarkasAbsentasweeklyOffas" runat="server" Text="Mark Absent-Weekly Off-Absent as" /> <asp:CheckBox ID="chkaaa" runat="server" Text="Absent (AAA)" />
               <asp:Label ID="lblMarkasAbsentasweeklyOffass" runat="server" Text="Mark Absent-Weekly Off-Leave as" /> <asp:CheckBox ID="chllal" runat="server" Text="Leave (LAL)" /></p>
            <p><asp:Label ID="lblAbsentOnSinglePunch" runat="server" Text="Absent On Single Punch" />
               <asp:RadioButtonList ID="chk2" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
                   <asp:ListItem Value="0" Selected="True">Present</asp:ListItem>
                   <asp:ListItem Value="1">Absent</asp:ListItem>
                   <asp:ListItem Value="2">Half Day</asp:ListItem>
               </asp:RadioButtonList></p>
            <p><asp:Label ID="lblOTOption" runat="server" Text="OT Option" />
               <asp:RadioButton ID="optout" runat="server" GroupName="ot" Checked="true" /> <asp:Label ID="lblOTOutTimeShiftEndtime" runat="server" Text="OT = Out Time - Shift End Time" />
               <asp:RadioButton ID="optworking" runat="server" GroupName="ot" /> <asp:Label ID="lblOTWorkinghrsShifthrs" runat="server" Text="OT = Working Hours - Shift Hours" />
               <asp:RadioButton ID="optearly" runat="server" GroupName="ot" /> <asp:Label ID="lblOTEarlyComingLateDeparture" runat="server" Text="OT = Early Coming + Late Departure" /></p>
            <p><asp:Label ID="lblWorkingOption" runat="server" Text="Working Option" />
               <asp:RadioButton ID="rdcalallinout" runat="server" GroupName="work" Checked="true" /> <asp:Label ID="lblCalculateAllInOut" runat="server" Text="Calculate All In/Out" />
               <asp:RadioButton ID="RdCalFirstinLastOut" runat="server" GroupName="work" /> <asp:Label ID="lblCalcualteFirstInLastOut" runat="server" Text="Calculate First In / Last Out" />
               <asp:RadioButton ID="RdCalFirstInLastOutWithLunch" runat="server" GroupName="work" /> <asp:Label ID="lblCalcualteFirstInLastOutWithLunch" runat="server" Text="Calculate First In / Last Out With Lunch" /></p>
            <p><asp:CheckBox ID="chkpayroll" runat="server" Text="Show in payroll" />
               <asp:CheckBox ID="Chkfix" runat="server" Text="Fixed salary mode" /></p>
        </asp:Panel>
        <asp:Button ID="cmdsave" runat="server" Text="Save" OnClick="cmdsave_Click" />
        <asp:Button ID="Button1" runat="server" Text="Update" OnClick="Button1_Click" />
        <asp:Button ID="cmdcancel" runat="server" Text="Cancel" OnClick="cmdcancel_Click" />
    </div>
</asp:Content>
