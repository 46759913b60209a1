using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

namespace TelreVo.Tests
{
    /// <summary>
    /// New companies, signed up through the site as their owners do, and their admins' sessions:
    /// each test works in a company of its own.
    /// </summary>
    public static class Companies
    {
        private static int counter;

        /// <summary>A number no other company of this run has (a mobile number, a corporate id).</summary>
        public static string Unique(string prefix)
        {
            return prefix + DateTime.Now.ToString("HHmmss") + Interlocked.Increment(ref counter).ToString("000");
        }

        /// <summary>Signs a new company up on signup.aspx; returns its corporate id (its database).</summary>
        public static async Task<string> SignUpOnTheWeb(string user, string password)
        {
            string corporateId = Unique("web");
            string email = corporateId + "@example.com";
            using (Site site = new Site())
            {
                Page page = await site.Get("signup.aspx");
                Assert.True(page.Status == HttpStatusCode.OK, page.Message);
                page = await site.PostBack(page, "Button2", new Dictionary<string, string>
                {
                    ["txtcompanyname"] = "Web Test Co", ["txtcompanyaddress"] = "1 Test Road",
                    ["txtemail"] = email, ["txtphone"] = Unique("5")
                });
                string otp = Regex.Match(Data.LastMail(email), @"\d{6}").Value;
                Page wrong = await site.PostBack(page, "verify", new Dictionary<string, string> { ["TextBox1"] = otp == "000000" ? "111111" : "000000" });
                Assert.Contains("Invalid OTP", wrong.Html);
                page = await site.PostBack(page, "verify", new Dictionary<string, string> { ["TextBox1"] = otp });
                page = await site.PostBack(page, "BtnLogin", new Dictionary<string, string>
                {
                    ["LoginName"] = corporateId, ["txtuid"] = user, ["txtpwd"] = password, ["txt_confirm_pass"] = password
                });
                Assert.True(page.Status == HttpStatusCode.OK, page.Message);
                Assert.Contains("versign();", page.Html);
            }
            return corporateId;
        }

        /// <summary>
        /// Signs a new company up with a mobile number (mobilelogin, the OTP, createpasswd) in this
        /// browser; returns the mobile number. Its database is "sk" + the number.
        /// </summary>
        public static async Task<string> SignUpByMobile(Site site, string password)
        {
            string mobile = Unique("5");
            Page page = await site.Get("mobilelogin.aspx");
            page = await site.PostBack(page, "btn_process", new Dictionary<string, string> { ["txtmobile"] = mobile });
            Assert.Equal("Login_OTP.aspx", page.Path, ignoreCase: true);
            // The OTP goes out by SMS, to the gateway written into the code (the outbox stands in for it).
            string sms = Data.Requests("&number=" + mobile + "&").LastOrDefault() ?? "no SMS to " + mobile;
            string otp = Regex.Match(sms, @"&text=(\d{6}) is your verification code for signup on Staff-Khata Cloud Attendance Software\. Do not share the details&route=7$").Groups[1].Value;
            Assert.True(otp.Length == 6, sms);
            Dictionary<string, string> digits = new Dictionary<string, string>();
            string[] boxes = { "first", "second", "third", "fourth", "fifth", "sixth" };
            for (int i = 0; i < 6; i++)
                digits[boxes[i]] = otp[i].ToString();
            page = await site.PostBack(page, "btn_process", digits);
            Assert.Equal("createpasswd.aspx", page.Path, ignoreCase: true);
            page = await site.PostBack(page, "btn_process", new Dictionary<string, string> { ["paswd"] = password, ["passwd"] = password });
            Assert.Contains("password successfully created", page.Html);
            return mobile;
        }

        /// <summary>Signs in with a mobile number and password (mobilelogin, verifypass); returns the page it lands on.</summary>
        public static async Task<Page> SignIn(Site site, string mobile, string password)
        {
            Page page = await site.Get("mobilelogin.aspx");
            page = await site.PostBack(page, "btn_process", new Dictionary<string, string> { ["txtmobile"] = mobile });
            Assert.Equal("verifypass.aspx", page.Path, ignoreCase: true);
            return await site.PostBack(page, "btn_process", new Dictionary<string, string> { ["paswd"] = password });
        }

        /// <summary>A browser signed in as the admin of a new company, on its dashboard; and the company's database.</summary>
        public static async Task<(Site Site, string Database)> AdminSession()
        {
            Site site = new Site();
            string mobile = await SignUpByMobile(site, "Secret1");
            Page page = await SignIn(site, mobile, "Secret1");
            Assert.Equal("Welcome.aspx", page.Path, ignoreCase: true);
            return (site, "sk" + mobile);
        }
    }
}
