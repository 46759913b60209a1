/*
 * Licence registration page for a locally hosted install. It shows the remaining licence days,
 * issues a random ten-letter request code, and accepts either a free first registration or a
 * registration key. Page_Load picks which mode to show from three things: whether a named company
 * already exists, how much punch and employee data the database holds, and whether the licence has
 * run out. Button2_Click validates the form and hands off to Button1_Click. That method checks the
 * per-company registry subkey under HKEY_CURRENT_USER and decrypts and matches any key against the
 * request code. It then writes the licence values to the registry, renames the company, sends a
 * notification mail and upgrades the database.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Configuration;




using Microsoft.Win32;
public partial class Licence : System.Web.UI.Page
{
    public static string key = "";
    public static double dbl;

    /// <summary>
    /// Returns the Base64 form of the password's UTF-8 bytes, which Convert.FromBase64String
    /// reverses; for example, "abc" becomes "YWJj".
    /// </summary>
    private string Encryptdata(string password)
    {
        string strmsg = string.Empty;
        byte[] encode = new byte[password.Length];
        strmsg = Convert.ToBase64String(Encoding.UTF8.GetBytes(password));
        return strmsg;
    }
    protected void Page_Load(object sender, EventArgs e)
    {

        // The request-code box cannot be edited by the user; its value is set from RandomGenerator
        // on first load.
        TextBox1.Enabled = false;

        lblemail.Text = ConfigurationManager.ConnectionStrings["email1"].ConnectionString;
        lblphoneno.Text = ConfigurationManager.ConnectionStrings["Phoneno"].ConnectionString;

        // Several labels are assigned more than once in this method. Only the last assignment
        // counts, which here is the set of Database values below.
        lblphoneno.Text = "Support No : +91 5550100000";
        lblFooter.Text = " Copyright @ 2024  | Fabrikam Ltd.             Support No : +91 5550100000        ,          E-Mail-Cloud@fabrikam.example";

        output.Src = Database.logoimagewhite;
        ff.Src = Database.logoimagewhite;

        lblbrand.Text = Database.BrandName;
        lblemail.Text = Database.Emailid;
        lblphoneno.Text = Database.Phoneno;
        this.Title = "Licence For Renew Software";
        lblFooter.Text = Database.footer;

        if (!IsPostBack)
        {
            
            // checklic also writes the remaining-days caption. Its result is used after the
            // company checks to switch to key entry when it is negative.
            int v = checklic();

            try
            {
                // A missing session entry makes ToString throw NullReferenceException, and the
                // catch then shows the bare caption.
                Label3.Text = "Registration Form :              " + Session["keyssswithoutdevice"].ToString();

            }
            catch (Exception)
            {
                Label3.Text = "Registration Form :";
            }
            // Database._WF_APPLICATION is a shared static value. It is reset from configuration
            // here, so every later query on this page goes to the configured database.
            Database._WF_APPLICATION = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;

            // A company other than DEMO means a registration already took place. Its name is shown
            // locked and Btn2, which opens the licence website, is offered. Rows are ordered by
            // CompanyId, so the first real company is the one used.
            DataTable dts2 = Database.ExecuteTextDataTable(Database._WF_APPLICATION, " select top 1 CompanyName from  mst_company where CompanyName <> 'DEMO' order by  CompanyId");
            String sssdata;
            if (dts2.Rows.Count > 0)
            {
                Btn2.Visible = true;
                txtCompanyName.Text = dts2.Rows[0]["CompanyName"].ToString().Trim();
                txtCompanyName.Enabled = false;
                txtCompanyName.CssClass = "form-control";
            }
            else
            {

                // With no real company yet, the row counts of these two queries decide the mode.
                // Style 112 turns each date into yyyymmdd text, so the text comparison orders by
                // day; for example, 20240105 sorts before 20240301. The punch query returns at
                // most 100 rows of punches older than 120 days.
                DataTable dss = Database.ExecuteTextDataTable(Database._WF_APPLICATION,
                   "select    top 100  CardNo  from   Tran_MachineRawPunch  where    convert(char(10),punchdatetime,112)<convert(char(10),DATEADD(Day, -120, getdate()),112)   ");
                DataTable EmpList = Database.ExecuteTextDataTable(Database._WF_APPLICATION,
                  "select top 2  CardNo from mst_employee    ");
                // Passing either count locks the name and shows the key fields; otherwise only the
                // name is offered for a free first registration.
                if (dss.Rows.Count > 50 || EmpList.Rows.Count > 2)
                {
                    txtCompanyName.Enabled = false;
                    TextBox1.Visible = true;
                    TextBox2.Visible = true;
                    Label4.Visible = true;
                    Label5.Visible = true;
                    Btn2.Visible = false;
                }
                else
                {
                    TextBox1.Visible = false;
                    TextBox2.Visible = false;
                    Label4.Visible = false;
                    Label5.Visible = false;
                    Btn2.Visible = false;
                    txtCompanyName.Enabled = true;
                }
            }
            // A negative day count (an expired licence) forces key entry whatever the checks above
            // found. The name stays editable only when no company name was loaded.
            if (v < 0)
            {
                txtCompanyName.Enabled = false;
                if (txtCompanyName.Text == "")
                {
                    txtCompanyName.Enabled = true;

                }
                TextBox1.Visible = true;
                TextBox2.Visible = true;
                Label4.Visible = true;
                Label5.Visible = true;
                Btn2.Visible = false;
            }

            // Ten uppercase letters, for example "QHZTRKBNAW". This is the request code that a
            // decrypted registration key must match in Button1_Click.
            RandomGenerator RandomGenerator = new RandomGenerator();
            sssdata = RandomGenerator.RandomString(10, false);
            TextBox1.Text = sssdata.ToString();

        }
    }
    /// <summary>
    /// Calls Database.checklicday_LocalHost twice, once for the return value and once for the
    /// caption, and casts each result to int.
    /// </summary>
    int checklic()
    {
        int i = (int)Database.checklicday_LocalHost();
        Lblsub.Text = "License Remaining days :" + ((int)Database.checklicday_LocalHost()).ToString() + " Version RBI_2025_05";
        return i;
    }

    /// <summary>
    /// Runs a parameterized query and returns its rows. SqlDataAdapter.Fill opens and closes the
    /// connection itself, and the using blocks dispose the connection, command and adapter.
    /// </summary>
    private static DataTable ExecuteParameterizedDataTable(string connectionString, string query, params SqlParameter[] parameters)
    {
        DataTable table = new DataTable();
        using (SqlConnection connection = new SqlConnection(connectionString))
        using (SqlCommand command = new SqlCommand(query, connection))
        using (SqlDataAdapter adapter = new SqlDataAdapter(command))
        {
            command.Parameters.AddRange(parameters);
            adapter.Fill(table);
        }
        return table;
    }

    /// <summary>
    /// Counterpart for statements that return no rows; here the connection must be opened before
    /// ExecuteNonQuery.
    /// </summary>
    private static void ExecuteParameterizedText(string connectionString, string query, params SqlParameter[] parameters)
    {
        using (SqlConnection connection = new SqlConnection(connectionString))
        using (SqlCommand command = new SqlCommand(query, connection))
        {
            command.Parameters.AddRange(parameters);
            connection.Open();
            command.ExecuteNonQuery();
        }
    }

    protected void Button1_Click(object sender, EventArgs e)
    {
        // The database name comes from the Initial Catalog of the shared connection string. Its
        // Service Broker GUID is stored with the licence as DBGuid. When no row comes back, the
        // method does nothing.
        SqlConnectionStringBuilder cbn = new SqlConnectionStringBuilder(Database._WF_APPLICATION);
        string dbname = cbn.InitialCatalog;
        DataTable csea2 = ExecuteParameterizedDataTable(Database._WF_APPLICATION,

        " SELECT db.service_broker_guid FROM sys.databases db WHERE db.name = @DbName", new SqlParameter("@DbName", dbname));
        if (csea2.Rows.Count > 0)
        {
            string dbid = csea2.Rows[0]["service_broker_guid"].ToString();
            string ax = "";
            string companyname = "";
            string[] sss = null;
            // ax is still empty here, so splitting on '@' yields one element. sss[1] then throws
            // IndexOutOfRangeException, and companyname takes the default "Attendance and Payroll"
            // on this path.
            sss = ax.Split('@');
            try
            {
                ax = sss[0].ToString();
                companyname = sss[1].ToString();
            }
            catch (Exception)
            {
                companyname = "Attendance and Payroll";
            }

            // An editable name means the free first-registration path, which needs no key.
            if (txtCompanyName.Enabled)
            {
                RegistryKey rsubkey1;
                // Each company has its own subkey under HKEY_CURRENT_USER\SOFTWARE named after the
                // trimmed company name; it is opened read-only here.
                rsubkey1 = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\" + txtCompanyName.Text.Trim(), false);

                if (rsubkey1 != null)
                {// we don't want to change the key of licence
                    string akss = rsubkey1.GetValue("file2").ToString();
                    string v1 = rsubkey1.GetValue("companyName").ToString().Trim();
                    string v12345 = rsubkey1.GetValue("file1").ToString().Trim();

                    // This try tests for an earlier free registration. If DBGuid exists, the user
                    // is told the free year was used and the method returns. If it is absent,
                    // GetValue returns null, ToString throws, and the empty catch lets
                    // registration continue.
                    try
                    {
                        string v145 = rsubkey1.GetValue("DBGuid").ToString().Trim();

                        txtCompanyName.Enabled = false;
                        string ss = "<script> alert('Message: one year free subscription already used')</script>";
                        this.Page.RegisterStartupScript("vv", ss.ToString());
                        return;
                    }
                    catch (Exception)
                    {
                    }
                }

                // file1 holds today's date in yyyy-MM-dd form joined to the product name with '@',
                // encrypted; file2 holds the encrypted company name.
                string date11 = DateTime.Today.ToString("yyyy-MM-dd");
                date11 = CryptoEngine.Encrypt(date11 + "@" + companyname, "<LICENCE_KEY>");
                string date122 = CryptoEngine.Encrypt(txtCompanyName.Text.Trim(), "<LICENCE_KEY>");

                // The old subkey is removed first so the values below go into a fresh key. If no
                // subkey exists, DeleteSubKey throws and that is ignored.
                try
                {
                    Registry.CurrentUser.DeleteSubKey(@"SOFTWARE\" + txtCompanyName.Text.Trim());
                }
                catch (Exception)
                {

                }
                try
                {
                    // keyssswithoutdevice records how the licence was granted. It is "yeswillwork"
                    // on this free path; on the key path it is "nowillwork" or
                    // "yeswillwork_mobile", depending on which secret decrypted the key.
                    string ffs = "yeswillwork";
                    RegistryKey rsubkey;
                    rsubkey = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\" + txtCompanyName.Text.Trim());
                    rsubkey.SetValue("file1", date11);
                    rsubkey.SetValue("file2", date122);
                    rsubkey.SetValue("keyssswithoutdevice", ffs);
                    rsubkey.SetValue("companyName", txtCompanyName.Text.Trim().Trim());
                    rsubkey.SetValue("DBGuid", dbid.Trim().Trim());
                    rsubkey.Close();
                }
                catch (Exception)
                {

                }
                if (txtCompanyName.Enabled)
                {
                    // The statement has no WHERE clause, so every mst_company row takes the
                    // entered name, and on_date gets the server's current time.
                    ExecuteParameterizedText(Database._WF_APPLICATION, "update mst_company set CompanyName=@CompanyName,on_date=getdate() ", new SqlParameter("@CompanyName", txtCompanyName.Text.Trim()));

                }
                // HTML body of the notification mail. A mail failure is caught, so registration
                // still reports success.
                string s11 = "Company Nname : " + txtCompanyName.Text.Trim() + " </br> Compmany address : " + txtaddress.Text.Trim() + " </br> Phone No :" + txtphoneno.Text.Trim();
                try
                {

                    SendEmail m121 = new SendEmail();
                    m121.sendmailtopartner_localhost("licensing@fabrikam.example", s11.ToString(), "New LocalHost Licence Activated Product: For :" + txtCompanyName.Text.Trim());

                }
                catch (Exception)
                {

                }

                try
                {
                    // Brings the database schema up to date after registering; any failure is
                    // ignored.
                    UpdateDB.upgradeDBs(Database._WF_APPLICATION);
                }
                catch (Exception)
                {
                }

                string skss = "<script> alert('Message: Successfully Register')</script>";
                this.Page.RegisterStartupScript("vv", skss.ToString());
                return;

            }
            else
            {
                // Key path: the company name was loaded or locked, so a registration key is
                // expected. ffs starts as the free marker and is replaced by whichever decrypt
                // succeeds.
                string ffs = "yeswillwork";
                Database._WF_APPLICATION = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;

                txtCompanyName.Text = txtCompanyName.Text.Trim();
                DataTable dss = Database.ExecuteTextDataTable(Database._WF_APPLICATION,
                     "select    top 100  CardNo  from   Tran_MachineRawPunch  where    convert(char(10),punchdatetime,112)<convert(char(10),DATEADD(Day, -120, getdate()),112)   ");
                DataTable EmpList = Database.ExecuteTextDataTable(Database._WF_APPLICATION,
                  "select top 3  CardNo from mst_employee    ");
                // Same data-volume test as in Page_Load, except the employee query takes 3 rows,
                // so a count of three locks the name here.
                if (dss.Rows.Count > 50 || EmpList.Rows.Count > 2)
                {
                    txtCompanyName.Enabled = false;
                }

                // Captured once, so the company row's on_date records the moment of this request.
                string connection_datagu = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

                Database._WF_APPLICATION = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;

                // An empty key box gets an alert and focus, and the method then carries on to the
                // checks below.
                if (TextBox2.Text.Length < 1)
                {
                    string sk = "<script> alert('Message: Enter Registration Key First')</script>";
                    this.Page.RegisterStartupScript("vv", sk.ToString());
                    TextBox2.Focus();
                }

                // If the name is still editable and a subkey exists whose companyName is longer
                // than four characters, this company already had its free year. The key box is
                // cleared and registration stops.
                if (txtCompanyName.Enabled)
                {
                    RegistryKey rsubkey1;
                    rsubkey1 = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\" + txtCompanyName.Text.Trim(), false);
                    string v1 = "";
                    if (rsubkey1 != null)
                    {
                        v1 = rsubkey1.GetValue("companyName").ToString();
                        rsubkey1.Close();

                        if (v1.Length > 4)
                        {
                            txtCompanyName.Enabled = false;

                            string sse = "<script> alert('Message: you already use free one year subscription of Fabrikam  localhost software please Renew your Account')</script>";
                            this.Page.RegisterStartupScript("vv", sse.ToString());
                            TextBox2.Text = "";

                            return;
                        }
                    }
                }



                DataTable dss12 = Database.ExecuteTextDataTable(Database._WF_APPLICATION,
                     "select    top 100  CardNo  from   Tran_MachineRawPunch  where    convert(char(10),punchdatetime,112)<convert(char(10),DATEADD(Day, -120, getdate()),112)   ");
                EmpList = Database.ExecuteTextDataTable(Database._WF_APPLICATION,
                  "select top 3  CardNo from mst_employee    ");
                // The counts are read again to choose the secret used for decryption. An install
                // with data tries the cloud secret first and a new one tries the standard secret
                // first; both fall back to the mobile secret. A decrypt that throws moves on to
                // the next secret, and if both fail the user gets an alert and the key box is
                // cleared.
                if (dss12.Rows.Count > 50 || EmpList.Rows.Count > 2)
                {
                    try
                    {
                        ax = CryptoEngine.Decrypt(TextBox2.Text.Trim(), "<LICENCE_KEY_CLOUD>");
                        ffs = "nowillwork";
                    }
                    catch (Exception ss)
                    {
                        try
                        {
                            ax = CryptoEngine.Decrypt(TextBox2.Text.Trim(), "<LICENCE_KEY_MOBILE>");
                            ffs = "yeswillwork_mobile";
                        }
                        catch (Exception ssss)
                        {
                            string s11 = "<script> alert('Message: you already user free one year subscription of Fabrikam  Cloud software please Renew your Account')</script>";
                            this.Page.RegisterStartupScript("vv", s11.ToString());
                            TextBox2.Text = "";

                            return;
                        }
                    }
                }
                else
                {
                    try
                    {
                        ax = CryptoEngine.Decrypt(TextBox2.Text.Trim(), "<LICENCE_KEY>");
                        ffs = "nowillwork";
                    }
                    catch (Exception ss)
                    {
                        try
                        {
                            ax = CryptoEngine.Decrypt(TextBox2.Text.Trim(), "<LICENCE_KEY_MOBILE>");
                            ffs = "yeswillwork_mobile";
                        }
                        catch (Exception ssss)
                        {
                            string s11 = "<script> alert('Message: Invalid Licence Keys')</script>";
                            this.Page.RegisterStartupScript("vv", s11.ToString());
                            TextBox2.Text = "";

                            return;
                        }
                    }
                }

                // A decrypted key has the form "code@product". For example, "QHZTRKBNAW@Payroll"
                // gives ax "QHZTRKBNAW" and companyname "Payroll". Text without '@' keeps ax whole
                // and uses the default product name.
                sss = ax.Split('@');
                try
                {
                    ax = sss[0].ToString();
                    companyname = sss[1].ToString();
                }
                catch (Exception)
                {
                    companyname = "Attendance and Payroll";
                }
                // The key must carry the same request code shown in TextBox1. A mismatch falls
                // through to the invalid-key alert at the end.
                if (TextBox1.Text == ax)
                {
                    string date11 = DateTime.Today.ToString("yyyy-MM-dd");
                    date11 = CryptoEngine.Encrypt(date11 + "@" + companyname, "<LICENCE_KEY>");

                    string date122 = CryptoEngine.Encrypt(txtCompanyName.Text.Trim(), "<LICENCE_KEY>");

                    RegistryKey rsubkey;
                    try
                    {
                        // Creating the subkey first makes sure it exists so DeleteSubKey can
                        // remove it, and the next CreateSubKey starts from an empty key. If
                        // anything in this inner block throws, the delete is skipped and the write
                        // below still runs.
                        try
                        {
                            rsubkey = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\" + txtCompanyName.Text.Trim());
                            if (rsubkey != null)
                            {
                                try
                                {
                                    Registry.CurrentUser.DeleteSubKey(@"SOFTWARE\" + txtCompanyName.Text.Trim());
                                }
                                catch (Exception)
                                {
                                }
                            }

                            rsubkey.Close();
                        }
                        catch (Exception)
                        {
                        }
                        rsubkey = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\" + txtCompanyName.Text.Trim());
                        rsubkey.SetValue("file1", date11);
                        rsubkey.SetValue("file2", date122);
                        rsubkey.SetValue("keyssswithoutdevice", ffs);
                        rsubkey.SetValue("companyName", txtCompanyName.Text.Trim().Trim());
                        rsubkey.SetValue("DBGuid", dbid.Trim());
                        rsubkey.Close();
                    }
                    catch (Exception)
                    {

                    }
                    if (txtCompanyName.Enabled)
                    {
                        // Unlike the free path, on_date here is the timestamp captured at the
                        // start of this branch, passed as text.
                        ExecuteParameterizedText(Database._WF_APPLICATION, "update mst_company set CompanyName=@CompanyName,on_date=@OnDate ", new SqlParameter("@CompanyName", txtCompanyName.Text.Trim()), new SqlParameter("@OnDate", connection_datagu));

                    }
                    string s11 = "Company Nname : " + txtCompanyName.Text.Trim() + " </br> Compmany address : " + txtaddress.Text.Trim() + " </br> Phone No :" + txtphoneno.Text.Trim();
                    try
                    {

                        SendEmail m121 = new SendEmail();
                        m121.sendmailtopartner_localhost("licensing@fabrikam.example", s11.ToString(), "New LocalHost Licence Activated Product: For :" + txtCompanyName.Text.Trim());

                    }
                    catch (Exception)
                    {

                    }

                    try
                    {
                        UpdateDB.upgradeDBs(Database._WF_APPLICATION);
                    }
                    catch (Exception)
                    {
                    }
                    string ss = "<script> alert('Message: Successfully Register')</script>";
                    this.Page.RegisterStartupScript("vv", ss.ToString());
                    return;
                }


                // Reached when the code inside the key differs from TextBox1.
                string sss1 = "<script> alert('Message: Invalid Licence Keys')</script>";
                this.Page.RegisterStartupScript("vv", sss1.ToString());
                TextBox2.Text = "";
            }
        }
        return;
    }
    /// <summary>
    /// Encodes the string as UTF-16 little-endian bytes with two hex digits per byte, so each
    /// character becomes four digits; for example, "AB" gives "41004200".
    /// </summary>
    public static string ToHexString(string str)
    {
        StringBuilder sb = new StringBuilder();
        byte[] bytes = System.Text.Encoding.Unicode.GetBytes(str);
        foreach (byte t in bytes)
        {
            sb.Append(t.ToString("X2"));
        }

        return sb.ToString();
    }
    /// <summary>
    /// Reverses ToHexString: each pair of hex digits becomes one byte, and the bytes are read as
    /// UTF-16. The length is halved with integer division, so an odd trailing digit is dropped. A
    /// pair that is not hex makes Convert.ToByte throw FormatException.
    /// </summary>
    public static string FromHexString(string hexString)
    {
        var bytes = new byte[hexString.Length / 2];
        for (var i = 0; i < bytes.Length; i++)
        {
            bytes[i] = Convert.ToByte(hexString.Substring(i * 2, 2), 16);
        }

        return Encoding.Unicode.GetString(bytes);
    }
    protected void Button2_Click(object sender, EventArgs e)
    {

        // Ampersands in the name are replaced by spaces before validation, so "A&B" is stored as
        // "A B".
        txtCompanyName.Text = txtCompanyName.Text.Trim().Replace("&", " ");

        txtCompanyName.Text = txtCompanyName.Text.Trim();
        // A key is required only when Page_Load made the key box visible.
        if (TextBox2.Visible && TextBox2.Text.Trim() == "")
        {
            string script = "<script> alert('Message: Required  Registration key')</script>";
            Page.RegisterStartupScript("vv", script.ToString());
            return;
        }

        try
        {

            // Fields are checked in the order name, phone, address, email, and the first empty one
            // stops the method with its own alert.
            if (txtCompanyName.Text.Trim() == "")
            {
                string script = "<script> alert('Message: Required Company Name')</script>";
                Page.RegisterStartupScript("vv", script.ToString());
                return;
            }
            if (txtphoneno.Text.Trim() == "")
            {
                string script = "<script> alert('Message: Required Phone No')</script>";
                Page.RegisterStartupScript("vv", script.ToString());
                return;
            }
            if (txtaddress.Text.Trim() == "")
            {
                string script = "<script> alert('Message: Required Company Address')</script>";
                Page.RegisterStartupScript("vv", script.ToString());
                return;
            }
            if (txtEmail.Text.Trim() == "")
            {
                string script = "<script> alert('Message: Required Company Email Address')</script>";
                Page.RegisterStartupScript("vv", script.ToString());
                return;
            }

            // Passes null for sender and arguments, which Button1_Click never reads.
            Button1_Click(null, null);
        }
        catch (Exception ec)
        {
            // Any exception from registration is shown in an alert that contains the exception's
            // full text.
            string script = "<script> alert('Message: " + ec + "')</script>";
            Page.RegisterStartupScript("vv", script.ToString());
        }
    }

    protected void Button1_Click1(object sender, EventArgs e)
    {
        // Fills the key box with the hex form of the request code; for example, "AB" becomes
        // "41004200".
        TextBox2.Text = ToHexString(TextBox1.Text.Trim());
    }

    protected void Button1_Click2(object sender, EventArgs e)
    {
    }
    protected void Btn2_Click(object sender, EventArgs e)
    {
        // Opens the licence website in a new browser window once the page renders after the click.
        ClientScript.RegisterStartupScript(GetType(), "Fabrikam Localhost Licence", string.Format("<script>window.open('{0}');</script>", "https://licensing.example/Get_licence.aspx"));
    }
}

/// <summary>
/// Produces random integers, letters and passwords from a cryptographic generator rather than
/// System.Random.
/// </summary>
public class RandomGenerator
{
    /// <summary>
    /// One generator per RandomGenerator instance, reused for every draw.
    /// </summary>
    private readonly RandomNumberGenerator _random = RandomNumberGenerator.Create();

    /// <summary>
    /// Returns a value in [min, max); max itself is excluded, and min == max returns min. Rejection
    /// sampling removes modulo bias: limit is set so that the draws from 0 to limit split evenly
    /// into groups of size range. For a range of 26, 2^32 mod 26 is 22, so limit is 4294967273 and
    /// any draw above it is retried.
    /// </summary>
    private int NextSecure(int min, int max)
    {
        if (min > max) throw new ArgumentOutOfRangeException("min");
        long range = (long)max - min;
        if (range == 0) return min;
        byte[] buffer = new byte[4];
        uint limit = uint.MaxValue - (uint)(((long)uint.MaxValue + 1) % range);
        uint value;
        do
        {
            _random.GetBytes(buffer);
            value = BitConverter.ToUInt32(buffer, 0);
        } while (value > limit);
        return (int)(min + value % range);
    }

    public int RandomNumber(int min, int max)
    {
        return NextSecure(min, max);
    }

    public string RandomString(int size, bool lowerCase = false)
    {
        var builder = new StringBuilder(size);

        // Unicode/ASCII Letters are divided into two blocks
        // (Letters 65–90 / 97–122):
        // The first group containing the uppercase letters and
        // the second group containing the lowercase.

        // char is a single Unicode character
        char offset = lowerCase ? 'a' : 'A';
        const int lettersOffset = 26; // A...Z or a..z: length = 26

        for (var i = 0; i < size; i++)
        {
            // NextSecure excludes its upper bound, so offset + 26 yields codes 65 to 90 ('A' to
            // 'Z'), or 97 to 122 for lower case.
            var @char = (char)NextSecure(offset, offset + lettersOffset);
            builder.Append(@char);
        }

        return lowerCase ? builder.ToString().ToLower() : builder.ToString();
    }

    /// <summary>
    /// Builds four lowercase letters, then a number, then two uppercase letters, for example
    /// "kqzm48213PX".
    /// </summary>
    public string RandomPassword()
    {
        var passwordBuilder = new StringBuilder();

        // 4-Letters lower case   
        passwordBuilder.Append(RandomString(4, true));

        // The upper bound is excluded, so the number runs from 1000 to 99998 and has four or five
        // digits, making the password 10 or 11 characters long.
        passwordBuilder.Append(RandomNumber(1000, 99999));

        // 2-Letters upper case  
        passwordBuilder.Append(RandomString(2));
        return passwordBuilder.ToString();
    }
}
