-- The master database (connection string SqlConnFkWeb, catalog selmeliowebuser; selmeliowebuserBackup holds the
-- copy of User_Info): the companies signed up, sign-up OTPs, devices, the FK command queue, partners,
-- prices and payments. scripts/start-site runs it once on an empty data folder, split on GO lines.

CREATE TABLE [dbo].[User_Info] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [CompanyName] nvarchar(255) NULL,
    [CompanyAddress] nvarchar(500) NULL,
    [CompanyEmail] nvarchar(255) NULL,
    [companyPhone] nvarchar(50) NULL,
    [SecurityQuestion] nvarchar(255) NULL,
    [SecirityAns] nvarchar(255) NULL,
    [Sqlcon] nvarchar(255) NULL,
    [remark] nvarchar(500) NULL,
    [Domain] nvarchar(255) NULL,
    [UserId] nvarchar(100) NULL,
    [Pwd] nvarchar(100) NULL,
    [Account_type] int NULL,
    [On_Date] datetime NULL,
    [createDate] datetime NULL DEFAULT (getdate()),
    [Active] int NULL,
    [DomainName] varchar(200) NULL,
    [freesub_month] int NULL,
    [users] int NULL,
    [totaluser] int NULL,
    [Partnerid] nvarchar(50) NULL,
    [SQLconstr] nvarchar(1000) NULL,
    [VisitorAccess] int NULL,
    [AppAccess] int NULL DEFAULT (1),
    [paymentmode] int NULL,
    [Lastlogin] datetime NULL,
    [Type1] nvarchar(100) NULL,
    [user_price] int NULL,
    [WhatsappAPi] nvarchar(max) NULL,
    [MobileNO] nvarchar(50) NULL,
    [Email_id] nvarchar(255) NULL,
    [Address] nvarchar(255) NULL,
    [user_pwd] nvarchar(255) NULL,
    [OTP_pwd] nvarchar(50) NULL,
    [OTP_Validity] datetime NULL,
    [User_Count] nvarchar(25) NULL,
    [Last_loginDate] nvarchar(35) NULL,
    [user_type] int NULL,
    [DB_number] nvarchar(255) NULL
)
GO

CREATE TABLE [dbo].[ValidOTP] (
    [id] bigint IDENTITY(1,1) NOT NULL,
    [EMail] nvarchar(200) NULL,
    [Mobileno] nvarchar(20) NULL,
    [OTP] nvarchar(10) NULL,
    [validTOP] datetime NULL
)
GO

CREATE TABLE [dbo].[config] (
    [Id] int IDENTITY(1,1) NOT NULL,
    [FDate] nvarchar(200) NULL,
    [Totalemployee] varchar(200) NULL
)
GO

CREATE TABLE [dbo].[MachineDetails] (
    [Id] int IDENTITY(1,1) NOT NULL,
    [Srno] nvarchar(255) NULL,
    [Domain] nvarchar(1000) NULL,
    [loginID] nvarchar(255) NULL,
    [Active] int NULL DEFAULT (1),
    [AddDate] datetime NULL DEFAULT (getdate()),
    [cpu_srno] nvarchar(255) NULL,
    [apiresult] nvarchar(max) NULL
)
GO

CREATE TABLE [dbo].[tbl_fkdevice_status] (
    [device_id] varchar(24) NOT NULL,
    [device_name] varchar(24) NULL,
    [connected] int NULL,
    [last_update_time] datetime NULL,
    [last_update_fk_time] datetime NULL,
    [device_info] nvarchar(max) NULL,
    [FK_URL] nvarchar(max) NULL,
    [SQL_constr] nvarchar(max) NULL
)
GO

CREATE TABLE [dbo].[tbl_fkcmd_trans] (
    [trans_id] varchar(16) NOT NULL,
    [device_id] varchar(24) NULL,
    [cmd_code] varchar(32) NULL,
    [return_code] varchar(128) NULL,
    [status] varchar(16) NULL,
    [update_time] datetime NULL,
    [DBName] nvarchar(255) NULL,
    [usercode] nvarchar(255) NULL
)
GO

CREATE TABLE [dbo].[tbl_fkcmd_trans_cmd_param] (
    [trans_id] varchar(16) NOT NULL,
    [device_id] varchar(24) NULL,
    [cmd_param] varbinary(max) NULL
)
GO

CREATE TABLE [dbo].[tbl_fkcmd_trans_cmd_result] (
    [trans_id] varchar(16) NOT NULL,
    [device_id] varchar(24) NULL,
    [cmd_result] varbinary(max) NULL
)
GO

CREATE TABLE [dbo].[tbl_fkcmd_trans_cmd_result_user_id_list] (
    [trans_id] varchar(16) NULL,
    [device_id] varchar(24) NULL,
    [user_id] varchar(24) NULL,
    [backup_number] int NULL
)
GO

CREATE TABLE [dbo].[tbl_fkcmd_trans_cmd_result_log_data] (
    [trans_id] varchar(16) NULL,
    [device_id] varchar(24) NULL,
    [user_id] varchar(24) NULL,
    [verify_mode] varchar(64) NULL,
    [io_mode] varchar(32) NULL,
    [io_time] datetime NULL
)
GO

CREATE TABLE [dbo].[PelviTixSupportList] (
    [PartnerId] int IDENTITY(1,1) NOT NULL,
    [CompanyName] nvarchar(255) NULL,
    [PersonName] nvarchar(255) NULL,
    [Email] nvarchar(255) NULL,
    [Pwd] nvarchar(255) NULL,
    [City] nvarchar(100) NULL,
    [State] nvarchar(100) NULL,
    [GSNNo] nvarchar(50) NULL,
    [Engineer1] nvarchar(255) NULL,
    [Engineer1Mobile] nvarchar(50) NULL,
    [Engineer2] nvarchar(255) NULL,
    [Engineer2Mobile] nvarchar(50) NULL,
    [Engineer3] nvarchar(255) NULL,
    [Engineer3Mobile] nvarchar(50) NULL,
    [Engineer4] nvarchar(255) NULL,
    [Engineer4Mobile] nvarchar(50) NULL,
    [BankName] nvarchar(255) NULL,
    [NameInBank] nvarchar(255) NULL,
    [BankAcountNo] nvarchar(50) NULL,
    [IFSCCode] nvarchar(50) NULL,
    [BankAddrress] nvarchar(500) NULL,
    [BankPhoneNo] nvarchar(50) NULL
)
GO

CREATE TABLE [dbo].[PriroTixsSupportList] (
    [Partnerid] int NULL,
    [CompanyName] nvarchar(255) NULL
)
GO

CREATE TABLE [dbo].[RealtimeBiometricsSupportList] (
    [Partnerid] int NULL,
    [CompanyName] nvarchar(255) NULL,
    [Engineer1Mobile] nvarchar(50) NULL,
    [Engineer2Mobile] nvarchar(50) NULL
)
GO

CREATE TABLE [dbo].[colors] (
    [colorcode] varchar(500) NULL,
    [Menutype] varchar(30) NULL,
    [color_tpe] varchar(100) NULL,
    [color_tae] varchar(100) NULL,
    [color_tle] varchar(100) NULL,
    [color_te] varchar(100) NULL,
    [color_icon_tpe] varchar(100) NULL,
    [color_icon_tae] varchar(100) NULL,
    [color_icon_tle] varchar(100) NULL,
    [color_icon_te] varchar(100) NULL
)
GO

CREATE TABLE [dbo].[Mst_CloudPrice] (
    [id] int IDENTITY(1,1) NOT NULL,
    [Total_User] int NULL,
    [Amount] int NULL,
    [User_Des] nvarchar(255) NULL,
    [Gst] int NULL,
    [reamrk1] nvarchar(10) NULL
)
GO

CREATE TABLE [dbo].[Mst_PriceCollectionManage] (
    [id] int IDENTITY(1,1) NOT NULL,
    [UserDefine1] varchar(100) NULL,
    [Amount1] numeric(10,2) NOT NULL,
    [UserDefine2] varchar(100) NULL,
    [Amount2] numeric(10,2) NOT NULL,
    [UserDefine3] varchar(100) NULL,
    [Amount3] numeric(10,2) NOT NULL,
    [UserDefine4] varchar(100) NULL,
    [Amount4] numeric(10,2) NOT NULL,
    [UserDefine5] varchar(100) NULL,
    [Amount5] numeric(10,2) NULL,
    [UserDefine6] varchar(100) NULL,
    [Amount6] numeric(10,2) NULL
)
GO

CREATE TABLE [dbo].[couponcode] (
    [id] int IDENTITY(1,1) NOT NULL,
    [Couponcode] nvarchar(50) NULL,
    [Type1] nvarchar(50) NULL,
    [CreateTime] datetime NULL DEFAULT (getdate()),
    [Endtime] datetime NULL,
    [Status] int NULL DEFAULT (0)
)
GO

CREATE TABLE [dbo].[Cloud_Renew_Tran] (
    [id] int NULL,
    [TRan_id] nvarchar(100) NULL,
    [Domain] nvarchar(255) NULL,
    [CompanyName] nvarchar(255) NULL,
    [Contactperson] nvarchar(255) NULL,
    [Address] nvarchar(500) NULL,
    [Mobileno] nvarchar(50) NULL,
    [EmailAddress] nvarchar(255) NULL,
    [GSTNumber] nvarchar(50) NULL,
    [noofmonth] nvarchar(50) NULL,
    [users] int NULL,
    [Amount] numeric(18,2) NULL,
    [Discount] numeric(18,2) NULL,
    [Payamount_withoutTAX] numeric(18,2) NULL,
    [TaxAmount] numeric(18,2) NULL,
    [Payamount_withTAX] numeric(18,2) NULL,
    [PaymentDate] datetime NULL DEFAULT (getdate()),
    [payment_status] nvarchar(50) NULL,
    [InvoiceNUmber] nvarchar(100) NULL,
    [Account_type] nvarchar(255) NULL
)
GO

CREATE TABLE [dbo].[payment_Details] (
    [id] int IDENTITY(1,1) NOT NULL,
    [loginname] nvarchar(255) NULL,
    [Partnerid] nvarchar(50) NULL,
    [AmountWithTax] numeric(18,2) NULL,
    [Commission] numeric(18,2) NULL,
    [Remark] nvarchar(255) NULL,
    [Entry_date] datetime NULL DEFAULT (getdate())
)
GO

CREATE TABLE [dbo].[VtpData] (
    [id] int IDENTITY(1,1) NOT NULL,
    [imei] nvarchar(50) NULL
)
GO

CREATE TABLE [dbo].[Whatsapp_Request] (
    [id] int IDENTITY(1,1) NOT NULL,
    [CompanyName] nvarchar(255) NULL,
    [PersonName] nvarchar(255) NULL,
    [Whatsappnumber] nvarchar(20) NULL,
    [Address1] nvarchar(255) NULL,
    [Corporateid] nvarchar(255) NULL,
    [on_date] datetime NULL DEFAULT (getdate()),
    [Remark] nvarchar(255) NULL,
    [Emailid] nvarchar(255) NULL,
    [temp1] nvarchar(255) NULL,
    [temp2] nvarchar(255) NULL
)
GO

-- The installation's own sign-in (loginnew: User_Login_Id, User_Password ...), the vendor back-office
-- sign-in (UserName, User_pwd) and the licence look-up (mst_company) read these.
CREATE TABLE [dbo].[Mst_Company] (
    [CompanyId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [CompanyName] nvarchar(100) NULL,
    [Description] nvarchar(150) NULL,
    [Address] nvarchar(250) NULL,
    [PhoneNo] nvarchar(50) NULL,
    [EmailId] nvarchar(50) NULL,
    [On_Date] datetime NULL DEFAULT (getdate())
)
GO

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
    [UserId] bigint NULL,
    [UserName] nvarchar(100) NULL,
    [User_pwd] nvarchar(100) NULL,
    [On_Date] datetime NULL DEFAULT (getdate())
)
GO

-- loginnew tries an employee's sign-in after an administrator's (login_For_Employee).
CREATE TABLE [dbo].[Mst_Employee] (
    [EmpId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [EmpName] nvarchar(100) NULL,
    [EmpCode] nvarchar(50) NULL,
    [pwd] nvarchar(50) NULL,
    [CardNo] nvarchar(50) NULL,
    [CompanyId] int NULL,
    [DeptId] int NULL,
    [Active] int NULL DEFAULT (1)
)
GO

CREATE PROCEDURE [dbo].[login_For_Employee]
    @Empid nvarchar(20),
    @pwd nvarchar(25)
AS
SET NOCOUNT ON
SELECT * FROM Mst_Employee WHERE EmpCode = @Empid AND pwd = @pwd AND ISNULL(Active, 1) = 1
GO

-- select_OTP: a new six-digit OTP for an e-mail address and phone, valid five minutes (BusinessObject.GetOTP).
CREATE PROCEDURE [dbo].[select_OTP]
    @Mobileno nvarchar(10),
    @EMailID nvarchar(150),
    @STATUS nvarchar(20) OUTPUT
AS
SET NOCOUNT ON
BEGIN TRY
    SELECT @STATUS = RIGHT('000000' + CAST(CAST(RAND() * 1000000 AS int) AS varchar(6)), 6)
    INSERT INTO ValidOTP(EMail, Mobileno, OTP, validTOP) VALUES (@EMailID, @Mobileno, @STATUS, DATEADD(MINUTE, 5, GETDATE()))
    RETURN
END TRY
BEGIN CATCH
    SELECT @STATUS = '9'
    RETURN
END CATCH
GO

-- Insert_User_info: sign-up by mobile number (Login_OTP). A new number gets a trial company row
-- (user_type 1, the trial's months and employees); any number gets a new OTP, valid five minutes,
-- returned in @STATUS.
CREATE PROCEDURE [dbo].[Insert_User_info]
    @Mobile nvarchar(50),
    @freesub_employee int,
    @freesub_month int,
    @STATUS nvarchar(50) OUTPUT
AS
SET NOCOUNT ON
BEGIN TRY
    SELECT @STATUS = RIGHT('000000' + CAST(CAST(RAND() * 1000000 AS int) AS varchar(6)), 6)
    IF NOT EXISTS (SELECT MobileNO FROM User_Info WHERE MobileNO = @Mobile)
    BEGIN
        INSERT INTO User_Info(MobileNO, companyPhone, user_type, Account_type, On_Date, createDate, Active, AppAccess, freesub_month, users, Partnerid, OTP_pwd, OTP_Validity)
        VALUES (@Mobile, @Mobile, 1, 7, GETDATE(), GETDATE(), 1, 1, @freesub_month, @freesub_employee, '2376', @STATUS, DATEADD(MINUTE, 5, GETDATE()))
    END
    ELSE
    BEGIN
        UPDATE User_Info SET OTP_pwd = @STATUS, OTP_Validity = DATEADD(MINUTE, 5, GETDATE()) WHERE MobileNO = @Mobile
    END
    RETURN
END TRY
BEGIN CATCH
    SELECT @STATUS = '9'
    RETURN
END CATCH
GO

-- loginOTP_User_info: a new OTP, valid five minutes, for a mobile number already signed up
-- (verifypass, otplogin); '0' for an unknown number.
CREATE PROCEDURE [dbo].[loginOTP_User_info]
    @Mobile nvarchar(50),
    @STATUS nvarchar(50) OUTPUT
AS
SET NOCOUNT ON
BEGIN TRY
    IF EXISTS (SELECT MobileNO FROM User_Info WHERE MobileNO = @Mobile)
    BEGIN
        SELECT @STATUS = RIGHT('000000' + CAST(CAST(RAND() * 1000000 AS int) AS varchar(6)), 6)
        UPDATE User_Info SET OTP_pwd = @STATUS, OTP_Validity = DATEADD(MINUTE, 5, GETDATE()) WHERE MobileNO = @Mobile
    END
    ELSE
        SELECT @STATUS = '0'
    RETURN
END TRY
BEGIN CATCH
    SELECT @STATUS = '9'
    RETURN
END CATCH
GO

-- Raw punches and devices, read here by the ERP export (Data_ForErp).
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
    [showData] int NULL
)
GO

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

-- Users stored from the devices, read here by the device page (Pro_PHardware).
CREATE TABLE [dbo].[tbl_realtime_enroll_data] (
    [id] int IDENTITY(1,1) NOT NULL,
    [update_time] datetime NOT NULL,
    [device_id] nvarchar(24) NOT NULL,
    [user_id] nvarchar(24) NOT NULL,
    [user_data] varbinary(max) NULL,
    [Model] nvarchar(50) NULL
)
GO

-- Objects the code creates itself -----------------------------------------------------------------

-- The code makes each of these when a call fails and the SqlException's Message equals SQL Server's
-- text word for word (ex.Message == "Invalid object name 'X'." ...). Under Mono the Message holds
-- each server error twice, so that comparison never holds and the object is never made. They are
-- made here instead, in the code's own text:
--   Insert_setcon_Multiuser   001_TelreVo/src/Android_New.asmx.cs:401
--   DeviceList                005_part/src/MachineManagement.aspx.cs:413 (the same text at
--                             001_TelreVo/src/Android_New.DevicesAndGpsApproval.cs:165; SqlConnFkWeb_SSA, this database)

CREATE PROCEDURE [dbo].[Insert_setcon_Multiuser]
    @Domain NVARCHAR(100)
AS
BEGIN
    SET NOCOUNT ON;

    DECLARE @SQLconstr NVARCHAR(MAX);

    SELECT TOP 1 @SQLconstr = SQLconstr
    FROM User_Info
    WHERE companyPhone IS NOT NULL
      AND Domain = @Domain
      AND Active = 1;

    BEGIN TRY
        UPDATE User_Info
        SET Lastlogin = GETDATE()
        WHERE Domain = @Domain;
    END TRY
    BEGIN CATCH
        -- Ignore errors
    END CATCH

    SELECT ISNULL(@SQLconstr, '') AS SQLconstr;
END
GO

CREATE TABLE[dbo].[DeviceList]( [DeviceSrno][varchar](60) NULL,  [Remark][varchar](50) NULL, [Srno][int] IDENTITY(1, 1) NOT NULL, [on_date][datetime] NULL CONSTRAINT[DF_DeviceList_on_date]  DEFAULT(getdate()) ) ON[PRIMARY]
GO
