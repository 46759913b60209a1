-- The punch database of the device punch export (linux.asmx, catalog appwebuser): the devices' punches it
-- reads. scripts/start-site runs it once on an empty data folder, split on GO lines.

CREATE TABLE [dbo].[Tran_MachineRawPunch] (
    [CardNo] nvarchar(50) NULL,
    [PunchDatetime] datetime NULL,
    [MachineNo] nvarchar(50) NULL
)
GO
