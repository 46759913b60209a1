-- A company's database: run by the sign-up code (signup, Login_OTP, Android_New.SignUp) in a newly
-- created database, split into batches on its GO lines. Sign-up then renames the admin user and the
-- company below to the ones entered.

-- Functions ------------------------------------------------------------------------------------

-- The items of a list, split on one character: "1,2,3" gives 1, 2 and 3.
CREATE FUNCTION [dbo].[SplitString](@Input NVARCHAR(MAX), @Character CHAR(1))
RETURNS @Output TABLE (Item NVARCHAR(4000))
AS
BEGIN
    DECLARE @StartIndex INT, @EndIndex INT
    SET @StartIndex = 1
    IF SUBSTRING(@Input, LEN(@Input) - 1, LEN(@Input)) <> @Character
    BEGIN
        SET @Input = @Input + @Character
    END
    WHILE CHARINDEX(@Character, @Input) > 0
    BEGIN
        SET @EndIndex = CHARINDEX(@Character, @Input)
        INSERT INTO @Output(Item) SELECT SUBSTRING(@Input, @StartIndex, @EndIndex - 1)
        SET @Input = SUBSTRING(@Input, @EndIndex + 1, LEN(@Input))
    END
    RETURN
END
GO

-- A count of minutes as hours:minutes ("02:05" for 125); '' for none.
CREATE FUNCTION [dbo].[ConvertTime](@eval int)
RETURNS nvarchar(10)
AS
BEGIN
    DECLARE @rval nvarchar(10)
    IF @eval > 0
    BEGIN
        SELECT @rval = IIF(LEN(CAST(CAST((@eval) AS int) / 60 AS varchar)) = 1, '0' + CAST(CAST((@eval) AS int) / 60 AS varchar), CAST(CAST((@eval) AS int) / 60 AS varchar)) + ':'
            + RIGHT('0' + CAST(CAST((@eval) AS int) % 60 AS varchar(2)), 2)
    END
    ELSE
    BEGIN
        SELECT @rval = ''
    END
    RETURN @rval
END
GO

-- A time kept as hours.minutes (8.30) as hours:minutes ("8:30").
CREATE FUNCTION [dbo].[FmtTime](@Time numeric(18,2))
RETURNS nvarchar(10)
AS
BEGIN
    RETURN CAST(CAST(FLOOR(ISNULL(@Time, 0)) AS int) AS varchar(5)) + ':'
        + RIGHT('0' + CAST(CAST(ROUND((ISNULL(@Time, 0) - FLOOR(ISNULL(@Time, 0))) * 100, 0) AS int) AS varchar(2)), 2)
END
GO

-- Masters --------------------------------------------------------------------------------------

CREATE TABLE [dbo].[Mst_Company] (
    [CompanyId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [CompanyName] nvarchar(100) NULL,
    [Description] nvarchar(150) NULL,
    [Address] nvarchar(250) NULL,
    [PhoneNo] nvarchar(50) NULL,
    [EmailId] nvarchar(50) NULL,
    [Vat_No] nvarchar(20) NULL,
    [Pf_No] nvarchar(20) NULL,
    [Tan_No] nvarchar(20) NULL,
    [Reg_No] nvarchar(20) NULL,
    [Esi_No] nvarchar(20) NULL,
    [Pan_No] nvarchar(20) NULL,
    [PF] numeric(18,2) NULL,
    [FPF] numeric(18,2) NULL,
    [ESI] numeric(18,2) NULL,
    [PPF] numeric(18,2) NULL,
    [Addition1] nvarchar(30) NULL,
    [Addition2] nvarchar(30) NULL,
    [Addition3] nvarchar(30) NULL,
    [Addition4] nvarchar(30) NULL,
    [Addition5] nvarchar(30) NULL,
    [Addition6] nvarchar(30) NULL,
    [Addition7] nvarchar(30) NULL,
    [Addition8] nvarchar(30) NULL,
    [Addition9] nvarchar(30) NULL,
    [Addition10] nvarchar(30) NULL,
    [Ded1] nvarchar(30) NULL,
    [Ded2] nvarchar(30) NULL,
    [Ded3] nvarchar(30) NULL,
    [Ded4] nvarchar(30) NULL,
    [Ded5] nvarchar(30) NULL,
    [FDed1] nvarchar(30) NULL,
    [FDed2] nvarchar(30) NULL,
    [FDed3] nvarchar(30) NULL,
    [FDed4] nvarchar(30) NULL,
    [FDed5] nvarchar(30) NULL,
    [By_User] int NULL,
    [On_Date] datetime NULL DEFAULT (getdate())
)
GO

CREATE TABLE [dbo].[Mst_Branch] (
    [BranchId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Branch_Name] nvarchar(100) NULL,
    [Address] nvarchar(200) NULL,
    [PhoneNo] nvarchar(100) NULL,
    [EmailId] nvarchar(50) NULL,
    [CompanyId] int NULL,
    [lat] nvarchar(50) NULL,
    [log] nvarchar(50) NULL,
    [Arera] nvarchar(50) NULL,
    [chk1] nvarchar(10) NULL,
    [lat2] nvarchar(50) NULL,
    [log2] nvarchar(50) NULL,
    [chk2] nvarchar(10) NULL,
    [lat3] nvarchar(50) NULL,
    [log3] nvarchar(50) NULL,
    [chk3] nvarchar(10) NULL,
    [lat4] nvarchar(50) NULL,
    [log4] nvarchar(50) NULL,
    [chk4] nvarchar(10) NULL,
    [lat5] nvarchar(50) NULL,
    [log5] nvarchar(50) NULL,
    [chk5] nvarchar(10) NULL,
    [By_User] int NULL,
    [On_Date] datetime NULL DEFAULT (getdate())
)
GO

CREATE TABLE [dbo].[Mst_Department] (
    [DeptId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Dept_Name] nvarchar(100) NULL,
    [Dept_Description] nvarchar(150) NULL,
    [By_User] int NULL,
    [On_Date] datetime NULL DEFAULT (getdate())
)
GO

CREATE TABLE [dbo].[Mst_Designation] (
    [DesigId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Desig_Name] nvarchar(50) NULL,
    [Desig_Description] nvarchar(100) NULL,
    [By_User] int NULL,
    [On_Date] datetime NULL DEFAULT (getdate())
)
GO

-- Shift times are hours.minutes (9.30 is 09:30).
-- ShiftType is in Mst_Employee too: attendance processing reads both in one query (s1.shifttype,
-- a.ShiftType), so a query naming ShiftType over both tables unqualified is ambiguous.
CREATE TABLE [dbo].[Mst_Shift] (
    [ShiftId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [ShiftCode] nvarchar(10) NULL,
    [ShiftName] nvarchar(25) NULL,
    [StartTime] numeric(18,2) NULL,
    [EndTime] numeric(18,2) NULL,
    [ShiftDuration] numeric(18,2) NULL,
    [Break1Begun] numeric(18,2) NULL,
    [Break1End] numeric(18,2) NULL,
    [Break1Duration] numeric(18,2) NULL,
    [Break2Begun] numeric(18,2) NULL,
    [Break2End] numeric(18,2) NULL,
    [Break2Duration] numeric(18,2) NULL,
    [ShiftType] nvarchar(20) NULL,
    [FirstOffDay] nvarchar(15) NULL,
    [SecondOffDayType] nvarchar(15) NULL,
    [SecondOffDay] nvarchar(15) NULL,
    [SecondWeekOffDays] nvarchar(20) NULL,
    [HalfDayShiftId] int NULL,
    [DuplidatePunchMin] numeric(18,2) NULL DEFAULT (0.02),
    [MaxEarlyComming] numeric(18,2) NULL DEFAULT (2),
    [MaxLateGoing] numeric(18,2) NULL DEFAULT (6),
    [MaxEarlyComming2] nvarchar(10) NULL DEFAULT ('00:00'),
    [MaxLateGoing2] nvarchar(10) NULL DEFAULT ('00:00'),
    [MinPresentForWO] numeric(18,2) NULL DEFAULT (4),
    [AWAasAAA] bit NULL DEFAULT (0),
    [Awaaslal] nvarchar(10) NULL,
    [OTFormula] int NULL DEFAULT (1),
    [WorkHrCalc] int NULL DEFAULT (1),
    [ShowPayroll] bit NULL DEFAULT (0),
    [AbsentonSinglePunch] int NULL DEFAULT (0),
    [SalCalMode] bit NULL DEFAULT (0),
    [twoshiftinaday] nvarchar(10) NULL,
    [IsNIghtshift] nvarchar(15) NULL,
    [LunchDeductAccordingtopunch] int NULL DEFAULT (0),
    [LunchDeduct_lunchbreakexceeds] int NULL DEFAULT (0),
    [By_User] int NULL,
    [On_Date] datetime NULL DEFAULT (getdate())
)
GO

-- Office-time (employee) policies; hour limits are hours.minutes.
CREATE TABLE [dbo].[Mst_EmpOfficeTime] (
    [OTimePoliceId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [OfficeTimePolicyName] nvarchar(100) NULL,
    [LateHour] numeric(18,2) NULL,
    [EarlyHour] numeric(18,2) NULL,
    [DayMaxworkHour] numeric(18,2) NULL,
    [PresentDuration] numeric(18,2) NULL,
    [HalfDayWorkHour] numeric(18,2) NULL,
    [HalfDayAbsentHour] numeric(18,2) NULL,
    [RoundClock] bit NULL,
    [TimeLoss] bit NULL,
    [HalfDay] bit NULL,
    [ShortLeave] bit NULL,
    [cl] int NULL,
    [OverStay] bit NULL,
    [OverTime] bit NULL,
    [OTRate] numeric(18,2) NULL,
    [RequiredPunch] int NULL,
    [SinglePunchValue] numeric(18,2) NULL,
    [AbsentonSinglePunch] numeric(18,2) NULL,
    [LateSettingEnable] bit NULL,
    [NoOfLateInAMonth] int NULL,
    [MarkifLate] nvarchar(50) NULL,
    [LateTime] nvarchar(50) NULL,
    [LateArrival] nvarchar(50) NULL,
    [EarlyDept] nvarchar(50) NULL,
    [ShowForLate] nvarchar(50) NULL,
    [ShowForEalry] nvarchar(50) NULL,
    [EnableShowLunchAsOt] nvarchar(50) NULL,
    [ShowLunchAsOtTime] nvarchar(50) NULL,
    [chkhrsinday] int NULL,
    [hrsforday] nvarchar(50) NULL,
    [hrsinday] nvarchar(50) NULL,
    [Maxotintmonth] nvarchar(50) NULL,
    [maxotsetting] int NULL,
    [IgnoreOTSetting] nvarchar(25) NULL,
    [txtLate1] nvarchar(25) NULL,
    [txtLate2] nvarchar(25) NULL,
    [txtLate3] nvarchar(25) NULL,
    [txtLate4] nvarchar(25) NULL,
    [cboLateded1] nvarchar(5) NULL,
    [cboLateded2] nvarchar(5) NULL,
    [cboLateded3] nvarchar(5) NULL,
    [cboLateded4] nvarchar(5) NULL,
    [txtEalry1] nvarchar(25) NULL,
    [txtEalry2] nvarchar(25) NULL,
    [txtEalry3] nvarchar(25) NULL,
    [txtEalry4] nvarchar(25) NULL,
    [cboEarlyded1] nvarchar(5) NULL,
    [cboEarlyded2] nvarchar(5) NULL,
    [cboEarlyded3] nvarchar(5) NULL,
    [cboEarlyded4] nvarchar(5) NULL,
    [chkativelate] int NULL,
    [chkActiveEralygoing] int NULL,
    [chkIsRotate] int NULL,
    [By_User] int NULL,
    [On_Date] datetime NULL DEFAULT (getdate())
)
GO

-- The company's rules: one row.
CREATE TABLE [dbo].[Mst_CorpPolicy] (
    [CorpPolicyId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [DuplidatePunchMin] numeric(18,2) NULL,
    [MaxEarlyComming] numeric(18,2) NULL,
    [MaxLateGoing] numeric(18,2) NULL,
    [MinPresentForWO] numeric(18,2) NULL,
    [AWAasAAA] bit NULL,
    [OTFormula] int NULL,
    [WorkHrCalc] int NULL,
    [ShowPayroll] bit NULL,
    [AbsentonSinglePunch] bit NULL,
    [SalCalMode] bit NULL,
    [HighTemp] nvarchar(50) NULL,
    [TemperatureMode] nvarchar(190) NULL,
    [AllowHighTemperatureNotifications] nvarchar(50) NULL,
    [chkActiveDashboardpopup] nvarchar(50) NULL
)
GO

-- Users of the company's site; Parent_User_Id 1 marks an administrator. per, Branch_per,
-- Company_per and Department_per are comma lists of menu, branch, company and department ids.
CREATE TABLE [dbo].[Mst_User] (
    [User_Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [User_Login_Id] nvarchar(50) NULL,
    [User_Name] nvarchar(50) NULL,
    [User_Password] nvarchar(50) NULL,
    [Parent_User_Id] int NULL,
    [User_Enabled] bit NULL,
    [email] nvarchar(50) NULL,
    [Mobile] nvarchar(50) NULL,
    [per] nvarchar(max) NULL,
    [Branch_per] nvarchar(max) NULL,
    [Company_per] nvarchar(max) NULL,
    [Department_per] nvarchar(max) NULL,
    [dept_per] nvarchar(50) NULL,
    [AllowAccess] nvarchar(50) NULL,
    [leaveaccess] nvarchar(50) NULL,
    [visitor_per] int NULL,
    [DeviceToken] varchar(max) NULL,
    [type] int NULL,
    [adminnotification] int NULL,
    [TeleGramapi] nvarchar(155) NULL,
    [chatid] nvarchar(50) NULL,
    [On_Date] datetime NULL DEFAULT (getdate())
)
GO

CREATE TABLE [dbo].[Mst_Employee] (
    [EmpId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [EmpName] nvarchar(100) NULL,
    [FatherName] nvarchar(100) NULL,
    [EmpCode] nvarchar(50) NULL,
    [pwd] nvarchar(50) NULL,
    [CardNo] nvarchar(50) NULL,
    [CardNo1] nvarchar(50) NULL,
    [CompanyId] int NULL,
    [DeptId] int NULL,
    [DesigId] int NULL,
    [BranchId] int NULL,
    [OTimePoliceId] int NULL,
    [CorpPolicyId] int NULL,
    [DateofJoin] datetime NULL,
    [DateofBirth] datetime NULL,
    [ReginDate] nvarchar(50) NULL,
    [ShiftId] int NULL,
    [ShiftType] nvarchar(20) NULL,
    [ShiftPatternId] nvarchar(50) NULL,
    [SuperiourName] int NULL,
    [IsAutoShift] bit NULL,
    [Auto_Shifts] nvarchar(50) NULL,
    [FirstOffDay] nvarchar(15) NULL,
    [SecondOffDayType] nvarchar(15) NULL,
    [SecondOffDay] nvarchar(15) NULL,
    [HalfDayShiftId] int NULL,
    [SecondWeekOffDays] nvarchar(20) NULL,
    [ShiftRemaindays] int NULL,
    [CDays] int NULL,
    [ShiftStartDate] datetime NULL,
    [ShiftCode] nvarchar(10) NULL,
    [HalfDayShiftCode] nvarchar(10) NULL,
    [EmailAddress] nvarchar(150) NULL,
    [PhoneNo] nvarchar(50) NULL,
    [BSalary] nvarchar(50) NULL,
    [ImagePath] nvarchar(255) NULL,
    [ProfilePic] image NULL,
    [Active] int NULL DEFAULT (1),
    [ActiveFlag] int NULL DEFAULT (1),
    [ActiveGeo] int NULL DEFAULT (0),
    [GPSActive] int NULL DEFAULT (0),
    [minuts] int NULL DEFAULT (60),
    [branch_access] nvarchar(max) NULL,
    [AttendanceMode] nvarchar(50) NULL,
    [LeaveActive] int NULL,
    [LaveBalance] nvarchar(50) NULL,
    [EnrollNumber] nvarchar(50) NULL,
    [chkActiveAccess1] int NULL,
    [WeekTimeZone] int NULL,
    [WeekTimeZone2] int NULL,
    [WeekTimeZone3] int NULL,
    [WeekTimeZone4] int NULL,
    [WeekTimeZone5] int NULL,
    [ValidityStart] nvarchar(50) NULL,
    [ValidityEnd] nvarchar(50) NULL,
    [verifyno] nvarchar(255) NULL,
    [Gender] nvarchar(20) NULL,
    [Nationality] nvarchar(255) NULL,
    [EAddress] varchar(400) NULL,
    [bankName] nvarchar(400) NULL,
    [BankAc_number] nvarchar(100) NULL,
    [Bank_Ifsc_Code] nvarchar(100) NULL,
    [TourAmt] varchar(10) NULL,
    [DeviceToken] varchar(max) NULL,
    [type] int NULL,
    [adminnotification] int NULL,
    [empDeviceToken] varchar(400) NULL,
    [AdminDeviceToken] varchar(400) NULL,
    [TeleGramapi] nvarchar(225) NULL,
    [chatid] nvarchar(50) NULL,
    [Branch_Names] nvarchar(255) NULL,
    [CompanyNames] nvarchar(255) NULL,
    [Dept_Names] nvarchar(255) NULL,
    [Desig_Names] nvarchar(255) NULL,
    [By_User] int NULL,
    [On_Date] datetime NULL DEFAULT (getdate())
)
GO

-- SMS gateway, alert texts and the company's own SMTP server.
CREATE TABLE [dbo].[Sms_Api] (
    [S_API] varchar(5000) NULL,
    [SenderID] varchar(50) NULL,
    [Uname] varchar(25) NULL,
    [pwd] varchar(50) NULL,
    [Active] int NULL,
    [inSms] nvarchar(500) NULL,
    [OutSms] nvarchar(500) NULL,
    [AbsentSms] nvarchar(500) NULL,
    [instat] int NULL,
    [OutStat] int NULL,
    [AbsentStat] int NULL,
    [andriod_notification] nvarchar(500) NULL,
    [andriodstate] int NULL,
    [LateStat] int NULL,
    [Latesms] nvarchar(1000) NULL,
    [chtemp] varchar(10) NULL,
    [Smtp_Name] varchar(250) NULL,
    [Smtp_port] varchar(10) NULL,
    [Smtp_Email] varchar(250) NULL,
    [smtp_pwd] varchar(250) NULL
)
GO

-- Attendance --------------------------------------------------------------------------------

-- Punches as devices, the mobile app and the site record them (IsManual 'N' device, 'Y'/'P'
-- manual, 'G' GPS).
CREATE TABLE [dbo].[Tran_MachineRawPunch] (
    [Tran_MachineRawPunchId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [CardNo] nvarchar(50) NULL,
    [PunchDatetime] datetime NULL,
    [MachineNo] nvarchar(50) NULL,
    [IsManual] nvarchar(5) NULL,
    [P_Day] nvarchar(5) NULL,
    [temp] nvarchar(50) NULL,
    [inOut] nvarchar(10) NULL,
    [DeviceIp_SRNo] nvarchar(255) NULL,
    [Paycode] nvarchar(50) NULL,
    [remark] nvarchar(255) NULL,
    [EmailId] nvarchar(255) NULL,
    [GpsAddress] nvarchar(500) NULL,
    [V_Name] nvarchar(255) NULL,
    [V_Address] nvarchar(255) NULL,
    [V_PhoneNo] nvarchar(50) NULL,
    [SendData] int NULL,
    [viewinfo] int NULL,
    [showData] int NULL,
    [Dateime1] datetime NULL DEFAULT (getdate())
)
GO

-- One row an employee a day (the roster), filled in by attendance processing. Times are
-- date-times, durations minutes.
CREATE TABLE [dbo].[Tran_Attendance] (
    [RowId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [EmpId] int NULL,
    [DateOffice] datetime NULL,
    [Shift] nvarchar(50) NULL,
    [ShiftAttended] nvarchar(50) NULL,
    [ShiftType] nvarchar(20) NULL,
    [ShiftStartTime] datetime NULL,
    [ShiftEndTime] datetime NULL,
    [LunchStartTime] datetime NULL,
    [LunchEndTime] datetime NULL,
    [In1] datetime NULL,
    [Out1] datetime NULL,
    [In2] datetime NULL,
    [Out2] datetime NULL,
    [In1Mannual] nvarchar(5) NULL,
    [Out1Mannual] nvarchar(5) NULL,
    [In2Mannual] nvarchar(5) NULL,
    [Out2Mannual] nvarchar(5) NULL,
    [Break1In] datetime NULL,
    [Break1Out] datetime NULL,
    [Break2In] datetime NULL,
    [Break2Out] datetime NULL,
    [Break1ShiftIn] datetime NULL,
    [Break1ShiftOut] datetime NULL,
    [Break2ShiftIn] datetime NULL,
    [Break2ShiftOut] datetime NULL,
    [HoursWorked] int NULL,
    [ExcLunchHours] int NULL,
    [OtDuration] int NULL,
    [OsDuration] int NULL,
    [OtAmount] numeric(18,2) NULL,
    [EarlyArrival] int NULL,
    [EarlyDeparture] int NULL,
    [LateArrival] int NULL,
    [LunchEarlyDeparture] int NULL,
    [LunchLateArrival] int NULL,
    [TotalLossHrs] int NULL,
    [OutWorkDuration] int NULL,
    [Status] nvarchar(20) NULL,
    [PresentValue] numeric(18,2) NULL,
    [AbsentValue] numeric(18,2) NULL,
    [LeaveValue] numeric(18,2) NULL,
    [leaveamount] numeric(18,2) NULL,
    [Holiday_Value] numeric(18,2) NULL,
    [Wo_Value] numeric(18,2) NULL,
    [LeaveCode] nvarchar(20) NULL,
    [Reason] nvarchar(100) NULL,
    [ReasonCode] nvarchar(20) NULL,
    [MGatePass] nvarchar(20) NULL,
    [Flag] nvarchar(10) NULL,
    [Remark] nvarchar(150) NULL,
    [allpunchs] nvarchar(4000) NULL,
    [Punch1] datetime NULL,
    [Punch2] datetime NULL,
    [Punch3] datetime NULL,
    [Punch4] datetime NULL,
    [Punch5] datetime NULL,
    [Punch6] datetime NULL,
    [Punch7] datetime NULL,
    [Punch8] datetime NULL,
    [Punch9] datetime NULL,
    [Punch10] datetime NULL,
    [Punch11] datetime NULL,
    [Punch12] datetime NULL,
    [Punch13] datetime NULL,
    [Punch14] datetime NULL,
    [Punch15] datetime NULL,
    [Punch16] datetime NULL,
    [Punch17] datetime NULL,
    [Punch18] datetime NULL,
    [Sms1] int NULL,
    [Sms2] int NULL,
    [Sms3] int NULL,
    [latesms1] int NULL DEFAULT (0),
    [Sms1Text] varchar(5000) NULL,
    [Sms2Text] varchar(5000) NULL,
    [Sms3Text] varchar(5000) NULL,
    [latesmstext] varchar(5000) NULL,
    [Ot1] int NULL,
    [Ot2] int NULL,
    [Ot3] int NULL,
    [in_temp] nvarchar(50) NULL,
    [out_temp] nvarchar(50) NULL
)
GO

-- Leave, holidays, devices, GPS punches ------------------------------------------------------------

CREATE TABLE [dbo].[Mst_LeaveType] (
    [LeaveTypeId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [LTypeCode] nvarchar(20) NULL,
    [LTypeName] nvarchar(50) NULL,
    [WeekOff] bit NULL,
    [Holiday] bit NULL,
    [IsAccrual] bit NULL,
    [AccrualType] nvarchar(50) NULL,
    [Fixmin] numeric(18,2) NULL,
    [Fixmax] numeric(18,2) NULL,
    [CarryPresent] numeric(18,2) NULL,
    [CarryLeave] numeric(18,2) NULL,
    [MaxAccrual] numeric(18,2) NULL,
    [Paid] bit NULL,
    [By_User] int NULL,
    [On_Date] datetime NULL DEFAULT (getdate())
)
GO

-- Leave applications; ApprovedStatus is Pending, Approved or Rejected, Dur1..Dur4 the parts of the
-- day applied for.
CREATE TABLE [dbo].[Mst_LeaveApplication] (
    [RwId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [EmpId] int NULL,
    [Leaveid] int NULL,
    [Fromdate] datetime NULL,
    [Todate] datetime NULL,
    [Reason] nvarchar(500) NULL,
    [Dur1] nvarchar(20) NULL,
    [Dur2] nvarchar(20) NULL,
    [Dur3] nvarchar(20) NULL,
    [Dur4] nvarchar(20) NULL,
    [ApprovedStatus] nvarchar(50) NULL,
    [ApprovedBy] nvarchar(255) NULL,
    [ApprovedDate] datetime NULL,
    [ApplicationDate] datetime NULL DEFAULT (getdate()),
    [Remark] nvarchar(500) NULL,
    [StartTime] nvarchar(25) NULL,
    [EndTime] nvarchar(25) NULL,
    [ParentId] int NULL
)
GO

-- Leave balances: an opening for each employee, leave type and year (or month).
CREATE TABLE [dbo].[Mst_LeaveOpening] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [EmpId] int NULL,
    [LeaveTypeId] int NULL,
    [LtypeCode] nvarchar(20) NULL,
    [YearNo] int NULL,
    [Month_No] int NULL,
    [Opening] numeric(18,2) NULL,
    [Temp1] nvarchar(50) NULL
)
GO

-- Holidays; EmpId lists the employees a holiday is limited to.
CREATE TABLE [dbo].[Mst_Holiday] (
    [HolidayId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [HolidayName] nvarchar(50) NULL,
    [HolidayDate] datetime NULL,
    [CompId] int NULL,
    [Description] nvarchar(100) NULL,
    [IsAdjustment] bit NULL,
    [AdjustmentDate] datetime NULL,
    [EmpId] nvarchar(max) NULL,
    [By_User] int NULL,
    [On_Date] datetime NULL DEFAULT (getdate())
)
GO

-- The company's attendance devices (MachineIp holds the IP address or the serial number).
CREATE TABLE [dbo].[mst_machineType1] (
    [MachineId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [MachineNo] nvarchar(50) NULL,
    [MachineType] nvarchar(100) NULL,
    [MachineIp] nvarchar(255) NULL,
    [Port] nvarchar(50) NULL,
    [pwd] varchar(50) NULL,
    [BranchId] int NULL,
    [UserId] int NULL,
    [IsDyndns] nvarchar(50) NULL,
    [In_out] nvarchar(10) NULL,
    [TimeZone1] nvarchar(100) NULL
)
GO

CREATE TABLE [dbo].[Mst_News] (
    [NewsId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [BranchId] int NULL,
    [NewsText] nvarchar(1000) NULL,
    [On_Date] datetime NULL DEFAULT (getdate())
)
GO

-- Punches from the mobile app with their place; temp2 = 1 once approved.
CREATE TABLE [dbo].[Tran_ManualPunch_loc] (
    [id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Cardno] nvarchar(50) NULL,
    [PunchDatetime] datetime NULL,
    [lan] varchar(80) NULL,
    [long] varchar(80) NULL,
    [location] nvarchar(1000) NULL,
    [ImeiNo] varchar(130) NULL,
    [remark1] nvarchar(500) NULL,
    [imagepath] nvarchar(500) NULL,
    [ImageData] varbinary(max) NULL,
    [AttendanceType] nvarchar(50) NULL,
    [temp1] nvarchar(255) NULL,
    [temp2] nvarchar(50) NULL
)
GO

-- Photos taken with punches (by Tran_MachineRawPunchId).
CREATE TABLE [dbo].[Temprature_data] (
    [id] bigint IDENTITY(1,1) NOT NULL,
    [Imagedata] nvarchar(max) NULL,
    [tran_machinerawpunch] bigint NULL
)
GO

-- Masters for payroll and other lists --------------------------------------------------------------

CREATE TABLE [dbo].[Mst_Bank] (
    [BankID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Bank_Name] nvarchar(50) NULL,
    [Bank_Description] nvarchar(100) NULL,
    [By_User] int NULL,
    [On_Date] datetime NULL DEFAULT (getdate())
)
GO

CREATE TABLE [dbo].[Mst_Grade] (
    [GradeId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Grade_Nme] nvarchar(50) NULL,
    [Grade_Description] nvarchar(100) NULL,
    [By_User] int NULL,
    [On_Date] datetime NULL DEFAULT (getdate())
)
GO

CREATE TABLE [dbo].[Mst_Section] (
    [SectionId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Section_Name] nvarchar(50) NULL,
    [Section_Description] nvarchar(100) NULL,
    [By_User] int NULL,
    [On_Date] datetime NULL DEFAULT (getdate())
)
GO

CREATE TABLE [dbo].[Mst_EmploymentType] (
    [EmploymentTypeId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [EmploymentTypeName] nvarchar(50) NULL,
    [EmploymentTypeDesc] nvarchar(100) NULL,
    [By_User] int NULL,
    [On_Date] datetime NULL DEFAULT (getdate())
)
GO

-- Kinds of attendance device and the devices set up by kind.
CREATE TABLE [dbo].[Mst_MachineType] (
    [McTypeId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [TypeName] nvarchar(50) NULL
)
GO

CREATE TABLE [dbo].[Tran_MachineSetup] (
    [MCSetupId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [McTypeId] int NULL,
    [TypeName] nvarchar(50) NULL,
    [PortNo] int NULL,
    [MCNo] int NULL,
    [IPAddress] nvarchar(50) NULL
)
GO

-- Mail settings of the older e-mail page.
CREATE TABLE [dbo].[Mst_Email] (
    [Uname] nvarchar(80) NULL,
    [pwd] nvarchar(30) NULL,
    [FAddress] nvarchar(80) NULL,
    [smtpAddress] nvarchar(80) NULL,
    [port] nvarchar(8) NULL,
    [Ssl] nvarchar(5) NULL,
    [ToAddress] nvarchar(80) NULL
)
GO

-- Pay set-up of each employee: additions, deductions and the ESI/PF/OT flags of each head.
CREATE TABLE [dbo].[Mst_SalaryDetail] (
    [EmpId] int NULL,
    [Addition1] numeric(18,2) NULL,
    [Addition2] numeric(18,2) NULL,
    [Addition3] numeric(18,2) NULL,
    [Addition4] numeric(18,2) NULL,
    [Addition5] numeric(18,2) NULL,
    [Addition6] numeric(18,2) NULL,
    [Addition7] numeric(18,2) NULL,
    [Addition8] numeric(18,2) NULL,
    [Addition9] numeric(18,2) NULL,
    [Addition10] numeric(18,2) NULL,
    [Ded1] numeric(18,2) NULL,
    [Ded2] numeric(18,2) NULL,
    [Ded3] numeric(18,2) NULL,
    [Ded4] numeric(18,2) NULL,
    [Ded5] numeric(18,2) NULL,
    [FDed1] numeric(18,2) NULL,
    [FDed2] numeric(18,2) NULL,
    [FDed3] numeric(18,2) NULL,
    [FDed4] numeric(18,2) NULL,
    [FDed5] numeric(18,2) NULL,
    [PFNo] nvarchar(50) NULL,
    [ESINO] nvarchar(50) NULL,
    [IsOvertime] bit NULL,
    [IsDayRate] int NULL,
    [IsEsi1] bit NULL,
    [IsPf1] bit NULL,
    [IsOt1] bit NULL,
    [IsEsi2] bit NULL,
    [IsPf2] bit NULL,
    [IsOt2] bit NULL,
    [IsEsi3] bit NULL,
    [IsPf3] bit NULL,
    [IsOt3] bit NULL,
    [IsEsi4] bit NULL,
    [IsPf4] bit NULL,
    [IsOt4] bit NULL,
    [IsEsi5] bit NULL,
    [IsPf5] bit NULL,
    [IsOt5] bit NULL,
    [IsEsi6] bit NULL,
    [IsPf6] bit NULL,
    [IsOt6] bit NULL,
    [IsEsi7] bit NULL,
    [IsPf7] bit NULL,
    [IsOt7] bit NULL,
    [IsEsi8] bit NULL,
    [IsPf8] bit NULL,
    [IsOt8] bit NULL,
    [IsEsi9] bit NULL,
    [IsPf9] bit NULL,
    [IsOt9] bit NULL,
    [IsEsi10] bit NULL,
    [IsPf10] bit NULL,
    [IsOt10] bit NULL,
    [PF] numeric(18,2) NULL,
    [EPF] numeric(18,2) NULL,
    [PPF] numeric(18,2) NULL,
    [ESI] numeric(18,2) NULL,
    [OtRate] numeric(18,2) NULL,
    [TdsAmt] numeric(18,2) NULL,
    [TdsPer] numeric(18,2) NULL,
    [IsWeekOff] bit NULL,
    [IsPfamount] bit NULL,
    [PfAmount] numeric(18,2) NULL,
    [Sub1] numeric(18,2) NULL,
    [Sub2] numeric(18,2) NULL,
    [Sub3] numeric(18,2) NULL,
    [Sub4] numeric(18,2) NULL,
    [Sub5] numeric(18,2) NULL,
    [On_Date] datetime NULL DEFAULT (getdate())
)
GO

-- Salary paid, by employee, month and year.
CREATE TABLE [dbo].[Tran_PaidSalaryDetail] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [EmpId] int NULL,
    [MonthNo] int NULL,
    [YearNo] int NULL,
    [MonthDay] int NULL,
    [Present] numeric(18,2) NULL,
    [Absent] numeric(18,2) NULL,
    [WeeklyOff] numeric(18,2) NULL,
    [Holidays] numeric(18,2) NULL,
    [PaidLeave] numeric(18,2) NULL,
    [PayDays] numeric(18,2) NULL,
    [Addtion1_Rate] numeric(18,2) NULL,
    [Addition2_Rate] numeric(18,2) NULL,
    [Addition3_Rate] numeric(18,2) NULL,
    [Addition4_Rate] numeric(18,2) NULL,
    [Addition5_Rate] numeric(18,2) NULL,
    [Addition6_Rate] numeric(18,2) NULL,
    [Addition7_Rate] numeric(18,2) NULL,
    [Addition8_Rate] numeric(18,2) NULL,
    [Addition9_Rate] numeric(18,2) NULL,
    [Addition10_Rate] numeric(18,2) NULL,
    [Addition1_Paid] numeric(18,2) NULL,
    [Addition2_Paid] numeric(18,2) NULL,
    [Addition3_Paid] numeric(18,2) NULL,
    [Addition4_Paid] numeric(18,2) NULL,
    [Addition5_Paid] numeric(18,2) NULL,
    [Addition6_Paid] numeric(18,2) NULL,
    [Addition7_Paid] numeric(18,2) NULL,
    [Addition8_Paid] numeric(18,2) NULL,
    [Addition9_Paid] numeric(18,2) NULL,
    [Addition10_Paid] numeric(18,2) NULL,
    [PF_Ded] numeric(18,2) NULL,
    [EPF_Ded] numeric(18,2) NULL,
    [PPF_Ded] numeric(18,2) NULL,
    [ESI_Ded] numeric(18,2) NULL,
    [Ded1_Rate] numeric(18,2) NULL,
    [Ded2_Rate] numeric(18,2) NULL,
    [Ded3_Rate] numeric(18,2) NULL,
    [Ded4_Rate] numeric(18,2) NULL,
    [Ded5_Rate] numeric(18,2) NULL,
    [Ded1_Ded] numeric(18,2) NULL,
    [Ded2_Ded] numeric(18,2) NULL,
    [Ded3_Ded] numeric(18,2) NULL,
    [Ded4_Ded] numeric(18,2) NULL,
    [Ded5_Ded] numeric(18,2) NULL,
    [FDed1] numeric(18,2) NULL,
    [FDed2] numeric(18,2) NULL,
    [FDed3] numeric(18,2) NULL,
    [FDed4] numeric(18,2) NULL,
    [FDed5] numeric(18,2) NULL,
    [TdsAmountVal] numeric(18,2) NULL,
    [TdsRate] numeric(18,2) NULL,
    [TDsAmt] numeric(18,2) NULL,
    [OTHours] nvarchar(50) NULL,
    [OTRate] numeric(18,2) NULL,
    [OTAmount] numeric(18,2) NULL,
    [Tota_Earning] numeric(18,2) NULL,
    [Total_Ded] numeric(18,2) NULL,
    [NetPay] numeric(18,2) NULL,
    [Amtinword] nvarchar(500) NULL,
    [LoanName] nvarchar(100) NULL,
    [On_Date] datetime NULL DEFAULT (getdate())
)
GO

-- Loans and advances, and their monthly deductions.
CREATE TABLE [dbo].[mst_loan] (
    [LoanId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Loan_Name] nvarchar(100) NULL,
    [Loan_Type] nvarchar(50) NULL,
    [EmpId] int NULL,
    [Term] int NULL,
    [Amount] numeric(18,2) NULL,
    [IntRate] numeric(18,2) NULL,
    [StartFrom] datetime NULL,
    [TotalAmount] numeric(18,2) NULL,
    [on_Date] datetime NULL DEFAULT (getdate()),
    [Active] int NULL DEFAULT (1),
    [ApprovedBy] nvarchar(100) NULL,
    [ApprovedStatus] nvarchar(50) NULL
)
GO

CREATE TABLE [dbo].[Loan_Transaction] (
    [TranId] int IDENTITY(1,1) NOT NULL,
    [Empid] int NULL,
    [on_Date] datetime NULL,
    [AMount] decimal(10,2) NULL,
    [LoanId] int NULL,
    [ISpaid] int NULL DEFAULT (0),
    [Ded_Date] datetime NULL,
    [Rmrk] nvarchar(200) NULL
)
GO

-- Conveyance claims.
CREATE TABLE [dbo].[mst_convence_Register] (
    [id] bigint IDENTITY(1,1) NOT NULL,
    [Empid] int NULL,
    [Remakr1] nvarchar(255) NULL,
    [convinceDate] datetime NULL,
    [Amount] int NULL,
    [Description] nvarchar(255) NULL,
    [ISimage] int NULL DEFAULT (0),
    [Approvedby] int NULL,
    [Approved_Desc] nvarchar(255) NULL,
    [on_date] datetime NULL DEFAULT (getdate()),
    [Approveddate] datetime NULL
)
GO

-- Entry and exit at a desk.
CREATE TABLE [dbo].[DeskAttendance] (
    [id] int IDENTITY(1,1) NOT NULL,
    [Empid] int NULL,
    [EntryTime] datetime NULL,
    [ExitTime] datetime NULL,
    [Remark1] nvarchar(255) NULL
)
GO

-- Visitors.
CREATE TABLE [dbo].[Visitorinfo] (
    [id] int IDENTITY(1,1) NOT NULL,
    [Branchid] int NULL,
    [NumberofPersons] nvarchar(10) NULL,
    [VisitorName] nvarchar(255) NULL,
    [Deptid] int NULL,
    [Desigid] int NULL,
    [Emailaddress] nvarchar(255) NULL,
    [ContactNumber] nvarchar(255) NULL,
    [Address] nvarchar(255) NULL,
    [ToMeet] nvarchar(255) NULL,
    [Dateandtime] datetime NULL,
    [FloorNo] nvarchar(50) NULL,
    [PreparedBy] nvarchar(150) NULL,
    [VisitorCompany] nvarchar(255) NULL,
    [Accessories] nvarchar(255) NULL,
    [Status] nvarchar(255) NULL,
    [SecurityLevel] nvarchar(255) NULL,
    [IdProofCategory] nvarchar(255) NULL,
    [IdProof] nvarchar(255) NULL,
    [InTime] datetime NULL,
    [Outtime] datetime NULL,
    [NumberofIssueCard] nvarchar(20) NULL,
    [carddvalidity] nvarchar(20) NULL,
    [imagepath] nvarchar(500) NULL,
    [ToMeetid] int NULL,
    [visitper] nvarchar(500) NULL,
    [Remark] nvarchar(255) NULL,
    [Dept_Names] nvarchar(255) NULL,
    [Desig_Names] nvarchar(255) NULL
)
GO

-- Fingerprint templates: from the tablet app, from devices (FK and T52), and device users.
CREATE TABLE [dbo].[tab_enrollData] (
    [id] int IDENTITY(1,1) NOT NULL,
    [Empcode] varchar(20) NULL,
    [finger1] nvarchar(max) NULL,
    [finger2] nvarchar(max) NULL
)
GO

CREATE TABLE [dbo].[tbl_realtime_enroll_data] (
    [id] int IDENTITY(1,1) NOT NULL,
    [update_time] datetime NOT NULL,
    [device_id] nvarchar(24) NOT NULL,
    [user_id] nvarchar(24) NOT NULL,
    [user_data] varbinary(max) NULL,
    [Model] nvarchar(50) NULL
)
GO

CREATE TABLE [dbo].[tblEnroll] (
    [id] int IDENTITY(1,1) NOT NULL,
    [EnrollNumber] bigint NULL,
    [FingerNumber] int NULL,
    [pwd] bigint NULL,
    [Model] nvarchar(50) NULL,
    [user_Data] varbinary(max) NULL
)
GO

CREATE TABLE [dbo].[tbl_user] (
    [u_id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [dev_id] varchar(50) NOT NULL,
    [user_id] varchar(50) NOT NULL,
    [name] varchar(50) NOT NULL,
    [privilige] varchar(24) NOT NULL,
    [regtime] datetime NOT NULL,
    [note] varbinary(max) NULL
)
GO

-- Persons read from the company's FCARD devices (the device service and the rights page).
CREATE TABLE [dbo].[user_info] (
    [UserNo] nvarchar(250) NULL,
    [UserName] nvarchar(250) NULL,
    [UserDepartment] nvarchar(250) NULL,
    [UserPosition] nvarchar(250) NULL,
    [CardNo] nvarchar(250) NULL,
    [Password_1] nvarchar(250) NULL,
    [ExpirationDate] nvarchar(250) NULL,
    [OpeningTimePeriod] nvarchar(250) NULL,
    [EffectiveTimes] nvarchar(250) NULL,
    [UserID] nvarchar(250) NULL,
    [Normallyopenprivilege] nvarchar(250) NULL,
    [Status] nvarchar(250) NULL,
    [Face] nvarchar(250) NULL,
    [Numberoffingerprint] nvarchar(250) NULL,
    [DeviceSrno] nvarchar(100) NULL,
    [imagedata] nvarchar(max) NULL,
    [Finger_Data] nvarchar(max) NULL,
    [Id] int IDENTITY(1,1) NOT NULL
)
GO

-- Door access: day time zones (five periods) and week time zones (a day zone a weekday).
CREATE TABLE [dbo].[TimeZone] (
    [Tz] int NOT NULL,
    [StartTime1] nvarchar(10) NULL,
    [EndTime1] nvarchar(10) NULL,
    [StartTime2] nvarchar(10) NULL,
    [EndTime2] nvarchar(10) NULL,
    [StartTime3] nvarchar(10) NULL,
    [EndTime3] nvarchar(10) NULL,
    [StartTime4] nvarchar(10) NULL,
    [EndTime4] nvarchar(10) NULL,
    [StartTime5] nvarchar(10) NULL,
    [EndTime5] nvarchar(10) NULL
)
GO

CREATE TABLE [dbo].[WeekTimeZone] (
    [Tz] int NOT NULL,
    [sun] int NULL,
    [mon] int NULL,
    [tue] int NULL,
    [wed] int NULL,
    [thu] int NULL,
    [fri] int NULL,
    [sat] int NULL
)
GO

-- Work tables of reports and imports ------------------------------------------------------------

-- The employees a report is for (InsertEmpId fills it).
CREATE TABLE [dbo].[Temp_EmpId] (
    [EmpId] int NULL
)
GO

-- Employees read from an Excel sheet before they are added.
CREATE TABLE [dbo].[Temp_template] (
    [EmployeeName] nvarchar(255) NULL,
    [FatherName] nvarchar(255) NULL,
    [PayCode] nvarchar(50) NULL,
    [CardNo] nvarchar(50) NULL,
    [cardno1] varchar(10) NULL,
    [EmailAddress] varchar(5000) NULL,
    [Phoneno] varchar(50) NULL,
    [Department] nvarchar(255) NULL,
    [Designation] nvarchar(255) NULL,
    [BranchName] nvarchar(255) NULL,
    [CompanyName] nvarchar(255) NULL,
    [OfficeTimePolicy] nvarchar(255) NULL,
    [ShiftCode] nvarchar(50) NULL,
    [WeeklyOff] nvarchar(50) NULL,
    [DateofJoin] datetime NULL,
    [DateofBirth] datetime NULL,
    [ShiftStartDate] datetime NULL,
    [Email] nvarchar(255) NULL
)
GO

-- Punches read from a device's USB file before they are stored.
CREATE TABLE [dbo].[Tran_Daily_Attendance_Temp] (
    [CardNo] nvarchar(50) NULL,
    [PunchDateTime] nvarchar(50) NULL,
    [MachineNo] nvarchar(50) NULL
)
GO

-- A day's punches paired into in and out (the daily in-out report).
CREATE TABLE [dbo].[All_In_Out_Table] (
    [srno] int NULL,
    [Cardno] nvarchar(50) NULL,
    [OfficeDate] datetime NULL,
    [intime] datetime NULL,
    [OutTime] datetime NULL,
    [Duration] int NULL
)
GO

-- Field-tracking report rows: consecutive GPS punches with distance and time between them.
CREATE TABLE [dbo].[GprReportRowData] (
    [Id] int IDENTITY(1,1) NOT NULL,
    [Cardno] nvarchar(50) NULL,
    [Punchdatetime1] datetime NULL,
    [Punchdatetime2] datetime NULL,
    [Location1] nvarchar(500) NULL,
    [Location2] nvarchar(500) NULL,
    [Lan1] nvarchar(80) NULL,
    [Log1] nvarchar(80) NULL,
    [Lan2] nvarchar(80) NULL,
    [Log2] nvarchar(80) NULL,
    [dur] nvarchar(50) NULL,
    [Distance] numeric(18,2) NULL,
    [remark1] nvarchar(500) NULL,
    [remark2] nvarchar(500) NULL
)
GO

-- Leave paid out in cash.
CREATE TABLE [dbo].[LeaveIncash] (
    [Id] int IDENTITY(1,1) NOT NULL,
    [EmpId] int NULL,
    [LeaveCode] nvarchar(20) NULL,
    [LeaveInCash] numeric(18,2) NULL,
    [Date1] datetime NULL
)
GO

CREATE TABLE [dbo].[ActivityList] (
    [ActivityID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [ActivityName] nvarchar(255) NULL,
    [ActivityAddress] nvarchar(500) NULL
)
GO

-- The local licence row (read by the licence checks; no row is made here).
CREATE TABLE [dbo].[config] (
    [Id] int IDENTITY(1,1) NOT NULL,
    [FDate] nvarchar(200) NULL,
    [Totalemployee] varchar(200) NULL
)
GO

-- Break punches of each day (the break reports read it).
CREATE TABLE [dbo].[BreakDetails] (
    [Id] int IDENTITY(1,1) NOT NULL,
    [EmpId] int NULL,
    [DateOffice] datetime NULL,
    [ShiftCode] nvarchar(50) NULL,
    [Break1In] datetime NULL,
    [Break1Out] datetime NULL,
    [Break2In] datetime NULL,
    [Break2Out] datetime NULL
)
GO

-- A new company's first rows: its administrator (renamed by sign-up), the company (renamed by
-- sign-up), a branch, department, designation, shift, office-time policy and the company rules.
-- Each is made only in an empty table: UpdateDB.upgradeDBs runs this script again on a company's
-- database to bring it up to date.

IF NOT EXISTS (SELECT 1 FROM Mst_Company)
INSERT INTO Mst_Company(CompanyName, Description, Address, PhoneNo, EmailId, PF, FPF, ESI, PPF) VALUES ('DEMO', '', '', '', '', 0, 0, 0, 0)
GO
IF NOT EXISTS (SELECT 1 FROM Mst_Branch)
INSERT INTO Mst_Branch(Branch_Name, Address, PhoneNo, EmailId, CompanyId, By_User) VALUES ('Head Office', '', '', '', 1, 1)
GO
IF NOT EXISTS (SELECT 1 FROM Mst_Department)
INSERT INTO Mst_Department(Dept_Name, Dept_Description, By_User) VALUES ('General', '', 1)
GO
IF NOT EXISTS (SELECT 1 FROM Mst_Designation)
INSERT INTO Mst_Designation(Desig_Name, Desig_Description, By_User) VALUES ('General', '', 1)
GO
IF NOT EXISTS (SELECT 1 FROM Mst_Shift)
INSERT INTO Mst_Shift(ShiftCode, ShiftName, StartTime, EndTime, ShiftDuration, Break1Begun, Break1End, Break1Duration, Break2Begun, Break2End, Break2Duration, ShiftType, By_User)
VALUES ('GEN', 'General', 9.00, 18.00, 9.00, 13.00, 14.00, 1.00, 0, 0, 0, 'Fixed', 1)
GO
IF NOT EXISTS (SELECT 1 FROM Mst_EmpOfficeTime)
INSERT INTO Mst_EmpOfficeTime(OfficeTimePolicyName, LateHour, EarlyHour, DayMaxworkHour, PresentDuration, HalfDayWorkHour, HalfDayAbsentHour, RoundClock, TimeLoss, HalfDay, ShortLeave, cl, OverStay, OverTime, OTRate, RequiredPunch, SinglePunchValue, AbsentonSinglePunch, LateSettingEnable, NoOfLateInAMonth, maxotsetting, chkativelate, chkActiveEralygoing, chkIsRotate, By_User)
VALUES ('General', 0.10, 0.10, 16.00, 4.00, 4.00, 2.00, 0, 0, 1, 0, 0, 0, 0, 0, 2, 0, 0, 0, 0, 0, 0, 0, 0, 1)
GO
IF NOT EXISTS (SELECT 1 FROM Mst_CorpPolicy)
INSERT INTO Mst_CorpPolicy(DuplidatePunchMin, MaxEarlyComming, MaxLateGoing, MinPresentForWO, AWAasAAA, OTFormula, WorkHrCalc, ShowPayroll, AbsentonSinglePunch, SalCalMode)
VALUES (0.02, 2, 6, 4, 0, 1, 1, 0, 0, 0)
GO
IF NOT EXISTS (SELECT 1 FROM Mst_User)
INSERT INTO Mst_User(User_Login_Id, User_Name, User_Password, Parent_User_Id, User_Enabled, per, Branch_per, Company_per, Department_per, dept_per, AllowAccess, leaveaccess)
VALUES ('admin', 'admin', 'admin', 1, 1, '1,5,9,2,10,3,7,4,8,26,37,28,29,30,31,32,33,332,100,101,102,103,41,42,43,44,34,35,36,334,333,51,52,53,54,', '1', '1', '1', '1', '1', '1')
GO

-- Sign-in ----------------------------------------------------------------------------------------

-- An administrator by login and password.
CREATE PROCEDURE [dbo].[Select_Mst_ValidateUser]
    @LoginId nvarchar(20),
    @LoginPassword nvarchar(20)
AS
SET NOCOUNT ON
SELECT * FROM Mst_User WHERE User_Login_Id = @LoginId AND User_Password = @LoginPassword AND ISNULL(User_Enabled, 1) = 1
GO

-- An administrator's current password, by user id (change password).
CREATE PROCEDURE [dbo].[Select_ValidatePassword]
    @UserId int,
    @Password nvarchar(50)
AS
SET NOCOUNT ON
SELECT * FROM Mst_User WHERE User_Id = @UserId AND User_Password = @Password
GO

CREATE PROCEDURE [dbo].[Update_Password]
    @Password nvarchar(50),
    @UserId int,
    @STATUS int OUTPUT
AS
SET NOCOUNT ON
BEGIN TRY
    UPDATE Mst_User SET User_Password = @Password WHERE User_Id = @UserId
    SELECT @STATUS = @@ROWCOUNT
END TRY
BEGIN CATCH
    SELECT @STATUS = -1
END CATCH
GO

-- An employee's current password, by employee code (change password).
CREATE PROCEDURE [dbo].[Select_Emp_ValidatePassword]
    @Empcode nvarchar(20),
    @Password nvarchar(20)
AS
SET NOCOUNT ON
SELECT * FROM Mst_Employee WHERE EmpCode = @Empcode AND pwd = @Password
GO

CREATE PROCEDURE [dbo].[Update_EmpPassword]
    @Password nvarchar(50),
    @UserId nvarchar(50),
    @STATUS int OUTPUT
AS
SET NOCOUNT ON
BEGIN TRY
    UPDATE Mst_Employee SET pwd = @Password WHERE EmpCode = @UserId
    SELECT @STATUS = @@ROWCOUNT
END TRY
BEGIN CATCH
    SELECT @STATUS = -1
END CATCH
GO

-- An employee signing in with employee code and password (Empid, EmpCode, CardNo, EmpName,
-- DeptID, CompanyId ... of Mst_Employee).
CREATE PROCEDURE [dbo].[login_For_Employee]
    @Empid nvarchar(20),
    @pwd nvarchar(25)
AS
SET NOCOUNT ON
SELECT * FROM Mst_Employee WHERE EmpCode = @Empid AND pwd = @pwd AND ISNULL(Active, 1) = 1
GO

-- Dashboard ---------------------------------------------------------------------------------------

-- Today's head-counts within lists of branch and department ids; @Att_Date is yyyyMMdd.
CREATE PROCEDURE [dbo].[Select_Daily_Attendance_Count]
    @Att_Date nvarchar(15),
    @selectBranch nvarchar(max),
    @selectDepartment nvarchar(max),
    @TotalEmployee bigint OUTPUT,
    @Total_Present bigint OUTPUT,
    @TotalAbsent bigint OUTPUT,
    @TotalLate bigint OUTPUT
AS
BEGIN
    SET NOCOUNT ON
    SELECT @Total_Present = 0, @TotalEmployee = 0, @TotalAbsent = 0, @TotalLate = 0
    SELECT @Total_Present = COUNT(DISTINCT e.EmpId) FROM Tran_Attendance t, Mst_Employee e
    WHERE LEN(t.In1) > 10 AND CONVERT(char(10), t.DateOffice, 112) = @Att_Date
      AND e.BranchId IN (SELECT Item FROM dbo.SplitString(@selectBranch, ','))
      AND e.DeptId IN (SELECT Item FROM dbo.SplitString(@selectDepartment, ','))
      AND e.EmpId = t.EmpId
      AND (CASE WHEN LEN(e.ReginDate) > 8 THEN DATEADD(DAY, 45, CAST(e.ReginDate AS datetime)) ELSE DATEADD(DAY, 45, GETDATE()) END) >= GETDATE()
    SELECT @TotalLate = COUNT(e.EmpId) FROM Tran_Attendance t, Mst_Employee e
    WHERE CONVERT(char(10), t.DateOffice, 112) = @Att_Date
      AND e.BranchId IN (SELECT Item FROM dbo.SplitString(@selectBranch, ','))
      AND e.DeptId IN (SELECT Item FROM dbo.SplitString(@selectDepartment, ','))
      AND e.EmpId = t.EmpId AND t.LateArrival > 0
      AND (CASE WHEN LEN(e.ReginDate) > 8 THEN DATEADD(DAY, 45, CAST(e.ReginDate AS datetime)) ELSE DATEADD(DAY, 45, GETDATE()) END) >= GETDATE()
    SELECT @TotalEmployee = COUNT(EmpId) FROM Mst_Employee e
    WHERE CAST(e.BranchId AS nvarchar) IN (SELECT Item FROM dbo.SplitString(@selectBranch, ','))
      AND e.DeptId IN (SELECT Item FROM dbo.SplitString(@selectDepartment, ','))
      AND Active = 1
    SELECT @TotalAbsent = @TotalEmployee - @Total_Present
END
GO

-- Masters: insert, update, delete, select (@STATUS 0 done, 1 the name is taken or the row is in use, 9 an error)

CREATE PROCEDURE [dbo].[Insert_Mst_Company]
    @CompanyName nvarchar(100),
    @Description nvarchar(150),
    @Address nvarchar(250),
    @PhoneNo nvarchar(50),
    @EmailId nvarchar(50),
    @Vat_No nvarchar(20),
    @Pf_No nvarchar(20),
    @Tan_No nvarchar(20),
    @Reg_No nvarchar(20),
    @Esi_No nvarchar(20),
    @Pan_No nvarchar(20),
    @PF numeric(18,2),
    @FPF numeric(18,2),
    @ESI numeric(18,2),
    @Addition1 nvarchar(30),
    @Addition2 nvarchar(30),
    @Addition3 nvarchar(30),
    @Addition4 nvarchar(30),
    @Addition5 nvarchar(30),
    @Addition6 nvarchar(30),
    @Addition7 nvarchar(30),
    @Addition8 nvarchar(30),
    @Addition9 nvarchar(30),
    @Addition10 nvarchar(30),
    @Ded1 nvarchar(30),
    @Ded2 nvarchar(30),
    @Ded3 nvarchar(30),
    @Ded4 nvarchar(30),
    @Ded5 nvarchar(30),
    @FDed1 nvarchar(30),
    @FDed2 nvarchar(30),
    @FDed3 nvarchar(30),
    @FDed4 nvarchar(30),
    @FDed5 nvarchar(30),
    @PPF numeric(18,2),
    @STATUS int OUTPUT
AS
SET NOCOUNT ON
BEGIN TRY
    IF EXISTS (SELECT CompanyId FROM Mst_Company WHERE CompanyName = @CompanyName)
        SELECT @STATUS = 1
    ELSE
    BEGIN
        INSERT INTO Mst_Company(CompanyName, Description, Address, PhoneNo, EmailId, Vat_No, Pf_No, Tan_No, Reg_No, Esi_No, Pan_No, PF, FPF, ESI, Addition1, Addition2, Addition3, Addition4, Addition5, Addition6, Addition7, Addition8, Addition9, Addition10, Ded1, Ded2, Ded3, Ded4, Ded5, FDed1, FDed2, FDed3, FDed4, FDed5, PPF)
        VALUES (@CompanyName, @Description, @Address, @PhoneNo, @EmailId, @Vat_No, @Pf_No, @Tan_No, @Reg_No, @Esi_No, @Pan_No, @PF, @FPF, @ESI, @Addition1, @Addition2, @Addition3, @Addition4, @Addition5, @Addition6, @Addition7, @Addition8, @Addition9, @Addition10, @Ded1, @Ded2, @Ded3, @Ded4, @Ded5, @FDed1, @FDed2, @FDed3, @FDed4, @FDed5, @PPF)
        SELECT @STATUS = 0
    END
END TRY
BEGIN CATCH
    SELECT @STATUS = 9
END CATCH
GO

CREATE PROCEDURE [dbo].[Update_Mst_Company]
    @CompanyName nvarchar(100),
    @Description nvarchar(150),
    @Address nvarchar(250),
    @PhoneNo nvarchar(50),
    @EmailId nvarchar(50),
    @Vat_No nvarchar(20),
    @Pf_No nvarchar(20),
    @Tan_No nvarchar(20),
    @Reg_No nvarchar(20),
    @Esi_No nvarchar(20),
    @Pan_No nvarchar(20),
    @PF numeric(18,2),
    @FPF numeric(18,2),
    @ESI numeric(18,2),
    @Addition1 nvarchar(30),
    @Addition2 nvarchar(30),
    @Addition3 nvarchar(30),
    @Addition4 nvarchar(30),
    @Addition5 nvarchar(30),
    @Addition6 nvarchar(30),
    @Addition7 nvarchar(30),
    @Addition8 nvarchar(30),
    @Addition9 nvarchar(30),
    @Addition10 nvarchar(30),
    @Ded1 nvarchar(30),
    @Ded2 nvarchar(30),
    @Ded3 nvarchar(30),
    @Ded4 nvarchar(30),
    @Ded5 nvarchar(30),
    @FDed1 nvarchar(30),
    @FDed2 nvarchar(30),
    @FDed3 nvarchar(30),
    @FDed4 nvarchar(30),
    @FDed5 nvarchar(30),
    @CompanyId int,
    @PPF numeric(18,2),
    @STATUS int OUTPUT
AS
SET NOCOUNT ON
BEGIN TRY
    IF EXISTS (SELECT CompanyId FROM Mst_Company WHERE CompanyName = @CompanyName AND CompanyId <> @CompanyId)
        SELECT @STATUS = 1
    ELSE
    BEGIN
    UPDATE Mst_Company SET
            CompanyName = @CompanyName,
            Description = @Description,
            Address = @Address,
            PhoneNo = @PhoneNo,
            EmailId = @EmailId,
            Vat_No = @Vat_No,
            Pf_No = @Pf_No,
            Tan_No = @Tan_No,
            Reg_No = @Reg_No,
            Esi_No = @Esi_No,
            Pan_No = @Pan_No,
            PF = @PF,
            FPF = @FPF,
            ESI = @ESI,
            Addition1 = @Addition1,
            Addition2 = @Addition2,
            Addition3 = @Addition3,
            Addition4 = @Addition4,
            Addition5 = @Addition5,
            Addition6 = @Addition6,
            Addition7 = @Addition7,
            Addition8 = @Addition8,
            Addition9 = @Addition9,
            Addition10 = @Addition10,
            Ded1 = @Ded1,
            Ded2 = @Ded2,
            Ded3 = @Ded3,
            Ded4 = @Ded4,
            Ded5 = @Ded5,
            FDed1 = @FDed1,
            FDed2 = @FDed2,
            FDed3 = @FDed3,
            FDed4 = @FDed4,
            FDed5 = @FDed5,
            PPF = @PPF
        WHERE CompanyId = @CompanyId
        SELECT @STATUS = 0
    END
END TRY
BEGIN CATCH
    SELECT @STATUS = 9
END CATCH
GO

CREATE PROCEDURE [dbo].[Delete_Mst_Company]
    @CompanyId int,
    @STATUS int OUTPUT
AS
SET NOCOUNT ON
BEGIN TRY
    IF EXISTS (SELECT * FROM Mst_Employee WHERE CompanyId = @CompanyId)
        OR EXISTS (SELECT * FROM Mst_Branch WHERE CompanyId = @CompanyId)
        SELECT @STATUS = 1
    ELSE
    BEGIN
        DELETE FROM Mst_Company WHERE CompanyId = @CompanyId
        SELECT @STATUS = 0
    END
END TRY
BEGIN CATCH
    SELECT @STATUS = 9
END CATCH
GO

CREATE PROCEDURE [dbo].[Select_Mst_Company]
    @CompanyId int
AS
SET NOCOUNT ON
SELECT * FROM Mst_Company WHERE CompanyId = @CompanyId
GO

CREATE PROCEDURE [dbo].[Select_Mst_Company_All]
AS
SET NOCOUNT ON
SELECT * FROM Mst_Company ORDER BY CompanyName
GO

CREATE PROCEDURE [dbo].[Select_Mst_Company_List]
AS
SET NOCOUNT ON
SELECT CompanyId, CompanyName FROM Mst_Company ORDER BY CompanyName
GO

CREATE PROCEDURE [dbo].[Select_Mst_Company_Print]
AS
SET NOCOUNT ON
SELECT * FROM Mst_Company ORDER BY CompanyName
GO

CREATE PROCEDURE [dbo].[Insert_Mst_Branch]
    @Branch_Name nvarchar(100),
    @Address nvarchar(200),
    @PhoneNo nvarchar(100),
    @EmailId nvarchar(50),
    @By_User int,
    @CompanyId int,
    @STATUS int OUTPUT
AS
SET NOCOUNT ON
BEGIN TRY
    IF EXISTS (SELECT BranchId FROM Mst_Branch WHERE Branch_Name = @Branch_Name)
        SELECT @STATUS = 1
    ELSE
    BEGIN
        INSERT INTO Mst_Branch(Branch_Name, Address, PhoneNo, EmailId, By_User, CompanyId)
        VALUES (@Branch_Name, @Address, @PhoneNo, @EmailId, @By_User, @CompanyId)
        SELECT @STATUS = 0
    END
END TRY
BEGIN CATCH
    SELECT @STATUS = 9
END CATCH
GO

CREATE PROCEDURE [dbo].[Update_Mst_Branch]
    @Branch_Name nvarchar(100),
    @Address nvarchar(200),
    @PhoneNo nvarchar(100),
    @EmailId nvarchar(50),
    @By_User int,
    @BranchId int,
    @CompanyId int,
    @STATUS int OUTPUT
AS
SET NOCOUNT ON
BEGIN TRY
    IF EXISTS (SELECT BranchId FROM Mst_Branch WHERE Branch_Name = @Branch_Name AND BranchId <> @BranchId)
        SELECT @STATUS = 1
    ELSE
    BEGIN
    UPDATE Mst_Branch SET
            Branch_Name = @Branch_Name,
            Address = @Address,
            PhoneNo = @PhoneNo,
            EmailId = @EmailId,
            By_User = @By_User,
            CompanyId = @CompanyId
        WHERE BranchId = @BranchId
        SELECT @STATUS = 0
    END
END TRY
BEGIN CATCH
    SELECT @STATUS = 9
END CATCH
GO

CREATE PROCEDURE [dbo].[Delete_Mst_Branch]
    @BranchId int,
    @STATUS int OUTPUT
AS
SET NOCOUNT ON
BEGIN TRY
    IF EXISTS (SELECT * FROM Mst_Employee WHERE BranchId = @BranchId)
        SELECT @STATUS = 1
    ELSE
    BEGIN
        DELETE FROM Mst_Branch WHERE BranchId = @BranchId
        SELECT @STATUS = 0
    END
END TRY
BEGIN CATCH
    SELECT @STATUS = 9
END CATCH
GO

CREATE PROCEDURE [dbo].[Select_Mst_Branch]
    @BranchId int
AS
SET NOCOUNT ON
SELECT * FROM Mst_Branch WHERE BranchId = @BranchId
GO

CREATE PROCEDURE [dbo].[Select_Mst_Branch_All]
AS
SET NOCOUNT ON
SELECT * FROM Mst_Branch ORDER BY Branch_Name
GO

CREATE PROCEDURE [dbo].[Select_Mst_Branch_List]
AS
SET NOCOUNT ON
SELECT BranchId, Branch_Name FROM Mst_Branch ORDER BY Branch_Name
GO

CREATE PROCEDURE [dbo].[Select_Mst_Branch_Print]
AS
SET NOCOUNT ON
SELECT * FROM Mst_Branch ORDER BY Branch_Name
GO

CREATE PROCEDURE [dbo].[Insert_Mst_Department]
    @Dept_Name nvarchar(100),
    @Dept_Description nvarchar(150),
    @By_User int,
    @STATUS int OUTPUT
AS
SET NOCOUNT ON
BEGIN TRY
    IF EXISTS (SELECT DeptId FROM Mst_Department WHERE Dept_Name = @Dept_Name)
        SELECT @STATUS = 1
    ELSE
    BEGIN
        INSERT INTO Mst_Department(Dept_Name, Dept_Description, By_User)
        VALUES (@Dept_Name, @Dept_Description, @By_User)
        SELECT @STATUS = 0
    END
END TRY
BEGIN CATCH
    SELECT @STATUS = 9
END CATCH
GO

CREATE PROCEDURE [dbo].[Update_Mst_Department]
    @Dept_Name nvarchar(100),
    @Dept_Description nvarchar(150),
    @By_User int,
    @DeptId int,
    @STATUS int OUTPUT
AS
SET NOCOUNT ON
BEGIN TRY
    IF EXISTS (SELECT DeptId FROM Mst_Department WHERE Dept_Name = @Dept_Name AND DeptId <> @DeptId)
        SELECT @STATUS = 1
    ELSE
    BEGIN
    UPDATE Mst_Department SET
            Dept_Name = @Dept_Name,
            Dept_Description = @Dept_Description,
            By_User = @By_User
        WHERE DeptId = @DeptId
        SELECT @STATUS = 0
    END
END TRY
BEGIN CATCH
    SELECT @STATUS = 9
END CATCH
GO

CREATE PROCEDURE [dbo].[Delete_Mst_Department]
    @DeptId int,
    @STATUS int OUTPUT
AS
SET NOCOUNT ON
BEGIN TRY
    IF EXISTS (SELECT * FROM Mst_Employee WHERE DeptId = @DeptId)
        SELECT @STATUS = 1
    ELSE
    BEGIN
        DELETE FROM Mst_Department WHERE DeptId = @DeptId
        SELECT @STATUS = 0
    END
END TRY
BEGIN CATCH
    SELECT @STATUS = 9
END CATCH
GO

CREATE PROCEDURE [dbo].[Select_Mst_Department]
    @DeptId int
AS
SET NOCOUNT ON
SELECT * FROM Mst_Department WHERE DeptId = @DeptId
GO

CREATE PROCEDURE [dbo].[Select_Mst_Department_All]
AS
SET NOCOUNT ON
SELECT * FROM Mst_Department ORDER BY Dept_Name
GO

CREATE PROCEDURE [dbo].[Select_Mst_Department_List]
AS
SET NOCOUNT ON
SELECT DeptId, Dept_Name FROM Mst_Department ORDER BY Dept_Name
GO

CREATE PROCEDURE [dbo].[Select_Mst_Department_Print]
AS
SET NOCOUNT ON
SELECT * FROM Mst_Department ORDER BY Dept_Name
GO

CREATE PROCEDURE [dbo].[Insert_Mst_Designation]
    @Desig_Name nvarchar(50),
    @Desig_Description nvarchar(100),
    @By_User int,
    @STATUS int OUTPUT
AS
SET NOCOUNT ON
BEGIN TRY
    IF EXISTS (SELECT DesigId FROM Mst_Designation WHERE Desig_Name = @Desig_Name)
        SELECT @STATUS = 1
    ELSE
    BEGIN
        INSERT INTO Mst_Designation(Desig_Name, Desig_Description, By_User)
        VALUES (@Desig_Name, @Desig_Description, @By_User)
        SELECT @STATUS = 0
    END
END TRY
BEGIN CATCH
    SELECT @STATUS = 9
END CATCH
GO

CREATE PROCEDURE [dbo].[Update_Mst_Designation]
    @Desig_Name nvarchar(50),
    @Desig_Description nvarchar(100),
    @By_User int,
    @DesigId int,
    @STATUS int OUTPUT
AS
SET NOCOUNT ON
BEGIN TRY
    IF EXISTS (SELECT DesigId FROM Mst_Designation WHERE Desig_Name = @Desig_Name AND DesigId <> @DesigId)
        SELECT @STATUS = 1
    ELSE
    BEGIN
    UPDATE Mst_Designation SET
            Desig_Name = @Desig_Name,
            Desig_Description = @Desig_Description,
            By_User = @By_User
        WHERE DesigId = @DesigId
        SELECT @STATUS = 0
    END
END TRY
BEGIN CATCH
    SELECT @STATUS = 9
END CATCH
GO

CREATE PROCEDURE [dbo].[Delete_Mst_Designation]
    @DesigId int,
    @STATUS int OUTPUT
AS
SET NOCOUNT ON
BEGIN TRY
    IF EXISTS (SELECT * FROM Mst_Employee WHERE DesigId = @DesigId)
        SELECT @STATUS = 1
    ELSE
    BEGIN
        DELETE FROM Mst_Designation WHERE DesigId = @DesigId
        SELECT @STATUS = 0
    END
END TRY
BEGIN CATCH
    SELECT @STATUS = 9
END CATCH
GO

CREATE PROCEDURE [dbo].[Select_Mst_Designation]
    @DesigId int
AS
SET NOCOUNT ON
SELECT * FROM Mst_Designation WHERE DesigId = @DesigId
GO

CREATE PROCEDURE [dbo].[Select_Mst_Designation_All]
AS
SET NOCOUNT ON
SELECT * FROM Mst_Designation ORDER BY Desig_Name
GO

CREATE PROCEDURE [dbo].[Select_Mst_Designation_List]
AS
SET NOCOUNT ON
SELECT DesigId, Desig_Name FROM Mst_Designation ORDER BY Desig_Name
GO

CREATE PROCEDURE [dbo].[Select_Mst_Designation_Print]
AS
SET NOCOUNT ON
SELECT * FROM Mst_Designation ORDER BY Desig_Name
GO

CREATE PROCEDURE [dbo].[Insert_Mst_Bank]
    @Bank_Name nvarchar(50),
    @Bank_Description nvarchar(100),
    @By_User int,
    @STATUS int OUTPUT
AS
SET NOCOUNT ON
BEGIN TRY
    IF EXISTS (SELECT BankID FROM Mst_Bank WHERE Bank_Name = @Bank_Name)
        SELECT @STATUS = 1
    ELSE
    BEGIN
        INSERT INTO Mst_Bank(Bank_Name, Bank_Description, By_User)
        VALUES (@Bank_Name, @Bank_Description, @By_User)
        SELECT @STATUS = 0
    END
END TRY
BEGIN CATCH
    SELECT @STATUS = 9
END CATCH
GO

CREATE PROCEDURE [dbo].[Update_Mst_Bank]
    @Bank_Name nvarchar(50),
    @Bank_Description nvarchar(100),
    @By_User int,
    @BankID int,
    @STATUS int OUTPUT
AS
SET NOCOUNT ON
BEGIN TRY
    IF EXISTS (SELECT BankID FROM Mst_Bank WHERE Bank_Name = @Bank_Name AND BankID <> @BankID)
        SELECT @STATUS = 1
    ELSE
    BEGIN
    UPDATE Mst_Bank SET
            Bank_Name = @Bank_Name,
            Bank_Description = @Bank_Description,
            By_User = @By_User
        WHERE BankID = @BankID
        SELECT @STATUS = 0
    END
END TRY
BEGIN CATCH
    SELECT @STATUS = 9
END CATCH
GO

CREATE PROCEDURE [dbo].[Delete_Mst_Bank]
    @BankID int,
    @STATUS int OUTPUT
AS
SET NOCOUNT ON
BEGIN TRY
    DELETE FROM Mst_Bank WHERE BankID = @BankID
    SELECT @STATUS = 0
END TRY
BEGIN CATCH
    SELECT @STATUS = 9
END CATCH
GO

CREATE PROCEDURE [dbo].[Select_Mst_Bank]
    @BankID int
AS
SET NOCOUNT ON
SELECT * FROM Mst_Bank WHERE BankID = @BankID
GO

CREATE PROCEDURE [dbo].[Select_Mst_Bank_All]
AS
SET NOCOUNT ON
SELECT * FROM Mst_Bank ORDER BY Bank_Name
GO

CREATE PROCEDURE [dbo].[Select_Mst_Bank_List]
AS
SET NOCOUNT ON
SELECT BankID, Bank_Name FROM Mst_Bank ORDER BY Bank_Name
GO

CREATE PROCEDURE [dbo].[Select_Mst_Bank_Print]
AS
SET NOCOUNT ON
SELECT * FROM Mst_Bank ORDER BY Bank_Name
GO

CREATE PROCEDURE [dbo].[Insert_Mst_Grade]
    @Grade_Nme nvarchar(50),
    @Grade_Description nvarchar(100),
    @By_User int,
    @STATUS int OUTPUT
AS
SET NOCOUNT ON
BEGIN TRY
    IF EXISTS (SELECT GradeId FROM Mst_Grade WHERE Grade_Nme = @Grade_Nme)
        SELECT @STATUS = 1
    ELSE
    BEGIN
        INSERT INTO Mst_Grade(Grade_Nme, Grade_Description, By_User)
        VALUES (@Grade_Nme, @Grade_Description, @By_User)
        SELECT @STATUS = 0
    END
END TRY
BEGIN CATCH
    SELECT @STATUS = 9
END CATCH
GO

CREATE PROCEDURE [dbo].[Update_Mst_Grade]
    @Grade_Nme nvarchar(50),
    @Grade_Description nvarchar(100),
    @By_User int,
    @GradeId int,
    @STATUS int OUTPUT
AS
SET NOCOUNT ON
BEGIN TRY
    IF EXISTS (SELECT GradeId FROM Mst_Grade WHERE Grade_Nme = @Grade_Nme AND GradeId <> @GradeId)
        SELECT @STATUS = 1
    ELSE
    BEGIN
    UPDATE Mst_Grade SET
            Grade_Nme = @Grade_Nme,
            Grade_Description = @Grade_Description,
            By_User = @By_User
        WHERE GradeId = @GradeId
        SELECT @STATUS = 0
    END
END TRY
BEGIN CATCH
    SELECT @STATUS = 9
END CATCH
GO

CREATE PROCEDURE [dbo].[Delete_Mst_Grade]
    @GradeId int,
    @STATUS int OUTPUT
AS
SET NOCOUNT ON
BEGIN TRY
    DELETE FROM Mst_Grade WHERE GradeId = @GradeId
    SELECT @STATUS = 0
END TRY
BEGIN CATCH
    SELECT @STATUS = 9
END CATCH
GO

CREATE PROCEDURE [dbo].[Select_Mst_Grade]
    @GradeId int
AS
SET NOCOUNT ON
SELECT * FROM Mst_Grade WHERE GradeId = @GradeId
GO

CREATE PROCEDURE [dbo].[Select_Mst_Grade_All]
AS
SET NOCOUNT ON
SELECT * FROM Mst_Grade ORDER BY Grade_Nme
GO

CREATE PROCEDURE [dbo].[Select_Mst_Grade_List]
AS
SET NOCOUNT ON
SELECT GradeId, Grade_Nme FROM Mst_Grade ORDER BY Grade_Nme
GO

CREATE PROCEDURE [dbo].[Select_Mst_Grade_Print]
AS
SET NOCOUNT ON
SELECT * FROM Mst_Grade ORDER BY Grade_Nme
GO

CREATE PROCEDURE [dbo].[Insert_Mst_Section]
    @Section_Name nvarchar(50),
    @Section_Description nvarchar(100),
    @By_User int,
    @STATUS int OUTPUT
AS
SET NOCOUNT ON
BEGIN TRY
    IF EXISTS (SELECT SectionId FROM Mst_Section WHERE Section_Name = @Section_Name)
        SELECT @STATUS = 1
    ELSE
    BEGIN
        INSERT INTO Mst_Section(Section_Name, Section_Description, By_User)
        VALUES (@Section_Name, @Section_Description, @By_User)
        SELECT @STATUS = 0
    END
END TRY
BEGIN CATCH
    SELECT @STATUS = 9
END CATCH
GO

CREATE PROCEDURE [dbo].[Update_Mst_Section]
    @Section_Name nvarchar(50),
    @Section_Description nvarchar(100),
    @By_User int,
    @SectionId int,
    @STATUS int OUTPUT
AS
SET NOCOUNT ON
BEGIN TRY
    IF EXISTS (SELECT SectionId FROM Mst_Section WHERE Section_Name = @Section_Name AND SectionId <> @SectionId)
        SELECT @STATUS = 1
    ELSE
    BEGIN
    UPDATE Mst_Section SET
            Section_Name = @Section_Name,
            Section_Description = @Section_Description,
            By_User = @By_User
        WHERE SectionId = @SectionId
        SELECT @STATUS = 0
    END
END TRY
BEGIN CATCH
    SELECT @STATUS = 9
END CATCH
GO

CREATE PROCEDURE [dbo].[Delete_Mst_Section]
    @SectionId int,
    @STATUS int OUTPUT
AS
SET NOCOUNT ON
BEGIN TRY
    DELETE FROM Mst_Section WHERE SectionId = @SectionId
    SELECT @STATUS = 0
END TRY
BEGIN CATCH
    SELECT @STATUS = 9
END CATCH
GO

CREATE PROCEDURE [dbo].[Select_Mst_Section]
    @SectionId int
AS
SET NOCOUNT ON
SELECT * FROM Mst_Section WHERE SectionId = @SectionId
GO

CREATE PROCEDURE [dbo].[Select_Mst_Section_All]
AS
SET NOCOUNT ON
SELECT * FROM Mst_Section ORDER BY Section_Name
GO

CREATE PROCEDURE [dbo].[Select_Mst_Section_List]
AS
SET NOCOUNT ON
SELECT SectionId, Section_Name FROM Mst_Section ORDER BY Section_Name
GO

CREATE PROCEDURE [dbo].[Select_Mst_Section_Print]
AS
SET NOCOUNT ON
SELECT * FROM Mst_Section ORDER BY Section_Name
GO

CREATE PROCEDURE [dbo].[Insert_Mst_EmploymentType]
    @EmploymentTypeName nvarchar(50),
    @EmploymentTypeDesc nvarchar(100),
    @By_User int,
    @STATUS int OUTPUT
AS
SET NOCOUNT ON
BEGIN TRY
    IF EXISTS (SELECT EmploymentTypeId FROM Mst_EmploymentType WHERE EmploymentTypeName = @EmploymentTypeName)
        SELECT @STATUS = 1
    ELSE
    BEGIN
        INSERT INTO Mst_EmploymentType(EmploymentTypeName, EmploymentTypeDesc, By_User)
        VALUES (@EmploymentTypeName, @EmploymentTypeDesc, @By_User)
        SELECT @STATUS = 0
    END
END TRY
BEGIN CATCH
    SELECT @STATUS = 9
END CATCH
GO

CREATE PROCEDURE [dbo].[Update_Mst_EmploymentType]
    @EmploymentTypeName nvarchar(50),
    @EmploymentTypeDesc nvarchar(100),
    @By_User int,
    @EmploymentTypeId int,
    @STATUS int OUTPUT
AS
SET NOCOUNT ON
BEGIN TRY
    IF EXISTS (SELECT EmploymentTypeId FROM Mst_EmploymentType WHERE EmploymentTypeName = @EmploymentTypeName AND EmploymentTypeId <> @EmploymentTypeId)
        SELECT @STATUS = 1
    ELSE
    BEGIN
    UPDATE Mst_EmploymentType SET
            EmploymentTypeName = @EmploymentTypeName,
            EmploymentTypeDesc = @EmploymentTypeDesc,
            By_User = @By_User
        WHERE EmploymentTypeId = @EmploymentTypeId
        SELECT @STATUS = 0
    END
END TRY
BEGIN CATCH
    SELECT @STATUS = 9
END CATCH
GO

CREATE PROCEDURE [dbo].[Delete_Mst_EmploymentType]
    @EmploymentTypeId int,
    @STATUS int OUTPUT
AS
SET NOCOUNT ON
BEGIN TRY
    DELETE FROM Mst_EmploymentType WHERE EmploymentTypeId = @EmploymentTypeId
    SELECT @STATUS = 0
END TRY
BEGIN CATCH
    SELECT @STATUS = 9
END CATCH
GO

CREATE PROCEDURE [dbo].[Select_Mst_EmploymentType]
    @EmploymentTypeId int
AS
SET NOCOUNT ON
SELECT * FROM Mst_EmploymentType WHERE EmploymentTypeId = @EmploymentTypeId
GO

CREATE PROCEDURE [dbo].[Select_Mst_EmploymentType_All]
AS
SET NOCOUNT ON
SELECT * FROM Mst_EmploymentType ORDER BY EmploymentTypeName
GO

CREATE PROCEDURE [dbo].[Select_Mst_EmploymentType_List]
AS
SET NOCOUNT ON
SELECT EmploymentTypeId, EmploymentTypeName FROM Mst_EmploymentType ORDER BY EmploymentTypeName
GO

CREATE PROCEDURE [dbo].[Select_Mst_EmploymentType_Print]
AS
SET NOCOUNT ON
SELECT * FROM Mst_EmploymentType ORDER BY EmploymentTypeName
GO

CREATE PROCEDURE [dbo].[Insert_Mst_Shift]
    @ShiftCode nvarchar(10),
    @ShiftName nvarchar(25),
    @StartTime numeric(18,2),
    @EndTime numeric(18,2),
    @ShiftDuration numeric(18,2),
    @Break1Begun numeric(18,2),
    @Break1End numeric(18,2),
    @Break1Duration numeric(18,2),
    @Break2Begun numeric(18,2),
    @Break2End numeric(18,2),
    @Break2Duration numeric(18,2),
    @By_User int,
    @STATUS int OUTPUT
AS
SET NOCOUNT ON
BEGIN TRY
    IF EXISTS (SELECT ShiftId FROM Mst_Shift WHERE ShiftCode = @ShiftCode)
        SELECT @STATUS = 1
    ELSE
    BEGIN
        INSERT INTO Mst_Shift(ShiftCode, ShiftName, StartTime, EndTime, ShiftDuration, Break1Begun, Break1End, Break1Duration, Break2Begun, Break2End, Break2Duration, By_User)
        VALUES (@ShiftCode, @ShiftName, @StartTime, @EndTime, @ShiftDuration, @Break1Begun, @Break1End, @Break1Duration, @Break2Begun, @Break2End, @Break2Duration, @By_User)
        SELECT @STATUS = 0
    END
END TRY
BEGIN CATCH
    SELECT @STATUS = 9
END CATCH
GO

CREATE PROCEDURE [dbo].[Update_Mst_Shift]
    @ShiftCode nvarchar(10),
    @ShiftName nvarchar(25),
    @StartTime numeric(18,2),
    @EndTime numeric(18,2),
    @ShiftDuration numeric(18,2),
    @Break1Begun numeric(18,2),
    @Break1End numeric(18,2),
    @Break1Duration numeric(18,2),
    @Break2Begun numeric(18,2),
    @Break2End numeric(18,2),
    @Break2Duration numeric(18,2),
    @By_User int,
    @ShiftId int,
    @STATUS int OUTPUT
AS
SET NOCOUNT ON
BEGIN TRY
    IF EXISTS (SELECT ShiftId FROM Mst_Shift WHERE ShiftCode = @ShiftCode AND ShiftId <> @ShiftId)
        SELECT @STATUS = 1
    ELSE
    BEGIN
    UPDATE Mst_Shift SET
            ShiftCode = @ShiftCode,
            ShiftName = @ShiftName,
            StartTime = @StartTime,
            EndTime = @EndTime,
            ShiftDuration = @ShiftDuration,
            Break1Begun = @Break1Begun,
            Break1End = @Break1End,
            Break1Duration = @Break1Duration,
            Break2Begun = @Break2Begun,
            Break2End = @Break2End,
            Break2Duration = @Break2Duration,
            By_User = @By_User
        WHERE ShiftId = @ShiftId
        SELECT @STATUS = 0
    END
END TRY
BEGIN CATCH
    SELECT @STATUS = 9
END CATCH
GO

CREATE PROCEDURE [dbo].[Delete_Mst_Shift]
    @ShiftId int,
    @STATUS int OUTPUT
AS
SET NOCOUNT ON
BEGIN TRY
    IF EXISTS (SELECT * FROM Mst_Employee WHERE ShiftId = @ShiftId)
        SELECT @STATUS = 1
    ELSE
    BEGIN
        DELETE FROM Mst_Shift WHERE ShiftId = @ShiftId
        SELECT @STATUS = 0
    END
END TRY
BEGIN CATCH
    SELECT @STATUS = 9
END CATCH
GO

CREATE PROCEDURE [dbo].[Select_Mst_Shift]
    @ShiftId int
AS
SET NOCOUNT ON
SELECT ShiftId, ShiftCode, ShiftName, dbo.FmtTime(StartTime) AS StartTime, dbo.FmtTime(EndTime) AS EndTime,
    dbo.FmtTime(ShiftDuration) AS ShiftDuration, dbo.FmtTime(Break1Begun) AS Break1Begun, dbo.FmtTime(Break1End) AS Break1End,
    dbo.FmtTime(Break1Duration) AS Break1Duration, dbo.FmtTime(Break2Begun) AS Break2Begun, dbo.FmtTime(Break2End) AS Break2End,
    dbo.FmtTime(Break2Duration) AS Break2Duration
FROM Mst_Shift WHERE ShiftId = @ShiftId
GO

CREATE PROCEDURE [dbo].[Select_Mst_Shift_All]
AS
SET NOCOUNT ON
SELECT * FROM Mst_Shift ORDER BY ShiftCode
GO

CREATE PROCEDURE [dbo].[Select_Mst_Shift_List]
AS
SET NOCOUNT ON
SELECT ShiftId, ShiftCode FROM Mst_Shift ORDER BY ShiftCode
GO

CREATE PROCEDURE [dbo].[Select_Mst_Shift_Print]
AS
SET NOCOUNT ON
SELECT * FROM Mst_Shift ORDER BY ShiftCode
GO

CREATE PROCEDURE [dbo].[Insert_Mst_EmpOfficeTime]
    @OfficeTimePolicyName nvarchar(40),
    @LateHour numeric(18,2),
    @EarlyHour numeric(18,2),
    @DayMaxworkHour numeric(18,2),
    @PresentDuration numeric(18,2),
    @HalfDayWorkHour numeric(18,2),
    @HalfDayAbsentHour numeric(18,2),
    @RoundClock bit,
    @TimeLoss bit,
    @HalfDay bit,
    @ShortLeave bit,
    @OverStay bit,
    @OverTime bit,
    @OTRate numeric(18,2),
    @RequiredPunch smallint,
    @SinglePunchValue numeric(18,2),
    @By_User int,
    @STATUS int OUTPUT
AS
SET NOCOUNT ON
BEGIN TRY
    IF EXISTS (SELECT OTimePoliceId FROM Mst_EmpOfficeTime WHERE OfficeTimePolicyName = @OfficeTimePolicyName)
        SELECT @STATUS = 1
    ELSE
    BEGIN
        INSERT INTO Mst_EmpOfficeTime(OfficeTimePolicyName, LateHour, EarlyHour, DayMaxworkHour, PresentDuration, HalfDayWorkHour, HalfDayAbsentHour, RoundClock, TimeLoss, HalfDay, ShortLeave, OverStay, OverTime, OTRate, RequiredPunch, SinglePunchValue, By_User)
        VALUES (@OfficeTimePolicyName, @LateHour, @EarlyHour, @DayMaxworkHour, @PresentDuration, @HalfDayWorkHour, @HalfDayAbsentHour, @RoundClock, @TimeLoss, @HalfDay, @ShortLeave, @OverStay, @OverTime, @OTRate, @RequiredPunch, @SinglePunchValue, @By_User)
        SELECT @STATUS = 0
    END
END TRY
BEGIN CATCH
    SELECT @STATUS = 9
END CATCH
GO

CREATE PROCEDURE [dbo].[Update_Mst_EmpOfficeTime]
    @OfficeTimePolicyName nvarchar(40),
    @LateHour numeric(18,2),
    @EarlyHour numeric(18,2),
    @DayMaxworkHour numeric(18,2),
    @PresentDuration numeric(18,2),
    @HalfDayWorkHour numeric(18,2),
    @HalfDayAbsentHour numeric(18,2),
    @RoundClock bit,
    @TimeLoss bit,
    @HalfDay bit,
    @ShortLeave bit,
    @OverStay bit,
    @OverTime bit,
    @OTRate numeric(18,2),
    @RequiredPunch smallint,
    @SinglePunchValue numeric(18,2),
    @By_User int,
    @OTimePoliceId int,
    @STATUS int OUTPUT
AS
SET NOCOUNT ON
BEGIN TRY
    IF EXISTS (SELECT OTimePoliceId FROM Mst_EmpOfficeTime WHERE OfficeTimePolicyName = @OfficeTimePolicyName AND OTimePoliceId <> @OTimePoliceId)
        SELECT @STATUS = 1
    ELSE
    BEGIN
    UPDATE Mst_EmpOfficeTime SET
            OfficeTimePolicyName = @OfficeTimePolicyName,
            LateHour = @LateHour,
            EarlyHour = @EarlyHour,
            DayMaxworkHour = @DayMaxworkHour,
            PresentDuration = @PresentDuration,
            HalfDayWorkHour = @HalfDayWorkHour,
            HalfDayAbsentHour = @HalfDayAbsentHour,
            RoundClock = @RoundClock,
            TimeLoss = @TimeLoss,
            HalfDay = @HalfDay,
            ShortLeave = @ShortLeave,
            OverStay = @OverStay,
            OverTime = @OverTime,
            OTRate = @OTRate,
            RequiredPunch = @RequiredPunch,
            SinglePunchValue = @SinglePunchValue,
            By_User = @By_User
        WHERE OTimePoliceId = @OTimePoliceId
        SELECT @STATUS = 0
    END
END TRY
BEGIN CATCH
    SELECT @STATUS = 9
END CATCH
GO

CREATE PROCEDURE [dbo].[Delete_Mst_EmpOfficeTime]
    @OTimePoliceId int,
    @STATUS int OUTPUT
AS
SET NOCOUNT ON
BEGIN TRY
    IF EXISTS (SELECT * FROM Mst_Employee WHERE OTimePoliceId = @OTimePoliceId)
        SELECT @STATUS = 1
    ELSE
    BEGIN
        DELETE FROM Mst_EmpOfficeTime WHERE OTimePoliceId = @OTimePoliceId
        SELECT @STATUS = 0
    END
END TRY
BEGIN CATCH
    SELECT @STATUS = 9
END CATCH
GO

CREATE PROCEDURE [dbo].[Select_Mst_EmpOfficeTime]
    @OTimePoliceId int
AS
SET NOCOUNT ON
SELECT * FROM Mst_EmpOfficeTime WHERE OTimePoliceId = @OTimePoliceId
GO

CREATE PROCEDURE [dbo].[Select_Mst_EmpOfficeTime_All]
AS
SET NOCOUNT ON
SELECT * FROM Mst_EmpOfficeTime ORDER BY OfficeTimePolicyName
GO

CREATE PROCEDURE [dbo].[Select_Mst_EmpOfficeTime_List]
AS
SET NOCOUNT ON
SELECT OTimePoliceId, OfficeTimePolicyName FROM Mst_EmpOfficeTime ORDER BY OfficeTimePolicyName
GO

CREATE PROCEDURE [dbo].[Select_Mst_EmpOfficeTime_Print]
AS
SET NOCOUNT ON
SELECT * FROM Mst_EmpOfficeTime ORDER BY OfficeTimePolicyName
GO

CREATE PROCEDURE [dbo].[Insert_Mst_LeaveType]
    @LTypeCode nvarchar(20),
    @LTypeName nvarchar(50),
    @WeekOff bit,
    @Holiday bit,
    @IsAccrual bit,
    @AccrualType nvarchar(50),
    @Fixmin numeric(18,2),
    @Fixmax numeric(18,2),
    @CarryPresent numeric(18,2),
    @CarryLeave numeric(18,2),
    @MaxAccrual numeric(18,2),
    @Paid bit,
    @By_User int,
    @STATUS int OUTPUT
AS
SET NOCOUNT ON
BEGIN TRY
    IF EXISTS (SELECT LeaveTypeId FROM Mst_LeaveType WHERE LTypeCode = @LTypeCode)
        SELECT @STATUS = 1
    ELSE
    BEGIN
        INSERT INTO Mst_LeaveType(LTypeCode, LTypeName, WeekOff, Holiday, IsAccrual, AccrualType, Fixmin, Fixmax, CarryPresent, CarryLeave, MaxAccrual, Paid, By_User)
        VALUES (@LTypeCode, @LTypeName, @WeekOff, @Holiday, @IsAccrual, @AccrualType, @Fixmin, @Fixmax, @CarryPresent, @CarryLeave, @MaxAccrual, @Paid, @By_User)
        SELECT @STATUS = 0
    END
END TRY
BEGIN CATCH
    SELECT @STATUS = 9
END CATCH
GO

CREATE PROCEDURE [dbo].[Update_Mst_LeaveType]
    @LTypeCode nvarchar(20),
    @LTypeName nvarchar(50),
    @WeekOff bit,
    @Holiday bit,
    @IsAccrual bit,
    @AccrualType nvarchar(50),
    @Fixmin numeric(18,2),
    @Fixmax numeric(18,2),
    @CarryPresent numeric(18,2),
    @CarryLeave numeric(18,2),
    @MaxAccrual numeric(18,2),
    @Paid bit,
    @By_User int,
    @LeaveTypeId int,
    @STATUS int OUTPUT
AS
SET NOCOUNT ON
BEGIN TRY
    IF EXISTS (SELECT LeaveTypeId FROM Mst_LeaveType WHERE LTypeCode = @LTypeCode AND LeaveTypeId <> @LeaveTypeId)
        SELECT @STATUS = 1
    ELSE
    BEGIN
    UPDATE Mst_LeaveType SET
            LTypeCode = @LTypeCode,
            LTypeName = @LTypeName,
            WeekOff = @WeekOff,
            Holiday = @Holiday,
            IsAccrual = @IsAccrual,
            AccrualType = @AccrualType,
            Fixmin = @Fixmin,
            Fixmax = @Fixmax,
            CarryPresent = @CarryPresent,
            CarryLeave = @CarryLeave,
            MaxAccrual = @MaxAccrual,
            Paid = @Paid,
            By_User = @By_User
        WHERE LeaveTypeId = @LeaveTypeId
        SELECT @STATUS = 0
    END
END TRY
BEGIN CATCH
    SELECT @STATUS = 9
END CATCH
GO

CREATE PROCEDURE [dbo].[Delete_Mst_LeaveType]
    @LeaveTypeId int,
    @STATUS int OUTPUT
AS
SET NOCOUNT ON
BEGIN TRY
    IF EXISTS (SELECT * FROM Mst_LeaveApplication WHERE Leaveid = @LeaveTypeId)
        SELECT @STATUS = 1
    ELSE
    BEGIN
        DELETE FROM Mst_LeaveType WHERE LeaveTypeId = @LeaveTypeId
        SELECT @STATUS = 0
    END
END TRY
BEGIN CATCH
    SELECT @STATUS = 9
END CATCH
GO

CREATE PROCEDURE [dbo].[Select_Mst_LeaveType]
    @LeaveTypeId int
AS
SET NOCOUNT ON
SELECT * FROM Mst_LeaveType WHERE LeaveTypeId = @LeaveTypeId
GO

CREATE PROCEDURE [dbo].[Select_Mst_LeaveType_All]
AS
SET NOCOUNT ON
SELECT * FROM Mst_LeaveType ORDER BY LTypeCode
GO

CREATE PROCEDURE [dbo].[Select_Mst_LeaveType_List]
AS
SET NOCOUNT ON
SELECT LeaveTypeId, LTypeCode FROM Mst_LeaveType ORDER BY LTypeCode
GO

CREATE PROCEDURE [dbo].[Select_Mst_LeaveType_Print]
AS
SET NOCOUNT ON
SELECT * FROM Mst_LeaveType ORDER BY LTypeCode
GO

CREATE PROCEDURE [dbo].[Insert_Mst_Holiday]
    @HolidayName nvarchar(50),
    @HolidayDate smalldatetime,
    @CompId int,
    @Description nvarchar(100),
    @IsAdjustment bit,
    @AdjustmentDate smalldatetime,
    @By_User int,
    @STATUS int OUTPUT
AS
SET NOCOUNT ON
BEGIN TRY
    IF EXISTS (SELECT HolidayId FROM Mst_Holiday WHERE HolidayDate = @HolidayDate)
        SELECT @STATUS = 1
    ELSE
    BEGIN
        INSERT INTO Mst_Holiday(HolidayName, HolidayDate, CompId, Description, IsAdjustment, AdjustmentDate, By_User)
        VALUES (@HolidayName, @HolidayDate, @CompId, @Description, @IsAdjustment, @AdjustmentDate, @By_User)
        SELECT @STATUS = 0
    END
END TRY
BEGIN CATCH
    SELECT @STATUS = 9
END CATCH
GO

CREATE PROCEDURE [dbo].[Update_Mst_Holiday]
    @HolidayName nvarchar(50),
    @HolidayDate smalldatetime,
    @CompId int,
    @Description nvarchar(100),
    @IsAdjustment bit,
    @AdjustmentDate smalldatetime,
    @By_User int,
    @HolidayId int,
    @STATUS int OUTPUT
AS
SET NOCOUNT ON
BEGIN TRY
    IF EXISTS (SELECT HolidayId FROM Mst_Holiday WHERE HolidayDate = @HolidayDate AND HolidayId <> @HolidayId)
        SELECT @STATUS = 1
    ELSE
    BEGIN
    UPDATE Mst_Holiday SET
            HolidayName = @HolidayName,
            HolidayDate = @HolidayDate,
            CompId = @CompId,
            Description = @Description,
            IsAdjustment = @IsAdjustment,
            AdjustmentDate = @AdjustmentDate,
            By_User = @By_User
        WHERE HolidayId = @HolidayId
        SELECT @STATUS = 0
    END
END TRY
BEGIN CATCH
    SELECT @STATUS = 9
END CATCH
GO

CREATE PROCEDURE [dbo].[Delete_Mst_Holiday]
    @HolidayId int,
    @STATUS int OUTPUT
AS
SET NOCOUNT ON
BEGIN TRY
    DELETE FROM Mst_Holiday WHERE HolidayId = @HolidayId
    SELECT @STATUS = 0
END TRY
BEGIN CATCH
    SELECT @STATUS = 9
END CATCH
GO

CREATE PROCEDURE [dbo].[Select_Mst_Holiday]
    @HolidayId int
AS
SET NOCOUNT ON
SELECT * FROM Mst_Holiday WHERE HolidayId = @HolidayId
GO

CREATE PROCEDURE [dbo].[Select_Mst_Holiday_All]
AS
SET NOCOUNT ON
SELECT * FROM Mst_Holiday ORDER BY HolidayDate
GO

CREATE PROCEDURE [dbo].[Select_Mst_Holiday_Print]
AS
SET NOCOUNT ON
SELECT * FROM Mst_Holiday ORDER BY HolidayDate
GO

CREATE PROCEDURE [dbo].[Insert_Mst_User]
    @User_Login_Id nvarchar(25),
    @User_Name nvarchar(50),
    @User_Password nvarchar(25),
    @Parent_User_Id int,
    @User_Enabled bit,
    @email nvarchar(50),
    @Mobile nvarchar(50),
    @per nvarchar(max),
    @branchper nvarchar(max),
    @companyper nvarchar(max),
    @STATUS int OUTPUT
AS
SET NOCOUNT ON
BEGIN TRY
    IF EXISTS (SELECT User_Id FROM Mst_User WHERE User_Login_Id = @User_Login_Id)
        SELECT @STATUS = 1
    ELSE
    BEGIN
        INSERT INTO Mst_User(User_Login_Id, User_Name, User_Password, Parent_User_Id, User_Enabled, email, Mobile, per, Branch_per, Company_per)
        VALUES (@User_Login_Id, @User_Name, @User_Password, @Parent_User_Id, @User_Enabled, @email, @Mobile, @per, @branchper, @companyper)
        SELECT @STATUS = 0
    END
END TRY
BEGIN CATCH
    SELECT @STATUS = 9
END CATCH
GO

CREATE PROCEDURE [dbo].[Update_Mst_User]
    @User_Login_Id nvarchar(25),
    @User_Name nvarchar(50),
    @User_Password nvarchar(25),
    @Parent_User_Id int,
    @User_Enabled bit,
    @email nvarchar(50),
    @Mobile nvarchar(50),
    @On_Date datetime,
    @User_Id int,
    @per nvarchar(max),
    @branch_per nvarchar(max),
    @company_per nvarchar(max),
    @STATUS int OUTPUT
AS
SET NOCOUNT ON
BEGIN TRY
    IF EXISTS (SELECT User_Id FROM Mst_User WHERE User_Login_Id = @User_Login_Id AND User_Id <> @User_Id)
        SELECT @STATUS = 1
    ELSE
    BEGIN
    UPDATE Mst_User SET
            User_Login_Id = @User_Login_Id,
            User_Name = @User_Name,
            User_Password = @User_Password,
            Parent_User_Id = @Parent_User_Id,
            User_Enabled = @User_Enabled,
            email = @email,
            Mobile = @Mobile,
            On_Date = @On_Date,
            per = @per,
            Branch_per = @branch_per,
            Company_per = @company_per
        WHERE User_Id = @User_Id
        SELECT @STATUS = 0
    END
END TRY
BEGIN CATCH
    SELECT @STATUS = 9
END CATCH
GO

CREATE PROCEDURE [dbo].[Delete_Mst_User]
    @User_Id int,
    @STATUS int OUTPUT
AS
SET NOCOUNT ON
BEGIN TRY
    DELETE FROM Mst_User WHERE User_Id = @User_Id
    SELECT @STATUS = 0
END TRY
BEGIN CATCH
    SELECT @STATUS = 9
END CATCH
GO

CREATE PROCEDURE [dbo].[Select_Mst_User]
    @User_Id int
AS
SET NOCOUNT ON
SELECT * FROM Mst_User WHERE User_Id = @User_Id
GO

CREATE PROCEDURE [dbo].[Select_Mst_User_All]
AS
SET NOCOUNT ON
SELECT * FROM Mst_User ORDER BY User_Login_Id
GO

CREATE PROCEDURE [dbo].[Select_Mst_User_List]
AS
SET NOCOUNT ON
SELECT User_Id, User_Login_Id FROM Mst_User ORDER BY User_Login_Id
GO

CREATE PROCEDURE [dbo].[Select_Mst_User_Print]
AS
SET NOCOUNT ON
SELECT * FROM Mst_User ORDER BY User_Login_Id
GO

-- Employees ---------------------------------------------------------------------------------------

CREATE PROCEDURE [dbo].[Insert_mst_employee]
    @EmpName nvarchar(50),
    @FatherName nvarchar(50),
    @EmpCode nvarchar(10),
    @pwd nvarchar(25),
    @CardNo nvarchar(25),
    @CompanyId int,
    @DeptId int,
    @DesigId int,
    @BranchId int,
    @OTimePoliceId int,
    @DateofJoin smalldatetime,
    @ShiftId int,
    @ShiftType nvarchar(10),
    @ShiftPatternId nvarchar(50),
    @SuperiourName int,
    @IsAutoShift bit,
    @Auto_Shifts nvarchar(50),
    @FirstOffDay char(15),
    @SecondOffDayType nvarchar(15),
    @SecondOffDay char(15),
    @HalfDayShiftId int,
    @SecondWeekOffDays nvarchar(20),
    @ShiftRemaindays int,
    @CDays int,
    @ShiftStartDate smalldatetime,
    @ShiftCode char(3),
    @HalfDayShiftCode char(3),
    @By_User int,
    @EmailAddress nvarchar(150),
    @BSalary nvarchar(50),
    @STATUS int OUTPUT
AS
SET NOCOUNT ON
BEGIN TRY
    -- As the code's own text of this procedure (BusinessObject.EmployeeAndPolicies.cs): -1 for a code or card on file,
    -- else the new EmpId.
    IF EXISTS (SELECT EmpId FROM Mst_Employee WHERE EmpCode = @EmpCode OR CardNo = @CardNo)
        SELECT @STATUS = -1
    ELSE
    BEGIN
        INSERT INTO Mst_Employee(EmpName, FatherName, EmpCode, pwd, CardNo, CompanyId, DeptId, DesigId, BranchId, OTimePoliceId, DateofJoin, ShiftId, ShiftType, ShiftPatternId, SuperiourName, IsAutoShift, Auto_Shifts, FirstOffDay, SecondOffDayType, SecondOffDay, HalfDayShiftId, SecondWeekOffDays, ShiftRemaindays, CDays, ShiftStartDate, ShiftCode, HalfDayShiftCode, By_User, EmailAddress, BSalary, Active)
        VALUES (@EmpName, @FatherName, @EmpCode, @pwd, @CardNo, @CompanyId, @DeptId, @DesigId, @BranchId, @OTimePoliceId, @DateofJoin, @ShiftId, @ShiftType, @ShiftPatternId, @SuperiourName, @IsAutoShift, @Auto_Shifts, @FirstOffDay, @SecondOffDayType, @SecondOffDay, @HalfDayShiftId, @SecondWeekOffDays, @ShiftRemaindays, @CDays, @ShiftStartDate, @ShiftCode, @HalfDayShiftCode, @By_User, @EmailAddress, @BSalary, 1)
        SELECT @STATUS = SCOPE_IDENTITY()
    END
END TRY
BEGIN CATCH
    SELECT @STATUS = 9
END CATCH
GO

CREATE PROCEDURE [dbo].[Update_mst_employee]
    @EmpName nvarchar(50),
    @FatherName nvarchar(50),
    @EmpCode nvarchar(10),
    @pwd nvarchar(25),
    @CardNo nvarchar(25),
    @CompanyId int,
    @DeptId int,
    @DesigId int,
    @BranchId int,
    @OTimePoliceId int,
    @DateofJoin smalldatetime,
    @ShiftId int,
    @ShiftType nvarchar(10),
    @ShiftPatternId nvarchar(50),
    @SuperiourName int,
    @IsAutoShift bit,
    @Auto_Shifts nvarchar(50),
    @FirstOffDay char(15),
    @SecondOffDayType nvarchar(15),
    @SecondOffDay char(15),
    @HalfDayShiftId int,
    @SecondWeekOffDays nvarchar(20),
    @ShiftRemaindays int,
    @CDays int,
    @ShiftStartDate smalldatetime,
    @ShiftCode char(3),
    @HalfDayShiftCode char(3),
    @EmpId int,
    @EmailAddress nvarchar(150),
    @BSalary nvarchar(50),
    @STATUS int OUTPUT
AS
SET NOCOUNT ON
BEGIN TRY
    IF EXISTS (SELECT EmpId FROM Mst_Employee WHERE EmpCode = @EmpCode AND EmpId <> @EmpId)
        SELECT @STATUS = 1
    ELSE
    BEGIN
    UPDATE Mst_Employee SET
            EmpName = @EmpName,
            FatherName = @FatherName,
            EmpCode = @EmpCode,
            CardNo = @CardNo,
            CompanyId = @CompanyId,
            DeptId = @DeptId,
            DesigId = @DesigId,
            BranchId = @BranchId,
            OTimePoliceId = @OTimePoliceId,
            DateofJoin = @DateofJoin,
            ShiftId = @ShiftId,
            ShiftType = @ShiftType,
            ShiftPatternId = @ShiftPatternId,
            SuperiourName = @SuperiourName,
            IsAutoShift = @IsAutoShift,
            Auto_Shifts = @Auto_Shifts,
            FirstOffDay = @FirstOffDay,
            SecondOffDayType = @SecondOffDayType,
            SecondOffDay = @SecondOffDay,
            HalfDayShiftId = @HalfDayShiftId,
            SecondWeekOffDays = @SecondWeekOffDays,
            ShiftRemaindays = @ShiftRemaindays,
            CDays = @CDays,
            ShiftStartDate = @ShiftStartDate,
            ShiftCode = @ShiftCode,
            HalfDayShiftCode = @HalfDayShiftCode,
            EmailAddress = @EmailAddress,
            BSalary = @BSalary
        WHERE EmpId = @EmpId
        SELECT @STATUS = 0
    END
END TRY
BEGIN CATCH
    SELECT @STATUS = 9
END CATCH
GO

CREATE PROCEDURE [dbo].[Delete_mst_employee]
    @EmpId numeric(18,2),
    @STATUS int OUTPUT
AS
SET NOCOUNT ON
BEGIN TRY
    DELETE FROM Mst_Employee WHERE EmpId = @EmpId
    SELECT @STATUS = 0
END TRY
BEGIN CATCH
    SELECT @STATUS = 9
END CATCH
GO

CREATE PROCEDURE [dbo].[Select_mst_employee]
    @EmpId int
AS
SET NOCOUNT ON
SELECT * FROM Mst_Employee WHERE EmpId = @EmpId
GO

CREATE PROCEDURE [dbo].[Select_mst_employee_All]
AS
SET NOCOUNT ON
SELECT e.*, c.CompanyName, b.Branch_Name, d.Dept_Name, g.Desig_Name, s.ShiftName, o.OfficeTimePolicyName
FROM Mst_Employee e
LEFT JOIN Mst_Company c ON c.CompanyId = e.CompanyId
LEFT JOIN Mst_Branch b ON b.BranchId = e.BranchId
LEFT JOIN Mst_Department d ON d.DeptId = e.DeptId
LEFT JOIN Mst_Designation g ON g.DesigId = e.DesigId
LEFT JOIN Mst_Shift s ON s.ShiftId = e.ShiftId
LEFT JOIN Mst_EmpOfficeTime o ON o.OTimePoliceId = e.OTimePoliceId
ORDER BY e.EmpName
GO

CREATE PROCEDURE [dbo].[Select_mst_employee_All_Search]
    @empname nvarchar(50),
    @deptname nvarchar(50)
AS
SET NOCOUNT ON
SELECT e.*, c.CompanyName, b.Branch_Name, d.Dept_Name, g.Desig_Name, s.ShiftName, o.OfficeTimePolicyName
FROM Mst_Employee e
LEFT JOIN Mst_Company c ON c.CompanyId = e.CompanyId
LEFT JOIN Mst_Branch b ON b.BranchId = e.BranchId
LEFT JOIN Mst_Department d ON d.DeptId = e.DeptId
LEFT JOIN Mst_Designation g ON g.DesigId = e.DesigId
LEFT JOIN Mst_Shift s ON s.ShiftId = e.ShiftId
LEFT JOIN Mst_EmpOfficeTime o ON o.OTimePoliceId = e.OTimePoliceId
WHERE e.EmpName LIKE '%' + ISNULL(@empname, '') + '%' AND ISNULL(d.Dept_Name, '') LIKE '%' + ISNULL(@deptname, '') + '%'
ORDER BY e.EmpName
GO

CREATE PROCEDURE [dbo].[Select_mst_employee_List]
AS
SET NOCOUNT ON
SELECT EmpId, EmpName FROM Mst_Employee WHERE Active = 1 ORDER BY EmpName
GO

CREATE PROCEDURE [dbo].[Select_mst_employee_manualPunch]
    @Empcode nvarchar(50)
AS
SET NOCOUNT ON
SELECT e.*, c.CompanyName, b.Branch_Name, d.Dept_Name, g.Desig_Name, s.ShiftName, o.OfficeTimePolicyName
FROM Mst_Employee e
LEFT JOIN Mst_Company c ON c.CompanyId = e.CompanyId
LEFT JOIN Mst_Branch b ON b.BranchId = e.BranchId
LEFT JOIN Mst_Department d ON d.DeptId = e.DeptId
LEFT JOIN Mst_Designation g ON g.DesigId = e.DesigId
LEFT JOIN Mst_Shift s ON s.ShiftId = e.ShiftId
LEFT JOIN Mst_EmpOfficeTime o ON o.OTimePoliceId = e.OTimePoliceId
WHERE e.EmpCode = @Empcode
GO

CREATE PROCEDURE [dbo].[Select_EmployeeId]
    @empcode nvarchar(10)
AS
SET NOCOUNT ON
SELECT EmpId, EmpName, CardNo FROM Mst_Employee WHERE EmpCode = @empcode
GO

CREATE PROCEDURE [dbo].[GetEmpAndCardNo]
AS
SET NOCOUNT ON
SELECT EmpId, EmpCode, CardNo, EmpName FROM Mst_Employee WHERE Active = 1 ORDER BY EmpCode
GO

CREATE PROCEDURE [dbo].[Update_Emp_Photo]
    @Empid int,
    @imgpath nvarchar(200)
AS
SET NOCOUNT ON
UPDATE Mst_Employee SET ImagePath = @imgpath WHERE EmpId = @Empid
GO

-- Company rules, e-mail settings, leave openings --------------------------------------------------

CREATE PROCEDURE [dbo].[Update_Mst_CorpPolicy]
    @DuplidatePunchMin numeric(18,2),
    @MaxEarlyComming numeric(18,2),
    @MaxLateGoing numeric(18,2),
    @MinPresentForWO numeric(18,2),
    @AWAasAAA bit,
    @OTFormula int,
    @WorkHrCalc int,
    @ShowPayroll bit,
    @absentonsinglePunch bit,
    @SalCalMode bit,
    @STATUS int OUTPUT
AS
SET NOCOUNT ON
BEGIN TRY
    IF NOT EXISTS (SELECT * FROM Mst_CorpPolicy)
        INSERT INTO Mst_CorpPolicy(DuplidatePunchMin) VALUES (@DuplidatePunchMin)
    UPDATE Mst_CorpPolicy SET
        DuplidatePunchMin = @DuplidatePunchMin,
        MaxEarlyComming = @MaxEarlyComming,
        MaxLateGoing = @MaxLateGoing,
        MinPresentForWO = @MinPresentForWO,
        AWAasAAA = @AWAasAAA,
        OTFormula = @OTFormula,
        WorkHrCalc = @WorkHrCalc,
        ShowPayroll = @ShowPayroll,
        AbsentonSinglePunch = @absentonsinglePunch,
        SalCalMode = @SalCalMode
    SELECT @STATUS = 0
END TRY
BEGIN CATCH
    SELECT @STATUS = 9
END CATCH
GO

CREATE PROCEDURE [dbo].[Select_Mst_CorpPolicy_All]
AS
SET NOCOUNT ON
SELECT * FROM Mst_CorpPolicy
GO

CREATE PROCEDURE [dbo].[Select_Mst_Email]
AS
SET NOCOUNT ON
SELECT * FROM Mst_Email
GO

CREATE PROCEDURE [dbo].[Update_Email_Config]
    @Uname nvarchar(80),
    @pwd nvarchar(30),
    @FAddress nvarchar(80),
    @smtpAddress nvarchar(80),
    @port nvarchar(8),
    @Ssl nvarchar(5),
    @ToAddress nvarchar(80),
    @STATUS int OUTPUT
AS
SET NOCOUNT ON
BEGIN TRY
    DELETE FROM Mst_Email
    INSERT INTO Mst_Email(Uname, pwd, FAddress, smtpAddress, port, Ssl, ToAddress) VALUES (@Uname, @pwd, @FAddress, @smtpAddress, @port, @Ssl, @ToAddress)
    SELECT @STATUS = 0
END TRY
BEGIN CATCH
    SELECT @STATUS = 9
END CATCH
GO

-- The opening of a leave type for a year, for every employee.
CREATE PROCEDURE [dbo].[Update_MstLeaveOpening]
    @LeaveTypeId int,
    @YearNo int,
    @Opening numeric(18,2),
    @LtypeCode nvarchar(10),
    @STATUS int OUTPUT
AS
SET NOCOUNT ON
BEGIN TRY
    UPDATE Mst_LeaveOpening SET Opening = @Opening, LtypeCode = @LtypeCode WHERE LeaveTypeId = @LeaveTypeId AND YearNo = @YearNo
    INSERT INTO Mst_LeaveOpening(EmpId, LeaveTypeId, LtypeCode, YearNo, Opening)
    SELECT EmpId, @LeaveTypeId, @LtypeCode, @YearNo, @Opening FROM Mst_Employee e
    WHERE NOT EXISTS (SELECT * FROM Mst_LeaveOpening o WHERE o.EmpId = e.EmpId AND o.LeaveTypeId = @LeaveTypeId AND o.YearNo = @YearNo)
    SELECT @STATUS = 0
END TRY
BEGIN CATCH
    SELECT @STATUS = 9
END CATCH
GO

-- Devices and punches -----------------------------------------------------------------------------

CREATE PROCEDURE [dbo].[Select_Mst_MachineType_List]
AS
SET NOCOUNT ON
SELECT McTypeId, TypeName FROM Mst_MachineType ORDER BY TypeName
GO

CREATE PROCEDURE [dbo].[Select_Mst_MachineType]
    @McTypeId int
AS
SET NOCOUNT ON
SELECT * FROM Mst_MachineType WHERE McTypeId = @McTypeId
GO

CREATE PROCEDURE [dbo].[Insert_Tran_MachineSetup]
    @McTypeId int,
    @TypeName nvarchar(50),
    @PortNo int,
    @MCNo int,
    @IPAddress nvarchar(20),
    @STATUS int OUTPUT
AS
SET NOCOUNT ON
BEGIN TRY
    IF EXISTS (SELECT MCSetupId FROM Tran_MachineSetup WHERE IPAddress = @IPAddress)
        SELECT @STATUS = 1
    ELSE
    BEGIN
        INSERT INTO Tran_MachineSetup(McTypeId, TypeName, PortNo, MCNo, IPAddress)
        VALUES (@McTypeId, @TypeName, @PortNo, @MCNo, @IPAddress)
        SELECT @STATUS = 0
    END
END TRY
BEGIN CATCH
    SELECT @STATUS = 9
END CATCH
GO

CREATE PROCEDURE [dbo].[Update_Tran_MachineSetup]
    @McTypeId int,
    @TypeName nvarchar(50),
    @PortNo int,
    @MCNo int,
    @IPAddress nvarchar(20),
    @MCSetupId int,
    @STATUS int OUTPUT
AS
SET NOCOUNT ON
BEGIN TRY
    IF EXISTS (SELECT MCSetupId FROM Tran_MachineSetup WHERE IPAddress = @IPAddress AND MCSetupId <> @MCSetupId)
        SELECT @STATUS = 1
    ELSE
    BEGIN
    UPDATE Tran_MachineSetup SET
            McTypeId = @McTypeId,
            TypeName = @TypeName,
            PortNo = @PortNo,
            MCNo = @MCNo,
            IPAddress = @IPAddress
        WHERE MCSetupId = @MCSetupId
        SELECT @STATUS = 0
    END
END TRY
BEGIN CATCH
    SELECT @STATUS = 9
END CATCH
GO

CREATE PROCEDURE [dbo].[Delete_Tran_MachineSetup]
    @MCSetupId int,
    @STATUS int OUTPUT
AS
SET NOCOUNT ON
BEGIN TRY
    DELETE FROM Tran_MachineSetup WHERE MCSetupId = @MCSetupId
    SELECT @STATUS = 0
END TRY
BEGIN CATCH
    SELECT @STATUS = 9
END CATCH
GO

CREATE PROCEDURE [dbo].[Select_Tran_MachineSetup]
    @MCSetupId int
AS
SET NOCOUNT ON
SELECT * FROM Tran_MachineSetup WHERE MCSetupId = @MCSetupId
GO

CREATE PROCEDURE [dbo].[Select_Tran_MachineSetup_All]
AS
SET NOCOUNT ON
SELECT * FROM Tran_MachineSetup ORDER BY MCNo
GO

CREATE PROCEDURE [dbo].[Insert_Tran_MachineRawPunch]
    @CardNo nvarchar(50),
    @PunchDatetime smalldatetime,
    @P_Day char(1),
    @ISManual char(1),
    @PayCode nvarchar(50),
    @STATUS int OUTPUT
AS
SET NOCOUNT ON
BEGIN TRY
    IF EXISTS (SELECT * FROM Tran_MachineRawPunch WHERE CardNo = @CardNo AND PunchDatetime = @PunchDatetime)
        SELECT @STATUS = 1
    ELSE
    BEGIN
        INSERT INTO Tran_MachineRawPunch(CardNo, PunchDatetime, P_Day, IsManual, Paycode) VALUES (@CardNo, @PunchDatetime, @P_Day, @ISManual, @PayCode)
        SELECT @STATUS = 0
    END
END TRY
BEGIN CATCH
    SELECT @STATUS = 9
END CATCH
GO

CREATE PROCEDURE [dbo].[Update_Tran_MachineRawPunch]
    @Paycode nvarchar(40),
    @PunchDatetime datetime,
    @P_Day char(1),
    @ISManual char(1),
    @Tran_MachineRawPunchId int,
    @STATUS int OUTPUT
AS
SET NOCOUNT ON
BEGIN TRY
    UPDATE Tran_MachineRawPunch SET Paycode = @Paycode, PunchDatetime = @PunchDatetime, P_Day = @P_Day, IsManual = @ISManual WHERE Tran_MachineRawPunchId = @Tran_MachineRawPunchId
    SELECT @STATUS = 0
END TRY
BEGIN CATCH
    SELECT @STATUS = 9
END CATCH
GO

CREATE PROCEDURE [dbo].[Delete_Tran_MachineRawPunch]
    @Tran_MachineRawPunchId int,
    @STATUS int OUTPUT
AS
SET NOCOUNT ON
BEGIN TRY
    DELETE FROM Tran_MachineRawPunch WHERE Tran_MachineRawPunchId = @Tran_MachineRawPunchId
    SELECT @STATUS = 0
END TRY
BEGIN CATCH
    SELECT @STATUS = 9
END CATCH
GO

CREATE PROCEDURE [dbo].[Select_Tran_MachineRawPunch]
    @Tran_MachineRawPunchId int
AS
SET NOCOUNT ON
SELECT * FROM Tran_MachineRawPunch WHERE Tran_MachineRawPunchId = @Tran_MachineRawPunchId
GO

CREATE PROCEDURE [dbo].[Select_Tran_MachineRawPunch_All]
AS
SET NOCOUNT ON
SELECT * FROM Tran_MachineRawPunch ORDER BY PunchDatetime
GO

CREATE PROCEDURE [dbo].[Select_Tran_MachineRawPunchByDate]
    @Cardno nvarchar(50),
    @ByDate smalldatetime
AS
SET NOCOUNT ON
SELECT * FROM Tran_MachineRawPunch WHERE CardNo = @Cardno AND CONVERT(char(10), PunchDatetime, 112) = CONVERT(char(10), @ByDate, 112) ORDER BY PunchDatetime
GO

-- A desk check-in (DeskAttendance.aspx); @STATUS is the new row's id. The code creates it only when
-- SQL Server's error text says it is missing, which Mono's doubled message never matches.
CREATE PROCEDURE [dbo].[Insert_DeskAttendance]  @empid int ,@PunchDatetime Nvarchar(25), @STATUS Bigint OUTPUT	as begin DECLARE @IdentityValue AS TABLE(ID INT) insert into DeskAttendance(empid,EntryTime) OUTPUT Inserted.ID INTO @IdentityValue  Values(@empid,@PunchDatetime)  SELECT @STATUS= ID FROM @IdentityValue  end
GO

-- A punch from a device, the site or the app: stored once (same card, time and device), with
-- the device's number and direction; @STATUS is its id (0 when it was there already, -1 on an error).
CREATE PROCEDURE [dbo].[Insert_Tran_ManualPunch]
    @Cardno nvarchar(25),
    @PunchDatetime nvarchar(25),
    @machineno nvarchar(8),
    @ISManual nvarchar(5),
    @P_Day nvarchar(5),
    @temp nvarchar(5),
    @inOut nvarchar(5),
    @DeviceIp_SRNo nvarchar(50),
    @STATUS bigint OUTPUT
AS
SET NOCOUNT ON
BEGIN TRY
    SELECT @STATUS = 0
    BEGIN TRAN btrninsert
    SELECT @STATUS = COUNT(CardNo) FROM Tran_MachineRawPunch WHERE CardNo = @Cardno AND PunchDatetime = @PunchDatetime AND DeviceIp_SRNo = @DeviceIp_SRNo
    SELECT @machineno = MachineNo FROM mst_machineType1 WHERE MachineIp = @DeviceIp_SRNo
    SELECT @inOut = In_out FROM mst_machineType1 WHERE MachineIp = @DeviceIp_SRNo
    IF @STATUS = 0
    BEGIN
        SELECT @STATUS = ISNULL(MAX(Tran_MachineRawPunchId), 0) + 1 FROM Tran_MachineRawPunch
        INSERT INTO Tran_MachineRawPunch(CardNo, PunchDatetime, MachineNo, IsManual, P_Day, temp, inOut, DeviceIp_SRNo)
        VALUES (@Cardno, @PunchDatetime, @machineno, @ISManual, @P_Day, @temp, @inOut, @DeviceIp_SRNo)
    END
    ELSE
        SELECT @STATUS = 0
    COMMIT TRAN btrninsert
    RETURN
END TRY
BEGIN CATCH
    SELECT @STATUS = -1
    ROLLBACK TRAN btrninsert
    RETURN
END CATCH
GO

-- As Insert_Tran_ManualPunch, and also the employee's id (@STATUS1), whether the day has a roster
-- row (@STATUS2), whether alerts are set up (@STATUS3) and whether the shift is a night shift (@STATUS5).
CREATE PROCEDURE [dbo].[Insert_Tran_ManualPunch_New]
    @Cardno nvarchar(15),
    @PunchDatetime nvarchar(25),
    @machineno nvarchar(8),
    @ISManual nvarchar(5),
    @P_Day nvarchar(2),
    @temp nvarchar(5),
    @inOut nvarchar(5),
    @DeviceIp_SRNo nvarchar(50),
    @STATUS bigint OUTPUT,
    @STATUS1 bigint OUTPUT,
    @STATUS2 bigint OUTPUT,
    @STATUS3 bigint OUTPUT,
    @STATUS4 bigint OUTPUT,
    @STATUS5 bigint OUTPUT
AS
SET NOCOUNT ON
BEGIN TRY
    SELECT @STATUS = 0, @STATUS1 = 0, @STATUS2 = 0, @STATUS3 = 0, @STATUS4 = 0, @STATUS5 = 0
    BEGIN TRAN btrninsert
    SELECT @STATUS = COUNT(CardNo) FROM Tran_MachineRawPunch WHERE CardNo = @Cardno AND PunchDatetime = @PunchDatetime AND DeviceIp_SRNo = @DeviceIp_SRNo
    SELECT @machineno = MachineNo FROM mst_machineType1 WHERE MachineIp = @DeviceIp_SRNo
    SELECT @inOut = In_out FROM mst_machineType1 WHERE MachineIp = @DeviceIp_SRNo
    IF @STATUS = 0
    BEGIN
        SELECT @STATUS = ISNULL(MAX(Tran_MachineRawPunchId), 0) + 1 FROM Tran_MachineRawPunch
        INSERT INTO Tran_MachineRawPunch(CardNo, PunchDatetime, MachineNo, IsManual, P_Day, temp, inOut, DeviceIp_SRNo)
        VALUES (@Cardno, @PunchDatetime, @machineno, @ISManual, @P_Day, @temp, @inOut, @DeviceIp_SRNo)
        SELECT @STATUS1 = EmpId FROM Mst_Employee WHERE CardNo = @Cardno
        SELECT @STATUS5 = CASE WHEN IsNIghtshift = 'Yes' THEN 1 ELSE 0 END FROM Mst_Shift WHERE ShiftCode = (SELECT TOP 1 ShiftCode FROM Mst_Employee WHERE CardNo = @Cardno)
        SELECT @STATUS2 = EmpId FROM Tran_Attendance WHERE CONVERT(char(10), DateOffice, 112) = CONVERT(char(10), CAST(@PunchDatetime AS date), 112) AND EmpId = @STATUS1
        IF (SELECT COUNT(Active) FROM Sms_Api) > 0
            SELECT @STATUS3 = 1
    END
    COMMIT TRAN btrninsert
    RETURN
END TRY
BEGIN CATCH
    SELECT @STATUS = -1, @STATUS1 = 0, @STATUS2 = 0, @STATUS3 = 0, @STATUS4 = 0, @STATUS5 = 0
    ROLLBACK TRAN btrninsert
    RETURN
END CATCH
GO

-- A conveyance claim; @STATUS is its id.
CREATE PROCEDURE [dbo].[Insert_convence_Register]
    @Empid nvarchar(15),
    @PunchDatetime nvarchar(25),
    @Remakr1 nvarchar(255),
    @Amount int,
    @STATUS bigint OUTPUT
AS
SET NOCOUNT ON
BEGIN TRY
    SELECT @STATUS = 0
    BEGIN TRAN btrninsert
    SELECT @STATUS = ISNULL(MAX(id), 0) + 1 FROM mst_convence_Register
    INSERT INTO mst_convence_Register(Empid, convinceDate, Remakr1, Amount) VALUES (@Empid, @PunchDatetime, @Remakr1, @Amount)
    COMMIT TRAN btrninsert
    RETURN
END TRY
BEGIN CATCH
    SELECT @STATUS = -1
    ROLLBACK TRAN btrninsert
    RETURN
END CATCH
GO

-- Leave applications ------------------------------------------------------------------------------

CREATE PROCEDURE [dbo].[Insert_Mst_LeaveApplication]
    @EmpId nvarchar(10),
    @Fromdate smalldatetime,
    @Todate smalldatetime,
    @Reason nvarchar(100),
    @Leaveid int,
    @Dur1 nvarchar(24),
    @Dur2 nvarchar(20),
    @Dur3 nvarchar(20),
    @Dur4 nvarchar(20),
    @ApprovedStatus nvarchar(20),
    @ApprovedBy nvarchar(20),
    @ApplicationDate smalldatetime
AS
SET NOCOUNT ON
INSERT INTO Mst_LeaveApplication(EmpId, Fromdate, Todate, Reason, Leaveid, Dur1, Dur2, Dur3, Dur4, ApprovedStatus, ApprovedBy, ApplicationDate)
VALUES (@EmpId, @Fromdate, @Todate, @Reason, @Leaveid, @Dur1, @Dur2, @Dur3, @Dur4, @ApprovedStatus, @ApprovedBy, @ApplicationDate)
GO

CREATE PROCEDURE [dbo].[Update_Mst_LeaveApplication]
    @Fromdate datetime,
    @Todate datetime,
    @ApprovedStatus nvarchar(28),
    @ApprovedBy int,
    @Remark nvarchar(150),
    @RwId int
AS
SET NOCOUNT ON
UPDATE Mst_LeaveApplication SET Fromdate = @Fromdate, Todate = @Todate, ApprovedStatus = @ApprovedStatus, ApprovedBy = @ApprovedBy, Remark = @Remark, ApprovedDate = GETDATE()
WHERE RwId = @RwId
GO

CREATE PROCEDURE [dbo].[Delete_Mst_LeaveApplication]
    @RwId int,
    @STATUS int OUTPUT
AS
SET NOCOUNT ON
BEGIN TRY
    DELETE FROM Mst_LeaveApplication WHERE RwId = @RwId
    SELECT @STATUS = 0
END TRY
BEGIN CATCH
    SELECT @STATUS = 9
END CATCH
GO

CREATE PROCEDURE [dbo].[Select_LeaveApplication]
    @Empid int
AS
SET NOCOUNT ON
SELECT l.*, e.EmpCode, e.CardNo, e.EmpName, t.LTypeCode, t.LTypeName
FROM Mst_LeaveApplication l
JOIN Mst_Employee e ON e.EmpId = l.EmpId
LEFT JOIN Mst_LeaveType t ON t.LeaveTypeId = l.Leaveid
WHERE l.EmpId = @Empid
ORDER BY l.Fromdate DESC
GO

CREATE PROCEDURE [dbo].[Select_LeaveByParentId]
    @Parentid int
AS
SET NOCOUNT ON
SELECT l.*, e.EmpCode, e.CardNo, e.EmpName, t.LTypeCode, t.LTypeName
FROM Mst_LeaveApplication l
JOIN Mst_Employee e ON e.EmpId = l.EmpId
LEFT JOIN Mst_LeaveType t ON t.LeaveTypeId = l.Leaveid
WHERE e.SuperiourName = @Parentid
ORDER BY l.Fromdate DESC
GO

CREATE PROCEDURE [dbo].[Select_Mst_SerchLeave_All]
    @Empcode nvarchar(10)
AS
SET NOCOUNT ON
SELECT l.*, e.EmpCode, e.CardNo, e.EmpName, t.LTypeCode, t.LTypeName
FROM Mst_LeaveApplication l
JOIN Mst_Employee e ON e.EmpId = l.EmpId
LEFT JOIN Mst_LeaveType t ON t.LeaveTypeId = l.Leaveid
WHERE e.EmpCode = @Empcode
ORDER BY l.Fromdate DESC
GO

-- Payroll -----------------------------------------------------------------------------------------

CREATE PROCEDURE [dbo].[Insert_Mst_SalaryDetail]
    @EmpId numeric(18,2),
    @Addition1 numeric(18,2),
    @Addition2 numeric(18,2),
    @Addition3 numeric(18,2),
    @Addition4 numeric(18,2),
    @Addition5 numeric(18,2),
    @Addition6 numeric(18,2),
    @Addition7 numeric(18,2),
    @Addition8 numeric(18,2),
    @Addition9 numeric(18,2),
    @Addition10 numeric(18,2),
    @Ded1 numeric(18,2),
    @Ded2 numeric(18,2),
    @Ded3 numeric(18,2),
    @Ded4 numeric(18,2),
    @Ded5 numeric(18,2),
    @FDed1 numeric(18,2),
    @FDed2 numeric(18,2),
    @FDed3 numeric(18,2),
    @FDed4 numeric(18,2),
    @FDed5 numeric(18,2),
    @PFNo nvarchar(20),
    @ESINO nvarchar(20),
    @IsOvertime bit,
    @IsDayRate int,
    @IsEsi1 bit,
    @IsPf1 bit,
    @IsOt1 bit,
    @IsEsi2 bit,
    @IsPf2 bit,
    @IsOt2 bit,
    @IsEsi3 bit,
    @IsPf3 bit,
    @IsOt3 bit,
    @IsEsi4 bit,
    @IsPf4 bit,
    @IsOt4 bit,
    @IsEsi5 bit,
    @IsPf5 bit,
    @IsOt5 bit,
    @IsEsi6 bit,
    @IsPf6 bit,
    @IsOt6 bit,
    @IsEsi7 bit,
    @IsPf7 bit,
    @IsOt7 bit,
    @IsEsi8 bit,
    @IsPf8 bit,
    @IsOt8 bit,
    @IsEsi9 bit,
    @IsPf9 bit,
    @IsOt9 bit,
    @IsEsi10 bit,
    @IsPf10 bit,
    @IsOt10 bit,
    @PF numeric(18,2),
    @EPF numeric(18,2),
    @PPF numeric(18,2),
    @ESI numeric(18,2),
    @OtRate numeric(18,2),
    @TdsAmt numeric(18,2),
    @TdsPer numeric(18,2),
    @IsWeekOff bit,
    @STATUS int OUTPUT
AS
SET NOCOUNT ON
BEGIN TRY
    IF EXISTS (SELECT EmpId FROM Mst_SalaryDetail WHERE EmpId = @EmpId)
        SELECT @STATUS = 1
    ELSE
    BEGIN
        INSERT INTO Mst_SalaryDetail(EmpId, Addition1, Addition2, Addition3, Addition4, Addition5, Addition6, Addition7, Addition8, Addition9, Addition10, Ded1, Ded2, Ded3, Ded4, Ded5, FDed1, FDed2, FDed3, FDed4, FDed5, PFNo, ESINO, IsOvertime, IsDayRate, IsEsi1, IsPf1, IsOt1, IsEsi2, IsPf2, IsOt2, IsEsi3, IsPf3, IsOt3, IsEsi4, IsPf4, IsOt4, IsEsi5, IsPf5, IsOt5, IsEsi6, IsPf6, IsOt6, IsEsi7, IsPf7, IsOt7, IsEsi8, IsPf8, IsOt8, IsEsi9, IsPf9, IsOt9, IsEsi10, IsPf10, IsOt10, PF, EPF, PPF, ESI, OtRate, TdsAmt, TdsPer, IsWeekOff)
        VALUES (@EmpId, @Addition1, @Addition2, @Addition3, @Addition4, @Addition5, @Addition6, @Addition7, @Addition8, @Addition9, @Addition10, @Ded1, @Ded2, @Ded3, @Ded4, @Ded5, @FDed1, @FDed2, @FDed3, @FDed4, @FDed5, @PFNo, @ESINO, @IsOvertime, @IsDayRate, @IsEsi1, @IsPf1, @IsOt1, @IsEsi2, @IsPf2, @IsOt2, @IsEsi3, @IsPf3, @IsOt3, @IsEsi4, @IsPf4, @IsOt4, @IsEsi5, @IsPf5, @IsOt5, @IsEsi6, @IsPf6, @IsOt6, @IsEsi7, @IsPf7, @IsOt7, @IsEsi8, @IsPf8, @IsOt8, @IsEsi9, @IsPf9, @IsOt9, @IsEsi10, @IsPf10, @IsOt10, @PF, @EPF, @PPF, @ESI, @OtRate, @TdsAmt, @TdsPer, @IsWeekOff)
        SELECT @STATUS = 0
    END
END TRY
BEGIN CATCH
    SELECT @STATUS = 9
END CATCH
GO

CREATE PROCEDURE [dbo].[Update_Mst_SalaryDetail]
    @EmpId numeric(18,2),
    @Addition1 numeric(18,2),
    @Addition2 numeric(18,2),
    @Addition3 numeric(18,2),
    @Addition4 numeric(18,2),
    @Addition5 numeric(18,2),
    @Addition6 numeric(18,2),
    @Addition7 numeric(18,2),
    @Addition8 numeric(18,2),
    @Addition9 numeric(18,2),
    @Addition10 numeric(18,2),
    @Ded1 numeric(18,2),
    @Ded2 numeric(18,2),
    @Ded3 numeric(18,2),
    @Ded4 numeric(18,2),
    @Ded5 numeric(18,2),
    @FDed1 numeric(18,2),
    @FDed2 numeric(18,2),
    @FDed3 numeric(18,2),
    @FDed4 numeric(18,2),
    @FDed5 numeric(18,2),
    @PFNo nvarchar(20),
    @ESINO nvarchar(20),
    @IsOvertime bit,
    @IsDayRate int,
    @IsEsi1 bit,
    @IsPf1 bit,
    @IsOt1 bit,
    @IsEsi2 bit,
    @IsPf2 bit,
    @IsOt2 bit,
    @IsEsi3 bit,
    @IsPf3 bit,
    @IsOt3 bit,
    @IsEsi4 bit,
    @IsPf4 bit,
    @IsOt4 bit,
    @IsEsi5 bit,
    @IsPf5 bit,
    @IsOt5 bit,
    @IsEsi6 bit,
    @IsPf6 bit,
    @IsOt6 bit,
    @IsEsi7 bit,
    @IsPf7 bit,
    @IsOt7 bit,
    @IsEsi8 bit,
    @IsPf8 bit,
    @IsOt8 bit,
    @IsEsi9 bit,
    @IsPf9 bit,
    @IsOt9 bit,
    @IsEsi10 bit,
    @IsPf10 bit,
    @IsOt10 bit,
    @PF numeric(18,2),
    @EPF numeric(18,2),
    @PPF numeric(18,2),
    @ESI numeric(18,2),
    @OtRate numeric(18,2),
    @TdsAmt numeric(18,2),
    @TdsPer numeric(18,2),
    @STATUS int OUTPUT
AS
SET NOCOUNT ON
BEGIN TRY
    UPDATE Mst_SalaryDetail SET
        Addition1 = @Addition1,
        Addition2 = @Addition2,
        Addition3 = @Addition3,
        Addition4 = @Addition4,
        Addition5 = @Addition5,
        Addition6 = @Addition6,
        Addition7 = @Addition7,
        Addition8 = @Addition8,
        Addition9 = @Addition9,
        Addition10 = @Addition10,
        Ded1 = @Ded1,
        Ded2 = @Ded2,
        Ded3 = @Ded3,
        Ded4 = @Ded4,
        Ded5 = @Ded5,
        FDed1 = @FDed1,
        FDed2 = @FDed2,
        FDed3 = @FDed3,
        FDed4 = @FDed4,
        FDed5 = @FDed5,
        PFNo = @PFNo,
        ESINO = @ESINO,
        IsOvertime = @IsOvertime,
        IsDayRate = @IsDayRate,
        IsEsi1 = @IsEsi1,
        IsPf1 = @IsPf1,
        IsOt1 = @IsOt1,
        IsEsi2 = @IsEsi2,
        IsPf2 = @IsPf2,
        IsOt2 = @IsOt2,
        IsEsi3 = @IsEsi3,
        IsPf3 = @IsPf3,
        IsOt3 = @IsOt3,
        IsEsi4 = @IsEsi4,
        IsPf4 = @IsPf4,
        IsOt4 = @IsOt4,
        IsEsi5 = @IsEsi5,
        IsPf5 = @IsPf5,
        IsOt5 = @IsOt5,
        IsEsi6 = @IsEsi6,
        IsPf6 = @IsPf6,
        IsOt6 = @IsOt6,
        IsEsi7 = @IsEsi7,
        IsPf7 = @IsPf7,
        IsOt7 = @IsOt7,
        IsEsi8 = @IsEsi8,
        IsPf8 = @IsPf8,
        IsOt8 = @IsOt8,
        IsEsi9 = @IsEsi9,
        IsPf9 = @IsPf9,
        IsOt9 = @IsOt9,
        IsEsi10 = @IsEsi10,
        IsPf10 = @IsPf10,
        IsOt10 = @IsOt10,
        PF = @PF,
        EPF = @EPF,
        PPF = @PPF,
        ESI = @ESI,
        OtRate = @OtRate,
        TdsAmt = @TdsAmt,
        TdsPer = @TdsPer
    WHERE EmpId = @EmpId
    SELECT @STATUS = 0
END TRY
BEGIN CATCH
    SELECT @STATUS = 9
END CATCH
GO

CREATE PROCEDURE [dbo].[Delete_Mst_SalaryDetail]
    @EmpId numeric(18,2),
    @STATUS int OUTPUT
AS
SET NOCOUNT ON
BEGIN TRY
    DELETE FROM Mst_SalaryDetail WHERE EmpId = @EmpId
    SELECT @STATUS = 0
END TRY
BEGIN CATCH
    SELECT @STATUS = 9
END CATCH
GO

CREATE PROCEDURE [dbo].[Select_Mst_SalaryDetail]
    @EmpId numeric(18,2)
AS
SET NOCOUNT ON
SELECT * FROM Mst_SalaryDetail WHERE EmpId = @EmpId
GO

CREATE PROCEDURE [dbo].[Select_Mst_SalaryDetail_All]
AS
SET NOCOUNT ON
SELECT s.*, e.EmpCode, e.CardNo, e.EmpName
FROM Mst_SalaryDetail s
JOIN Mst_Employee e ON e.EmpId = s.EmpId
ORDER BY e.EmpName
GO

CREATE PROCEDURE [dbo].[Select_Mst_SalaryDetailforProcess]
    @EmpId numeric(18,2),
    @MonthNo int,
    @YearNo int
AS
SET NOCOUNT ON
SELECT s.*, e.EmpCode, e.EmpName, e.ShiftId FROM Mst_SalaryDetail s JOIN Mst_Employee e ON e.EmpId = s.EmpId
WHERE s.EmpId = @EmpId AND NOT EXISTS (SELECT * FROM Tran_PaidSalaryDetail p WHERE p.EmpId = s.EmpId AND p.MonthNo = @MonthNo AND p.YearNo = @YearNo)
GO

CREATE PROCEDURE [dbo].[Select_Mst_SalaryDetailforProcessAll]
AS
SET NOCOUNT ON
SELECT s.*, e.EmpCode, e.EmpName, e.ShiftId FROM Mst_SalaryDetail s JOIN Mst_Employee e ON e.EmpId = s.EmpId WHERE e.Active = 1
GO

-- A month's salary of an employee (replacing one paid before for that month).
CREATE PROCEDURE [dbo].[Insert_Tran_PaidSalaryDetail]
    @EmpId numeric(18,2),
    @MonthNo int,
    @YearNo int,
    @MonthDay int,
    @Present numeric(18,2),
    @Absent numeric(18,2),
    @WeeklyOff numeric(18,2),
    @Holidays numeric(18,2),
    @PaidLeave numeric(18,2),
    @PayDays numeric(18,2),
    @Addtion1_Rate numeric(18,2),
    @Addition2_Rate numeric(18,2),
    @Addition3_Rate numeric(18,2),
    @Addition4_Rate numeric(18,2),
    @Addition5_Rate numeric(18,2),
    @Addtion6_Rate numeric(18,2),
    @Addition7_Rate numeric(18,2),
    @Addition8_Rate numeric(18,2),
    @Addition9_Rate numeric(18,2),
    @Addition10_Rate numeric(18,2),
    @Addition1_Paid numeric(18,2),
    @Addition2_Paid numeric(18,2),
    @Addition3_Paid numeric(18,2),
    @Addition4_Paid numeric(18,2),
    @Addition5_Paid numeric(18,2),
    @Addition6_Paid numeric(18,2),
    @Addition7_Paid numeric(18,2),
    @Addition8_Paid numeric(18,2),
    @Addition9_Paid numeric(18,2),
    @Addition10_Paid numeric(18,2),
    @PF_Ded numeric(18,2),
    @EPF_Ded numeric(18,2),
    @PPF_Ded numeric(18,2),
    @ESI_Ded numeric(18,2),
    @Ded1_Rate numeric(18,2),
    @Ded2_Rate numeric(18,2),
    @Ded3_Rate numeric(18,2),
    @Ded4_Rate numeric(18,2),
    @Ded5_Rate numeric(18,2),
    @Ded1_Ded numeric(18,2),
    @Ded2_Ded numeric(18,2),
    @Ded3_Ded numeric(18,2),
    @Ded4_Ded numeric(18,2),
    @Ded5_Ded numeric(18,2),
    @FDed1 numeric(18,2),
    @FDed2 numeric(18,2),
    @FDed3 numeric(18,2),
    @FDed4 numeric(18,2),
    @FDed5 numeric(18,2),
    @TdsAmountVal numeric(18,2),
    @TdsRate numeric(18,2),
    @TDsAmt numeric(18,2),
    @OTHours nvarchar(50),
    @OTRate numeric(18,2),
    @OTAmount numeric(18,2),
    @Tota_Earning numeric(18,2),
    @Total_Ded numeric(18,2),
    @NetPay numeric(18,2),
    @Amtinword nvarchar(500),
    @STATUS int OUTPUT
AS
SET NOCOUNT ON
BEGIN TRY
    DELETE FROM Tran_PaidSalaryDetail WHERE EmpId = @EmpId AND MonthNo = @MonthNo AND YearNo = @YearNo
    INSERT INTO Tran_PaidSalaryDetail(EmpId, MonthNo, YearNo, MonthDay, Present, Absent, WeeklyOff, Holidays, PaidLeave, PayDays, Addtion1_Rate, Addition2_Rate, Addition3_Rate, Addition4_Rate, Addition5_Rate, Addition6_Rate, Addition7_Rate, Addition8_Rate, Addition9_Rate, Addition10_Rate, Addition1_Paid, Addition2_Paid, Addition3_Paid, Addition4_Paid, Addition5_Paid, Addition6_Paid, Addition7_Paid, Addition8_Paid, Addition9_Paid, Addition10_Paid, PF_Ded, EPF_Ded, PPF_Ded, ESI_Ded, Ded1_Rate, Ded2_Rate, Ded3_Rate, Ded4_Rate, Ded5_Rate, Ded1_Ded, Ded2_Ded, Ded3_Ded, Ded4_Ded, Ded5_Ded, FDed1, FDed2, FDed3, FDed4, FDed5, TdsAmountVal, TdsRate, TDsAmt, OTHours, OTRate, OTAmount, Tota_Earning, Total_Ded, NetPay, Amtinword)
    VALUES (@EmpId, @MonthNo, @YearNo, @MonthDay, @Present, @Absent, @WeeklyOff, @Holidays, @PaidLeave, @PayDays, @Addtion1_Rate, @Addition2_Rate, @Addition3_Rate, @Addition4_Rate, @Addition5_Rate, @Addtion6_Rate, @Addition7_Rate, @Addition8_Rate, @Addition9_Rate, @Addition10_Rate, @Addition1_Paid, @Addition2_Paid, @Addition3_Paid, @Addition4_Paid, @Addition5_Paid, @Addition6_Paid, @Addition7_Paid, @Addition8_Paid, @Addition9_Paid, @Addition10_Paid, @PF_Ded, @EPF_Ded, @PPF_Ded, @ESI_Ded, @Ded1_Rate, @Ded2_Rate, @Ded3_Rate, @Ded4_Rate, @Ded5_Rate, @Ded1_Ded, @Ded2_Ded, @Ded3_Ded, @Ded4_Ded, @Ded5_Ded, @FDed1, @FDed2, @FDed3, @FDed4, @FDed5, @TdsAmountVal, @TdsRate, @TDsAmt, @OTHours, @OTRate, @OTAmount, @Tota_Earning, @Total_Ded, @NetPay, @Amtinword)
    SELECT @STATUS = 0
END TRY
BEGIN CATCH
    SELECT @STATUS = 9
END CATCH
GO

CREATE PROCEDURE [dbo].[Delete_Tran_PaidSalaryDetail]
    @MonthNo int,
    @YearNo int,
    @STATUS int OUTPUT
AS
SET NOCOUNT ON
BEGIN TRY
    DELETE FROM Tran_PaidSalaryDetail WHERE MonthNo = @MonthNo AND YearNo = @YearNo
    SELECT @STATUS = 0
END TRY
BEGIN CATCH
    SELECT @STATUS = 9
END CATCH
GO

-- Drop-down lists ---------------------------------------------------------------------------------

CREATE PROCEDURE [dbo].[Select_ShifttypeList]
AS
SET NOCOUNT ON
SELECT 'Fixed' AS ShiftType, 'Fixed' AS ShiftTypeName
UNION ALL SELECT 'Rotational', 'Rotational'
GO

CREATE PROCEDURE [dbo].[Select_IIWOtypeList]
AS
SET NOCOUNT ON
SELECT 'None' AS WOType, 'None' AS WOTypeName
UNION ALL SELECT 'Full', 'Full'
UNION ALL SELECT 'Half', 'Half'
GO

CREATE PROCEDURE [dbo].[Select_weekdayNamesList]
AS
SET NOCOUNT ON
SELECT 1 AS DayId, 'Sunday' AS DayName
UNION ALL SELECT 2, 'Monday'
UNION ALL SELECT 3, 'Tuesday'
UNION ALL SELECT 4, 'Wednesday'
UNION ALL SELECT 5, 'Thursday'
UNION ALL SELECT 6, 'Friday'
UNION ALL SELECT 7, 'Saturday'
GO

CREATE PROCEDURE [dbo].[Select_weekdaysList]
AS
SET NOCOUNT ON
SELECT '1' AS WeekNo, 'First' AS WeekName
UNION ALL SELECT '2', 'Second'
UNION ALL SELECT '3', 'Third'
UNION ALL SELECT '4', 'Fourth'
UNION ALL SELECT '5', 'Fifth'
GO

CREATE PROCEDURE [dbo].[Select_Mst_Shift_List1]
AS
SET NOCOUNT ON
SELECT ShiftCode, ShiftCode AS ShiftName FROM Mst_Shift ORDER BY ShiftCode
GO

CREATE PROCEDURE [dbo].[Select_Mst_Shift_List_forHDay]
AS
SET NOCOUNT ON
SELECT 0 AS ShiftId, 'None' AS ShiftCode
UNION ALL SELECT ShiftId, ShiftCode FROM Mst_Shift
GO

-- Reports (the employees in Temp_EmpId, which InsertEmpId fills) ----------------------------------

-- The employees of the next report: a list of EmpIds separated by '|'.
CREATE PROCEDURE [dbo].[InsertEmpId]
    @KeywordList nvarchar(max)
AS
SET NOCOUNT ON
DELETE FROM Temp_EmpId
INSERT INTO Temp_EmpId(EmpId)
SELECT DISTINCT CAST(Item AS int) FROM dbo.SplitString(@KeywordList, '|') WHERE LEN(Item) > 0
GO

-- The day's attendance of every employee.
CREATE PROCEDURE [dbo].[Select_DailyPerformanceReport]
    @fordate smalldatetime
AS
SET NOCOUNT ON
SELECT e.EmpId, e.EmpCode AS PayCode, e.CardNo, e.EmpName AS EmployeeName, e.EmpName, c.CompanyName, b.Branch_Name, d.Dept_Name AS Department, g.Desig_Name AS Designation,
    CONVERT(varchar(10), t.DateOffice, 103) AS PerformanceDate, t.DateOffice, t.ShiftAttended AS Shift,
    CONVERT(varchar(5), t.ShiftStartTime, 108) AS ShiftStartTime, CONVERT(varchar(5), t.ShiftEndTime, 108) AS ShiftEndTime,
    CONVERT(varchar(5), t.In1, 108) AS InTime, CONVERT(varchar(5), t.Out1, 108) AS LunchOut, CONVERT(varchar(5), t.In2, 108) AS LunchIn, CONVERT(varchar(5), t.Out2, 108) AS OutTime,
    dbo.ConvertTime(t.HoursWorked) AS HoursWorks, t.Status, dbo.ConvertTime(t.EarlyArrival) AS EarlyArrival, dbo.ConvertTime(t.LateArrival) AS LateArrival,
    dbo.ConvertTime(t.EarlyDeparture) AS EarlyDeparture, dbo.ConvertTime(t.ExcLunchHours) AS ExcessLuncHour, dbo.ConvertTime(t.OtDuration) AS OTDuration, t.OtAmount AS OTAmount,
    dbo.ConvertTime(t.OsDuration) AS OverStay, t.LeaveCode AS Leave, t.PresentValue, t.AbsentValue, t.LeaveValue, t.Holiday_Value, t.Wo_Value, t.Remark
FROM Tran_Attendance t
JOIN Mst_Employee e ON e.EmpId = t.EmpId
JOIN Temp_EmpId x ON x.EmpId = e.EmpId
LEFT JOIN Mst_Company c ON c.CompanyId = e.CompanyId
LEFT JOIN Mst_Branch b ON b.BranchId = e.BranchId
LEFT JOIN Mst_Department d ON d.DeptId = e.DeptId
LEFT JOIN Mst_Designation g ON g.DesigId = e.DesigId
WHERE CONVERT(char(10), t.DateOffice, 112) = CONVERT(char(10), @fordate, 112)
ORDER BY e.EmpName, t.DateOffice
GO

-- Those who came late that day.
CREATE PROCEDURE [dbo].[Select_DailyLateArrival]
    @fordate smalldatetime
AS
SET NOCOUNT ON
SELECT e.EmpId, e.EmpCode AS PayCode, e.CardNo, e.EmpName AS EmployeeName, e.EmpName, c.CompanyName, b.Branch_Name, d.Dept_Name AS Department, g.Desig_Name AS Designation,
    CONVERT(varchar(10), t.DateOffice, 103) AS PerformanceDate, t.DateOffice, t.ShiftAttended AS Shift,
    CONVERT(varchar(5), t.ShiftStartTime, 108) AS ShiftStartTime, CONVERT(varchar(5), t.ShiftEndTime, 108) AS ShiftEndTime,
    CONVERT(varchar(5), t.In1, 108) AS InTime, CONVERT(varchar(5), t.Out1, 108) AS LunchOut, CONVERT(varchar(5), t.In2, 108) AS LunchIn, CONVERT(varchar(5), t.Out2, 108) AS OutTime,
    dbo.ConvertTime(t.HoursWorked) AS HoursWorks, t.Status, dbo.ConvertTime(t.EarlyArrival) AS EarlyArrival, dbo.ConvertTime(t.LateArrival) AS LateArrival,
    dbo.ConvertTime(t.EarlyDeparture) AS EarlyDeparture, dbo.ConvertTime(t.ExcLunchHours) AS ExcessLuncHour, dbo.ConvertTime(t.OtDuration) AS OTDuration, t.OtAmount AS OTAmount,
    dbo.ConvertTime(t.OsDuration) AS OverStay, t.LeaveCode AS Leave, t.PresentValue, t.AbsentValue, t.LeaveValue, t.Holiday_Value, t.Wo_Value, t.Remark
FROM Tran_Attendance t
JOIN Mst_Employee e ON e.EmpId = t.EmpId
JOIN Temp_EmpId x ON x.EmpId = e.EmpId
LEFT JOIN Mst_Company c ON c.CompanyId = e.CompanyId
LEFT JOIN Mst_Branch b ON b.BranchId = e.BranchId
LEFT JOIN Mst_Department d ON d.DeptId = e.DeptId
LEFT JOIN Mst_Designation g ON g.DesigId = e.DesigId
WHERE CONVERT(char(10), t.DateOffice, 112) = CONVERT(char(10), @fordate, 112)
  AND t.LateArrival > 0
ORDER BY e.EmpName, t.DateOffice
GO

-- Those who left early that day.
CREATE PROCEDURE [dbo].[Select_DailyEarlyDeparture]
    @fordate smalldatetime
AS
SET NOCOUNT ON
SELECT e.EmpId, e.EmpCode AS PayCode, e.CardNo, e.EmpName AS EmployeeName, e.EmpName, c.CompanyName, b.Branch_Name, d.Dept_Name AS Department, g.Desig_Name AS Designation,
    CONVERT(varchar(10), t.DateOffice, 103) AS PerformanceDate, t.DateOffice, t.ShiftAttended AS Shift,
    CONVERT(varchar(5), t.ShiftStartTime, 108) AS ShiftStartTime, CONVERT(varchar(5), t.ShiftEndTime, 108) AS ShiftEndTime,
    CONVERT(varchar(5), t.In1, 108) AS InTime, CONVERT(varchar(5), t.Out1, 108) AS LunchOut, CONVERT(varchar(5), t.In2, 108) AS LunchIn, CONVERT(varchar(5), t.Out2, 108) AS OutTime,
    dbo.ConvertTime(t.HoursWorked) AS HoursWorks, t.Status, dbo.ConvertTime(t.EarlyArrival) AS EarlyArrival, dbo.ConvertTime(t.LateArrival) AS LateArrival,
    dbo.ConvertTime(t.EarlyDeparture) AS EarlyDeparture, dbo.ConvertTime(t.ExcLunchHours) AS ExcessLuncHour, dbo.ConvertTime(t.OtDuration) AS OTDuration, t.OtAmount AS OTAmount,
    dbo.ConvertTime(t.OsDuration) AS OverStay, t.LeaveCode AS Leave, t.PresentValue, t.AbsentValue, t.LeaveValue, t.Holiday_Value, t.Wo_Value, t.Remark
FROM Tran_Attendance t
JOIN Mst_Employee e ON e.EmpId = t.EmpId
JOIN Temp_EmpId x ON x.EmpId = e.EmpId
LEFT JOIN Mst_Company c ON c.CompanyId = e.CompanyId
LEFT JOIN Mst_Branch b ON b.BranchId = e.BranchId
LEFT JOIN Mst_Department d ON d.DeptId = e.DeptId
LEFT JOIN Mst_Designation g ON g.DesigId = e.DesigId
WHERE CONVERT(char(10), t.DateOffice, 112) = CONVERT(char(10), @fordate, 112)
  AND t.EarlyDeparture > 0
ORDER BY e.EmpName, t.DateOffice
GO

-- Those absent that day.
CREATE PROCEDURE [dbo].[Select_DailyAbsetismReport]
    @fordate smalldatetime
AS
SET NOCOUNT ON
SELECT e.EmpId, e.EmpCode AS PayCode, e.CardNo, e.EmpName AS EmployeeName, e.EmpName, c.CompanyName, b.Branch_Name, d.Dept_Name AS Department, g.Desig_Name AS Designation,
    CONVERT(varchar(10), t.DateOffice, 103) AS PerformanceDate, t.DateOffice, t.ShiftAttended AS Shift,
    CONVERT(varchar(5), t.ShiftStartTime, 108) AS ShiftStartTime, CONVERT(varchar(5), t.ShiftEndTime, 108) AS ShiftEndTime,
    CONVERT(varchar(5), t.In1, 108) AS InTime, CONVERT(varchar(5), t.Out1, 108) AS LunchOut, CONVERT(varchar(5), t.In2, 108) AS LunchIn, CONVERT(varchar(5), t.Out2, 108) AS OutTime,
    dbo.ConvertTime(t.HoursWorked) AS HoursWorks, t.Status, dbo.ConvertTime(t.EarlyArrival) AS EarlyArrival, dbo.ConvertTime(t.LateArrival) AS LateArrival,
    dbo.ConvertTime(t.EarlyDeparture) AS EarlyDeparture, dbo.ConvertTime(t.ExcLunchHours) AS ExcessLuncHour, dbo.ConvertTime(t.OtDuration) AS OTDuration, t.OtAmount AS OTAmount,
    dbo.ConvertTime(t.OsDuration) AS OverStay, t.LeaveCode AS Leave, t.PresentValue, t.AbsentValue, t.LeaveValue, t.Holiday_Value, t.Wo_Value, t.Remark
FROM Tran_Attendance t
JOIN Mst_Employee e ON e.EmpId = t.EmpId
JOIN Temp_EmpId x ON x.EmpId = e.EmpId
LEFT JOIN Mst_Company c ON c.CompanyId = e.CompanyId
LEFT JOIN Mst_Branch b ON b.BranchId = e.BranchId
LEFT JOIN Mst_Department d ON d.DeptId = e.DeptId
LEFT JOIN Mst_Designation g ON g.DesigId = e.DesigId
WHERE CONVERT(char(10), t.DateOffice, 112) = CONVERT(char(10), @fordate, 112)
  AND t.AbsentValue > 0
ORDER BY e.EmpName, t.DateOffice
GO

-- Those absent that day, by department.
CREATE PROCEDURE [dbo].[Select_DailyAbsetismReport1]
    @fordate smalldatetime
AS
SET NOCOUNT ON
SELECT e.EmpId, e.EmpCode AS PayCode, e.CardNo, e.EmpName AS EmployeeName, e.EmpName, c.CompanyName, b.Branch_Name, d.Dept_Name AS Department, g.Desig_Name AS Designation,
    CONVERT(varchar(10), t.DateOffice, 103) AS PerformanceDate, t.DateOffice, t.ShiftAttended AS Shift,
    CONVERT(varchar(5), t.ShiftStartTime, 108) AS ShiftStartTime, CONVERT(varchar(5), t.ShiftEndTime, 108) AS ShiftEndTime,
    CONVERT(varchar(5), t.In1, 108) AS InTime, CONVERT(varchar(5), t.Out1, 108) AS LunchOut, CONVERT(varchar(5), t.In2, 108) AS LunchIn, CONVERT(varchar(5), t.Out2, 108) AS OutTime,
    dbo.ConvertTime(t.HoursWorked) AS HoursWorks, t.Status, dbo.ConvertTime(t.EarlyArrival) AS EarlyArrival, dbo.ConvertTime(t.LateArrival) AS LateArrival,
    dbo.ConvertTime(t.EarlyDeparture) AS EarlyDeparture, dbo.ConvertTime(t.ExcLunchHours) AS ExcessLuncHour, dbo.ConvertTime(t.OtDuration) AS OTDuration, t.OtAmount AS OTAmount,
    dbo.ConvertTime(t.OsDuration) AS OverStay, t.LeaveCode AS Leave, t.PresentValue, t.AbsentValue, t.LeaveValue, t.Holiday_Value, t.Wo_Value, t.Remark
FROM Tran_Attendance t
JOIN Mst_Employee e ON e.EmpId = t.EmpId
JOIN Temp_EmpId x ON x.EmpId = e.EmpId
LEFT JOIN Mst_Company c ON c.CompanyId = e.CompanyId
LEFT JOIN Mst_Branch b ON b.BranchId = e.BranchId
LEFT JOIN Mst_Department d ON d.DeptId = e.DeptId
LEFT JOIN Mst_Designation g ON g.DesigId = e.DesigId
WHERE CONVERT(char(10), t.DateOffice, 112) = CONVERT(char(10), @fordate, 112)
  AND t.AbsentValue > 0
ORDER BY d.Dept_Name, e.EmpName
GO

-- Overtime worked that day.
CREATE PROCEDURE [dbo].[Select_DailyOTSummary]
    @fordate smalldatetime
AS
SET NOCOUNT ON
SELECT e.EmpId, e.EmpCode AS PayCode, e.CardNo, e.EmpName AS EmployeeName, e.EmpName, c.CompanyName, b.Branch_Name, d.Dept_Name AS Department, g.Desig_Name AS Designation,
    CONVERT(varchar(10), t.DateOffice, 103) AS PerformanceDate, t.DateOffice, t.ShiftAttended AS Shift,
    CONVERT(varchar(5), t.ShiftStartTime, 108) AS ShiftStartTime, CONVERT(varchar(5), t.ShiftEndTime, 108) AS ShiftEndTime,
    CONVERT(varchar(5), t.In1, 108) AS InTime, CONVERT(varchar(5), t.Out1, 108) AS LunchOut, CONVERT(varchar(5), t.In2, 108) AS LunchIn, CONVERT(varchar(5), t.Out2, 108) AS OutTime,
    dbo.ConvertTime(t.HoursWorked) AS HoursWorks, t.Status, dbo.ConvertTime(t.EarlyArrival) AS EarlyArrival, dbo.ConvertTime(t.LateArrival) AS LateArrival,
    dbo.ConvertTime(t.EarlyDeparture) AS EarlyDeparture, dbo.ConvertTime(t.ExcLunchHours) AS ExcessLuncHour, dbo.ConvertTime(t.OtDuration) AS OTDuration, t.OtAmount AS OTAmount,
    dbo.ConvertTime(t.OsDuration) AS OverStay, t.LeaveCode AS Leave, t.PresentValue, t.AbsentValue, t.LeaveValue, t.Holiday_Value, t.Wo_Value, t.Remark
FROM Tran_Attendance t
JOIN Mst_Employee e ON e.EmpId = t.EmpId
JOIN Temp_EmpId x ON x.EmpId = e.EmpId
LEFT JOIN Mst_Company c ON c.CompanyId = e.CompanyId
LEFT JOIN Mst_Branch b ON b.BranchId = e.BranchId
LEFT JOIN Mst_Department d ON d.DeptId = e.DeptId
LEFT JOIN Mst_Designation g ON g.DesigId = e.DesigId
WHERE CONVERT(char(10), t.DateOffice, 112) = CONVERT(char(10), @fordate, 112)
  AND t.OtDuration > 0
ORDER BY e.EmpName, t.DateOffice
GO

-- Days with an in and no out, or an out and no in.
CREATE PROCEDURE [dbo].[Select_DailyMissPunch]
    @fordate smalldatetime
AS
SET NOCOUNT ON
SELECT e.EmpId, e.EmpCode AS PayCode, e.CardNo, e.EmpName AS EmployeeName, e.EmpName, c.CompanyName, b.Branch_Name, d.Dept_Name AS Department, g.Desig_Name AS Designation,
    CONVERT(varchar(10), t.DateOffice, 103) AS PerformanceDate, t.DateOffice, t.ShiftAttended AS Shift,
    CONVERT(varchar(5), t.ShiftStartTime, 108) AS ShiftStartTime, CONVERT(varchar(5), t.ShiftEndTime, 108) AS ShiftEndTime,
    CONVERT(varchar(5), t.In1, 108) AS InTime, CONVERT(varchar(5), t.Out1, 108) AS LunchOut, CONVERT(varchar(5), t.In2, 108) AS LunchIn, CONVERT(varchar(5), t.Out2, 108) AS OutTime,
    dbo.ConvertTime(t.HoursWorked) AS HoursWorks, t.Status, dbo.ConvertTime(t.EarlyArrival) AS EarlyArrival, dbo.ConvertTime(t.LateArrival) AS LateArrival,
    dbo.ConvertTime(t.EarlyDeparture) AS EarlyDeparture, dbo.ConvertTime(t.ExcLunchHours) AS ExcessLuncHour, dbo.ConvertTime(t.OtDuration) AS OTDuration, t.OtAmount AS OTAmount,
    dbo.ConvertTime(t.OsDuration) AS OverStay, t.LeaveCode AS Leave, t.PresentValue, t.AbsentValue, t.LeaveValue, t.Holiday_Value, t.Wo_Value, t.Remark
FROM Tran_Attendance t
JOIN Mst_Employee e ON e.EmpId = t.EmpId
JOIN Temp_EmpId x ON x.EmpId = e.EmpId
LEFT JOIN Mst_Company c ON c.CompanyId = e.CompanyId
LEFT JOIN Mst_Branch b ON b.BranchId = e.BranchId
LEFT JOIN Mst_Department d ON d.DeptId = e.DeptId
LEFT JOIN Mst_Designation g ON g.DesigId = e.DesigId
WHERE CONVERT(char(10), t.DateOffice, 112) = CONVERT(char(10), @fordate, 112)
  AND ((t.In1 IS NULL AND t.Out2 IS NOT NULL) OR (t.In1 IS NOT NULL AND t.Out2 IS NULL))
ORDER BY e.EmpName, t.DateOffice
GO

-- Attendance over the period.
CREATE PROCEDURE [dbo].[Select_MonthlyPerformanceReport]
    @fordate smalldatetime,
    @todate smalldatetime
AS
SET NOCOUNT ON
SELECT e.EmpId, e.EmpCode AS PayCode, e.CardNo, e.EmpName AS EmployeeName, e.EmpName, c.CompanyName, b.Branch_Name, d.Dept_Name AS Department, g.Desig_Name AS Designation,
    CONVERT(varchar(10), t.DateOffice, 103) AS PerformanceDate, t.DateOffice, t.ShiftAttended AS Shift,
    CONVERT(varchar(5), t.ShiftStartTime, 108) AS ShiftStartTime, CONVERT(varchar(5), t.ShiftEndTime, 108) AS ShiftEndTime,
    CONVERT(varchar(5), t.In1, 108) AS InTime, CONVERT(varchar(5), t.Out1, 108) AS LunchOut, CONVERT(varchar(5), t.In2, 108) AS LunchIn, CONVERT(varchar(5), t.Out2, 108) AS OutTime,
    dbo.ConvertTime(t.HoursWorked) AS HoursWorks, t.Status, dbo.ConvertTime(t.EarlyArrival) AS EarlyArrival, dbo.ConvertTime(t.LateArrival) AS LateArrival,
    dbo.ConvertTime(t.EarlyDeparture) AS EarlyDeparture, dbo.ConvertTime(t.ExcLunchHours) AS ExcessLuncHour, dbo.ConvertTime(t.OtDuration) AS OTDuration, t.OtAmount AS OTAmount,
    dbo.ConvertTime(t.OsDuration) AS OverStay, t.LeaveCode AS Leave, t.PresentValue, t.AbsentValue, t.LeaveValue, t.Holiday_Value, t.Wo_Value, t.Remark
FROM Tran_Attendance t
JOIN Mst_Employee e ON e.EmpId = t.EmpId
JOIN Temp_EmpId x ON x.EmpId = e.EmpId
LEFT JOIN Mst_Company c ON c.CompanyId = e.CompanyId
LEFT JOIN Mst_Branch b ON b.BranchId = e.BranchId
LEFT JOIN Mst_Department d ON d.DeptId = e.DeptId
LEFT JOIN Mst_Designation g ON g.DesigId = e.DesigId
WHERE CONVERT(char(10), t.DateOffice, 112) BETWEEN CONVERT(char(10), @fordate, 112) AND CONVERT(char(10), @todate, 112)
ORDER BY e.EmpName, t.DateOffice
GO

-- Attendance over the period.
CREATE PROCEDURE [dbo].[Select_MonthlySubPerformanceReport]
    @fordate smalldatetime,
    @todate smalldatetime
AS
SET NOCOUNT ON
SELECT e.EmpId, e.EmpCode AS PayCode, e.CardNo, e.EmpName AS EmployeeName, e.EmpName, c.CompanyName, b.Branch_Name, d.Dept_Name AS Department, g.Desig_Name AS Designation,
    CONVERT(varchar(10), t.DateOffice, 103) AS PerformanceDate, t.DateOffice, t.ShiftAttended AS Shift,
    CONVERT(varchar(5), t.ShiftStartTime, 108) AS ShiftStartTime, CONVERT(varchar(5), t.ShiftEndTime, 108) AS ShiftEndTime,
    CONVERT(varchar(5), t.In1, 108) AS InTime, CONVERT(varchar(5), t.Out1, 108) AS LunchOut, CONVERT(varchar(5), t.In2, 108) AS LunchIn, CONVERT(varchar(5), t.Out2, 108) AS OutTime,
    dbo.ConvertTime(t.HoursWorked) AS HoursWorks, t.Status, dbo.ConvertTime(t.EarlyArrival) AS EarlyArrival, dbo.ConvertTime(t.LateArrival) AS LateArrival,
    dbo.ConvertTime(t.EarlyDeparture) AS EarlyDeparture, dbo.ConvertTime(t.ExcLunchHours) AS ExcessLuncHour, dbo.ConvertTime(t.OtDuration) AS OTDuration, t.OtAmount AS OTAmount,
    dbo.ConvertTime(t.OsDuration) AS OverStay, t.LeaveCode AS Leave, t.PresentValue, t.AbsentValue, t.LeaveValue, t.Holiday_Value, t.Wo_Value, t.Remark
FROM Tran_Attendance t
JOIN Mst_Employee e ON e.EmpId = t.EmpId
JOIN Temp_EmpId x ON x.EmpId = e.EmpId
LEFT JOIN Mst_Company c ON c.CompanyId = e.CompanyId
LEFT JOIN Mst_Branch b ON b.BranchId = e.BranchId
LEFT JOIN Mst_Department d ON d.DeptId = e.DeptId
LEFT JOIN Mst_Designation g ON g.DesigId = e.DesigId
WHERE CONVERT(char(10), t.DateOffice, 112) BETWEEN CONVERT(char(10), @fordate, 112) AND CONVERT(char(10), @todate, 112)
ORDER BY e.EmpName, t.DateOffice
GO

-- Attendance over the period.
CREATE PROCEDURE [dbo].[Select_MonthlySubPerformanceReport_Smartime]
    @fordate smalldatetime,
    @todate smalldatetime
AS
SET NOCOUNT ON
SELECT e.EmpId, e.EmpCode AS PayCode, e.CardNo, e.EmpName AS EmployeeName, e.EmpName, c.CompanyName, b.Branch_Name, d.Dept_Name AS Department, g.Desig_Name AS Designation,
    CONVERT(varchar(10), t.DateOffice, 103) AS PerformanceDate, t.DateOffice, t.ShiftAttended AS Shift,
    CONVERT(varchar(5), t.ShiftStartTime, 108) AS ShiftStartTime, CONVERT(varchar(5), t.ShiftEndTime, 108) AS ShiftEndTime,
    CONVERT(varchar(5), t.In1, 108) AS InTime, CONVERT(varchar(5), t.Out1, 108) AS LunchOut, CONVERT(varchar(5), t.In2, 108) AS LunchIn, CONVERT(varchar(5), t.Out2, 108) AS OutTime,
    dbo.ConvertTime(t.HoursWorked) AS HoursWorks, t.Status, dbo.ConvertTime(t.EarlyArrival) AS EarlyArrival, dbo.ConvertTime(t.LateArrival) AS LateArrival,
    dbo.ConvertTime(t.EarlyDeparture) AS EarlyDeparture, dbo.ConvertTime(t.ExcLunchHours) AS ExcessLuncHour, dbo.ConvertTime(t.OtDuration) AS OTDuration, t.OtAmount AS OTAmount,
    dbo.ConvertTime(t.OsDuration) AS OverStay, t.LeaveCode AS Leave, t.PresentValue, t.AbsentValue, t.LeaveValue, t.Holiday_Value, t.Wo_Value, t.Remark
FROM Tran_Attendance t
JOIN Mst_Employee e ON e.EmpId = t.EmpId
JOIN Temp_EmpId x ON x.EmpId = e.EmpId
LEFT JOIN Mst_Company c ON c.CompanyId = e.CompanyId
LEFT JOIN Mst_Branch b ON b.BranchId = e.BranchId
LEFT JOIN Mst_Department d ON d.DeptId = e.DeptId
LEFT JOIN Mst_Designation g ON g.DesigId = e.DesigId
WHERE CONVERT(char(10), t.DateOffice, 112) BETWEEN CONVERT(char(10), @fordate, 112) AND CONVERT(char(10), @todate, 112)
ORDER BY e.EmpName, t.DateOffice
GO

-- Attendance over the period.
CREATE PROCEDURE [dbo].[Select_MonthlySubPerformanceReport_SmartimeSingle]
    @fordate smalldatetime,
    @todate smalldatetime
AS
SET NOCOUNT ON
SELECT e.EmpId, e.EmpCode AS PayCode, e.CardNo, e.EmpName AS EmployeeName, e.EmpName, c.CompanyName, b.Branch_Name, d.Dept_Name AS Department, g.Desig_Name AS Designation,
    CONVERT(varchar(10), t.DateOffice, 103) AS PerformanceDate, t.DateOffice, t.ShiftAttended AS Shift,
    CONVERT(varchar(5), t.ShiftStartTime, 108) AS ShiftStartTime, CONVERT(varchar(5), t.ShiftEndTime, 108) AS ShiftEndTime,
    CONVERT(varchar(5), t.In1, 108) AS InTime, CONVERT(varchar(5), t.Out1, 108) AS LunchOut, CONVERT(varchar(5), t.In2, 108) AS LunchIn, CONVERT(varchar(5), t.Out2, 108) AS OutTime,
    dbo.ConvertTime(t.HoursWorked) AS HoursWorks, t.Status, dbo.ConvertTime(t.EarlyArrival) AS EarlyArrival, dbo.ConvertTime(t.LateArrival) AS LateArrival,
    dbo.ConvertTime(t.EarlyDeparture) AS EarlyDeparture, dbo.ConvertTime(t.ExcLunchHours) AS ExcessLuncHour, dbo.ConvertTime(t.OtDuration) AS OTDuration, t.OtAmount AS OTAmount,
    dbo.ConvertTime(t.OsDuration) AS OverStay, t.LeaveCode AS Leave, t.PresentValue, t.AbsentValue, t.LeaveValue, t.Holiday_Value, t.Wo_Value, t.Remark
FROM Tran_Attendance t
JOIN Mst_Employee e ON e.EmpId = t.EmpId
JOIN Temp_EmpId x ON x.EmpId = e.EmpId
LEFT JOIN Mst_Company c ON c.CompanyId = e.CompanyId
LEFT JOIN Mst_Branch b ON b.BranchId = e.BranchId
LEFT JOIN Mst_Department d ON d.DeptId = e.DeptId
LEFT JOIN Mst_Designation g ON g.DesigId = e.DesigId
WHERE CONVERT(char(10), t.DateOffice, 112) BETWEEN CONVERT(char(10), @fordate, 112) AND CONVERT(char(10), @todate, 112)
ORDER BY e.EmpName, t.DateOffice
GO

-- Attendance over the period.
CREATE PROCEDURE [dbo].[Select_MonthlySubPerformanceReport_TerraCore_Report]
    @fordate smalldatetime,
    @todate smalldatetime
AS
SET NOCOUNT ON
SELECT e.EmpId, e.EmpCode AS PayCode, e.CardNo, e.EmpName AS EmployeeName, e.EmpName, c.CompanyName, b.Branch_Name, d.Dept_Name AS Department, g.Desig_Name AS Designation,
    CONVERT(varchar(10), t.DateOffice, 103) AS PerformanceDate, t.DateOffice, t.ShiftAttended AS Shift,
    CONVERT(varchar(5), t.ShiftStartTime, 108) AS ShiftStartTime, CONVERT(varchar(5), t.ShiftEndTime, 108) AS ShiftEndTime,
    CONVERT(varchar(5), t.In1, 108) AS InTime, CONVERT(varchar(5), t.Out1, 108) AS LunchOut, CONVERT(varchar(5), t.In2, 108) AS LunchIn, CONVERT(varchar(5), t.Out2, 108) AS OutTime,
    dbo.ConvertTime(t.HoursWorked) AS HoursWorks, t.Status, dbo.ConvertTime(t.EarlyArrival) AS EarlyArrival, dbo.ConvertTime(t.LateArrival) AS LateArrival,
    dbo.ConvertTime(t.EarlyDeparture) AS EarlyDeparture, dbo.ConvertTime(t.ExcLunchHours) AS ExcessLuncHour, dbo.ConvertTime(t.OtDuration) AS OTDuration, t.OtAmount AS OTAmount,
    dbo.ConvertTime(t.OsDuration) AS OverStay, t.LeaveCode AS Leave, t.PresentValue, t.AbsentValue, t.LeaveValue, t.Holiday_Value, t.Wo_Value, t.Remark
FROM Tran_Attendance t
JOIN Mst_Employee e ON e.EmpId = t.EmpId
JOIN Temp_EmpId x ON x.EmpId = e.EmpId
LEFT JOIN Mst_Company c ON c.CompanyId = e.CompanyId
LEFT JOIN Mst_Branch b ON b.BranchId = e.BranchId
LEFT JOIN Mst_Department d ON d.DeptId = e.DeptId
LEFT JOIN Mst_Designation g ON g.DesigId = e.DesigId
WHERE CONVERT(char(10), t.DateOffice, 112) BETWEEN CONVERT(char(10), @fordate, 112) AND CONVERT(char(10), @todate, 112)
ORDER BY e.EmpName, t.DateOffice
GO

-- Attendance over the period with the leave taken.
CREATE PROCEDURE [dbo].[MonthlyPerformanceWithLeaveReport]
    @fordate smalldatetime,
    @todate smalldatetime
AS
SET NOCOUNT ON
SELECT e.EmpId, e.EmpCode AS PayCode, e.CardNo, e.EmpName AS EmployeeName, e.EmpName, c.CompanyName, b.Branch_Name, d.Dept_Name AS Department, g.Desig_Name AS Designation,
    CONVERT(varchar(10), t.DateOffice, 103) AS PerformanceDate, t.DateOffice, t.ShiftAttended AS Shift,
    CONVERT(varchar(5), t.ShiftStartTime, 108) AS ShiftStartTime, CONVERT(varchar(5), t.ShiftEndTime, 108) AS ShiftEndTime,
    CONVERT(varchar(5), t.In1, 108) AS InTime, CONVERT(varchar(5), t.Out1, 108) AS LunchOut, CONVERT(varchar(5), t.In2, 108) AS LunchIn, CONVERT(varchar(5), t.Out2, 108) AS OutTime,
    dbo.ConvertTime(t.HoursWorked) AS HoursWorks, t.Status, dbo.ConvertTime(t.EarlyArrival) AS EarlyArrival, dbo.ConvertTime(t.LateArrival) AS LateArrival,
    dbo.ConvertTime(t.EarlyDeparture) AS EarlyDeparture, dbo.ConvertTime(t.ExcLunchHours) AS ExcessLuncHour, dbo.ConvertTime(t.OtDuration) AS OTDuration, t.OtAmount AS OTAmount,
    dbo.ConvertTime(t.OsDuration) AS OverStay, t.LeaveCode AS Leave, t.PresentValue, t.AbsentValue, t.LeaveValue, t.Holiday_Value, t.Wo_Value, t.Remark
FROM Tran_Attendance t
JOIN Mst_Employee e ON e.EmpId = t.EmpId
JOIN Temp_EmpId x ON x.EmpId = e.EmpId
LEFT JOIN Mst_Company c ON c.CompanyId = e.CompanyId
LEFT JOIN Mst_Branch b ON b.BranchId = e.BranchId
LEFT JOIN Mst_Department d ON d.DeptId = e.DeptId
LEFT JOIN Mst_Designation g ON g.DesigId = e.DesigId
WHERE CONVERT(char(10), t.DateOffice, 112) BETWEEN CONVERT(char(10), @fordate, 112) AND CONVERT(char(10), @todate, 112)
ORDER BY e.EmpName, t.DateOffice
GO

-- Attendance over the period of workers or of staff (@worker).
CREATE PROCEDURE [dbo].[Select_MonthlyPerformanceReport_Wstaff]
    @fordate smalldatetime,
    @todate smalldatetime,
    @worker char(10)
AS
SET NOCOUNT ON
SELECT e.EmpId, e.EmpCode AS PayCode, e.CardNo, e.EmpName AS EmployeeName, e.EmpName, c.CompanyName, b.Branch_Name, d.Dept_Name AS Department, g.Desig_Name AS Designation,
    CONVERT(varchar(10), t.DateOffice, 103) AS PerformanceDate, t.DateOffice, t.ShiftAttended AS Shift,
    CONVERT(varchar(5), t.ShiftStartTime, 108) AS ShiftStartTime, CONVERT(varchar(5), t.ShiftEndTime, 108) AS ShiftEndTime,
    CONVERT(varchar(5), t.In1, 108) AS InTime, CONVERT(varchar(5), t.Out1, 108) AS LunchOut, CONVERT(varchar(5), t.In2, 108) AS LunchIn, CONVERT(varchar(5), t.Out2, 108) AS OutTime,
    dbo.ConvertTime(t.HoursWorked) AS HoursWorks, t.Status, dbo.ConvertTime(t.EarlyArrival) AS EarlyArrival, dbo.ConvertTime(t.LateArrival) AS LateArrival,
    dbo.ConvertTime(t.EarlyDeparture) AS EarlyDeparture, dbo.ConvertTime(t.ExcLunchHours) AS ExcessLuncHour, dbo.ConvertTime(t.OtDuration) AS OTDuration, t.OtAmount AS OTAmount,
    dbo.ConvertTime(t.OsDuration) AS OverStay, t.LeaveCode AS Leave, t.PresentValue, t.AbsentValue, t.LeaveValue, t.Holiday_Value, t.Wo_Value, t.Remark
FROM Tran_Attendance t
JOIN Mst_Employee e ON e.EmpId = t.EmpId
JOIN Temp_EmpId x ON x.EmpId = e.EmpId
LEFT JOIN Mst_Company c ON c.CompanyId = e.CompanyId
LEFT JOIN Mst_Branch b ON b.BranchId = e.BranchId
LEFT JOIN Mst_Department d ON d.DeptId = e.DeptId
LEFT JOIN Mst_Designation g ON g.DesigId = e.DesigId
WHERE CONVERT(char(10), t.DateOffice, 112) BETWEEN CONVERT(char(10), @fordate, 112) AND CONVERT(char(10), @todate, 112)
  AND ISNULL(g.Desig_Name, '') LIKE '%' + RTRIM(ISNULL(@worker, '')) + '%'
ORDER BY e.EmpName, t.DateOffice
GO

-- Absences over the period.
CREATE PROCEDURE [dbo].[Select_MonthlyAbsentReport]
    @fordate smalldatetime,
    @todate smalldatetime
AS
SET NOCOUNT ON
SELECT e.EmpId, e.EmpCode AS PayCode, e.CardNo, e.EmpName AS EmployeeName, e.EmpName, c.CompanyName, b.Branch_Name, d.Dept_Name AS Department, g.Desig_Name AS Designation,
    CONVERT(varchar(10), t.DateOffice, 103) AS PerformanceDate, t.DateOffice, t.ShiftAttended AS Shift,
    CONVERT(varchar(5), t.ShiftStartTime, 108) AS ShiftStartTime, CONVERT(varchar(5), t.ShiftEndTime, 108) AS ShiftEndTime,
    CONVERT(varchar(5), t.In1, 108) AS InTime, CONVERT(varchar(5), t.Out1, 108) AS LunchOut, CONVERT(varchar(5), t.In2, 108) AS LunchIn, CONVERT(varchar(5), t.Out2, 108) AS OutTime,
    dbo.ConvertTime(t.HoursWorked) AS HoursWorks, t.Status, dbo.ConvertTime(t.EarlyArrival) AS EarlyArrival, dbo.ConvertTime(t.LateArrival) AS LateArrival,
    dbo.ConvertTime(t.EarlyDeparture) AS EarlyDeparture, dbo.ConvertTime(t.ExcLunchHours) AS ExcessLuncHour, dbo.ConvertTime(t.OtDuration) AS OTDuration, t.OtAmount AS OTAmount,
    dbo.ConvertTime(t.OsDuration) AS OverStay, t.LeaveCode AS Leave, t.PresentValue, t.AbsentValue, t.LeaveValue, t.Holiday_Value, t.Wo_Value, t.Remark
FROM Tran_Attendance t
JOIN Mst_Employee e ON e.EmpId = t.EmpId
JOIN Temp_EmpId x ON x.EmpId = e.EmpId
LEFT JOIN Mst_Company c ON c.CompanyId = e.CompanyId
LEFT JOIN Mst_Branch b ON b.BranchId = e.BranchId
LEFT JOIN Mst_Department d ON d.DeptId = e.DeptId
LEFT JOIN Mst_Designation g ON g.DesigId = e.DesigId
WHERE CONVERT(char(10), t.DateOffice, 112) BETWEEN CONVERT(char(10), @fordate, 112) AND CONVERT(char(10), @todate, 112)
  AND t.AbsentValue > 0
ORDER BY e.EmpName, t.DateOffice
GO

-- Days present over the period.
CREATE PROCEDURE [dbo].[Select_MonthlyPersentReport]
    @fordate smalldatetime,
    @todate smalldatetime
AS
SET NOCOUNT ON
SELECT e.EmpId, e.EmpCode AS PayCode, e.CardNo, e.EmpName AS EmployeeName, e.EmpName, c.CompanyName, b.Branch_Name, d.Dept_Name AS Department, g.Desig_Name AS Designation,
    CONVERT(varchar(10), t.DateOffice, 103) AS PerformanceDate, t.DateOffice, t.ShiftAttended AS Shift,
    CONVERT(varchar(5), t.ShiftStartTime, 108) AS ShiftStartTime, CONVERT(varchar(5), t.ShiftEndTime, 108) AS ShiftEndTime,
    CONVERT(varchar(5), t.In1, 108) AS InTime, CONVERT(varchar(5), t.Out1, 108) AS LunchOut, CONVERT(varchar(5), t.In2, 108) AS LunchIn, CONVERT(varchar(5), t.Out2, 108) AS OutTime,
    dbo.ConvertTime(t.HoursWorked) AS HoursWorks, t.Status, dbo.ConvertTime(t.EarlyArrival) AS EarlyArrival, dbo.ConvertTime(t.LateArrival) AS LateArrival,
    dbo.ConvertTime(t.EarlyDeparture) AS EarlyDeparture, dbo.ConvertTime(t.ExcLunchHours) AS ExcessLuncHour, dbo.ConvertTime(t.OtDuration) AS OTDuration, t.OtAmount AS OTAmount,
    dbo.ConvertTime(t.OsDuration) AS OverStay, t.LeaveCode AS Leave, t.PresentValue, t.AbsentValue, t.LeaveValue, t.Holiday_Value, t.Wo_Value, t.Remark
FROM Tran_Attendance t
JOIN Mst_Employee e ON e.EmpId = t.EmpId
JOIN Temp_EmpId x ON x.EmpId = e.EmpId
LEFT JOIN Mst_Company c ON c.CompanyId = e.CompanyId
LEFT JOIN Mst_Branch b ON b.BranchId = e.BranchId
LEFT JOIN Mst_Department d ON d.DeptId = e.DeptId
LEFT JOIN Mst_Designation g ON g.DesigId = e.DesigId
WHERE CONVERT(char(10), t.DateOffice, 112) BETWEEN CONVERT(char(10), @fordate, 112) AND CONVERT(char(10), @todate, 112)
  AND t.PresentValue > 0
ORDER BY e.EmpName, t.DateOffice
GO

-- Late arrivals over the period.
CREATE PROCEDURE [dbo].[Select_latearrival]
    @fordate smalldatetime,
    @todate smalldatetime
AS
SET NOCOUNT ON
SELECT e.EmpId, e.EmpCode AS PayCode, e.CardNo, e.EmpName AS EmployeeName, e.EmpName, c.CompanyName, b.Branch_Name, d.Dept_Name AS Department, g.Desig_Name AS Designation,
    CONVERT(varchar(10), t.DateOffice, 103) AS PerformanceDate, t.DateOffice, t.ShiftAttended AS Shift,
    CONVERT(varchar(5), t.ShiftStartTime, 108) AS ShiftStartTime, CONVERT(varchar(5), t.ShiftEndTime, 108) AS ShiftEndTime,
    CONVERT(varchar(5), t.In1, 108) AS InTime, CONVERT(varchar(5), t.Out1, 108) AS LunchOut, CONVERT(varchar(5), t.In2, 108) AS LunchIn, CONVERT(varchar(5), t.Out2, 108) AS OutTime,
    dbo.ConvertTime(t.HoursWorked) AS HoursWorks, t.Status, dbo.ConvertTime(t.EarlyArrival) AS EarlyArrival, dbo.ConvertTime(t.LateArrival) AS LateArrival,
    dbo.ConvertTime(t.EarlyDeparture) AS EarlyDeparture, dbo.ConvertTime(t.ExcLunchHours) AS ExcessLuncHour, dbo.ConvertTime(t.OtDuration) AS OTDuration, t.OtAmount AS OTAmount,
    dbo.ConvertTime(t.OsDuration) AS OverStay, t.LeaveCode AS Leave, t.PresentValue, t.AbsentValue, t.LeaveValue, t.Holiday_Value, t.Wo_Value, t.Remark
FROM Tran_Attendance t
JOIN Mst_Employee e ON e.EmpId = t.EmpId
JOIN Temp_EmpId x ON x.EmpId = e.EmpId
LEFT JOIN Mst_Company c ON c.CompanyId = e.CompanyId
LEFT JOIN Mst_Branch b ON b.BranchId = e.BranchId
LEFT JOIN Mst_Department d ON d.DeptId = e.DeptId
LEFT JOIN Mst_Designation g ON g.DesigId = e.DesigId
WHERE CONVERT(char(10), t.DateOffice, 112) BETWEEN CONVERT(char(10), @fordate, 112) AND CONVERT(char(10), @todate, 112)
  AND t.LateArrival > 0
ORDER BY e.EmpName, t.DateOffice
GO

-- Early departures over the period.
CREATE PROCEDURE [dbo].[Select_MonthlyEarlydeparture]
    @fordate smalldatetime,
    @todate smalldatetime
AS
SET NOCOUNT ON
SELECT e.EmpId, e.EmpCode AS PayCode, e.CardNo, e.EmpName AS EmployeeName, e.EmpName, c.CompanyName, b.Branch_Name, d.Dept_Name AS Department, g.Desig_Name AS Designation,
    CONVERT(varchar(10), t.DateOffice, 103) AS PerformanceDate, t.DateOffice, t.ShiftAttended AS Shift,
    CONVERT(varchar(5), t.ShiftStartTime, 108) AS ShiftStartTime, CONVERT(varchar(5), t.ShiftEndTime, 108) AS ShiftEndTime,
    CONVERT(varchar(5), t.In1, 108) AS InTime, CONVERT(varchar(5), t.Out1, 108) AS LunchOut, CONVERT(varchar(5), t.In2, 108) AS LunchIn, CONVERT(varchar(5), t.Out2, 108) AS OutTime,
    dbo.ConvertTime(t.HoursWorked) AS HoursWorks, t.Status, dbo.ConvertTime(t.EarlyArrival) AS EarlyArrival, dbo.ConvertTime(t.LateArrival) AS LateArrival,
    dbo.ConvertTime(t.EarlyDeparture) AS EarlyDeparture, dbo.ConvertTime(t.ExcLunchHours) AS ExcessLuncHour, dbo.ConvertTime(t.OtDuration) AS OTDuration, t.OtAmount AS OTAmount,
    dbo.ConvertTime(t.OsDuration) AS OverStay, t.LeaveCode AS Leave, t.PresentValue, t.AbsentValue, t.LeaveValue, t.Holiday_Value, t.Wo_Value, t.Remark
FROM Tran_Attendance t
JOIN Mst_Employee e ON e.EmpId = t.EmpId
JOIN Temp_EmpId x ON x.EmpId = e.EmpId
LEFT JOIN Mst_Company c ON c.CompanyId = e.CompanyId
LEFT JOIN Mst_Branch b ON b.BranchId = e.BranchId
LEFT JOIN Mst_Department d ON d.DeptId = e.DeptId
LEFT JOIN Mst_Designation g ON g.DesigId = e.DesigId
WHERE CONVERT(char(10), t.DateOffice, 112) BETWEEN CONVERT(char(10), @fordate, 112) AND CONVERT(char(10), @todate, 112)
  AND t.EarlyDeparture > 0
ORDER BY e.EmpName, t.DateOffice
GO

-- Miss punches over the period.
CREATE PROCEDURE [dbo].[Select_MonthlyMissPunch]
    @fordate smalldatetime,
    @todate smalldatetime
AS
SET NOCOUNT ON
SELECT e.EmpId, e.EmpCode AS PayCode, e.CardNo, e.EmpName AS EmployeeName, e.EmpName, c.CompanyName, b.Branch_Name, d.Dept_Name AS Department, g.Desig_Name AS Designation,
    CONVERT(varchar(10), t.DateOffice, 103) AS PerformanceDate, t.DateOffice, t.ShiftAttended AS Shift,
    CONVERT(varchar(5), t.ShiftStartTime, 108) AS ShiftStartTime, CONVERT(varchar(5), t.ShiftEndTime, 108) AS ShiftEndTime,
    CONVERT(varchar(5), t.In1, 108) AS InTime, CONVERT(varchar(5), t.Out1, 108) AS LunchOut, CONVERT(varchar(5), t.In2, 108) AS LunchIn, CONVERT(varchar(5), t.Out2, 108) AS OutTime,
    dbo.ConvertTime(t.HoursWorked) AS HoursWorks, t.Status, dbo.ConvertTime(t.EarlyArrival) AS EarlyArrival, dbo.ConvertTime(t.LateArrival) AS LateArrival,
    dbo.ConvertTime(t.EarlyDeparture) AS EarlyDeparture, dbo.ConvertTime(t.ExcLunchHours) AS ExcessLuncHour, dbo.ConvertTime(t.OtDuration) AS OTDuration, t.OtAmount AS OTAmount,
    dbo.ConvertTime(t.OsDuration) AS OverStay, t.LeaveCode AS Leave, t.PresentValue, t.AbsentValue, t.LeaveValue, t.Holiday_Value, t.Wo_Value, t.Remark
FROM Tran_Attendance t
JOIN Mst_Employee e ON e.EmpId = t.EmpId
JOIN Temp_EmpId x ON x.EmpId = e.EmpId
LEFT JOIN Mst_Company c ON c.CompanyId = e.CompanyId
LEFT JOIN Mst_Branch b ON b.BranchId = e.BranchId
LEFT JOIN Mst_Department d ON d.DeptId = e.DeptId
LEFT JOIN Mst_Designation g ON g.DesigId = e.DesigId
WHERE CONVERT(char(10), t.DateOffice, 112) BETWEEN CONVERT(char(10), @fordate, 112) AND CONVERT(char(10), @todate, 112)
  AND ((t.In1 IS NULL AND t.Out2 IS NOT NULL) OR (t.In1 IS NOT NULL AND t.Out2 IS NULL))
ORDER BY e.EmpName, t.DateOffice
GO

-- Overtime over the period.
CREATE PROCEDURE [dbo].[Select_MonthlyOTSummary]
    @fordate smalldatetime,
    @todate smalldatetime
AS
SET NOCOUNT ON
SELECT e.EmpId, e.EmpCode AS PayCode, e.CardNo, e.EmpName AS EmployeeName, e.EmpName, c.CompanyName, b.Branch_Name, d.Dept_Name AS Department, g.Desig_Name AS Designation,
    CONVERT(varchar(10), t.DateOffice, 103) AS PerformanceDate, t.DateOffice, t.ShiftAttended AS Shift,
    CONVERT(varchar(5), t.ShiftStartTime, 108) AS ShiftStartTime, CONVERT(varchar(5), t.ShiftEndTime, 108) AS ShiftEndTime,
    CONVERT(varchar(5), t.In1, 108) AS InTime, CONVERT(varchar(5), t.Out1, 108) AS LunchOut, CONVERT(varchar(5), t.In2, 108) AS LunchIn, CONVERT(varchar(5), t.Out2, 108) AS OutTime,
    dbo.ConvertTime(t.HoursWorked) AS HoursWorks, t.Status, dbo.ConvertTime(t.EarlyArrival) AS EarlyArrival, dbo.ConvertTime(t.LateArrival) AS LateArrival,
    dbo.ConvertTime(t.EarlyDeparture) AS EarlyDeparture, dbo.ConvertTime(t.ExcLunchHours) AS ExcessLuncHour, dbo.ConvertTime(t.OtDuration) AS OTDuration, t.OtAmount AS OTAmount,
    dbo.ConvertTime(t.OsDuration) AS OverStay, t.LeaveCode AS Leave, t.PresentValue, t.AbsentValue, t.LeaveValue, t.Holiday_Value, t.Wo_Value, t.Remark
FROM Tran_Attendance t
JOIN Mst_Employee e ON e.EmpId = t.EmpId
JOIN Temp_EmpId x ON x.EmpId = e.EmpId
LEFT JOIN Mst_Company c ON c.CompanyId = e.CompanyId
LEFT JOIN Mst_Branch b ON b.BranchId = e.BranchId
LEFT JOIN Mst_Department d ON d.DeptId = e.DeptId
LEFT JOIN Mst_Designation g ON g.DesigId = e.DesigId
WHERE CONVERT(char(10), t.DateOffice, 112) BETWEEN CONVERT(char(10), @fordate, 112) AND CONVERT(char(10), @todate, 112)
  AND t.OtDuration > 0
ORDER BY e.EmpName, t.DateOffice
GO

-- Days with a punch entered by hand over the period.
CREATE PROCEDURE [dbo].[Select_MonthlyManualPunch]
    @fordate smalldatetime,
    @todate smalldatetime
AS
SET NOCOUNT ON
SELECT e.EmpId, e.EmpCode AS PayCode, e.CardNo, e.EmpName AS EmployeeName, e.EmpName, c.CompanyName, b.Branch_Name, d.Dept_Name AS Department, g.Desig_Name AS Designation,
    CONVERT(varchar(10), t.DateOffice, 103) AS PerformanceDate, t.DateOffice, t.ShiftAttended AS Shift,
    CONVERT(varchar(5), t.ShiftStartTime, 108) AS ShiftStartTime, CONVERT(varchar(5), t.ShiftEndTime, 108) AS ShiftEndTime,
    CONVERT(varchar(5), t.In1, 108) AS InTime, CONVERT(varchar(5), t.Out1, 108) AS LunchOut, CONVERT(varchar(5), t.In2, 108) AS LunchIn, CONVERT(varchar(5), t.Out2, 108) AS OutTime,
    dbo.ConvertTime(t.HoursWorked) AS HoursWorks, t.Status, dbo.ConvertTime(t.EarlyArrival) AS EarlyArrival, dbo.ConvertTime(t.LateArrival) AS LateArrival,
    dbo.ConvertTime(t.EarlyDeparture) AS EarlyDeparture, dbo.ConvertTime(t.ExcLunchHours) AS ExcessLuncHour, dbo.ConvertTime(t.OtDuration) AS OTDuration, t.OtAmount AS OTAmount,
    dbo.ConvertTime(t.OsDuration) AS OverStay, t.LeaveCode AS Leave, t.PresentValue, t.AbsentValue, t.LeaveValue, t.Holiday_Value, t.Wo_Value, t.Remark
FROM Tran_Attendance t
JOIN Mst_Employee e ON e.EmpId = t.EmpId
JOIN Temp_EmpId x ON x.EmpId = e.EmpId
LEFT JOIN Mst_Company c ON c.CompanyId = e.CompanyId
LEFT JOIN Mst_Branch b ON b.BranchId = e.BranchId
LEFT JOIN Mst_Department d ON d.DeptId = e.DeptId
LEFT JOIN Mst_Designation g ON g.DesigId = e.DesigId
WHERE CONVERT(char(10), t.DateOffice, 112) BETWEEN CONVERT(char(10), @fordate, 112) AND CONVERT(char(10), @todate, 112)
  AND (t.In1Mannual = 'Y' OR t.In2Mannual = 'Y' OR t.Out1Mannual = 'Y' OR t.Out2Mannual = 'Y')
ORDER BY e.EmpName, t.DateOffice
GO

CREATE PROCEDURE [dbo].[Select_Tran_Attendance_ByDateAndEmpcode]
    @EmpId nvarchar(50),
    @ByDate smalldatetime
AS
SET NOCOUNT ON
SELECT t.* FROM Tran_Attendance t JOIN Mst_Employee e ON e.EmpId = t.EmpId
WHERE e.EmpCode = @EmpId AND CONVERT(char(10), t.DateOffice, 112) = CONVERT(char(10), @ByDate, 112)
GO

CREATE PROCEDURE [dbo].[GetTran_Attendance]
    @Empid int
AS
SET NOCOUNT ON
SELECT * FROM Tran_Attendance WHERE EmpId = @Empid ORDER BY DateOffice
GO

-- The roster of an employee between two dates (Roaster_Shift passes them in order).
CREATE PROCEDURE [dbo].[Select_All_DutyReg]
    @FromDate datetime,
    @ToDate datetime,
    @EmpId int
AS
SET NOCOUNT ON
SELECT RowId, EmpId, DateOffice, Shift, ShiftAttended, Status FROM Tran_Attendance
WHERE EmpId = @EmpId AND CONVERT(char(10), DateOffice, 112) BETWEEN CONVERT(char(10), @FromDate, 112) AND CONVERT(char(10), @ToDate, 112)
ORDER BY DateOffice
GO

-- The day's attendance, by the date as the report page passes it.
CREATE PROCEDURE [dbo].[Select_DailyPunchingReport]
    @fordate datetime
AS
SET NOCOUNT ON
SELECT e.EmpId, e.EmpCode AS PayCode, e.CardNo, e.EmpName AS EmployeeName, e.EmpName, c.CompanyName, b.Branch_Name, d.Dept_Name AS Department, g.Desig_Name AS Designation,
    CONVERT(varchar(10), t.DateOffice, 103) AS PerformanceDate, t.DateOffice, t.ShiftAttended AS Shift,
    CONVERT(varchar(5), t.ShiftStartTime, 108) AS ShiftStartTime, CONVERT(varchar(5), t.ShiftEndTime, 108) AS ShiftEndTime,
    CONVERT(varchar(5), t.In1, 108) AS InTime, CONVERT(varchar(5), t.Out1, 108) AS LunchOut, CONVERT(varchar(5), t.In2, 108) AS LunchIn, CONVERT(varchar(5), t.Out2, 108) AS OutTime,
    dbo.ConvertTime(t.HoursWorked) AS HoursWorks, t.Status, dbo.ConvertTime(t.EarlyArrival) AS EarlyArrival, dbo.ConvertTime(t.LateArrival) AS LateArrival,
    dbo.ConvertTime(t.EarlyDeparture) AS EarlyDeparture, dbo.ConvertTime(t.ExcLunchHours) AS ExcessLuncHour, dbo.ConvertTime(t.OtDuration) AS OTDuration, t.OtAmount AS OTAmount,
    dbo.ConvertTime(t.OsDuration) AS OverStay, t.LeaveCode AS Leave, t.PresentValue, t.AbsentValue, t.LeaveValue, t.Holiday_Value, t.Wo_Value, t.Remark
FROM Tran_Attendance t
JOIN Mst_Employee e ON e.EmpId = t.EmpId
JOIN Temp_EmpId x ON x.EmpId = e.EmpId
LEFT JOIN Mst_Company c ON c.CompanyId = e.CompanyId
LEFT JOIN Mst_Branch b ON b.BranchId = e.BranchId
LEFT JOIN Mst_Department d ON d.DeptId = e.DeptId
LEFT JOIN Mst_Designation g ON g.DesigId = e.DesigId
WHERE CONVERT(char(10), t.DateOffice, 112) = CONVERT(char(10), @fordate, 112)
ORDER BY e.EmpName
GO

-- Puts employees (EmpIds separated by '|') on a shift for a range of days.
CREATE PROCEDURE [dbo].[UpdateShiftDateRange]
    @fromdate datetime,
    @todate datetime,
    @shiftCode char(10),
    @KeywordList nvarchar(1000)
AS
SET NOCOUNT ON
UPDATE Tran_Attendance SET Shift = RTRIM(@shiftCode), ShiftAttended = RTRIM(@shiftCode)
WHERE CONVERT(char(10), DateOffice, 112) BETWEEN CONVERT(char(10), @fromdate, 112) AND CONVERT(char(10), @todate, 112)
  AND EmpId IN (SELECT Item FROM dbo.SplitString(@KeywordList, '|') WHERE LEN(Item) > 0)
GO

-- Punches as recorded, over the period.
CREATE PROCEDURE [dbo].[Select_DailyMachinePunch]
    @fordate smalldatetime,
    @todate smalldatetime
AS
SET NOCOUNT ON
SELECT e.EmpId, e.EmpCode AS PayCode, e.CardNo, e.EmpName AS EmployeeName, c.CompanyName, b.Branch_Name, d.Dept_Name AS Department, g.Desig_Name AS Designation,
    CONVERT(varchar(10), p.PunchDatetime, 103) AS PunchDate, CONVERT(varchar(8), p.PunchDatetime, 108) AS PunchTime, p.PunchDatetime, p.MachineNo, p.IsManual, p.DeviceIp_SRNo, p.remark
FROM Tran_MachineRawPunch p
JOIN Mst_Employee e ON e.CardNo = p.CardNo
JOIN Temp_EmpId x ON x.EmpId = e.EmpId
LEFT JOIN Mst_Company c ON c.CompanyId = e.CompanyId
LEFT JOIN Mst_Branch b ON b.BranchId = e.BranchId
LEFT JOIN Mst_Department d ON d.DeptId = e.DeptId
LEFT JOIN Mst_Designation g ON g.DesigId = e.DesigId
WHERE CONVERT(char(10), p.PunchDatetime, 112) BETWEEN CONVERT(char(10), @fordate, 112) AND CONVERT(char(10), @todate, 112)
ORDER BY e.EmpName, p.PunchDatetime
GO

-- Punches as recorded, over the period.
CREATE PROCEDURE [dbo].[Select_MonthlyMachinePunch]
    @fordate smalldatetime,
    @todate smalldatetime
AS
SET NOCOUNT ON
SELECT e.EmpId, e.EmpCode AS PayCode, e.CardNo, e.EmpName AS EmployeeName, c.CompanyName, b.Branch_Name, d.Dept_Name AS Department, g.Desig_Name AS Designation,
    CONVERT(varchar(10), p.PunchDatetime, 103) AS PunchDate, CONVERT(varchar(8), p.PunchDatetime, 108) AS PunchTime, p.PunchDatetime, p.MachineNo, p.IsManual, p.DeviceIp_SRNo, p.remark
FROM Tran_MachineRawPunch p
JOIN Mst_Employee e ON e.CardNo = p.CardNo
JOIN Temp_EmpId x ON x.EmpId = e.EmpId
LEFT JOIN Mst_Company c ON c.CompanyId = e.CompanyId
LEFT JOIN Mst_Branch b ON b.BranchId = e.BranchId
LEFT JOIN Mst_Department d ON d.DeptId = e.DeptId
LEFT JOIN Mst_Designation g ON g.DesigId = e.DesigId
WHERE CONVERT(char(10), p.PunchDatetime, 112) BETWEEN CONVERT(char(10), @fordate, 112) AND CONVERT(char(10), @todate, 112)
ORDER BY e.EmpName, p.PunchDatetime
GO

-- Punches as recorded, over the period.
CREATE PROCEDURE [dbo].[Select_Monthly_MAchinePunch]
    @fordate smalldatetime,
    @todate smalldatetime
AS
SET NOCOUNT ON
SELECT e.EmpId, e.EmpCode AS PayCode, e.CardNo, e.EmpName AS EmployeeName, c.CompanyName, b.Branch_Name, d.Dept_Name AS Department, g.Desig_Name AS Designation,
    CONVERT(varchar(10), p.PunchDatetime, 103) AS PunchDate, CONVERT(varchar(8), p.PunchDatetime, 108) AS PunchTime, p.PunchDatetime, p.MachineNo, p.IsManual, p.DeviceIp_SRNo, p.remark
FROM Tran_MachineRawPunch p
JOIN Mst_Employee e ON e.CardNo = p.CardNo
JOIN Temp_EmpId x ON x.EmpId = e.EmpId
LEFT JOIN Mst_Company c ON c.CompanyId = e.CompanyId
LEFT JOIN Mst_Branch b ON b.BranchId = e.BranchId
LEFT JOIN Mst_Department d ON d.DeptId = e.DeptId
LEFT JOIN Mst_Designation g ON g.DesigId = e.DesigId
WHERE CONVERT(char(10), p.PunchDatetime, 112) BETWEEN CONVERT(char(10), @fordate, 112) AND CONVERT(char(10), @todate, 112)
ORDER BY e.EmpName, p.PunchDatetime
GO

-- Punches as recorded, over the period.
CREATE PROCEDURE [dbo].[Select_MachinerawData]
    @fordate smalldatetime,
    @todate smalldatetime
AS
SET NOCOUNT ON
SELECT e.EmpId, e.EmpCode AS PayCode, e.CardNo, e.EmpName AS EmployeeName, c.CompanyName, b.Branch_Name, d.Dept_Name AS Department, g.Desig_Name AS Designation,
    CONVERT(varchar(10), p.PunchDatetime, 103) AS PunchDate, CONVERT(varchar(8), p.PunchDatetime, 108) AS PunchTime, p.PunchDatetime, p.MachineNo, p.IsManual, p.DeviceIp_SRNo, p.remark
FROM Tran_MachineRawPunch p
JOIN Mst_Employee e ON e.CardNo = p.CardNo
JOIN Temp_EmpId x ON x.EmpId = e.EmpId
LEFT JOIN Mst_Company c ON c.CompanyId = e.CompanyId
LEFT JOIN Mst_Branch b ON b.BranchId = e.BranchId
LEFT JOIN Mst_Department d ON d.DeptId = e.DeptId
LEFT JOIN Mst_Designation g ON g.DesigId = e.DesigId
WHERE CONVERT(char(10), p.PunchDatetime, 112) BETWEEN CONVERT(char(10), @fordate, 112) AND CONVERT(char(10), @todate, 112)
ORDER BY e.EmpName, p.PunchDatetime
GO

-- Punches entered by hand, over the period.
CREATE PROCEDURE [dbo].[Select_DailyManuualPunch]
    @fordate smalldatetime,
    @todate smalldatetime
AS
SET NOCOUNT ON
SELECT e.EmpId, e.EmpCode AS PayCode, e.CardNo, e.EmpName AS EmployeeName, c.CompanyName, b.Branch_Name, d.Dept_Name AS Department, g.Desig_Name AS Designation,
    CONVERT(varchar(10), p.PunchDatetime, 103) AS PunchDate, CONVERT(varchar(8), p.PunchDatetime, 108) AS PunchTime, p.PunchDatetime, p.MachineNo, p.IsManual, p.DeviceIp_SRNo, p.remark
FROM Tran_MachineRawPunch p
JOIN Mst_Employee e ON e.CardNo = p.CardNo
JOIN Temp_EmpId x ON x.EmpId = e.EmpId
LEFT JOIN Mst_Company c ON c.CompanyId = e.CompanyId
LEFT JOIN Mst_Branch b ON b.BranchId = e.BranchId
LEFT JOIN Mst_Department d ON d.DeptId = e.DeptId
LEFT JOIN Mst_Designation g ON g.DesigId = e.DesigId
WHERE CONVERT(char(10), p.PunchDatetime, 112) BETWEEN CONVERT(char(10), @fordate, 112) AND CONVERT(char(10), @todate, 112)
  AND p.IsManual <> 'N'
ORDER BY e.EmpName, p.PunchDatetime
GO

-- Punches entered by hand, over the period.
CREATE PROCEDURE [dbo].[Select_ManualPunch]
    @fordate smalldatetime,
    @todate smalldatetime
AS
SET NOCOUNT ON
SELECT e.EmpId, e.EmpCode AS PayCode, e.CardNo, e.EmpName AS EmployeeName, c.CompanyName, b.Branch_Name, d.Dept_Name AS Department, g.Desig_Name AS Designation,
    CONVERT(varchar(10), p.PunchDatetime, 103) AS PunchDate, CONVERT(varchar(8), p.PunchDatetime, 108) AS PunchTime, p.PunchDatetime, p.MachineNo, p.IsManual, p.DeviceIp_SRNo, p.remark
FROM Tran_MachineRawPunch p
JOIN Mst_Employee e ON e.CardNo = p.CardNo
JOIN Temp_EmpId x ON x.EmpId = e.EmpId
LEFT JOIN Mst_Company c ON c.CompanyId = e.CompanyId
LEFT JOIN Mst_Branch b ON b.BranchId = e.BranchId
LEFT JOIN Mst_Department d ON d.DeptId = e.DeptId
LEFT JOIN Mst_Designation g ON g.DesigId = e.DesigId
WHERE CONVERT(char(10), p.PunchDatetime, 112) BETWEEN CONVERT(char(10), @fordate, 112) AND CONVERT(char(10), @todate, 112)
  AND p.IsManual <> 'N'
ORDER BY e.EmpName, p.PunchDatetime
GO

-- The day's head-counts by department.
CREATE PROCEDURE [dbo].[Select_DailyDeptSummaryReport]
    @fordate smalldatetime
AS
SET NOCOUNT ON
SELECT d.Dept_Name AS Department, COUNT(DISTINCT e.EmpId) AS TotalEmployee,
    SUM(ISNULL(t.PresentValue, 0)) AS Present, SUM(ISNULL(t.AbsentValue, 0)) AS Absent, SUM(ISNULL(t.LeaveValue, 0)) AS Leave,
    SUM(ISNULL(t.Wo_Value, 0)) AS WeeklyOff, SUM(ISNULL(t.Holiday_Value, 0)) AS Holiday,
    SUM(CASE WHEN t.LateArrival > 0 THEN 1 ELSE 0 END) AS Late, dbo.ConvertTime(SUM(ISNULL(t.OtDuration, 0))) AS OTDuration
FROM Tran_Attendance t
JOIN Mst_Employee e ON e.EmpId = t.EmpId
JOIN Temp_EmpId x ON x.EmpId = e.EmpId
LEFT JOIN Mst_Company c ON c.CompanyId = e.CompanyId
LEFT JOIN Mst_Branch b ON b.BranchId = e.BranchId
LEFT JOIN Mst_Department d ON d.DeptId = e.DeptId
LEFT JOIN Mst_Designation g ON g.DesigId = e.DesigId
WHERE CONVERT(char(10), t.DateOffice, 112) = CONVERT(char(10), @fordate, 112)
GROUP BY d.Dept_Name
ORDER BY d.Dept_Name
GO

-- Head-counts over the period by department.
CREATE PROCEDURE [dbo].[Select_MonthlyDeptSummaryReport]
    @fordate smalldatetime,
    @todate smalldatetime
AS
SET NOCOUNT ON
SELECT d.Dept_Name AS Department, COUNT(DISTINCT e.EmpId) AS TotalEmployee,
    SUM(ISNULL(t.PresentValue, 0)) AS Present, SUM(ISNULL(t.AbsentValue, 0)) AS Absent, SUM(ISNULL(t.LeaveValue, 0)) AS Leave,
    SUM(ISNULL(t.Wo_Value, 0)) AS WeeklyOff, SUM(ISNULL(t.Holiday_Value, 0)) AS Holiday,
    SUM(CASE WHEN t.LateArrival > 0 THEN 1 ELSE 0 END) AS Late, dbo.ConvertTime(SUM(ISNULL(t.OtDuration, 0))) AS OTDuration
FROM Tran_Attendance t
JOIN Mst_Employee e ON e.EmpId = t.EmpId
JOIN Temp_EmpId x ON x.EmpId = e.EmpId
LEFT JOIN Mst_Company c ON c.CompanyId = e.CompanyId
LEFT JOIN Mst_Branch b ON b.BranchId = e.BranchId
LEFT JOIN Mst_Department d ON d.DeptId = e.DeptId
LEFT JOIN Mst_Designation g ON g.DesigId = e.DesigId
WHERE CONVERT(char(10), t.DateOffice, 112) BETWEEN CONVERT(char(10), @fordate, 112) AND CONVERT(char(10), @todate, 112)
GROUP BY d.Dept_Name
ORDER BY d.Dept_Name
GO

-- Totals of each employee over the period, with three leave codes.
CREATE PROCEDURE [dbo].[Select_MonthlySummaryReport]
    @frdt smalldatetime,
    @trdt smalldatetime,
    @leave1 nvarchar(5),
    @leave2 nvarchar(5),
    @leave3 nvarchar(5)
AS
SET NOCOUNT ON
SELECT e.EmpId, e.EmpCode AS PayCode, e.CardNo, e.EmpName AS EmployeeName, c.CompanyName, b.Branch_Name, d.Dept_Name AS Department, g.Desig_Name AS Designation,
    SUM(ISNULL(t.PresentValue, 0)) AS Present, SUM(ISNULL(t.AbsentValue, 0)) AS Absent, SUM(ISNULL(t.LeaveValue, 0)) AS Leave,
    SUM(ISNULL(t.Wo_Value, 0)) AS WeeklyOff, SUM(ISNULL(t.Holiday_Value, 0)) AS Holiday,
    SUM(CASE WHEN t.LateArrival > 0 THEN 1 ELSE 0 END) AS LateDays, dbo.ConvertTime(SUM(ISNULL(t.LateArrival, 0))) AS LateArrival,
    dbo.ConvertTime(SUM(ISNULL(t.EarlyDeparture, 0))) AS EarlyDeparture, dbo.ConvertTime(SUM(ISNULL(t.HoursWorked, 0))) AS HoursWorks,
    dbo.ConvertTime(SUM(ISNULL(t.OtDuration, 0))) AS OTDuration,
    SUM(CASE WHEN t.LeaveCode = @leave1 THEN t.LeaveValue ELSE 0 END) AS Leave1,
    SUM(CASE WHEN t.LeaveCode = @leave2 THEN t.LeaveValue ELSE 0 END) AS Leave2,
    SUM(CASE WHEN t.LeaveCode = @leave3 THEN t.LeaveValue ELSE 0 END) AS Leave3
FROM Tran_Attendance t
JOIN Mst_Employee e ON e.EmpId = t.EmpId
JOIN Temp_EmpId x ON x.EmpId = e.EmpId
LEFT JOIN Mst_Company c ON c.CompanyId = e.CompanyId
LEFT JOIN Mst_Branch b ON b.BranchId = e.BranchId
LEFT JOIN Mst_Department d ON d.DeptId = e.DeptId
LEFT JOIN Mst_Designation g ON g.DesigId = e.DesigId
WHERE CONVERT(char(10), t.DateOffice, 112) BETWEEN CONVERT(char(10), @frdt, 112) AND CONVERT(char(10), @trdt, 112)
GROUP BY e.EmpId, e.EmpCode, e.CardNo, e.EmpName, c.CompanyName, b.Branch_Name, d.Dept_Name, g.Desig_Name
ORDER BY e.EmpName
GO

-- The muster book: totals of each employee over the period, with three leave codes.
CREATE PROCEDURE [dbo].[Select_Monthly_MusterBookReport]
    @frdt smalldatetime,
    @trdt smalldatetime,
    @leave1 nvarchar(5),
    @leave2 nvarchar(5),
    @leave3 nvarchar(5)
AS
SET NOCOUNT ON
SELECT e.EmpId, e.EmpCode AS PayCode, e.CardNo, e.EmpName AS EmployeeName, c.CompanyName, b.Branch_Name, d.Dept_Name AS Department, g.Desig_Name AS Designation,
    SUM(ISNULL(t.PresentValue, 0)) AS Present, SUM(ISNULL(t.AbsentValue, 0)) AS Absent, SUM(ISNULL(t.LeaveValue, 0)) AS Leave,
    SUM(ISNULL(t.Wo_Value, 0)) AS WeeklyOff, SUM(ISNULL(t.Holiday_Value, 0)) AS Holiday,
    SUM(CASE WHEN t.LateArrival > 0 THEN 1 ELSE 0 END) AS LateDays, dbo.ConvertTime(SUM(ISNULL(t.LateArrival, 0))) AS LateArrival,
    dbo.ConvertTime(SUM(ISNULL(t.EarlyDeparture, 0))) AS EarlyDeparture, dbo.ConvertTime(SUM(ISNULL(t.HoursWorked, 0))) AS HoursWorks,
    dbo.ConvertTime(SUM(ISNULL(t.OtDuration, 0))) AS OTDuration,
    SUM(CASE WHEN t.LeaveCode = @leave1 THEN t.LeaveValue ELSE 0 END) AS Leave1,
    SUM(CASE WHEN t.LeaveCode = @leave2 THEN t.LeaveValue ELSE 0 END) AS Leave2,
    SUM(CASE WHEN t.LeaveCode = @leave3 THEN t.LeaveValue ELSE 0 END) AS Leave3
FROM Tran_Attendance t
JOIN Mst_Employee e ON e.EmpId = t.EmpId
JOIN Temp_EmpId x ON x.EmpId = e.EmpId
LEFT JOIN Mst_Company c ON c.CompanyId = e.CompanyId
LEFT JOIN Mst_Branch b ON b.BranchId = e.BranchId
LEFT JOIN Mst_Department d ON d.DeptId = e.DeptId
LEFT JOIN Mst_Designation g ON g.DesigId = e.DesigId
WHERE CONVERT(char(10), t.DateOffice, 112) BETWEEN CONVERT(char(10), @frdt, 112) AND CONVERT(char(10), @trdt, 112)
GROUP BY e.EmpId, e.EmpCode, e.CardNo, e.EmpName, c.CompanyName, b.Branch_Name, d.Dept_Name, g.Desig_Name
ORDER BY e.EmpName
GO

-- Totals of each employee over the period (@wstaff: workers or staff).
CREATE PROCEDURE [dbo].[Select_ExecSummaryReport]
    @frdt smalldatetime,
    @trdt smalldatetime,
    @wstaff char(4)
AS
SET NOCOUNT ON
SELECT e.EmpId, e.EmpCode AS PayCode, e.CardNo, e.EmpName AS EmployeeName, c.CompanyName, b.Branch_Name, d.Dept_Name AS Department, g.Desig_Name AS Designation,
    SUM(ISNULL(t.PresentValue, 0)) AS Present, SUM(ISNULL(t.AbsentValue, 0)) AS Absent, SUM(ISNULL(t.LeaveValue, 0)) AS Leave,
    SUM(ISNULL(t.Wo_Value, 0)) AS WeeklyOff, SUM(ISNULL(t.Holiday_Value, 0)) AS Holiday,
    SUM(CASE WHEN t.LateArrival > 0 THEN 1 ELSE 0 END) AS LateDays, dbo.ConvertTime(SUM(ISNULL(t.LateArrival, 0))) AS LateArrival,
    dbo.ConvertTime(SUM(ISNULL(t.EarlyDeparture, 0))) AS EarlyDeparture, dbo.ConvertTime(SUM(ISNULL(t.HoursWorked, 0))) AS HoursWorks,
    dbo.ConvertTime(SUM(ISNULL(t.OtDuration, 0))) AS OTDuration
FROM Tran_Attendance t
JOIN Mst_Employee e ON e.EmpId = t.EmpId
JOIN Temp_EmpId x ON x.EmpId = e.EmpId
LEFT JOIN Mst_Company c ON c.CompanyId = e.CompanyId
LEFT JOIN Mst_Branch b ON b.BranchId = e.BranchId
LEFT JOIN Mst_Department d ON d.DeptId = e.DeptId
LEFT JOIN Mst_Designation g ON g.DesigId = e.DesigId
WHERE CONVERT(char(10), t.DateOffice, 112) BETWEEN CONVERT(char(10), @frdt, 112) AND CONVERT(char(10), @trdt, 112)
  AND ISNULL(g.Desig_Name, '') LIKE '%' + RTRIM(ISNULL(@wstaff, '')) + '%'
GROUP BY e.EmpId, e.EmpCode, e.CardNo, e.EmpName, c.CompanyName, b.Branch_Name, d.Dept_Name, g.Desig_Name
ORDER BY e.EmpName
GO

-- Totals of each employee over the year.
CREATE PROCEDURE [dbo].[Select_YearlyAbsentReport]
    @Year smalldatetime
AS
SET NOCOUNT ON
SELECT e.EmpId, e.EmpCode AS PayCode, e.CardNo, e.EmpName AS EmployeeName, c.CompanyName, b.Branch_Name, d.Dept_Name AS Department, g.Desig_Name AS Designation,
    SUM(ISNULL(t.PresentValue, 0)) AS Present, SUM(ISNULL(t.AbsentValue, 0)) AS Absent, SUM(ISNULL(t.LeaveValue, 0)) AS Leave,
    SUM(ISNULL(t.Wo_Value, 0)) AS WeeklyOff, SUM(ISNULL(t.Holiday_Value, 0)) AS Holiday,
    SUM(CASE WHEN t.LateArrival > 0 THEN 1 ELSE 0 END) AS LateDays, dbo.ConvertTime(SUM(ISNULL(t.LateArrival, 0))) AS LateArrival,
    dbo.ConvertTime(SUM(ISNULL(t.EarlyDeparture, 0))) AS EarlyDeparture, dbo.ConvertTime(SUM(ISNULL(t.HoursWorked, 0))) AS HoursWorks,
    dbo.ConvertTime(SUM(ISNULL(t.OtDuration, 0))) AS OTDuration
FROM Tran_Attendance t
JOIN Mst_Employee e ON e.EmpId = t.EmpId
JOIN Temp_EmpId x ON x.EmpId = e.EmpId
LEFT JOIN Mst_Company c ON c.CompanyId = e.CompanyId
LEFT JOIN Mst_Branch b ON b.BranchId = e.BranchId
LEFT JOIN Mst_Department d ON d.DeptId = e.DeptId
LEFT JOIN Mst_Designation g ON g.DesigId = e.DesigId
WHERE YEAR(t.DateOffice) = YEAR(@Year)
GROUP BY e.EmpId, e.EmpCode, e.CardNo, e.EmpName, c.CompanyName, b.Branch_Name, d.Dept_Name, g.Desig_Name
ORDER BY e.EmpName
GO

-- Totals of each employee over the year.
CREATE PROCEDURE [dbo].[Select_YearlyPresentReport]
    @Year smalldatetime
AS
SET NOCOUNT ON
SELECT e.EmpId, e.EmpCode AS PayCode, e.CardNo, e.EmpName AS EmployeeName, c.CompanyName, b.Branch_Name, d.Dept_Name AS Department, g.Desig_Name AS Designation,
    SUM(ISNULL(t.PresentValue, 0)) AS Present, SUM(ISNULL(t.AbsentValue, 0)) AS Absent, SUM(ISNULL(t.LeaveValue, 0)) AS Leave,
    SUM(ISNULL(t.Wo_Value, 0)) AS WeeklyOff, SUM(ISNULL(t.Holiday_Value, 0)) AS Holiday,
    SUM(CASE WHEN t.LateArrival > 0 THEN 1 ELSE 0 END) AS LateDays, dbo.ConvertTime(SUM(ISNULL(t.LateArrival, 0))) AS LateArrival,
    dbo.ConvertTime(SUM(ISNULL(t.EarlyDeparture, 0))) AS EarlyDeparture, dbo.ConvertTime(SUM(ISNULL(t.HoursWorked, 0))) AS HoursWorks,
    dbo.ConvertTime(SUM(ISNULL(t.OtDuration, 0))) AS OTDuration
FROM Tran_Attendance t
JOIN Mst_Employee e ON e.EmpId = t.EmpId
JOIN Temp_EmpId x ON x.EmpId = e.EmpId
LEFT JOIN Mst_Company c ON c.CompanyId = e.CompanyId
LEFT JOIN Mst_Branch b ON b.BranchId = e.BranchId
LEFT JOIN Mst_Department d ON d.DeptId = e.DeptId
LEFT JOIN Mst_Designation g ON g.DesigId = e.DesigId
WHERE YEAR(t.DateOffice) = YEAR(@Year)
GROUP BY e.EmpId, e.EmpCode, e.CardNo, e.EmpName, c.CompanyName, b.Branch_Name, d.Dept_Name, g.Desig_Name
ORDER BY e.EmpName
GO

-- Breaks taken over the period.
CREATE PROCEDURE [dbo].[Select_monthlyBreakSummaryReport]
    @frdt smalldatetime,
    @trdt smalldatetime
AS
SET NOCOUNT ON
SELECT e.EmpCode AS PayCode, e.CardNo, e.EmpName AS EmployeeName, d.Dept_Name AS Department, CONVERT(varchar(10), t.DateOffice, 103) AS PerformanceDate, t.ShiftAttended AS ShiftCode,
    CONVERT(varchar(5), t.Break1Out, 108) AS Break1Out, CONVERT(varchar(5), t.Break1In, 108) AS Break1In,
    CONVERT(varchar(5), t.Break2Out, 108) AS Break2Out, CONVERT(varchar(5), t.Break2In, 108) AS Break2In,
    dbo.ConvertTime(DATEDIFF(MINUTE, t.Break1Out, t.Break1In)) AS Break1Duration, dbo.ConvertTime(DATEDIFF(MINUTE, t.Break2Out, t.Break2In)) AS Break2Duration
FROM Tran_Attendance t
JOIN Mst_Employee e ON e.EmpId = t.EmpId
JOIN Temp_EmpId x ON x.EmpId = e.EmpId
LEFT JOIN Mst_Department d ON d.DeptId = e.DeptId
WHERE CONVERT(char(10), t.DateOffice, 112) BETWEEN CONVERT(char(10), @frdt, 112) AND CONVERT(char(10), @trdt, 112)
ORDER BY e.EmpName, t.DateOffice
GO

-- Lunch taken over the period.
CREATE PROCEDURE [dbo].[Select_All_Temp_Lunch_Report_Print]
    @frdt smalldatetime,
    @trdt smalldatetime
AS
SET NOCOUNT ON
SELECT e.EmpCode AS PayCode, e.CardNo, e.EmpName AS EmployeeName, d.Dept_Name AS Department, CONVERT(varchar(10), t.DateOffice, 103) AS PerformanceDate,
    CONVERT(varchar(5), t.Out1, 108) AS LunchOut, CONVERT(varchar(5), t.In2, 108) AS LunchIn, dbo.ConvertTime(DATEDIFF(MINUTE, t.Out1, t.In2)) AS LunchDuration,
    dbo.ConvertTime(t.ExcLunchHours) AS ExcessLuncHour
FROM Tran_Attendance t
JOIN Mst_Employee e ON e.EmpId = t.EmpId
JOIN Temp_EmpId x ON x.EmpId = e.EmpId
LEFT JOIN Mst_Company c ON c.CompanyId = e.CompanyId
LEFT JOIN Mst_Branch b ON b.BranchId = e.BranchId
LEFT JOIN Mst_Department d ON d.DeptId = e.DeptId
LEFT JOIN Mst_Designation g ON g.DesigId = e.DesigId
WHERE CONVERT(char(10), t.DateOffice, 112) BETWEEN CONVERT(char(10), @frdt, 112) AND CONVERT(char(10), @trdt, 112) AND t.Out1 IS NOT NULL
ORDER BY e.EmpName, t.DateOffice
GO

-- Leave applications over the period.
CREATE PROCEDURE [dbo].[Select_LeaveDetail]
    @frdt smalldatetime,
    @trdt smalldatetime
AS
SET NOCOUNT ON
SELECT e.EmpCode AS PayCode, e.CardNo, e.EmpName AS EmployeeName, c.CompanyName, d.Dept_Name AS Department, lt.LTypeCode, lt.LTypeName,
    CONVERT(varchar(10), l.Fromdate, 103) AS FromDate, CONVERT(varchar(10), l.Todate, 103) AS ToDate, DATEDIFF(DAY, l.Fromdate, l.Todate) + 1 AS Days,
    l.Reason, l.ApprovedStatus, l.ApprovedBy, CONVERT(varchar(10), l.ApplicationDate, 103) AS ApplicationDate
FROM Mst_LeaveApplication l
JOIN Mst_Employee e ON e.EmpId = l.EmpId
JOIN Temp_EmpId x ON x.EmpId = e.EmpId
LEFT JOIN Mst_LeaveType lt ON lt.LeaveTypeId = l.Leaveid
LEFT JOIN Mst_Department d ON d.DeptId = e.DeptId
LEFT JOIN Mst_Company c ON c.CompanyId = e.CompanyId
WHERE CONVERT(char(10), l.Fromdate, 112) <= CONVERT(char(10), @trdt, 112) AND CONVERT(char(10), l.Todate, 112) >= CONVERT(char(10), @frdt, 112)
ORDER BY e.EmpName, l.Fromdate
GO

-- Leave taken day by day over the period (@FDate and @TDate as yyyyMMdd or any date text).
CREATE PROCEDURE [dbo].[Select_LeaveTransaction]
    @FDate nvarchar(10),
    @TDate nvarchar(10)
AS
SET NOCOUNT ON
SELECT e.EmpCode AS PayCode, e.CardNo, e.EmpName AS EmployeeName, d.Dept_Name AS Department, CONVERT(varchar(10), t.DateOffice, 103) AS LeaveDate, t.LeaveCode, t.LeaveValue
FROM Tran_Attendance t
JOIN Mst_Employee e ON e.EmpId = t.EmpId
JOIN Temp_EmpId x ON x.EmpId = e.EmpId
LEFT JOIN Mst_Company c ON c.CompanyId = e.CompanyId
LEFT JOIN Mst_Branch b ON b.BranchId = e.BranchId
LEFT JOIN Mst_Department d ON d.DeptId = e.DeptId
LEFT JOIN Mst_Designation g ON g.DesigId = e.DesigId
WHERE CONVERT(char(10), t.DateOffice, 112) BETWEEN CONVERT(char(10), CAST(@FDate AS datetime), 112) AND CONVERT(char(10), CAST(@TDate AS datetime), 112)
  AND t.LeaveValue > 0
ORDER BY e.EmpName, t.DateOffice
GO

-- Leave balance of each employee and leave type for a year: opening, taken, left.
CREATE PROCEDURE [dbo].[Select_YearlyLeaveBal]
    @Year int
AS
SET NOCOUNT ON
SELECT e.EmpCode AS PayCode, e.CardNo, e.EmpName AS EmployeeName, d.Dept_Name AS Department, o.LtypeCode, o.Opening,
    ISNULL((SELECT SUM(t.LeaveValue) FROM Tran_Attendance t WHERE t.EmpId = e.EmpId AND t.LeaveCode = o.LtypeCode AND YEAR(t.DateOffice) = @Year), 0) AS Taken,
    o.Opening - ISNULL((SELECT SUM(t.LeaveValue) FROM Tran_Attendance t WHERE t.EmpId = e.EmpId AND t.LeaveCode = o.LtypeCode AND YEAR(t.DateOffice) = @Year), 0) AS Balance
FROM Mst_LeaveOpening o
JOIN Mst_Employee e ON e.EmpId = o.EmpId
JOIN Temp_EmpId x ON x.EmpId = e.EmpId
LEFT JOIN Mst_Department d ON d.DeptId = e.DeptId
WHERE o.YearNo = @Year
ORDER BY e.EmpName, o.LtypeCode
GO

-- Pay slips of a month.
CREATE PROCEDURE [dbo].[Select_Tran_PaidSalaryDetailPrint1]
    @MonthNo int,
    @YearNo int
AS
SET NOCOUNT ON
SELECT a.EmpId, a.EmpName, a.FatherName, a.EmpCode, c.Desig_Name, d.Dept_Name, e.PFNo, e.ESINO, f.CompanyName,
    b.MonthNo, b.YearNo, b.MonthDay, b.Present, b.Absent, b.WeeklyOff, b.Holidays, b.PaidLeave, b.PayDays, b.Addtion1_Rate,
    b.Addition2_Rate, b.Addition3_Rate, b.Addition4_Rate, b.Addition5_Rate, b.Addition6_Rate, b.Addition7_Rate,
    b.Addition8_Rate, b.Addition9_Rate, b.Addition10_Rate,
    b.Addition1_Paid, b.Addition2_Paid, b.Addition3_Paid, b.Addition4_Paid, b.Addition5_Paid, b.Addition6_Paid, b.Addition7_Paid,
    b.Addition8_Paid, b.Addition9_Paid, b.Addition10_Paid, b.PF_Ded, b.EPF_Ded, b.ESI_Ded, b.PPF_Ded,
    b.Ded1_Rate, b.Ded2_Rate, b.Ded3_Rate, b.Ded4_Rate, b.Ded5_Rate, b.Ded1_Ded, b.Ded2_Ded, b.Ded3_Ded, b.Ded4_Ded, b.Ded5_Ded,
    b.FDed1, b.FDed2, b.FDed3, b.FDed4, b.FDed5,
    b.OTHours, b.OTRate, b.OTAmount, b.Tota_Earning, b.Total_Ded, b.NetPay, b.AmtInWord,
    f.Addition1, f.Addition2, f.Addition3, f.Addition4, f.Addition5, f.Addition6, f.Addition7, f.Addition8, f.Addition9, f.Addition10,
    f.Ded1, f.Ded2, f.Ded3, f.Ded4, f.Ded5, f.FDed1 AS CFDed1, f.FDed2 AS CFDed2, f.FDed3 AS CFDed3, f.FDed4 AS CFDed4, f.FDed5 AS CFDed5,
    b.TdsAmountVal, b.TdsRate, b.TdsAmt, b.LoanName
FROM Mst_Employee a
JOIN Tran_PaidSalaryDetail b ON b.EmpId = a.EmpId
JOIN Temp_EmpId te ON te.EmpId = a.EmpId
LEFT JOIN Mst_Designation c ON c.DesigId = a.DesigId
LEFT JOIN Mst_Department d ON d.DeptId = a.DeptId
LEFT JOIN Mst_SalaryDetail e ON e.EmpId = a.EmpId
LEFT JOIN Mst_Company f ON f.CompanyId = a.CompanyId
WHERE b.MonthNo = @MonthNo AND b.YearNo = @YearNo
ORDER BY a.EmpCode
GO

-- One employee's pay slip of a month, for mailing (the report pages rewrite it with ALTER).
CREATE PROCEDURE [dbo].[Select_Tran_PaidSalaryDetailPrint1sendmail]
    @MonthNo int,
    @YearNo int,
    @empid int
AS
SET NOCOUNT ON
SELECT a.EmpId, a.EmpName, a.FatherName, a.EmpCode, c.Desig_Name, d.Dept_Name, e.PFNo, e.ESINO, f.CompanyName,
    b.MonthNo, b.YearNo, b.MonthDay, b.Present, b.Absent, b.WeeklyOff, b.Holidays, b.PaidLeave, b.PayDays, b.Addtion1_Rate,
    b.Addition2_Rate, b.Addition3_Rate, b.Addition4_Rate, b.Addition5_Rate, b.Addition6_Rate, b.Addition7_Rate,
    b.Addition8_Rate, b.Addition9_Rate, b.Addition10_Rate,
    b.Addition1_Paid, b.Addition2_Paid, b.Addition3_Paid, b.Addition4_Paid, b.Addition5_Paid, b.Addition6_Paid, b.Addition7_Paid,
    b.Addition8_Paid, b.Addition9_Paid, b.Addition10_Paid, b.PF_Ded, b.EPF_Ded, b.ESI_Ded, b.PPF_Ded,
    b.Ded1_Rate, b.Ded2_Rate, b.Ded3_Rate, b.Ded4_Rate, b.Ded5_Rate, b.Ded1_Ded, b.Ded2_Ded, b.Ded3_Ded, b.Ded4_Ded, b.Ded5_Ded,
    b.FDed1, b.FDed2, b.FDed3, b.FDed4, b.FDed5,
    b.OTHours, b.OTRate, b.OTAmount, b.Tota_Earning, b.Total_Ded, b.NetPay, b.AmtInWord,
    f.Addition1, f.Addition2, f.Addition3, f.Addition4, f.Addition5, f.Addition6, f.Addition7, f.Addition8, f.Addition9, f.Addition10,
    f.Ded1, f.Ded2, f.Ded3, f.Ded4, f.Ded5, f.FDed1 AS CFDed1, f.FDed2 AS CFDed2, f.FDed3 AS CFDed3, f.FDed4 AS CFDed4, f.FDed5 AS CFDed5,
    b.TdsAmountVal, b.TdsRate, b.TdsAmt, b.LoanName
FROM Mst_Employee a
JOIN Tran_PaidSalaryDetail b ON b.EmpId = a.EmpId
JOIN Temp_EmpId te ON te.EmpId = a.EmpId
LEFT JOIN Mst_Designation c ON c.DesigId = a.DesigId
LEFT JOIN Mst_Department d ON d.DeptId = a.DeptId
LEFT JOIN Mst_SalaryDetail e ON e.EmpId = a.EmpId
LEFT JOIN Mst_Company f ON f.CompanyId = a.CompanyId
WHERE b.MonthNo = @MonthNo AND b.YearNo = @YearNo AND a.EmpId = @empid
ORDER BY a.EmpCode
GO

-- Tax deducted at source over the financial years @fYear to @TYear (April to March).
CREATE PROCEDURE [dbo].[Select_TDSReport_Print]
    @fYear int,
    @TYear int
AS
SET NOCOUNT ON
SELECT a.EmpId, a.EmpCode, a.EmpName, d.Dept_Name, f.CompanyName, b.MonthNo, b.YearNo, b.Tota_Earning, b.TdsAmountVal, b.TdsRate, b.TdsAmt, b.NetPay
FROM Mst_Employee a
JOIN Tran_PaidSalaryDetail b ON b.EmpId = a.EmpId
JOIN Temp_EmpId te ON te.EmpId = a.EmpId
LEFT JOIN Mst_Designation c ON c.DesigId = a.DesigId
LEFT JOIN Mst_Department d ON d.DeptId = a.DeptId
LEFT JOIN Mst_SalaryDetail e ON e.EmpId = a.EmpId
LEFT JOIN Mst_Company f ON f.CompanyId = a.CompanyId
WHERE (b.YearNo = @fYear AND b.MonthNo >= 4) OR (b.YearNo = @TYear AND b.MonthNo <= 3)
ORDER BY a.EmpCode, b.YearNo, b.MonthNo
GO

-- Other -------------------------------------------------------------------------------------------

-- Runs the query text it is given (the report pages' own queries).
CREATE PROCEDURE [dbo].[Select_GetQuery]
    @GetQry nvarchar(1000)
AS
SET NOCOUNT ON
EXEC (@GetQry)
GO

-- The minutes between each in and out of the daily in-out report.
CREATE PROCEDURE [dbo].[Update_All_In_Out_Table]
AS
SET NOCOUNT ON
UPDATE All_In_Out_Table SET Duration = DATEDIFF(MINUTE, intime, OutTime) WHERE intime IS NOT NULL AND OutTime IS NOT NULL
GO

-- Objects the code creates itself -----------------------------------------------------------------

-- The code makes each of these when a call fails and the SqlException's Message equals SQL Server's
-- text word for word (ex.Message == "Could not find stored procedure 'X'." ...). Under Mono the
-- Message holds each server error twice, so that comparison never holds and the object is never
-- made. They are made here instead, in the code's own text:
--   Process_Data_1                       001_TelreVo/src/Process_Data.CalculateAttendanceFast_New.cs:3241
--                                        (the same text at
--                                        019_DoNetDrive/src/Process_Data.CalculateAttendanceFast_New2025.cs:2937)
--   Process_Data_1_2                     001_TelreVo/src/Process_Data.CalculateAttendanceFast_New2025.cs:3141
--                                        (and :3159)
--   Insert_LoginNewram                   001_TelreVo/src/Android_New.asmx.cs:808
--   Insert_Tran_ManualPunch_New_2026_2   019_DoNetDrive/src/Database.cs:468 (and :423)
--   Third_PartyApi and its first row     019_DoNetDrive/src/Database.cs:459 and :461 (made there with
--                                        Insert_Tran_ManualPunch_New_2026_2, which reads it), with the columns
--                                        the code adds by ALTER TABLE and reads (txtJsonArrayName,
--                                        cboJsonType, txtJsonArrayLength, Lblvalue1, TxtValue1:
--                                        002_part/src/Manual_Punch.aspx.cs:113, :122, :994, :1005)
--   EmployeeBonus                        014_part/src/Bonus.aspx.cs:206
--   Tran_Attendance.allpunchs            nvarchar(4000) above, as the code widens it on a truncation
--                                        error (001_TelreVo/src/Process_Data.CalculateAttendanceFast_New2025.cs:3084,
--                                        Process_Data.cs:3141, Process_Data.CalculateAttendanceFast_New.cs:3191)

Create    PROCEDURE [dbo].[Process_Data_1] @Empid  Nvarchar(25),
@FromDate Nvarchar(25), @Todate  Nvarchar(25) , @temp   Nvarchar(10), @temp1 Nvarchar(10)
as begin
select  chkativelate, chkActiveEralygoing, txtLate1, txtLate2, txtLate3, txtLate4, cboLateded1, cboLateded2, cboLateded3, cboLateded4, txtEalry1, txtEalry2, txtEalry3, txtEalry4, cboEarlyded1, cboEarlyded2, cboEarlyded3, cboEarlyded4,
a.adminnotification, a.BranchId, a.EmailAddress, a.DeviceToken, a.type, a.empid, a.empname, b.LateSettingEnable, twoshiftinaday, s1.absentonsinglePunch, a.EmpCode, a.CardNo, Empname, a.phoneno, s1.shifttype as checkshift, a.OTimePoliceId, b.maxotsetting,
b.Maxotintmonth, IgnoreOTSetting, WorkHrCalc, Maxotintmonth, a.ShiftId, a.ShiftType, a.ShiftPatternId, a.IsAutoShift, a.Auto_Shifts, a.FirstOffDay, ShiftStartDate, b.LateHour, EarlyHour, b.DayMaxworkHour, b.PresentDuration, b.HalfDayWorkHour, b.HalfDayAbsentHour, b.RoundClock, b.TimeLoss, b.HalfDay, b.cl as ShortLeave, b.OverStay, b.OverTime, b.OTRate, b.RequiredPunch,
b.SinglePunchValue, s1.DuplidatePunchMin, s1.MaxEarlyComming, s1.MaxLateGoing, s1.MaxEarlyComming2, s1.MaxLateGoing2, s1.LunchDeductAccordingtopunch, s1.LunchDeduct_lunchbreakexceeds,
s1.MinPresentForWO, AWAasAAA, 'False' as HLAasAAA, otformula, b.OfficeTimePolicyName from Mst_Employee a, mst_shift s1, Mst_EmpOfficeTime b  where a.OTimePoliceId = b.OTimePoliceId and
(case when   len(ReginDate) > 8 then  DATEADD(DAY, 0, cast(ReginDate as datetime)) else DATEADD(DAY, 45, cast(GETDATE() as datetime)) end) >= cast(@Todate as date)
and a.shiftid = s1.shiftid and a.EmpId = @Empid
Select * from Sms_Api end
GO

Create    PROCEDURE [dbo].[Process_Data_1_2] @Empid  Nvarchar(25),   @FromDate Nvarchar(25), @Todate  Nvarchar(25) , @temp   Nvarchar(max), @temp1 Nvarchar(max), @temp2 Nvarchar(max),@temp3 Nvarchar(max)   as begin select  chkativelate, chkActiveEralygoing, txtLate1, txtLate2,  txtLate3, txtLate4, cboLateded1, cboLateded2, cboLateded3, cboLateded4, txtEalry1, txtEalry2, txtEalry3,txtEalry4, cboEarlyded1, cboEarlyded2, cboEarlyded3, cboEarlyded4, a.adminnotification, a.BranchId, a.EmailAddress, a.DeviceToken, a.type, a.empid, a.empname, b.LateSettingEnable, twoshiftinaday, s1.absentonsinglePunch, a.EmpCode, a.CardNo, Empname, a.phoneno, s1.shifttype as checkshift, a.OTimePoliceId, b.maxotsetting, b.Maxotintmonth, IgnoreOTSetting, WorkHrCalc, Maxotintmonth, a.ShiftId,   a.ShiftType, a.ShiftPatternId, a.IsAutoShift, a.Auto_Shifts, a.FirstOffDay, ShiftStartDate, b.LateHour, EarlyHour, b.DayMaxworkHour, b.PresentDuration, b.HalfDayWorkHour,b.HalfDayAbsentHour, b.RoundClock, b.TimeLoss, b.HalfDay, b.cl as ShortLeave, b.OverStay, b.OverTime, b.OTRate,  b.RequiredPunch,  b.SinglePunchValue,s1.DuplidatePunchMin, s1.MaxEarlyComming, s1.MaxLateGoing, s1.MaxEarlyComming2, s1.MaxLateGoing2, s1.LunchDeductAccordingtopunch, s1.LunchDeduct_lunchbreakexceeds, s1.MinPresentForWO, AWAasAAA,'False' as HLAasAAA, otformula, b.OfficeTimePolicyName from Mst_Employee a, mst_shift s1, Mst_EmpOfficeTime b  where a.OTimePoliceId = b.OTimePoliceId and(case when   len(ReginDate) > 8 then  DATEADD(DAY, 0, cast(ReginDate as datetime))  else DATEADD(DAY, 45, cast(GETDATE() as datetime)) end) >= cast(@Todate as date) and a.shiftid = s1.shiftid and a.EmpId = @Empid Select * from Sms_Api     EXEC(@temp) EXEC(@temp1)  EXEC(@temp2) EXEC(@temp3) end
GO

CREATE PROCEDURE [dbo].[Insert_LoginNewram]
    @username NVARCHAR(100),
    @pwd NVARCHAR(100),
    @loginname NVARCHAR(100)
AS
BEGIN
    SET NOCOUNT ON;

    SELECT
        '1' AS Status,
        'Admin' AS UserType,
        User_Name,
        CASE WHEN CHARINDEX('32', per) > 0 THEN '1' ELSE '0' END AS Per,
        DB_NAME() AS Catalog,
        '' AS ActiveGeo,
        'Admin login successful' AS Message,
        ISNULL(email, '') AS email,
        ISNULL(Mobile, '') AS Mobile
    FROM mst_user
    WHERE user_login_id = @username AND user_password = @pwd;

    IF @@ROWCOUNT = 0
    BEGIN
        SELECT
            '1' AS Status,
            'Emp' AS UserType,
            Empname AS User_Name,
            '0' AS Per,
            DB_NAME() AS Catalog,
            ISNULL(ActiveGeo, '') AS ActiveGeo,
            'Welcome: ' + Empname + ' login successful' AS Message,
            '' AS email,
            '' AS Mobile
        FROM mst_Employee
        WHERE empcode = @username AND pwd = @pwd AND active = 1;

        IF @@ROWCOUNT = 0
        BEGIN
            SELECT
                'no' AS Status,
                'no' AS UserType,
                'no' AS User_Name,
                'no' AS Per,
                'no' AS Catalog,
                'no' AS ActiveGeo,
                'Invalid User Name Or password' AS Message,
                '' AS email,
                '' AS Mobile;
        END
    END
END
GO

Create Table Third_PartyApi (Chk_IsuploadEmpcode int,Chk_upload_Manual_punch int ,Chk_uploadMobile_Att int, Chk_ActiveParallelDB int  ,CBODatabasetype text,txtportno text,txtserverName text,txtdatabasename text,txtusername text,txtpwd text,TxtTableName Nvarchar(Max),txtempcode text,chktxtempcode int,CboEmpcodetype text,txtdigit text,txtLogDateTime text,chktxtLogDateTime int,txtLogDateTimeformat text,txtLogDate text,chktxtLogDate int,txtLogDateFormat text,txtLogTime text,chktxtLogTime int,txtLogTimeFormat text,txtDownloadDateTime text,chktxtDownloadDateTime int,DownloadDateTimeFormat text,txtDirection text,chktxtDirection int,txtin text,txtout text,txtDeviceSerialNumber text,chktxtDeviceSerialNumber int,txtdeviceid text,txtDeviceipAddress text,chktxtDeviceipAddress int,chktxtdeviceid int ,CboDataSendingFormat text,
    txtJsonArrayName Nvarchar(125), cboJsonType Nvarchar(80) , txtJsonArrayLength Nvarchar(8), Lblvalue1 Nvarchar(2000), TxtValue1 Nvarchar(max))
GO

IF NOT EXISTS (SELECT 1 FROM Third_PartyApi)
Insert into Third_PartyApi(Chk_ActiveParallelDB) Values(0)
GO

Create PROCEDURE [dbo].[Insert_Tran_ManualPunch_New_2026_2] @Cardno Nvarchar(15), @PunchDatetime Nvarchar(25),@machineno Nvarchar(8), @ISManual Nvarchar(5), @P_Day Nvarchar(2), @temp Nvarchar(5), @inOut Nvarchar(5), @DeviceIp_SRNo Nvarchar(50), @STATUS   Bigint OUTPUT, @STATUS1 Bigint OUTPUT, @STATUS2 Bigint OUTPUT, @STATUS3 Bigint OUTPUT, @STATUS4   Bigint OUTPUT, @STATUS5 Bigint OUTPUT,@STATUS6 Bigint OUTPUT,@STATUS7 Nvarchar(50) OUTPUT AS SET NOCOUNT ON DECLARE @ErrorNo   INT  Begin try SELECT @STATUS = 0   BEGIN TRAN btrninsert select @STATUS = count(cardno) from tran_machinerawpunch  where cardno = @Cardno  and PunchDatetime = @PunchDatetime  and DeviceIp_SRNo = @DeviceIp_SRNo select @machineno = Machineno ,@STATUS7=pwd from Mst_MachineType1     where MAchineip = @DeviceIp_SRNo IF @STATUS = 0    BEGIN select @STATUS = isnull(max(Tran_MachineRawPunchId), 0) + 1   from tran_machinerawpunch   insert  into tran_machinerawpunch(cardno, PunchDateTime,    machineno, ISManual, P_Day, temp, inOut, DeviceIp_SRNo)  Values(@Cardno, @PunchDatetime, @machineno, @ISManual, @P_Day, @temp, @inOut, @DeviceIp_SRNo)  SELECT @STATUS2 = 0, @STATUS3 = 0, @STATUS4 = 0, @STATUS5 = 0  SELECT @STATUS1 = empid  from mst_employee  where cardno = @Cardno  SELECT @STATUS5 =  case when IsNIghtshift = 'Yes' then 1 else 0 end from  mst_shift where  shiftcode = (select  top 1   shiftcode from mst_employee where CardNo = @Cardno ) select @STATUS2 = empid from Tran_Attendance where convert(char(10), dateoffice, 112) = convert(char(10), cast(@PunchDatetime as date), 112) and empid = @STATUS1 select @STATUS3 = cast (Chk_ActiveParallelDB as int) from    Third_PartyApi IF @inOut='In' select @STATUS4=1 else IF @inOut='Out' SELECT @STATUS4=2 else SELECT @STATUS4=3  select @STATUS6= cast( @machineno as int) end COMMIT  TRAN btrninsert SET NOCOUNT OFF RETURN End try BEGIN CATCH ErrorHandler: SET NOCOUNT OFF SELECT @STATUS = -1,@STATUS1 = 0,@STATUS2 = 0,@STATUS3 = 0,@STATUS4 = 0 ,@STATUS5 = 0  ROLLBACK TRAN btrninsert RETURN  END CATCH
GO

CREATE TABLE [dbo].[EmployeeBonus](
[BonusID] [int] IDENTITY(1,1) NOT NULL,
[EmployeeID] [int] NULL,
[BonusAmount] [decimal](10, 2) NULL,
[BonusType] [nvarchar](100) NULL,
[BonusDate] [date] NULL,
[Remarks] [nvarchar](255) NULL,
[Remarks1] [nvarchar](255) NULL,
[ON_Date] [datetime] NULL   DEFAULT (getdate()),
[ISApproved] [int] NULL   DEFAULT ((0)),
[ApprovedBy] [int] NULL,
PRIMARY KEY CLUSTERED
( [BonusID] ASC )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON)
 ON [PRIMARY]) ON [PRIMARY]
GO
