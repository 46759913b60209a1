using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Linq;
using Xunit;

namespace TelreVo.Tests
{
    /// <summary>The mobile app's API (Android_New.asmx), called as the app calls it: plain HTTP POST.</summary>
    public class MobileApiTests
    {
        internal static async Task<string[]> Call(string method, params (string Name, string Value)[] arguments)
        {
            using (Site site = new Site())
            {
                Page page = await site.Post("Android_New.asmx/" + method, arguments.Select(a => new KeyValuePair<string, string>(a.Name, a.Value)));
                Assert.True(page.Status == System.Net.HttpStatusCode.OK, page.Message);
                return XDocument.Parse(page.Html).Root.Elements().Select(e => e.Value).ToArray();
            }
        }

        // A company's admin logs in from the app with the corporate id; a wrong
        // password and an unknown corporate id are refused.
        [Fact]
        public async Task AdminLogsInFromTheApp()
        {
            string corporateId = await Companies.SignUpOnTheWeb("boss", "Secret1");
            string[] login = await Call("LoginNew", ("loginname", corporateId), ("username", "boss"), ("pwd", "Secret1"));
            Assert.Equal("1", login[0]);
            Assert.Equal("Admin", login[1]);
            string[] wrong = await Call("LoginNew", ("loginname", corporateId), ("username", "boss"), ("pwd", "nope"));
            Assert.NotEqual("1", wrong[0]);
            string[] unknown = await Call("LoginNew", ("loginname", corporateId + "x"), ("username", "boss"), ("pwd", "Secret1"));
            Assert.Equal("Sorry, this corporate id not found in our Database!", unknown[6]);
        }
    }
}
