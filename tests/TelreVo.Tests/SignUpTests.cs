using System.Data;
using System.Net;
using System.Threading.Tasks;
using Xunit;

namespace TelreVo.Tests
{
    public class SignUpTests
    {
        // A new company signs up on the web: the OTP mail (a wrong OTP refused), its
        // database built from DbScript.sql with the admin entered, and its master User_Info row.
        [Fact]
        public async Task CompanySignsUpOnTheWeb()
        {
            string corporateId = await Companies.SignUpOnTheWeb("boss", "Secret1");
            DataTable info = Data.Table(Data.Master, "select CompanyEmail from User_Info where Domain=@d", ("@d", corporateId));
            Assert.Equal(corporateId + "@example.com", info.Rows[0]["CompanyEmail"]);
            Assert.Equal("boss", Data.Table(corporateId, "select User_Login_Id from mst_user").Rows[0][0]);
            Assert.Equal("Web Test Co", Data.Table(corporateId, "select companyname from mst_company").Rows[0][0]);
        }

        // A company signs up with a mobile
        // number and an OTP, sets its password, and its admin signs in to the dashboard; a wrong
        // password is refused.
        [Fact]
        public async Task CompanySignsUpByMobileAndItsAdminSignsIn()
        {
            using (Site site = new Site())
            {
                string mobile = await Companies.SignUpByMobile(site, "Secret1");
                Page wrong = await Companies.SignIn(site, mobile, "nope");
                Assert.Contains("Invalid Password", wrong.Html);
                Page page = await Companies.SignIn(site, mobile, "Secret1");
                Assert.Equal("Welcome.aspx", page.Path, ignoreCase: true);
                Assert.True(page.Status == HttpStatusCode.OK, page.Message);
                Assert.Contains("DAYS REMAINING", page.Html);
                Assert.Equal(1, Data.Table("sk" + mobile, "select count(*) from mst_company").Rows[0][0]);
                // Its first user logs in from the app and its renewal is quoted.
                Assert.Equal("1", (await MobileApiTests.Call("LoginNew", ("loginname", "sk" + mobile), ("username", "admin"), ("pwd", "admin")))[0]);
                Page quote = await site.Get("CloudPayment.aspx?loginname=sk" + mobile);
                Assert.Equal("CloudPayment.aspx", quote.Path, ignoreCase: true);
                Assert.Equal("2360", quote.TextOf("lblpaidamount"));
            }
        }
    }
}
