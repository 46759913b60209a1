using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Xunit;
using static TelreVo.Tests.AdminPages;

namespace TelreVo.Tests
{
    /// <summary>Part 007's pages, driven as their users drive them.</summary>
    public class Part007Tests
    {
        // The admin changes the shift of the staff over a date range; the days in
        // the range take the new shift and a day outside it keeps its own; no shift chosen is refused.
        [Fact]
        public async Task AdminChangesTheShiftOverADateRange()
        {
            var (site, db) = await Companies.AdminSession();
            int empId = await AddEmployee(site, db, "Asha Rao", "101");
            DataTable offDays = Data.Table(db, "select DateOffice from Tran_Attendance where EmpId=@e and Shift='OFF' order by DateOffice", ("@e", empId));
            DateTime first = (DateTime)offDays.Rows[0][0], second = (DateTime)offDays.Rows[1][0];
            Page page = await site.Get("ChangeShift.aspx");
            Page refused = await Click(site, page, "cmdShowReport");
            Assert.Contains("Please select Shift", refused.Html);
            page = await Click(site, page, "cmdShowReport", new Dictionary<string, string>
            {
                ["Cboshift1"] = "GEN", ["txtdate"] = first.ToString("dd/MM/yyyy"), ["txttodate"] = first.ToString("dd/MM/yyyy")
            });
            Assert.Contains("Shift Change Successfully.", page.Html);
            Assert.Equal("GEN", ShiftOn(db, empId, first));
            Assert.Equal("OFF", ShiftOn(db, empId, second));
        }

        // The admin exports the roster as CSV, edits it and imports it back: a day takes
        // the code written for it, and a code that is not three letters long is passed over; in the
        // roster grid from a later start, the first column's edit changes the start's own day.
        [Fact]
        public async Task AdminEditsTheRosterThroughCsv()
        {
            var (site, db) = await Companies.AdminSession();
            int empId = await AddEmployee(site, db, "Bala Nair", "102");
            List<DateTime> working = Data.Table(db, "select DateOffice from Tran_Attendance where EmpId=@e and Shift='GEN' order by DateOffice", ("@e", empId))
                .Rows.Cast<DataRow>().Select(r => (DateTime)r[0]).ToList();
            DateTime day1 = working.First(d => working.Contains(d.AddDays(1))), day2 = day1.AddDays(1);
            Dictionary<string, string> dates = new Dictionary<string, string> { ["txtdate11"] = day1.ToString("dd/MM/yyyy"), ["txttodate11"] = day2.ToString("dd/MM/yyyy") };
            Page page = await site.Get("ChangeShift.aspx");
            string[] csv = (await Click(site, page, "Button1", dates)).Html.Split("\r\n");
            Assert.StartsWith("Empid,Empname,1,2,3,", csv[0]);
            string[] row = csv[1].Split(',');
            Assert.Equal(new[] { empId.ToString(), "102 / Bala Nair", "GEN", "GEN" }, row.Take(4));
            row[2] = "OFF";
            row[3] = "NIGHT";
            page = await Upload(site, page, "btnupload", "FileUpload1", "roster.csv", csv[0] + "\r\n" + string.Join(",", row) + "\r\n", dates);
            Assert.True(page.Status == System.Net.HttpStatusCode.OK, page.Message);
            Assert.Equal("OFF", ShiftOn(db, empId, day1));
            Assert.Equal("GEN", ShiftOn(db, empId, day2));
            string day = day2.ToString("dd/MM/yyyy"), grid = "ctl00$MainContent$GridView1";
            page = await Click(site, page, "cmdShowReport11", new Dictionary<string, string> { ["txtdate11"] = day, ["txttodate11"] = day });
            page = await site.PostBack(page, null, new Dictionary<string, string> { ["__EVENTTARGET"] = grid, ["__EVENTARGUMENT"] = "Edit$0" });
            await site.PostBack(page, null, new Dictionary<string, string> { [grid + "$ctl02$ddlSubCategories1"] = "0" }, grid + "$ctl02$ctl00");
            Assert.Equal("OFF", ShiftOn(db, empId, day2));
            // A line that does not match the header (here a blank one) is passed over; the next still counts.
            row[2] = "GEN";
            await Upload(site, page, "btnupload", "FileUpload1", "roster.csv", csv[0] + "\r\n\r\n" + string.Join(",", row) + "\r\n", dates);
            Assert.Equal("GEN", ShiftOn(db, empId, day1));
        }

        // An employee files two conveyance claims; the admin sees both, approves one
        // (its amount makes the approved total) and deletes both: only the approved claim stays.
        [Fact]
        public async Task AdminApprovesConveyanceClaims()
        {
            var (site, db) = await Companies.AdminSession();
            string phone = Companies.Unique("8");
            await AddEmployee(site, db, "Asha Rao", "101", phone);
            using (Site employee = await EmployeeSession(db, phone))
            {
                foreach ((string head, string amount, int daysAgo) in new[] { ("Taxi to client", "350", 2), ("Bus to depot", "40", 1) })
                {
                    Page claim = await employee.Get("convence_Register.aspx");
                    await Click(employee, claim, "Btnsave", new Dictionary<string, string>
                    {
                        ["txtdate"] = DateTime.Today.AddDays(-daysAgo).ToString("dd/MM/yyyy"), ["Txtconvenceheadname"] = head, ["txtamount"] = amount
                    });
                }
            }
            Page page = await site.Get("ConveyanceApproved.aspx");
            Assert.Contains("Taxi to client", page.Html);
            Assert.Contains("Bus to depot", page.Html);
            page = await Click(site, page, "BtnAdd", new Dictionary<string, string> { ["Grid1$ctl03$cbRows"] = "on" });
            Assert.Equal("350", page.Control("ctl00$MainContent$TextBox4")["value"]);
            Assert.Equal(1, Data.Table(db, "select * from mst_convence_Register where Approveddate is not null").Rows.Count);
            page = await Click(site, page, "BtnDel", new Dictionary<string, string> { ["Grid1$ctl02$cbRows"] = "on", ["Grid1$ctl03$cbRows"] = "on" });
            Assert.Equal("Taxi to client|1", string.Join(";", Data.Table(db, "select Remakr1, ISimage from mst_convence_Register").Rows.Cast<DataRow>().Select(r => r[0] + "|" + r[1])));
        }

        // An employee applies for leave on the site: the application is kept unapproved
        // under his id, shown for approval, and mailed to the heads of his branch and department; a
        // request beyond his leave balance is refused; he has no superior set.
        [Fact]
        public async Task EmployeeAppliesForLeave()
        {
            var (site, db) = await Companies.AdminSession();
            string branchHead = "branch." + db + "@example.com", deptHead = "dept." + db + "@example.com";
            Page page = await site.Get("Sms_Config.aspx");
            await Click(site, page, "cmdsave", new Dictionary<string, string>
            {
                ["mode"] = "rdmail", ["txtsmtp"] = "localhost", ["txtmailport"] = "2525", ["txtemail"] = "hr@example.com", ["txtemailpwd"] = "mailpass"
            });
            page = await site.Get("Branch.aspx?RowId=1");
            await Click(site, page, "cmdsave", new Dictionary<string, string> { ["txtemail"] = branchHead });
            page = await site.Get("Department.aspx?RowId=1");
            await Click(site, page, "cmdsave", new Dictionary<string, string> { ["txtdeptdesc"] = deptHead });
            page = await site.Get("LeaveType.aspx?RowId=0");
            await Click(site, page, "cmdsave", new Dictionary<string, string> { ["txtleavecode"] = "CL", ["txtleavename"] = "Casual Leave", ["Chkpaid"] = "on" });
            string phone = Companies.Unique("8");
            int empId = await AddEmployee(site, db, "Asha Rao", "101", phone);
            Data.Table(db, "update Mst_Employee set SuperiourName=null where EmpId=@e", ("@e", empId));
            page = await site.Get("LeaveBalance_Entry.aspx");
            await Click(site, page, "cmdchangeshift", new Dictionary<string, string> { ["txt1"] = "2" });

            DateTime from = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            using (Site employee = await EmployeeSession(db, phone))
            {
                Dictionary<string, string> leave = new Dictionary<string, string>
                {
                    ["txtfromdate"] = from.ToString("dd/MM/yyyy"), ["txtdateto"] = from.AddDays(2).ToString("dd/MM/yyyy"), ["txtreason"] = "Family function"
                };
                page = await employee.Get("Emp_LeaveApplication.aspx");
                Page refused = await Click(employee, page, "cmdsave", leave);
                Assert.Contains("You Dont have enough Leave Balance", refused.Html);
                leave["txtdateto"] = from.AddDays(1).ToString("dd/MM/yyyy");
                page = await Click(employee, page, "cmdsave", leave);
                Assert.Contains("Leave Application Send Successfully", page.Html);
            }
            DataRow application = Data.Table(db, "select Reason, Fromdate, Todate, ApprovedStatus, Dur4, EmpId, RwId from Mst_LeaveApplication").Rows.Cast<DataRow>().Single();
            Assert.Equal("Family function|UnApproved|Full Day|" + empId, application["Reason"] + "|" + application["ApprovedStatus"] + "|" + application["Dur4"] + "|" + application["EmpId"]);
            Assert.Equal("Asha Rao", (await site.Get("LeaveApproval.aspx?RowId=" + application["RwId"])).Control("ctl00$MainContent$txtName")["value"]);
            Assert.Equal(from.AddDays(1), (DateTime)application["Todate"]);
            Assert.Contains("Asha Rao", Data.LastMail(branchHead));
            Assert.Contains("Family function", Data.LastMail(deptHead));
        }

        // The admin deletes the ticked employees from the list and exports the list as
        // CSV: the deleted one is gone from the company and the export, the other stays in both.
        [Fact]
        public async Task AdminDeletesAnEmployeeAndExportsTheList()
        {
            var (site, db) = await Companies.AdminSession();
            int leaving = await AddEmployee(site, db, "Asha Rao", "101");
            await AddEmployee(site, db, "Bala Nair", "102");
            Page page = await site.Get("EmployeeList.aspx");
            page = await Click(site, page, "BtnDel", new Dictionary<string, string> { ["HiddenField1"] = leaving + "," });
            Assert.True(page.Status == System.Net.HttpStatusCode.OK, page.Message);
            Assert.Equal(new[] { "Bala Nair" }, Data.Table(db, "select EmpName from Mst_Employee").Rows.Cast<DataRow>().Select(r => r[0].ToString()));
            string csv = (await Click(site, page, "Button2")).Html;
            Assert.StartsWith(" EmpName,FatherName,EmpCode,CardNo,", csv);
            Assert.Contains("Bala Nair,,102,102,", csv);
            Assert.DoesNotContain("Asha Rao", csv);
        }

        // The admin sets up a parallel SQL Server database for the punches: the
        // connection test reaches it, the settings are saved, and settings without a password are
        // refused.
        [Fact]
        public async Task AdminSetsUpAParallelDatabase()
        {
            var (site, db) = await Companies.AdminSession();
            Dictionary<string, string> erp = new Dictionary<string, string>
            {
                ["Chk_ActiveParallelDB"] = "on", ["CBODatabasetype"] = "SQL SERVER", ["txtserverName"] = Environment.GetEnvironmentVariable("TELREVO_SQL") ?? "127.0.0.1,1433",
                ["txtdatabasename"] = db, ["txtusername"] = "sa", ["txtpwd"] = "stand-in", ["TxtTableName"] = "ERP_PUNCH_" + db,
                ["chktxtempcode"] = "on", ["txtempcode"] = "EMP_CODE", ["chktxtLogDateTime"] = "on", ["txtLogDateTime"] = "LOG_TIME", ["txtLogDateTimeformat"] = "yyyy-MM-dd HH:mm:ss"
            };
            Page page = await site.Get("Parallel_Data.aspx");
            Page tested = await Click(site, page, "cmdsave", erp);
            Assert.Contains("Connection successfully created", tested.Html);
            Page saved = await Click(site, page, "Button1", erp);
            Assert.Contains("Parallel Database Setting save successfully", saved.Html);
            Assert.Equal("SQL SERVER|" + db + "|EMP_CODE|1", string.Join("|", Data.Table(Data.Master, "select CBODatabasetype, txtdatabasename, txtempcode, Chk_ActiveParallelDB from Erp_tableName where TxtTableName=@t", ("@t", "ERP_PUNCH_" + db)).Rows[0].ItemArray));
            erp["txtpwd"] = "";
            Page refused = await Click(site, page, "Button1", erp);
            Assert.Contains("Missing Server Details", refused.Html);
        }

        // The live punch monitor lists the punches that reach the site after it is
        // opened, with the device's name; a punch that came earlier is not listed.
        [Fact]
        public async Task MonitorShowsPunchesSinceItOpened()
        {
            var (site, db) = await Companies.AdminSession();
            string serial = await AddDevice(site, "Main Gate");
            DevicePunch(db, "00000777", serial);
            await Task.Delay(1500);
            Page page = await site.Get("RealtimeLogView.aspx");
            Assert.DoesNotContain("00000777", page.Html);
            await Task.Delay(1500);
            DevicePunch(db, "00000101", serial);
            page = await site.Get("RealtimeLogView.aspx");
            Assert.Contains("00000101", page.Html);
            Assert.Contains("Main Gate", page.Html);
            Assert.DoesNotContain("00000777", page.Html);
            Assert.Contains("(Total Count:1", page.Html);
        }

        // The admin saves the SMS gateway, its messages and the mail server: one row of
        // settings, replaced by the next save and shown again on the page; a WhatsApp service request
        // is kept and mailed to the vendor, and a request with a field missing is not.
        [Fact]
        public async Task AdminSetsUpSmsMailAndWhatsApp()
        {
            var (site, db) = await Companies.AdminSession();
            Page page = await site.Get("Sms_Config.aspx");
            Dictionary<string, string> settings = new Dictionary<string, string>
            {
                ["mode"] = "ChkActive", ["txtsmsApi"] = "http://127.0.0.1:8025/sms?to=#mobile&text=#msg", ["chkabsent"] = "on", ["txtabsent"] = "#name is absent today",
                ["txtsmtp"] = "127.0.0.1", ["txtmailport"] = "2525", ["txtemail"] = "hr@example.com", ["txtemailpwd"] = "mailpass"
            };
            page = await Click(site, page, "cmdsave", settings);
            Assert.Contains("API Saved Successfully", page.Html);
            settings["txtabsent"] = "#name did not come";
            await Click(site, page, "cmdsave", settings);
            DataTable saved = Data.Table(db, "select S_API, Active, AbsentStat, AbsentSms, Smtp_Name, Smtp_port, Smtp_Email, smtp_pwd from SMS_API");
            Assert.Equal("http://127.0.0.1:8025/sms?to=#mobile&text=#msg|1|1|#name did not come|127.0.0.1|2525|hr@example.com|mailpass",
                string.Join("|", saved.Rows.Cast<DataRow>().Single().ItemArray.Select(v => v.ToString().Trim())));
            page = await site.Get("Sms_Config.aspx");
            Assert.Contains("#name did not come", page.Html);

            string number = Companies.Unique("7");
            Dictionary<string, string> request = new Dictionary<string, string>
            {
                ["txtcompanyname"] = "Shop " + number, ["txtpersonname"] = "Ravi", ["txtnumber"] = number, ["txtemailadd"] = "ravi@example.com",
                ["txtaddress"] = "", ["txtcorporateid"] = db, ["mode"] = "ChkActive"
            };
            await Click(site, page, "BtnSendRequest", request);
            Assert.Equal(0, Data.Table(Data.Master, "select * from Whatsapp_Request where Whatsappnumber=@n", ("@n", number)).Rows.Count);
            request["txtaddress"] = "1 Main Road";
            await Click(site, page, "BtnSendRequest", request);
            Assert.Equal("Shop " + number, Data.Table(Data.Master, "select CompanyName from Whatsapp_Request where Whatsappnumber=@n", ("@n", number)).Rows[0][0]);
            Assert.Contains("Shop " + number, Data.LastMail("requests@vendor.example"));
        }

        // The admin adds a web user with its rights; the user is kept with the chosen
        // departments and the page goes to the user list; the same login again is refused, and so is
        // a malformed e-mail address.
        [Fact]
        public async Task AdminAddsAWebUser()
        {
            var (site, db) = await Companies.AdminSession();
            Dictionary<string, string> user = new Dictionary<string, string>
            {
                ["txtuserid"] = "clerk", ["txtusername"] = "Desk Clerk", ["txtemail"] = "clerk@example.com", ["txtmobile"] = "5550001111", ["txtNew2"] = "Clerk1"
            };
            Page page = await site.Get("User.aspx?RowId=0");
            page = await Click(site, page, "cmdsave", user);
            Assert.Equal("usersList.aspx", page.Path, ignoreCase: true);
            DataRow saved = Data.Table(db, "select User_Name, User_Password, Department_per, Branch_per, Company_per, per from Mst_User where User_Login_Id='clerk'").Rows.Cast<DataRow>().Single();
            Assert.Equal("Desk Clerk|Clerk1|1|1|1", string.Join("|", saved.ItemArray.Take(5)));
            Assert.NotEqual("", saved["per"].ToString());

            page = await site.Get("User.aspx?RowId=0");
            Page again = await Click(site, page, "cmdsave", user);
            Assert.Contains("This Record Alaready Exist", again.Html);
            user["txtuserid"] = "clerk2";
            user["txtemail"] = "clerk.example.com";
            Page badMail = await Click(site, page, "cmdsave", user);
            Assert.Contains("Invalid email format!", badMail.Html);
            Assert.Equal(1, Data.Table(db, "select * from Mst_User where User_Login_Id like 'clerk%'").Rows.Count);
            // A user with full department access keeps the admin notification chosen for him.
            user["txtuserid"] = "desk";
            user["txtemail"] = "desk@example.com";
            user["CheckBox11"] = user["Chknotification"] = "on";
            await Click(site, await site.Get("User.aspx?RowId=0"), "cmdsave", user);
            Assert.Equal("1|1", string.Join("|", Data.Table(db, "select dept_per, adminnotification from Mst_User where User_Login_Id='desk'").Rows[0].ItemArray.Select(v => v.ToString().Trim())));
        }

        // The admin uploads a CSV of manual punches, checks it, and saves it: each row's
        // in and out times become manual punches of the card; a row with no times (00:00) is left out.
        [Fact]
        public async Task AdminUploadsManualPunchesFromACsv()
        {
            var (site, db) = await Companies.AdminSession();
            Page page = await site.Get("UploadManual_Punch.aspx");
            page = await Upload(site, page, "UploadExl", "FileUpload1", "punch.csv",
                "Date,Name,Code,CardNo,Dept,Shift,inTime,OutTime\r\n" +
                "05/03/2026,Asha,101,101,General,GEN,09:05,18:10\r\n" +
                "06/03/2026,Bala,102,102,General,GEN,00:00,00:00\r\n");
            Assert.Contains("09:05", page.Html);
            page = await Click(site, page, "cmdShowReport");
            Assert.Contains("CSV Log Upload Successfully", page.Html);
            DataTable punches = Data.Table(db, "select CardNo, PunchDatetime, ISManual from Tran_MachineRawPunch order by PunchDatetime");
            Assert.Equal(new[] { "00000101 2026-03-05 09:05 Y", "00000101 2026-03-05 18:10 Y" },
                punches.Rows.Cast<DataRow>().Select(r => r[0].ToString().Trim() + " " + ((DateTime)r[1]).ToString("yyyy-MM-dd HH:mm") + " " + r[2].ToString().Trim()));
        }

        // A device registered on MachineManagement.aspx as the admin does; returns its serial number.
        // The device is one the vendor lists for the free year (DeviceList, kept by the vendor).
        private static async Task<string> AddDevice(Site site, string name)
        {
            string serial = Companies.Unique("SN");
            Data.Table(Data.Master, "insert into DeviceList(DeviceSrno, Remark) values (@s, 'test device')", ("@s", serial));
            Page page = await site.Get("MachineManagement.aspx?RowId=0");
            page = await Click(site, page, "cmdsave", new Dictionary<string, string> { ["txtmachineip"] = serial, ["txtportno"] = "7005", ["txtpwd"] = name, ["DropDownList1"] = "In" });
            Assert.Equal("MachineList.aspx", page.Path, ignoreCase: true);
            return serial;
        }

        // A punch as a device sends it to the site.
        private static void DevicePunch(string db, string cardNo, string serial)
        {
            Data.Table(db, "insert into Tran_MachineRawPunch(CardNo, PunchDatetime, MachineNo, IsManual, P_Day, DeviceIp_SRNo) values (@c, getdate(), 1, 'N', 'N', @s)", ("@c", cardNo), ("@s", serial));
        }

        private static string ShiftOn(string db, int empId, DateTime day)
        {
            return Data.Table(db, "select Shift from Tran_Attendance where EmpId=@e and DateOffice=@d", ("@e", empId), ("@d", day)).Rows[0][0].ToString().Trim();
        }
    }
}
