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
        // The sign-in page shows its form (user name, password, sign in), or, where the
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

        // The local edition (scripts/test starts it,
        // on fresh data, at TELREVO_LOCAL_URL): with no registration it sends the visitor to the licence
        // page, whose free year starts the licence; then loginnew signs the installation's user in, in
        // Arabic (App_Data/Arabic.xml's labels; a report chosen on Master.aspx opens in the Arabic
        // viewer), and Update database runs on the installation's database; an employee added and
        // edited there signs in with his password, in Chinese and in Arabic, and his daily report
        // opens in that language's viewer.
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

                // An employee is added, then edited (his password, his code, stays).
                page = await AdminPages.Click(site, await site.Get(new Uri(local, "Employee.aspx?RowId=0").ToString()), "cmdsave", new Dictionary<string, string>
                {
                    ["Txtempname"] = "Li Wei", ["Txtpaycode"] = "L01", ["Txtcardno"] = "L01", ["CboGender"] = "Male", ["TxtDOJ"] = "01/01/2020"
                });
                Assert.Equal("EmployeeList.aspx", page.Path, ignoreCase: true);
                page = await site.Get(new Uri(local, "Employee.aspx?RowId=" + Data.Table("telrevolocal", "select EmpId from mst_employee where EmpCode='L01'").Rows[0][0]).ToString());
                page = await AdminPages.Click(site, page, "cmdsave", new Dictionary<string, string> { ["Txtempname"] = "Li Wei Chen" });
                Assert.Equal("EmployeeList.aspx", page.Path, ignoreCase: true);
            }
            // The employee signs in at loginnew with his code and password, and his daily report
            // (Emp_Daily) opens in the viewer of his language.
            foreach ((string language, string viewer) in new[] { ("Chiness", "ReportViewer_Chinese.aspx"), ("Arabic", "Arabic_ReportViewer.aspx") })
                using (Site employee = new Site())
                {
                    Page page = await employee.Get(new Uri(local, "loginnew.aspx").ToString());
                    page = await employee.PostBack(page, "Button1", new Dictionary<string, string> { ["TextBox2"] = "L01", ["TextBox3"] = "L01", ["ddlLanguage"] = language });
                    Assert.Equal("EmployeeProfile.aspx", page.Path, ignoreCase: true);
                    page = await employee.Get(new Uri(local, "Emp_Daily.aspx").ToString());
                    page = await employee.PostBack(page, "ctl00$body$cmdShowReport", new Dictionary<string, string> { ["ctl00$body$report"] = "optattendence" });
                    Assert.Equal(viewer, page.Path, ignoreCase: true);
                    Assert.Contains("L01 L01 Li Wei Chen Li Wei Chen", page.Text);
                }
        }
    }
}
