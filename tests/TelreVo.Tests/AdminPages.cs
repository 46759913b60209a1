using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace TelreVo.Tests
{
    /// <summary>
    /// The admin's content pages (under the master page, fields named ctl00$MainContent$&lt;ID&gt;) as
    /// parts 007 and 008 drive them.
    /// </summary>
    internal static class AdminPages
    {
        // Adds an employee on Employee.aspx as the admin does; returns its id.
        public static async Task<int> AddEmployee(Site site, string db, string name, string code, string phone = "", string email = "")
        {
            Page page = await site.Get("Employee.aspx?RowId=0");
            await Click(site, page, "cmdsave", new Dictionary<string, string>
            {
                ["Txtempname"] = name, ["Txtpaycode"] = code, ["Txtcardno"] = code, ["CboGender"] = "Male", ["TxtDOJ"] = "01/01/2020", ["TxtPhoneNo"] = phone, ["TxtEmailAddress"] = email
            });
            return Convert.ToInt32(Data.Table(db, "select EmpId from Mst_Employee where EmpCode=@c", ("@c", code)).Rows[0][0]);
        }

        // The employee signed in on the site with his mobile number. No page of the site gives an
        // employee a login (the mobile app's own sign-up does), so his login row is written as the
        // master database keeps it.
        public static async Task<Site> EmployeeSession(string db, string phone)
        {
            Data.Table(Data.Master, "insert into User_Info(MobileNO, user_pwd, user_type, DB_number, Domain, Active) values (@m, 'Emp1', 0, @d, @d, 1)", ("@m", phone), ("@d", db));
            Site site = new Site();
            Page page = await Companies.SignIn(site, phone, "Emp1");
            Assert.Equal("EmployeeProfile.aspx", page.Path, ignoreCase: true);
            return site;
        }

        // Fields of the content page are named ctl00$MainContent$<ID>.
        public static Dictionary<string, string> Named(IDictionary<string, string> values)
        {
            return (values ?? new Dictionary<string, string>()).ToDictionary(v => Name(v.Key), v => v.Value);
        }

        public static string Name(string id)
        {
            return id.StartsWith("ctl00$") ? id : "ctl00$MainContent$" + id;
        }

        public static Task<Page> Click(Site site, Page page, string button, IDictionary<string, string> values = null)
        {
            return site.PostBack(page, Name(button), Named(values));
        }

        // Posts the form with a file, as a browser's file field sends it.
        public static Task<Page> Upload(Site site, Page page, string button, string fileField, string fileName, string content, IDictionary<string, string> values = null)
        {
            return site.PostBackWithFile(page, Name(button), Named(values), Name(fileField), fileName, content);
        }
    }
}
