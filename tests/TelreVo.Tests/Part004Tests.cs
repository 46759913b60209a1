using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;

namespace TelreVo.Tests
{
    /// <summary>
    /// Part 004 (HR): the employee's and the admin's dashboards, employees, devices, companies,
    /// activities, leave, parameters, the month rebuild and the Macedonian report viewer.
    /// </summary>
    public class Part004Tests
    {
        // An employee the admin added on the site signs in with their mobile number
        // and password and lands on their profile, which shows their name and code; the older
        // profile page shows them too.
        [Fact]
        public async Task EmployeeSignsInToTheirProfile()
        {
            (Site admin, string database) = await Companies.AdminSession();
            using (admin)
            {
                string phone = Companies.Unique("7");
                await AddEmployee(admin, "Asha Rao", "00000011", "E1", phone);
                // No code makes an employee's sign-in row (User_Info with user_type 0): the test writes it.
                Data.Table(Data.Master, "insert into User_Info(Mobileno,user_type,user_pwd,DB_number) values(@m,0,'Emp1',@db)", ("@m", phone), ("@db", database));
                using (Site employee = new Site())
                {
                    Page page = await Companies.SignIn(employee, phone, "Emp1");
                    Assert.Equal("EmployeeProfile.aspx", page.Path, ignoreCase: true);
                    Assert.Equal("Asha Rao", Span(page, "Lblempname"));
                    Assert.Equal("E1", Span(page, "LblEmcode"));
                    page = await employee.Get("EmployeeProfileOLd.aspx");
                    Assert.Equal("Asha Rao", Span(page, "Lblempname"));
                }
            }
        }

        // The admin's dashboard counts today's attendance of the employees added on the site
        // (one punched on a device, processed; one not), and its department chart's page method
        // answers as JSON.
        [Fact]
        public async Task DashboardCountsTodaysAttendance()
        {
            (Site admin, string database) = await Companies.AdminSession();
            using (admin)
            {
                await AddEmployee(admin, "Asha Rao", "00000011", "E1", Companies.Unique("7"));
                await AddEmployee(admin, "Ravi Kumar", "00000012", "E2", Companies.Unique("7"));
                // A punch from a device.
                Data.Table(database, "insert into Tran_MachineRawPunch(CardNo,PunchDatetime,P_Day,ISManual,PayCode) values('00000011',@t,'N','N','E1')", ("@t", DateTime.Today.AddHours(10.5)));
                Page page = await admin.Get("ManualProcess.aspx");
                page = await Save(admin, page, "cmdShowReport");
                Assert.Contains("Message: Attendance Process Complete", page.Html);

                page = await admin.Get("welcome.aspx");
                Assert.Equal("1", Span(page, "LblPresent"));
                Assert.Equal("2", Span(page, "lbltotalemp"));
                Assert.Equal("1", Span(page, "LblAbsent"));
                // Late as processing found it (a week-off has no late arrival).
                object late = Data.Table(database, "select count(*) from Tran_Attendance where DateOffice=@d and LateArrival>0", ("@d", DateTime.Today)).Rows[0][0];
                Assert.Equal(late.ToString(), Span(page, "LblLAteArrival"));

                using (HttpClient client = new HttpClient(new HttpClientHandler { CookieContainer = admin.Cookies }) { BaseAddress = Site.BaseUrl })
                using (HttpResponseMessage response = await client.PostAsync("welcome.aspx/GetChartData", new StringContent("{}", Encoding.UTF8, "application/json")))
                {
                    JsonElement rows = JsonDocument.Parse(await response.Content.ReadAsStringAsync()).RootElement.GetProperty("d");
                    Assert.Equal("Department", rows[0][0].GetString());
                    Assert.Equal("General", rows[1][0].GetString());
                }
            }
        }

        // The older employee page refuses a biometric code shorter than eight digits, and
        // saves a new employee with this month's attendance days, then lists the employees.
        [Fact]
        public async Task OlderEmployeePageAddsAnEmployee()
        {
            (Site admin, string database) = await Companies.AdminSession();
            using (admin)
            {
                Page page = await admin.Get("EmployeeOLd.aspx?RowId=0");
                Page refused = await Save(admin, page, "cmdsave", new Dictionary<string, string> { [M("Txtempname")] = "Asha Rao", [M("Txtcardno")] = "123", [M("Txtpaycode")] = "E1" });
                Assert.Contains("Message: Required Eight Digit in Employee Biometrics Code", refused.Html);
                Assert.Equal(0, Data.Table(database, "select count(*) from Mst_Employee").Rows[0][0]);

                page = await AddEmployee(admin, "Asha Rao", "00000011", "E1", "7000000011");
                Assert.Equal("EmployeeList.aspx", page.Path, ignoreCase: true);
                DataRow employee = Data.Table(database, "select EmpId,EmpCode,CardNo,PhoneNo from Mst_Employee where EmpName='Asha Rao'").Rows[0];
                Assert.Equal("00000011", employee["CardNo"]);
                Assert.Equal("7000000011", employee["PhoneNo"]);
                Assert.Equal(DateTime.DaysInMonth(DateTime.Today.Year, DateTime.Today.Month),
                    Data.Table(database, "select count(*) from Tran_Attendance where EmpId=@e and month(DateOffice)=@m", ("@e", employee["EmpId"]), ("@m", DateTime.Today.Month)).Rows[0][0]);
            }
        }

        // A device added on the device page is stored in the company (mst_machineType1) and
        // in the master list of serials (MachineDetails); a serial already registered is refused.
        [Fact]
        public async Task DeviceIsAddedOnceBySerial()
        {
            (Site admin, string database) = await Companies.AdminSession();
            using (admin)
            {
                string serial = Companies.Unique("SN");
                Page page = await AddMachine(admin, serial);
                Assert.Equal("MachineList.aspx", page.Path, ignoreCase: true);
                Assert.Equal("Gate", Data.Table(database, "select pwd from mst_machineType1 where MachineIp=@s", ("@s", serial)).Rows[0][0]);
                Assert.Contains("Initial Catalog=" + database + ";", Data.Table(Data.Master, "select Domain from MachineDetails where Srno=@s", ("@s", serial)).Rows[0][0].ToString());

                page = await AddMachine(admin, serial);
                Assert.Contains("Message:This Serial No Already Exist In cloudservice.example", page.Html);
                Assert.Equal(1, Data.Table(database, "select count(*) from mst_machineType1").Rows[0][0]);
            }
        }

        // A new company is saved (its PF left blank or not) and granted to the admin; the same
        // name again is refused, and an empty form asks to check the input. The form lands on the company list, whose row
        // opens the company for editing.
        [Fact]
        public async Task CompanyIsAddedAndGrantedToTheAdmin()
        {
            (Site admin, string database) = await Companies.AdminSession();
            using (admin)
            {
                Dictionary<string, string> company = new Dictionary<string, string> { [M("txtComname")] = "Second Co", [M("txtComaddress")] = "2 Road", [M("txtComPhone")] = "12345", [M("txtppf")] = "0" };
                Page page = await Save(admin, await admin.Get("Company.aspx?RowId=0"), "cmdsave", company);
                Assert.Equal("CompanyList.aspx", page.Path, ignoreCase: true);
                object id = Data.Table(database, "select CompanyId from Mst_Company where CompanyName='Second Co'").Rows[0][0];
                Assert.Equal("1," + id, Data.Table(database, "select Company_per from mst_user").Rows[0][0]);
                page = await Save(admin, await admin.Get("Company.aspx?RowId=0"), "cmdsave", new Dictionary<string, string>(company) { [M("txtComname")] = "Third Co", [M("txtppf")] = "" });
                Assert.Contains("Second Co 2 Road 12345 Third Co 2 Road 12345", page.Text);
                Assert.Equal("2 Road", (await admin.Get(page.Link("Second Co"))).Fields()[M("txtComaddress")]);

                page = await Save(admin, await admin.Get("Company.aspx?RowId=0"), "cmdsave", company);
                Assert.Contains("Message: This Record Alaready Exist", page.Html);
                Assert.Equal(1, Data.Table(database, "select count(*) from Mst_Company where CompanyName='Second Co'").Rows[0][0]);
                page = await Save(admin, await admin.Get("Company.aspx?RowId=0"), "cmdsave");
                Assert.Contains("Message: Please check your input", page.Html);
            }
        }

        // Two activities are added and listed, then one is opened from the list with its
        // values and renamed.
        [Fact]
        public async Task ActivityIsAddedAndEdited()
        {
            (Site admin, string database) = await Companies.AdminSession();
            using (admin)
            {
                await Save(admin, await admin.Get("ActivityMaster.aspx?RowId=0"), "cmdsave", new Dictionary<string, string> { [M("txtdept")] = "Site visit", [M("txtdeptdesc")] = "Client office" });
                Page page = await Save(admin, await admin.Get("ActivityMaster.aspx?RowId=0"), "cmdsave", new Dictionary<string, string> { [M("txtdept")] = "Stock count", [M("txtdeptdesc")] = "Warehouse" });
                Assert.Equal("ActivityList.aspx", page.Path, ignoreCase: true);
                Assert.Contains("Site visit Client office Stock count Warehouse", page.Text);
                page = await admin.Get(page.Link("Site visit"));
                Assert.Equal("Client office", page.Fields()[M("txtdeptdesc")]);
                await Save(admin, page, "cmdsave", new Dictionary<string, string> { [M("txtdept")] = "Client visit" });
                DataTable activities = Data.Table(database, "select ActivityName,ActivityAddress from ActivityList order by ActivityID");
                Assert.Equal(2, activities.Rows.Count);
                Assert.Equal("Client visit", activities.Rows[0]["ActivityName"]);
                Assert.Equal("Client office", activities.Rows[0]["ActivityAddress"]);
            }
        }

        // Deleting the ticked leave types removes the unused one and refuses the one an
        // employee applied for this year.
        [Fact]
        public async Task LeaveTypeUsedThisYearIsNotDeleted()
        {
            (Site admin, string database) = await Companies.AdminSession();
            using (admin)
            {
                await AddLeaveType(admin, "CL", "Casual");
                await AddLeaveType(admin, "SL", "Sick");
                await ApplyForLeave(admin, "CL");
                Page page = await admin.Get("LeaveTypeList.aspx");
                page = await Save(admin, page, "BtnCancel", new Dictionary<string, string> { [RowBox(page, "Casual")] = "on", [RowBox(page, "Sick")] = "on" });
                Assert.Contains("This leave is already used in current year. Delete not allowed.", page.Html);
                Assert.Equal(new[] { "CL" }, Data.Table(database, "select LTypeCode from Mst_LeaveType").Rows.Cast<DataRow>().Select(r => (string)r[0]));
            }
        }

        // The leave applications are listed; deleting with none ticked is refused, and a
        // ticked one is deleted.
        [Fact]
        public async Task LeaveApplicationIsListedAndDeleted()
        {
            (Site admin, string database) = await Companies.AdminSession();
            using (admin)
            {
                await AddLeaveType(admin, "CL", "Casual");
                await ApplyForLeave(admin, "CL");
                Page page = await admin.Get("LeaveApplicationList.aspx");
                Assert.Contains("Casual", page.Html);
                Page refused = await Save(admin, page, "Btnadd");
                Assert.Contains("Please select at least one record to delete.", refused.Html);
                page = await Save(admin, page, "Btnadd", new Dictionary<string, string> { [RowBox(page, "Asha Rao")] = "on" });
                Assert.Contains("Record Deleted Successfully", page.Html);
                Assert.Equal(0, Data.Table(database, "select count(*) from Mst_LeaveApplication").Rows[0][0]);
            }
        }

        // Opening leave balances: refused with no employee chosen; each save adds to the
        // balance; the reset sets every leave type's to nought.
        [Fact]
        public async Task LeaveOpeningBalanceAddsUpAndResets()
        {
            (Site admin, string database) = await Companies.AdminSession();
            using (admin)
            {
                await AddLeaveType(admin, "CL", "Casual");
                await AddLeaveType(admin, "SL", "Sick");
                await AddEmployee(admin, "Asha Rao", "00000011", "E1", Companies.Unique("7"));
                Page page = await admin.Get("LeaveEntry.aspx");
                Page refused = await Save(admin, page, "BtnAdd", new Dictionary<string, string> { [M("txt1")] = "5" });
                Assert.Contains("Message: Please select any one employee", refused.Html);

                page = await Save(admin, page, "BtnAdd", new Dictionary<string, string> { [M("lstBoxTest")] = "1", [M("txt1")] = "5", [M("txt2")] = "3" });
                Assert.Contains("Message: Leave Balance Successfully update", page.Html);
                page = await Save(admin, page, "BtnAdd", new Dictionary<string, string> { [M("lstBoxTest")] = "1", [M("txt1")] = "2" });
                Assert.Equal(7m, Data.Table(database, "select Opening from Mst_LeaveOpening where EmpId=1 and LtypeCode='CL' and YearNo=@y", ("@y", DateTime.Today.Year)).Rows[0][0]);
                await Save(admin, page, "Btn_Remove", new Dictionary<string, string> { [M("lstBoxTest")] = "1" });
                Assert.Equal(0m, Data.Table(database, "select Opening from Mst_LeaveOpening where EmpId=1 and LtypeCode='CL'").Rows[0][0]);
                Assert.Equal(0m, Data.Table(database, "select Opening from Mst_LeaveOpening where EmpId=1 and LtypeCode='SL'").Rows[0][0]);
            }
        }

        // The parameters page needs right 6 (an admin without it is sent to the dashboard);
        // with it, the dashboard pop-up and temperature settings are saved.
        [Fact]
        public async Task ParametersNeedTheirRightAndAreSaved()
        {
            (Site admin, string database) = await Companies.AdminSession();
            using (admin)
            {
                Page page = await admin.Get("ParametersSetting.aspx");
                Assert.Equal("welcome.aspx", page.Path, ignoreCase: true);
                // The user page has no check box for right 6: the test grants it.
                Data.Table(database, "update mst_user set per=per+'6,' where User_Id=1");
                page = await admin.Get("ParametersSetting.aspx");
                page = await Save(admin, page, "BtnAdd", new Dictionary<string, string> { [M("chkActiveDashboardPopup")] = "on", [M("tempcntrl")] = "Celsius", [M("hightemp")] = "37.5" });
                Assert.Contains("Message: Parameters Setting save Successfully", page.Html);
                DataRow policy = Data.Table(database, "select chkActiveDashboardPopup,TemperatureMode,hightemp,AllowHighTemperatureNotifications from Mst_CorpPolicy").Rows[0];
                Assert.Equal(new object[] { "5", "Celsius", "37.5", "0" }, policy.ItemArray);
            }
        }

        // An employee made from a device enrolment has no attendance this month; the
        // rebuild page lists only them and generates their month.
        [Fact]
        public async Task MonthIsBuiltForEmployeesWithoutAttendance()
        {
            (Site admin, string database) = await Companies.AdminSession();
            using (admin)
            {
                await AddEmployee(admin, "Asha Rao", "00000011", "E1", Companies.Unique("7"));
                // Saved again unchanged: an edit gives her an empty resignation date (a new employee has
                // none), which an enrolled employee copies and the rebuild page's list requires.
                await Save(admin, await admin.Get("EmployeeOLd.aspx?RowId=1"), "cmdsave");
                string serial = await AddDevice(admin, database);
                await EnrolFromDevice(admin, serial, "13", "Meena Das");

                Page page = await admin.Get("SiftNotGenrate.aspx");
                Assert.Contains("Meena Das", page.Html);
                Assert.DoesNotContain("Asha Rao", page.Html);
                page = await Save(admin, page, "Btnadd", new Dictionary<string, string> { [RowBox(page, "Meena Das")] = "on" });
                Assert.DoesNotContain("Meena Das", page.Html);
                Assert.Equal(DateTime.DaysInMonth(DateTime.Today.Year, DateTime.Today.Month),
                    Data.Table(database, "select count(*) from Tran_Attendance t, Mst_Employee e where t.EmpId=e.EmpId and e.EmpName='Meena Das' and month(DateOffice)=@m", ("@m", DateTime.Today.Month)).Rows[0][0]);
            }
        }

        // The employee list for leave deletes the ticked employee.
        [Fact]
        public async Task EmployeeListForLeaveDeletesTheTickedEmployee()
        {
            (Site admin, string database) = await Companies.AdminSession();
            using (admin)
            {
                await AddEmployee(admin, "Asha Rao", "00000011", "E1", Companies.Unique("7"));
                await AddEmployee(admin, "Ravi Kumar", "00000012", "E2", Companies.Unique("7"));
                Page page = await admin.Get("Advancelist.aspx");
                page = await Save(admin, page, "BtnDel", new Dictionary<string, string> { [RowBox(page, "Asha Rao")] = "on" });
                Assert.DoesNotContain("Asha Rao", page.Html);
                Assert.Contains("Ravi Kumar", page.Html);
                Assert.Equal(new[] { "Ravi Kumar" }, Data.Table(database, "select EmpName from Mst_Employee").Rows.Cast<DataRow>().Select(r => (string)r[0]));
            }
        }

        // The Macedonian viewer shows the master report chosen on the report page.
        [Fact]
        public async Task MacedonianViewerShowsTheChosenReport()
        {
            (Site admin, string database) = await Companies.AdminSession();
            using (admin)
            {
                Page master = await admin.Get("Master.aspx");
                // A language the report page has no viewer for (chosen on the sign-in page, whose Sign in
                // with no user name only sets it) leaves the chosen report to this viewer.
                await admin.PostBack(await admin.Get("loginnew.aspx"), "Button1", new Dictionary<string, string> { ["ddlLanguage"] = "French" });
                await Save(admin, master, "cmdsave", new Dictionary<string, string> { [M("master")] = "optDepartment" });
                Page page = await admin.Get("ReportViewer_Macedonian.aspx");
                Assert.True(page.Status == HttpStatusCode.OK, page.Message);
                Assert.Contains("DepartmentReport", page.Html);
                Assert.Contains("<td>General</td>", page.Html);
            }
        }

        // The device's user list is read (GET_USER_ID_LIST), then each user's
        // details (GET_USER_INFO): the enrolment is stored and an unknown user becomes an employee.
        [Fact]
        public async Task DeviceUsersAreReadIntoTheDatabase()
        {
            (Site admin, string database) = await Companies.AdminSession();
            using (admin)
            {
                await AddEmployee(admin, "Asha Rao", "00000011", "E1", Companies.Unique("7"));
                string serial = await AddDevice(admin, database);
                Page page = await EnrolFromDevice(admin, serial, "13", "Meena Das");
                Assert.Contains("User :13 download", page.Html);
                DataRow employee = Data.Table(database, "select EmpCode,CardNo from Mst_Employee where EmpName='Meena Das'").Rows[0];
                Assert.Equal(new object[] { "13", "00000013" }, employee.ItemArray);
                Assert.Equal(serial, Data.Table(database, "select device_id from tbl_realtime_enroll_data where user_id='13'").Rows[0][0]);
            }
        }

        // The list of the employees the device holds is exported as CSV; without a user
        // list read from the device, the export asks for one.
        [Fact]
        public async Task DeviceUserListIsExported()
        {
            (Site admin, string database) = await Companies.AdminSession();
            using (admin)
            {
                await AddEmployee(admin, "Asha Rao", "00000011", "E1", "7000000011");
                await AddEmployee(admin, "Ravi Kumar", "00000012", "E2", "7000000012");
                string serial = await AddDevice(admin, database);
                Page page = await admin.Get("S_Hardware.aspx");
                Page refused = await Save(admin, page, "Btn_ExportUserList");
                Assert.Contains("Message:Please Download User List from Device First", refused.Html);

                page = await ReadUserList(admin, serial, "11");
                Assert.Contains("Total : 1  User List Download", page.Html);
                page = await Save(admin, page, "Btn_ExportUserList");
                string[] lines = page.Html.Split("\r\n", StringSplitOptions.RemoveEmptyEntries);
                Assert.StartsWith("EmpName,FatherName,EmpCode,CardNo,", lines[0].Trim());
                Assert.Equal(2, lines.Length);
                Assert.StartsWith("Asha Rao,,E1,00000011,,,7000000011,", lines[1]);
            }
        }

        // A stored enrolment is pushed to the chosen device (SET_USER_INFO queued); with no
        // device chosen, the page asks for one.
        [Fact]
        public async Task StoredEnrolmentIsPushedToADevice()
        {
            (Site admin, string database) = await Companies.AdminSession();
            using (admin)
            {
                await AddEmployee(admin, "Asha Rao", "00000011", "E1", Companies.Unique("7"));
                string serial = await AddDevice(admin, database);
                await EnrolFromDevice(admin, serial, "13", "Meena Das");
                Page page = await admin.Get("S_Hardware.aspx");
                string box = RowBox(page, "Meena Das");
                Page refused = await Save(admin, page, "Button12", new Dictionary<string, string> { [box] = "on" });
                Assert.Contains("Message: Please select Device from Device List", refused.Html);
                Assert.Equal(0, Commands(serial, "SET_USER_INFO"));

                page = await Save(admin, page, "Button12", new Dictionary<string, string> { [box] = "on", [M("lstBoxTest")] = serial });
                Assert.Contains("User :13 Upload complete in Device: " + serial, page.Html);
                Assert.Equal(1, Commands(serial, "SET_USER_INFO"));
            }
        }

        // A device that reported in connects, and the door and clock commands are queued
        // for it; a device that never reported is not connected.
        [Fact]
        public async Task DeviceConnectsAndTakesCommands()
        {
            (Site admin, string database) = await Companies.AdminSession();
            using (admin)
            {
                string silent = await AddDevice(admin, database, reported: false);
                string serial = await AddDevice(admin, database);
                Page page = await admin.Get("S_Hardware.aspx");
                Page refused = await Save(admin, page, "Button1", new Dictionary<string, string> { [M("Device_List")] = silent });
                Assert.Contains("Message:  Device Not  Connected", refused.Html);

                page = await Save(admin, page, "Button1", new Dictionary<string, string> { [M("Device_List")] = serial });
                Assert.Contains("Message:  Device Connected Successfully", page.Html);
                page = await Save(admin, page, "BtnOpenDoor", new Dictionary<string, string> { [M("Device_List")] = serial });
                Assert.Contains("Message: Door Open Successfully", page.Html);
                page = await Save(admin, page, "Btn_Settime", new Dictionary<string, string> { [M("lstBoxTest")] = serial });
                Assert.Contains("Time successfully  Set in All Connected Device", page.Html);
                Assert.Equal(1, Commands(serial, "OPEN_DOOR"));
                Assert.Equal(1, Commands(serial, "SET_TIME"));
            }
        }

        // The log download asks the chosen online device for its logs (GET_LOG_DATA) and
        // lists the punches it sent for the dates; with no device chosen it asks for one.
        [Fact]
        public async Task DeviceLogsAreDownloaded()
        {
            (Site admin, string database) = await Companies.AdminSession();
            using (admin)
            {
                string serial = await AddDevice(admin, database);
                // A punch the device sent.
                Data.Table(database, "insert into Tran_MachineRawPunch(CardNo,PunchDatetime,P_Day,ISManual,DeviceIp_SRNo) values('00000011',@t,'N','N',@s)", ("@t", DateTime.Today.AddHours(9)), ("@s", serial));
                Page page = await admin.Get("Download_M.aspx");
                Page refused = await Save(admin, page, "Button3");
                Assert.Contains("Message: Please select Device from Device List", refused.Html);

                page = await Save(admin, page, "Button1", new Dictionary<string, string> { [M("Device_List")] = serial });
                Assert.Contains("Message:  Device Connected Successfully", page.Html);
                page = await Save(admin, page, "Button3", new Dictionary<string, string> { [M("Device_List")] = serial });
                Assert.Contains("Message: Data Download Complete", page.Html);
                Assert.Contains("<td>00000011</td>", page.Html);
                Assert.Equal(1, Commands(serial, "GET_LOG_DATA"));
            }
        }

        private static string M(string id)
        {
            return "ctl00$MainContent$" + id;
        }

        // The text of the span with this id (under the master page).
        private static string Span(Page page, string id)
        {
            return WebUtility.HtmlDecode(Regex.Match(page.Html, "id=\"ctl00_MainContent_" + id + "\">([^<]*)<").Groups[1].Value);
        }

        // The name of the check box in the grid row that shows this text.
        private static string RowBox(Page page, string text)
        {
            string before = page.Html.Substring(0, page.Html.IndexOf(">" + text + "<", StringComparison.Ordinal));
            return Regex.Matches(before, "name=\"([^\"]*cbRows)\"").Last().Groups[1].Value;
        }

        // Posts a page back with a button of the page's content (or, with no button, the control a
        // __doPostBack names).
        private static Task<Page> Save(Site site, Page page, string button, Dictionary<string, string> fields = null, string eventTarget = null)
        {
            if (button != null)
                Assert.True(page.Buttons().ContainsKey(M(button)), page.Path + " has no " + button + ": " + page.Message);
            return site.PostBack(page, button == null ? null : M(button), fields, eventTarget);
        }

        private static async Task<Page> AddEmployee(Site site, string name, string card, string code, string phone)
        {
            Page page = await site.Get("EmployeeOLd.aspx?RowId=0");
            return await Save(site, page, "cmdsave", new Dictionary<string, string>
            {
                [M("Txtempname")] = name, [M("Txtcardno")] = card, [M("Txtpaycode")] = code, [M("TxtPhoneNo")] = phone
            });
        }

        private static async Task<Page> AddMachine(Site site, string serial)
        {
            Page page = await site.Get("MachineManagements.aspx?RowId=0");
            return await Save(site, page, "cmdsave", new Dictionary<string, string> { [M("txtmachineno")] = "1", [M("txtmachineip")] = serial, [M("txtpwd")] = "Gate" });
        }

        /// <summary>An M60 device of the company, added on the device page, online if it reported; returns its serial.</summary>
        private static async Task<string> AddDevice(Site site, string database, bool reported = true)
        {
            string serial = Companies.Unique("FK");
            await AddMachine(site, serial);
            // The device page offers no M60 model on this host (devicemodel 4): the test sets it.
            Data.Table(database, "update mst_machineType1 set MachineType='M60' where MachineIp=@s", ("@s", serial));
            // The device's state as the device server keeps it: online now.
            if (reported)
                Data.Table(Data.Master, "insert into tbl_fkdevice_status(device_id,device_name,connected,last_update_time,last_update_fk_time,device_info) values(@s,'Gate',1,getdate(),getdate(),'{}')", ("@s", serial));
            return serial;
        }

        // The device answers a command: its result (if any) and the RESULT status.
        private static string Answer(string serial, string command, byte[] result = null)
        {
            string id = Data.Table(Data.Master, "select max(trans_id) from tbl_fkcmd_trans where device_id=@s and cmd_code=@c and status='WAIT'", ("@s", serial), ("@c", command)).Rows[0][0].ToString();
            if (result != null)
                Data.Table(Data.Master, "insert into tbl_fkcmd_trans_cmd_result(trans_id,device_id,cmd_result) values(@t,@s,@r)", ("@t", id), ("@s", serial), ("@r", result));
            Data.Table(Data.Master, "update tbl_fkcmd_trans set status='RESULT' where trans_id=@t", ("@t", id));
            return id;
        }

        private static int Commands(string serial, string command)
        {
            return (int)Data.Table(Data.Master, "select count(*) from tbl_fkcmd_trans where device_id=@s and cmd_code=@c and status='WAIT'", ("@s", serial), ("@c", command)).Rows[0][0];
        }

        /// <summary>Reads the device's user list on the device page: the device holds these users.</summary>
        private static async Task<Page> ReadUserList(Site site, string serial, params string[] users)
        {
            Page page = await Save(site, await site.Get("S_Hardware.aspx"), "Button8", new Dictionary<string, string> { [M("Device_List")] = serial });
            Answer(serial, "GET_USER_ID_LIST");
            foreach (string user in users)
                Data.Table(Data.Master, "insert into tbl_fkcmd_trans_cmd_result_user_id_list(device_id,user_id) values(@s,@u)", ("@s", serial), ("@u", user));
            return await Save(site, page, null, eventTarget: M("Timer"));
        }

        /// <summary>Downloads one user the device holds (list, then details) on the device page.</summary>
        private static async Task<Page> EnrolFromDevice(Site site, string serial, string user, string name)
        {
            Page page = await ReadUserList(site, serial, user);
            page = await Save(site, page, "Btnadd");
            // The device's answer: the user's details as an FK command buffer (length, JSON, NUL).
            byte[] json = Encoding.UTF8.GetBytes("{\"user_id\":\"" + user + "\",\"user_name\":\"" + name + "\",\"user_privilege\":\"USER\",\"enroll_data_array\":[]}\0");
            Answer(serial, "GET_USER_INFO", BitConverter.GetBytes(json.Length).Concat(json).ToArray());
            return await Save(site, page, null, eventTarget: M("Timer"));
        }

        private static async Task AddLeaveType(Site site, string code, string name)
        {
            await Save(site, await site.Get("LeaveType.aspx?RowId=0"), "cmdsave", new Dictionary<string, string> { [M("txtleavecode")] = code, [M("txtleavename")] = name });
        }

        // Asha Rao, a new employee, applies for today's leave of this type (the first employee).
        private static async Task ApplyForLeave(Site site, string code)
        {
            await AddEmployee(site, "Asha Rao", "00000011", "E1", Companies.Unique("7"));
            Page page = await site.Get("LeaveApplication.aspx?Empid=1");
            string type = Regex.Match(page.Html, "<option[^>]*value=\"(\\d+)\"[^>]*>" + code + "<").Groups[1].Value;
            page = await Save(site, page, "cmdsave", new Dictionary<string, string> { [M("cboleavename")] = type, [M("txtreason")] = "Family" });
            Assert.Contains("Message: Leave Application Send Successfully", page.Html);
        }
    }
}
