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
    /// <summary>Part 011: GPS punch approval, desk attendance, the admin's password, the month's duty roster.</summary>
    public class Part011Tests
    {
        private const string Main = "ctl00$MainContent$";

        private static string Alert(Page page)
        {
            return Regex.Match(page.Html, @"alert\('([^']*)'\)").Groups[1].Value.Trim();
        }

        // Adds an employee on Employee.aspx as the admin does; returns its id and card number.
        private static async Task<(int EmpId, string Card)> AddEmployee(Site site, string database, Dictionary<string, string> more = null)
        {
            Page page = await site.Get("Employee.aspx?RowId=0");
            Dictionary<string, string> fields = new Dictionary<string, string>
            {
                [Main + "Txtempname"] = "Asha Rao", [Main + "Txtpaycode"] = "E101", [Main + "Txtcardno"] = "101", [Main + "CboGender"] = "Female"
            };
            foreach (KeyValuePair<string, string> field in more ?? new Dictionary<string, string>())
                fields[field.Key] = field.Value;
            page = await site.PostBack(page, Main + "cmdsave", fields);
            Assert.Equal("EmployeeList.aspx", page.Path, ignoreCase: true);
            DataRow employee = Data.Table(database, "select EmpId, CardNo from mst_employee where EmpName='Asha Rao'").Rows[0];
            return (Convert.ToInt32(employee[0]), employee[1].ToString());
        }

        // The admin approves a GPS punch, which becomes an attendance punch ('G')
        // and leaves the list, and deletes another.
        [Fact]
        public async Task AdminApprovesAndDeletesGpsPunches()
        {
            var (site, database) = await Companies.AdminSession();
            using (site)
            {
                var (_, card) = await AddEmployee(site, database);
                DateTime morning = DateTime.Today.AddHours(9).AddMinutes(5), noon = DateTime.Today.AddHours(12);
                // The punches of the mobile app, with their photos.
                Data.Table(database, "insert into Tran_ManualPunch_loc(Cardno,PunchDatetime,location,remark1,imagepath) values"
                    + " (@c,@t1,'MG Road','visit A','GPSPUNCH/1.Jpg'), (@c,@t2,'Hebbal','visit B','GPSPUNCH/2.Jpg')", ("@c", card), ("@t1", morning), ("@t2", noon));
                Page page = await site.Get("ApproveManualPunch.aspx");
                page = await site.PostBack(page, null, new Dictionary<string, string> { [Main + "CheckBox2"] = "on" }, Main + "CheckBox2");
                Assert.Contains("MG Road", page.Html);
                Assert.Contains("Hebbal", page.Html);
                // The list is newest first: noon's punch, then the morning's.
                string[] boxes = Regex.Matches(page.Html, @"name=""([^""]*cbRows)""").Select(m => m.Groups[1].Value).ToArray();
                Assert.Equal(2, boxes.Length);

                page = await site.PostBack(page, Main + "Btnadd", new Dictionary<string, string> { [boxes[1]] = "on" });
                Assert.DoesNotContain("MG Road", page.Html);
                Assert.Equal("G", Data.Table(database, "select IsManual from Tran_MachineRawPunch where CardNo=@c and PunchDatetime=@t", ("@c", card), ("@t", morning)).Rows[0][0]);
                Assert.Equal("1", Data.Table(database, "select temp2 from Tran_ManualPunch_loc where PunchDatetime=@t", ("@t", morning)).Rows[0][0].ToString());

                boxes = Regex.Matches(page.Html, @"name=""([^""]*cbRows)""").Select(m => m.Groups[1].Value).ToArray();
                page = await site.PostBack(page, Main + "BtnDel", new Dictionary<string, string> { [boxes.Single()] = "on" });
                Assert.DoesNotContain("Hebbal", page.Html);
                Assert.Equal(0, Data.Table(database, "select count(*) from Tran_ManualPunch_loc where PunchDatetime=@t", ("@t", noon)).Rows[0][0]);
                Assert.Equal(1, Data.Table(database, "select count(*) from Tran_MachineRawPunch").Rows[0][0]);
            }
        }

        // A 1x1 PNG, as the page's camera script sends it.
        private const string Photo = "data:image/png;base64,iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNk+M9QDwADhgGAWjR9awAAAABJRU5ErkJggg==";

        // An employee checks in at the desk with a camera photo, then out; without
        // a photo nothing is marked.
        [Fact]
        public async Task EmployeeChecksInAndOutAtTheDesk()
        {
            var (admin, database) = await Companies.AdminSession();
            using (admin)
            {
                string mobile = Companies.Unique("6");
                var (empId, _) = await AddEmployee(admin, database, new Dictionary<string, string> { [Main + "TxtPhoneNo"] = mobile });
                // The employee's account in the master User_Info (user_type 0): no page makes one.
                Data.Table(Data.Master, "insert into User_Info(MobileNO,user_pwd,user_type,DB_number,Domain) values(@m,'EmpPw1',0,@d,@d)", ("@m", mobile), ("@d", database));
                using (Site site = new Site())
                {
                    Assert.Equal("EmployeeProfile.aspx", (await Companies.SignIn(site, mobile, "EmpPw1")).Path, ignoreCase: true);
                    Page page = await site.Get("DeskAttendance.aspx");
                    Assert.Equal("Asha Rao", page.Control(Main + "TxtemployeeName")["value"]);
                    Page noPhoto = await site.PostBack(page, Main + "BtnSave");
                    Assert.Contains("openModal1();", noPhoto.Html);
                    Assert.Equal(0, Data.Table(database, "select count(*) from DeskAttendance").Rows[0][0]);

                    Page checkIn = await site.PostBack(page, Main + "BtnSave", new Dictionary<string, string> { [Main + "HiddenField1"] = Photo });
                    Assert.StartsWith("Message: Desk Attendance In Mark Successfully !", checkIn.TextOf("ctl00_MainContent_LblResult"));
                    DataRow desk = Data.Table(database, "select Empid, EntryTime, ExitTime from DeskAttendance").Rows[0];
                    Assert.Equal((empId, DateTime.Today, true), (Convert.ToInt32(desk[0]), Convert.ToDateTime(desk[1]).Date, desk[2] is DBNull));

                    Page checkOut = await site.PostBack(checkIn, Main + "BtnSave", new Dictionary<string, string> { [Main + "HiddenField1"] = Photo });
                    Assert.Equal("Message: Desk Attendance Out Mark Successfully !", checkOut.TextOf("ctl00_MainContent_LblResult"));
                    desk = Data.Table(database, "select count(*), max(ExitTime) from DeskAttendance").Rows[0];
                    Assert.Equal((1, DateTime.Today), (Convert.ToInt32(desk[0]), Convert.ToDateTime(desk[1]).Date));
                }
            }
        }

        // An employee signed in with his mobile number changes his password on the
        // employee's page, from his menu (the old one is his code); a wrong old password changes nothing.
        [Fact]
        public async Task EmployeeChangesThePassword()
        {
            var (site, database) = await Companies.AdminSession();
            using (site)
            {
                string phone = Companies.Unique("8");
                await AddEmployee(site, database, new Dictionary<string, string> { [Main + "TxtPhoneNo"] = phone });
                using (Site employee = await AdminPages.EmployeeSession(database, phone))
                {
                    // The employee menu's "Change Password".
                    string link = Regex.Match((await employee.Get("EmployeeProfile.aspx")).Html, @"<a href=""([^""]+)""><span id=""ctl00_Label4"">").Groups[1].Value;
                    Page page = await employee.Get(link);
                    Assert.Equal("Emp_Changepwd.aspx", page.Path, ignoreCase: true);
                    Page wrong = await employee.PostBack(page, Main + "cmdsave", new Dictionary<string, string> { [Main + "txtOld"] = "nope", [Main + "txtNew"] = "emp2" });
                    Assert.Equal("Error: Your Old Password not matched to database please try again", Alert(wrong));
                    Assert.Equal("E101", Data.Table(database, "select pwd from mst_employee where EmpCode='E101'").Rows[0][0]);
                    Page changed = await employee.PostBack(page, Main + "cmdsave", new Dictionary<string, string> { [Main + "txtOld"] = "E101", [Main + "txtNew"] = "emp2" });
                    Assert.Equal("Message: Your Password Successfully Changed", Alert(changed));
                    Assert.Equal("emp2", Data.Table(database, "select pwd from mst_employee where EmpCode='E101'").Rows[0][0]);
                }
            }
        }

        // The admin generates a month's duty roster: a day's row for every day of
        // the month, the weekly offs OFF and the other days the employee's shift; generating
        // again replaces the rows; no date or a month it can't read, no roster; half-day Saturdays.
        [Fact]
        public async Task AdminGeneratesTheMonthsDutyRoster()
        {
            var (site, database) = await Companies.AdminSession();
            using (site)
            {
                // Last month: adding the employee makes this month's roster already.
                DateTime first = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1).AddMonths(-1);
                var (empId, _) = await AddEmployee(site, database, new Dictionary<string, string> { [Main + "txtshiftstartdate"] = first.ToString("dd/MM/yyyy") });
                string lastMonth = "Empid=@e and DateOffice>=@from and DateOffice<@to";
                (string, object)[] range = { ("@e", empId), ("@from", first), ("@to", first.AddMonths(1)) };
                Page page = await site.Get("GenrateShift.aspx");
                Page noDate = await site.PostBack(page, Main + "cmdsave");
                Assert.Equal("Message: Select Month First", Alert(noDate));
                Page badDate = await site.PostBack(page, Main + "cmdsave", new Dictionary<string, string> { [Main + "TxtfromDate"] = first.ToString("MMMM yyyy", System.Globalization.CultureInfo.InvariantCulture) });
                Assert.Equal("Please check your input", badDate.TextOf("ctl00_MainContent_Label3").Trim());
                Assert.Equal(0, Data.Table(database, "select count(*) from Tran_Attendance where " + lastMonth, range).Rows[0][0]);

                Dictionary<string, string> month = new Dictionary<string, string> { [Main + "TxtfromDate"] = first.AddDays(14).ToString("dd/MM/yyyy") };
                page = await site.PostBack(page, Main + "cmdsave", month);
                Assert.Equal("Shift Genrate Successfully", page.TextOf("ctl00_MainContent_Label3").Trim());
                await site.PostBack(page, Main + "cmdsave", month);
                DataRow roster = Data.Table(database, "select count(*), count(distinct DateOffice), min(DateOffice), sum(case when Shift='OFF' then 1 else 0 end) from Tran_Attendance where " + lastMonth, range).Rows[0];
                int days = DateTime.DaysInMonth(first.Year, first.Month);
                // The employee's weekly off (Sunday, the page's default) is OFF; every other day has the shift GEN.
                int sundays = Enumerable.Range(0, days).Count(d => first.AddDays(d).DayOfWeek == DayOfWeek.Sunday);
                Assert.Equal((days, days, first, sundays), (Convert.ToInt32(roster[0]), Convert.ToInt32(roster[1]), Convert.ToDateTime(roster[2]), Convert.ToInt32(roster[3])));
                Assert.Equal(days - sundays, Data.Table(database, "select count(*) from Tran_Attendance where Shift='GEN' and " + lastMonth, range).Rows[0][0]);

                // A half-day second weekly off on the 2nd and 4th Saturdays: those take the half-day shift, the other Saturdays the shift.
                Data.Table(database, "insert into Mst_Shift(ShiftCode, ShiftName, StartTime, EndTime, ShiftDuration, ShiftType) values ('HD', 'Half Day', 9.00, 13.00, 4.00, 'Fixed')");
                Data.Table(database, "update Mst_Employee set SecondOffDayType='Half', SecondOffDay='Saturday', SecondWeekOffDays='2,4,', HalfDayShiftCode='HD' where EmpId=@e", ("@e", empId));
                await site.PostBack(page, Main + "cmdsave", month);
                string saturdays = string.Join(",", Data.Table(database, "select Shift from Tran_Attendance where datename(weekday, DateOffice)='Saturday' and " + lastMonth + " order by DateOffice", range)
                    .Rows.Cast<DataRow>().Take(4).Select(r => r[0].ToString().Trim()));
                Assert.Equal("GEN,HD,GEN,HD", saturdays);
            }
        }

        // The field-tracking report pairs an employee's GPS punches of a day into
        // trips and shows the total time and distance (haversine); another day has none.
        [Fact]
        public async Task AdminSeesTheDaysFieldTravel()
        {
            var (site, database) = await Companies.AdminSession();
            using (site)
            {
                var (_, card) = await AddEmployee(site, database);
                // The punches of the mobile app, with their positions.
                Data.Table(database, "insert into Tran_ManualPunch_loc(Cardno,PunchDatetime,lan,long,location,remark1,imagepath) values"
                    + " (@c,@t1,'12.9716','77.5946','MG Road','visit A',''), (@c,@t2,'12.9352','77.6245','Koramangala','visit B','')",
                    ("@c", card), ("@t1", DateTime.Today.AddHours(9).AddMinutes(5)), ("@t2", DateTime.Today.AddHours(11).AddMinutes(40)));
                Page page = await site.Get("EmployeeFieldtracking.aspx");
                Assert.Equal("Total : 1  Record Found", page.TextOf("ctl00_MainContent_msg"));
                double dLat = (12.9352 - 12.9716) * Math.PI / 180, dLng = (77.6245 - 77.5946) * Math.PI / 180;
                double a = Math.Pow(Math.Sin(dLat / 2), 2) + Math.Cos(12.9716 * Math.PI / 180) * Math.Cos(12.9352 * Math.PI / 180) * Math.Pow(Math.Sin(dLng / 2), 2);
                double km = 6371 * 2 * Math.Atan2(Math.Sqrt(a), Math.Sqrt(1 - a));
                Assert.Contains("total distance " + km.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture) + " km", page.Html);
                Assert.Matches(@"Total time 0?2:35,", page.Html);
                Assert.Contains("MG Road to Koramangala", page.Html);

                // A second employee's trip of the same day: both employees are listed.
                await AddEmployee(site, database, new Dictionary<string, string> { [Main + "Txtempname"] = "Ravi Kumar", [Main + "Txtpaycode"] = "E102", [Main + "Txtcardno"] = "102" });
                string card2 = Data.Table(database, "select CardNo from mst_employee where EmpCode='E102'").Rows[0][0].ToString();
                Data.Table(database, "insert into Tran_ManualPunch_loc(Cardno,PunchDatetime,lan,long,location,remark1,imagepath) values"
                    + " (@c,@t1,'12.9716','77.5946','MG Road','visit C',''), (@c,@t2,'12.9352','77.6245','Koramangala','visit D','')",
                    ("@c", card2), ("@t1", DateTime.Today.AddHours(10)), ("@t2", DateTime.Today.AddHours(12)));
                page = await site.PostBack(page, Main + "cmdShowReport", new Dictionary<string, string> { [Main + "txtdate"] = DateTime.Today.ToString("dd/MM/yyyy") });
                Assert.Equal("Total : 2  Record Found", page.TextOf("ctl00_MainContent_msg"));

                page = await site.PostBack(page, Main + "cmdShowReport", new Dictionary<string, string> { [Main + "txtdate"] = DateTime.Today.AddDays(-1).ToString("dd/MM/yyyy") });
                Assert.Equal("No Data Found Given Date", page.TextOf("ctl00_MainContent_msg"));
            }
        }
    }
}
