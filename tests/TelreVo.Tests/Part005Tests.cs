using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;

namespace TelreVo.Tests
{
    public class Part005Tests
    {
        internal const string Main = "ctl00$MainContent$";

        // Posts an admin page back with its button (fields named by their control ids), as a browser
        // does: a list box with nothing selected is not sent.
        internal static Task<Page> Click(Site site, Page page, string button, Dictionary<string, string> fields = null, string eventTarget = null)
        {
            Dictionary<string, string> form = page.Fields();
            foreach (Match select in Regex.Matches(page.Html, @"<select name=""([^""]+)""([^>]*)>(.*?)</select>", RegexOptions.Singleline))
                if (select.Groups[2].Value.Contains("multiple") && !select.Groups[3].Value.Contains("selected"))
                    form.Remove(WebUtility.HtmlDecode(select.Groups[1].Value));
            foreach (KeyValuePair<string, string> field in fields ?? new Dictionary<string, string>())
                form[Main + field.Key] = field.Value;
            if (eventTarget != null)
            {
                form["__EVENTTARGET"] = Main + eventTarget;
                form["__EVENTARGUMENT"] = "";
            }
            if (button != null)
                form[Main + button] = page.Buttons().TryGetValue(Main + button, out string text) ? text : button;
            return site.Post(new System.Uri(page.Url, page.FormAction()).ToString(), form);
        }

        // The vendor's price tier for 50 users (no page of the site makes price tiers); returns its id.
        internal static int PriceTier()
        {
            Data.Table(Data.Master, "if not exists (select 1 from Mst_CloudPrice where User_Des='50 Users') insert into Mst_CloudPrice(Total_User, Amount, User_Des, Gst) values (50, 12000, '50 Users', 18)");
            return (int)Data.Table(Data.Master, "select min(id) from Mst_CloudPrice where User_Des='50 Users'").Rows[0][0];
        }

        // Lists a device serial as eligible for the free year (the vendor's page), then adds
        // the device on the device page; returns the page the save lands on.
        internal static async Task<Page> AddDevice(Site site, string serial, string number = "1")
        {
            using (Site vendor = new Site())
            {
                Page rss = await vendor.Get("RSS.aspx");
                await vendor.PostBack(rss, "Button1", new Dictionary<string, string> { ["txtserialno"] = serial });
            }
            return await Click(site, await site.Get("MachineManagement.aspx?RowId=0"), "cmdsave", new Dictionary<string, string>
            {
                ["txtmachineno"] = number, ["txtmachineip"] = serial, ["txtpwd"] = "Gate"
            });
        }

        // The check box of the grid row that shows this text.
        internal static string RowBox(Page page, string text)
        {
            foreach (string row in page.Html.Split("<tr"))
                if (row.Contains(text))
                {
                    Match box = Regex.Match(row, @"name=""ctl00\$MainContent\$([^""]*\$cbRows)""");
                    if (box.Success)
                        return box.Groups[1].Value;
                }
            throw new Xunit.Sdk.XunitException("no row shows " + text);
        }

        // Adds an employee on the employee page; returns its EmpId.
        internal static async Task<int> AddEmployee(Site site, string db, string name, string card, string email = "")
        {
            Page page = await site.Get("Employee.aspx?RowId=0");
            page = await Click(site, page, "cmdsave", new Dictionary<string, string>
            {
                ["Txtempname"] = name, ["Txtcardno"] = card, ["Txtpaycode"] = card, ["CboGender"] = "Male", ["TxtDOJ"] = "01/01/2025", ["TxtEmailAddress"] = email
            });
            return (int)Data.Table(db, "select EmpId from mst_employee where EmpCode=@c", ("@c", card)).Rows[0][0];
        }

        // The site's folder on this machine (the repository's site/, beside the tests).
        internal static string SiteFolder()
        {
            for (System.IO.DirectoryInfo dir = new System.IO.DirectoryInfo(System.AppContext.BaseDirectory); dir != null; dir = dir.Parent)
                if (System.IO.File.Exists(System.IO.Path.Combine(dir.FullName, "site", "Web.config")))
                    return System.IO.Path.Combine(dir.FullName, "site");
            throw new Xunit.Sdk.XunitException("the site's folder is not beside the tests");
        }

        // The account-expired page shows the company, its staff count and the price of a
        // tier that holds them; in this edition (price list shown to many users) it offers no Renew.
        [Fact]
        public async Task AccountExpiredPageShowsThePrice()
        {
            PriceTier();
            (Site site, string db) = await Companies.AdminSession();
            using (site)
            {
                await AddEmployee(site, db, "Asha", "101");
                await AddEmployee(site, db, "Ravi", "102");
                Page page = await site.Get("AccountExpireMessage.aspx");
                Assert.Contains(db, page.Html);
                Assert.Contains("id=\"Label1\">2<", page.Html);
                Match price = Regex.Match(page.Html, @"(\d+) User\.  Amount : (\d+) /Year\.");
                Assert.True(price.Success, "no price tier shown");
                Assert.True(int.Parse(price.Groups[1].Value) >= 2);
                Assert.NotEmpty(Data.Table(Data.Master, "select id from Mst_CloudPrice where Total_User=@u and Amount=@a", ("@u", int.Parse(price.Groups[1].Value)), ("@a", int.Parse(price.Groups[2].Value))).Rows);
                Assert.DoesNotContain("LinkButton1", page.Html);
            }
        }

        // The admin approves a day's mobile punch (it becomes a manual raw punch, the
        // attendance of the day is worked out) and deletes another; a Persian date picks another day.
        [Fact]
        public async Task AdminApprovesAndDeletesMobilePunches()
        {
            (Site site, string db) = await Companies.AdminSession();
            using (site)
            {
                int empId = await AddEmployee(site, db, "Asha", "101");
                string today = System.DateTime.Now.ToString("yyyy-MM-dd");
                // Punches the app sends for approval (AttendanceType 1): no page of the site makes them.
                foreach (string time in new[] { "09:05", "13:10" })
                    Data.Table(db, "insert into Tran_ManualPunch_loc(Cardno, PunchDatetime, location, AttendanceType) values('101', @t, @l, 1)", ("@t", today + " " + time), ("@l", "Gate " + time));
                Page page = await site.Get("ApprovePunch.aspx");
                Page after = await Click(site, page, "Btnadd", new Dictionary<string, string> { [RowBox(page, "Gate 09:05")] = "on" });
                Assert.DoesNotContain("Gate 09:05", after.Html);
                DataTable raw = Data.Table(db, "select IsManual, MachineNo from Tran_MachineRawPunch where CardNo='101'");
                Assert.Equal("Y", raw.Rows[0]["IsManual"].ToString().Trim());
                Assert.Single(raw.Rows);
                Assert.Equal("09:05", Data.Table(db, "select convert(char(5), In1, 108) from Tran_Attendance where EmpId=@e and convert(char(10), DateOffice, 120)=@d", ("@e", empId), ("@d", today)).Rows[0][0]);
                page = await site.Get("ApprovePunch.aspx");
                after = await Click(site, page, "BtnDel", new Dictionary<string, string> { [RowBox(page, "Gate 13:10")] = "on" });
                Assert.DoesNotContain("Gate 13:10", after.Html);
                Assert.Equal(1, Data.Table(db, "select count(*) from Tran_ManualPunch_loc").Rows[0][0]);
                // In a Persian session the day is picked in the Persian calendar.
                System.DateTime yesterday = System.DateTime.Today.AddDays(-1);
                Data.Table(db, "insert into Tran_ManualPunch_loc(Cardno, PunchDatetime, location, AttendanceType) values('101', @t, 'Gate yesterday', 1)", ("@t", yesterday.AddHours(8)));
                await site.PostBack(await site.Get("loginnew.aspx"), "Button1", new Dictionary<string, string> { ["ddlLanguage"] = "Persian" });
                System.Globalization.PersianCalendar persian = new System.Globalization.PersianCalendar();
                page = await Click(site, await site.Get("ApprovePunch.aspx"), null, new Dictionary<string, string> { ["txtdate1"] = persian.GetYear(yesterday) + "/" + persian.GetMonth(yesterday).ToString("00") + "/" + persian.GetDayOfMonth(yesterday).ToString("00") }, "txtdate1");
                Assert.Contains("Gate yesterday", page.Html);
            }
        }

        // The admin sends a day's punches to the company's ERP (KEKA): each punch becomes an
        // ERP log row whose direction alternates in/out through the day; sending again adds nothing.
        [Fact]
        public async Task AdminSendsPunchesToTheErp()
        {
            (Site site, string db) = await Companies.AdminSession();
            using (site)
            {
                string card = Companies.Unique("");
                // A device's punches, in the database the ERP link reads, on a day of their own.
                foreach (string time in new[] { "09:00", "13:00", "18:00" })
                    Data.Table(Data.Master, "insert into Tran_MachineRawPunch(CardNo, PunchDatetime, MachineNo, IsManual) values(@c, @t, '1', 'N')", ("@c", card), ("@t", "2001-02-03 " + time));
                Dictionary<string, string> range = new Dictionary<string, string> { ["cb_CompanyName"] = "KEKA_ERP", ["txtfromData"] = "03/02/2001", ["txttoDate"] = "03/02/2001" };
                Page sent = await Click(site, await site.Get("Data_ForErp.aspx"), "cmdsave", range);
                Assert.Contains("Data Transfer Complete", sent.Html);
                await Click(site, await site.Get("Data_ForErp.aspx"), "cmdsave", range);
                DataTable log = Data.Table(Data.Master, "select Direction from KEKA_ERP where UserID=@c order by LogDate", ("@c", int.Parse(card)));
                Assert.Equal(new[] { 0, 1, 0 }, log.Rows.Cast<DataRow>().Select(r => System.Convert.ToInt32(r[0])).ToArray());
            }
        }

        // The admin adds a department; it is saved, granted to the admin, and the page goes
        // back to the list; the same name again is refused.
        [Fact]
        public async Task AdminAddsADepartment()
        {
            (Site site, string db) = await Companies.AdminSession();
            using (site)
            {
                Page page = await site.Get("Department.aspx?RowId=0");
                Assert.True(page.Status == HttpStatusCode.OK, page.Message);
                Page saved = await Click(site, page, "cmdsave", new Dictionary<string, string> { ["txtdept"] = "Stores", ["txtdeptdesc"] = "stores@example.com" });
                Assert.Equal("DepartmentList.aspx", saved.Path, ignoreCase: true);
                DataTable dept = Data.Table(db, "select DeptId, Dept_Description from Mst_Department where Dept_Name='Stores'");
                Assert.Equal("stores@example.com", dept.Rows[0]["Dept_Description"]);
                string per = Data.Table(db, "select Department_per from mst_user where user_id=1").Rows[0][0].ToString();
                Assert.Contains(dept.Rows[0]["DeptId"].ToString(), per.Split(','));
                Page again = await Click(site, await site.Get("Department.aspx?RowId=0"), "cmdsave", new Dictionary<string, string> { ["txtdept"] = "Stores" });
                Assert.Contains("This Record Alaready Exist", again.Html);
            }
        }

        // The desk attendance report lists the day's desk check-ins and -outs of the
        // employees, with the blank picture where no photo was taken.
        [Fact]
        public async Task DeskAttendanceReportListsTheDay()
        {
            (Site site, string db) = await Companies.AdminSession();
            using (site)
            {
                int empId = await AddEmployee(site, db, "Asha", "101");
                string today = System.DateTime.Now.ToString("yyyy-MM-dd");
                // The employee's desk check-in and -out, made on the desk page with a webcam.
                Data.Table(db, "insert into DeskAttendance(Empid, EntryTime, ExitTime) values(@e, @i, @o)", ("@e", empId), ("@i", today + " 09:10"), ("@o", today + " 17:45"));
                Page page = await site.Get("DeskAttendanceReport.aspx");
                Assert.True(page.Status == HttpStatusCode.OK, page.Message);
                string row = page.Html.Substring(page.Html.IndexOf(">Asha<", System.StringComparison.Ordinal));
                Assert.Matches(">09:10<[\\s\\S]*>17:45<", row);
                Assert.Contains("images/profile-icon.png", row);
            }
        }

        // The admin adds an office-time policy; its hh:mm times are stored as hh.mm, the
        // half-day limit one minute under the present duration; the page goes back to the list; a
        // policy of the same name is refused.
        [Fact]
        public async Task AdminAddsAnOfficeTimePolicy()
        {
            (Site site, string db) = await Companies.AdminSession();
            using (site)
            {
                Dictionary<string, string> policy = new Dictionary<string, string>
                {
                    ["txtpolicyname"] = "Office", ["txtlatearrival"] = "00:15", ["txtdurationformakingpresent"] = "08:30", ["txtovertimerate"] = "1.5"
                };
                Page saved = await Click(site, await site.Get("EmployeePolicy.aspx?RowId=0"), "cmdsave", policy);
                Assert.Equal("EmployeepolicyList.aspx", saved.Path, ignoreCase: true);
                DataRow row = Data.Table(db, "select LateHour, PresentDuration, HalfDayWorkHour, OTRate from Mst_EmpOfficeTime where OfficeTimePolicyName='Office'").Rows[0];
                Assert.Equal(0.15m, System.Convert.ToDecimal(row["LateHour"]));
                Assert.Equal(8.30m, System.Convert.ToDecimal(row["PresentDuration"]));
                Assert.Equal(8.29m, System.Convert.ToDecimal(row["HalfDayWorkHour"]));
                Assert.Equal(1.5m, System.Convert.ToDecimal(row["OTRate"]));
                Page again = await Click(site, await site.Get("EmployeePolicy.aspx?RowId=0"), "cmdsave", policy);
                Assert.Contains("This Employee Office Time Policy Already Exist", again.Html);
            }
        }

        // The admin approves an employee's leave application: its status is saved, the day
        // of paid leave is written into the recomputed attendance, the employee gets the status by
        // mail, and the page goes back to the list of applications.
        [Fact]
        public async Task AdminApprovesALeaveApplication()
        {
            (Site site, string db) = await Companies.AdminSession();
            using (site)
            {
                string email = Companies.Unique("asha") + "@example.com";
                int empId = await AddEmployee(site, db, "Asha", "101", email);
                // The company's mail server, a paid leave type, its opening balance and the
                // employee's application.
                await Click(site, await site.Get("Sms_Config.aspx"), "cmdsave", new Dictionary<string, string>
                {
                    ["mode"] = "rdmail", ["txtsmtp"] = "localhost", ["txtmailport"] = "2525", ["txtemail"] = "hr@example.com", ["txtemailpwd"] = "Secret1"
                });
                await Click(site, await site.Get("LeaveType.aspx?RowId=0"), "cmdsave", new Dictionary<string, string> { ["txtleavecode"] = "CL", ["txtleavename"] = "Casual", ["Chkpaid"] = "on" });
                await Click(site, await site.Get("LeaveBalance_Entry.aspx"), "cmdchangeshift", new Dictionary<string, string> { ["txt1"] = "5" });
                // A Wednesday of this month: a working day, whose attendance row the month has.
                System.DateTime first = new System.DateTime(System.DateTime.Today.Year, System.DateTime.Today.Month, 1);
                System.DateTime wednesday = first.AddDays(((int)System.DayOfWeek.Wednesday - (int)first.DayOfWeek + 7) % 7);
                string day = wednesday.ToString("dd/MM/yyyy");
                Page applied = await Click(site, await site.Get("LeaveApplication.aspx?Empid=" + empId), "cmdsave", new Dictionary<string, string> { ["txtfromdate"] = day, ["txtdateto"] = day, ["txtreason"] = "Family" });
                Assert.Contains("Leave Application Send Successfully", applied.Html);
                int rowId = (int)Data.Table(db, "select RwId from Mst_LeaveApplication where EmpId=@e", ("@e", empId)).Rows[0][0];

                Page page = await site.Get("LeaveApproval.aspx?RowId=" + rowId);
                Assert.Equal("Asha", page.Control(Main + "txtName")["value"]);
                Page saved = await Click(site, page, "cmdsave", new Dictionary<string, string> { ["cboStatus"] = "Approved", ["Txtremark"] = "Enjoy" });
                Assert.Equal("LeaveApplicationList.aspx", saved.Path, ignoreCase: true);
                DataRow leave = Data.Table(db, "select ApprovedStatus, Remark, ApprovedBy from Mst_LeaveApplication where RwId=@r", ("@r", rowId)).Rows[0];
                Assert.Equal("Approved", leave["ApprovedStatus"]);
                Assert.Equal("Enjoy", leave["Remark"]);
                DataRow day1 = Data.Table(db, "select LeaveCode, LeaveAmount from Tran_Attendance where EmpId=@e and convert(char(8), DateOffice, 112)=@d", ("@e", empId), ("@d", wednesday.ToString("yyyyMMdd"))).Rows[0];
                Assert.Equal("CL", day1["LeaveCode"].ToString().Trim());
                Assert.Equal(1m, System.Convert.ToDecimal(day1["LeaveAmount"]));
                Assert.Contains("Status :Approved", Data.LastMail(email));
            }
        }

        // The admin deletes a checked employee from the leave employee list; the others stay.
        [Fact]
        public async Task AdminDeletesAnEmployeeFromTheLeaveList()
        {
            (Site site, string db) = await Companies.AdminSession();
            using (site)
            {
                await AddEmployee(site, db, "Asha", "101");
                await AddEmployee(site, db, "Ravi", "102");
                Page list = await site.Get("LeaveEmployeeList.aspx");
                Page after = await Click(site, list, "BtnDel", new Dictionary<string, string> { [RowBox(list, "Ravi")] = "on" });
                Assert.DoesNotContain("Ravi", after.Html);
                Assert.Contains("Asha", after.Html);
                Assert.Equal("Asha", Data.Table(db, "select EmpName from mst_employee").Rows[0][0]);
            }
        }

        // The admin deletes a device from the device list (also from the master list of
        // devices); a device added more than 30 days ago can no longer be deleted.
        [Fact]
        public async Task AdminDeletesADevice()
        {
            (Site site, string db) = await Companies.AdminSession();
            using (site)
            {
                string fresh = Companies.Unique("SN"), old = Companies.Unique("SN");
                await AddDevice(site, fresh, "1");
                Page list = await AddDevice(site, old, "2");
                // The days that pass since the old device was added: no page sets them.
                Data.Table(Data.Master, "update MachineDetails set AddDate=dateadd(day, -40, getdate()) where Srno=@s", ("@s", old));
                Page refused = await Click(site, list, "BtnDel", new Dictionary<string, string> { [RowBox(list, old)] = "on" });
                Assert.Contains("Sorry You Cant Delete This Device !", refused.Html);
                Assert.Equal(1, Data.Table(db, "select count(*) from mst_machineType1 where MachineIp=@s", ("@s", old)).Rows[0][0]);
                list = await site.Get("MachineList.aspx");
                Page after = await Click(site, list, "BtnDel", new Dictionary<string, string> { [RowBox(list, fresh)] = "on" });
                Assert.DoesNotContain(fresh, after.Html);
                Assert.Equal(0, Data.Table(db, "select count(*) from mst_machineType1 where MachineIp=@s", ("@s", fresh)).Rows[0][0]);
                Assert.Equal(0, Data.Table(Data.Master, "select count(*) from MachineDetails where Srno=@s", ("@s", fresh)).Rows[0][0]);
            }
        }

        // The admin adds a device: saved in the company and in the master list of devices,
        // back to the device list; a machine number that is not a number, a serial not listed for
        // the free year, and a serial already in use are refused.
        [Fact]
        public async Task AdminAddsADevice()
        {
            (Site site, string db) = await Companies.AdminSession();
            using (site)
            {
                string serial = Companies.Unique("SN");
                Page page = await site.Get("MachineManagement.aspx?RowId=0");
                Page wrong = await Click(site, page, "cmdsave", new Dictionary<string, string> { ["txtmachineno"] = "A1", ["txtmachineip"] = serial });
                Assert.Contains("Required Machine No in Numaric !", wrong.Html);
                Page unlisted = await Click(site, page, "cmdsave", new Dictionary<string, string> { ["txtmachineno"] = "1", ["txtmachineip"] = serial });
                Assert.Contains("not eligible for the one-year free subscription offer", unlisted.Html);
                Page saved = await AddDevice(site, serial);
                Assert.Equal("MachineList.aspx", saved.Path, ignoreCase: true);
                Assert.Contains(serial, saved.Html);
                Assert.Equal("Gate", Data.Table(db, "select pwd from mst_machineType1 where MachineIp=@s", ("@s", serial)).Rows[0][0]);
                Assert.Equal(db, Data.Table(Data.Master, "select loginID from MachineDetails where Srno=@s", ("@s", serial)).Rows[0][0]);
                Page again = await Click(site, await site.Get("MachineManagement.aspx?RowId=0"), "cmdsave", new Dictionary<string, string> { ["txtmachineno"] = "2", ["txtmachineip"] = serial });
                Assert.Contains("This Serial No Already Exist In Our Database!", again.Html);
            }
        }

        // A shift no employee uses is deleted from the shift list; the shift an employee
        // works is kept, with "This Shift Can't be Delete".
        [Fact]
        public async Task AdminDeletesAnUnusedShift()
        {
            (Site site, string db) = await Companies.AdminSession();
            using (site)
            {
                await AddEmployee(site, db, "Asha", "101");
                await Click(site, await site.Get("SiftDetails.aspx?RowId=0"), "cmdsave", new Dictionary<string, string> { ["txtSftCode"] = "NGT", ["txtsftname"] = "Night" });
                Assert.Equal(1, Data.Table(db, "select count(*) from Mst_Shift where ShiftCode='NGT'").Rows[0][0]);
                Page list = await site.Get("SiftDetailsList.aspx");
                string used = Data.Table(db, "select ShiftCode from mst_employee").Rows[0][0].ToString().Trim();
                Page refused = await Click(site, list, "BtnDel", new Dictionary<string, string> { [RowBox(list, ">" + used + "<")] = "on" });
                Assert.Contains("This Shift Can\\'t be Delete", refused.Html);
                Assert.Equal(1, Data.Table(db, "select count(*) from Mst_Shift where ShiftCode=@c", ("@c", used)).Rows[0][0]);
                list = await site.Get("SiftDetailsList.aspx");
                Page deleted = await Click(site, list, "BtnDel", new Dictionary<string, string> { [RowBox(list, ">NGT<")] = "on" });
                Assert.Contains("This Record Deleted Successfully", deleted.Html);
                Assert.Equal(0, Data.Table(db, "select count(*) from Mst_Shift where ShiftCode='NGT'").Rows[0][0]);
            }
        }

        // The staff log lists the day's device punches that came with a photo, with the
        // temperature taken (Celsius and Fahrenheit); a punch without its photo is left out.
        [Fact]
        public async Task StaffLogListsPunchesWithPhotos()
        {
            (Site site, string db) = await Companies.AdminSession();
            using (site)
            {
                await AddEmployee(site, db, "Asha", "101");
                string today = System.DateTime.Now.ToString("yyyy-MM-dd");
                // Two punches from a face device, one with its photo in the site's photo folder, as
                // the device service writes them.
                Data.Table(db, "insert into Tran_MachineRawPunch(CardNo, PunchDatetime, MachineNo, IsManual, temp) values('101', @t, '7', 'N', '37C')", ("@t", today + " 09:05:00"));
                Data.Table(db, "insert into Tran_MachineRawPunch(CardNo, PunchDatetime, MachineNo, IsManual, temp) values('101', @t, '7', 'N', '36C')", ("@t", today + " 13:20:00"));
                object id = Data.Table(db, "select Tran_MachineRawPunchId from Tran_MachineRawPunch where temp='37C'").Rows[0][0];
                string folder = System.IO.Path.Combine(SiteFolder(), "AttendancePhoto", db);
                System.IO.Directory.CreateDirectory(folder);
                System.IO.File.WriteAllBytes(System.IO.Path.Combine(folder, id + ".Jpg"), new byte[] { 0xFF, 0xD8, 0xFF, 0xD9 });
                Page page = await site.Get("StaffLogReportWithPhoto.aspx");
                Assert.True(page.Status == HttpStatusCode.OK, page.Message);
                Assert.Matches(">Asha<[\\s\\S]*AttendancePhoto/" + db + "/" + id + ".Jpg[\\s\\S]*>09:05:00<[\\s\\S]*>37C<[\\s\\S]*>98.6<", page.Html);
                Assert.DoesNotContain(">13:20:00<", page.Html);
            }
        }

        // The Turkish report viewer shows the master report chosen on the report page
        // (the department list) from the report's data.
        [Fact]
        public async Task TurkishViewerShowsTheDepartmentReport()
        {
            (Site site, string db) = await Companies.AdminSession();
            using (site)
            {
                await Click(site, await site.Get("Department.aspx?RowId=0"), "cmdsave", new Dictionary<string, string> { ["txtdept"] = "Stores", ["txtdeptdesc"] = "stores@example.com" });
                // The language is chosen on the sign-in page (its Sign in, with no user name, only sets it).
                await site.PostBack(await site.Get("loginnew.aspx"), "Button1", new Dictionary<string, string> { ["ddlLanguage"] = "Turkish" });
                Page report = await Click(site, await site.Get("Master.aspx"), "cmdsave", new Dictionary<string, string> { ["master"] = "optDepartment" });
                Assert.Equal("Turkish_ReportViewer.aspx", report.Path, ignoreCase: true);
                Assert.True(report.Status == HttpStatusCode.OK, report.Message);
                Assert.Contains("<h3>DepartmentReport</h3>", report.Html);
                Assert.Contains("<td>Stores</td><td>stores@example.com</td>", report.Html);
                Assert.Contains("<td>General</td>", report.Html);
            }
        }
    }
}
