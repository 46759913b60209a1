using System.Collections.Generic;
using System.Data;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;
using static TelreVo.Tests.Part005Tests;

namespace TelreVo.Tests
{
    public class Part006Tests
    {
        // A PAFIS device added on the device page, that has checked in and holds one enrolled user
        // (Asha, 101, one fingerprint): what the device itself writes is written here. Returns the
        // device page with the stored enrolments loaded.
        private static async Task<(string Serial, Page Page)> DeviceWithAUser(Site site, string db)
        {
            string serial = Companies.Unique("SN");
            await AddDevice(site, serial);
            Data.Table(Data.Master, "insert into tbl_fkdevice_status(device_id, device_name, connected, last_update_time) values(@d, 'PAFIS', 1, getdate())", ("@d", serial));
            byte[] text = System.Text.Encoding.UTF8.GetBytes("{\"user_id\":\"101\",\"user_name\":\"Asha\",\"user_privilege\":\"USER\",\"enroll_data_array\":[{\"backup_number\":0,\"enroll_data\":\"BIN_1\"}]}\0");
            byte[] finger = { 7, 7, 7, 7 };
            byte[] data = new byte[8 + text.Length + finger.Length];
            System.BitConverter.GetBytes(text.Length).CopyTo(data, 0);
            text.CopyTo(data, 4);
            System.BitConverter.GetBytes(finger.Length).CopyTo(data, 4 + text.Length);
            finger.CopyTo(data, 8 + text.Length);
            Data.Table(db, "insert into tbl_realtime_enroll_data(update_time, device_id, user_id, user_data) values(getdate(), @d, '101', @u)", ("@d", serial), ("@u", data));
            Page page = await site.Get("Pro_PHardware.aspx");
            Assert.Contains(serial + "-PAFIS / Gate - Online", page.Html);
            return (serial, await Click(site, page, "Button2"));
        }

        // The commands queued for a device (code, then the text of its parameter).
        private static List<string> Commands(string serial)
        {
            List<string> commands = new List<string>();
            foreach (DataRow row in Data.Table(Data.Master, "select t.cmd_code, t.status, p.cmd_param from tbl_fkcmd_trans t left join tbl_fkcmd_trans_cmd_param p on p.trans_id=t.trans_id where t.device_id=@d order by cast(t.trans_id as int)", ("@d", serial)).Rows)
            {
                Assert.Equal("WAIT", row["status"]);
                commands.Add(row["cmd_code"] + " " + (row["cmd_param"] is byte[] param ? System.Text.Encoding.UTF8.GetString(param) : ""));
            }
            return commands;
        }

        // An employee (Asha, 101) with two GPS punches today, picked (few employees) on a report page
        // (the leave report; the daily report's page is for employees only); returns today as
        // the map pages take it.
        private static async Task<string> GpsPunches(Site site, string db)
        {
            await AddEmployee(site, db, "Asha", "101");
            // The punches the mobile app sends with the phone's position.
            foreach ((string time, string place) in new[] { ("09:15", "Depot"), ("11:40", "Client office") })
                Data.Table(db, "insert into Tran_ManualPunch_loc(Cardno, PunchDatetime, lan, long, location, imagepath) values('101', @t, '12.97', '77.59', @p, @i)",
                    ("@t", System.DateTime.Now.ToString("yyyy-MM-dd ") + time), ("@p", place), ("@i", "~/GPSPUNCH/" + db + "/" + time.Replace(":", "") + ".Jpg"));
            string today = System.DateTime.Now.ToString("dd/MM/yyyy");
            // The leave report is under Blank.master: its fields are named ctl00$body$<ID>.
            Page report = await site.PostBack(await site.Get("LeaveReport.aspx"), null, new Dictionary<string, string> { ["ctl00$body$emp"] = "optFewEmployee" }, "ctl00$body$optFewEmployee");
            Match asha = Regex.Match(report.Html, @"name=""(ctl00\$body\$chkemployeelist\$\d+)"" value=""(\d+)"" /><label[^>]*>asha\(101\)<");
            await site.PostBack(report, "ctl00$body$cmdShowReport", new Dictionary<string, string> { ["ctl00$body$txtdate"] = today, ["ctl00$body$txttodate"] = today, [asha.Groups[1].Value] = asha.Groups[2].Value });
            Assert.Single(Data.Table(db, "select EmpId from temp_empid").Rows);
            return today;
        }

        // Opens the loan form on the loan page and saves it (the Save button posts back by script).
        private static async Task<Page> SaveLoan(Site site, int empId, string type, string amount, string rate, string term)
        {
            Page form = await Click(site, await site.Get("LoanNew.aspx"), "Btnadd");
            return await Click(site, form, null, new Dictionary<string, string>
            {
                ["txtLoanName"] = type + " for Asha", ["ddlEmployee"] = empId.ToString(), ["ddlLoanType"] = type,
                ["txtAmount"] = amount, ["txtIntRate"] = rate, ["txtTerm"] = term, ["txtStartFrom"] = "01/01/2027"
            }, "btnSave");
        }

        // The account page shows the staff count and the price of a tier that holds them,
        // and Renew goes to the payment page.
        [Fact]
        public async Task AccountPageOffersRenewal()
        {
            PriceTier();
            (Site site, string db) = await Companies.AdminSession();
            using (site)
            {
                await AddEmployee(site, db, "Asha", "101");
                Page page = await site.Get("AccountExpireMessage2.aspx");
                Assert.Contains("id=\"Label1\">1<", page.Html);
                Match price = Regex.Match(page.Html, @"(\d+) User\. INR (\d+) /Year\.");
                Assert.True(price.Success, "no price tier shown");
                Assert.True(int.Parse(price.Groups[1].Value) >= 1);
                Assert.NotEmpty(Data.Table(Data.Master, "select id from Mst_CloudPrice where Total_User=@u and Amount=@a", ("@u", int.Parse(price.Groups[1].Value)), ("@a", int.Parse(price.Groups[2].Value))).Rows);
                Page renew = await site.PostBack(page, null, eventTarget: "LinkButton1");
                Assert.Equal("RssPayment.aspx", renew.Path, ignoreCase: true);
                Assert.Contains("Tranid=1", renew.Url.Query);
            }
        }

        // The admin picks a bigger user tier: its yearly price is cut to the months left of
        // the subscription (a new company's one free month: one twelfth), and Pay goes to the
        // payment page as an upgrade; Pay without a tier is refused.
        [Fact]
        public async Task AdminUpgradesTheUserTier()
        {
            int tier = PriceTier();
            (Site site, string db) = await Companies.AdminSession();
            using (site)
            {
                Page page = await site.Get("AccountUpgradeMessage.aspx");
                Assert.Contains("Please select Price user first!", (await Click(site, page, "Button1")).Html);
                Page priced = await Click(site, page, null, new Dictionary<string, string> { ["DropDownList12"] = tier.ToString() }, "DropDownList12");
                Assert.Contains("Inr. 1000 - Payment of Cloud Atendnace Software", priced.Html);
                Page payment = await Click(site, priced, "Button1");
                Assert.Equal("RssPayment.aspx", payment.Path, ignoreCase: true);
                Assert.Contains("Upgrade Subscription", payment.Html);
            }
        }

        // Making room: the admin deletes checked staff from the upgrade page; they go with
        // their attendance, and the page returns to the dashboard.
        [Fact]
        public async Task AdminDeletesStaffOnTheUpgradePage()
        {
            (Site site, string db) = await Companies.AdminSession();
            using (site)
            {
                await AddEmployee(site, db, "Asha", "101");
                int ravi = await AddEmployee(site, db, "Ravi", "102");
                Assert.NotEqual(0, Data.Table(db, "select count(*) from tran_Attendance where EmpId=@e", ("@e", ravi)).Rows[0][0]);
                Page page = await site.Get("AccountUpgradeMessage.aspx");
                Page after = await Click(site, page, "BtnDel", new Dictionary<string, string> { [RowBox(page, "Ravi")] = "on" });
                Assert.Equal("welcome.aspx", after.Path, ignoreCase: true);
                Assert.Equal("Asha", Data.Table(db, "select EmpName from mst_employee").Rows[0][0]);
                Assert.Equal(0, Data.Table(db, "select count(*) from tran_Attendance where EmpId=@e", ("@e", ravi)).Rows[0][0]);
            }
        }

        // The admin edits the company policy (duplicate punch window, early/late limits,
        // week-off rule, overtime formula, working hours) and goes back to the dashboard; without
        // the policy right the page sends the user to the dashboard.
        [Fact]
        public async Task AdminEditsTheCompanyPolicy()
        {
            (Site site, string db) = await Companies.AdminSession();
            using (site)
            {
                Assert.Equal("welcome.aspx", (await site.Get("CorporatePolicy.aspx")).Path, ignoreCase: true);
                // Right 6, which no page of the site grants.
                Data.Table(db, "update mst_user set per=per+'6,' where user_id=1");
                Page page = await site.Get("CorporatePolicy.aspx");
                Assert.Equal("00:02", page.Control(Main + "txtchekmin")["value"]);
                Page saved = await Click(site, page, "BtnAdd", new Dictionary<string, string>
                {
                    ["txtchekmin"] = "00:05", ["txtmaxearly"] = "03:00", ["txtmaxrate"] = "07:30", ["txtnoofweek"] = "3",
                    ["chkaaa"] = "on", ["ot"] = "optworking", ["wh"] = "RdCalFirstinLastOut"
                });
                Assert.Equal("Welcome.aspx", saved.Path, ignoreCase: true);
                DataRow policy = Data.Table(db, "select DuplidatePunchMin, MaxEarlyComming, MaxLateGoing, MinPresentForWO, AWAasAAA, OTFormula, WorkHrCalc from Mst_CorpPolicy").Rows[0];
                Assert.Equal(0.05m, System.Convert.ToDecimal(policy["DuplidatePunchMin"]));
                Assert.Equal(7.30m, System.Convert.ToDecimal(policy["MaxLateGoing"]));
                Assert.Equal(3m, System.Convert.ToDecimal(policy["MinPresentForWO"]));
                Assert.True(System.Convert.ToBoolean(policy["AWAasAAA"]));
                Assert.Equal(2, System.Convert.ToInt32(policy["OTFormula"]));
                Assert.Equal(2, System.Convert.ToInt32(policy["WorkHrCalc"]));
                Assert.Equal("07:30", (await site.Get("CorporatePolicy.aspx")).Control(Main + "txtmaxrate")["value"]);
            }
        }

        // The admin deletes an unused designation from the list; the one an employee holds stays.
        [Fact]
        public async Task AdminDeletesAnUnusedDesignation()
        {
            (Site site, string db) = await Companies.AdminSession();
            using (site)
            {
                await AddEmployee(site, db, "Asha", "101");
                await Click(site, await site.Get("Designation.aspx?RowId=0"), "cmdsave", new Dictionary<string, string> { ["txtdesignation"] = "Driver" });
                Page list = await site.Get("DesignationList.aspx");
                Page after = await Click(site, list, "BtnDel", new Dictionary<string, string> { [RowBox(list, ">Driver<")] = "on", [RowBox(list, ">General<")] = "on" });
                Assert.DoesNotContain(">Driver<", after.Html);
                Assert.Contains(">General<", after.Html);
                Assert.Equal("General", Data.Table(db, "select Desig_Name from Mst_Designation").Rows[0][0]);
            }
        }

        // The admin enters opening leave balances for the year for all employees; a second
        // entry adds to the first.
        [Fact]
        public async Task AdminEntersOpeningLeaveBalances()
        {
            (Site site, string db) = await Companies.AdminSession();
            using (site)
            {
                int asha = await AddEmployee(site, db, "Asha", "101");
                int ravi = await AddEmployee(site, db, "Ravi", "102");
                await Click(site, await site.Get("LeaveType.aspx?RowId=0"), "cmdsave", new Dictionary<string, string> { ["txtleavecode"] = "CL", ["txtleavename"] = "Casual" });
                Page page = await site.Get("LeaveBalance_Entry.aspx");
                Assert.Contains(">CL<", page.Html);
                Page saved = await Click(site, page, "cmdchangeshift", new Dictionary<string, string> { ["txtyear"] = "2026", ["txt1"] = "5" });
                Assert.Contains("Leave Balance Successfully update", saved.Html);
                await Click(site, await site.Get("LeaveBalance_Entry.aspx"), "cmdchangeshift", new Dictionary<string, string> { ["txtyear"] = "2026", ["txt1"] = "1.5" });
                // A box left blank adds nothing.
                saved = await Click(site, await site.Get("LeaveBalance_Entry.aspx"), "cmdchangeshift", new Dictionary<string, string> { ["txtyear"] = "2026", ["txt1"] = "" });
                Assert.Contains("Leave Balance Successfully update", saved.Html);
                foreach (int empId in new[] { asha, ravi })
                    Assert.Equal(6.5m, System.Convert.ToDecimal(Data.Table(db, "select Opening from Mst_LeaveOpening where EmpId=@e and YearNo=2026 and LTypeCode='CL'", ("@e", empId)).Rows[0][0]));
            }
        }

        // With a monthly leave that carries forward, the admin enters last year's opening,
        // then this year's entry forwards last year's unused balance into January's opening.
        [Fact]
        public async Task AdminForwardsLastYearsMonthlyLeave()
        {
            (Site site, string db) = await Companies.AdminSession();
            using (site)
            {
                int empId = await AddEmployee(site, db, "Asha", "101");
                int ravi = await AddEmployee(site, db, "Ravi", "102");
                await Click(site, await site.Get("LeaveType.aspx?RowId=0"), "cmdsave", new Dictionary<string, string>
                {
                    ["txtleavecode"] = "EL", ["txtleavename"] = "Earned", ["txtLeaveType"] = "Monthly", ["chkleavecarryforward"] = "on"
                });
                await Click(site, await site.Get("LeaveType.aspx?RowId=0"), "cmdsave", new Dictionary<string, string>
                {
                    ["txtleavecode"] = "SL", ["txtleavename"] = "Sick", ["txtLeaveType"] = "Monthly", ["chkleavecarryforward"] = "on"
                });
                Page page = await site.Get("Monthly_LeaveForward.aspx");
                Assert.Contains(">EL<", page.Html);
                await Click(site, page, "cmdchangeshift", new Dictionary<string, string> { ["txtyear"] = "2025", ["txt1"] = "4", ["txt2"] = "3" });
                Assert.Equal(4m, System.Convert.ToDecimal(Data.Table(db, "select Opening from Mst_LeaveOpening where EmpId=@e and YearNo=2025 and LtypeCode='EL'", ("@e", empId)).Rows[0][0]));
                // Ravi has no EL left from last year and more SL than Asha.
                Data.Table(db, "delete from Mst_LeaveOpening where EmpId=@e and YearNo=2025 and LtypeCode='EL'", ("@e", ravi));
                Data.Table(db, "update Mst_LeaveOpening set Opening=5 where EmpId=@e and YearNo=2025 and LtypeCode='SL'", ("@e", ravi));
                // January's accrued opening, which the month's roster run writes.
                foreach (int e in new[] { empId, ravi })
                    Data.Table(db, "insert into Mst_LeaveOpening(EmpId, LeaveTypeId, YearNo, Opening, LtypeCode, Month_No) select @e, LeaveTypeId, 2026, 1, 'EL', 1 from Mst_LeaveType where LTypeCode='EL'", ("@e", e));
                await Click(site, await site.Get("Monthly_LeaveForward.aspx"), "cmdchangeshift", new Dictionary<string, string> { ["txtyear"] = "2026", ["txt1"] = "1", ["txt2"] = "1" });
                Assert.Equal(6m, System.Convert.ToDecimal(Data.Table(db, "select Opening from Mst_LeaveOpening where EmpId=@e and YearNo=2026 and Month_No=1", ("@e", empId)).Rows[0][0]));
                // Each gets the entered opening and his own carried balance.
                foreach ((int e, string code, decimal opening) in new[] { (ravi, "EL", 2m), (empId, "SL", 4m), (ravi, "SL", 6m) })
                    Assert.Equal(opening, System.Convert.ToDecimal(Data.Table(db, "select Opening from Mst_LeaveOpening where EmpId=@e and YearNo=2026 and LtypeCode=@c", ("@e", e), ("@c", code)).Rows[0][0]));
            }
        }

        // The admin gives an employee a loan: saved with its total (simple interest by the
        // month) and one EMI a month; a second loan while the first is running is refused.
        [Fact]
        public async Task AdminGivesALoan()
        {
            (Site site, string db) = await Companies.AdminSession();
            using (site)
            {
                int empId = await AddEmployee(site, db, "Asha", "101");
                Page saved = await SaveLoan(site, empId, "Loan", "12000", "1", "12");
                Assert.Contains("Loan added successfully!", saved.Html);
                DataRow loan = Data.Table(db, "select LoanId, TotalAmount, Active from Mst_Loan where EmpId=@e", ("@e", empId)).Rows[0];
                Assert.Equal(13440m, System.Convert.ToDecimal(loan["TotalAmount"]));
                DataTable emis = Data.Table(db, "select AMount, convert(char(8), on_Date, 112) as Due from Loan_Transaction where LoanId=@l order by on_Date", ("@l", loan["LoanId"]));
                Assert.Equal(12, emis.Rows.Count);
                Assert.Equal(1120m, System.Convert.ToDecimal(emis.Rows[0]["AMount"]));
                Assert.Equal("20271201", emis.Rows[11]["Due"]);
                Page second = await SaveLoan(site, empId, "Loan", "500", "0", "1");
                Assert.Contains("This employee already has an active Loan.", second.Html);
                Assert.Single(Data.Table(db, "select LoanId from Mst_Loan").Rows);
            }
        }

        // Paying EMIs: an advance is one EMI without interest; paying it (the page's
        // MarkEmiAsPaid method) closes it, a date with no EMI is refused, and the employee can then
        // take a new loan.
        [Fact]
        public async Task PayingTheLastEmiClosesTheLoan()
        {
            (Site site, string db) = await Companies.AdminSession();
            using (site)
            {
                int empId = await AddEmployee(site, db, "Asha", "101");
                await SaveLoan(site, empId, "Advance", "3000", "5", "6");
                DataRow advance = Data.Table(db, "select LoanId, Term, TotalAmount from Mst_Loan where EmpId=@e", ("@e", empId)).Rows[0];
                Assert.Equal(1, System.Convert.ToInt32(advance["Term"]));
                Assert.Equal(3000m, System.Convert.ToDecimal(advance["TotalAmount"]));
                using (System.Net.Http.HttpClient browser = new System.Net.Http.HttpClient(new System.Net.Http.HttpClientHandler { CookieContainer = site.Cookies }) { BaseAddress = Site.BaseUrl })
                {
                    async Task<string> Pay(string due) => await (await browser.PostAsync("LoanNew.aspx/MarkEmiAsPaid", new System.Net.Http.StringContent(
                        "{\"loanId\":" + advance["LoanId"] + ",\"emiDate\":\"" + due + "\",\"remark\":\"Salary\"}", System.Text.Encoding.UTF8, "application/json"))).Content.ReadAsStringAsync();
                    Assert.Contains("No matching EMI found or already paid.", await Pay("2027-02-01"));
                    Assert.Equal(1, System.Convert.ToInt32(Data.Table(db, "select Active from Mst_Loan where LoanId=@l", ("@l", advance["LoanId"])).Rows[0][0]));
                    Assert.Contains("success", await Pay("2027-01-01"));
                }
                Assert.Equal(2, System.Convert.ToInt32(Data.Table(db, "select Active from Mst_Loan where LoanId=@l", ("@l", advance["LoanId"])).Rows[0][0]));
                Assert.Contains("Loan added successfully!", (await SaveLoan(site, empId, "Loan", "500", "0", "1")).Html);
            }
        }

        // From the device console's connected device, the admin asks for its logs of a
        // period (a GET_LOG_DATA command waits in the queue); once the device has answered, the
        // logs show and are saved as the company's raw punches.
        [Fact]
        public async Task AdminPullsAndImportsDeviceLogs()
        {
            (Site site, string db) = await Companies.AdminSession();
            using (site)
            {
                (string serial, Page console) = await DeviceWithAUser(site, db);
                await Click(site, console, "Button1");
                Page page = await site.Get("LogManager.aspx");
                Assert.Contains(serial, page.Html);
                page = await Click(site, page, "Button1", new Dictionary<string, string> { ["BeginDate"] = "01/12/2026", ["EndDate"] = "13/12/2026" });
                string transId = Regex.Match(page.Html, @"id=""ctl00_MainContent_mTransIdTxt"">(\d+)<").Groups[1].Value;
                string command = Assert.Single(Commands(serial));
                Assert.Matches("^GET_LOG_DATA .*\"begin_time\":\"20261201000000\",\"end_time\":\"20261213000000\"", command);
                // The device's answer.
                Data.Table(Data.Master, "insert into tbl_fkcmd_trans_cmd_result_log_data(trans_id, device_id, user_id, verify_mode, io_mode, io_time) values(@t, @d, '101', 'FP', 'IN', '2026-12-10 09:05:00')", ("@t", transId), ("@d", serial));
                Data.Table(Data.Master, "update tbl_fkcmd_trans set status='RESULT' where trans_id=@t", ("@t", transId));
                page = await Click(site, page, null, null, "Timer");
                Assert.Contains("RESULT : OK!", page.Html);
                Page saved = await Click(site, page, "Button3");
                Assert.Contains("Attendance Save Successfully", saved.Html);
                Assert.Equal("20261210 09:05", Data.Table(db, "select convert(char(8), PunchDatetime, 112) + ' ' + convert(char(5), PunchDatetime, 108) from Tran_MachineRawPunch where CardNo='00000101'").Rows[0][0]);
            }
        }

        // The admin loads the employees with GPS punches on a day and shows one's route:
        // the punches in order with place and photo link, on the map's markers.
        [Fact]
        public async Task AdminMapsAnEmployeesGpsPunches()
        {
            (Site site, string db) = await Companies.AdminSession();
            using (site)
            {
                string today = await GpsPunches(site, db);
                Page page = await Click(site, await site.Get("Map1.aspx"), "cmdShowReport", new Dictionary<string, string> { ["txttodate"] = today });
                string empId = Regex.Match(page.Html, @"<option value=""(\d+)"">Asha/101</option>").Groups[1].Value;
                Assert.NotEqual("", empId);
                Page route = await Click(site, page, "Button1", new Dictionary<string, string> { ["cbodeptname"] = empId });
                Assert.Contains("Details of : Asha GPS Punch", route.Html);
                Assert.Matches("1\\. " + today + " 09:15[\\s\\S]*Depot[\\s\\S]*2\\. " + today + " 11:40[\\s\\S]*Client office", route.Html);
                Assert.Contains("\"lat\": '12.97', \"lng\": '77.59', \"description\": 'Depot', \"image\": 'https://app.example/GPSPUNCH/" + db + "/0915.Jpg'", route.Html);
                // Opened on another day, the map shows the markers of the day the list was loaded for.
                await Click(site, route, "Button1", new Dictionary<string, string> { ["txttodate"] = "01/01/2020" });
                page = await Click(site, await site.Get("Map1.aspx"), "cmdShowReport", new Dictionary<string, string> { ["txttodate"] = today });
                Assert.Contains("'Client office'", (await Click(site, page, null, new Dictionary<string, string> { ["cbodeptname"] = empId }, "cbodeptname")).Html);
            }
        }

        // The second map page shows the markers of one employee's GPS punches of the day
        // when the employee is picked; a short date is refused.
        [Fact]
        public async Task SecondMapShowsAnEmployeesMarkers()
        {
            (Site site, string db) = await Companies.AdminSession();
            using (site)
            {
                string today = await GpsPunches(site, db);
                Page shortDate = await Click(site, await site.Get("Map2.aspx"), "cmdShowReport", new Dictionary<string, string> { ["txttodate"] = "1/1/2020" });
                Assert.Contains("alert('Message: Please check your input')", shortDate.Html);
                Page page = await Click(site, await site.Get("Map2.aspx"), "cmdShowReport", new Dictionary<string, string> { ["txttodate"] = today });
                string empId = Regex.Match(page.Html, @"<option value=""(\d+)"">Asha/101</option>").Groups[1].Value;
                Page markers = await Click(site, page, null, new Dictionary<string, string> { ["cbodeptname"] = empId, ["txtdate"] = today }, "cbodeptname");
                Assert.Contains("\"description\": 'Depot'", markers.Html);
                Assert.Contains("\"description\": 'Client office'", markers.Html);
                // Opened on another day, the map shows the markers of the day the list was loaded for.
                await Click(site, markers, "Button1", new Dictionary<string, string> { ["txttodate"] = "01/01/2020" });
                page = await Click(site, await site.Get("Map2.aspx"), "cmdShowReport", new Dictionary<string, string> { ["txttodate"] = today });
                Assert.Contains("'Client office'", (await Click(site, page, null, new Dictionary<string, string> { ["cbodeptname"] = empId }, "cbodeptname")).Html);
            }
        }

        // The admin connects an FK device that has checked in, loads the users stored from
        // it, and pushes a checked user (name and fingerprint) back to the device: the command waits
        // in the device queue.
        [Fact]
        public async Task AdminPushesAStoredUserToADevice()
        {
            (Site site, string db) = await Companies.AdminSession();
            using (site)
            {
                (string serial, Page page) = await DeviceWithAUser(site, db);
                Assert.Contains("Device Connected Successfully", (await Click(site, page, "Button1")).Html);
                Page pushed = await Click(site, page, "Button12", new Dictionary<string, string> { [RowBox(page, ">101<")] = "on" });
                Assert.Contains("Admin Set Successfully", pushed.Html);
                string command = Assert.Single(Commands(serial));
                Assert.StartsWith("SET_USER_INFO ", command);
                Assert.Contains("\"user_name\":\"Asha\"", command);
                Assert.Contains("\"backup_number\":0", command);
                Assert.Contains("\u0007\u0007\u0007\u0007", command);
                // The privilege list still offers USER.
                Assert.Contains(">USER</option>", pushed.Html);
                // A device silent for twenty minutes is not connected.
                Data.Table(Data.Master, "update tbl_fkdevice_status set last_update_time=dateadd(minute, -20, getdate()) where device_id=@d", ("@d", serial));
                Assert.Contains("Device Not  Connected", (await Click(site, page, "Button1")).Html);
            }
        }

        // The admin sets the time of the devices picked in the list (none picked: refused)
        // and deletes a stored user from the device: each command waits in the device queue.
        [Fact]
        public async Task AdminSetsTheTimeAndDeletesAUserOnADevice()
        {
            (Site site, string db) = await Companies.AdminSession();
            using (site)
            {
                (string serial, Page page) = await DeviceWithAUser(site, db);
                Assert.Contains("Please select Device from Multiple  Device List", (await Click(site, page, "Btn_Settime")).Html);
                Assert.Empty(Commands(serial));
                Page timed = await Click(site, page, "Btn_Settime", new Dictionary<string, string> { ["lstBoxTest"] = serial });
                Assert.Contains("Time successfully  Set in All Connected Device", timed.Html);
                Page deleted = await Click(site, page, "BtnDeleteUser", new Dictionary<string, string> { [RowBox(page, ">101<")] = "on" });
                Assert.Contains("User Delete Successfully", deleted.Html);
                List<string> commands = Commands(serial);
                Assert.Equal(2, commands.Count);
                Assert.Matches("^SET_TIME .*\"time\":\"\\d{14}\"", commands[0]);
                Assert.Equal("DELETE_USER ", commands[1].Substring(0, 12));
                Assert.Contains("\"user_id\":\"101\"", commands[1]);
            }
        }
    }
}
