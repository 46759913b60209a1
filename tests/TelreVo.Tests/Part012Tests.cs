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
    /// <summary>
    /// Part 012: office-time policies, leave types, the database backup, the device chooser for
    /// log downloads, the vehicle route map; and part 013's licence page.
    /// </summary>
    public class Part012Tests
    {
        private const string Main = "ctl00$MainContent$";

        private static string Alert(Page page)
        {
            return Regex.Match(page.Html, @"alert\('Message: ?([^']*)'\)").Groups[1].Value.Trim();
        }

        private static string[] CheckBoxes(Page page)
        {
            return Regex.Matches(page.Html, @"name=""([^""]*cbRows)""").Select(m => m.Groups[1].Value).ToArray();
        }

        // A device of the admin's company: the vendor lists its serial for the free year
        // (RSS.aspx), the admin adds it on MachineManagement.aspx. Returns the serial.
        private static async Task<string> AddDevice(Site site)
        {
            string serial = Companies.Unique("SN");
            using (Site vendor = new Site())
            {
                Page list = await vendor.Get("RSS.aspx");
                await vendor.PostBack(list, "Button1", new Dictionary<string, string> { ["txtserialno"] = serial });
            }
            Page page = await site.Get("MachineManagement.aspx?RowId=0");
            page = await site.PostBack(page, Main + "cmdsave", new Dictionary<string, string> { [Main + "txtmachineno"] = "1", [Main + "txtmachineip"] = serial });
            Assert.Equal("MachineList.aspx", page.Path, ignoreCase: true);
            return serial;
        }

        // The list of office-time policies shows their times; the admin deletes a
        // policy, but not one an employee follows.
        [Fact]
        public async Task AdminListsAndDeletesOfficeTimePolicies()
        {
            var (site, database) = await Companies.AdminSession();
            using (site)
            {
                Page page = await site.Get("EmployeePolicy.aspx?RowId=0");
                page = await site.PostBack(page, Main + "cmdsave", new Dictionary<string, string> { [Main + "txtpolicyname"] = "Night" });
                Assert.Equal("EmployeepolicyList.aspx", page.Path, ignoreCase: true);
                page = await site.Get("Employee.aspx?RowId=0");
                page = await site.PostBack(page, Main + "cmdsave", new Dictionary<string, string>
                {
                    [Main + "Txtempname"] = "Asha Rao", [Main + "Txtcardno"] = "101", [Main + "CboGender"] = "Female"
                });
                Assert.Equal("EmployeeList.aspx", page.Path, ignoreCase: true);

                page = await site.Get("EmployeepolicyList.aspx");
                Assert.Contains("General</a></td><td>0:10</td><td>0:10</td><td>16:00</td><td>4:00</td><td>4:00</td><td>Two Punch</td>", page.Html);
                Assert.Contains(">Night</a>", page.Html);
                // Sorted by name: General (the employee's), then Night.
                string[] boxes = CheckBoxes(page);
                page = await site.PostBack(page, Main + "BtnDel", boxes.ToDictionary(b => b, b => "on"));
                Assert.DoesNotContain(">Night</a>", page.Html);
                Assert.Contains(">General</a>", page.Html);
                Assert.Equal("General", Data.Table(database, "select OfficeTimePolicyName from Mst_EmpOfficeTime").Rows.Cast<DataRow>().Single()[0]);
            }
        }

        // The admin adds leave types; a code of more than 3 letters, a code taken
        // and an eleventh type are refused.
        [Fact]
        public async Task AdminAddsLeaveTypesUpToTen()
        {
            var (site, database) = await Companies.AdminSession();
            using (site)
            {
                Page page = await site.Get("LeaveType.aspx?RowId=0");
                Assert.Equal("Leave Code Must be 3 Char Only", Alert(await site.PostBack(page, Main + "cmdsave", Leave("CASL"))));
                Dictionary<string, string> casual = Leave("CL");
                casual[Main + "Chkpaid"] = "on";
                Assert.Equal("LeaveTypeList.aspx", (await site.PostBack(page, Main + "cmdsave", casual)).Path, ignoreCase: true);
                DataRow saved = Data.Table(database, "select LTypeName, AccrualType, Paid from Mst_LeaveType where LTypeCode='CL'").Rows[0];
                Assert.Equal(("Leave CL", "Yearly", true), (saved[0].ToString(), saved[1].ToString(), Convert.ToBoolean(saved[2])));
                Assert.Equal("This Record Alaready Exist", Alert(await site.PostBack(page, Main + "cmdsave", Leave("CL"))));

                for (int i = 2; i <= 10; i++)
                    await site.PostBack(await site.Get("LeaveType.aspx?RowId=0"), Main + "cmdsave", Leave("L" + i));
                Assert.Equal(10, Data.Table(database, "select count(*) from Mst_LeaveType").Rows[0][0]);
                Assert.Equal("Maximum 10 leave can be add", Alert(await site.PostBack(page, Main + "cmdsave", Leave("L11"))));
                Assert.Equal(10, Data.Table(database, "select count(*) from Mst_LeaveType").Rows[0][0]);
            }
        }

        private static Dictionary<string, string> Leave(string code)
        {
            return new Dictionary<string, string> { [Main + "txtleavecode"] = code, [Main + "txtleavename"] = "Leave " + code };
        }

        // The database is backed up into ~/Downloads, and the page lists the backup.
        [Fact]
        public async Task AdminBacksUpTheDatabase()
        {
            var (site, _) = await Companies.AdminSession();
            using (site)
            {
                Page page = await site.Get("Backup.aspx");
                page = await site.PostBack(page, Main + "Atbadd");
                Assert.Equal("Back up complete", Alert(page));
                string today = DateTime.Now.ToString("dd_MMM_yyyy", System.Globalization.CultureInfo.InvariantCulture);
                Assert.Matches("<option value=\"" + Data.Master + today + @"_\d\d_\d\d_\d\d\.Bak\"">", page.Html);
            }
        }

        // The chooser for log downloads offers the models of the company's devices;
        // a model without a download page is refused.
        [Fact]
        public async Task AdminChoosesADeviceModelToDownloadLogs()
        {
            var (site, _) = await Companies.AdminSession();
            using (site)
            {
                await AddDevice(site);
                Page page = await site.Get("DeviceselectionD.aspx");
                Assert.Equal("PAFIS", page.Fields()[Main + "DropDownList1"]);
                page = await site.PostBack(page, Main + "Btnadd");
                Assert.Equal("DeviceselectionD.aspx", page.Path, ignoreCase: true);
                Assert.Equal("This Device Model Not support Hardware Setup !", Alert(page));
            }
        }

        // The route map of a vehicle shows its GPS points of the chosen days.
        [Fact]
        public async Task AdminSeesAVehiclesRoute()
        {
            var (site, database) = await Companies.AdminSession();
            using (site)
            {
                string serial = await AddDevice(site);
                // The tracker's name and its punches with positions: the device sends them, no page makes them.
                Data.Table(database, "update mst_machineType1 set IsDyndns='Truck 7' where MachineIp=@s", ("@s", serial));
                Data.Table(database, "insert into Tran_MachineRawPunch(CardNo,PunchDatetime,IsManual,DeviceIp_SRNo,V_Name,V_Address,V_PhoneNo) values"
                    + " ('101',@t1,'N',@s,'Truck 7','12.9716','77.5946'), ('101',@t2,'N',@s,'Truck 7','12.9352','77.6245'), ('101',@t0,'N',@s,'Truck 7','13.0358','77.5970')",
                    ("@s", serial), ("@t1", DateTime.Today.AddHours(9)), ("@t2", DateTime.Today.AddHours(11)), ("@t0", DateTime.Today.AddDays(-1).AddHours(9)));
                Page page = await site.Get("V_Map.aspx");
                Assert.Equal("Truck 7", page.Fields()[Main + "cbodeptname"]);
                Assert.Equal(new[] { "12.9352, 77.6245", "12.9716, 77.5946" }, Points(page));

                page = await site.PostBack(page, Main + "cmdShowReport", new Dictionary<string, string> { [Main + "txtdate"] = DateTime.Today.AddDays(-1).ToString("dd/MM/yyyy") });
                Assert.Equal(new[] { "12.9352, 77.6245", "12.9716, 77.5946", "13.0358, 77.5970" }, Points(page));
            }
        }

        // The positions the route table lists, newest first.
        private static string[] Points(Page page)
        {
            return Regex.Matches(page.Html, @"<td>(\d+\.\d+, \d+\.\d+)</td>").Select(m => m.Groups[1].Value).ToArray();
        }

        // The licence page of a local install with no licence registered shows -1
        // days left and asks for a registration key against a request key; the form's required
        // fields are checked before anything is registered (no key is made here).
        [Fact]
        public async Task LicencePageAsksForARegistrationKey()
        {
            using (Site site = new Site())
            {
                Page page = await site.Get("Licence.aspx");
                Assert.Equal("License Remaining days :-1 Version RBI_2025_05", page.TextOf("Lblsub"));
                Assert.Matches("^[A-Z]{10}$", page.Control("TextBox1")["value"]);
                Assert.NotNull(page.Control("TextBox2"));
                Assert.Equal("Required  Registration key", Alert(await site.PostBack(page, "Button2")));
                Assert.Equal("Required Company Name", Alert(await site.PostBack(page, "Button2", new Dictionary<string, string> { ["TextBox2"] = "ABC" })));
                Assert.Equal("Required Phone No", Alert(await site.PostBack(page, "Button2", new Dictionary<string, string> { ["TextBox2"] = "ABC", ["txtCompanyName"] = "Acme Works" })));
            }
        }
    }
}
