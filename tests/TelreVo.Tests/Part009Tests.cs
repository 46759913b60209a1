using System;
using System.Collections.Generic;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;

namespace TelreVo.Tests
{
    /// <summary>Part 009: the admin master page (Realtimesite.Master) that every admin page runs under.</summary>
    public class Part009Tests
    {
        private const string Main = "ctl00$MainContent$";

        // Adds an employee on Employee.aspx as the admin does.
        private static async Task AddEmployee(Site site, string name, string card)
        {
            Page page = await site.Get("Employee.aspx?RowId=0");
            page = await site.PostBack(page, Main + "cmdsave", new Dictionary<string, string>
            {
                [Main + "Txtempname"] = name, [Main + "Txtpaycode"] = "E" + card, [Main + "Txtcardno"] = card, [Main + "CboGender"] = "Female"
            });
            Assert.Equal("EmployeeList.aspx", page.Path, ignoreCase: true);
        }

        // The admin master shows the brand, the company and the days left of the
        // trial; its search box opens the employee list; a browser without a session is sent to
        // the sign-in page.
        [Fact]
        public async Task AdminMasterShowsTheCompanyAndGuardsItsPages()
        {
            var (site, _) = await Companies.AdminSession();
            using (site)
            {
                Page page = await site.Get("Welcome.aspx");
                Assert.Equal("TelreVo", page.TextOf("ctl00_lblbrand"));
                Assert.Equal("DEMO", page.TextOf("ctl00_LblCompanyName"));
                Assert.Equal("(30) DAYS REMAINING  for 10 User's (Free User)", page.TextOf("ctl00_Lblsub").Trim());
                Page search = await site.PostBack(page, null, new Dictionary<string, string> { ["ctl00$txtsearch"] = "Asha" }, "ctl00$txtsearch");
                Assert.Equal("employeeList.aspx", search.Path, ignoreCase: true);
                Assert.Equal("?searchemp=Asha", search.Url.Query);
            }
            using (Site stranger = new Site())
                Assert.Equal("Default.aspx", (await stranger.Get("Welcome.aspx")).Path, ignoreCase: true);
        }

        // The master counts today's GPS punches with a photo that wait for approval;
        // punches without a photo, already approved ones and other days' are not counted.
        [Fact]
        public async Task MasterCountsGpsPunchesWaitingForApproval()
        {
            (Site site, string database) = await Companies.AdminSession();
            using (site)
            {
                await AddEmployee(site, "Asha Rao", "101");
                Assert.Equal("0", (await site.Get("Welcome.aspx")).TextOf("ctl00_lblgpscount"));
                string card = Data.Table(database, "select CardNo from mst_employee").Rows[0][0].ToString();
                // The punches of the mobile app.
                Data.Table(database, "insert into Tran_ManualPunch_loc(Cardno,PunchDatetime,location,imagepath,temp2) values"
                    + " (@c,@today,'Gate','GPSPUNCH/1.Jpg',null), (@c,@today,'Gate','GPSPUNCH/2.Jpg',null), (@c,@today,'Gate','',null),"
                    + " (@c,@today,'Gate','GPSPUNCH/3.Jpg',1), (@c,@yesterday,'Gate','GPSPUNCH/4.Jpg',null)",
                    ("@c", card), ("@today", DateTime.Now), ("@yesterday", DateTime.Now.AddDays(-1)));
                Page page = await site.Get("Welcome.aspx");
                Assert.Equal("2", page.TextOf("ctl00_lblgpscount"));
                Assert.Equal("0", page.TextOf("ctl00_lblleavecount"));
            }
        }

        // The subscription gate on every admin page: the trial (one month of 30.41
        // days) holds until it is 4 days overdue, then the admin is sent to the expiry page; more
        // active employees than the subscription's users send the admin to the upgrade page.
        [Fact]
        public async Task SubscriptionGateStopsExpiredOrOverfullAccounts()
        {
            (Site site, string database) = await Companies.AdminSession();
            using (site)
            {
                await AddEmployee(site, "Asha Rao", "101");
                // The account's start, as the vendor's back office keeps it, moved back 34 days: 3.59 days overdue.
                Data.Table(Data.Master, "update User_Info set On_Date=DATEADD(day,-34,On_Date) where Domain=@d", ("@d", database));
                Page page = await site.Get("Welcome.aspx");
                Assert.Equal("Welcome.aspx", page.Path, ignoreCase: true);
                Assert.Equal("-4 DAYS REMAINING", page.TextOf("ctl00_lbldayspending").Trim());
                Data.Table(Data.Master, "update User_Info set On_Date=DATEADD(day,-1,On_Date) where Domain=@d", ("@d", database));
                Assert.Equal("AccountExpireMessage.aspx", (await site.Get("Welcome.aspx")).Path, ignoreCase: true);

                Data.Table(Data.Master, "update User_Info set On_Date=getdate(), users=1 where Domain=@d", ("@d", database));
                Assert.Equal("Welcome.aspx", (await site.Get("Welcome.aspx")).Path, ignoreCase: true);
                Data.Table(Data.Master, "update User_Info set users=0 where Domain=@d", ("@d", database));
                Assert.Equal("AccountUpgradeMessage.aspx", (await site.Get("Welcome.aspx")).Path, ignoreCase: true);
            }
        }

        // When the vendor asks for it (paymentmode 1), the master opens the
        // verification box; the OTP sent by SMS and mail verifies the company's e-mail and phone; a wrong
        // OTP is refused.
        [Fact]
        public async Task AdminVerifiesTheCompanyEmailAndPhoneByOtp()
        {
            (Site site, string database) = await Companies.AdminSession();
            using (site)
            {
                Data.Table(Data.Master, "update User_Info set paymentmode=1 where Domain=@d", ("@d", database));
                Page page = await site.Get("Welcome.aspx");
                Assert.Contains("opmod();", page.Html);
                string email = database + "@example.com";
                string phone = Companies.Unique("7");
                Dictionary<string, string> contact = new Dictionary<string, string> { ["ctl00$txtemailid"] = email, ["ctl00$txtphoneno"] = phone };
                // A number typed with its country code reaches the SMS gateway as typed.
                page = await site.PostBack(page, "ctl00$Btn_SendOTP", new Dictionary<string, string>(contact) { ["ctl00$txtphoneno"] = "+91" + phone });
                Assert.Single(Data.Requests("&number=%2B91" + phone + "&"));
                page = await site.PostBack(page, "ctl00$Btn_SendOTP", contact);
                Assert.Equal("We have send OTP on your Phone & Email id", page.TextOf("ctl00_ddd"));
                string otp = Regex.Match(Data.LastMail(email), @"\d{6}").Value;

                contact["ctl00$txtPhoneOtp"] = otp == "000000" ? "111111" : "000000";
                Page wrong = await site.PostBack(page, "ctl00$save", contact);
                Assert.Equal("Invalid OTP please try Another", wrong.TextOf("ctl00_ddd"));
                contact["ctl00$txtPhoneOtp"] = otp;
                page = await site.PostBack(page, "ctl00$save", contact);
                Assert.Equal("Welcome.aspx", page.Path, ignoreCase: true);
                Assert.DoesNotContain("opmod();", page.Html);
                System.Data.DataRow info = Data.Table(Data.Master, "select CompanyEmail,companyPhone,paymentmode from User_Info where Domain=@d", ("@d", database)).Rows[0];
                Assert.Equal((email, phone, "0"), (info[0].ToString(), info[1].ToString(), info[2].ToString()));
            }
        }
    }
}
