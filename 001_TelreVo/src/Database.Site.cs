using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using Microsoft.Win32;
using DoNetDrive.Protocol.Fingerprint.Test;

/// <summary>
/// The members of Database that the site's pages and services use beside those of the shared
/// Database.cs: the company look-up cache, the licence days, branding and date helpers.
/// </summary>
public partial class Database
{
    /// <summary>
    /// Login name (User_Info.Domain) to the company's connection string, filled on first use.
    /// </summary>
    public static Dictionary<string, string> Connectionstrings = new Dictionary<string, string>();

    public static string BrandName = "";
    public static string Emailid = "";
    public static string Phoneno = "";
    public static string footer = "";
    public static string logoimage = "";
    public static string logoimagewhite = "";
    public static string whatsappdomainName = "";
    public static string companynameforlic = "";

    public static DataTable ExecuteDataTable(string connectionString, string commandtext)
    {
        return ExecuteDataTable(connectionString, commandtext, null);
    }

    public static DataTable ExecuteTextDataTable(string connectionString, string commandtext, SqlParameter[] commandParameter)
    {
        DataTable table = new DataTable();
        using (SqlConnection conn = new SqlConnection(connectionString))
        using (SqlCommand command = new SqlCommand(commandtext, conn))
        {
            command.CommandTimeout = 5000000;
            if (commandParameter != null)
            {
                command.Parameters.AddRange(commandParameter);
            }
            new SqlDataAdapter(command).Fill(table);
            command.Parameters.Clear();
        }
        return table;
    }

    /// <summary>
    /// The company's connection string from the master User_Info, kept in Connectionstrings.
    /// </summary>
    public static string getconstring(string loginname, string masterConnection)
    {
        string constr = "";
        if (Connectionstrings.TryGetValue(loginname.Trim(), out constr))
        {
            return constr;
        }
        DataTable dt = ExecuteTextDataTable(masterConnection, "Select SQLconstr from User_Info where Domain=@Domain", new SqlParameter[] { new SqlParameter("@Domain", loginname.Trim()) });
        if (dt.Rows.Count > 0)
        {
            constr = dt.Rows[0]["SQLconstr"].ToString();
            Connectionstrings[loginname.Trim()] = constr;
        }
        return constr;
    }

    /// <summary>
    /// Days left on a cloud company's subscription, counted as the services count them: free
    /// accounts (Account_type 0) get 32 days a month, paid ones 31, from On_Date. Without a price
    /// list, or for a company not signed up yet, the trial that sign-up grants lies ahead.
    /// </summary>
    public static double Liccheck(string loginName)
    {
        double days = freesub_month * 31;
        _WF_APPLICATION1 = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString.Trim();
        if (ConfigurationManager.ConnectionStrings["showpricelist"].ConnectionString.Trim() == "1")
        {
            DataTable dt = ExecuteTextDataTable(_WF_APPLICATION1, "Select DATEDIFF(day,convert(char(10),On_Date,101),getdate()) AS DiffDate,Account_type,freesub_month from User_Info where Domain=@Domain", new SqlParameter[] { new SqlParameter("@Domain", loginName.Trim()) });
            if (dt.Rows.Count > 0)
            {
                int perMonth = dt.Rows[0]["Account_type"].ToString().Trim() == "0" ? 32 : 31;
                days = int.Parse(dt.Rows[0]["freesub_month"].ToString()) * perMonth - int.Parse(dt.Rows[0]["DiffDate"].ToString());
            }
        }
        return days;
    }

    /// <summary>
    /// Days left on the licence of this installation: the company's own subscription in the
    /// cloud edition, else the registered local licence.
    /// </summary>
    public static double Liccheckdays(string loginName)
    {
        if (ismultiusers == "1")
        {
            return Liccheck(loginName);
        }
        return checklicday_LocalHost();
    }

    /// <summary>
    /// Days left on the one-year local licence that Licence.aspx registers under
    /// HKCU\SOFTWARE\&lt;company name&gt;: file1 holds the encrypted start date and company,
    /// keyssswithoutdevice the kind of licence. No registration gives -1.
    /// </summary>
    public static double checklicday_LocalHost()
    {
        double days = -1;
        try
        {
            DataTable dt = ExecuteTextDataTable(ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString, " select top 1 CompanyName from  mst_company where CompanyName <> 'DEMO' order by  CompanyId");
            if (dt.Rows.Count > 0)
            {
                companynameforlic = dt.Rows[0]["CompanyName"].ToString().Trim();
            }
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\" + companynameforlic, false))
            {
                if (key != null)
                {
                    string start = CryptoEngine.Decrypt(key.GetValue("file1").ToString(), "<LICENCE_KEY>").Split('@')[0];
                    days = DateTime.Parse(start).AddYears(1).Subtract(DateTime.Today).TotalDays;
                    WebSocketLoader.Useraccess = key.GetValue("keyssswithoutdevice").ToString();
                }
            }
        }
        catch (Exception)
        {
        }
        return days;
    }

    /// <summary>
    /// Adds an employee for a user enrolled on a device whose card is not on file, and says
    /// whether the card now belongs to an employee.
    /// </summary>
    public static string insert_employee(string cardno, string constr, string user_name, string DeviceSrNo)
    {
        Process_Data.insert_employee(cardno, constr, user_name);
        DataTable dt = ExecuteTextDataTable(constr, "select EmpName from mst_employee where cardno=@cardno", new SqlParameter[] { new SqlParameter("@cardno", Process_Data.sReplicate1(cardno.Trim(), 8)) });
        return dt.Rows.Count > 0 ? "Employee : " + dt.Rows[0]["EmpName"].ToString() : "Employee not added : " + cardno;
    }

    /// <summary>
    /// Fits a photo into width x height as JPEG, padded with white, as the face devices take it.
    /// </summary>
    public static byte[] resizeimage_withsize(byte[] image, int width, int height)
    {
        return ImageTool.ConvertImage(image, width, height, image.Length, true);
    }

    /// <summary>
    /// A Persian (Jalali) date, given as year, month and day, as a Gregorian date in format.
    /// </summary>
    public static string getEnglishDate(string year, string month, string day, string format)
    {
        return new PersianCalendar().ToDateTime(int.Parse(year), int.Parse(month), int.Parse(day), 0, 0, 0, 0).ToString(format, CultureInfo.InvariantCulture);
    }

    public static string getPersianDate(DateTime date)
    {
        PersianCalendar pc = new PersianCalendar();
        return pc.GetYear(date).ToString("0000") + "/" + pc.GetMonth(date).ToString("00") + "/" + pc.GetDayOfMonth(date).ToString("00");
    }

    public static string getPersianDateTime(DateTime date)
    {
        return getPersianDate(date) + " " + date.ToString("HH:mm:ss");
    }
}
