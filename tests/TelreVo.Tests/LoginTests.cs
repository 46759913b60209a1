using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using Xunit;

namespace TelreVo.Tests
{
    public class LoginTests
    {
        // Job: the sign-in page shows its form (user name, password, sign in), or, where the
        // licence check finds no days left, sends the visitor to the licence page.
        [Fact]
        public async Task LoginPageShowsTheSignInForm()
        {
            using (Site site = new Site())
            {
                Page page = await site.Get("loginnew.aspx");
                if (page.Path.Equals("licence.aspx", StringComparison.OrdinalIgnoreCase))
                    return;
                Assert.True(page.Status == HttpStatusCode.OK, page.Status + ": " + page.Message);
                Assert.NotNull(page.Control("TextBox2"));
                Assert.Equal("password", page.Control("TextBox3")["type"]);
                Assert.Equal("Sign in", page.Buttons()["Button1"]);
                Assert.Contains("__VIEWSTATE", page.Fields().Keys);
            }
        }

        // Jobs J013-01, J003-01, J003-02, J014-14, J008-01 in the local edition (scripts/test starts it,
        // on fresh data, at TELREVO_LOCAL_URL): with no registration it sends the visitor to the licence
        // page, whose free year starts the licence; then loginnew signs the installation's user in, in
        // Arabic (App_Data/Arabic.xml's labels; a report chosen on Master.aspx opens in the Arabic
        // viewer), and Update database runs on the installation's database.
        [Fact]
        public async Task LocalEditionRegistersItsFreeYearThenSignsIn()
        {
            Uri local = new Uri(Environment.GetEnvironmentVariable("TELREVO_LOCAL_URL") ?? "http://127.0.0.1:8081/");
            using (Site site = new Site())
            {
                Page page = await site.Get(new Uri(local, "loginnew.aspx").ToString());
                Assert.Equal("licence.aspx", page.Path, ignoreCase: true);
                Assert.Contains("days :-1", page.TextOf("Lblsub"));
                page = await site.PostBack(page, "Button1", new Dictionary<string, string>
                {
                    ["txtCompanyName"] = "Local Test Co", ["txtaddress"] = "1 Test Road", ["txtphoneno"] = "5550100", ["txtEmail"] = "local@example.com"
                });
                Assert.Contains("Successfully Register", page.Html);
                page = await site.Get(new Uri(local, "loginnew.aspx").ToString());
                Assert.Equal("loginnew.aspx", page.Path, ignoreCase: true);
                Page updated = await site.PostBack(page, "Button2");
                Assert.True(updated.Status == HttpStatusCode.OK, updated.Message);
                page = await site.PostBack(page, "Button1", new Dictionary<string, string> { ["TextBox2"] = "admin", ["TextBox3"] = "admin", ["ddlLanguage"] = "Arabic" });
                Assert.Equal("Welcome.aspx", page.Path, ignoreCase: true);
                DataSet arabic = new DataSet();
                arabic.ReadXml(Path.Combine(Part005Tests.SiteFolder(), "App_Data", "Arabic.xml"));
                page = await site.Get(new Uri(local, "Master.aspx").ToString());
                Assert.Equal(arabic.Tables["Realtimesite"].Rows[0]["txtDashboard"].ToString(), page.TextOf("ctl00_txtDashboard"));
                Assert.Equal(arabic.Tables["Master"].Rows[0]["lblMasterReport"].ToString(), page.TextOf("ctl00_MainContent_lblMasterReport"));
                page = await AdminPages.Click(site, page, "cmdsave", new Dictionary<string, string> { ["master"] = "optDepartment" });
                Assert.Equal("Arabic_ReportViewer.aspx", page.Path, ignoreCase: true);
                Assert.Matches(@"DepartmentReport .* General ", page.Text);
            }
        }
    }
}
