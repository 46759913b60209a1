using System;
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
    }
}
