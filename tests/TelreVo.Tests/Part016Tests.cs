using System;
using System.Net.Sockets;
using System.Threading.Tasks;
using Xunit;

namespace TelreVo.Tests
{
    /// <summary>Part 016: the RT-series device server page, which works only before 2026.</summary>
    public class Part016Tests
    {
        // The device server answers a device's connect and log queries ("0" for a
        // device not connected) and opens its device port (ServerPort 7788) only while
        // DateTime.Now.Year < 2026; from 2026 on the page answers nothing and the port stays shut.
        [Fact]
        public async Task DeviceServerWorksOnlyBefore2026()
        {
            bool open = DateTime.Now.Year < 2026;
            using (Site site = new Site())
            {
                Page page = await site.Get("Default.aspx?Devicesrno=RT" + Companies.Unique("") + "&Download_Newlog=RT1");
                Assert.Equal(open ? "00" : "", page.Html.Substring(0, page.Html.IndexOf('<')).Trim());
            }
            using (TcpClient device = new TcpClient())
            {
                bool listening = true;
                try
                {
                    await device.ConnectAsync("127.0.0.1", 7788);
                }
                catch (SocketException)
                {
                    listening = false;
                }
                Assert.Equal(open, listening);
            }
        }
    }
}
