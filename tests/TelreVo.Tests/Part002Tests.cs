using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;

namespace TelreVo.Tests
{
    /// <summary>Part 002: employees, shift changes, manual punches, the leave report and the report viewer.</summary>
    public class Part002Tests
    {
        private const string Main = "ctl00$MainContent$";

        // The leave report is under Blank.master, whose content place holder is "body".
        private const string Body = "ctl00$body$";

        // Posts a page of the admin master back as a browser does: a select without options (the
        // master's country list) sends nothing.
        private static Task<Page> Submit(Site site, Page page, string button, Dictionary<string, string> fields)
        {
            Dictionary<string, string> form = page.Fields();
            foreach (Match select in Regex.Matches(page.Html, @"<select name=""([^""]+)""[^>]*>\s*</select>"))
                form.Remove(WebUtility.HtmlDecode(select.Groups[1].Value));
            foreach (KeyValuePair<string, string> field in fields)
                form[field.Key] = field.Value;
            if (button != null)
                form[button] = page.Buttons().TryGetValue(button, out string text) ? text : button;
            return site.Post(new Uri(page.Url, page.FormAction()).ToString(), form);
        }

        // Adds an employee on Employee.aspx; returns its EmpId.
        private static async Task<int> AddEmployee(Site site, string database, string name, string code, string card)
        {
            Page page = await site.Get("Employee.aspx?RowId=0");
            page = await Submit(site, page, Main + "cmdsave", new Dictionary<string, string>
            {
                [Main + "Txtempname"] = name, [Main + "Txtpaycode"] = code, [Main + "Txtcardno"] = card, [Main + "CboGender"] = "Female"
            });
            Assert.Equal("EmployeeList.aspx", page.Path);
            return Convert.ToInt32(Data.Table(database, "select EmpId from Mst_Employee where EmpCode=@c", ("@c", code)).Rows[0][0]);
        }

        private static string Alert(Page page)
        {
            return Regex.Match(page.Html, @"alert\('([^']*)'\)").Groups[1].Value;
        }

        // The admin adds an employee; it is stored with its card and gender, and its duty
        // roster for the current month is generated.
        [Fact]
        public async Task AdminAddsAnEmployee()
        {
            (Site site, string database) = await Companies.AdminSession();
            using (site)
            {
                Page page = await site.Get("Employee.aspx?RowId=0");
                Assert.True(page.Status == HttpStatusCode.OK, page.Message);
                page = await Submit(site, page, Main + "cmdsave", new Dictionary<string, string>
                {
                    [Main + "Txtempname"] = "Asha Rao", [Main + "Txtpaycode"] = "E001", [Main + "Txtcardno"] = "00001001", [Main + "CboGender"] = "Female"
                });
                Assert.Equal("EmployeeList.aspx", page.Path);
                DataTable employee = Data.Table(database, "select EmpId, EmpName, CardNo, Gender from Mst_Employee where EmpCode='E001'");
                Assert.Equal("Asha Rao", employee.Rows[0]["EmpName"]);
                Assert.Equal("00001001", employee.Rows[0]["CardNo"]);
                Assert.Equal("Female", employee.Rows[0]["Gender"]);
                object days = Data.Table(database, "select count(distinct day(DateOffice)) from Tran_Attendance where EmpId=@e and month(DateOffice)=@m and year(DateOffice)=@y",
                    ("@e", employee.Rows[0]["EmpId"]), ("@m", DateTime.Today.Month), ("@y", DateTime.Today.Year)).Rows[0][0];
                Assert.Equal(DateTime.DaysInMonth(DateTime.Today.Year, DateTime.Today.Month), Convert.ToInt32(days));
            }
        }

        // An employee without a gender is refused with its message; a second
        // employee with a code already used is not stored, nor one beyond the account's users.
        [Fact]
        public async Task EmployeeFormRefusesNoGenderAndAUsedCode()
        {
            (Site site, string database) = await Companies.AdminSession();
            using (site)
            {
                Page page = await site.Get("Employee.aspx?RowId=0");
                Page refused = await Submit(site, page, Main + "cmdsave", new Dictionary<string, string>
                {
                    [Main + "Txtempname"] = "No Gender", [Main + "Txtpaycode"] = "E009", [Main + "Txtcardno"] = "00001009"
                });
                Assert.Equal("Message:  Please select Gender of employee", Alert(refused));
                Assert.Equal(0, Data.Table(database, "select count(*) from Mst_Employee").Rows[0][0]);

                await AddEmployee(site, database, "Asha Rao", "E001", "00001001");
                page = await site.Get("Employee.aspx?RowId=0");
                await Submit(site, page, Main + "cmdsave", new Dictionary<string, string>
                {
                    [Main + "Txtempname"] = "Other Person", [Main + "Txtpaycode"] = "E001", [Main + "Txtcardno"] = "00001002", [Main + "CboGender"] = "Male"
                });
                Assert.Equal(1, Data.Table(database, "select count(*) from Mst_Employee").Rows[0][0]);
                // The account's users, as the vendor sets them: the one employee fills them.
                Data.Table(Data.Master, "update User_Info set users=1 where Domain=@d", ("@d", database));
                page = await site.Get("Employee.aspx?RowId=0");
                Page full = await Submit(site, page, Main + "cmdsave", new Dictionary<string, string>
                {
                    [Main + "Txtempname"] = "Other Person", [Main + "Txtpaycode"] = "E002", [Main + "Txtcardno"] = "00001002", [Main + "CboGender"] = "Male"
                });
                Assert.Equal("Message:  you Cant Add more then 1 Users:", Alert(full));
                Assert.Equal(1, Data.Table(database, "select count(*) from Mst_Employee").Rows[0][0]);
            }
        }

        // The admin opens an employee's shifts from the list, sets the first day of the
        // month to another shift (OFF or GEN) and saves; the roster day changes.
        [Fact]
        public async Task AdminChangesAnEmployeesShiftForADay()
        {
            (Site site, string database) = await Companies.AdminSession();
            using (site)
            {
                int empId = await AddEmployee(site, database, "Ben Oak", "E002", "00001002");
                Page page = await site.Get("ChangeShiftNew.aspx");
                Assert.Contains("Total Employee :1", page.Html);
                page = await Submit(site, page, null, new Dictionary<string, string> { ["__EVENTTARGET"] = Main + "Grid1$ctl02$lnkShift", ["__EVENTARGUMENT"] = "" });
                Assert.Contains("E.Code =E002", page.Html);
                Assert.Equal(DateTime.Today.ToString("01/MM/yyyy", CultureInfo.InvariantCulture), page.Control(Main + "date1")["value"]);
                string sql = "select Shift, ShiftAttended from Tran_Attendance where EmpId=@e and DateOffice=@d";
                (string, object)[] firstDay = { ("@e", empId), ("@d", new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1)) };
                string shift = (string)Data.Table(database, sql, firstDay).Rows[0]["Shift"] == "OFF" ? "GEN" : "OFF";
                page = await Submit(site, page, Main + "btnsavelog", new Dictionary<string, string> { [Main + "in1"] = shift });
                Assert.Equal("Message :Shift Successfully Save.", Alert(page));
                DataTable day = Data.Table(database, sql, firstDay);
                Assert.Equal(shift, day.Rows[0]["Shift"]);
                Assert.Equal(shift, day.Rows[0]["ShiftAttended"]);
            }
        }

        // More than 31 days at once is refused, and so is a period with no roster.
        [Fact]
        public async Task ShiftChangeRefusesLongPeriodsAndDaysWithoutRoster()
        {
            (Site site, string database) = await Companies.AdminSession();
            using (site)
            {
                int empId = await AddEmployee(site, database, "Ben Oak", "E002", "00001002");
                Page page = await site.Get("ChangeShiftNew.aspx");
                page = await Submit(site, page, null, new Dictionary<string, string> { ["__EVENTTARGET"] = Main + "Grid1$ctl02$lnkShift", ["__EVENTARGUMENT"] = "" });
                Page tooLong = await Submit(site, page, Main + "generatedate", new Dictionary<string, string> { [Main + "fromdate"] = "01/01/2020", [Main + "todate"] = "15/02/2020" });
                Assert.Equal("Message: cant select more then 31 Days", Alert(tooLong));
                Page noRoster = await Submit(site, page, Main + "generatedate", new Dictionary<string, string> { [Main + "fromdate"] = "01/01/2020", [Main + "todate"] = "10/01/2020" });
                Assert.Equal("Message: Please Genrate shift for this month First", Alert(noRoster));
            }
        }

        // The employee list shows the employees, exports them as CSV, and deletes the
        // checked one with its roster.
        [Fact]
        public async Task EmployeeListExportsAndDeletes()
        {
            (Site site, string database) = await Companies.AdminSession();
            using (site)
            {
                int ben = await AddEmployee(site, database, "Ben Oak", "E002", "00001002");
                int cy = await AddEmployee(site, database, "Cy Lee", "E003", "00001003");
                Page page = await site.Get("ChangeShiftNew.aspx");
                Assert.Contains("Total Employee :2", page.Html);
                Page csv = await Submit(site, page, Main + "Button2", new Dictionary<string, string>());
                Assert.StartsWith("Employee Name,Card No.,Employee Code,", csv.Html);
                Assert.Contains("Ben Oak,00001002,E002,General,General,Head Office,", csv.Html);
                Assert.Contains("Cy Lee,00001003,E003,", csv.Html);

                // The grid is ordered by code: the first row is Ben Oak.
                page = await Submit(site, page, Main + "BtnDel", new Dictionary<string, string> { [Main + "Grid1$ctl02$cbRows"] = "on" });
                Assert.Contains("Total Employee :1", page.Html);
                Assert.Equal(0, Data.Table(database, "select count(*) from Mst_Employee where EmpId=@e", ("@e", ben)).Rows[0][0]);
                Assert.Equal(0, Data.Table(database, "select count(*) from Tran_Attendance where EmpId=@e", ("@e", ben)).Rows[0][0]);
                Assert.NotEqual(0, Data.Table(database, "select count(*) from Tran_Attendance where EmpId=@e", ("@e", cy)).Rows[0][0]);
            }
        }

        // The leave report exports the leave-without-pay days of the month as Excel
        // (an HTML table): the employee's absent days so far.
        [Fact]
        public async Task LeaveReportExportsLeaveWithoutPay()
        {
            (Site site, string database) = await Companies.AdminSession();
            using (site)
            {
                int empId = await AddEmployee(site, database, "Ben Oak", "E002", "00001002");
                Page page = await site.Get("LeaveReport.aspx");
                Assert.True(page.Status == HttpStatusCode.OK, page.Message);
                Page excel = await Submit(site, page, Body + "cmdShowReport", new Dictionary<string, string> { [Body + "report"] = "Rdlwp" });
                object absent = Data.Table(database, "select sum(AbsentValue) from Tran_Attendance where EmpId=@e and DateOffice between @f and @t",
                    ("@e", empId), ("@f", new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1)), ("@t", DateTime.Today)).Rows[0][0];
                Assert.Matches(@"<td>1</td><td>E002</td><td>Ben Oak</td><td>" + DateTime.Today.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture) + "</td><td>" + Convert.ToDecimal(absent).ToString("0.00", CultureInfo.InvariantCulture) + "</td>", excel.Html);
            }
        }

        // "few employees" with none ticked, and a date that is not dd/MM/yyyy, are refused.
        [Fact]
        public async Task LeaveReportRefusesNoEmployeeAndABadDate()
        {
            (Site site, string database) = await Companies.AdminSession();
            using (site)
            {
                await AddEmployee(site, database, "Ben Oak", "E002", "00001002");
                Page page = await site.Get("LeaveReport.aspx");
                Page noEmployee = await Submit(site, page, Body + "cmdShowReport", new Dictionary<string, string> { [Body + "emp"] = "optFewEmployee" });
                Assert.Equal("Message: Please select employee name", Alert(noEmployee));
                Page badDate = await Submit(site, page, Body + "cmdShowReport", new Dictionary<string, string> { [Body + "txtdate"] = "2026-01-01" });
                Assert.Equal("Message: Please select fromdate to Todate", Alert(badDate));
            }
        }

        // The admin enters an IN and an OUT punch for a ticked employee, lists them and
        // deletes one; entering the same punches again skips them as duplicates.
        [Fact]
        public async Task AdminEntersListsAndDeletesManualPunches()
        {
            (Site site, string database) = await Companies.AdminSession();
            using (site)
            {
                await AddEmployee(site, database, "Ben Oak", "E002", "00001002");
                await AddEmployee(site, database, "Cy Lee", "E003", "00001003");
                Page page = await site.Get("Manual_Punch.aspx");
                page = await Submit(site, page, null, new Dictionary<string, string> { [Main + "emp"] = "optFewEmployee", ["__EVENTTARGET"] = Main + "optFewEmployee", ["__EVENTARGUMENT"] = "" });
                Assert.Contains(">ben oak(E002)", page.Html);
                string today = DateTime.Today.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
                Dictionary<string, string> punches = new Dictionary<string, string>
                {
                    [Main + "chkemployeelist$0"] = page.Control(Main + "chkemployeelist$0")["value"],
                    [Main + "TxtPunchDate"] = today, [Main + "txttime"] = "09:00", [Main + "TxtOutTime"] = "18:00", [Main + "txtremark"] = "forgot card"
                };
                page = await Submit(site, page, Main + "cmdsave", punches);
                Assert.Equal("Punches Inserted Successfully for date range: " + today + " to " + today, Alert(page));
                DataTable rows = Data.Table(database, "select CardNo, PunchDatetime, IsManual, inOut, remark from Tran_MachineRawPunch order by PunchDatetime");
                Assert.Equal(2, rows.Rows.Count);
                Assert.Equal(("00001002", DateTime.Today.AddHours(9), "Y", "In", "forgot card"),
                    ((string)rows.Rows[0]["CardNo"], (DateTime)rows.Rows[0]["PunchDatetime"], (string)rows.Rows[0]["IsManual"], (string)rows.Rows[0]["inOut"], (string)rows.Rows[0]["remark"]));
                Assert.Equal((DateTime.Today.AddHours(18), "Out"), ((DateTime)rows.Rows[1]["PunchDatetime"], (string)rows.Rows[1]["inOut"]));

                Page again = await Submit(site, page, Main + "cmdsave", punches);
                Assert.StartsWith("Duplicate IN Punch skipped for Biometric ID: 00001002", Alert(again));
                Assert.Equal(2, Data.Table(database, "select count(*) from Tran_MachineRawPunch").Rows[0][0]);

                page = await Submit(site, page, Main + "Button1", new Dictionary<string, string> { [Main + "txtfromdate"] = today, [Main + "txttodate"] = today });
                Assert.Equal(2, Regex.Matches(page.Html, @"<td>Ben Oak</td>").Count);
                page = await Submit(site, page, Main + "cmdShowReport", new Dictionary<string, string> { [Main + "Grid1$ctl02$cbRows"] = "on" });
                Assert.Single(Regex.Matches(page.Html, @"<td>Ben Oak</td>"));
                Assert.Equal(1, Data.Table(database, "select count(*) from Tran_MachineRawPunch").Rows[0][0]);
            }
        }

        // The report viewer renders the report the leave report chose: the yearly leave
        // balance, with the opening the admin entered (a leave type on LeaveType, its opening on LeaveEntry).
        [Fact]
        public async Task ReportViewerShowsTheYearlyLeaveBalance()
        {
            (Site site, string database) = await Companies.AdminSession();
            using (site)
            {
                int empId = await AddEmployee(site, database, "Ben Oak", "E002", "00001002");
                Page page = await site.Get("LeaveType.aspx?RowId=0");
                page = await Submit(site, page, Main + "cmdsave", new Dictionary<string, string> { [Main + "txtleavecode"] = "CL", [Main + "txtleavename"] = "Casual" });
                page = await site.Get("LeaveEntry.aspx");
                page = await Submit(site, page, Main + "BtnAdd", new Dictionary<string, string> { [Main + "lstBoxTest"] = empId.ToString(), [Main + "txt1"] = "5" });
                Assert.Equal("Message: Leave Balance Successfully update", Alert(page));

                page = await site.Get("LeaveReport.aspx");
                page = await Submit(site, page, Body + "cmdShowReport", new Dictionary<string, string> { [Body + "report"] = "OptLeaveBalance" });
                // The viewer of the session's language (the sign-in sets English).
                Assert.Equal("ReportViewer.aspx", page.Path, ignoreCase: true);
                Assert.True(page.Status == HttpStatusCode.OK, page.Message);
                string text = Regex.Replace(WebUtility.HtmlDecode(Regex.Replace(page.Html, "<[^>]+>", " ")), @"\s+", " ");
                Assert.Contains("YearlyLeaveBalanceReportDataSet", text);
                Assert.Contains("E002 00001002 Ben Oak 5.00 0.00 5.00 CL Head Office DEMO General General", text);
            }
        }
    }
}
