using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Xunit;
using static TelreVo.Tests.AdminPages;

namespace TelreVo.Tests
{
    /// <summary>Part 008's pages, driven as their users drive them.</summary>
    public class Part008Tests
    {
        // The admin sets the week-off and half-day shift of the chosen employees in one
        // batch; an employee left out keeps his own settings; a half-day shift of a two-letter code
        // is set too.
        [Fact]
        public async Task AdminSetsWeekOffsForChosenStaff()
        {
            var (site, db) = await Companies.AdminSession();
            Data.Table(db, "insert into Mst_Shift(ShiftCode, ShiftName, StartTime, EndTime, ShiftDuration, ShiftType) values ('HD', 'Half Day', 9.00, 13.00, 4.00, 'Fixed')");
            int chosen = await AddEmployee(site, db, "Asha Rao", "101");
            int other = await AddEmployee(site, db, "Bala Nair", "102");
            Page page = await ChooseEmployee(site, "AssineBatchShift.aspx", chosen);
            page = await Click(site, page, "Btnupdate", new Dictionary<string, string>
            {
                ["chkemployeelist$0"] = chosen.ToString(), ["cboFWOff"] = "7", ["cboSWOtype"] = "Full", ["cboSWOff"] = "1", ["chksw2"] = "on", ["chksw4"] = "on", ["cbohalfdayshift"] = "1"
            });
            Assert.Contains("Shift Update Successuly", page.Html);
            Assert.Equal("Saturday|Full|Sunday|2,4,|GEN", Settings(db, chosen));
            Assert.Equal("Sunday|None|Sunday||Non", Settings(db, other));
            string halfDay = Data.Table(db, "select ShiftId from Mst_Shift where ShiftCode='HD'").Rows[0][0].ToString();
            await Click(site, page, "Btnupdate", new Dictionary<string, string> { ["chkemployeelist$0"] = chosen.ToString(), ["cbohalfdayshift"] = halfDay });
            Assert.EndsWith("|HD", Settings(db, chosen));
        }

        // The employee report chosen on Master.aspx in an Arabic session opens the Arabic
        // viewer with the employees and their shift type; so does the day's in/out report with its punches.
        [Fact]
        public async Task ArabicEmployeeReportListsTheEmployees()
        {
            var (site, db) = await Companies.AdminSession();
            await AddEmployee(site, db, "Asha Rao", "101");
            Page login = await site.Get("loginnew.aspx");
            await site.PostBack(login, "Button1", new Dictionary<string, string> { ["ddlLanguage"] = "Arabic" });
            Page report = await Click(site, await site.Get("Master.aspx"), "cmdsave", new Dictionary<string, string> { ["master"] = "optEmployee" });
            Assert.Equal("Arabic_ReportViewer.aspx", report.Path, ignoreCase: true);
            Assert.Matches("Asha Rao .*101 .*Fixed", report.Text);
            // The day's in/out report (Emp_Daily) lists the day's punch.
            Data.Table(db, "insert into Tran_MachineRawPunch(CardNo, PunchDatetime, MachineNo, IsManual) values('101', @t, '7', 'N')", ("@t", DateTime.Today.AddHours(9).AddMinutes(5)));
            Page page = await site.Get("Emp_Daily.aspx");
            report = await site.PostBack(page, "ctl00$body$cmdShowReport", new Dictionary<string, string> { ["ctl00$body$report"] = "AllIn_OutReport", ["ctl00$body$txtdate"] = DateTime.Today.ToString("dd/MM/yyyy") });
            Assert.Equal("Arabic_ReportViewer.aspx", report.Path, ignoreCase: true);
            Assert.Contains("Asha Rao 101 " + DateTime.Today.ToString("dd/MM/yyyy") + " 09:05", report.Text);
        }

        // For the chosen employees the admin switches GPS tracking on and moves their
        // shift over a date range; an employee left out keeps both.
        [Fact]
        public async Task AdminSwitchesGpsAndShiftForChosenStaff()
        {
            var (site, db) = await Companies.AdminSession();
            int chosen = await AddEmployee(site, db, "Asha Rao", "101");
            int other = await AddEmployee(site, db, "Bala Nair", "102");
            DateTime off = (DateTime)Data.Table(db, "select min(DateOffice) from Tran_Attendance where EmpId=@e and Shift='OFF'", ("@e", chosen)).Rows[0][0];
            Page page = await ChooseEmployee(site, "AssineBatchShift.aspx", chosen);
            page = await Click(site, page, "Button1", new Dictionary<string, string> { ["chkemployeelist$0"] = chosen.ToString(), ["chkActiveFlag"] = "on" });
            Assert.Contains("Employee Gps Setting Update Successuly", page.Html);
            Assert.Equal("1", Data.Table(db, "select ActiveFlag from Mst_Employee where EmpId=@e", ("@e", chosen)).Rows[0][0].ToString());
            Assert.Equal("0", Data.Table(db, "select ActiveFlag from Mst_Employee where EmpId=@e", ("@e", other)).Rows[0][0].ToString());
            page = await Click(site, page, "cmdShowReport", new Dictionary<string, string>
            {
                ["Cboshift1"] = "GEN", ["txtdate"] = off.ToString("dd/MM/yyyy"), ["txttodate"] = off.ToString("dd/MM/yyyy")
            });
            Assert.Contains("Shift Change Successfully.", page.Html);
            Assert.Equal("GEN", ShiftOn(db, chosen, off));
            Assert.Equal("OFF", ShiftOn(db, other, off));
        }

        // The admin adds a branch: it is kept with its details, granted to the admin, and
        // the page goes to the branch list; a second branch of the same name is refused; an edit
        // changes the branch in place.
        [Fact]
        public async Task AdminAddsAndEditsABranch()
        {
            var (site, db) = await Companies.AdminSession();
            Dictionary<string, string> branch = new Dictionary<string, string>
            {
                ["txtBranch"] = "North", ["txtAddress"] = "2 Hill Road", ["txtphoneno"] = "5550002222", ["txtemail"] = "north@example.com"
            };
            Page page = await site.Get("Branch.aspx?RowId=0");
            Page saved = await Click(site, page, "cmdsave", branch);
            Assert.Equal("BranchList.aspx", saved.Path, ignoreCase: true);
            string id = Data.Table(db, "select BranchId from Mst_Branch where Branch_Name='North'").Rows[0][0].ToString();
            Assert.Equal("1," + id, Data.Table(db, "select Branch_per from Mst_User where User_Id=1").Rows[0][0]);

            Page again = await Click(site, page, "cmdsave", branch);
            Assert.Contains("This Record Alaready Exist", again.Html);
            Assert.Equal(1, Data.Table(db, "select * from Mst_Branch where Branch_Name='North'").Rows.Count);

            page = await site.Get("Branch.aspx?RowId=" + id);
            Assert.Equal("2 Hill Road", page.Control("ctl00$MainContent$txtAddress")["value"]);
            branch["txtAddress"] = "9 Lake Road";
            await Click(site, page, "cmdsave", branch);
            Assert.Equal("9 Lake Road", Data.Table(db, "select Address from Mst_Branch where BranchId=" + id).Rows[0][0]);
        }

        // The admin opens one employee's days over a range, types in and out times and
        // saves them: they become manual punches of the employee's card; saving the same times again
        // adds no second copy; a mistyped time is not reported as saved.
        [Fact]
        public async Task AdminEntersBulkManualPunches()
        {
            var (site, db) = await Companies.AdminSession();
            int empId = await AddEmployee(site, db, "Asha Rao", "101");
            DateTime day = WorkingDay(db, empId);
            Dictionary<string, string> range = new Dictionary<string, string> { ["fromdate"] = day.ToString("dd/MM/yyyy"), ["todate"] = day.AddDays(1).ToString("dd/MM/yyyy") };
            Page page = await site.Get("BulkManualPunch.aspx?RowId=" + empId);
            page = await Click(site, page, "generatedate", range);
            Assert.Equal(day.ToString("dd/MM/yyyy"), page.Control("ctl00$MainContent$date1")["value"]);
            Assert.Equal(day.AddDays(1).ToString("dd/MM/yyyy"), page.Control("ctl00$MainContent$date2")["value"]);
            Dictionary<string, string> times = new Dictionary<string, string>(range) { ["in1"] = "09:20", ["out1"] = "18:05", ["in2"] = "08:55", ["remark2"] = "forgot card" };
            Page saved = await Click(site, page, "btnsavelog", times);
            Assert.Contains("Attendance Log Successfully Save.", saved.Html);
            await Click(site, page, "btnsavelog", times);
            Page mistyped = await Click(site, page, "btnsavelog", new Dictionary<string, string>(range) { ["in1"] = "25:00" });
            Assert.Contains("Some punches could not be saved.", mistyped.Html);
            DataTable punches = Data.Table(db, "select CardNo, PunchDatetime, ISManual, Remark from Tran_MachineRawPunch order by PunchDatetime");
            Assert.Equal(new[]
            {
                "101 " + day.ToString("yyyy-MM-dd") + " 09:20 Y ", "101 " + day.ToString("yyyy-MM-dd") + " 18:05 Y ", "101 " + day.AddDays(1).ToString("yyyy-MM-dd") + " 08:55 Y forgot card"
            }, punches.Rows.Cast<DataRow>().Select(r => r[0].ToString().Trim() + " " + ((DateTime)r[1]).ToString("yyyy-MM-dd HH:mm") + " " + r[2].ToString().Trim() + " " + r[3]));
        }

        // The admin reads today's event log (an employee deletion is in it), exports it
        // as CSV, with each message as written, and clears it.
        [Fact]
        public async Task AdminReadsExportsAndClearsTheEventLog()
        {
            var (site, db) = await Companies.AdminSession();
            Page log = await site.Get("Event_log.aspx");
            // A branch deletion logged earlier today, as BranchList.aspx logs it.
            Data.Table(db, "insert into insert_Erp_Log(Command_Name, Error_Name, on_date) values ('Branch Delete', 'R&D Branch Deleted by :Admin', @d)", ("@d", DateTime.Today));
            int empId = await AddEmployee(site, db, "Asha Rao", "101");
            Page list = await site.Get("EmployeeList.aspx");
            await Click(site, list, "BtnDel", new Dictionary<string, string> { ["HiddenField1"] = empId + "," });
            log = await site.Get("Event_log.aspx");
            Assert.Contains("Employee Delete", log.Html);
            string csv = (await Click(site, log, "BtnExport")).Html;
            Assert.StartsWith("Command,Message,Date,\r\nEmployee Delete,Total :1 Employee Delete by :", csv);
            Assert.Contains("\r\nBranch Delete,R&D Branch Deleted by :Admin,", csv);
            log = await Click(site, log, "Btn_delete");
            Assert.DoesNotContain("Employee Delete", log.Html);
            Assert.Equal(0, Data.Table(db, "select * from insert_Erp_Log").Rows.Count);
        }

        // The admin adds a holiday for the chosen employees: it is kept with their ids,
        // their day becomes a holiday (HLD), and an employee left out keeps the day as it was. A
        // second holiday lands on the holiday list with the first, whose row opens it for editing.
        [Fact]
        public async Task AdminAddsAHolidayForChosenStaff()
        {
            var (site, db) = await Companies.AdminSession();
            int chosen = await AddEmployee(site, db, "Asha Rao", "101");
            int other = await AddEmployee(site, db, "Bala Nair", "102");
            DateTime day = WorkingDay(db, chosen);
            Page page = await ChooseEmployee(site, "Holiday.aspx?RowId=0", chosen);
            page = await Click(site, page, "cmdShowReport", new Dictionary<string, string>
            {
                ["txtholidayname"] = "Founders Day", ["txtholidate"] = day.ToString("dd/MM/yyyy"), ["txtholidaydesc"] = "Closed",
                ["chkemployeelist$0"] = chosen.ToString()
            });
            Assert.Equal("HolidayList.aspx", page.Path, ignoreCase: true);
            Assert.Equal("Founders Day|" + chosen, string.Join("|", Data.Table(db, "select HolidayName, Empid from Mst_Holiday").Rows.Cast<DataRow>().Single().ItemArray));
            Assert.Equal("HLD", StatusOn(db, chosen, day));
            Assert.Equal("A", StatusOn(db, other, day));
            page = await Click(site, await site.Get("Holiday.aspx?RowId=0"), "cmdShowReport", new Dictionary<string, string> { ["txtholidayname"] = "Harvest Day", ["txtholidate"] = day.AddDays(1).ToString("dd/MM/yyyy") });
            Assert.Contains("Founders Day " + day.ToString("dd/MM/yyyy") + " Closed Harvest Day " + day.AddDays(1).ToString("dd/MM/yyyy"), page.Text);
            page = await site.Get(page.Link("Founders Day"));
            Assert.Equal(day.ToString("dd/MM/yyyy"), page.Control("ctl00$MainContent$txtholidate")["value"]);
        }

        // The admin re-processes last month's first working days: a day punched on time
        // becomes present (P), a day begun forty minutes after the shift's start present but late
        // (P-LT), a working day with no punch absent (A), and a day of exactly the policy's present
        // duration (four hours) present. The punches come from a device. A full day's leave
        // approved from December into January counts as leave on January's first working day.
        [Fact]
        public async Task AdminProcessesAttendance()
        {
            var (site, db) = await Companies.AdminSession();
            int empId = await AddEmployee(site, db, "Asha Rao", "101");
            DateTime month = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1).AddMonths(-1);
            DateTime[] days = Enumerable.Range(0, 7).Select(d => month.AddDays(d)).Where(d => d.DayOfWeek != DayOfWeek.Sunday).Take(4).ToArray();
            DevicePunches(db, "101", days[0].AddHours(8.95), days[0].AddHours(18.1), days[1].AddHours(9.67), days[1].AddHours(18.05), days[3].AddHours(9), days[3].AddHours(13));
            Page page = await site.Get("ManualProcess.aspx");
            page = await Click(site, page, "cmdShowReport", new Dictionary<string, string> { ["txtdate"] = days[0].ToString("dd/MM/yyyy"), ["txttodate"] = days[3].ToString("dd/MM/yyyy") });
            Assert.Contains("Attendance Process Complete", page.Html);
            Assert.Equal(new[] { "P", "P-LT", "A", "P" }, days.Select(d => StatusOn(db, empId, d)));
            await Click(site, await site.Get("LeaveType.aspx?RowId=0"), "cmdsave", new Dictionary<string, string> { ["txtleavecode"] = "CL", ["txtleavename"] = "Casual Leave" });
            DateTime newYear = new DateTime(DateTime.Today.Year, 1, 1);
            newYear = newYear.DayOfWeek == DayOfWeek.Sunday ? newYear.AddDays(1) : newYear;
            Data.Table(db, "insert into Mst_LeaveApplication(EmpId, Leaveid, Fromdate, Todate, Dur4, ApprovedStatus) select @e, LeaveTypeId, @f, @t, 'Full Day', 'Approved' from Mst_LeaveType where LTypeCode='CL'",
                ("@e", empId), ("@f", newYear.AddDays(-3)), ("@t", newYear.AddDays(2)));
            page = await Click(site, await site.Get("ManualProcess.aspx"), "cmdShowReport", new Dictionary<string, string> { ["txtdate"] = newYear.ToString("dd/MM/yyyy"), ["txttodate"] = newYear.ToString("dd/MM/yyyy") });
            Assert.Equal("CL", StatusOn(db, empId, newYear));
        }

        // The admin builds a shift pattern (night, then general) and generates a daily
        // rotation from a date for the chosen employee: his working days take the pattern in turn,
        // his weekly offs stay off, and an employee left out keeps his shifts.
        [Fact]
        public async Task AdminGeneratesADailyShiftRotation()
        {
            var (site, db) = await Companies.AdminSession();
            // No page of the site makes shifts (the company starts with GEN): a second one is added as
            // the shift master holds it.
            Data.Table(db, "insert into Mst_Shift(ShiftCode, ShiftName, StartTime, EndTime, ShiftDuration, ShiftType) values ('NGT', 'Night', 21.00, 6.00, 9.00, 'Fixed')");
            int chosen = await AddEmployee(site, db, "Asha Rao", "101");
            int other = await AddEmployee(site, db, "Bala Nair", "102");
            Page page = await ChooseEmployee(site, "Roaster_Shift.aspx", chosen);
            string night = Data.Table(db, "select ShiftId from Mst_Shift where ShiftCode='NGT'").Rows[0][0].ToString();
            page = await Click(site, page, "btnadd", new Dictionary<string, string> { ["cboAddpatern"] = night });
            page = await Click(site, page, "btnadd", new Dictionary<string, string> { ["cboAddpatern"] = "1" });
            DateTime first = (DateTime)Data.Table(db, "select min(DateOffice) from Tran_Attendance where EmpId=@e", ("@e", chosen)).Rows[0][0];
            await Click(site, page, "cmdShowReport", new Dictionary<string, string> { ["chkemployeelist$0"] = chosen.ToString(), ["rotation"] = "RdDaily", ["TxtDate"] = first.ToString("dd/MM/yyyy") });
            string[] Week(int empId) => Data.Table(db, "select top 7 Shift from Tran_Attendance where EmpId=@e order by DateOffice", ("@e", empId))
                .Rows.Cast<DataRow>().Select(r => r[0].ToString().Trim()).ToArray();
            // Both have the same weekly off; the other's week shows where it falls.
            string[] before = Week(other);
            List<string> expected = new List<string>();
            int turn = 0;
            foreach (string shift in before)
                expected.Add(shift == "OFF" ? "OFF" : turn++ % 2 == 0 ? "NGT" : "GEN");
            Assert.Equal(expected, Week(chosen));
            Assert.Contains("OFF", before);
            Assert.DoesNotContain("NGT", before);
        }

        // The admin upgrades the company's database in one click, twice: it says so,
        // the company's data stays, and the first rows a new company gets (company, branch, shift,
        // administrator ...) are not added a second time; converting the leaving dates keeps them.
        [Fact]
        public async Task AdminUpgradesTheDatabaseTwice()
        {
            var (site, db) = await Companies.AdminSession();
            await AddEmployee(site, db, "Asha Rao", "101");
            string[] tables = { "Mst_Company", "Mst_Branch", "Mst_Department", "Mst_Designation", "Mst_Shift", "Mst_EmpOfficeTime", "Mst_CorpPolicy", "Mst_User", "Mst_Employee" };
            string Counts() => string.Join(",", tables.Select(t => Data.Table(db, "select count(*) from " + t).Rows[0][0]));
            Assert.Equal("1,1,1,1,1,1,1,1,1", Counts());
            for (int run = 0; run < 2; run++)
            {
                Page page = await site.Get("UpdateDB.aspx");
                page = await Click(site, page, "Btnadd");
                Assert.Contains("Database Update Complete", page.Html);
            }
            Assert.Equal("1,1,1,1,1,1,1,1,1", Counts());
            Assert.Equal("admin", Data.Table(db, "select User_Login_Id from Mst_User").Rows[0][0]);
            Data.Table(db, "update Mst_Employee set Active=0, ReginDate='2026-11-30'");
            await Click(site, await site.Get("UpdateDB.aspx"), "Button2");
            Assert.Equal(new DateTime(2026, 11, 30), Convert.ToDateTime(Data.Table(db, "select ReginDate from Mst_Employee").Rows[0][0]));
        }

        // The admin imports employees from the CSV template: a new one is created with
        // his card number padded to eight digits and his new department and designation; importing
        // the row again with another name updates him instead of adding a second; a row whose branch
        // does not exist is refused.
        [Fact]
        public async Task AdminImportsEmployeesFromTheTemplate()
        {
            var (site, db) = await Companies.AdminSession();
            const string header = "EmpName,FatherName,EmpCode,CardNo,ProximityCardNo,EmailID,PhoneNo,Department,Designation,BranchName,OfficeTimePolicy,DateOfBirth,DateOfJoin,ShiftStartDate,ShiftCode,WeeklyOff,CompanyName\r\n";
            string Row(string name, string branch) => name + ",Suresh Das,201,201,,chitra@example.com,5550004444,Stores,Keeper," + branch + ",General,01/01/1992,01/01/2026,01/01/2026,GEN,Saturday,DEMO\r\n";
            async Task<Page> Import(string csv)
            {
                Page page = await site.Get("UploadTemplate.aspx");
                page = await Upload(site, page, "UploadExl", "FileUpload1", "staff.csv", header + csv);
                return await Click(site, page, "cmdsave");
            }
            string Employees() => string.Join(";", Data.Table(db, "select e.EmpName, e.CardNo, d.Dept_Name, g.Desig_Name, e.FirstOffDay from Mst_Employee e join Mst_Department d on d.DeptId=e.DeptId join Mst_Designation g on g.DesigId=e.DesigId order by e.EmpId")
                .Rows.Cast<DataRow>().Select(r => string.Join("|", r.ItemArray.Select(v => v.ToString().Trim()))));

            Page saved = await Import(Row("Chitra Das", "Head Office"));
            Assert.Contains("Master Created", saved.Html);
            Assert.Equal("Chitra Das|00000201|Stores|Keeper|Saturday", Employees());
            await Import(Row("Chitra S Das", "Head Office"));
            Assert.Equal("Chitra S Das|00000201|Stores|Keeper|Saturday", Employees());
            Page refused = await Import(Row("Chitra Rao", "Nowhere"));
            Assert.Contains("Branch Not Found", refused.Html);
            Assert.Equal("Chitra S Das|00000201|Stores|Keeper|Saturday", Employees());
        }

        // A department head, signed in as an employee, approves a leave application
        // with a remark: the application is approved and dated, the applicant is mailed the status,
        // and the page goes on to the application list.
        [Fact]
        public async Task HeadApprovesALeaveApplication()
        {
            var (site, db) = await Companies.AdminSession();
            string applicantMail = "asha." + db + "@example.com", headPhone = Companies.Unique("8");
            Page page = await site.Get("Sms_Config.aspx");
            await Click(site, page, "cmdsave", new Dictionary<string, string>
            {
                ["mode"] = "rdmail", ["txtsmtp"] = "localhost", ["txtmailport"] = "2525", ["txtemail"] = "hr@example.com", ["txtemailpwd"] = "mailpass"
            });
            page = await site.Get("LeaveType.aspx?RowId=0");
            await Click(site, page, "cmdsave", new Dictionary<string, string> { ["txtleavecode"] = "CL", ["txtleavename"] = "Casual Leave" });
            int applicant = await AddEmployee(site, db, "Asha Rao", "101", email: applicantMail);
            await AddEmployee(site, db, "Bala Nair", "102", phone: headPhone);
            page = await site.Get("LeaveBalance_Entry.aspx");
            await Click(site, page, "cmdchangeshift", new Dictionary<string, string> { ["txt1"] = "5" });
            DateTime from = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            page = await site.Get("LeaveApplication.aspx?Empid=" + applicant);
            await Click(site, page, "cmdsave", new Dictionary<string, string>
            {
                ["txtfromdate"] = from.ToString("dd/MM/yyyy"), ["txtdateto"] = from.AddDays(1).ToString("dd/MM/yyyy"), ["txtreason"] = "Wedding"
            });
            string rowId = Data.Table(db, "select RwId from Mst_LeaveApplication where EmpId=@e", ("@e", applicant)).Rows[0][0].ToString();

            using (Site head = await EmployeeSession(db, headPhone))
            {
                page = await head.Get("empLeaveApproval.aspx?RowId=" + rowId);
                Assert.Contains("Wedding", page.Html);
                page = await Click(head, page, "cmdsave", new Dictionary<string, string> { ["cboStatus"] = "Approved", ["Txtremark"] = "Enjoy" });
                Assert.Equal("empLeaveApplicationList.aspx", page.Path, ignoreCase: true);
                Assert.Contains("Asha Rao Casual Leave " + from.ToString("dd/MM/yyyy") + " " + from.AddDays(1).ToString("dd/MM/yyyy") + " Wedding Approved", page.Text);
            }
            DataRow application = Data.Table(db, "select ApprovedStatus, Remark, ApprovedDate from Mst_LeaveApplication where RwId=" + rowId).Rows[0];
            Assert.Equal("Approved|Enjoy", application["ApprovedStatus"] + "|" + application["Remark"]);
            Assert.NotEqual(DBNull.Value, application["ApprovedDate"]);
            string mail = Data.LastMail(applicantMail);
            Assert.Contains("Status :Approved", mail);
            Assert.Contains("Enjoy", mail);
        }

        private static string Settings(string db, int empId)
        {
            return string.Join("|", Data.Table(db, "select FirstOffDay, SecondOffDayType, SecondOffDay, SecondWeekOffDays, HalfDayShiftCode from Mst_Employee where EmpId=@e", ("@e", empId))
                .Rows[0].ItemArray.Select(v => v.ToString().Trim()));
        }

        private static string ShiftOn(string db, int empId, DateTime day)
        {
            return Data.Table(db, "select Shift from Tran_Attendance where EmpId=@e and DateOffice=@d", ("@e", empId), ("@d", day)).Rows[0][0].ToString().Trim();
        }

        // Opens a page with the staff selection, picks "few employees" (which enables the list) and
        // ticks the first one, the given employee.
        private static async Task<Page> ChooseEmployee(Site site, string path, int empId)
        {
            Page page = await site.Get(path);
            page = await Change(site, page, "optFewEmployee", new Dictionary<string, string> { ["employee"] = "optFewEmployee" });
            Assert.Equal(empId.ToString(), page.Control("ctl00$MainContent$chkemployeelist$0")["value"]);
            return page;
        }

        // Punches as a device sends them to the site.
        private static void DevicePunches(string db, string cardNo, params DateTime[] times)
        {
            foreach (DateTime time in times)
                Data.Table(db, "insert into Tran_MachineRawPunch(CardNo, PunchDatetime, MachineNo, IsManual, P_Day) values (@c, @t, 1, 'N', 'N')", ("@c", cardNo), ("@t", time));
        }

        private static DateTime WorkingDay(string db, int empId)
        {
            return (DateTime)Data.Table(db, "select min(DateOffice) from Tran_Attendance where EmpId=@e and Shift='GEN'", ("@e", empId)).Rows[0][0];
        }

        private static string StatusOn(string db, int empId, DateTime day)
        {
            return Data.Table(db, "select Status from Tran_Attendance where EmpId=@e and DateOffice=@d", ("@e", empId), ("@d", day)).Rows[0][0].ToString().Trim();
        }

        // A change that posts the page back by itself (AutoPostBack): a radio chosen, a box ticked.
        private static Task<Page> Change(Site site, Page page, string control, IDictionary<string, string> values)
        {
            return site.PostBack(page, null, Named(values), Name(control));
        }
    }
}
