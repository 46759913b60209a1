using System;
using System.Collections.Generic;
using System.Data;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;

namespace TelreVo.Tests
{
    /// <summary>
    /// Part 003: login recovery, company details, price quotes, the payment gateway's return pages,
    /// the visitor form and the SQL console.
    /// </summary>
    public class Part003Tests
    {
        private static string Alert(Page page)
        {
            return Regex.Match(page.Html, @"alert\('([^']*)'\)").Groups[1].Value;
        }

        private static string Label(Page page, string id)
        {
            return WebUtility.HtmlDecode(Regex.Match(page.Html, @"<span id=""" + id + @""">([^<]*)</span>").Groups[1].Value).Trim();
        }

        // A new company signed up by mobile; returns its corporate id (its database).
        private static async Task<string> MobileCompany()
        {
            using (Site site = new Site())
                return "sk" + await Companies.SignUpByMobile(site, "Secret1");
        }

        private static DataRow Account(string corporateId)
        {
            return Data.Table(Data.Master, "select users, freesub_month from User_Info where Domain=@d", ("@d", corporateId)).Rows[0];
        }

        // The payment gateway posting its answer back to a return page.
        private static async Task<Page> GatewayReturns(string page, string transaction, string status, string amount, string corporateId, string users)
        {
            using (Site gateway = new Site())
                return await gateway.Post(page, new Dictionary<string, string>
                {
                    ["TXNID"] = transaction, ["status"] = status, ["amount"] = amount, ["firstname"] = corporateId, ["address1"] = users
                });
        }

        // A price package; the back office keeps them in the master database and no page makes one.
        private static int AddPackage(int users, int amount)
        {
            return Convert.ToInt32(Data.Table(Data.Master,
                "insert into Mst_CloudPrice(Total_User, Amount, User_Des) values(@u, @a, @d); select max(id) from Mst_CloudPrice where User_Des=@d",
                ("@u", users), ("@a", amount), ("@d", Companies.Unique("Package "))).Rows[0][0]);
        }

        // A company recovers its login by corporate id: the page names the address and the
        // mail holds the user name and password.
        [Fact]
        public async Task CompanyRecoversItsLoginByCorporateId()
        {
            string corporateId = await Companies.SignUpOnTheWeb("boss", "Secret1");
            using (Site site = new Site())
            {
                Page page = await site.Get("forgetpasswd.aspx");
                page = await site.PostBack(page, "Button1", new Dictionary<string, string> { ["txtloginname"] = corporateId });
                Assert.Equal("We have send Account details on : " + corporateId + "@example.com", Label(page, "dd"));
                string mail = Data.LastMail(corporateId + "@example.com");
                Assert.Contains("Your Corporate Id: " + corporateId, mail);
                Assert.Contains("User Name: boss", mail);
                Assert.Contains("Password: Secret1", mail);
            }
        }

        // An empty corporate id, an unknown one and an unknown e-mail are refused.
        [Fact]
        public async Task LoginRecoveryRefusesMissingAndUnknownAccounts()
        {
            using (Site site = new Site())
            {
                Page page = await site.Get("forgetpasswd.aspx");
                Page empty = await site.PostBack(page, "Button1", new Dictionary<string, string> { ["txtloginname"] = "" });
                Assert.Equal("Message: Required Corporate Id !", Alert(empty));
                Page unknown = await site.PostBack(page, "Button1", new Dictionary<string, string> { ["txtloginname"] = Companies.Unique("none") });
                Assert.Equal("Message: This Corporate Id not Found In Our Database  !", Alert(unknown));
                Page email = await site.PostBack(page, "Button1", new Dictionary<string, string> { ["by"] = "rdem", ["txtloginname"] = Companies.Unique("none") + "@example.com" });
                Assert.Equal("Message: This Email Address not Found In Our Database  !", Alert(email));
            }
        }

        // The shorter recovery page mails the login of a corporate id.
        [Fact]
        public async Task ShortRecoveryPageMailsTheLogin()
        {
            string corporateId = await Companies.SignUpOnTheWeb("boss", "Secret1");
            using (Site site = new Site())
            {
                Page page = await site.Get("forgetpsd.aspx");
                page = await site.PostBack(page, "Button1", new Dictionary<string, string> { ["txtloginname"] = corporateId });
                Assert.Equal("Message: Your Login Details send your email Please check your email !", Alert(page));
                string mail = Data.LastMail(corporateId + "@example.com");
                Assert.Contains("boss", mail);
                Assert.Contains("Secret1", mail);
            }
        }

        // A company changes its e-mail with the OTP mailed to the new address; a wrong OTP
        // is refused.
        [Fact]
        public async Task CompanyChangesItsEmailWithAnOtp()
        {
            string corporateId = await MobileCompany();
            string email = Companies.Unique("new") + "@example.com";
            using (Site site = new Site())
            {
                Page page = await site.Get("updatedetails.aspx?DbName=" + corporateId);
                Assert.Equal(corporateId.Substring(2), page.Control("txtphoneno")["value"]);
                page = await site.PostBack(page, "btnsendOTP", new Dictionary<string, string> { ["txtemailid"] = email });
                Assert.StartsWith("We have send OTP on your", Label(page, "ddd"));
                string otp = Regex.Match(Data.LastMail(email), @"<b>(\d{6})</b>").Groups[1].Value;
                Page wrong = await site.PostBack(page, "save", new Dictionary<string, string> { ["txtOTPfor"] = otp == "000000" ? "111111" : "000000" });
                Assert.Equal("Invalid OTP please try Another", Label(wrong, "ddd"));
                page = await site.PostBack(page, "save", new Dictionary<string, string> { ["txtOTPfor"] = otp });
                Assert.Equal("OTP Verify & your Details successfully updated", Label(page, "ddd"));
                Assert.Equal(email, Data.Table(Data.Master, "select CompanyEmail from User_Info where Domain=@d", ("@d", corporateId)).Rows[0][0]);
            }
        }

        // The renewal quote for a company's active employees (up to 15: 2000 plus 18 % tax),
        // then for a package the company picks.
        [Fact]
        public async Task CloudPaymentQuotesRenewalAndPackage()
        {
            string corporateId = await Companies.SignUpOnTheWeb("boss", "Secret1");
            int package = AddPackage(40, 3000);
            using (Site site = new Site())
            {
                Page page = await site.Get("CloudPayment.aspx?loginname=" + corporateId);
                Assert.True(page.Status == HttpStatusCode.OK, page.Message);
                Assert.Equal("2000", Label(page, "Label2"));
                Assert.Equal("360", Label(page, "lblservicetax"));
                Assert.Equal("2360", Label(page, "lblpaidamount"));
                page = await site.PostBack(page, null, new Dictionary<string, string> { ["DropDownList12"] = package.ToString() }, "DropDownList12");
                Assert.Equal("40", Label(page, "lblusertype"));
                Assert.Equal("3000", Label(page, "Label2"));
                Assert.Equal("3540", Label(page, "lblpaidamount"));
            }
        }

        // A dealer's coupon takes 30 % off the quote; a coupon past its end takes nothing off.
        [Fact]
        public async Task CloudPaymentAppliesOnlyValidCoupons()
        {
            string corporateId = await Companies.SignUpOnTheWeb("boss", "Secret1");
            string valid = Companies.Unique("D"), expired = Companies.Unique("X");
            // Coupons are handed out by the vendor; no page makes them.
            Data.Table(Data.Master, "insert into couponcode(Couponcode, Type1, CreateTime, Endtime, Status) values(@v, 'Dealer', getdate(), dateadd(day, 1, getdate()), 0), (@x, 'Dealer', dateadd(day, -2, getdate()), dateadd(day, -1, getdate()), 0)",
                ("@v", valid), ("@x", expired));
            using (Site site = new Site())
            {
                Page page = await site.Get("CloudPayment.aspx?loginname=" + corporateId);
                Page discounted = await site.PostBack(page, null, new Dictionary<string, string> { ["txtdiscountCode"] = valid }, "txtdiscountCode");
                Assert.Equal("1400", Label(discounted, "Label2"));
                Assert.Equal("1652", Label(discounted, "lblpaidamount"));
                Page full = await site.PostBack(page, null, new Dictionary<string, string> { ["txtdiscountCode"] = expired }, "txtdiscountCode");
                Assert.Equal("2000", Label(full, "Label2"));
                Assert.Equal("2360", Label(full, "lblpaidamount"));
            }
        }

        // The price list shows a package's yearly price and buying it goes on to the payment page.
        [Fact]
        public async Task PriceListSendsAPackageToPayment()
        {
            int package = AddPackage(60, 4200);
            using (Site site = new Site())
            {
                Page page = await site.Get("NewPrice.aspx");
                page = await site.PostBack(page, null, new Dictionary<string, string> { ["DropDownList12"] = package.ToString() }, "DropDownList12");
                Assert.Equal("INR. 4200 per Year", Label(page, "Label6"));
                page = await site.PostBack(page, "Button1");
                Assert.Equal("RssPayment.aspx", page.Path);
                Assert.Equal("Tranid=1", page.Url.Query.TrimStart('?'));
            }
        }

        // The gateway returns a paid renewal: the account is renewed for a year with the
        // paid user count, and the payment is recorded with the partner's commission (10 % off).
        [Fact]
        public async Task PaidRenewalRenewsTheAccount()
        {
            string corporateId = await MobileCompany();
            Page page = await GatewayReturns("Thanks.aspx", Companies.Unique("TX"), "success", "2360", corporateId, "25");
            Assert.Contains("Thank you, your payment is received.", page.Html);
            Assert.Equal("Account Successfully Renew.", Label(page, "lblresult"));
            DataRow account = Account(corporateId);
            Assert.Equal((25, 12), (Convert.ToInt32(account["users"]), Convert.ToInt32(account["freesub_month"])));
            DataRow payment = Data.Table(Data.Master, "select AmountWithTax, Commission, Remark from payment_Details where loginname=@d", ("@d", corporateId)).Rows[0];
            Assert.Equal((2360m, 2124m, "25"), ((decimal)payment["AmountWithTax"], (decimal)payment["Commission"], (string)payment["Remark"]));
        }

        // An unpaid return changes nothing and marks its transaction; a paid upgrade
        // (its transaction as the payment page stores it) adds users to the account, marks it paid,
        // and shows and mails its invoice.
        [Fact]
        public async Task PaymentReturnUpgradesOnlyWhenPaid()
        {
            string corporateId = await MobileCompany();
            string transaction = Companies.Unique("TX");
            // The payment page that stores the transaction (MakePayment.aspx) is not in the code.
            Data.Table(Data.Master, "insert into Cloud_Renew_Tran(TRan_id, Domain, CompanyName, EmailAddress, noofmonth, users, Amount, Payamount_withoutTAX, TaxAmount, Payamount_withTAX, payment_status, Account_type, GSTNumber) values(@t, @d, 'Test Co', @e, 12, 5, 1000, 1000, 180, 1180, 'pending', 'upgradeAccount', '')",
                ("@t", transaction), ("@d", corporateId), ("@e", corporateId + "@example.com"));
            string sql = "select payment_status from Cloud_Renew_Tran where TRan_id=@t";

            Page unpaid = await GatewayReturns("Thanks.aspx", transaction, "failure", "1180", corporateId, "5");
            Assert.Contains("Your payment is not complete.", unpaid.Html);
            Assert.DoesNotContain("Thank you", unpaid.Html);
            Assert.Equal(10, Convert.ToInt32(Account(corporateId)["users"]));
            Assert.Equal("failure", Data.Table(Data.Master, sql, ("@t", transaction)).Rows[0][0]);

            Page paid = await GatewayReturns("Thanks.aspx", transaction, "success", "1180", corporateId, "5");
            Assert.Equal("Account Successfully upgrade.", Label(paid, "lblresult"));
            Assert.Equal(15, Convert.ToInt32(Account(corporateId)["users"]));
            Assert.Equal("success", Data.Table(Data.Master, sql, ("@t", transaction)).Rows[0][0]);
            Assert.Contains("Cloud software - for 5 users", paid.Text);
            Assert.Contains("Cloud software - for 5 users", Data.LastMail(corporateId + "@example.com"));
        }

        // The pay button hands the order to the gateway (MakePayment.aspx, a
        // stand-in that never takes a payment), which returns unpaid to Thanks.aspx: nothing is renewed.
        [Fact]
        public async Task PayButtonReturnsUnpaidFromTheGateway()
        {
            string corporateId = await Companies.SignUpOnTheWeb("boss", "Secret1");
            string account = string.Join("|", Account(corporateId).ItemArray);
            using (Site site = new Site())
            {
                Page page = await site.PostBack(await site.Get("CloudPayment.aspx?loginname=" + corporateId), "btnpayment");
                Assert.Equal("MakePayment.aspx", page.Path);
                Assert.Contains("Account " + corporateId + ", users 0, amount 2360", page.Text);
                page = await site.PostBack(page, "back");
                Assert.Equal("Thanks.aspx", page.Path);
                Assert.Contains("Your payment is not complete.", page.Html);
            }
            Assert.Equal(account, string.Join("|", Account(corporateId).ItemArray));
        }

        // The second return page renews a paid account and records the payment with a
        // 20 % commission; an unpaid return changes nothing.
        [Fact]
        public async Task SecondReturnPageRenewsWithItsCommission()
        {
            string corporateId = await MobileCompany();
            Page unpaid = await GatewayReturns("Thanks1.aspx", Companies.Unique("TX"), "failure", "1000", corporateId, "30");
            Assert.Contains("Your payment is not complete.", unpaid.Html);
            Assert.Equal(10, Convert.ToInt32(Account(corporateId)["users"]));

            Page paid = await GatewayReturns("Thanks1.aspx", Companies.Unique("TX"), "success", "1000", corporateId, "30");
            Assert.Contains("Thank you, your payment is received.", paid.Html);
            DataRow account = Account(corporateId);
            Assert.Equal((30, 12), (Convert.ToInt32(account["users"]), Convert.ToInt32(account["freesub_month"])));
            DataRow payment = Data.Table(Data.Master, "select AmountWithTax, Commission from payment_Details where loginname=@d", ("@d", corporateId)).Rows[0];
            Assert.Equal((1000m, 800m), ((decimal)payment["AmountWithTax"], (decimal)payment["Commission"]));
        }

        // The old return page renews a paid account with the paid user count; an unpaid
        // return changes nothing.
        [Fact]
        public async Task OldReturnPageRenewsOnlyWhenPaid()
        {
            string corporateId = await MobileCompany();
            await GatewayReturns("oldthanks.aspx", Companies.Unique("TX"), "failure", "", corporateId, "50");
            Assert.Equal((10, 1), (Convert.ToInt32(Account(corporateId)["users"]), Convert.ToInt32(Account(corporateId)["freesub_month"])));
            Page page = await GatewayReturns("oldthanks.aspx", Companies.Unique("TX"), "success", "", corporateId, "40");
            Assert.Equal(corporateId, Label(page, "Label4"));
            Assert.Equal((40, 12), (Convert.ToInt32(Account(corporateId)["users"]), Convert.ToInt32(Account(corporateId)["freesub_month"])));
        }

        // The admin uploads a CSV of mobile numbers and sends a message: one request to the
        // bulk-SMS gateway a number.
        [Fact]
        public async Task AdminSendsAnSmsToEachNumberOfACsv()
        {
            using (Site site = (await Companies.AdminSession()).Site)
            {
                string first = Companies.Unique("9"), second = Companies.Unique("9");
                Page page = await AdminPages.Upload(site, await site.Get("SendSms.aspx"), "UploadExl", "FileUpload1", "numbers.csv",
                    "Mobile\r\n" + first + "\r\n" + second + "\r\n", new Dictionary<string, string> { ["TextBox1"] = "Office closed today" });
                Assert.Equal("file successfully uploaded....", page.TextOf("ctl00_MainContent_msg"));
                page = await AdminPages.Click(site, page, "Button1");
                Assert.Equal("Sms Send", page.TextOf("ctl00_MainContent_msg"));
                foreach (string number in new[] { first, second })
                    Assert.Single(Data.Requests("&destination=" + number + "&source=SENDER_ID&message=Office closed today"));
            }
        }

        // A visitor whose temperature a device took opens the link, sees the temperature and
        // fills in name, address, phone and e-mail, which are stored with the punch.
        [Fact]
        public async Task VisitorCompletesDetailsAfterATemperaturePunch()
        {
            string corporateId = await MobileCompany();
            // The device's temperature punch and photo.
            int punch = Convert.ToInt32(Data.Table(corporateId,
                "insert into Tran_MachineRawPunch(CardNo, PunchDatetime, MachineNo, IsManual, temp, inOut) values('00000000', getdate(), '1', 'N', '36.6C', 'In'); select max(Tran_MachineRawPunchId) from Tran_MachineRawPunch").Rows[0][0]);
            Data.Table(corporateId, "insert into Temprature_data(Imagedata, tran_machinerawpunch) values('AAAA', @p)", ("@p", punch));
            using (Site site = new Site())
            {
                Page page = await site.Get("visitordata.aspx?RowId=" + punch + "&DbName=" + corporateId);
                Assert.Equal("36.6C", Label(page, "Temp_In_Celsius"));
                Assert.Contains("src=\"data:image/jpg;base64,AAAA\"", page.Html);
                page = await site.PostBack(page, "Button1", new Dictionary<string, string>
                {
                    ["txtName"] = "Vera Visitor", ["txtaddress"] = "2 Gate St", ["no"] = "5550001", ["txtemail"] = "vera@example.com"
                });
                Assert.Equal("RegThanks.html", page.Path);
                Assert.Equal(HttpStatusCode.OK, page.Status);
                DataRow row = Data.Table(corporateId, "select V_Name, V_Address, V_PhoneNo, EmailId from Tran_MachineRawPunch where Tran_MachineRawPunchId=@p", ("@p", punch)).Rows[0];
                Assert.Equal(("Vera Visitor", "2 Gate St", "5550001", "vera@example.com"),
                    ((string)row["V_Name"], (string)row["V_Address"], (string)row["V_PhoneNo"], (string)row["EmailId"]));
            }
        }

        // The SQL console runs a query on the master database and shows its rows.
        [Fact]
        public async Task SqlConsoleShowsAQuerysRows()
        {
            string corporateId = await MobileCompany();
            using (Site site = new Site())
            {
                Page page = await site.Get("testing.aspx");
                page = await site.PostBack(page, "Btnget", new Dictionary<string, string> { ["TextBox1"] = "select Domain, users from User_Info where Domain='" + corporateId + "'" });
                Assert.Matches(@"<td>" + corporateId + @"</td><td>10</td>", Regex.Replace(page.Html, @"\s+", ""));
            }
        }
    }
}
