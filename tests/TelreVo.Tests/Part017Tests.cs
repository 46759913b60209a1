using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;

namespace TelreVo.Tests
{
    /// <summary>Part 017: designations, shifts, leave for an employee, gate activity, salary slips by mail.</summary>
    public class Part017Tests
    {
        private const string M = "ctl00$MainContent$";

        // The texts of the page's alert('...') scripts.
        private static string Alerts(Page page)
        {
            return string.Join(" | ", Regex.Matches(page.Html, @"alert\('([^']*)'").Select(m => m.Groups[1].Value));
        }

        // The page's visible text, one space between words.

        // Gets an admin page and posts its form back with the given fields (by control id) and button.
        private static async Task<Page> Submit(Site site, string path, string button, params (string Id, string Value)[] fields)
        {
            Page page = await site.Get(path);
            Assert.True(page.Status == HttpStatusCode.OK, path + ": " + page.Message);
            return await site.PostBack(page, M + button, fields.ToDictionary(f => M + f.Id, f => f.Value));
        }

        // Adds an employee on Employee.aspx (general shift, head office, department General); returns its EmpId.
        private static async Task<int> AddEmployee(Site site, string database, string name, string code, string card, string email = "")
        {
            Page page = await Submit(site, "Employee.aspx?RowId=0", "cmdsave", ("Txtempname", name), ("Txtpaycode", code),
                ("Txtcardno", card), ("TxtEmailAddress", email), ("CboGender", "Female"));
            Assert.Equal("EmployeeList.aspx", page.Path, ignoreCase: true);
            return Convert.ToInt32(Data.Table(database, "select EmpId from mst_employee where EmpCode=@c", ("@c", code)).Rows[0][0]);
        }

        // The company's mail settings on the SMS settings page: the site's SMTP (the outbox).
        private static async Task SetMail(Site site)
        {
            Page saved = await Submit(site, "Sms_Config.aspx", "cmdsave", ("mode", "rdmail"), ("txtsmtp", "localhost"), ("txtmailport", "2525"),
                ("txtemail", "hr@example.com"), ("txtemailpwd", "mailpass"));
            Assert.Contains("API Saved Successfully", Alerts(saved));
        }

        // A designation is added and listed, a second one of the same name is refused,
        // and an edit renames it.
        [Fact]
        public async Task DesignationIsAddedAndEdited()
        {
            (Site site, string db) = await Companies.AdminSession();
            using (site)
            {
                Page list = await Submit(site, "Designation.aspx?RowId=0", "cmdsave", ("txtdesignation", "Manager"), ("txtdesgdesc", "leads a team"));
                Assert.Equal("DesignationList.aspx", list.Path, ignoreCase: true);
                Assert.Contains("Manager leads a team", list.Text);
                Page again = await Submit(site, "Designation.aspx?RowId=0", "cmdsave", ("txtdesignation", "Manager"), ("txtdesgdesc", "again"));
                Assert.Contains("Message: This Record Alaready Exist", Alerts(again));

                int id = Convert.ToInt32(Data.Table(db, "select DesigId from Mst_Designation where Desig_Name='Manager'").Rows[0][0]);
                Page edit = await site.Get("Designation.aspx?RowId=" + id);
                Assert.Equal("Manager", edit.Control(M + "txtdesignation")["value"]);
                list = await site.PostBack(edit, M + "cmdsave", new Dictionary<string, string> { [M + "txtdesignation"] = "Senior Manager" });
                Assert.Contains("Senior Manager leads a team", list.Text);
                Assert.Equal(new[] { "General", "Senior Manager" }, Data.Table(db, "select Desig_Name from Mst_Designation order by Desig_Name").AsEnumerable().Select(r => r[0].ToString()));
            }
        }

        // In a company with visitor access (VisitorAccess 1) two visitors
        // are registered on Vtms.aspx and the visitor report lists and exports them (and refuses a
        // search without dates); with 0 the
        // visitor pages send the admin back to the dashboard.
        [Fact]
        public async Task VisitorsAreRegisteredAndReported()
        {
            (Site site, string db) = await Companies.AdminSession();
            using (site)
            {
                string mobile = db.Substring(2);
                // The company's visitor access is the vendor's setting: no page of the site sets it.
                Data.Table(Data.Master, "update User_Info set VisitorAccess=0 where Mobileno=@m", ("@m", mobile));
                Assert.Equal("welcome.aspx", (await Companies.SignIn(site, mobile, "Secret1")).Path, ignoreCase: true);
                Assert.Equal("welcome.aspx", (await site.Get("vtms.aspx")).Path, ignoreCase: true);
                Data.Table(Data.Master, "update User_Info set VisitorAccess=1 where Mobileno=@m", ("@m", mobile));
                await Companies.SignIn(site, mobile, "Secret1");
                await AddEmployee(site, db, "Asha Rao", "A01", "101");
                foreach ((string name, string phone) in new[] { ("Vera Visitor", "5550001"), ("Omar Guest", "5550002") })
                {
                    Page saved = await Submit(site, "vtms.aspx", "BtnSave", ("txtVisitorName", name), ("txtContactNumber", phone),
                        ("txtVisitorCompany", "Acme"), ("txtIdProof", "ID-" + phone), ("visitper", "Meeting"));
                    Assert.Equal("vtms.aspx", saved.Path, ignoreCase: true);
                }
                string today = DateTime.Today.ToString("dd/MM/yyyy");
                Page report = await Submit(site, "VisitorReport.aspx", "btnSubmit", ("txtfromdate", today), ("txttodate", today));
                Assert.Contains("Omar Guest 5550002 Acme Meeting", report.Text);
                Assert.Contains("Vera Visitor 5550001 Acme Meeting", report.Text);
                // The CSV export holds the rows of the form's filter, under the grid's header.
                Page csv = await site.PostBack(report, M + "btnExport");
                string[] lines = csv.Html.Split("\r\n", StringSplitOptions.RemoveEmptyEntries);
                Assert.StartsWith("Photo,Visitor,Contact Number,Company,", lines[0]);
                Assert.Equal(new[] { "Omar Guest,5550002,Acme,Meeting", "Vera Visitor,5550001,Acme,Meeting" }, lines.Skip(1).Select(l => string.Join(",", l.Split(',').Skip(1).Take(4))));
                // A search without its dates is refused with a message.
                Page undated = await Submit(site, "VisitorReport.aspx", "btnSubmit", ("txtfromdate", ""), ("txttodate", ""));
                Assert.Contains("Message: Please check your input", Alerts(undated));
            }
        }

        // A night shift is added with its times and listed; a code that is not three
        // characters is refused; the shift opens for editing with its times and Update saves a
        // change, keeping its two shifts a day; a code already used is refused and changes no shift.
        [Fact]
        public async Task ShiftIsAddedAndUpdated()
        {
            (Site site, string db) = await Companies.AdminSession();
            using (site)
            {
                (string, string)[] night = { ("txtsftname", "Night"), ("txtsftstarttime", "22:00"), ("txtsiftendtime", "06:00"), ("txtsiftduration", "08:00"), ("cboisnightshift", "Yes") };
                Page tooLong = await Submit(site, "SiftDetails.aspx?RowId=0", "cmdsave", night.Append(("txtSftCode", "NIGHT")).ToArray());
                Assert.Contains("Shift code length must be 3 characters", Alerts(tooLong));
                Page list = await Submit(site, "SiftDetails.aspx?RowId=0", "cmdsave", night.Append(("txtSftCode", "NGT")).ToArray());
                Assert.Equal("SiftDetailsList.aspx", list.Path, ignoreCase: true);
                Assert.Contains("NGT Night 22.00 6.00 8.00", list.Text);

                int id = Convert.ToInt32(Data.Table(db, "select ShiftId from mst_shift where ShiftCode='NGT'").Rows[0][0]);
                Data.Table(db, "update mst_shift set twoshiftinaday=1 where ShiftId=@s", ("@s", id));
                Page edit = await site.Get("SiftDetails.aspx?RowId=" + id);
                Assert.True(edit.Status == HttpStatusCode.OK, edit.Message);
                Assert.Equal("22:00", edit.Control(M + "txtsftstarttime")["value"]);
                Assert.Equal("08:00", edit.Control(M + "txtsiftduration")["value"]);
                await site.PostBack(edit, M + "Button1", new Dictionary<string, string> { [M + "txtsftname"] = "Night Shift" });
                Assert.Equal("Night Shift/Yes/1", Data.Table(db, "select ShiftName, IsNIghtshift, twoshiftinaday from mst_shift where ShiftId=@s", ("@s", id))
                    .AsEnumerable().Select(r => r[0] + "/" + r[1] + "/" + r[2]).Single());
                Page used = await Submit(site, "SiftDetails.aspx?RowId=0", "cmdsave", ("txtSftCode", "NGT"), ("txtsftname", "Late"));
                Assert.Contains("This Record Alaready Exist", Alerts(used));
                // The refused form (a day shift) leaves the newest shift as it was.
                Assert.Equal("Night Shift/Yes", Data.Table(db, "select ShiftName, IsNIghtshift from mst_shift where ShiftId=@s", ("@s", id))
                    .AsEnumerable().Select(r => r[0] + "/" + r[1]).Single());
            }
        }

        // Leave is applied for an employee within the balance (entered on the leave
        // opening page): the application is kept and mailed to the department head and the branch;
        // more days than the balance are refused.
        [Fact]
        public async Task LeaveIsAppliedForAnEmployee()
        {
            (Site site, string db) = await Companies.AdminSession();
            using (site)
            {
                string deptHead = "dept." + db + "@example.com", branch = "branch." + db + "@example.com";
                await SetMail(site);
                await Submit(site, "Department.aspx?RowId=1", "cmdsave", ("txtdeptdesc", deptHead));
                await Submit(site, "Branch.aspx?RowId=1", "cmdsave", ("txtemail", branch));
                await Submit(site, "LeaveType.aspx?RowId=0", "cmdsave", ("txtleavecode", "CL"), ("txtleavename", "Casual Leave"), ("Chkpaid", "on"));
                int asha = await AddEmployee(site, db, "Asha Rao", "A01", "101");
                await Submit(site, "LeaveBalance_Entry.aspx", "cmdchangeshift", ("txt1", "3"));

                DateTime from = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
                Page page = await site.Get("LeaveApplication.aspx?Empid=" + asha);
                Assert.Contains("CL 3.00 0.00 3.00", page.Text);
                Page refused = await site.PostBack(page, M + "cmdsave", new Dictionary<string, string>
                {
                    [M + "txtfromdate"] = from.ToString("dd/MM/yyyy"), [M + "txtdateto"] = from.AddDays(3).ToString("dd/MM/yyyy"), [M + "txtreason"] = "Family function"
                });
                Assert.Contains("You Dont have enough Leave Balance", Alerts(refused));
                Page sent = await site.PostBack(page, M + "cmdsave", new Dictionary<string, string>
                {
                    [M + "txtfromdate"] = from.ToString("dd/MM/yyyy"), [M + "txtdateto"] = from.AddDays(1).ToString("dd/MM/yyyy"), [M + "txtreason"] = "Family function"
                });
                Assert.Contains("Leave Application Send Successfully", Alerts(sent));
                // The saved form comes back with its dates cleared: saving it again asks for them.
                Assert.Contains("Specify From Date and To Date", Alerts(await site.PostBack(sent, M + "cmdsave")));

                DataRow application = Data.Table(db, "select EmpId, Fromdate, Todate, Reason, ApprovedStatus from Mst_LeaveApplication").Rows.Cast<DataRow>().Single();
                Assert.Equal(asha + "|" + from.AddDays(1) + "|Family function|UnApproved",
                    application["EmpId"] + "|" + application["Todate"] + "|" + application["Reason"] + "|" + application["ApprovedStatus"]);
                Assert.Contains("Family function", Data.LastMail(deptHead));
                Assert.Contains("Asha Rao", Data.LastMail(branch));
            }
        }

        // The day's log of a GPS device (its punches with status and coordinates) is
        // listed.
        [Fact]
        public async Task GpsDeviceLogIsListed()
        {
            (Site site, string db) = await Companies.AdminSession();
            using (site)
            {
                // The punches come from the GPS device, with its status and position.
                Data.Table(db, "insert into Tran_MachineRawPunch(CardNo,PunchDatetime,P_Day,ISManual,MachineNo,V_name,v_Address,V_Phoneno) values('101',@t,'N','N','GPS7','Moving','18.5204','73.8567')",
                    ("@t", DateTime.Today.AddHours(10).AddMinutes(15)));
                Data.Table(db, "insert into Tran_MachineRawPunch(CardNo,PunchDatetime,P_Day,ISManual,MachineNo) values('102',@t,'N','N','5')",
                    ("@t", DateTime.Today.AddHours(9)));
                Page page = await site.Get("GpsLogReport.aspx");
                Assert.Contains("GPS7 101 " + DateTime.Today.ToString("dd/MM/yyyy") + " 10:15:00 Moving 18.5204 73.8567", page.Text);
                Assert.DoesNotContain(" 102 ", page.Text);
            }
        }

        // Today's gate activity pairs an employee's punch at the in gate with the one
        // at the out gate, and the export gives the same rows; so does the daily access report.
        [Fact]
        public async Task GateActivityPairsInAndOut()
        {
            (Site site, string db) = await Companies.AdminSession();
            using (site)
            {
                await AddEmployee(site, db, "Asha Rao", "A01", "101");
                await AddEmployee(site, db, "Ravi Kumar", "R01", "102");
                // The gates, added on the machine page as an IN and an OUT device; each is one the
                // vendor lists for the free year (DeviceList, kept by the vendor).
                foreach ((string no, string gate, string way) in new[] { ("1", "Main Gate", "In"), ("2", "Back Gate", "Out") })
                {
                    string serial = Companies.Unique("G");
                    Data.Table(Data.Master, "insert into DeviceList(DeviceSrno, Remark) values (@s, 'test device')", ("@s", serial));
                    Page machine = await Submit(site, "MachineManagement.aspx?RowId=0", "cmdsave", ("txtmachineno", no), ("txtmachineip", serial), ("txtpwd", gate), ("DropDownList1", way));
                    Assert.Equal("MachineList.aspx", machine.Path, ignoreCase: true);
                }
                // The punches come from the devices.
                foreach ((string time, int machine) in new[] { ("09:00", 1), ("17:30", 2) })
                    Data.Table(db, "insert into Tran_MachineRawPunch(CardNo,PunchDatetime,P_Day,ISManual,MachineNo) values('101',@t,'N','N',@m)",
                        ("@t", DateTime.Today.Add(TimeSpan.Parse(time))), ("@m", machine.ToString()));
                // Ravi's day begins with a punch at the out gate.
                foreach ((string time, int machine) in new[] { ("08:00", 2), ("09:00", 1), ("18:00", 2) })
                    Data.Table(db, "insert into Tran_MachineRawPunch(CardNo,PunchDatetime,P_Day,ISManual,MachineNo) values('102',@t,'N','N',@m)",
                        ("@t", DateTime.Today.Add(TimeSpan.Parse(time))), ("@m", machine.ToString()));

                Page page = await site.Get("DailyAccessActivity.aspx");
                string row = "Asha Rao 101 " + DateTime.Today.ToString("dd/MM/yyyy") + " Main Gate 09:00 17:30 08:30:00 Back Gate OK";
                Assert.Contains(row, page.Text);
                Assert.Contains("Ravi Kumar 102 " + DateTime.Today.ToString("dd/MM/yyyy") + " 08:00 Back Gate Mis Punch", page.Text);
                Assert.Contains("Ravi Kumar 102 " + DateTime.Today.ToString("dd/MM/yyyy") + " Main Gate 09:00 18:00 09:00:00 Back Gate OK", page.Text);
                Page export = await site.PostBack(page, M + "BtnDel");
                Assert.Contains(row, export.Text);
                Assert.Contains("Asha Rao 101 " + DateTime.Today.ToString("dd/MM/yyyy") + " Main Gate 09:00 17:30 08:30:00 Back Gate OK", (await site.Get("DailyAccessReport.aspx")).Text);
            }
        }

        // Pay slips are mailed to the employees with an e-mail address, each with
        // its slip as a PDF, through the company's mail settings.
        [Fact]
        public async Task PaySlipsAreMailed()
        {
            (Site site, string db) = await Companies.AdminSession();
            using (site)
            {
                string email = "asha." + db + "@example.com", benEmail = "ben." + db + "@example.com";
                await SetMail(site);
                int asha = await AddEmployee(site, db, "Asha Rao", "A01", "101", email);
                await AddEmployee(site, db, "Ben Oak", "B02", "102", benEmail);
                // Salary set-ups are entered on Paysetup.aspx, which the code does not have; the month's
                // pay is as the salary processing leaves it.
                Data.Table(db, "insert into Mst_SalaryDetail(EmpId,Addition1) select EmpId, 30000 from mst_employee");
                Data.Table(db, "insert into Tran_PaidSalaryDetail(EmpId,MonthNo,YearNo,NetPay) select EmpId, @m, @y, 30000 from mst_employee", ("@m", DateTime.Today.Month), ("@y", DateTime.Today.Year));
                Page page = await site.Get("SalaryReport.aspx");
                Assert.Contains("asha rao(A01)", page.Text);
                // The bank upload is the spreadsheet alone.
                Page bank = await site.PostBack(page, "ctl00$body$cmdShowReport", new Dictionary<string, string> { ["ctl00$body$txtdate"] = DateTime.Today.ToString("MM/yyyy"), ["ctl00$body$report"] = "RdBankupload" });
                Assert.StartsWith("PK", bank.Html);
                Assert.DoesNotContain("__VIEWSTATE", bank.Html);
                page = await site.Get("SalaryReport.aspx");
                // The salary report is under Blank.master: its fields are named ctl00$body$<ID>.
                Page sent = await site.PostBack(page, "ctl00$body$Btn_SendEmail", new Dictionary<string, string> { ["ctl00$body$txtdate"] = DateTime.Today.ToString("MM/yyyy") });
                Assert.Contains("Salary-Slip successfully send", Alerts(sent));
                string mail = Data.RawMail(email);
                Assert.Contains("Subject: Salary-Slip for the month of : " + DateTime.Today.ToString("MMMM", System.Globalization.CultureInfo.InvariantCulture) + " , " + DateTime.Today.Year, mail);
                Assert.Contains(db + asha + DateTime.Today.ToString("MMyyyy") + ".pdf", mail);
                // Each slip holds its own employee's pay only.
                Match pdf = Regex.Match(Data.RawMail(benEmail), @"\.pdf[^\n]*\n(?:[^\r\n]+\r?\n)*\r?\n([A-Za-z0-9+/=\r\n]+)");
                string slip = System.Text.Encoding.Latin1.GetString(Convert.FromBase64String(Regex.Replace(pdf.Groups[1].Value, @"\s", "")));
                Assert.Contains("Ben Oak", slip);
                Assert.DoesNotContain("Asha Rao", slip);
            }
        }
    }
}
