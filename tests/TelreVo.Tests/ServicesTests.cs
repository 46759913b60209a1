using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using System.Xml.Linq;
using System.Text.Json;
using Xunit;

namespace TelreVo.Tests
{
    /// <summary>
    /// The mobile app's API (Android_New.asmx, Android.asmx) and the other web services, called as
    /// their callers call them: plain HTTP POST with form fields; the replies are XML (a string, or
    /// an array of strings) holding XML or JSON.
    /// </summary>
    public class ServicesTests
    {
        // Posts to a service method; returns the reply's XML root.
        private static async Task<XElement> Post(string service, string method, params (string Name, object Value)[] fields)
        {
            using (Site site = new Site())
            {
                Page page = await site.Post(service + "/" + method, fields.Select(f => new KeyValuePair<string, string>(f.Name, Convert.ToString(f.Value))));
                Assert.True(page.Status == HttpStatusCode.OK, method + ": " + page.Message);
                return XDocument.Parse(page.Html).Root;
            }
        }

        // Calls a service method whose DataTable parameter, dt, only SOAP carries; returns its result.
        private static async Task<string> Soap(string service, string method, DataTable table, params (string Name, object Value)[] fields)
        {
            XNamespace ns = "http://tempuri.org/";
            System.IO.StringWriter xml = new System.IO.StringWriter();
            new System.Xml.Serialization.XmlSerializer(typeof(DataTable)).Serialize(xml, table);
            XElement dt = XElement.Parse(xml.ToString());
            dt.Name = ns + "dt";
            XElement call = new XElement(ns + method, dt, fields.Select(f => new XElement(ns + f.Name, f.Value)));
            string body = "<soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>" + call + "</soap:Body></soap:Envelope>";
            using (System.Net.Http.HttpClient client = new System.Net.Http.HttpClient { BaseAddress = Site.BaseUrl })
            using (System.Net.Http.StringContent content = new System.Net.Http.StringContent(body, System.Text.Encoding.UTF8, "text/xml"))
            {
                content.Headers.Add("SOAPAction", "\"http://tempuri.org/" + method + "\"");
                System.Net.Http.HttpResponseMessage reply = await client.PostAsync(service, content);
                string text = await reply.Content.ReadAsStringAsync();
                Assert.True(reply.StatusCode == HttpStatusCode.OK, method + ": " + text);
                return XDocument.Parse(text).Descendants(ns + (method + "Result")).Single().Value;
            }
        }

        // The mobile API (Android_New.asmx): a string reply.
        private static async Task<string> Text(string method, params (string Name, object Value)[] fields)
        {
            return (await Post("Android_New.asmx", method, fields)).Value;
        }

        // The mobile API (Android_New.asmx): an array-of-strings reply.
        private static async Task<string[]> Strings(string method, params (string Name, object Value)[] fields)
        {
            return (await Post("Android_New.asmx", method, fields)).Elements().Select(e => e.Value).ToArray();
        }

        // A string reply holding DataTable XML: its rows.
        private static List<XElement> Rows(string xml)
        {
            return XDocument.Parse(xml).Root.Elements().ToList();
        }

        // Adds an employee from the app (branch, department, designation and policy 1, the
        // company's first entries); returns its EmpId.
        private static async Task<int> AddEmployee(string company, string code, string card, string name, string shift = "General", int shiftId = 1, int dept = 1)
        {
            Assert.Equal("New Employee Inserted", await Text("Insert_Employee", ("loginname", company), ("username", "boss"),
                ("Empcode", code), ("Cardno", card), ("Employeename", name), ("CompanyID", 1), ("Branchid", 1), ("deptid", dept),
                ("degig_id", 1), ("shiftId", shiftId), ("shiftcode", shift), ("FirstOffDay", "Sunday"), ("SecondOffDaytype", ""),
                ("SecondOffDay", ""), ("HalfDayShiftID", 0), ("SecondWeekOffDays", ""), ("PolicyId", 1), ("allownotification", "0"),
                ("ActiveGeo", 0), ("branch_access", "1"), ("Phoneno", ""), ("temp1", ""), ("BasicSalary", 1000)));
            return Convert.ToInt32(Data.Table(company, "select EmpId from Mst_Employee where EmpCode=@c", ("@c", code)).Rows[0][0]);
        }

        // A working day (not Sunday, the employees' weekly off) of this month, on or before today
        // where there is one: this month's duty roster is made when an employee is added.
        private static DateTime WorkingDay()
        {
            DateTime day = DateTime.Today;
            while (day.DayOfWeek == DayOfWeek.Sunday)
                day = day.Day > 1 ? day.AddDays(-1) : day.AddDays(1);
            return day;
        }

        private static DataRow Attendance(string company, int empId, DateTime day)
        {
            return Data.Table(company, "select Status, LateArrival, HoursWorked, In1, Out2 from Tran_Attendance where EmpId=@e and convert(char(10),DateOffice,112)=@d",
                ("@e", empId), ("@d", day.ToString("yyyyMMdd"))).Rows[0];
        }

        // The admin's dashboard counts today's staff, present and absent within his
        // branches and departments, and the trial days left; an unknown corporate id gets zeros.
        [Fact]
        public async Task DashboardCountsTodaysAttendance()
        {
            string company = await Companies.SignUpOnTheWeb("boss", "Secret1");
            int alice = await AddEmployee(company, "E1", "101", "Alice");
            await AddEmployee(company, "E2", "102", "Bob");
            Assert.Equal("Attendance Mark Successfully", await Text("MarkManualAttendance", ("loginname", company), ("username", "boss"),
                ("Empid", alice), ("punchdate", DateTime.Today.ToString("yyyy-MM-dd")), ("intime", "09:00"), ("OutTime", "")));
            string[] counts = await Strings("AttendanceCount_new", ("loginname", company), ("username", "boss"), ("DeviceToken", ""));
            Assert.Equal("1", counts[0]);
            Assert.Equal("1", counts[1]);
            Assert.Equal("2", counts[2]);
            Assert.True(int.Parse(counts[4]) > 0, "trial days left: " + counts[4]);
            string[] unknown = await Strings("AttendanceCount_new", ("loginname", company + "x"), ("username", "boss"), ("DeviceToken", ""));
            Assert.All(unknown, value => Assert.Equal("0", value));
        }

        // An employee's profile photo is stored from the app and sent back with his
        // profile; his phone number is updated.
        [Fact]
        public async Task EmployeeUpdatesPhotoAndPhone()
        {
            string company = await Companies.SignUpOnTheWeb("boss", "Secret1");
            await AddEmployee(company, "E1", "101", "Alice");
            string photo = Convert.ToBase64String(new byte[] { 0xFF, 0xD8, 0xFF, 0xE0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 0xFF, 0xD9 });
            Assert.Equal("Profile Photo Update Successfully", (await Strings("UpdateEmpPhoto_user", ("loginname", company), ("username", "E1"), ("Photo", photo)))[0]);
            JsonElement profile = JsonDocument.Parse(await Text("GetEmpPhoto_User", ("loginname", company), ("Empcode", "E1"), ("DeviceToken", ""))).RootElement;
            Assert.Equal(photo, profile.GetProperty("User_Photo_Base64").GetString());
            Assert.Equal("Phone Number update successfully", await Text("Update_employeePhone", ("loginname", company), ("username", "E1"), ("Phoneno", "5551234")));
            Assert.Equal("5551234", Data.Table(company, "select PhoneNo from Mst_Employee where EmpCode='E1'").Rows[0][0]);
        }

        // An employee punches in and out by GPS from the app: both punches are kept
        // with their place, and the day is worked out from them.
        [Fact]
        public async Task EmployeePunchesByGps()
        {
            string company = await Companies.SignUpOnTheWeb("boss", "Secret1");
            int alice = await AddEmployee(company, "E1", "101", "Alice");
            DateTime day = WorkingDay();
            foreach (string time in new[] { "09:00", "18:30" })
            {
                string at = day.ToString("yyyy-MM-dd ") + time;
                Assert.Equal("Gate 1", (await Strings("MarkGpsAttendance1new", ("loginname", company), ("username", "E1"), ("pwd", at), ("date", at),
                    ("lan", "28.6139"), ("log", "77.2090"), ("Address", "Gate 1"), ("imei", "IMEI1")))[0]);
            }
            DataTable punches = Data.Table(company, "select location, lan, ImeiNo from Tran_ManualPunch_loc where Cardno='00000101'");
            Assert.Equal(2, punches.Rows.Count);
            Assert.Equal("28.6139", punches.Rows[0]["lan"]);
            DataRow row = Attendance(company, alice, day);
            Assert.Equal("P", row["Status"].ToString().Trim());
            Assert.Equal(570, Convert.ToInt32(row["HoursWorked"]));
        }
        // The admin marks an employee's in and out times by hand from the app: the
        // punches are kept as manual ones and the day is worked out (present, hours worked).
        [Fact]
        public async Task AdminMarksAttendanceByHand()
        {
            string company = await Companies.SignUpOnTheWeb("boss", "Secret1");
            int bob = await AddEmployee(company, "E2", "102", "Bob");
            DateTime day = WorkingDay();
            Assert.Equal("Attendance Mark Successfully", await Text("MarkManualAttendance", ("loginname", company), ("username", "boss"),
                ("Empid", bob), ("punchdate", day.ToString("yyyy-MM-dd")), ("intime", "9:00"), ("OutTime", "18:00")));
            DataTable punches = Data.Table(company, "select IsManual, Paycode from Tran_MachineRawPunch where CardNo='00000102'");
            Assert.Equal(2, punches.Rows.Count);
            Assert.All(punches.Rows.Cast<DataRow>(), p => Assert.Equal("Y", p["IsManual"]));
            DataRow row = Attendance(company, bob, day);
            Assert.Equal("P", row["Status"].ToString().Trim());
            Assert.Equal(540, Convert.ToInt32(row["HoursWorked"]));
        }

        // The daily report lists each employee's times, status and hours for a day;
        // the monthly one sums each employee's present days; an employee sees his own month; the
        // temperature report lists the day's device punches with a body temperature (the day sent
        // without leading zeros), and is empty for a name that is no user.
        [Fact]
        public async Task DailyAndMonthlyReports()
        {
            string company = await Companies.SignUpOnTheWeb("boss", "Secret1");
            int alice = await AddEmployee(company, "E1", "101", "Alice");
            await AddEmployee(company, "E2", "102", "Bob");
            DateTime day = WorkingDay();
            await Text("MarkManualAttendance", ("loginname", company), ("username", "boss"), ("Empid", alice),
                ("punchdate", day.ToString("yyyy-MM-dd")), ("intime", "09:00"), ("OutTime", "17:30"));
            List<XElement> daily = Rows(await Text("DailyAttendance", ("loginname", company), ("username", "boss"), ("Date1", day.ToString("yyyy-MM-dd"))));
            Assert.Equal(new[] { "E1", "E2" }, daily.Select(r => r.Element("EmpCode").Value));
            Assert.Equal("09:00", daily[0].Element("In1").Value);
            Assert.Equal("17:30", daily[0].Element("Out1").Value);
            Assert.Equal("P", daily[0].Element("Status").Value.Trim());
            Assert.Equal("08:30", daily[0].Element("HoursWorks").Value);
            Assert.Equal("A", daily[1].Element("Status").Value.Trim());
            List<XElement> monthly = Rows(await Text("MonthlyAttendance", ("loginname", company), ("username", "boss"), ("Date1", day.ToString("yyyy-MM-dd"))));
            Assert.Equal(new[] { "E1", "E2" }, monthly.Select(r => r.Element("EmpCode").Value));
            Assert.Equal("1.00", monthly[0].Element("In1").Value);
            List<XElement> own = Rows(await Text("Employee_MonthlyAttendance", ("loginname", company), ("username", "E1"), ("Date1", day.ToString("yyyy-MM-dd"))));
            Assert.Equal("P", own.Single(r => r.Element("DateOFFICE").Value == day.ToString("dd/MM/yyyy")).Element("status").Value.Trim());
            // A device's punch with the temperature it took, and its photo.
            Data.Table(company, "insert into Tran_MachineRawPunch(CardNo, PunchDatetime, MachineNo, IsManual, temp) values('00000101', @t, 1, 'N', '36.5C'); " +
                "insert into Temprature_data(Imagedata, tran_machinerawpunch) values('', SCOPE_IDENTITY())", ("@t", day.ToString("yyyy-01-05 ") + "08:55"));
            foreach (string service in new[] { "Android_New.asmx", "Android.asmx" })
            {
                XElement temperature = Rows((await Post(service, "Daily_Temp_Report", ("loginname", company), ("username", "boss"), ("Date1", "5/1/" + day.Year))).Value).Single();
                Assert.Equal("E1", temperature.Element("Emp_x0020_Code").Value);
                Assert.Equal("08:55:00", temperature.Element("Punch_Time").Value);
                Assert.Empty(Rows((await Post(service, "Daily_Temp_Report", ("loginname", company), ("username", "nobody"), ("Date1", "05/01/" + day.Year))).Value));
            }
        }

        // Punches from a device are processed for a day: in and out on
        // time is present; 45 minutes after the shift's start is present-late with 45 minutes late;
        // within the policy's grace is not late; no punch is absent.
        [Fact]
        public async Task ProcessingWorksOutPresentLateAndAbsent()
        {
            string company = await Companies.SignUpOnTheWeb("boss", "Secret1");
            int[] staff =
            {
                await AddEmployee(company, "E1", "101", "Alice"), await AddEmployee(company, "E2", "102", "Bob"),
                await AddEmployee(company, "E3", "103", "Carol"), await AddEmployee(company, "E4", "104", "Dan")
            };
            DateTime day = WorkingDay();
            foreach ((string card, string time) in new[] { ("101", "09:00"), ("101", "18:00"), ("102", "09:45"), ("102", "18:00"), ("103", "09:05"), ("103", "18:00") })
                Data.Table(company, "insert into Tran_MachineRawPunch(CardNo, PunchDatetime, MachineNo, IsManual, P_Day) values(@c, @t, 1, 'N', 'N')",
                    ("@c", "00000" + card), ("@t", day.ToString("yyyy-MM-dd ") + time));
            string[] reply = await Strings("ProcessData", ("loginname", company), ("username", "boss"), ("Date1", day.ToString("d/M/yyyy")));
            Assert.Equal("1", reply[0]);
            DataRow alice = Attendance(company, staff[0], day), bob = Attendance(company, staff[1], day);
            DataRow carol = Attendance(company, staff[2], day), dan = Attendance(company, staff[3], day);
            Assert.Equal("P", alice["Status"].ToString().Trim());
            Assert.Equal(0, Convert.ToInt32(alice["LateArrival"]));
            Assert.Equal("P-LT", bob["Status"].ToString().Trim());
            Assert.Equal(45, Convert.ToInt32(bob["LateArrival"]));
            Assert.Equal("P", carol["Status"].ToString().Trim());
            Assert.Equal(0, Convert.ToInt32(carol["LateArrival"]));
            Assert.Equal("A", dan["Status"].ToString().Trim());
        }
        // The admin switches live GPS tracking on for an employee, with its interval;
        // the app reads the switch, and the list shows who is tracked.
        [Fact]
        public async Task AdminSwitchesGpsTracking()
        {
            string company = await Companies.SignUpOnTheWeb("boss", "Secret1");
            await AddEmployee(company, "E1", "101", "Alice");
            await AddEmployee(company, "E2", "102", "Bob");
            Assert.Equal("Update Done", await Text("UpdateActiveGps", ("loginname", company), ("username", "boss"), ("empcode", "E1"), ("status", 1), ("minuts", 15)));
            Assert.Equal("1", (await Post("Android_New.asmx", "EmpActiveGpsStatus", ("loginname", company), ("Empcode", "E1"))).Value);
            Assert.Equal("0", (await Post("Android_New.asmx", "EmpActiveGpsStatus", ("loginname", company), ("Empcode", "E2"))).Value);
            JsonElement list = JsonDocument.Parse(await Text("ActiveGpsList", ("loginname", company), ("username", "boss"))).RootElement;
            Assert.Equal(new[] { 1, 0 }, list.EnumerateArray().Select(e => e.GetProperty("GpsActive").GetInt32()));
            JsonElement profile = JsonDocument.Parse(await Text("GetEmpPhoto_User", ("loginname", company), ("Empcode", "E1"), ("DeviceToken", ""))).RootElement;
            Assert.Equal("15", profile.GetProperty("minuts").GetString());
        }

        // The admin sees the day's GPS punches waiting, approves one (it leaves the
        // waiting list, stays in the report) and deletes the other.
        [Fact]
        public async Task AdminApprovesGpsPunches()
        {
            string company = await Companies.SignUpOnTheWeb("boss", "Secret1");
            await AddEmployee(company, "E1", "101", "Alice");
            DateTime day = WorkingDay();
            foreach (string time in new[] { "09:00", "18:00" })
                await Strings("MarkGpsAttendance1new", ("loginname", company), ("username", "E1"), ("pwd", ""), ("date", day.ToString("yyyy-MM-dd ") + time),
                    ("lan", "28.61"), ("log", "77.20"), ("Address", "Site " + time), ("imei", "IMEI1"));
            (string Name, object Value)[] query = { ("loginname", company), ("username", "boss"), ("Entrydate", day.ToString("yyyy-MM-dd")) };
            JsonElement waiting = JsonDocument.Parse(await Text("Gps_Punchlist", query)).RootElement;
            Assert.Equal(new[] { "18:00", "09:00" }, waiting.EnumerateArray().Select(e => e.GetProperty("Time1").GetString()));
            int first = waiting[1].GetProperty("id").GetInt32(), second = waiting[0].GetProperty("id").GetInt32();
            Assert.Equal("Gps Punch Approved", await Text("Approved_Gps", ("loginname", company), ("username", "boss"), ("punchid", first), ("status", 1)));
            Assert.Equal("Gps Punch Deleted", await Text("Approved_Gps", ("loginname", company), ("username", "boss"), ("punchid", second), ("status", 0)));
            Assert.Empty(JsonDocument.Parse(await Text("Gps_Punchlist", query)).RootElement.EnumerateArray());
            JsonElement report = JsonDocument.Parse(await Text("GPS_PUnch_Report", query)).RootElement;
            Assert.Equal("Site 09:00", report.EnumerateArray().Single().GetProperty("location").GetString());
        }

        // Leave types are made (the code is the key); an employee without a leave
        // balance is refused; the admin applies for him, the application waits, and once approved
        // his days are marked with the leave code.
        [Fact]
        public async Task LeaveIsAppliedAndApproved()
        {
            string company = await Companies.SignUpOnTheWeb("boss", "Secret1");
            int alice = await AddEmployee(company, "E1", "101", "Alice");
            for (int i = 0; i < 2; i++)
                await Text("Insert_Leave", ("loginname", company), ("username", "boss"), ("LtypeCode", "CL"), ("LTypeName", "Casual Leave"),
                    ("WeekOFF", "0"), ("Holiday", "0"), ("isAccrual", "0"), ("AccrualType", ""), ("Paid", "1"));
            JsonElement types = JsonDocument.Parse(await Text("LeaveTypeList", ("loginname", company), ("username", "boss"))).RootElement;
            Assert.Equal("CL", types.EnumerateArray().Single().GetProperty("LtypeCode").GetString());
            DateTime day = WorkingDay();
            Assert.StartsWith("Message: You Dont have enough Leave Balance", (await Strings("LeaveApplyforEmployee_New", ("loginname", company), ("username", "E1"),
                ("leavecode", "CL"), ("fromdate", day.ToString("yyyy-MM-dd")), ("todate", day.ToString("yyyy-MM-dd")), ("reason", "Trip"), ("Days", "Full Day")))[0]);
            Assert.Equal("Leave Apply Successfully", (await Strings("LeaveApplyforadmin", ("loginname", company), ("employeename", "E1:Alice"),
                ("leavecode", "CL"), ("fromdate", day.ToString("d/M/yyyy")), ("todate", day.ToString("d/M/yyyy")), ("reason", "Trip")))[0]);
            string today = DateTime.Today.ToString("yyyy-MM-dd");
            JsonElement waiting = JsonDocument.Parse(await Text("Leave_ApplicationList", ("loginname", company), ("username", "boss"),
                ("fromdate", today), ("todate", today), ("ApprovedType", "UnApproved"))).RootElement.EnumerateArray().Single();
            Assert.Equal("Casual Leave", waiting.GetProperty("LTypeName").GetString());
            Assert.Equal("Approved", await Text("ApprovedLeave", ("loginname", company), ("username", "boss"), ("leaveid", waiting.GetProperty("Rwid").GetInt32()), ("status", 1)));
            Assert.Equal("CL", Attendance(company, alice, day)["Status"].ToString().Trim());
        }

        // Companies and branches are added from the app; a new branch joins the
        // admin's branches (the only one where the company had none) and belongs to the company
        // named; a user given no company lists none.
        [Fact]
        public async Task CompaniesAndBranchesAreAdded()
        {
            string company = await Companies.SignUpOnTheWeb("boss", "Secret1");
            Assert.Equal("Message: Your Record Successfully Saved", (await Strings("Insert_Company", ("loginname", company), ("username", "boss"),
                ("CompanyNAme", "Second Co"), ("addresss", "2 Road"), ("Phoneno", "123")))[0]);
            Assert.Equal("Inserted", (await Strings("Insert_Branch", ("loginname", company), ("username", "boss"), ("CompanyNAme", "Second Co"),
                ("BranchName", "North"), ("BranchAddress", "3 Road"), ("PhoneNo", "1"), ("EmailId", "north@example.com"),
                ("lat", "28.6"), ("log", "77.2"), ("Arera", "100"), ("chk1", "1")))[0]);
            Assert.Equal(new[] { "Second Co", "Web Test Co" }, Rows(await Text("CompanyList", ("loginname", company), ("username", "boss"))).Select(r => r.Element("CompanyName").Value));
            XElement north = Rows(await Text("BranchList", ("loginname", company), ("username", "boss"))).Single(r => r.Element("Branch_Name").Value == "North");
            Assert.Equal("Second Co", north.Element("CompanyName").Value);
            Assert.Equal("1,2", Data.Table(company, "select Branch_per from Mst_User where User_Login_Id='boss'").Rows[0][0]);
            // A company left with no branch: the first new one is the admin's only branch.
            Data.Table(company, "delete from Mst_Branch; update Mst_User set Branch_per='' where User_Login_Id='boss'");
            Assert.Equal("Inserted", (await Strings("Insert_Branch", ("loginname", company), ("username", "boss"), ("CompanyNAme", "Second Co"),
                ("BranchName", "South"), ("BranchAddress", "4 Road"), ("PhoneNo", "2"), ("EmailId", "south@example.com"), ("lat", "28.6"), ("log", "77.2"), ("Arera", "100"), ("chk1", "1")))[0]);
            Assert.Equal(Data.Table(company, "select BranchId from Mst_Branch where Branch_Name='South'").Rows[0][0].ToString(), Data.Table(company, "select Branch_per from Mst_User where User_Login_Id='boss'").Rows[0][0]);
            // A user given no company sees none.
            Data.Table(company, "update Mst_User set Company_per='' where User_Login_Id='boss'");
            Assert.DoesNotContain("Second Co", await Text("Select_All_Company", ("loginname", company), ("username", "boss")));
        }

        // Departments and designations are added, renamed and listed; a name already
        // there is refused; a new department joins the admin's departments, so its staff show in
        // his reports.
        [Fact]
        public async Task DepartmentsAndDesignations()
        {
            string company = await Companies.SignUpOnTheWeb("boss", "Secret1");
            Assert.Equal("New Department Saved", await Text("Insert_Department", ("loginname", company), ("username", "boss"), ("DepartmentName", "Sales"), ("dept_Description", "S")));
            Assert.Equal("This  Department Already Exist", await Text("Insert_Department", ("loginname", company), ("username", "boss"), ("DepartmentName", "Sales"), ("dept_Description", "S")));
            Assert.Equal(" Department Successfully Update", await Text("Update_Department", ("loginname", company), ("username", "boss"), ("deptid", "2"), ("DepartmentName", "Field Sales"), ("Dept_Description", "F")));
            JsonElement departments = JsonDocument.Parse(await Text("DepartmentList", ("loginname", company), ("username", "boss"))).RootElement;
            Assert.Equal(new[] { "Field Sales", "General" }, departments.EnumerateArray().Select(e => e.GetProperty("Dept_Name").GetString()).OrderBy(n => n));
            Assert.Equal("New Designation Saved", await Text("Insert_Designation", ("loginname", company), ("username", "boss"), ("Designation", "Clerk")));
            JsonElement designations = JsonDocument.Parse(await Text("DesignationList", ("loginname", company), ("username", "boss"))).RootElement;
            Assert.Contains("Clerk", designations.EnumerateArray().Select(e => e.GetProperty("Desig_Name").GetString()));
            await AddEmployee(company, "E1", "101", "Alice", dept: 2);
            List<XElement> daily = Rows(await Text("DailyAttendance", ("loginname", company), ("username", "boss"), ("Date1", WorkingDay().ToString("yyyy-MM-dd"))));
            Assert.Equal("Alice", daily.Single().Element("EmployeeName").Value);
        }

        // A shift (a three-letter code, as the duty roster reads them) and an
        // office-time policy are added from the app (a shift code already there is refused); an
        // employee on the new shift is late by the minutes after its own start.
        [Fact]
        public async Task ShiftsAndPolicies()
        {
            string company = await Companies.SignUpOnTheWeb("boss", "Secret1");
            (string Name, object Value)[] shift =
            {
                ("loginname", company), ("username", "boss"), ("Shiftcode", "MID"), ("Starttime", "10:00"), ("Endtime", "19:00"), ("Duration", "09:00"),
                ("IsNightShift", "0"), ("FirstWeeklyOff", "Sunday"), ("SecondWeeklyOff", ""), ("SecondWOType", ""), ("HalfDayShift", "0"), ("SecondWeekOffDays", ""),
                ("RemoveDuplicatePunch", "00:02"), ("MaxEarlyHourAllow", "02:00"), ("MaxOTAllow", "06:00"), ("NoofPresentforWeeklyOff", "4"),
                ("OTCalculation", "1"), ("WorkingCalculation", "1"), ("SinglePunchPolicy", "None"), ("AAA", "0"), ("LWOL", "0")
            };
            Assert.Equal("New Shift Created", await Text("Insert_Shift", shift));
            Assert.Equal("This Shift Code Already Exist in Database", await Text("Insert_Shift", shift));
            JsonElement late = JsonDocument.Parse(await Text("Bind_Shift_List", ("loginname", company), ("username", "boss"))).RootElement.EnumerateArray()
                .Single(e => e.GetProperty("ShiftCode").GetString() == "MID");
            Assert.Equal("Inserted", await Text("Insert_OfficeTimePolicy", ("loginname", company), ("username", "boss"), ("OfficeTimePolicyName", "Strict"),
                ("LateHour", "00:05"), ("EarlyHour", "00:05"), ("PresentDuration", "04:00"), ("HalfDayWorkHour", "04:00"), ("RequiredPunch", "2"), ("SinglePunchValue", "0"),
                ("LateSettingEnable", "0"), ("NoOfLateInAMonth", "0"), ("MarkifLate", ""), ("Latetime", ""), ("IgnoreOTSetting", "0"), ("EnableShowLunchAsOt", "0")));
            JsonElement policies = JsonDocument.Parse(await Text("Bind_OfficeTimePolicy_List", ("loginname", company), ("username", "boss"))).RootElement;
            Assert.Contains("Strict", policies.EnumerateArray().Select(e => e.GetProperty("OfficeTimePolicyName").GetString()));
            int alice = await AddEmployee(company, "E1", "101", "Alice", "MID", late.GetProperty("ShiftId").GetInt32());
            DateTime day = WorkingDay();
            await Text("MarkManualAttendance", ("loginname", company), ("username", "boss"), ("Empid", alice),
                ("punchdate", day.ToString("yyyy-MM-dd")), ("intime", "10:20"), ("OutTime", "19:00"));
            DataRow row = Attendance(company, alice, day);
            Assert.Equal("P-LT", row["Status"].ToString().Trim());
            Assert.Equal(20, Convert.ToInt32(row["LateArrival"]));
        }

        // A holiday is given to chosen employees: it is listed, and their day turns
        // to a holiday while the others' does not; deleting it takes it off the list.
        [Fact]
        public async Task HolidaysForChosenEmployees()
        {
            string company = await Companies.SignUpOnTheWeb("boss", "Secret1");
            int alice = await AddEmployee(company, "E1", "101", "Alice");
            int bob = await AddEmployee(company, "E2", "102", "Bob");
            DateTime day = WorkingDay();
            Assert.Equal("New Holiday Inserted", await Text("Insert_Holiday", ("loginname", company), ("username", "boss"), ("Empid", alice.ToString()),
                ("holidayname", "Founders Day"), ("HolidayDate", day.ToString("yyyy-MM-dd")), ("holidaydesc", "")));
            JsonElement holiday = JsonDocument.Parse(await Text("HolidayList", ("loginname", company), ("username", "boss"))).RootElement.EnumerateArray().Single();
            Assert.Equal("Founders Day", holiday.GetProperty("HolidayName").GetString());
            Assert.Equal(day.ToString("dd/MM/yyyy"), holiday.GetProperty("HolidayDate").GetString());
            Assert.Equal("HLD", Attendance(company, alice, day)["Status"].ToString().Trim());
            Assert.Equal("A", Attendance(company, bob, day)["Status"].ToString().Trim());
            Assert.Equal(" Holiday Deleted", await Text("Delete_Holiday", ("loginname", company), ("username", "boss"), ("HolidayID", holiday.GetProperty("HolidayID").GetInt32())));
            Assert.Empty(JsonDocument.Parse(await Text("HolidayList", ("loginname", company), ("username", "boss"))).RootElement.EnumerateArray());
        }

        // Employees are added, changed, listed and
        // deleted from the app; a code or card already there is refused; past the number of
        // staff the trial allows (10), no more are added.
        [Fact]
        public async Task EmployeesAndTheStaffLimit()
        {
            string company = await Companies.SignUpOnTheWeb("boss", "Secret1");
            int alice = await AddEmployee(company, "E1", "101", "Alice");
            Assert.Equal("Already exists", await Text("Insert_Employee", ("loginname", company), ("username", "boss"), ("Empcode", "E9"), ("Cardno", "101"),
                ("Employeename", "Copy"), ("CompanyID", 1), ("Branchid", 1), ("deptid", 1), ("degig_id", 1), ("shiftId", 1), ("shiftcode", "General"),
                ("FirstOffDay", "Sunday"), ("SecondOffDaytype", ""), ("SecondOffDay", ""), ("HalfDayShiftID", 0), ("SecondWeekOffDays", ""), ("PolicyId", 1),
                ("allownotification", "0"), ("ActiveGeo", 0), ("branch_access", "1"), ("Phoneno", ""), ("temp1", ""), ("BasicSalary", 1000)));
            Assert.StartsWith("Employee Update", await Text("Update_Employee", ("loginname", company), ("username", "boss"), ("Empid", alice), ("Empcode", "E1"),
                ("Cardno", "101"), ("Employeename", "Alice Smith"), ("CompanyID", 1), ("Branchid", 1), ("deptid", 1), ("degig_id", 1), ("shiftId", 1),
                ("shiftcode", "General"), ("FirstOffDay", "Saturday"), ("SecondOffDaytype", ""), ("SecondOffDay", ""), ("HalfDayShiftID", 0), ("SecondWeekOffDays", ""),
                ("PolicyId", 1), ("allownotification", "0"), ("ActiveGeo", 0), ("branch_access", "1"), ("Phoneno", "555"), ("temp1", ""), ("BasicSalary", 1000)));
            JsonElement found = JsonDocument.Parse(await Text("Select_Employee_ByID", ("loginname", company), ("username", "boss"), ("Empid", alice))).RootElement[0];
            Assert.Equal("Alice Smith", found.GetProperty("empname").GetString());
            Assert.Equal("Saturday", found.GetProperty("firstoffday").GetString());
            for (int i = 2; i <= 10; i++)
                await AddEmployee(company, "E" + i, (100 + i).ToString(), "Staff " + i);
            Assert.Equal("Sorry you cant add More employee need to upgrade your Account", await Text("Insert_Employee", ("loginname", company), ("username", "boss"),
                ("Empcode", "E11"), ("Cardno", "111"), ("Employeename", "Eleventh"), ("CompanyID", 1), ("Branchid", 1), ("deptid", 1), ("degig_id", 1), ("shiftId", 1),
                ("shiftcode", "General"), ("FirstOffDay", "Sunday"), ("SecondOffDaytype", ""), ("SecondOffDay", ""), ("HalfDayShiftID", 0), ("SecondWeekOffDays", ""),
                ("PolicyId", 1), ("allownotification", "0"), ("ActiveGeo", 0), ("branch_access", "1"), ("Phoneno", ""), ("temp1", ""), ("BasicSalary", 1000)));
            Assert.Equal("Employee Deleted", await Text("Delete_Employee", ("loginname", company), ("username", "boss"), ("Empid", alice)));
            JsonElement list = JsonDocument.Parse(await Text("EmployeeList", ("loginname", company), ("username", "boss"))).RootElement;
            Assert.Equal(9, list.GetArrayLength());
            Assert.DoesNotContain("E1", list.EnumerateArray().Select(e => e.GetProperty("EmpCode").GetString()));
        }

        // The admin saves the company's SMS gateway and mail settings and reads them
        // back; a user who is not an admin of the company saves nothing.
        [Fact]
        public async Task SmsAndMailSettings()
        {
            string company = await Companies.SignUpOnTheWeb("boss", "Secret1");
            (string Name, object Value)[] settings(string user) => new (string, object)[]
            {
                ("loginname", company), ("username", user), ("S_API", "http://127.0.0.1:8025/sms?to=#mobile&msg=#msg"), ("SenderID", "TELRE"), ("Uname", "u"), ("pwd", "p"),
                ("Active", "1"), ("inSms", "In at #time"), ("OutSms", "Out"), ("AbsentSms", "Absent"), ("instat", "1"), ("OutStat", "0"), ("AbsentStat", "0"),
                ("andriodstate", "0"), ("LateStat", "1"), ("Latesms", "Late"), ("Smtp_Name", "127.0.0.1"), ("Smtp_port", "2525"), ("Smtp_Email", "hr@example.com"), ("smtp_pwd", "pw")
            };
            Assert.Equal("Try again later", await Text("Sms_Config", settings("stranger")));
            Assert.Equal("Sms configure setting save successfully", await Text("Sms_Config", settings("boss")));
            XElement saved = Rows(await Text("GetSms_Config", ("loginname", company), ("username", "boss"))).Single();
            Assert.Equal("http://127.0.0.1:8025/sms?to=#mobile&msg=#msg", saved.Element("S_API").Value);
            Assert.Equal("In at #time", saved.Element("inSms").Value);
            Assert.Equal("hr@example.com", saved.Element("Smtp_Email").Value);
        }

        // The device offer: a device whose serial is on the free-subscription
        // list is added and listed; a device number or serial already there is refused, and a
        // serial not on the list is refused the offer.
        [Fact]
        public async Task DevicesAreRegistered()
        {
            string company = await Companies.SignUpOnTheWeb("boss", "Secret1");
            string serial = Companies.Unique("SN"), other = Companies.Unique("SN");
            Data.Table(Data.Master, "insert into DeviceList(DeviceSrno) values(@s)", ("@s", serial));
            (string Name, object Value)[] device(string number, string srno) => new (string, object)[]
            {
                ("loginname", company), ("username", "boss"), ("Deviceno", number), ("Device_SerialNo", srno), ("Device_In_Out_Mode", "IN"), ("Device_Model", "PAFIS"),
                ("Branchid", 1), ("Device_Name", "Front door"), ("Srno_for_synchronizationEnrollment", ""), ("DevicePort", "9001"), ("TimeZone", "")
            };
            string number = await Text("GetLastDeviceid", ("loginname", company), ("username", "boss"));
            Assert.Equal("2", number);
            Assert.StartsWith("Message:This device is not eligible for the one-year free subscription offer", await Text("AddDevice", device(number, other)));
            Assert.Equal("Device Add Successfully", await Text("AddDevice", device(number, serial)));
            Assert.Equal("Message : This device No already exist in the records", await Text("AddDevice", device(number, other)));
            Assert.Equal("This Device Serial No Already Exist In Data", await Text("AddDevice", device("3", serial)));
            JsonElement added = JsonDocument.Parse(await Text("getDeviceList", ("loginname", company), ("username", "boss"))).RootElement.EnumerateArray().Single();
            Assert.Equal(serial, added.GetProperty("Device_SerialNo").GetString());
            Assert.Equal("Front door", added.GetProperty("Device_Name").GetString());
            // A user enrolled on the device from the app (once it has checked in) becomes an employee of the company.
            await AddEmployee(company, "E1", "101", "Alice");
            Data.Table(Data.Master, "insert into tbl_fkdevice_status(device_id, device_name, connected, last_update_time) values(@d, 'PAFIS', 1, getdate())", ("@d", serial));
            Assert.StartsWith("User :205 Upload complete", await Text("Enroll_Photo_InDevice", ("DeviceModelNo", "PAFIS"), ("SerialNumber", serial), ("EnrollNumber", "205"),
                ("EmployeeName", "Ravi"), ("user_privilege", "USER"), ("ImageBase64", "AQID")));
            Assert.Equal("Ravi", Data.Table(company, "select EmpName from Mst_Employee where CardNo='00000205'").Rows[0][0]);
        }
        // An admin who forgot his password gets his sign-in details by mail at the
        // company's address (an unknown address gets none); he changes it from the app (not with a
        // wrong old password) and signs in with the new one only.
        [Fact]
        public async Task ForgottenAndChangedPassword()
        {
            string company = await Companies.SignUpOnTheWeb("boss", "Secret1");
            Assert.Equal("This Email Address Found In Our Database", await Text("forgetpassword", ("emailid", "nobody-" + company + "@example.com"), ("mode", 0)));
            Assert.Equal("Your Login Details send your email Please check your email", await Text("forgetpassword", ("emailid", company + "@example.com"), ("mode", 0)));
            string mail = Data.LastMail(company + "@example.com");
            Assert.Contains("Your Corporate Id: " + company, mail);
            Assert.Contains("Password: Secret1", mail);
            // A wrong old password changes nothing, on either service.
            Assert.Equal("Old Password is incorrect", (await Strings("ChangePassword", ("loginname", company), ("username", "boss"),
                ("oldpwd", "Wrong1"), ("newpwd", "Other1"), ("logintype", "Admin")))[0]);
            Assert.Equal("Old Password is incorrect", (await Post("Android.asmx", "ChangePassword", ("loginname", company), ("username", "boss"), ("pwd", ""),
                ("oldpwd", "Wrong1"), ("newpwd", "Other1"), ("logintype", "Admin"))).Elements().First().Value);
            Assert.Equal("Your Password Successfully Changed", (await Strings("ChangePassword", ("loginname", company), ("username", "boss"),
                ("oldpwd", "Secret1"), ("newpwd", "Secret2"), ("logintype", "Admin")))[0]);
            Assert.Equal("1", (await Strings("LoginNew", ("loginname", company), ("username", "boss"), ("pwd", "Secret2")))[0]);
            Assert.NotEqual("1", (await Strings("LoginNew", ("loginname", company), ("username", "boss"), ("pwd", "Secret1")))[0]);
        }

        // A phone's IMEI is checked against the vendor's whitelist, by
        // the mobile API and by its own service.
        [Fact]
        public async Task ImeiWhitelist()
        {
            string imei = Companies.Unique("35");
            Data.Table(Data.Master, "insert into VtpData(imei) values(@i)", ("@i", imei));
            Assert.Equal("1", (await Post("Android_New.asmx", "VTPIMEICheck", ("IMEINo", imei))).Value);
            Assert.Equal("0", (await Post("Android_New.asmx", "VTPIMEICheck", ("IMEINo", imei + "9"))).Value);
            Assert.Equal("1", (await Post("Vtp.asmx", "VTPIMEICheck", ("IMEINo", imei))).Elements().Single().Value);
            Assert.Equal("0", (await Post("Vtp.asmx", "VTPIMEICheck", ("IMEINo", imei + "9"))).Elements().Single().Value);
        }

        // The pages' cascading drop-downs list the signed-in admin's companies, and the
        // branches of the chosen company among his, and the lists of his company's database;
        // without a session there is nothing to list.
        [Fact]
        public async Task DropDownsOfTheSignedInAdmin()
        {
            (Site site, string database) = await Companies.AdminSession();
            using (site)
            {
                Page companies = await site.Post("WebService.asmx/BindCompany", new Dictionary<string, string> { ["knownCategoryValues"] = "", ["category"] = "Company" });
                XNamespace ns = "http://tempuri.org/";
                XElement company = XDocument.Parse(companies.Html).Root.Elements().Single();
                Assert.Equal("1", company.Element(ns + "value").Value);
                Assert.Equal(Data.Table(database, "select CompanyName from Mst_Company where CompanyId=1").Rows[0][0], company.Element(ns + "name").Value);
                Page branches = await site.Post("WebService.asmx/BindBranch", new Dictionary<string, string> { ["knownCategoryValues"] = "Company:1;", ["category"] = "Branch" });
                Assert.Equal(new[] { "Head Office" }, XDocument.Parse(branches.Html).Root.Elements().Select(e => e.Element(ns + "name").Value));
                Page none = await site.Post("WebService.asmx/BindBranch", new Dictionary<string, string> { ["knownCategoryValues"] = "Company:2;", ["category"] = "Branch" });
                Assert.Empty(XDocument.Parse(none.Html).Root.Elements());
                foreach ((string method, string name) in new[] { ("SelectBranchList", "Head Office"), ("SelectDepartmentList", "General") })
                {
                    Page list = await site.Post("WebService.asmx/" + method, new Dictionary<string, string> { ["knownCategoryValues"] = "", ["category"] = "" });
                    Assert.True(list.Status == HttpStatusCode.OK, method + ": " + list.Message);
                    Assert.Contains(name, XDocument.Parse(list.Html).Root.Elements().Select(e => e.Element(ns + "name").Value));
                }
            }
            using (Site stranger = new Site())
            {
                Page refused = await stranger.Post("WebService.asmx/BindCompany", new Dictionary<string, string> { ["knownCategoryValues"] = "", ["category"] = "Company" });
                Assert.Equal(HttpStatusCode.InternalServerError, refused.Status);
            }
        }

        // A caller runs its SQL on the connection it gives and reads rows back; SQL
        // that fails is answered with a fault, not as uploaded.
        [Fact]
        public async Task SqlRunOnTheCallersConnection()
        {
            string company = await Companies.SignUpOnTheWeb("boss", "Secret1");
            string connection = Data.Table(Data.Master, "select SQLconstr from User_Info where Domain=@d", ("@d", company)).Rows[0][0].ToString();
            Assert.Equal("Data Upload Successfully", (await Post("SendData.asmx", "SendDataonserver", ("qry", "insert into Mst_Department(Dept_Name) values('Stores')"), ("con", connection))).Value);
            using (Site site = new Site())
                Assert.Equal(HttpStatusCode.InternalServerError, (await site.Post("SendData.asmx/SendDataonserver", new Dictionary<string, string> { ["qry"] = "insert into NoSuchTable values(1)", ["con"] = connection })).Status);
            XElement rows = await Post("SendData.asmx", "GetDataTable", ("qry", "select Dept_Name from Mst_Department order by DeptId"), ("con", connection));
            Assert.Equal(new[] { "General", "Stores" }, rows.Descendants("Dept_Name").Select(e => e.Value));
        }

        // A device client uploads punches (one already there is not stored twice) and
        // reads a device's punches and an employee's day back; a day's in and out entered for an
        // employee replace that day's earlier entry; a batch of punches is uploaded.
        [Fact]
        public async Task DeviceClientUploadsPunches()
        {
            string company = await Companies.SignUpOnTheWeb("boss", "Secret1");
            await AddEmployee(company, "E1", "101", "Alice");
            string connection = Data.Table(Data.Master, "select SQLconstr from User_Info where Domain=@d", ("@d", company)).Rows[0][0].ToString();
            DateTime day = WorkingDay();
            string at = day.ToString("yyyy-MM-dd") + " 09:01:00";
            Assert.Equal("", (await Post("ConnectMachine.asmx", "SetData1", ("cardno", "00000101"), ("pudatetime", at), ("machineno", "7"), ("constr", connection))).Value);
            Assert.Equal("Attendance Already Marked that Day", (await Post("ConnectMachine.asmx", "SetData1", ("cardno", "00000101"), ("pudatetime", at), ("machineno", "7"), ("constr", connection))).Value);
            XElement punches = await Post("ConnectMachine.asmx", "GetAttendance", ("fromDate", day.ToString("MM/dd/yyyy")), ("toDate", day.ToString("MM/dd/yyyy")), ("loginname", company), ("Machineno", "7"));
            Assert.Equal("00000101", punches.Descendants("CardNo").Single().Value);
            XElement byDay = await Post("ConnectMachine.asmx", "GetAttendanceB", ("Empcode", "E1"), ("Date", day.ToString("dd/MM/yyyy")), ("loginname", company));
            Assert.Equal("09:01", byDay.Descendants("InTime").Single().Value);
            foreach ((string inTime, string outTime) in new[] { ("09:10", "17:40"), ("09:20", "18:05") })
                Assert.Equal("1", (await Post("ConnectMachine.asmx", "InsertAttendance", ("Empcode", "E1"), ("Date", day.ToString("dd/MM/yyyy")),
                    ("In", inTime), ("Out", outTime), ("loginname", company))).Value);
            DataTable entered = Data.Table(company, "select convert(char(5),PunchDatetime,108) as T from Tran_MachineRawPunch where IsManual='P' order by PunchDatetime");
            Assert.Equal(new[] { "09:20", "18:05" }, entered.Rows.Cast<DataRow>().Select(r => r["T"].ToString()));
            DataTable upload = new DataTable("Punch");
            new DataSet("NewDataSet").Tables.Add(upload);
            foreach (string column in new[] { "CardNo", "PunchDate", "Punchtime", "Machineno" })
                upload.Columns.Add(column);
            upload.Rows.Add("00000101", day.ToString("yyyy-MM-dd"), "18:30:00", "7");
            Assert.Equal("1", await Soap("ConnectMachine.asmx", "SetDatasms", upload, ("mno", 7), ("con", connection)));
            Assert.Equal(1, Data.Table(company, "select CardNo from Tran_MachineRawPunch where IsManual='N'").Rows.Count);
        }

        // A device's punches on the days asked are exported from the punch database.
        [Fact]
        public async Task DevicePunchesAreExported()
        {
            string machine = Companies.Unique("7");
            foreach (string at in new[] { "2026-01-05 09:00", "2026-01-07 09:30" })
                Data.Table("appwebuser", "insert into Tran_MachineRawPunch(CardNo, PunchDatetime, MachineNo) values('00000101', @t, @m)", ("@t", at), ("@m", machine));
            XElement punch = Rows((await Post("linux.asmx", "GetAttendance", ("fromDate", "05/01/2026"), ("toDate", "06/01/2026"), ("Deviceno", machine))).Value).Single();
            Assert.Equal("00000101", punch.Element("cardno").Value);
            Assert.Equal("09:00", punch.Element("PunchTime").Value);
        }

        // One manual punch is stored by card number in the main database; an unknown
        // card is refused.
        [Fact]
        public async Task ManualPunchByCardNumber()
        {
            string card = Companies.Unique("9");
            Data.Table(Data.Master, "insert into Mst_Employee(EmpCode, EmpName, CardNo) values(@c, 'Main Office', @c)", ("@c", card));
            Assert.Equal(" Manual Punch Insert Successfully", (await Post("ManualPunch.asmx", "InsertManualPunch", ("Cardno", card), ("PunchDateTime", "2026-01-05 09:00"))).Value);
            Assert.Equal("This  Employee Cardno does not exist in Database", (await Post("ManualPunch.asmx", "InsertManualPunch", ("Cardno", card + "0"), ("PunchDateTime", "2026-01-05 09:00"))).Value);
            DataRow punch = Data.Table(Data.Master, "select IsManual, convert(char(16),PunchDatetime,120) as T from Tran_MachineRawPunch where CardNo=@c", ("@c", card)).Rows[0];
            Assert.Equal("Y", punch["IsManual"]);
            Assert.Equal("2026-01-05 09:00", punch["T"]);
        }

        // The site's own mail goes out from its account; a company's mail goes out
        // through the company's own SMTP settings, those the admin saved from the app.
        [Fact]
        public async Task MailIsSent()
        {
            string company = await Companies.SignUpOnTheWeb("boss", "Secret1");
            string to = "staff-" + company + "@example.com";
            Assert.Equal("true", (await Post("SendEmail.asmx", "sendmail_Admin", ("toadd", to), ("link", "<p>Your invoice is ready</p>"), ("sub", "Invoice"))).Value);
            Assert.Contains("Your invoice is ready", Data.LastMail(to));
            await Text("Sms_Config", ("loginname", company), ("username", "boss"), ("S_API", ""), ("SenderID", ""), ("Uname", ""), ("pwd", ""), ("Active", "0"),
                ("inSms", ""), ("OutSms", ""), ("AbsentSms", ""), ("instat", "0"), ("OutStat", "0"), ("AbsentStat", "0"), ("andriodstate", "0"), ("LateStat", "0"),
                ("Latesms", ""), ("Smtp_Name", "localhost"), ("Smtp_port", Environment.GetEnvironmentVariable("TELREVO_SMTP_PORT") ?? "2525"),
                ("Smtp_Email", "hr@" + company + ".example"), ("smtp_pwd", "pw"));
            string connection = Data.Table(Data.Master, "select SQLconstr from User_Info where Domain=@d", ("@d", company)).Rows[0][0].ToString();
            string staff = "team-" + company + "@example.com";
            using (Site site = new Site())
                Assert.Equal(HttpStatusCode.OK, (await site.Post("SendEmail.asmx/sendmailUser", new Dictionary<string, string>
                {
                    ["toadd"] = staff, ["link"] = "<p>Alice came in at 09:00</p>", ["sub"] = "In Attendance Of : Alice", ["constr"] = connection
                })).Status);
            string mail = System.IO.File.ReadAllText(System.IO.Directory.GetFiles(Environment.GetEnvironmentVariable("TELREVO_OUTBOX") ?? "outbox", "mail-*.eml")
                .Single(f => System.IO.File.ReadLines(f).Take(2).Contains("X-Envelope-To: " + staff)));
            Assert.Contains("hr@" + company + ".example", mail);
            Assert.Contains("Alice came in at 09:00", Data.LastMail(staff));
        }
        // A company signs up from the app: an OTP goes to its mail (a wrong OTP and a
        // caller without the app's key are refused), its account is made, a corporate id already
        // taken is refused, and its admin signs in.
        [Fact]
        public async Task CompanySignsUpFromTheApp()
        {
            string corporateId = Companies.Unique("app"), email = corporateId + "@example.com", phone = Companies.Unique("5");
            Assert.Equal("-1", await Text("GetOtp", ("txtemail", email), ("txtphone", phone), ("keys", "1")));
            string otp = await Text("GetOtp", ("txtemail", email), ("txtphone", phone), ("keys", "9000000000"));
            Assert.Contains(otp, Data.LastMail(email));
            Assert.Equal("0", await Text("VerifyOtp", ("txtemail", email), ("txtphone", phone), ("Otp", otp == "000000" ? "111111" : "000000"), ("keys", "9000000000")));
            Assert.Equal("1", await Text("VerifyOtp", ("txtemail", email), ("txtphone", phone), ("Otp", otp), ("keys", "9000000000")));
            (string Name, object Value)[] signUp = { ("CompnayName", "App Co"), ("address", "1 Road"), ("Email", email), ("Phone", phone), ("loginname", corporateId), ("username", "owner"), ("password", "Pw1") };
            Assert.Equal("Account Successfully Created", await Text("SignUp", signUp));
            Assert.Equal("This  Corporate ID UserId Already Exist", await Text("SignUp", signUp));
            string[] login = await Strings("LoginNew", ("loginname", corporateId), ("username", "owner"), ("pwd", "Pw1"));
            Assert.Equal(new[] { "1", "Admin" }, login.Take(2));
            Assert.Equal(email, Data.Table(Data.Master, "select CompanyEmail from User_Info where Domain=@d", ("@d", corporateId)).Rows[0][0]);
        }

        // An employee's phone registers its push token (an unknown user is refused):
        // the app's check of the token passes for that phone only, and signing out drops it.
        [Fact]
        public async Task PhoneRegistersForPushes()
        {
            string company = await Companies.SignUpOnTheWeb("boss", "Secret1");
            await AddEmployee(company, "E1", "101", "Alice");
            string token = "token-" + company;
            Assert.Equal("username is invalid", await Text("RegisterAdminforNotification", ("loginname", company), ("username", "E9"), ("Mobileno", ""), ("DeviceToken", token), ("type", 1)));
            Assert.Equal("Done", await Text("RegisterAdminforNotification", ("loginname", company), ("username", "E1"), ("Mobileno", ""), ("DeviceToken", token), ("type", 1)));
            async Task<string> valid(string deviceToken, string method = "GetEmpPhoto_User") => JsonDocument.Parse(await Text(method, ("loginname", company), ("Empcode", "E1"), ("DeviceToken", deviceToken))).RootElement.GetProperty("ValidUser").GetString();
            Assert.Equal("1", await valid(token));
            Assert.Equal("0", await valid("another-phone"));
            Assert.Equal("1", await valid(token, "GetEmpPhoto_User_New"));
            Assert.Equal("0", await valid("another-phone", "GetEmpPhoto_User_New"));
            Assert.Equal("1", (await Post("Android_New.asmx", "Log_Out", ("loginname", company), ("username", "E1"), ("pwd", ""), ("UserType", "User"))).Value);
            Assert.Equal("0", await valid(token));
        }

        // A day processed on the older endpoint (Android.asmx) and the rules of its attendance engine:
        // processing a day of another month makes that month's roster, and works out present,
        // late (against the shift's start) and absent from device punches.
        [Fact]
        public async Task OlderEndpointProcessesADay()
        {
            string company = await Companies.SignUpOnTheWeb("boss", "Secret1");
            int alice = await AddEmployee(company, "E1", "101", "Alice"), bob = await AddEmployee(company, "E2", "102", "Bob"), dan = await AddEmployee(company, "E4", "104", "Dan");
            DateTime day = new DateTime(DateTime.Today.AddMonths(-1).Year, DateTime.Today.AddMonths(-1).Month, 10);
            if (day.DayOfWeek == DayOfWeek.Sunday)
                day = day.AddDays(1);
            foreach ((string card, string time) in new[] { ("101", "08:58"), ("101", "18:02"), ("102", "09:30"), ("102", "18:00") })
                Data.Table(company, "insert into Tran_MachineRawPunch(CardNo, PunchDatetime, MachineNo, IsManual, P_Day) values(@c, @t, 1, 'N', 'N')",
                    ("@c", "00000" + card), ("@t", day.ToString("yyyy-MM-dd ") + time));
            XElement reply = await Post("Android.asmx", "ProcessData", ("loginname", company), ("username", "boss"), ("Date1", day.ToString("d/M/yyyy")));
            Assert.Equal("1", reply.Elements().First().Value);
            Assert.Equal("P", Attendance(company, alice, day)["Status"].ToString().Trim());
            Assert.Equal(0, Convert.ToInt32(Attendance(company, alice, day)["LateArrival"]));
            Assert.Equal(30, Convert.ToInt32(Attendance(company, bob, day)["LateArrival"]));
            Assert.Equal("A", Attendance(company, dan, day)["Status"].ToString().Trim());
            Assert.Equal(DateTime.DaysInMonth(day.Year, day.Month), Convert.ToInt32(Data.Table(company, "select count(*) from Tran_Attendance where EmpId=@e and month(DateOffice)=@m and year(DateOffice)=@y",
                ("@e", dan), ("@m", day.Month), ("@y", day.Year)).Rows[0][0]));
        }

        // The admin saves a day time zone (its periods) and a week time zone (the day
        // zone for each weekday) for the door access, and reads them back.
        [Fact]
        public async Task AccessTimeZones()
        {
            string company = await Companies.SignUpOnTheWeb("boss", "Secret1");
            Assert.Equal("Day Time Zone Save Successfully", (await Strings("TimeZone_Save", ("loginname", company), ("username", "boss"), ("TimeZoneId", 2),
                ("StartTime1", "08:00"), ("EndTime1", "12:00"), ("StartTime2", "13:00"), ("EndTime2", "17:00"), ("StartTime3", ""), ("EndTime3", ""),
                ("StartTime4", ""), ("EndTime4", ""), ("StartTime5", ""), ("EndTime5", "")))[0]);
            XElement zone = Rows(await Text("TimeZone_Get", ("loginname", company), ("username", "boss"), ("TimeZoneId", 2))).Single();
            Assert.Equal(new[] { "08:00", "12:00", "13:00", "17:00" }, new[] { "StartTime1", "EndTime1", "StartTime2", "EndTime2" }.Select(n => zone.Element(n).Value));
            Assert.Equal("Week TimeZone Save Successfully", (await Strings("WeekTimeZone_Save", ("loginname", company), ("username", "boss"), ("WeekTimeZoneId", 1),
                ("sun", "0"), ("mon", "2"), ("tue", "2"), ("wed", "2"), ("thu", "2"), ("fri", "2"), ("sat", "0")))[0]);
            XElement week = Rows(await Text("WeekTimeZone_Get", ("loginname", company), ("username", "boss"), ("WeekTimeZoneId", 1))).Single();
            Assert.Equal("2", week.Element("mon").Value);
            Assert.Equal("0", week.Element("sun").Value);
        }

        // A tablet stores an employee's fingerprint templates; a second enrolment is
        // refused unless it asks to replace them; the tablets read the templates stored after the
        // last one they have.
        [Fact]
        public async Task TabletFingerprintTemplates()
        {
            string company = await Companies.SignUpOnTheWeb("boss", "Secret1");
            await AddEmployee(company, "E1", "101", "Alice");
            (string Name, object Value)[] enrol(string finger, string replace) => new (string, object)[]
                { ("loginname", company), ("username", "E1"), ("FpData1", finger), ("FpData2", finger + "2"), ("temp1", replace), ("temp2", ""), ("temp3", "") };
            Assert.Equal("Enroll Data Save", await Text("AddFinger_Tab", enrol("FP-A", "0")));
            Assert.Equal("This User Already Enroll Finger Please delete Enroll Data First", await Text("AddFinger_Tab", enrol("FP-B", "0")));
            Assert.Equal("Enroll Data Update Successfully", await Text("AddFinger_Tab", enrol("FP-C", "1")));
            XElement template = Rows(await Text("Get_TabFingerData", ("loginname", company), ("lastid", 0))).Single();
            Assert.Equal("FP-C", template.Element("finger1").Value);
            Assert.Equal("General", template.Element("dept_name").Value);
            Assert.Empty(Rows(await Text("Get_TabFingerData", ("loginname", company), ("lastid", template.Element("id").Value))));
        }
    }
}
