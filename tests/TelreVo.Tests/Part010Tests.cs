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
    /// Part 010: the employee master, OTP sign-in, the subscription checkout, the vendor's list of
    /// device serials, deleting an account, conveyance claims, the expiry message.
    /// (The web sign-up is tested in SignUpTests.)
    /// </summary>
    public class Part010Tests
    {
        private const string Main = "ctl00$MainContent$";

        private static string Alert(Page page)
        {
            return Regex.Match(page.Html, @"alert\('Message: ?([^']*)'\)").Groups[1].Value;
        }

        // An employee of the admin's company, with a mobile number, signed in (mobilelogin,
        // verifypass) in a browser of its own, on the employee profile.
        private static async Task<(Site Site, string Mobile)> EmployeeSession(Site admin, string database)
        {
            string mobile = Companies.Unique("6");
            Page page = await admin.Get("Employee.aspx?RowId=0");
            page = await admin.PostBack(page, Main + "cmdsave", new Dictionary<string, string>
            {
                [Main + "Txtempname"] = "Asha Rao", [Main + "Txtpaycode"] = "E101", [Main + "Txtcardno"] = "101",
                [Main + "TxtPhoneNo"] = mobile, [Main + "CboGender"] = "Female"
            });
            Assert.Equal("EmployeeList.aspx", page.Path, ignoreCase: true);
            // The employee's account in the master User_Info (user_type 0): no page makes one.
            Data.Table(Data.Master, "insert into User_Info(MobileNO,user_pwd,user_type,DB_number,Domain) values(@m,'EmpPw1',0,@d,@d)", ("@m", mobile), ("@d", database));
            Site site = new Site();
            page = await Companies.SignIn(site, mobile, "EmpPw1");
            Assert.Equal("EmployeeProfile.aspx", page.Path, ignoreCase: true);
            return (site, mobile);
        }

        // The employee master shows the brand, the employee and the footer; log out
        // ends the session, and its pages then send the visitor to the sign-in page.
        [Fact]
        public async Task EmployeeMasterShowsTheEmployeeAndLogsOut()
        {
            var (admin, database) = await Companies.AdminSession();
            var (site, mobile) = await EmployeeSession(admin, database);
            using (admin)
            using (site)
            {
                Page page = await site.Get("EmployeeProfile.aspx");
                Assert.Equal("TelreVo", page.TextOf("ctl00_lblbrand"));
                Assert.Equal("Welcome, " + mobile, page.TextOf("ctl00_lblprofile"));
                Assert.Equal("TelreVo attendance and HR", page.TextOf("ctl00_lblfotter"));
                Page loggedOut = await site.PostBack(page, null, null, "ctl00$lbllogout");
                Assert.Equal("default.aspx", loggedOut.Path, ignoreCase: true);
                Assert.Equal("Default.aspx", (await site.Get("EmployeeProfile.aspx")).Path, ignoreCase: true);
                // A page of the master posted back after the log out goes to the sign-in page too.
                Assert.Equal("Default.aspx", (await site.PostBack(page, null)).Path, ignoreCase: true);
            }
        }

        // The admin signs in with an OTP instead of the password: a wrong OTP (after
        // which the OTP sent no longer signs in) and an expired one are refused, a new OTP is sent
        // on request and signs in once.
        [Fact]
        public async Task AdminSignsInWithAMobileOtp()
        {
            var (admin, database) = await Companies.AdminSession();
            admin.Dispose();
            string mobile = database.Substring(2);
            using (Site site = new Site())
            {
                Page page = await site.Get("mobilelogin.aspx");
                page = await site.PostBack(page, "btn_process", new Dictionary<string, string> { ["txtmobile"] = mobile });
                page = await site.PostBack(page, null, null, "loginwithotp");
                Assert.Equal("otplogin.aspx", page.Path, ignoreCase: true);
                Assert.Equal(mobile, page.TextOf("lblmob"));

                string sent = Otp(mobile);
                Page wrong = await site.PostBack(page, "btn_process", Digits(sent == "000000" ? "111111" : "000000"));
                Assert.Equal("You have entered wrong OTP. Please resend OTP and try again!", wrong.TextOf("wrongpass"));
                Assert.Equal("You have entered wrong OTP. Please resend OTP and try again!", (await site.PostBack(page, "btn_process", Digits(sent))).TextOf("wrongpass"));
                Data.Table(Data.Master, "update User_Info set OTP_Validity=DATEADD(minute,-1,getdate()) where Mobileno=@m", ("@m", mobile));
                Page expired = await site.PostBack(page, "btn_process", Digits(Otp(mobile)));
                Assert.Equal("Verification OTP expired. Please try again!", expired.TextOf("wrongpass"));

                page = await site.PostBack(page, null, null, "LinkButton1");
                Assert.Equal("otplogin.aspx", page.Path, ignoreCase: true);
                string otp = Otp(mobile);
                Assert.Matches(@"^\d{6}$", otp);
                Page signedIn = await site.PostBack(page, "btn_process", Digits(otp));
                Assert.Equal("Welcome.aspx", signedIn.Path, ignoreCase: true);
                Assert.Equal("AccountExpireMessage1.aspx", (await site.Get("AccountExpireMessage1.aspx")).Path, ignoreCase: true);
                Page again = await site.PostBack(page, "btn_process", Digits(otp));
                Assert.Equal("You have entered wrong OTP. Please resend OTP and try again!", again.TextOf("wrongpass"));
            }
        }

        // The OTP the site keeps for a mobile number (it goes out by SMS, to a gateway written into the code).
        private static string Otp(string mobile)
        {
            return Data.Table(Data.Master, "select OTP_pwd from User_Info where Mobileno=@m", ("@m", mobile)).Rows[0][0].ToString();
        }

        private static Dictionary<string, string> Digits(string otp)
        {
            string[] boxes = { "first", "second", "third", "fourth", "fifth", "sixth" };
            return boxes.Select((box, i) => (box, i)).ToDictionary(b => b.box, b => otp[b.i].ToString());
        }

        // The checkout prices the company's package with the tax (18 %); a
        // dealer's coupon takes its 30 % off, an expired coupon none; paying goes on to the
        // payment page.
        [Fact]
        public async Task CheckoutPricesThePackageWithTaxAndCoupons()
        {
            string corporateId = await Companies.SignUpOnTheWeb("boss", "Secret1");
            // The vendor's price list and coupons: no page makes them.
            Data.Table(Data.Master, "if not exists (select 1 from Mst_CloudPrice where Total_User=10) insert into Mst_CloudPrice(Total_User,Amount,User_Des) values(10,1200,'10 Users')");
            int staff = Convert.ToInt32(Data.Table(corporateId, "select count(*) from mst_employee").Rows[0][0]);
            decimal price = Convert.ToDecimal(Data.Table(Data.Master, "select top 1 Amount from Mst_CloudPrice where Total_User>=@n order by Total_User", ("@n", staff)).Rows[0][0]);
            string coupon = Companies.Unique("D"), expired = Companies.Unique("X");
            Data.Table(Data.Master, "insert into couponcode(Couponcode,Type1,CreateTime,Endtime,Status) values(@c,'Dealer',getdate(),DATEADD(day,1,getdate()),0),"
                + " (@x,'Dealer',DATEADD(day,-2,getdate()),DATEADD(day,-1,getdate()),0)", ("@c", coupon), ("@x", expired));
            using (Site site = new Site())
            {
                Page page = await site.Get("RssPayment.aspx?loginname=" + corporateId + "&Tranid=1");
                Assert.Equal("RssPayment.aspx", page.Path, ignoreCase: true);
                Assert.Equal(corporateId, page.TextOf("lblAccountName"));
                Assert.Equal((price, price * 0.18m, price * 1.18m), Amounts(page));

                Page discounted = await site.PostBack(page, null, new Dictionary<string, string> { ["txtdiscountCode"] = coupon }, "txtdiscountCode");
                decimal net = price - price * 30 / 100;
                Assert.Equal((net, net * 0.18m, net * 1.18m), Amounts(discounted));
                Page late = await site.PostBack(page, null, new Dictionary<string, string> { ["txtdiscountCode"] = expired }, "txtdiscountCode");
                Assert.Equal((price, price * 0.18m, price * 1.18m), Amounts(late));

                Page pay = await site.PostBack(discounted, "btnpayment");
                Assert.Equal("MakePayment.aspx", pay.Path, ignoreCase: true);
            }
        }

        // The amount, tax and total the checkout shows.
        private static (decimal, decimal, decimal) Amounts(Page page)
        {
            return (decimal.Parse(page.TextOf("Label2")), decimal.Parse(page.TextOf("lblservicetax")), decimal.Parse(page.TextOf("lblpaidamount")));
        }

        // The vendor adds device serials that qualify for the free year, one by one
        // or from a CSV file; a serial already listed, or none, is not added.
        [Fact]
        public async Task VendorListsDeviceSerialsForTheFreeYear()
        {
            string serial = Companies.Unique("SN"), second = Companies.Unique("SN");
            using (Site site = new Site())
            {
                Page page = await site.Get("RSS.aspx");
                Page added = await site.PostBack(page, "Button1", new Dictionary<string, string> { ["txtserialno"] = serial, ["TxtRemark"] = "dealer stock" });
                Assert.Equal("New Serial Number Inserted in Database", Alert(added));
                Assert.Equal("dealer stock", Data.Table(Data.Master, "select Remark from DeviceList where DeviceSrno=@s", ("@s", serial)).Rows[0][0]);
                Assert.Equal("this Serial no Already in database", Alert(await site.PostBack(page, "Button1", new Dictionary<string, string> { ["txtserialno"] = serial })));
                Assert.Equal("Required Serial No", Alert(await site.PostBack(page, "Button1", new Dictionary<string, string> { ["txtserialno"] = " " })));

                Page uploaded = await site.PostBackWithFile(page, "UploadExl", null, "FileUpload1", "serials.csv", "Serial,Remark\r\n" + serial + ",again\r\n" + second + ",new\r\n");
                Assert.Equal("file successfully uploaded....", uploaded.TextOf("msg"));
                Assert.Contains(second, uploaded.Html);
                await site.PostBack(uploaded, "UploadExl0");
                Assert.Equal(1, Data.Table(Data.Master, "select count(*) from DeviceList where DeviceSrno=@s", ("@s", serial)).Rows[0][0]);
                Assert.Equal(1, Data.Table(Data.Master, "select count(*) from DeviceList where DeviceSrno=@s", ("@s", second)).Rows[0][0]);
            }
        }

        // Posts a page back with a file, as a browser sends a form with a file input (multipart).

        // A customer deletes its own account with its corporate id, user name and
        // password; a wrong password deletes nothing.
        [Fact]
        public async Task CustomerDeletesItsOwnAccount()
        {
            string corporateId = await Companies.SignUpOnTheWeb("boss", "Secret1");
            using (Site site = new Site())
            {
                Page page = await site.Get("DeleteAccount.aspx");
                Dictionary<string, string> account = new Dictionary<string, string> { ["txtcorporateid"] = corporateId, ["txtuserName"] = "boss", ["txtpassword"] = "nope" };
                Assert.Equal("invalid user Name Password !", Alert(await site.PostBack(page, "cmdsave", account)));
                Assert.Equal(1, Data.Table(Data.Master, "select count(*) from User_Info where Domain=@d", ("@d", corporateId)).Rows[0][0]);
                account["txtpassword"] = "Secret1";
                Assert.Equal("your account was successfully deleted  from Realtime Cloud!", Alert(await site.PostBack(page, "cmdsave", account)));
                Assert.Equal(0, Data.Table(Data.Master, "select count(*) from User_Info where Domain=@d", ("@d", corporateId)).Rows[0][0]);
            }
        }

        // An employee claims a conveyance amount; the claim is listed, dated today, as not approved.
        [Fact]
        public async Task EmployeeClaimsConveyance()
        {
            var (admin, database) = await Companies.AdminSession();
            var (site, _) = await EmployeeSession(admin, database);
            using (admin)
            using (site)
            {
                Page page = await site.Get("ConvenceClaimPage.aspx");
                await site.PostBack(page, Main + "Btnsave", new Dictionary<string, string> { [Main + "Txtconvenceheadname"] = "Taxi to client", [Main + "txtamount"] = "250" });
                DataRow claim = Data.Table(database, "select c.Remakr1, c.Amount from mst_convence_Register c, mst_employee e where c.Empid=e.Empid and e.EmpName='Asha Rao'").Rows[0];
                Assert.Equal(("Taxi to client", 250m), (claim[0].ToString(), Convert.ToDecimal(claim[1])));
                Assert.Matches("Taxi to client</td><td>250[.0]*</td><td>" + DateTime.Today.ToString("dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture) + "</td><td>Not Approved", (await site.Get("ConvenceClaimPage.aspx")).Html);
            }
        }

        // The expiry message for a signed-in user, whose log out ends the session;
        // without a session the page sends the visitor to the sign-in page.
        [Fact]
        public async Task ExpiryMessageLogsTheUserOut()
        {
            var (site, _) = await Companies.AdminSession();
            using (site)
            {
                Page page = await site.Get("AccountExpireMessage1.aspx");
                Assert.Equal("Your Account is Expire Please Renew Your Account", page.TextOf("lblmsg"));
                Assert.Equal("Default.aspx", (await site.PostBack(page, null, null, "LinkButton11111")).Path, ignoreCase: true);
                Assert.Equal("Default.aspx", (await site.Get("AccountExpireMessage1.aspx")).Path, ignoreCase: true);
            }
        }
    }
}
