using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

namespace TelreVo.Tests
{
    /// <summary>
    /// ObraTo, the FCARD device service (http://127.0.0.1:5080, OBRATO_URL), called as the site calls
    /// it: a form POST with DeviceSrNo to api/Hardware/&lt;action&gt;. A terminal dials into its TCP
    /// server (127.0.0.1:9001, OBRATO_DEVICES) and is known by the serial number in what it sends;
    /// the tests play the terminal over TCP and answer its commands.
    /// </summary>
    public class ObraToTests
    {
        private static readonly Uri Service = new Uri(Environment.GetEnvironmentVariable("OBRATO_URL") ?? "http://127.0.0.1:5080/");
        private static readonly string DevicePort = Environment.GetEnvironmentVariable("OBRATO_DEVICES") ?? "9001";

        // Posts to an action; returns its reply text.
        private static async Task<string> Call(string action, params (string Name, string Value)[] fields)
        {
            using (HttpClient client = new HttpClient { BaseAddress = Service, Timeout = TimeSpan.FromMinutes(2) })
            using (HttpResponseMessage response = await client.PostAsync("api/Hardware/" + action, new FormUrlEncodedContent(fields.Select(f => new KeyValuePair<string, string>(f.Name, f.Value)))))
            {
                string text = await response.Content.ReadAsStringAsync();
                Assert.True(response.IsSuccessStatusCode, action + ": " + text);
                return text;
            }
        }

        private static async Task<string> Status(string action, params (string Name, string Value)[] fields)
        {
            return JsonDocument.Parse(await Call(action, fields)).RootElement.GetProperty("status").GetString();
        }

        // A new company with a terminal of its own: added from the mobile app (its serial on the
        // free-offer list), which keeps its machine row in the master database, and the terminal
        // connected and known to the service.
        private static async Task<(string Company, Terminal Device)> CompanyWithTerminal(Func<byte, byte, byte[], byte[]> answers = null)
        {
            string company = await Companies.SignUpOnTheWeb("boss", "Secret1");
            string serial = Companies.Unique("FC");
            Data.Table(Data.Master, "insert into DeviceList(DeviceSrno) values(@s)", ("@s", serial));
            using (Site site = new Site())
                Assert.Contains("Device Add Successfully", (await site.Post("Android_New.asmx/AddDevice", new Dictionary<string, string>
                {
                    ["loginname"] = company, ["username"] = "boss", ["Deviceno"] = "2", ["Device_SerialNo"] = serial, ["Device_In_Out_Mode"] = "IN", ["Device_Model"] = "FCARD",
                    ["Branchid"] = "1", ["Device_Name"] = "Door", ["Srno_for_synchronizationEnrollment"] = "", ["DevicePort"] = "9001", ["TimeZone"] = ""
                })).Html);
            Terminal device = new Terminal(serial, answers);
            await Until(async () => await Status("connectdevice", ("DeviceSrNo", serial)) == "success", "the terminal is not known to the service");
            return (company, device);
        }

        // Adds an employee with this card from the mobile app (as Insert_Employee takes it).
        private static async Task AddEmployee(string company, string card)
        {
            using (Site site = new Site())
            {
                Page page = await site.Post("Android_New.asmx/Insert_Employee", new Dictionary<string, string>
                {
                    ["loginname"] = company, ["username"] = "boss", ["Empcode"] = "E1", ["Cardno"] = card, ["Employeename"] = "Asha", ["CompanyID"] = "1",
                    ["Branchid"] = "1", ["deptid"] = "1", ["degig_id"] = "1", ["shiftId"] = "1", ["shiftcode"] = "General", ["FirstOffDay"] = "Sunday",
                    ["SecondOffDaytype"] = "", ["SecondOffDay"] = "", ["HalfDayShiftID"] = "0", ["SecondWeekOffDays"] = "", ["PolicyId"] = "1",
                    ["allownotification"] = "0", ["ActiveGeo"] = "0", ["branch_access"] = "1", ["Phoneno"] = "", ["temp1"] = "", ["BasicSalary"] = "0"
                });
                Assert.Contains("New Employee Inserted", page.Html);
            }
        }

        // Waits (10 s at most) for what the service does after it has answered.
        private static async Task Until(Func<Task<bool>> done, string message)
        {
            for (int i = 0; i < 100; i++)
            {
                if (await done())
                    return;
                await Task.Delay(100);
            }
            Assert.Fail(message);
        }

        private static Task Until(Func<bool> done, string message)
        {
            return Until(() => Task.FromResult(done()), message);
        }

        // A person as the terminal keeps it (161 bytes): code, card, password, expiry, time group,
        // open times, administrator, card type and status, name, code, department, job, holidays,
        // entry status, record time, face, fingerprints.
        private static byte[] Person(uint code, ulong card, string name, bool admin, bool face)
        {
            MemoryStream m = new MemoryStream();
            m.Write(BigEndian(code, 4));
            m.Write(BigEndian(card, 8));
            m.Write(new byte[] { 0xFF, 0xFF, 0xFF, 0xFF, 0x89, 0x12, 0x31, 0x23, 0x59, 1, 0xFF, 0xFF, (byte)(admin ? 1 : 0), 0, 0 });
            foreach (string text in new[] { name, "", "Stores", "Clerk" })
            {
                byte[] field = new byte[30];
                byte[] bytes = Encoding.BigEndianUnicode.GetBytes(text);
                Array.Copy(bytes, field, bytes.Length);
                m.Write(field);
            }
            m.Write(new byte[] { 0xFF, 0xFF, 0xFF, 0xFF, 0, 0, 0, 0, 0, 0, 0, (byte)(face ? 1 : 0), 0, 3 });
            return m.ToArray();
        }

        private static byte[] BigEndian(ulong value, int length)
        {
            byte[] b = new byte[length];
            for (int i = 0; i < length; i++)
                b[i] = (byte)(value >> (8 * (length - 1 - i)));
            return b;
        }

        private static byte[] Bcd(params int[] values)
        {
            return values.Select(v => (byte)(v / 10 << 4 | v % 10)).ToArray();
        }

        /// <summary>
        /// A terminal dialled into the service: it says its serial number once, keeps each command
        /// it gets (type, index, data) and answers it with what the answers function gives (empty
        /// when none).
        /// </summary>
        private sealed class Terminal : IDisposable
        {
            private readonly TcpClient client = new TcpClient();
            private readonly Func<byte, byte, byte[], byte[]> answers;
            public readonly string Serial;
            public readonly ConcurrentQueue<(byte Type, byte Index, byte[] Data)> Commands = new ConcurrentQueue<(byte, byte, byte[])>();

            public Terminal(string serial, Func<byte, byte, byte[], byte[]> answers)
            {
                Serial = serial;
                this.answers = answers ?? ((type, index, data) => new byte[0]);
                client.Connect("127.0.0.1", int.Parse(DevicePort));
                Send(1, 0x01, 0x01, new byte[0]);
                Task.Run(Listen);
            }

            public (byte Type, byte Index, byte[] Data) Command(byte type, byte index)
            {
                return Commands.LastOrDefault(c => c.Type == type && c.Index == index);
            }

            private void Listen()
            {
                List<byte> frame = new List<byte>();
                bool escape = false;
                byte[] buffer = new byte[65536];
                try
                {
                    NetworkStream stream = client.GetStream();
                    int n;
                    while ((n = stream.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        for (int i = 0; i < n; i++)
                        {
                            byte b = buffer[i];
                            if (b == 0x7E)
                            {
                                if (frame.Count >= 32)
                                    Received(frame.ToArray());
                                frame.Clear();
                            }
                            else if (b == 0x7F)
                                escape = true;
                            else
                            {
                                frame.Add(escape ? (b == 0x01 ? (byte)0x7E : (byte)0x7F) : b);
                                escape = false;
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
            }

            // A packet: serial (16), password (4), code (4), type, index, parameter, length (4), data, sum.
            private void Received(byte[] body)
            {
                uint code = (uint)(body[20] << 24 | body[21] << 16 | body[22] << 8 | body[23]);
                int length = body[27] << 24 | body[28] << 16 | body[29] << 8 | body[30];
                byte[] data = body.Skip(31).Take(length).ToArray();
                Commands.Enqueue((body[24], body[25], data));
                Send(code, body[24], body[25], answers(body[24], body[25], data));
            }

            private void Send(uint code, byte type, byte index, byte[] data)
            {
                MemoryStream body = new MemoryStream();
                body.Write(Encoding.ASCII.GetBytes(Serial.PadRight(16).Substring(0, 16)));
                body.Write(new byte[] { 0xFF, 0xFF, 0xFF, 0xFF });
                body.Write(BigEndian(code, 4));
                body.Write(new byte[] { type, index, 0 });
                body.Write(BigEndian((ulong)data.Length, 4));
                body.Write(data);
                byte sum = 0;
                foreach (byte b in body.ToArray())
                    sum += b;
                body.WriteByte(sum);
                MemoryStream frame = new MemoryStream();
                frame.WriteByte(0x7E);
                foreach (byte b in body.ToArray())
                {
                    if (b == 0x7E || b == 0x7F)
                    {
                        frame.WriteByte(0x7F);
                        frame.WriteByte(b == 0x7E ? (byte)0x01 : (byte)0x02);
                    }
                    else
                        frame.WriteByte(b);
                }
                frame.WriteByte(0x7E);
                lock (client)
                    client.GetStream().Write(frame.ToArray());
            }

            public void Dispose()
            {
                client.Close();
            }
        }

        // The site checks the link to a terminal: a serial the service has never
        // heard from, and one that says its serial but is no machine of any company, are not
        // connected; a company's terminal is, until its connection closes.
        [Fact]
        public async Task ChecksTheLinkToATerminal()
        {
            Assert.Equal("Device Not Connected", await Status("connectdevice", ("DeviceSrNo", Companies.Unique("FC"))));
            using (Terminal stranger = new Terminal(Companies.Unique("FC"), null))
            {
                await Task.Delay(300);
                Assert.Equal("Device Not Connected", await Status("connectdevice", ("DeviceSrNo", stranger.Serial)));
            }
            (string company, Terminal device) = await CompanyWithTerminal();
            Assert.Equal("success", await Status("connectdevice", ("DeviceSrNo", device.Serial + " ")));
            device.Dispose();
            await Until(async () => await Status("connectdevice", ("DeviceSrNo", device.Serial)) == "Device Not Connected", "a closed terminal still counts as connected");
        }
        // The answers of a terminal that keeps two persons (Asha, an administrator with a face, and
        // Ravi), a photo of Asha, and two records of card 10000101 today.
        private static byte[] Keeps(byte type, byte index, byte[] data)
        {
            if (type == 0x07 && index == 0x01)
                return BigEndian(2, 4).Concat(Person(7, 123456, "Asha", true, true)).Concat(Person(8, 0, "Ravi", false, false)).ToArray();
            if (type == 0x0B && index == 0x05)
                return data.Take(6).Concat(new byte[] { 0xFF, 0xD8, 0xFF, 0x7E, 0x7F, 0xD9 }).ToArray();
            if (type == 0x08 && (index == 0x06 || index == 0x05))
            {
                DateTime today = DateTime.Today;
                return BigEndian(2, 4)
                    .Concat(BigEndian(1, 4)).Concat(BigEndian(10000101, 4)).Concat(Bcd(today.Year % 100, today.Month, today.Day, 9, 0, 0)).Concat(new byte[] { 1, 1 })
                    .Concat(BigEndian(2, 4)).Concat(BigEndian(10000101, 4)).Concat(Bcd(today.Year % 100, today.Month, today.Day, 18, 0, 0)).Concat(new byte[] { 2, 1 })
                    .ToArray();
            }
            return new byte[0];
        }

        // The site has a terminal's persons read into the company's device users:
        // names, cards, administrator flag, face.
        [Fact]
        public async Task ReadsATerminalsUsers()
        {
            (string company, Terminal device) = await CompanyWithTerminal(Keeps);
            using (device)
            {
                Assert.Equal("success", await Status("DownloadUsers", ("DeviceSrNo", device.Serial)));
                await Until(() => Data.Table(company, "select UserNo from user_info").Rows.Count == 2, "the users were not stored");
                DataRow asha = Data.Table(company, "select UserName, CardNo, UserID, Face, DeviceSrno, UserDepartment from user_info where UserNo='7'").Rows[0];
                Assert.Equal("Asha", asha["UserName"]);
                Assert.StartsWith("00000000000000123456", asha["CardNo"].ToString());
                Assert.Equal("Administrator", asha["UserID"]);
                Assert.Equal("Yes", asha["Face"]);
                Assert.Equal(device.Serial, asha["DeviceSrno"]);
                Assert.Equal("Stores", asha["UserDepartment"]);
                Assert.Equal("Normal User", Data.Table(company, "select UserID from user_info where UserNo='8'").Rows[0][0]);
            }
        }

        // Users read from one terminal are written to another with their
        // names and cards; an administrator flag is set; cards are written only for users who
        // have one, and taken off; users are deleted by number.
        [Fact]
        public async Task WritesAndDeletesUsersOnATerminal()
        {
            (string company, Terminal first) = await CompanyWithTerminal(Keeps);
            using (first)
            {
                await Status("DownloadUsers", ("DeviceSrNo", first.Serial));
                await Until(() => Data.Table(company, "select UserNo from user_info").Rows.Count == 2, "the users were not stored");
            }
            string serial = Companies.Unique("FC");
            Data.Table(Data.Master, "insert into MachineDetails(Srno, Domain, loginID, Active) select @s, Domain, loginID, 1 from MachineDetails where Srno=@f",
                ("@s", serial), ("@f", first.Serial));
            using (Terminal second = new Terminal(serial, null))
            {
                await Until(async () => await Status("connectdevice", ("DeviceSrNo", serial)) == "success", "the terminal is not known to the service");
                Assert.Equal("success", await Status("UploadUserList", ("DeviceSrNo", serial), ("UserList", "7,8")));
                await Until(() => second.Command(0x07, 0x04).Data != null, "no persons were written");
                byte[] written = second.Command(0x07, 0x04).Data;
                Assert.Equal(2, written[0]);
                Assert.Equal("Asha", Encoding.BigEndianUnicode.GetString(written, 1 + 27, 30).TrimEnd('\0'));
                Assert.Equal(123456UL, BitConverter.ToUInt64(written.Skip(5).Take(8).Reverse().ToArray()));
                Assert.Equal(1, written[1 + 24]);
                Assert.Equal("Ravi", Encoding.BigEndianUnicode.GetString(written, 1 + 161 + 27, 30).TrimEnd('\0'));

                int before = second.Commands.Count;
                Assert.Equal("success", await Status("Set_Remove_Admin", ("DeviceSrNo", serial), ("UserList", "8"), ("Type", "1")));
                await Until(() => second.Commands.Count > before, "the administrator flag was not written");
                Assert.Equal(1, second.Command(0x07, 0x04).Data[1 + 24]);

                before = second.Commands.Count;
                Assert.Equal("success", await Status("UploadCardindevice", ("DeviceSrNo", serial), ("UserList", "7,8")));
                await Until(() => second.Commands.Count > before, "no cards were written");
                Assert.Equal(1, second.Command(0x07, 0x04).Data[0]);

                before = second.Commands.Count;
                Assert.Equal("success", await Status("RemoveCardList", ("DeviceSrNo", serial), ("UserList", "7")));
                await Until(() => second.Commands.Count > before, "the card was not taken off");
                Assert.Equal(0UL, BitConverter.ToUInt64(second.Command(0x07, 0x04).Data.Skip(5).Take(8).Reverse().ToArray()));

                Assert.Equal("success", await Status("DeleteUserList", ("DeviceSrNo", serial), ("UserList", "7, 8")));
                await Until(() => second.Command(0x07, 0x05).Data != null, "no users were deleted");
                Assert.Equal(BigEndian(2, 4).Concat(BigEndian(7, 4)).Concat(BigEndian(8, 4)), second.Command(0x07, 0x05).Data);
            }
        }

        // A user's photo is read from the terminal into the company's device users,
        // within 400 days of the company's start; after that, no photo is asked for.
        [Fact]
        public async Task DownloadsPhotosWithinTheSubscriptionWindow()
        {
            (string company, Terminal device) = await CompanyWithTerminal(Keeps);
            using (device)
            {
                await Status("DownloadUsers", ("DeviceSrNo", device.Serial));
                await Until(() => Data.Table(company, "select UserNo from user_info").Rows.Count == 2, "the users were not stored");
                Assert.Equal("success", await Status("DownloadPhotosFace", ("DeviceSrNo", device.Serial), ("UserList", "7")));
                string photo = Convert.ToBase64String(new byte[] { 0xFF, 0xD8, 0xFF, 0x7E, 0x7F, 0xD9 });
                await Until(() => Data.Table(company, "select imagedata from user_info where UserNo='7'").Rows[0][0].ToString() == photo, "the photo was not stored");

                Data.Table(Data.Master, "update User_Info set On_Date=DATEADD(DAY, -400, GETDATE()) where Domain=@d", ("@d", company));
                int before = device.Commands.Count;
                Assert.Equal("success", await Status("DownloadPhotosNew", ("DeviceSrNo", device.Serial), ("UserList", "7")));
                Assert.Equal("success", await Status("DownloadPhotosFace", ("DeviceSrNo", device.Serial), ("UserList", "7")));
                await Task.Delay(500);
                Assert.Equal(before, device.Commands.Count);
            }
        }

        // The terminal's new records are read and stored as punches of
        // that terminal, and today's make the day of the employee with that card; the read index
        // is set back to the start; the clock is set. With the company's SMS alerts on (the "in"
        // alert of a later run off), the day's first punch sends the employee's "in" SMS, once.
        // Today is the employee's holiday, so the worked day is present on a holiday (POH).
        [Fact]
        public async Task DownloadsLogsAsPunches()
        {
            (string company, Terminal device) = await CompanyWithTerminal(Keeps);
            using (device)
            {
                await AddEmployee(company, "10000101");
                Data.Table(company, "insert into Mst_Holiday(HolidayName, HolidayDate, EmpId, IsAdjustment) select 'Fair', @d, cast(EmpId as nvarchar(20)), 0 from Mst_Employee where CardNo='10000101'", ("@d", DateTime.Today));
                string phone = Companies.Unique("9");
                using (Site site = new Site())
                {
                    Assert.Contains("update successfully", (await site.Post("Android_New.asmx/Update_employeePhone", new Dictionary<string, string>
                        { ["loginname"] = company, ["username"] = "E1", ["Phoneno"] = phone })).Html);
                    Assert.Contains("save successfully", (await site.Post("Android_New.asmx/Sms_Config", new Dictionary<string, string>
                    {
                        ["loginname"] = company, ["username"] = "boss", ["S_API"] = "http://127.0.0.1:8025/sms?to=MNO&msg=MSG", ["SenderID"] = "", ["Uname"] = "", ["pwd"] = "",
                        ["Active"] = "1", ["inSms"] = "Arrived", ["OutSms"] = "Left", ["AbsentSms"] = "", ["instat"] = "0", ["OutStat"] = "0", ["AbsentStat"] = "0", ["andriodstate"] = "0",
                        ["LateStat"] = "0", ["Latesms"] = "", ["Smtp_Name"] = "", ["Smtp_port"] = "", ["Smtp_Email"] = "", ["smtp_pwd"] = ""
                    })).Html);
                }
                Assert.Equal("success", await Status("DownloadLogs", ("DeviceSrNo", device.Serial)));
                await Until(() => Data.Table(company, "select CardNo from Tran_MachineRawPunch where DeviceIp_SRNo=@s", ("@s", device.Serial)).Rows.Count == 2, "the records were not stored");
                Assert.Equal((byte)1, device.Command(0x08, 0x06).Data[0]);
                await Until(() => Data.Table(company, "select In1 from Tran_Attendance t, Mst_Employee e where t.EmpId=e.EmpId and e.CardNo='10000101' and convert(char(10),DateOffice,112)=@d and In1 is not null and Out2 is not null",
                    ("@d", DateTime.Today.ToString("yyyyMMdd"))).Rows.Count == 1, "today's punches made no attendance");
                Assert.Equal("POH", Data.Table(company, "select Status from Tran_Attendance t, Mst_Employee e where t.EmpId=e.EmpId and e.CardNo='10000101' and convert(char(10),DateOffice,112)=@d",
                    ("@d", DateTime.Today.ToString("yyyyMMdd"))).Rows[0][0]);

                Assert.Equal("success", await Status("RepairLogIndex", ("DeviceSrNo", device.Serial)));
                await Until(() => device.Command(0x08, 0x03).Data != null, "the read index was not set");
                Assert.Equal(new byte[] { 1, 0, 0, 0, 0 }, device.Command(0x08, 0x03).Data);
                Assert.Equal("success", await Status("DownloadLogsall", ("DeviceSrNo", device.Serial)));
                await Until(() => device.Command(0x08, 0x05).Data != null, "all records were not asked for");
                Assert.Equal(2, Data.Table(company, "select CardNo from Tran_MachineRawPunch where DeviceIp_SRNo=@s", ("@s", device.Serial)).Rows.Count);

                Assert.Equal("success", await Status("SetTime", ("DeviceSrNo", device.Serial)));
                await Until(() => device.Command(0x02, 0x02).Data != null, "the clock was not set");
                byte[] clock = device.Command(0x02, 0x02).Data;
                Assert.Equal(Bcd(DateTime.Now.Day, DateTime.Now.Month, DateTime.Now.Year % 100), clock.Skip(4).ToArray());
                Assert.Single(Data.Requests("to=" + phone + "&msg=Arrived"));
            }
        }

        // The terminal's time groups are read, written and cleared, and its door is
        // opened; a terminal that is not connected answers with the reason.
        [Fact]
        public async Task TimeGroupsAndTheDoor()
        {
            byte[] group = new byte[] { 1 }.Concat(Enumerable.Range(0, 56).SelectMany(s => s == 0 ? Bcd(8, 0, 17, 30) : Bcd(0, 0, 0, 0))).ToArray();
            (string company, Terminal device) = await CompanyWithTerminal((type, index, data) => type == 0x06 && index == 0x02 ? BigEndian(1, 4).Concat(group).ToArray() : new byte[0]);
            using (device)
            {
                string groups = await Call("ReadTimeGroup", ("DeviceSrNo", device.Serial));
                JsonElement first = JsonDocument.Parse(groups).RootElement[0];
                Assert.Equal(1, first.GetProperty("Index").GetInt32());
                Assert.Equal("08:00-17:30", first.GetProperty("Days")[0][0].GetString());
                Assert.Equal("{\"status\": \"success\"}", await Call("WriteTimeGroup", ("DeviceSrNo", device.Serial), ("JsonData", groups)));
                Assert.Equal(BigEndian(1, 4).Concat(group), device.Command(0x06, 0x03).Data);
                Assert.Equal("{\"status\": \"success\"}", await Call("ClearTimeGroup", ("DeviceSrNo", device.Serial)));
                Assert.NotNull(device.Command(0x06, 0x01).Data);
                Assert.Equal("success", await Status("OpenDoor", ("DeviceSrNo", device.Serial)));
                await Until(() => device.Command(0x03, 0x03).Data != null, "the door was not opened");
            }
            Assert.StartsWith("Device not connected", JsonDocument.Parse(await Call("ReadTimeGroup", ("DeviceSrNo", device.Serial))).RootElement.GetProperty("status").GetString());
        }
    }
}
