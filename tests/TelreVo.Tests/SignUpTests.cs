using System;
using System.Collections.Generic;
using System.Data;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;

namespace TelreVo.Tests
{
    public class SignUpTests
    {
        private static string Unique(string prefix)
        {
            return prefix + DateTime.Now.ToString("HHmmssfff");
        }

        // Job J010-01: a new company signs up on the web: the OTP mail (a wrong OTP refused), its
        // database built from DbScript.sql with the admin entered, and its master User_Info row.
        [Fact]
        public async Task CompanySignsUpOnTheWeb()
        {
            string corporateId = await SignUpOnTheWeb("boss", "Secret1");
            DataTable info = Data.Table(Data.Master, "select CompanyEmail from User_Info where Domain=@d", ("@d", corporateId));
            Assert.Equal(corporateId + "@example.com", info.Rows[0]["CompanyEmail"]);
            DataTable admin = Data.Table(corporateId, "select User_Login_Id from mst_user");
            Assert.Equal("boss", admin.Rows[0]["User_Login_Id"]);
            Assert.Equal("Web Test Co", Data.Table(corporateId, "select companyname from mst_company").Rows[0][0]);
        }

        /// <summary>Signs a new company up on signup.aspx as its owner does; returns its corporate id.</summary>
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
                    ["txtemail"] = email, ["txtphone"] = "555" + DateTime.Now.ToString("HHmmssf")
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

        // Jobs J003-03/04/05 and the dashboard (J004 welcome): a company signs up with a mobile
        // number and an OTP, sets its password, and its admin signs in to the dashboard; a wrong
        // password is refused.
        [Fact]
        public async Task CompanySignsUpByMobileAndItsAdminSignsIn()
        {
            string mobile = "5559" + DateTime.Now.ToString("HHmmssf");
            using (Site site = new Site())
            {
                Page page = await site.Get("mobilelogin.aspx");
                page = await site.PostBack(page, "btn_process", new Dictionary<string, string> { ["txtmobile"] = mobile });
                Assert.Equal("Login_OTP.aspx", page.Path, ignoreCase: true);
                string otp = Data.Table(Data.Master, "select OTP_pwd from User_Info where Mobileno=@m", ("@m", mobile)).Rows[0][0].ToString();
                Dictionary<string, string> digits = new Dictionary<string, string>();
                string[] boxes = { "first", "second", "third", "fourth", "fifth", "sixth" };
                for (int i = 0; i < 6; i++)
                    digits[boxes[i]] = otp[i].ToString();
                page = await site.PostBack(page, "btn_process", digits);
                Assert.Equal("createpasswd.aspx", page.Path, ignoreCase: true);
                page = await site.PostBack(page, "btn_process", new Dictionary<string, string> { ["paswd"] = "Secret1", ["passwd"] = "Secret1" });
                Assert.Contains("password successfully created", page.Html);

                page = await site.Get("mobilelogin.aspx");
                page = await site.PostBack(page, "btn_process", new Dictionary<string, string> { ["txtmobile"] = mobile });
                Assert.Equal("verifypass.aspx", page.Path, ignoreCase: true);
                Page wrong = await site.PostBack(page, "btn_process", new Dictionary<string, string> { ["paswd"] = "nope" });
                Assert.Contains("Invalid Password", wrong.Html);
                page = await site.PostBack(page, "btn_process", new Dictionary<string, string> { ["paswd"] = "Secret1" });
                Assert.Equal("Welcome.aspx", page.Path, ignoreCase: true);
                Assert.True(page.Status == HttpStatusCode.OK, page.Message);
                Assert.Contains("DAYS REMAINING", page.Html);
            }
        }
    }
}
