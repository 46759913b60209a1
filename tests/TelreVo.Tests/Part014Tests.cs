using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;

namespace TelreVo.Tests
{
    /// <summary>Part 014: daily lists, USB import, branches, bonuses, device choosers, FCARD users, lists, password.</summary>
    public class Part014Tests
    {
        private const string M = "ctl00$MainContent$";

        private static readonly string Today = DateTime.Now.ToString("dd/MM/yyyy");

        // The admin page's fields, by control id.
        private static Dictionary<string, string> Form(params (string Id, string Value)[] fields)
        {
            return fields.ToDictionary(f => M + f.Id, f => f.Value);
        }

        // The texts of the page's alert('...') scripts.
        private static string Alerts(Page page)
        {
            return string.Join(" | ", Regex.Matches(page.Html, @"alert\('([^']*)'").Select(m => m.Groups[1].Value));
        }

        // The page's visible text, one space between words.

        // The name of the check box in the grid row that shows this text.
        private static string RowBox(Page page, string text)
        {
            foreach (Match row in Regex.Matches(page.Html, @"<tr\b.*?</tr>", RegexOptions.Singleline))
                if (Regex.IsMatch(row.Value, ">\\s*" + Regex.Escape(text) + "\\s*<"))
                    return Regex.Match(row.Value, @"name=""([^""]*cbRows)""").Groups[1].Value;
            throw new Xunit.Sdk.XunitException("no row shows " + text);
        }

        // Posts an admin page back with the given fields and button.
        private static Task<Page> Click(Site site, Page page, string button, params (string Id, string Value)[] fields)
        {
            return site.PostBack(page, M + button, Form(fields));
        }

        // The values of the options of an admin page's select.
        private static string[] Options(Page page, string id)
        {
            Match select = Regex.Match(page.Html, @"<select\b[^>]*name=""" + Regex.Escape(M + id) + @"""[^>]*>(.*?)</select>", RegexOptions.Singleline);
            return Regex.Matches(select.Groups[1].Value, @"<option[^>]*value=""([^""]*)""").Select(m => WebUtility.HtmlDecode(m.Groups[1].Value)).ToArray();
        }

        // Posts an admin page back as a form with a file (multipart), with the given fields and button.
        private static Task<Page> Upload(Site site, Page page, string button, string fileField, string fileName, string content, params (string Id, string Value)[] fields)
        {
            return site.PostBackWithFile(page, M + button, Form(fields), M + fileField, fileName, content);
        }

        // Gets a page and posts its form back with the given fields and button.
        private static async Task<Page> Submit(Site site, string path, string button, params (string Id, string Value)[] fields)
        {
            Page page = await site.Get(path);
            Assert.True(page.Status == HttpStatusCode.OK, path + ": " + page.Message);
            return await Click(site, page, button, fields);
        }

        // Adds an employee on Employee.aspx (general shift, head office); returns its EmpId.
        private static async Task<int> AddEmployee(Site site, string database, string name, string code, string card, string email = "")
        {
            Page page = await Submit(site, "Employee.aspx?RowId=0", "cmdsave", ("Txtempname", name), ("Txtpaycode", code),
                ("Txtcardno", card), ("TxtEmailAddress", email), ("CboGender", "Female"));
            Assert.True(page.Path.Equals("EmployeeList.aspx", StringComparison.OrdinalIgnoreCase), page.Message + " " + Alerts(page));
            return Convert.ToInt32(Data.Table(database, "select EmpId from mst_employee where EmpCode=@c", ("@c", code)).Rows[0][0]);
        }

        // Adds a branch on Branch.aspx.
        private static async Task AddBranch(Site site, string name)
        {
            Page page = await Submit(site, "Branch.aspx?RowId=0", "cmdsave", ("txtBranch", name));
            Assert.Equal("BranchList.aspx", page.Path, ignoreCase: true);
        }

        // A device of a model this site's machine page does not offer (it lists only the PAFIS
        // models): its row, as the machine page writes it.
        private static void AddDevice(string database, string model, string serial)
        {
            Data.Table(database, "insert into mst_machineType1(MachineNo,MachineType,MachineIp,Port,pwd,BranchId,UserId,IsDyndns,In_out,TimeZone1) values(7,@m,@s,'','Gate',1,1,'','','')",
                ("@m", model), ("@s", serial));
        }

        // Today's absent list shows an employee with no punch today; the CSV export
        // lists the same; the delete button removes the checked employee.
        [Fact]
        public async Task AbsentListShowsExportsAndDeletes()
        {
            (Site site, string db) = await Companies.AdminSession();
            using (site)
            {
                await AddEmployee(site, db, "Asha Rao", "A01", "101");
                Page page = await site.Get("DailyAbsentEmployee.aspx");
                Assert.Contains("A01 Asha Rao Head Office General General", page.Text);
                Page csv = await Click(site, page, "BtnImportFromExcel");
                Assert.Contains("A01,Asha Rao,Head Office,General,General,", csv.Html);
                page = await site.PostBack(page, M + "BtnDel", new Dictionary<string, string> { [RowBox(page, "A01")] = "on" });
                Assert.DoesNotContain("Asha Rao", page.Text);
                Assert.Equal(0, Data.Table(db, "select count(*) from mst_employee").Rows[0][0]);
            }
        }

        // After a device punch and the attendance process, today's present list
        // shows the employee with the in time, and the CSV export lists the same; an employee
        // without a punch is not on it.
        [Fact]
        public async Task PresentListShowsPunchedEmployee()
        {
            (Site site, string db) = await Companies.AdminSession();
            using (site)
            {
                await AddEmployee(site, db, "Asha Rao", "A01", "101");
                await AddEmployee(site, db, "Ravi Kumar", "R02", "102");
                // The punch comes from a device.
                Data.Table(db, "insert into Tran_MachineRawPunch(CardNo,PunchDatetime,P_Day,ISManual,PayCode) values('101',@t,'N','N','A01')",
                    ("@t", DateTime.Today.AddHours(9).AddMinutes(5)));
                Page process = await Submit(site, "ManualProcess.aspx", "cmdShowReport", ("txtdate", Today), ("txttodate", Today));
                Assert.Contains("Attendance Process Complete", Alerts(process));
                Page page = await site.Get("DailyPresentEmployees.aspx");
                Assert.Contains("A01 Asha Rao Head Office General General 09:05", page.Text);
                Assert.DoesNotContain("Ravi Kumar", page.Text);
                Page csv = await Click(site, page, "BtnImportFromExcel");
                Assert.Contains("A01,Asha Rao,", csv.Html);
                Assert.Contains("09:05", csv.Html);
            }
        }

        // A T52 device's USB log is uploaded: the punches within the dates go into the
        // raw punches with the machine number and are listed; without a machine number the upload
        // is refused.
        [Fact]
        public async Task UsbLogOfT52IsImported()
        {
            (Site site, string db) = await Companies.AdminSession();
            using (site)
            {
                AddDevice(db, "T52", Companies.Unique("T"));
                string day = DateTime.Today.ToString("yyyy/MM/dd");
                string log = "No\tMchn\tEnNo\tName\tMode\tIOMd\tDateTime\r\n"
                    + "1\t1\t1001\tAsha\t1\t0\t" + day + " 09:01:00\r\n"
                    + "2\t1\t1002\tRavi\t1\t0\t" + day + " 09:15:00\r\n"
                    + "3\t1\t1002\tRavi\t1\t0\t" + DateTime.Today.AddDays(-40).ToString("yyyy/MM/dd") + " 09:00:00\r\n";
                Page page = await site.Get("UploadFromusb.aspx");
                Page refused = await Upload(site, page, "Button1", "FileUpload1", "GLG_001.TXT", log,
                    ("DropDownList1", "T52"), ("txtmachineno", ""), ("txtfromData", Today), ("txttoDate", Today));
                Assert.Contains("Enter Machine No!", Alerts(refused));
                Page done = await Upload(site, page, "Button1", "FileUpload1", "GLG_001.TXT", log,
                    ("DropDownList1", "T52"), ("txtmachineno", "7"), ("txtfromData", Today), ("txttoDate", Today));
                Assert.Contains("File Upload Complete", done.Text);
                Assert.Contains("00001001&lt;-----------------------&gt;", done.Html);
                DataTable punches = Data.Table(db, "select CardNo, MachineNo from Tran_MachineRawPunch order by PunchDatetime");
                Assert.Equal(new[] { "00001001/7", "00001002/7" }, punches.AsEnumerable().Select(r => r[0] + "/" + r[1]));
            }
        }

        // A branch that a machine uses is refused with the code's message and kept;
        // a free branch is deleted.
        [Fact]
        public async Task BranchListDeletesOnlyFreeBranches()
        {
            (Site site, string db) = await Companies.AdminSession();
            using (site)
            {
                await AddBranch(site, "North");
                await AddBranch(site, "South");
                // The device's serial is on the vendor's list of devices the machine page accepts.
                string serial = Companies.Unique("SN");
                Data.Table(Data.Master, "insert into DeviceList(DeviceSrno) values(@s)", ("@s", serial));
                string north = Data.Table(db, "select BranchId from mst_branch where Branch_Name='North'").Rows[0][0].ToString();
                Page machine = await Submit(site, "MachineManagement.aspx?RowId=0", "cmdsave", ("txtmachineno", "5"), ("txtmachineip", serial), ("CboBranch", north));
                Assert.Equal("MachineList.aspx", machine.Path, ignoreCase: true);

                Page page = await site.Get("BranchList.aspx");
                Page refused = await site.PostBack(page, M + "BtnDel", new Dictionary<string, string> { [RowBox(page, "North")] = "on" });
                Assert.Contains("This Branch Already Use in Machine List First Delete Machine from this branch!", Alerts(refused));
                page = await site.Get("BranchList.aspx");
                page = await site.PostBack(page, M + "BtnDel", new Dictionary<string, string> { [RowBox(page, "South")] = "on" });
                Assert.Contains("North", page.Text);
                Assert.DoesNotContain("South", page.Text);
                Assert.Equal(new[] { "Head Office", "North" }, Data.Table(db, "select Branch_Name from mst_branch order by Branch_Name").AsEnumerable().Select(r => r[0].ToString()));
            }
        }

        // Bonuses are added for employees and listed; the same bonus again in the
        // same month is refused, and a bonus without a type is refused.
        [Fact]
        public async Task BonusesAreAddedAndDuplicatesRefused()
        {
            (Site site, string db) = await Companies.AdminSession();
            using (site)
            {
                int asha = await AddEmployee(site, db, "Asha Rao", "A01", "101");
                int ravi = await AddEmployee(site, db, "Ravi Kumar", "R02", "102");
                Page added = await AddBonus(site, asha, "Festival Bonus", "1500");
                Assert.Contains("Bonus added successfully!", Alerts(added));
                await AddBonus(site, ravi, "Performance Bonus", "900");
                Page again = await AddBonus(site, asha, "Festival Bonus", "1500");
                Assert.Contains("This Employee Bonus with Same Amount Name Same Bonus Type Already Added in same Month", Alerts(again));
                Page noType = await AddBonus(site, ravi, "", "700");
                Assert.Contains("select Bonus Type.", Alerts(noType));

                string list = (await site.Get("Bonus.aspx")).Text;
                Assert.Contains("Asha Rao / " + asha + " General 1,500.00 Festival Bonus " + Today, list);
                Assert.Contains("Ravi Kumar / " + ravi + " General 900.00 Performance Bonus " + Today, list);
                Assert.Equal(2, Data.Table(db, "select count(*) from EmployeeBonus").Rows[0][0]);
            }
        }

        // Bonus.aspx: Add, then Save (a button that posts back through __doPostBack).
        private static async Task<Page> AddBonus(Site site, int employee, string type, string amount)
        {
            Page form = await Submit(site, "Bonus.aspx", "Btnadd");
            return await site.PostBack(form, null, Form(("ddlEmployee", employee.ToString()), ("ddlLoanType", type),
                ("txtAmount", amount), ("txtStartFrom", Today), ("TxtRemark", "year end")), M + "btnSave");
        }

        // Chooses a device model on a device chooser page; returns the page it leads to.
        private static async Task<Page> ChooseModel(Site site, string path, string model)
        {
            return await Submit(site, path, "Btnadd", ("DropDownList1", model));
        }

        // The device choosers offer the company's device models
        // and lead to the page for the chosen model (photo enrolment, hardware setup, FCARD
        // users); a model a page does not serve gets its notice.
        [Fact]
        public async Task DeviceChoosersLeadToTheModelsPages()
        {
            (Site site, string db) = await Companies.AdminSession();
            using (site)
            {
                AddDevice(db, "PRO 1400", Companies.Unique("P"));
                AddDevice(db, "PRO 2 K", Companies.Unique("K"));
                AddDevice(db, "T52", Companies.Unique("T"));

                Assert.Equal("EnrollFromPhoto.aspx", (await ChooseModel(site, "Deviceselection.aspx", "PRO 1400")).Path, ignoreCase: true);
                Assert.Contains("This Device Model Not support Hardware Setup !", Alerts(await ChooseModel(site, "Deviceselection.aspx", "T52")));

                Assert.Equal("Pro_PHardware.aspx", (await ChooseModel(site, "DeviceselectionH.aspx", "PRO 1400")).Path, ignoreCase: true);
                Assert.Contains("This Device Model Not support Hardware Setup !", Alerts(await ChooseModel(site, "DeviceselectionH.aspx", "T52")));

                Assert.Equal("F_uploadUserRights.aspx", (await ChooseModel(site, "UploadUserRights.aspx", "PRO 2 K")).Path, ignoreCase: true);
                Assert.Contains("This Device Model Not support Access Control in Cloud !", Alerts(await ChooseModel(site, "UploadUserRights.aspx", "PRO 1400")));
            }
            // A visitor without a session is sent to sign in.
            using (Site stranger = new Site())
                foreach (string path in new[] { "Deviceselection.aspx", "DeviceselectionH.aspx" })
                    Assert.Equal("Default.aspx", (await stranger.Get(path)).Path, ignoreCase: true);
        }

        // The FCARD users page lists the company's FCARD devices, and its device
        // commands reach the FCARD service (ObraTo), whose answer for a device that is not online
        // the page shows.
        [Fact]
        public async Task FcardUsersPageAsksTheService()
        {
            (Site site, string db) = await Companies.AdminSession();
            using (site)
            {
                string serial = Companies.Unique("FC");
                AddDevice(db, "FCARD", serial);
                AddDevice(db, "T52", Companies.Unique("T"));
                Page page = await site.Get("F_uploadUserRights.aspx");
                Assert.Equal(new[] { "Select Device", serial }, Options(page, "Device_List"));
                Page connect = await Click(site, page, "BtnConnect", ("Device_List", serial));
                Assert.Contains("Device Not Connected", Alerts(connect));
                Page download = await Click(site, page, "BtnDownloaduser", ("Device_List", serial));
                Assert.Contains("Message: Device Not Connected", Alerts(download));
                Page none = await Click(site, page, "btndeletefromdb", ("Device_List", serial));
                Assert.True(none.Status == HttpStatusCode.OK, none.Message);
            }
        }

        // The master-data report chooser opens the report viewer of the language
        // the sign-in sets, with the chosen report (the company's departments).
        [Fact]
        public async Task MasterReportOpensTheViewer()
        {
            (Site site, string db) = await Companies.AdminSession();
            using (site)
            {
                await Submit(site, "Department.aspx?RowId=0", "cmdsave", ("txtdept", "Stores"), ("txtdeptdesc", "stores@example.com"));
                Page report = await Submit(site, "Master.aspx", "cmdsave", ("master", "optDepartment"));
                Assert.Equal("ReportViewer.aspx", report.Path, ignoreCase: true);
                Assert.Contains("DepartmentReport", report.Text);
                Assert.Contains("Stores stores@example.com", report.Text);
            }
        }

        // The admin's menu opens the
        // daily report page, whose attendance report shows the company's rows in the English
        // viewer; an employee signed in with his mobile number sees only his own row there, and
        // his own salary statement.
        [Fact]
        public async Task DailyReportShowsTheAdminTheCompanyAndTheEmployeeHisOwnRow()
        {
            (Site admin, string db) = await Companies.AdminSession();
            string phone = Companies.Unique("8");
            using (admin)
            {
                await AdminPages.AddEmployee(admin, db, "Asha Rao", "A01", phone);
                await AdminPages.AddEmployee(admin, db, "Ben Oak", "B02");
                Assert.Contains("<a href=\"Emp_Daily.aspx\">", (await admin.Get("Welcome.aspx")).Html);
                Page report = await DailyAttendance(admin);
                Assert.Contains("A01 Asha Rao GEN A", report.Text);
                Assert.Contains("B02 Ben Oak GEN A", report.Text);
            }
            // A month's salary as the salary processing leaves it (no page of the site processes it).
            Data.Table(db, "insert into Mst_SalaryDetail(EmpId,Addition1) select EmpId, 30000 from mst_employee");
            Data.Table(db, "insert into Tran_PaidSalaryDetail(EmpId,MonthNo,YearNo,NetPay) select EmpId, @m, @y, 30000 from mst_employee", ("@m", DateTime.Today.Month), ("@y", DateTime.Today.Year));
            using (Site employee = await AdminPages.EmployeeSession(db, phone))
            {
                Page report = await DailyAttendance(employee);
                Assert.Contains("A01 Asha Rao GEN A", report.Text);
                Assert.DoesNotContain("Ben Oak", report.Text);
                Page salary = await employee.Get("SalaryReport.aspx");
                salary = await employee.PostBack(salary, "ctl00$body$cmdShowReport", new Dictionary<string, string> { ["ctl00$body$txtdate"] = DateTime.Today.ToString("MM/yyyy") });
                Assert.Equal("ReportViewer.aspx", salary.Path, ignoreCase: true);
                Assert.Contains("MonthlySalaryStatements", salary.Text);
                Assert.Contains("Asha Rao A01", salary.Text);
                Assert.DoesNotContain("Ben Oak", salary.Text);
            }
        }

        // The daily report page (under Blank.master, fields ctl00$body$<ID>): today's attendance report.
        private static async Task<Page> DailyAttendance(Site site)
        {
            Page page = await site.Get("Emp_Daily.aspx");
            Assert.Equal("Emp_Daily.aspx", page.Path, ignoreCase: true);
            Page report = await site.PostBack(page, "ctl00$body$cmdShowReport", new Dictionary<string, string> { ["ctl00$body$report"] = "optattendence" });
            Assert.Equal("Emp_ReportViewer.aspx", report.Path, ignoreCase: true);
            Assert.Contains("ReportDailyAttendence", report.Text);
            return report;
        }

        // The menu's GPS map: View Map for a day shows that day's GPS punches of the
        // employees of the last report (temp_empid); the page opened again keeps the day.
        [Fact]
        public async Task GpsMapShowsTheDaysPunches()
        {
            (Site site, string db) = await Companies.AdminSession();
            using (site)
            {
                int asha = await AddEmployee(site, db, "Asha Rao", "A01", "101");
                Data.Table(db, "insert into Tran_ManualPunch_loc(Cardno,PunchDatetime,location,imagepath,lan,long) values ('101',@t,'MG Road','GPSPUNCH/1.Jpg','12.97','77.59')", ("@t", DateTime.Today.AddHours(10)));
                Data.Table(db, "insert into temp_empid(empid) values(@e)", ("@e", asha));
                Assert.Contains("<a href=\"map.aspx\">", (await site.Get("Welcome.aspx")).Html);
                Page map = await site.Get("map.aspx");
                Page shown = await site.PostBack(map, "cmdShowReport", new Dictionary<string, string> { ["txtdate"] = Today });
                Assert.True(shown.Status == HttpStatusCode.OK, shown.Message);
                map = await site.Get("map.aspx");
                Assert.Equal(Today, map.Control("txtdate")["value"]);
                shown = await site.PostBack(map, "cmdShowReport", new Dictionary<string, string> { ["cbodeptname"] = "0" });
                Assert.Contains(Today + " 10:00 Asha Rao MG Road", shown.Text);
            }
        }

        // The salary set-ups are listed and the checked one deleted.
        [Fact]
        public async Task PaySetupListDeletesCheckedSetup()
        {
            (Site site, string db) = await Companies.AdminSession();
            using (site)
            {
                int asha = await AddEmployee(site, db, "Asha Rao", "A01", "101");
                int ravi = await AddEmployee(site, db, "Ravi Kumar", "R02", "102");
                // Salary set-ups are entered on Paysetup.aspx, which the code does not have.
                foreach ((int emp, int basic) in new[] { (asha, 30000), (ravi, 25000) })
                    Data.Table(db, "insert into Mst_SalaryDetail(EmpId,Addition1) values(@e,@b)", ("@e", emp), ("@b", basic));
                Page page = await site.Get("PaySetupList.aspx");
                Assert.Contains("A01 Asha Rao 30000", page.Text);
                page = await site.PostBack(page, M + "BtnDel", new Dictionary<string, string> { [RowBox(page, "A01")] = "on" });
                Assert.DoesNotContain("Asha Rao", page.Text);
                Assert.Contains("R02 Ravi Kumar 25000", page.Text);
                Assert.Equal(ravi, Convert.ToInt32(Data.Table(db, "select EmpId from Mst_SalaryDetail").Rows.Cast<DataRow>().Single()[0]));
            }
        }

        // A web user added on User.aspx is listed and deleted; the first user (the
        // company's admin) is refused.
        [Fact]
        public async Task UsersListKeepsTheAdmin()
        {
            (Site site, string db) = await Companies.AdminSession();
            using (site)
            {
                Page added = await Submit(site, "User.aspx?RowId=0", "cmdsave", ("txtuserid", "clerk"), ("txtusername", "Clerk One"),
                    ("txtemail", "clerk@example.com"), ("txtmobile", "5551234567"), ("txtNew2", "pw1"));
                Assert.Equal("usersList.aspx", added.Path, ignoreCase: true);
                Assert.Contains("clerk Clerk One clerk@example.com 5551234567", added.Text);
                Page refused = await site.PostBack(added, M + "BtnDel", new Dictionary<string, string> { [RowBox(added, "admin")] = "on" });
                Assert.Contains("This Record Can not be delete", Alerts(refused));
                Page page = await site.Get("usersList.aspx");
                page = await site.PostBack(page, M + "BtnDel", new Dictionary<string, string> { [RowBox(page, "clerk")] = "on" });
                Assert.DoesNotContain("Clerk One", page.Text);
                Assert.Equal("admin", Data.Table(db, "select User_Login_Id from mst_user").Rows.Cast<DataRow>().Single()[0]);
            }
        }

        // A new department is deleted; one an employee belongs to is kept.
        [Fact]
        public async Task DepartmentListKeepsDepartmentsInUse()
        {
            (Site site, string db) = await Companies.AdminSession();
            using (site)
            {
                Page added = await Submit(site, "Department.aspx?RowId=0", "cmdsave", ("txtdept", "Stores"), ("txtdeptdesc", "stores@example.com"));
                Assert.Equal("DepartmentList.aspx", added.Path, ignoreCase: true);
                await AddEmployee(site, db, "Asha Rao", "A01", "101");
                Page page = await site.Get("DepartmentList.aspx");
                Dictionary<string, string> both = new Dictionary<string, string> { [RowBox(page, "General")] = "on", [RowBox(page, "Stores")] = "on" };
                page = await site.PostBack(page, M + "BtnDel", both);
                Assert.Contains("General", page.Text);
                Assert.DoesNotContain("Stores", page.Text);
                Assert.Equal("General", Data.Table(db, "select Dept_Name from mst_department").Rows.Cast<DataRow>().Single()[0]);
            }
        }

        // The admin changes the web password; a wrong old password is refused.
        [Fact]
        public async Task AdminChangesPassword()
        {
            (Site site, string db) = await Companies.AdminSession();
            using (site)
            {
                Page wrong = await Submit(site, "empChangepwd.aspx", "cmdsave", ("txtOld", "nope"), ("txtNew", "Newer1"));
                Assert.Contains("Error: Your Old Password not matched to database please try again", Alerts(wrong));
                // The company's admin user, as sign-up makes it: admin / admin.
                Page right = await Submit(site, "empChangepwd.aspx", "cmdsave", ("txtOld", "admin"), ("txtNew", "Newer1"));
                Assert.Contains("Message: Your Password Successfully Changed", Alerts(right));
                Assert.Equal("Newer1", Data.Table(db, "select User_Password from mst_user where User_Id=1").Rows[0][0]);
            }
        }

        // An employee signed in with his mobile number enters conveyance claims,
        // which are kept for him and listed with their status.
        [Fact]
        public async Task EmployeeEntersConveyanceClaims()
        {
            (Site admin, string db) = await Companies.AdminSession();
            string phone = Companies.Unique("8");
            int asha;
            using (admin)
            {
                Page added = await Submit(admin, "Employee.aspx?RowId=0", "cmdsave", ("Txtempname", "Asha Rao"), ("Txtpaycode", "A01"),
                    ("Txtcardno", "101"), ("TxtPhoneNo", phone), ("CboGender", "Female"));
                Assert.Equal("EmployeeList.aspx", added.Path, ignoreCase: true);
                asha = Convert.ToInt32(Data.Table(db, "select EmpId from mst_employee where EmpCode='A01'").Rows[0][0]);
            }
            // No page gives an employee a login (the mobile app's sign-up does): his row as the
            // master database keeps it.
            Data.Table(Data.Master, "insert into User_Info(MobileNO, user_pwd, user_type, DB_number, Domain, Active) values (@m, 'Emp1', 0, @d, @d, 1)", ("@m", phone), ("@d", db));
            using (Site site = new Site())
            {
                Assert.Equal("EmployeeProfile.aspx", (await Companies.SignIn(site, phone, "Emp1")).Path, ignoreCase: true);
                Page page = await Submit(site, "convence_Register.aspx", "Btnsave", ("txtdate", Today), ("Txtconvenceheadname", "Taxi to client"), ("txtamount", "250"));
                page = await Click(site, page, "Btnsave", ("txtdate", Today), ("Txtconvenceheadname", "Bus fare"), ("txtamount", "40"));
                Page unsaved = await Click(site, page, "Btnsave", ("txtdate", Today), ("Txtconvenceheadname", "Tea"), ("txtamount", "12.50"));
                Assert.Contains("The entry could not be saved", Alerts(unsaved));
                Assert.Contains(Today + " Taxi to client 250 Not Approved", page.Text);
                Assert.Contains(Today + " Bus fare 40 Not Approved", page.Text);
                Assert.Equal(new[] { asha + "/Taxi to client/250", asha + "/Bus fare/40" },
                    Data.Table(db, "select Empid, Remakr1, Amount from mst_convence_Register order by id").AsEnumerable().Select(r => r[0] + "/" + r[1] + "/" + r[2]));
            }
        }
    }
}
