using System;
using System.Collections.Concurrent;
using DoNetDrive.Core;
using DoNetDrive.Core.Connector.TCPServer;
using DoNetDrive.Protocol.Door8800;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace ObraTo
{
    /// <summary>
    /// The hardware service's start: copies the settings into the Database statics that the data
    /// layer reads, opens the TCP server the terminals dial into, and serves the controllers.
    /// </summary>
    public class Program
    {
        public static void Main(string[] args)
        {
            WebApplicationBuilder builder = WebApplication.CreateBuilder(new WebApplicationOptions { Args = args, ContentRootPath = AppContext.BaseDirectory });
            builder.Services.AddControllersWithViews().AddNewtonsoftJson();
            WebApplication app = builder.Build();

            IConfiguration config = app.Configuration;
            Database._WF_APPLICATION = config.GetConnectionString("SqlConnFkWeb");
            Database.domainName = config.GetConnectionString("domainName");
            Database.RealtimeAttendancepath = config.GetConnectionString("RealtimeAttendancepath");
            Database.RequiredSSL = int.Parse(config.GetConnectionString("RequiredSSL"));
            Database.serverIP = config.GetConnectionString("serverIP");
            Database.serverPort = config.GetConnectionString("serverPort");
            StartDeviceServer();

            app.UseExceptionHandler("/Home/Error");
            app.UseRouting();
            app.MapControllerRoute("default", "{controller=Home}/{action=Index}/{id?}");
            app.Run();
        }

        /// <summary>
        /// A terminal is known by the serial number in whatever it sends, and forgotten when its
        /// connection closes.
        /// </summary>
        private static void StartDeviceServer()
        {
            Database.mTCPClient = new ConcurrentDictionary<string, string>();
            ConnectorAllocator allocator = ConnectorAllocator.GetAllocator();
            allocator.TransactionMessage += (connector, data) =>
            {
                Database.mTCPClient[((Door8800Transaction)data).SN] = connector.GetKey();
            };
            allocator.ClientOffline += (sender, connector) =>
            {
                foreach (var item in Database.mTCPClient)
                {
                    if (item.Value == connector.GetKey())
                    {
                        Database.mTCPClient.TryRemove(item.Key, out _);
                    }
                }
            };
            allocator.OpenConnectorAsync(new TCPServerDetail(Database.serverIP, int.Parse(Database.serverPort)));
        }
    }
}
