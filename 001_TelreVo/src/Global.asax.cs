using System;
using System.Configuration;
using System.Web;

/// <summary>
/// The site's start: copies the settings into the Database statics that the pages, services and
/// attendance processing read, and loads the device families.
/// </summary>
public class Global : HttpApplication
{
    protected void Application_Start(object sender, EventArgs e)
    {
        ConnectionStringSettingsCollection config = ConfigurationManager.ConnectionStrings;
        Database._WF_APPLICATION = config["SqlConnFkWeb"].ConnectionString;
        Database.ismultiusers = config["ismultiusers"].ConnectionString;
        Database.domainName = config["domainName"].ConnectionString;
        Database.RealtimeAttendancepath = config["RealtimeAttendancepath"].ConnectionString;
        Database.RequiredSSL = int.Parse(config["RequiredSSL"].ConnectionString);
        Database.freesub_month = int.Parse(config["freesub_month"].ConnectionString);
        Database.freesub_employee = int.Parse(config["freesub_employee"].ConnectionString);
        Database.BrandName = config["CompanyName"].ConnectionString;
        Database.Emailid = config["email1"].ConnectionString;
        Database.Phoneno = config["Phoneno"].ConnectionString;
        Database.footer = config["Fotter"].ConnectionString;
        Database.logoimage = config["logoimage"].ConnectionString;
        Database.logoimagewhite = config["logoimagewhite"].ConnectionString;
        Database.whatsappdomainName = config["whatsappdomainName"].ConnectionString;
        WebSocketLoader.loaddevice();
    }
}

namespace ASP
{
    /// <summary>
    /// The application class under the name the pages' designer files give it.
    /// </summary>
    public class global_asax : Global
    {
    }
}
