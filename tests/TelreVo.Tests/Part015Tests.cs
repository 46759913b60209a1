using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;

namespace TelreVo.Tests
{
    /// <summary>Part 015: the vendor's back-office over all companies, and the partner portal.</summary>
    public class Part015Tests
    {
        private const string AdminPassword = "admin@123";

        private static readonly string Today = DateTime.Now.ToString("dd/MM/yyyy");

        // The texts of the page's alert('...') scripts.
        private static string Alerts(Page page)
        {
            return string.Join(" | ", Regex.Matches(page.Html, @"alert\('([^']*)'").Select(m => m.Groups[1].Value));
        }

        // The page's visible text, one space between words.

        // The text of the grid row that shows this corporate id.
        private static string Row(Page page, string domain)
        {
            Match row = Regex.Matches(page.Html, @"<tr\b.*?</tr>", RegexOptions.Singleline).FirstOrDefault(r => r.Value.Contains(">" + domain + "<"));
            return row == null ? null : Regex.Replace(WebUtility.HtmlDecode(Regex.Replace(row.Value, "<[^>]+>", " ")), @"\s+", " ").Trim();
        }

        // Clicks the link with this text in the grid row that shows rowText (its __doPostBack).
        private static Task<Page> ClickRowLink(Site site, Page page, string rowText, string linkText, string field = null, string value = null)
        {
            Match row = Regex.Matches(page.Html, @"<tr\b.*?</tr>", RegexOptions.Singleline).First(r => r.Value.Contains(">" + rowText + "<"));
            Match link = Regex.Match(WebUtility.HtmlDecode(row.Value), @"__doPostBack\('([^']*)','([^']*)'\)""[^>]*>" + Regex.Escape(linkText) + "</a>");
            Assert.True(link.Success, "no link " + linkText);
            Dictionary<string, string> fields = new Dictionary<string, string> { ["__EVENTTARGET"] = link.Groups[1].Value, ["__EVENTARGUMENT"] = link.Groups[2].Value };
            if (field != null)
                fields[field] = value;
            return site.PostBack(page, null, fields);
        }

        // Posts a back-office page back (its fields have plain names) with the given fields and button.
        private static Task<Page> Click(Site site, Page page, string button, params (string Name, string Value)[] fields)
        {
            return site.PostBack(page, button, fields.ToDictionary(f => f.Name, f => f.Value));
        }

        // A column of the company's master User_Info row ("select Active").
        private static string Column(string sql, string domain)
        {
            return Data.Table(Data.Master, sql + " from User_Info where Domain=@d", ("@d", domain)).Rows[0][0].ToString();
        }

        // The vendor's back-office signed in: its admin user is made by testing.aspx's Update
        // database (admin / admin@123, when the master database has none), then adminlogin.aspx.
        private static async Task<(Site Site, Page Dashboard)> BackOffice()
        {
            Site site = new Site();
            Page testing = await site.Get("testing.aspx");
            await Click(site, testing, "Button1");
            Page login = await site.Get("adminlogin.aspx");
            Page dashboard = await Click(site, login, "btnlogin", ("txtuser", "admin"), ("txtpwd", AdminPassword));
            Assert.Equal("admin.aspx", dashboard.Path, ignoreCase: true);
            return (site, dashboard);
        }

        // A new company (signed up by mobile); its corporate id.
        private static async Task<string> NewCompany()
        {
            (Site site, string domain) = await Companies.AdminSession();
            site.Dispose();
            return domain;
        }

        // The back-office sign-in: a wrong password is refused; the dashboard
        // lists the new company, blocks and unblocks it, and updates its account (date, months,
        // users); the update needs a corporate id; Delete removes the company.
        [Fact]
        public async Task DashboardBlocksAndUpdatesAnAccount()
        {
            string domain = await NewCompany();
            using (Site other = new Site())
            {
                Page login = await other.Get("adminlogin.aspx");
                Page wrong = await Click(other, login, "btnlogin", ("txtuser", "admin"), ("txtpwd", "nope"));
                Assert.Contains("Login Id Or Password does not exist !", wrong.Text);
            }
            (Site site, Page page) = await BackOffice();
            using (site)
            {
                Assert.Contains(domain + " " + Today, Row(page, domain));
                Assert.Contains("Active", Row(page, domain));
                Assert.Equal(HttpStatusCode.OK, (await Click(site, page, "Button3", ("TextBox3", ""), ("TextBox4", ""))).Status);
                page = await ClickRowLink(site, page, domain, "Block / Unblock");
                Assert.Equal("0", Column("select Active", domain));
                Assert.Contains("Block", Row(page, domain));
                page = await ClickRowLink(site, page, domain, "Block / Unblock");
                Assert.Equal("1", Column("select Active", domain));

                Page updated = await Click(site, page, "Button2", ("TextBox1", domain), ("TextBox2", "25"), ("DropDownList9", "24"), ("TxtPunchDate", "01/11/2026"));
                Assert.Contains("Account Update Successfully", Alerts(updated));
                Assert.Equal("2026-11-01/24/25", Data.Table(Data.Master, "select On_Date, freesub_month, users from User_Info where Domain=@d", ("@d", domain))
                    .AsEnumerable().Select(r => ((DateTime)r[0]).ToString("yyyy-MM-dd") + "/" + r[1] + "/" + r[2]).Single());
                Page missing = await Click(site, page, "Button2", ("TextBox1", ""), ("TextBox2", "25"));
                Assert.Contains("Required Corporate ID", Alerts(missing));

                // Delete drops the company's database and its master User_Info row.
                Page deleted = await ClickRowLink(site, page, domain, "Delete");
                Assert.Contains(domain + " Domain Delete Successfully", deleted.Text);
                Assert.Equal(0, Data.Table(Data.Master, "select count(*) from User_Info where Domain=@d", ("@d", domain)).Rows[0][0]);
                Assert.Throws<Microsoft.Data.SqlClient.SqlException>(() => Data.Table(domain, "select count(*) from mst_company"));
            }
        }

        // An account whose year runs out within the dates (its date set
        // a year back on the dashboard) is on the expiring lists of User.aspx (Admin_User) and
        // ExpireAccount; a new account is on ExpireAccount's list of accounts created in the range.
        [Fact]
        public async Task ExpiringAccountsAreListed()
        {
            string expiring = await NewCompany();
            string created = await NewCompany();
            (Site site, Page dashboard) = await BackOffice();
            using (site)
            {
                string yearAgo = DateTime.Today.AddYears(-1).ToString("dd/MM/yyyy");
                await Click(site, dashboard, "Button2", ("TextBox1", expiring), ("TextBox2", "10"), ("DropDownList9", "12"), ("TxtPunchDate", yearAgo));

                Page user = await site.Get("Admin_User.aspx");
                user = await Click(site, user, "Button1", ("txtfromdate", Today), ("txttodate", Today));
                Assert.Contains(expiring + " " + yearAgo, Row(user, expiring));
                Assert.Null(Row(user, created));

                Page expire = await site.Get("ExpireAccount.aspx");
                Page due = await Click(site, expire, "Button1", ("txtfromdate", Today), ("txttodate", Today));
                Assert.Contains(expiring, Row(due, expiring));
                Assert.Null(Row(due, created));
                Page fresh = await Click(site, expire, "Button2", ("txtfromdate", Today), ("txttodate", Today));
                Assert.Contains(created, Row(fresh, created));
            }
        }

        // Today's sign-ups show the new account with its partner and expiry; Delete
        // account marks it deleted (Active 2).
        [Fact]
        public async Task DailyAccountsListAndSoftDelete()
        {
            string domain = await NewCompany();
            (Site site, _) = await BackOffice();
            using (site)
            {
                Page page = await site.Get("ViewDailyAccount.aspx");
                Assert.Contains(domain, Row(page, domain));
                Assert.Contains(DateTime.Today.AddMonths(1).ToString("dd/MM/yyyy"), Row(page, domain));
                Page deleted = await Click(site, page, "Button4", ("TxtCorporateid", domain));
                Assert.Contains("Account Deleted Successfully", Alerts(deleted));
                Assert.Equal("2", Column("select Active", domain));
            }
        }

        // Asking free accounts for e-mail and phone verification flags a new (free)
        // account and leaves one renewed on another date alone.
        [Fact]
        public async Task FreeAccountsAreFlaggedForVerification()
        {
            string free = await NewCompany();
            string renewed = await NewCompany();
            (Site site, Page dashboard) = await BackOffice();
            using (site)
            {
                await Click(site, dashboard, "Button2", ("TextBox1", renewed), ("TextBox2", "10"), ("DropDownList9", "12"), ("TxtPunchDate", "01/11/2026"));
                Page page = await site.Get("Admin_test.aspx");
                Page done = await Click(site, page, "Btn_set_Verification");
                Assert.Contains("Message:  Process Complete", Alerts(done));
                Assert.Equal("1", Column("select PaymentMode", free));
                Assert.Equal("", Column("select PaymentMode", renewed));
                // A free account of more than five users with a partner is on the list of recent free accounts.
                Data.Table(Data.Master, "insert into PelviTixSupportList(CompanyName) values('Partner Six'); update User_Info set totaluser=6, Partnerid=SCOPE_IDENTITY() where Domain=@d", ("@d", free));
                Assert.Contains(free, Row(await Click(site, page, "Button2"), free));
            }
        }

        // A manual payment renews the account (users, date, twelve months, active)
        // and mails the accounts office; an unknown corporate id is refused.
        [Fact]
        public async Task ManualPaymentRenewsTheAccount()
        {
            string domain = await NewCompany();
            (Site site, _) = await BackOffice();
            using (site)
            {
                Page page = await site.Get("Account.aspx");
                (string, string)[] payment = { ("Textnumberofuser", "40"), ("TxtPunchDate", Today), ("Textinvoice", "INV-7"), ("Textamount", "4800"),
                    ("Textcustomername", "Ann Buyer"), ("Textcustomerephone", "5550001"), ("Textcustomeremail", "ann@example.com"), ("txtuserName", "vendor") };
                Page unknown = await Click(site, page, "Button1", payment.Append(("Textcorprateid", domain + "x")).ToArray());
                Assert.Contains("Message: this Corporate id not found in Database", Alerts(unknown));
                Page renewed = await Click(site, page, "Button1", payment.Append(("Textcorprateid", domain)).ToArray());
                Assert.Contains("Corporate id :" + domain + " Renew done", renewed.Text);
                Assert.Equal(DateTime.Today + "/40/12/1", Data.Table(Data.Master, "select On_Date, users, freesub_month, Active from User_Info where Domain=@d", ("@d", domain))
                    .AsEnumerable().Select(r => r[0] + "/" + r[1] + "/" + r[2] + "/" + r[3]).Single());
                Assert.Contains("Corporate id : " + domain, Data.LastMail("accounts@vendor.example"));
            }
        }

        // The corporate ids of an uploaded CSV are listed and their accounts marked
        // deleted.
        [Fact]
        public async Task AccountsOfAnUploadedListAreDeleted()
        {
            string domain = await NewCompany();
            (Site site, _) = await BackOffice();
            using (site)
            {
                Page page = await site.Get("AccountDeleteRequest.aspx");
                Dictionary<string, string> form = page.Fields();
                form["DropDownList1"] = ",";
                form["UploadExl"] = "Upload";
                using (HttpClient client = new HttpClient(new HttpClientHandler { CookieContainer = site.Cookies }))
                using (MultipartFormDataContent body = new MultipartFormDataContent())
                {
                    foreach (KeyValuePair<string, string> field in form)
                        body.Add(new StringContent(field.Value), field.Key);
                    body.Add(new ByteArrayContent(Encoding.UTF8.GetBytes("Corporateid,Reason\r\n" + domain + ",closed\r\n")), "FileUpload1", "delete.csv");
                    using (HttpResponseMessage response = await client.PostAsync(page.Url, body))
                        page = await Page.Read(response);
                }
                Assert.Contains("file successfully uploaded....", page.Text);
                Assert.Contains(domain + " closed", Row(page, domain));
                page = await Click(site, page, "UploadExl0");
                Assert.Contains("update Complete", page.Text);
                Assert.Equal("2", Column("select Active", domain));
            }
        }

        // The six user-count prices are saved; a missing price is refused.
        [Fact]
        public async Task PricesAreSaved()
        {
            (Site site, _) = await BackOffice();
            using (site)
            {
                Page page = await site.Get("ManagePriceCollection.aspx");
                List<(string, string)> prices = new List<(string, string)>();
                for (int i = 1; i <= 6; i++)
                {
                    prices.Add(("txtDefineUserCount" + i, (i * 10).ToString()));
                    prices.Add(("txtPrice" + i, (i * 1000 + 1).ToString()));
                }
                Page missing = await Click(site, page, "Button2", prices.Select(p => p.Item1 == "txtPrice4" ? (p.Item1, "") : p).ToArray());
                Assert.Contains("Required price", Alerts(missing));
                Page saved = await Click(site, page, "Button2", prices.ToArray());
                Assert.Contains("Message-Price Updated Done", Alerts(saved));
                DataRow row = Data.Table(Data.Master, "select UserDefine1, Amount1, UserDefine6, Amount6 from Mst_PriceCollectionManage").Rows.Cast<DataRow>().Single();
                Assert.Equal("10/1001/60/6001", row[0] + "/" + Convert.ToInt32(row[1]) + "/" + row[2] + "/" + Convert.ToInt32(row[3]));
                Page shown = await site.Get("ManagePriceCollection.aspx");
                Assert.Equal("6001.00", shown.Control("txtPrice6")["value"]);
                // A price that is no number fails the save and leaves the stored prices as they were.
                await Click(site, page, "Button2", prices.Select(p => p.Item1 == "txtPrice6" ? (p.Item1, "six") : p).ToArray());
                Assert.Equal(6001, Convert.ToInt32(Data.Table(Data.Master, "select Amount6 from Mst_PriceCollectionManage").Rows.Cast<DataRow>().Single()[0]));
            }
        }

        // A company's WhatsApp-service request (sent from its SMS settings page) is
        // listed in the back-office, which saves a remark on it.
        [Fact]
        public async Task WhatsappRequestGetsARemark()
        {
            (Site company, string domain) = await Companies.AdminSession();
            string number = domain.Substring(2);
            using (company)
            {
                Page sms = await company.Get("Sms_Config.aspx");
                Page sent = await company.PostBack(sms, "ctl00$MainContent$BtnSendRequest", new Dictionary<string, string>
                {
                    ["ctl00$MainContent$txtcompanyname"] = "Shop " + number, ["ctl00$MainContent$txtpersonname"] = "Ravi",
                    ["ctl00$MainContent$txtnumber"] = number, ["ctl00$MainContent$txtemailadd"] = "ravi@example.com",
                    ["ctl00$MainContent$txtaddress"] = "1 Main Road", ["ctl00$MainContent$txtcorporateid"] = domain,
                    // The page's radio group has none checked; Mono's event validation wants one posted.
                    ["ctl00$MainContent$mode"] = "ChkActive"
                });
                Assert.True(sent.Status == HttpStatusCode.OK, sent.Message);
            }
            (Site site, _) = await BackOffice();
            using (site)
            {
                Page page = await site.Get("Whatsapp_Req.aspx");
                Assert.Contains("Shop " + number + " Ravi " + number + " 1 Main Road " + domain, page.Text);
                page = await ClickRowLink(site, page, number, "Edit");
                string box = Regex.Match(page.Html, @"name=""([^""]*txtempid)""").Groups[1].Value;
                page = await ClickRowLink(site, page, number, "Update", box, "called back");
                Assert.Equal("called back", Data.Table(Data.Master, "select Remark from Whatsapp_Request where Corporateid=@d", ("@d", domain)).Rows[0][0]);
            }
        }

        // A partner signs in (a wrong password refused), takes on a new
        // company by renewing it, sees it among its customers, and changes its password (a wrong
        // old one refused).
        [Fact]
        public async Task PartnerRenewsACustomerAndChangesPassword()
        {
            string domain = await NewCompany();
            // Partners are entered by the vendor in PelviTixSupportList; no page makes them.
            int partner = int.Parse(Companies.Unique("7").Substring(0, 9));
            Data.Table(Data.Master, "SET IDENTITY_INSERT PelviTixSupportList ON; insert into PelviTixSupportList(PartnerId,CompanyName,PersonName,Email,Pwd,Engineer1Mobile) values(@p,'Partner Seven','P Seven','p7@partner.example','p7pass','5557015'); SET IDENTITY_INSERT PelviTixSupportList OFF",
                ("@p", partner));
            using (Site site = new Site())
            {
                Page login = await site.Get("partnerlogin.aspx");
                Page wrong = await Click(site, login, "btnlogin", ("txtpartnerid", partner.ToString()), ("txtpwd", "nope"));
                Assert.Contains("Partner id Or Password does not exist !", wrong.Text);
                Page board = await Click(site, login, "btnlogin", ("txtpartnerid", partner.ToString()), ("txtpwd", "p7pass"));
                Assert.Equal("Partner_Board.aspx", board.Path, ignoreCase: true);
                Assert.Contains("Partner Seven", board.Text);
                Assert.Null(Row(board, domain));

                await Click(site, board, "Button3", ("TextBox1", domain));
                Assert.Equal(partner.ToString(), Column("select Partnerid", domain));
                board = await site.Get("Partner_Board.aspx");
                Assert.Contains(domain + " " + Today, Row(board, domain));

                Page password = await site.Get("C_pwd.aspx");
                Assert.Contains("Message:Invalid Old Password", Alerts(await Click(site, password, "Button1", ("TextBox1", "nope"), ("TextBox2", "p7new"))));
                await Click(site, password, "Button1", ("TextBox1", "p7pass"), ("TextBox2", "p7new"));
                Assert.Equal("p7new", Data.Table(Data.Master, "select Pwd from PelviTixSupportList where PartnerId=@p", ("@p", partner)).Rows[0][0]);
            }
        }

        // The vendor admin changes the back-office password (a wrong old one is
        // refused, and so is another back-office user's; that user keeps its own) and signs in with the new one; the test
        // puts the old one back.
        [Fact]
        public async Task BackOfficePasswordIsChanged()
        {
            (Site site, _) = await BackOffice();
            using (site)
            {
                Data.Table(Data.Master, "insert into Mst_user(UserName,User_pwd) values('support','Support9')");
                Page page = await site.Get("ChangePwd.aspx");
                Assert.Contains("Message:Invalid Old Password", Alerts(await Click(site, page, "Button1", ("TextBox1", "nope"), ("TextBox2", "Vendor2"))));
                Assert.Contains("Message:Invalid Old Password", Alerts(await Click(site, page, "Button1", ("TextBox1", "Support9"), ("TextBox2", "Vendor2"))));
                Page changed = await Click(site, page, "Button1", ("TextBox1", AdminPassword), ("TextBox2", "Vendor2"));
                Assert.Contains("Message: Password Update Successfully", Alerts(changed));
                try
                {
                    Assert.Equal("Support9", Data.Table(Data.Master, "select User_pwd from Mst_user where UserName='support'").Rows[0][0]);
                    using (Site again = new Site())
                    {
                        Page login = await again.Get("adminlogin.aspx");
                        Assert.Contains("does not exist", (await Click(again, login, "btnlogin", ("txtuser", "admin"), ("txtpwd", AdminPassword))).Text);
                        Assert.Equal("admin.aspx", (await Click(again, login, "btnlogin", ("txtuser", "admin"), ("txtpwd", "Vendor2"))).Path, ignoreCase: true);
                    }
                }
                finally
                {
                    await Click(site, await site.Get("ChangePwd.aspx"), "Button1", ("TextBox1", "Vendor2"), ("TextBox2", AdminPassword));
                    Data.Table(Data.Master, "delete from Mst_user where UserName='support'");
                }
            }
        }
    }
}
