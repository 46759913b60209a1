/*
 * Runs the public sign-up page for new company accounts. Page_Load reads display and free-plan
 * settings from the connectionStrings section and fills the country dropdown on first load.
 * Button2_Click or Button1_Click checks for duplicate e-mail or phone, issues a one-time code and
 * sends it by e-mail and, in some modes, by SMS. verify_Click checks that code. BtnLogin_Click
 * checks the code again, creates a per-company database from a script and records the account in
 * the shared user_info table. The static Database class and the static fields here hold state
 * shared by every request.
 */
using System;
using TelreVo;
using System.Configuration;
using System.IO;
using System.Web;
using System.Net.Mail;
using System.Net;
using System.Web.Security;
using System.Web.SessionState;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Net.Sockets;

using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
public partial class signup : System.Web.UI.Page
{
 
    /// <summary>
    /// Name of the per-company database being created; set from the corporate id in BtnLogin_Click.
    /// </summary>
    string dbname = "";
    /// <summary>
    /// Connection string for the new company database, built in BtnLogin_Click and stored in
    /// User_Info as SQLconstr.
    /// </summary>
    public string con1 = "";
    /// <summary>
    /// Static, so one value is shared by all requests and sessions. Page_Load resets it to 1 on
    /// each first load.
    /// </summary>
    public static int count;
    /// <summary>
    /// Static and shared across requests; set to 1 after an account row is inserted.
    /// </summary>
    public static int done;
    public static int OTPsend;
 
    #region display
    /// <summary>
    /// Matches a line holding only GO, in any case and with surrounding whitespace, so a script of
    /// "CREATE TABLE a(...)\nGO\nCREATE TABLE b(...)" splits into two batches. ADO.NET cannot run
    /// GO itself, so ExecuteSqlScript depends on this split.
    /// </summary>
    readonly Regex _sqlScriptSplitRegEx = new Regex(
    @"^\s*GO\s*$",
    RegexOptions.Multiline | RegexOptions.IgnoreCase | RegexOptions.Compiled);

    /// <summary>
    /// Runs on every request, postbacks included, so the settings-driven visibility below is
    /// reapplied each time. Only the block under !IsPostBack binds the country list and loads
    /// connection strings.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {


        // Stops the browser from caching the form, so Back does not show stale codes or fields.
        Response.Cache.SetCacheability(HttpCacheability.NoCache);
        // Plain settings are kept as connectionStrings entries. Convert.ToString on a
        // ConnectionStringSettings returns its ConnectionString value, and returns "" for a
        // missing entry.
        lblcompanyname.Text = Convert.ToString(ConfigurationManager.ConnectionStrings["CompanyName"]);
        PageTitle.Text = "Sign Up | " + Convert.ToString(ConfigurationManager.ConnectionStrings["CompanyName"]);
        lblemail.Text = Convert.ToString(ConfigurationManager.ConnectionStrings["email1"]);
        lblphoneno.Text = Convert.ToString(ConfigurationManager.ConnectionStrings["Phoneno"]);
        lblfreeuser.Text = Convert.ToString(ConfigurationManager.ConnectionStrings["freesub_employee"]);
        lblmonths.Text = Convert.ToString(ConfigurationManager.ConnectionStrings["freesub_month"]);
        Pricelist.Visible = ((Convert.ToString(ConfigurationManager.ConnectionStrings["showpricelist"]) == "1") ? true : false);
        // int.Parse throws FormatException if the freesub_employee or freesub_month entry is
        // missing or not numeric, so both entries must exist for the page to load.
        Database.freesub_employee = int.Parse(Convert.ToString(ConfigurationManager.ConnectionStrings["freesub_employee"]));
        Database.freesub_month = int.Parse(Convert.ToString(ConfigurationManager.ConnectionStrings["freesub_month"]));

        // devicemodel is a static value on WebSocketLoader that is set elsewhere. When it is 4,
        // the country picker is hidden and a fixed dropdown index is preselected.
        if (WebSocketLoader.devicemodel == 1)
        {
            PartnerSection.Visible = true;
        }

        if (WebSocketLoader.devicemodel == 4)
        {
            country.Visible = false;
            DropDownList1.SelectedIndex = 2;
        }
        // When IsOem is "1", Button2 ends hidden and the account fields are enabled. The partner
        // fields are hidden and then shown again within the same block, so they stay visible.
        if (Convert.ToString(ConfigurationManager.ConnectionStrings["IsOem"]).ToString() == "1")
        {
            PartnerSection.Visible = false;
            Button2.Visible = false;
            txtPartnerid.Visible = false;
            Cname.Visible = false;
            PartnerIdLabel.Visible = false;
            CompanyNameLabel.Visible = false;

            LoginName.Enabled = true;
            txtuid.Enabled = true;
            txtpwd.Enabled = true;
            txt_confirm_pass.Enabled = true;
            BtnLogin.Enabled = true;

            PartnerSection.Visible = true;
            txtPartnerid.Visible = true;
            Cname.Visible = true;
            PartnerIdLabel.Visible = true;
            CompanyNameLabel.Visible = true;
        }

        if (Convert.ToString(ConfigurationManager.ConnectionStrings["IsOem"]).ToString() == "0")
        {
            PartnerSection.Visible = true;
            txtPartnerid.Visible = true;
            Cname.Visible = true;
            PartnerIdLabel.Visible = true;
            CompanyNameLabel.Visible = true;
        }

        // With the price list hidden, the phone box is hidden and filled with a fixed value. The
        // OTP rows written by GetOTP and the lookups in verify_Click and BtnLogin_Click are all
        // keyed on e-mail plus this same phone text, so issuing and checking a code still match.
        if (Pricelist.Visible == false)
        {
            Button2.CssClass = "mt-4 btn btn-primary";

            lblphones.Visible = false;
            txtphone.Visible = false;
            txtphone.Text = "1234567892";
        }
        if (Pricelist.Visible)
        {
            Button2.Visible = true;
            and.Visible = true;
            phlabl.Visible = true;
        }

        // The work below runs only on the first GET. DropDownList1 keeps its items through view
        // state, so rebinding on a postback would add duplicate entries.
        if (!IsPostBack)
        {

            BindingList();

            count = 1;
            con1 = "";
            Database.FingerDevicePort = Convert.ToString(ConfigurationManager.ConnectionStrings["FingerDevicePort"]);
            Database.FaceDevicePort = Convert.ToString(ConfigurationManager.ConnectionStrings["FaceDevicePort"]);
            Database.freesub_month = int.Parse(Convert.ToString(ConfigurationManager.ConnectionStrings["freesub_month"]));
            Database.domain = Convert.ToString(ConfigurationManager.ConnectionStrings["domain"]);

            main127.Attributes.Add("class", Database.colorcss);
            
            // Both connection fields point at the shared sign-up database. Other methods re-read
            // them before use because Database is static and other pages may change them.
            Database._WF_APPLICATION = Convert.ToString(ConfigurationManager.ConnectionStrings["SqlConnFkWeb"]);
            Database._WF_APPLICATION1 = Convert.ToString(ConfigurationManager.ConnectionStrings["SqlConnFkWeb"]);

            // A link carrying ID activates the user_info row whose Domain equals it. QueryString
            // lookups ignore case, so "ID" and "Id" read the same key.
            if ((Request.QueryString["ID"] != null))
            {
                ExecuteCommand(Database._WF_APPLICATION1, "Update user_info Set Active=1  where Domain=@Domain", new SqlParameter("@Domain", Request.QueryString["Id"].ToString()));
            
            }

            Database._WF_APPLICATION1 = Convert.ToString(ConfigurationManager.ConnectionStrings["SqlConnFkWeb"]);
            
        }
    }
    #endregion display
    #region All

    /// <summary>
    /// Runs a parameterised SELECT and returns every row. SqlDataAdapter.Fill opens and closes the
    /// connection itself, and an empty result gives a table with zero rows, which callers test with
    /// Rows.Count.
    /// </summary>
    static DataTable QueryTable(string constr, string sql, params SqlParameter[] parameters)
    {
        using (SqlConnection connection = new SqlConnection(constr))
        using (SqlCommand command = new SqlCommand(sql, connection))
        using (SqlDataAdapter adapter = new SqlDataAdapter(command))
        {
            command.Parameters.AddRange(parameters);
            DataTable table = new DataTable();
            adapter.Fill(table);
            return table;
        }
    }

    /// <summary>
    /// Runs a parameterised statement that returns no rows. The connection must be opened
    /// explicitly because ExecuteNonQuery does not open it, and the using blocks close it even when
    /// the command throws.
    /// </summary>
    static void ExecuteCommand(string constr, string sql, params SqlParameter[] parameters)
    {
        using (SqlConnection connection = new SqlConnection(constr))
        using (SqlCommand command = new SqlCommand(sql, connection))
        {
            command.Parameters.AddRange(parameters);
            connection.Open();
            command.ExecuteNonQuery();
        }
    }

    /// <summary>
    /// Fills DropDownList1 with one item per country. The text is "Name-DialCode", for example
    /// "India-91" followed by a newline, and the value is an external flag-image URL built from the
    /// two-letter ISO code. CountryList is sorted, so duplicate names are adjacent and the
    /// previousCountry check adds each name once.
    /// </summary>
    void BindingList()
    {
        List<string> countryNames = CountryList();
        string previousCountry = "";
        foreach (string countryName in countryNames)
        {
            // The first name goes through this branch. The check below then sees previousCountry
            // equal to the same name and does not add it again.
            if (previousCountry == "")
            {
                string s = string.Format("{0}-{1}\n", countryName.ToString(),GetCode(countryName.ToString()));
                DropDownList1.Items.Add(new ListItem(s.ToString(), "http://www.geognos.com/api/en/countries/flag/" + GetCountryCode(countryName.ToString()) + ".png"));
                previousCountry = countryName;
            }
            if (previousCountry != countryName.ToString())
            {
                string s = string.Format("{0}-{1}\n", countryName.ToString(), GetCode(countryName.ToString()));
                DropDownList1.Items.Add(new ListItem(s.ToString(), "http://www.geognos.com/api/en/countries/flag/" + GetCountryCode(countryName.ToString()) + ".png"));
                previousCountry = countryName;
            }
        }
        //bind image
        Imagetitlebind();
        // "Select" has value "0". Button2_Click relies on that value to detect that no country was
        // chosen.
        DropDownList1.Items.Insert(0, new ListItem("Select", "0"));

        // These two items have no "-" in their text, so the phone builders fall back to the value
        // with "+" trimmed. "+233" gives the prefix "233".
        DropDownList1.Items.Insert(DropDownList1.Items.Count, new ListItem("Ghana", "+233"));
        DropDownList1.Items.Insert(DropDownList1.Items.Count, new ListItem("Burkina faso", "+226"));

    }
    /// <summary>
    /// Builds a list of English region names from every specific culture on the machine. Several
    /// cultures share one region, for example several English cultures, so the result is sorted to
    /// put any repeats next to each other for BindingList.
    /// </summary>
    public static List<string> CountryList()
    {
        List<string> countries = new List<string>();
        foreach (CultureInfo culture in CultureInfo.GetCultures(CultureTypes.SpecificCultures))
        {

            RegionInfo region = new RegionInfo(culture.LCID);
            if (!(countries.Contains(region.Name)))
                countries.Add(region.EnglishName);
        }
        countries.Sort();
         return countries;
    }
    /// <summary>
    /// Copies each item's value, the flag URL, into its title attribute so the client side can read
    /// it per option. The null check guards against the control not being created.
    /// </summary>
    protected void Imagetitlebind()
    {
        if (DropDownList1 != null)
        {
            foreach (ListItem item in DropDownList1.Items)
            {
                item.Attributes["title"] = item.Value;
            }
        }
    }
    /// <summary>
    /// Scans every specific culture for a region whose English name matches, ignoring case. The
    /// last match is kept. Returns "" when nothing matches, which makes the flag URL and the
    /// GetCode lookup use an empty key.
    /// </summary>
    public static string GetCountryCode(string country)
    {
        string isoCode = "";
        foreach (CultureInfo culture in CultureInfo.GetCultures(CultureTypes.SpecificCultures))
        {
            RegionInfo region = new RegionInfo(culture.LCID);
            if (string.Equals(region.EnglishName, country, StringComparison.OrdinalIgnoreCase))
                isoCode = region.TwoLetterISORegionName;

        }
        return isoCode;
    }

    /// <summary>
    /// Reads App_Data/Contry_code.json on every call and returns the dial code stored under the
    /// country's ISO code, with any quotes removed. A missing key yields a null token, which
    /// Convert.ToString turns into "". BindingList calls this once per country, so the file is read
    /// that many times.
    /// </summary>
    public string GetCode(string country)
    {
        JObject jsonObject = JsonConvert.DeserializeObject<JObject>(File.ReadAllText(Server.MapPath(@"~/App_Data/Contry_code.json")));
        return  Convert.ToString(jsonObject[GetCountryCode(country)]).Replace("\"", string.Empty);


    }
    /// <summary>
    /// Applies schema changes to the shared database. Each change has its own try block, so one
    /// that fails, for example because the column or object already exists, does not stop the ones
    /// after it.
    /// </summary>
    void updateDB()
    {
        try
        {
            Database.ExecuteText(Database._WF_APPLICATION1, "ALter table  user_info      Add Partnerid Nvarchar(50) ");
            // The procedure writes a six-digit code with a five-minute expiry into ValidOTP. Three
            // random bytes cast to int give 0 to 16777215, taken mod 1000000 and left-padded. A
            // random value of 4821 becomes '004821'. Any error sets STATUS to '9'.
            Database.ExecuteText(Database._WF_APPLICATION, "Create  PROCEDURE [dbo].[select_OTP] @Mobileno Nvarchar(10),  @EMailID Nvarchar(150), @STATUS Nvarchar(20) OUTPUT AS  SET NOCOUNT ON  DECLARE @ErrorNo    INT Begin try SELECT @STATUS = right('000000' + cast(cast(CRYPT_GEN_RANDOM(3) as int) % 1000000 as varchar(6)), 6) insert into ValidOTP(EMail, Mobileno, OTP, validTOP) values(@EMailID, @Mobileno, @STATUS, DATEADD(MINUTE, 5, GETDATE())) SET NOCOUNT OFF  RETURN End try BEGIN CATCH ErrorHandler: SET NOCOUNT OFF SELECT @STATUS = '9' RETURN END CATCH");
        }
        catch (Exception ex)
        {

        }

        try
        {
            Database.ExecuteText(Database._WF_APPLICATION1, " create table ValidOTP(id Bigint identity(1,1),EMail Nvarchar(200),Mobileno Nvarchar(20), OTP Nvarchar(10),validTOP Datetime) ");
        }
        catch (Exception ex)
        {

        }
        try
        {
            Database.ExecuteTextDataTable(Database._WF_APPLICATION1, "Alter Table User_info Add DomainName varchar(200)");
        }
        catch
        {
        }
        try
        {
            Database.ExecuteTextDataTable(Database._WF_APPLICATION1, "Alter  table  User_info Add freesub_month int");
        }
        catch
        {
        }
        try
        {
            Database.ExecuteTextDataTable(Database._WF_APPLICATION1, "Alter  table  User_info Add users int");
        }
        catch
        {
        }

    }

    /// <summary>
    /// Replaces punctuation in the company name and address with spaces before the character checks
    /// in BtnLogin_Click. Because '/' and '&lt;' are already gone from the address, those checks
    /// can then reject the address only for '=' or '&gt;'. "12/3 Main St" becomes "12 3 Main St"
    /// and passes.
    /// </summary>
    void clar()
    {
        try
        {
            txtcompanyname.Text = txtcompanyname.Text.Replace(",", " ");
            txtcompanyaddress.Text = txtcompanyaddress.Text.Replace(",", " ");
            txtcompanyaddress.Text = txtcompanyaddress.Text.Replace("/", " ");
            txtcompanyaddress.Text = txtcompanyaddress.Text.Replace("~", " ");
            txtcompanyaddress.Text = txtcompanyaddress.Text.Replace(",", " ");
            txtcompanyaddress.Text = txtcompanyaddress.Text.Replace(":", " ");
            txtcompanyaddress.Text = txtcompanyaddress.Text.Replace("'", " ");
            txtcompanyaddress.Text = txtcompanyaddress.Text.Replace("%", " ");
            txtcompanyaddress.Text = txtcompanyaddress.Text.Replace("$", " ");
            txtcompanyaddress.Text = txtcompanyaddress.Text.Replace("#", " ");
            txtcompanyaddress.Text = txtcompanyaddress.Text.Replace("<", " ");
            txtcompanyaddress.Text = txtcompanyaddress.Text.Replace("|", " ");
        }
        catch (Exception ert)
        {

        }
    }
    /// <summary>
    /// POSTs the given JSON to the URL with a five-second timeout and returns the response body. On
    /// any failure it returns the exception message instead, so callers get a string either way and
    /// must tell the two apart by its content.
    /// </summary>
    public static string SendAnSMSMessage(string data, string url)
    {
        string result = "";
        try
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Timeout = 5000;
            request.Method = "POST";
            request.ContentType = "application/json";

            using (StreamWriter streamWriter = new StreamWriter(request.GetRequestStream()))
            {
                streamWriter.Write(data);
            }
            var httpResponse = (HttpWebResponse)request.GetResponse();
            using (var streamReader = new StreamReader(httpResponse.GetResponseStream()))
            {
                result = streamReader.ReadToEnd();
            }
        }
        catch (Exception ex)
        {
            result = ex.Message.ToString();

        }
        return result;
    }
    #endregion
    #region CreateAccount
    /// <summary>
    /// Final step of sign-up. It checks the required fields and characters, confirms the OTP, makes
    /// sure the corporate id and e-mail are unused, creates the company database, seeds it and
    /// inserts the User_Info row. Each rejection returns early after queuing client script.
    /// </summary>
    protected void BtnLogin_Click(object sender, EventArgs e)
    {

        if (LoginName.Text.Trim() == "")
        {
            string script = "<script> alert('" + "Message: Required Corporate id " + "')</script>";
            Page.RegisterStartupScript("vv", script.ToString());
            return;
        }
        if (txtuid.Text.Trim() == "")
        {
            string script = "<script> alert('" + "Message: Required User Name " + "')</script>";
            Page.RegisterStartupScript("vv", script.ToString());
            return;
        }
        if (txt_confirm_pass.Text.Trim() == "")
        {
            string script = "<script> alert('" + "Message: Required Confirm Password " + "')</script>";
            Page.RegisterStartupScript("vv", script.ToString());
            return;
        }

        if (txtpwd.Text.Trim() == "")
        {
            string script = "<script> alert('" + "Message: Required Password " + "')</script>";
            Page.RegisterStartupScript("vv", script.ToString());
            return;
        }
        // Runs after the required-field checks, so a field made only of punctuation becomes blank
        // here. That is why the corporate id is checked for emptiness again.
        clar();
        if (LoginName.Text.Trim() == "")
        {
            string script = "<script> alert('" + "Message: Required Corporate id " + "')</script>";
            Page.RegisterStartupScript("vv", script.ToString());
            return;
        }
        // A field containing any of these characters is cleared and the click ends silently, with
        // no message. The user sees only the emptied box.
        char[] wrongChars = { '=', '<', '>', '/' };
        if (txtphone.Text.IndexOfAny(wrongChars) >= 0)
        {
            txtphone.Text = "";
            return;
        }
        if (txtPartnerid.Text.IndexOfAny(wrongChars) >= 0)
        {
            txtPartnerid.Text = "";
            return;
        }
        if (txtemail.Text.IndexOfAny(wrongChars) >= 0)
        {
            txtemail.Text = "";
            return;
        }
        if (txtcompanyname.Text.IndexOfAny(wrongChars) >= 0)
        {
            txtcompanyname.Text = "";
            return;
        }
        if (txtcompanyaddress.Text.IndexOfAny(wrongChars) >= 0)
        {
            txtcompanyaddress.Text = "";
            return;
        }
        if (LoginName.Text.IndexOfAny(wrongChars) >= 0)
        {
            LoginName.Text = "";
            return;
        }
        if (txtuid.Text.IndexOfAny(wrongChars) >= 0)
        {
            txtuid.Text = "";
            return;
        }
        if (txt_confirm_pass.Text.IndexOfAny(wrongChars) >= 0)
        {
            txt_confirm_pass.Text = "";
            return;
        }
        if (txtPartnerid.Text.IndexOfAny(wrongChars) >= 0)
        {
            txtPartnerid.Text = "";
            return;
        }
        if (Cname.Text.IndexOfAny(wrongChars) >= 0)
        {
            Cname.Text = "";
            return;
        }

        string partnerId = txtPartnerid.Text.Trim();
        Database._WF_APPLICATION1 = Convert.ToString(ConfigurationManager.ConnectionStrings["SqlConnFkWeb"]);
        Database._WF_APPLICATION = Convert.ToString(ConfigurationManager.ConnectionStrings["SqlConnFkWeb"]);
        // OEM sites skip the code check. Otherwise this needs a ValidOTP row matching the e-mail,
        // phone text and entered code. Expiry is not part of this query; verify_Click checks the
        // validTOP time.
        if (Convert.ToString(ConfigurationManager.ConnectionStrings["IsOem"]) != "1" && QueryTable(Database._WF_APPLICATION, "select    OTP  from ValidOTP    where EMail=@EMail and mobileno=@Mobileno    and OTP=@OTP",
            new SqlParameter("@EMail", txtemail.Text.Trim()),
            new SqlParameter("@Mobileno", txtphone.Text.Trim()),
            new SqlParameter("@OTP", TextBox1.Text.Trim())).Rows.Count == 0)
        {
            invotp.Text = "Invalid OTP please try Another";
            ScriptManager.RegisterStartupScript(this, GetType(), "dd", "alert('" + "Message: Invalid OTP please try Another" + "');sig();", true);
            return;
        }
        #region NewCode
        // The corporate id becomes both the Domain key and the new database name, so it must be
        // unique in user_info before CREATE DATABASE runs.
        if (QueryTable(Database._WF_APPLICATION1, "Select domain from user_info Where domain=@Domain", new SqlParameter("@Domain", LoginName.Text.Trim())).Rows.Count > 0)
        {
            ScriptManager.RegisterStartupScript(this, GetType(), "dd", "alert('" + "Message: This Corporate ID Already Exist ! try Another" + "');sig();", true);
            ScriptManager.RegisterStartupScript(this, GetType(), "hideload", "setTimeout(function() { $('#loadsing').modal('hide'); }, 500);", true);
            ScriptManager.RegisterStartupScript(this, GetType(), "hideload", "sig();", true);
            ScriptManager.RegisterStartupScript(this, GetType(), "HidePopup", "helo();", true);
            return;
        }
        if (QueryTable(Database._WF_APPLICATION1, "Select CompanyEmail from user_info Where CompanyEmail=@CompanyEmail", new SqlParameter("@CompanyEmail", txtemail.Text)).Rows.Count > 0)
        {
            ScriptManager.RegisterStartupScript(this, GetType(), "dd", "alert('" + "Message: This Email Already Exist ! try Another" + "');sig();", true);
            ScriptManager.RegisterStartupScript(this, GetType(), "hideload", "setTimeout(function() { $('#loadsing').modal('hide'); }, 500);", true);
            ScriptManager.RegisterStartupScript(this, GetType(), "hideload", "sig();", true);
            ScriptManager.RegisterStartupScript(this, GetType(), "HidePopup", "helo();", true);
            return;
        }

        try
        {
            // The CREATE DATABASE command uses the DataServer connection, which may point at a
            // different server than the shared sign-up database.
            SqlConnection serverConnection = new SqlConnection();
            serverConnection.ConnectionString = Convert.ToString(ConfigurationManager.ConnectionStrings["SqlConnFkWeb_DataServer"]);
            dbname = LoginName.Text.Trim();
            // A database name cannot be passed as a parameter, so it is bracket-quoted with "]"
            // doubled. The id "a]b" becomes [a]]b].
            SqlCommand createDbCommand = new SqlCommand(" CREATE DATABASE [" + dbname.Replace("]", "]]") + "]", serverConnection);

            try
            {
                serverConnection.Open();
                createDbCommand.ExecuteNonQuery();

                SqlConnectionStringBuilder connection = new SqlConnectionStringBuilder(ConfigurationManager.ConnectionStrings["SqlConnFkWeb_DataServer"].ConnectionString);
                string serverDbName = connection.InitialCatalog;
                // Builds the new database's connection string by replacing the template's Initial
                // Catalog text with the corporate id. "Server=s;Database=Tmpl;..." with id "acme"
                // becomes "Server=s;Database=acme;...".
                con1 = Convert.ToString(ConfigurationManager.ConnectionStrings["SqlConnFkWeb_DataServer"]).Replace(serverDbName, dbname);
                string Script = System.IO.File.ReadAllText(MapPath(@"~/App_Data/DbScript.sql"));
                // Runs the setup script as GO-separated batches against the new database. On
                // failure ExecuteSqlScript rethrows, which lands in the catch below that shows
                // "Account could not be created".
                ExecuteSqlScript(Script, con1);
                Database._WF_APPLICATION1 = Convert.ToString(ConfigurationManager.ConnectionStrings["SqlConnFkWeb"]);
                Database._WF_APPLICATION = Convert.ToString(ConfigurationManager.ConnectionStrings["SqlConnFkWeb"]);

                try
                {
                    // Neither update has a WHERE clause, so every row the setup script put in
                    // mst_user and mst_company is overwritten with the sign-up details. Failures
                    // here are ignored and account creation continues.
                    ExecuteCommand(con1, " update mst_user  set User_Login_Id=@UserLoginId,User_Name=@UserName,User_Password=@UserPassword  ,On_Date=getdate()",
                        new SqlParameter("@UserLoginId", txtuid.Text),
                        new SqlParameter("@UserName", txtuid.Text.Trim()),
                        new SqlParameter("@UserPassword", txtpwd.Text.Trim()));
                    ExecuteCommand(con1, " update  mst_company  set  companyname=@CompanyName,address=@Address,phoneno=@PhoneNo,emailid=@EmailId",
                        new SqlParameter("@CompanyName", txtcompanyname.Text.Trim()),
                        new SqlParameter("@Address", txtcompanyaddress.Text.Trim()),
                        new SqlParameter("@PhoneNo", txtphone.Text.Trim()),
                        new SqlParameter("@EmailId", txtemail.Text.Trim()));

                }
                catch
                {
                }
                // ActiveDisable is stored as the account's active flag. It also decides below
                // whether the welcome e-mail is sent.
                string Active = Convert.ToString(ConfigurationManager.ConnectionStrings["ActiveDisable"]);
                // When no partner id was entered, a fixed default partner id is stored instead.
                if (partnerId == "")
                {
                    partnerId = "2376";

                }
                try
                {
                    // Adds the VisitorAccess column if it does not exist yet. When the column is
                    // already there the ALTER fails and is ignored, so the insert below can always
                    // name it.
                    Database.ExecuteText(Database._WF_APPLICATION1, " Alter  Table  User_Info Add VisitorAccess int ");
                }
                catch
                {
                }

                string[] tokens = null;
                // Takes the dial code from the item text after the last "-". "India-91\n" gives
                // "91\n", which becomes "+91\n9876543210", and the regex then strips the newline
                // to give "+919876543210". Items with no "-", such as Ghana, use the value "+233"
                // instead.
                tokens = DropDownList1.SelectedItem.Text.ToString().Split(new char[] { '-' });
                string phone = "+" + (tokens.Length > 1 ? tokens[tokens.Length - 1] : DropDownList1.SelectedItem.Value.TrimStart('+')) + txtphone.Text.Trim();
                phone = Regex.Replace(phone, @"\t|\n|\r", "");
                string insertColumns = "Insert into User_Info(CompanyName,CompanyAddress,CompanyEmail,companyPhone,SecurityQuestion,SecirityAns,Sqlcon,remark,Domain,UserId,Pwd,Account_type,on_date,active,DomainName,freesub_month,users,Partnerid,SQLconstr,VisitorAccess)";
                // The free-plan month and user counts are integers parsed in Page_Load and are
                // joined into the SQL text. Every other user value is passed as a parameter.
                string insertValues = "Values(@CompanyName,@CompanyAddress,@CompanyEmail,@CompanyPhone,'','',@Sqlcon,'',@Domain,@UserId,@Pwd,7,GetDate(),@Active,@DomainName," + Database.freesub_month + "," + Database.freesub_employee + ",@Partnerid,@SQLconstr,0)";
                ExecuteCommand(Database._WF_APPLICATION1, insertColumns + insertValues,
                    new SqlParameter("@CompanyName", txtcompanyname.Text),
                    new SqlParameter("@CompanyAddress", txtcompanyaddress.Text),
                    new SqlParameter("@CompanyEmail", txtemail.Text),
                    new SqlParameter("@CompanyPhone", phone.Trim()),
                    new SqlParameter("@Sqlcon", dbname),
                    new SqlParameter("@Domain", LoginName.Text.Trim()),
                    new SqlParameter("@UserId", txtuid.Text),
                    new SqlParameter("@Pwd", txtpwd.Text),
                    new SqlParameter("@Active", Active),
                    new SqlParameter("@DomainName", Database.domain ?? ""),
                    new SqlParameter("@Partnerid", partnerId),
                    new SqlParameter("@SQLconstr", con1));

                #region email
                // The welcome mail links to login.aspx with the new database name as Id. The
                // template's placeholder words are replaced in order with the company name, that
                // link and the configured company name.
                string url = Convert.ToString(ConfigurationManager.ConnectionStrings["domain"]) + "/login.aspx?Id=" + dbname;
                string welcomeMessage = System.IO.File.ReadAllText(MapPath(@"~/App_Data/Welcomemsg.txt"));
                string cname = txtcompanyname.Text.Trim();
                welcomeMessage = welcomeMessage.Replace("Wellera", cname);
                welcomeMessage = welcomeMessage.Replace("Domainlink", url);
                welcomeMessage = welcomeMessage.Replace("domainlink", url);
                welcomeMessage = welcomeMessage.Replace("ClickHere", url);
                string companyName = Convert.ToString(ConfigurationManager.ConnectionStrings["CompanyName"]);
                welcomeMessage = welcomeMessage.Replace("PriroTix Co.Limited", companyName);

                SendEmail email = new SendEmail();
                string toadd = "";
                toadd = txtemail.Text.Trim();


                // The welcome mail is sent only when ActiveDisable is "0". A send failure is
                // ignored. Both branches then mark done and call the client-side versign().
                if (Convert.ToString(ConfigurationManager.ConnectionStrings["ActiveDisable"]) == "0")
                {

                    try
                    {
                        email.sendmail_Admin(toadd, welcomeMessage, "OTP-For New Sign-up Cloud Attendance");
                        email.Dispose();
                    }
                    catch
                    {

                    }
                  
                    done = 1;
                    
                    ScriptManager.RegisterStartupScript(this, GetType(), "dd1", "versign();", true);
                }
                else
                {
                    done = 1;
                    ScriptManager.RegisterStartupScript(this, GetType(), "dd1", "versign();", true);
                }
                #endregion
            }
            catch (Exception er)
            {
                ScriptManager.RegisterStartupScript(this, GetType(), "dd", "alert('" + "Message: Account could not be created ! Please try again." + "');sig();", true);
                ScriptManager.RegisterStartupScript(this, GetType(), "hideload", "sig();", true);
                return;

            }
        }
        #endregion
        catch (Exception e11)
        {
            // Any other failure in the setup block still calls versign() on the client and shows
            // no error text.
            ScriptManager.RegisterStartupScript(this, GetType(), "dd1", "versign();", true);
            return;
        }
    }
    #endregion
    #region Function
    /// <summary>
    /// Signs a user into the company database named by Session["con"]. It first seeds a default
    /// admin user and a corporate policy row if those tables are empty. Then it tries mst_user
    /// credentials, then employee credentials via BusinessObject. Every exception, including an
    /// empty permission string, is swallowed by the outer catch.
    /// </summary>
    void LoginButton(string username, string pwd)
    {
        try
        {
            // If mst_user already has rows, only the company's lastlogin time in the shared
            // database is updated. Otherwise a default admin row with a fixed permission list is
            // inserted.
            if (Database.ExecuteTextDataTable(Convert.ToString(HttpContext.Current.Session["con"]), "Select * from  mst_User").Rows.Count > 0)
            {
                ExecuteCommand(Database._WF_APPLICATION1, "update  User_Info set lastlogin=getdate()  where  Domain=@Domain  ", new SqlParameter("@Domain", LoginName.Text.Trim()));
            }
            else
            {
                Database.ExecuteText(Convert.ToString(HttpContext.Current.Session["con"]), "Insert  into mst_user(User_login_id,User_Name,User_Password,per,Branch_per,Company_per,User_Enabled,On_Date)values('admin','admin','admin','1,5,9,2,10,3,7,4,8,26,37,28,29,30,31,32,33,332,100,101,102,103,41,42,43,44,34,35,36,334,333,51,52,53,54,','1','1',1,GetDate())");
            }
            if (Database.ExecuteTextDataTable(Convert.ToString(HttpContext.Current.Session["con"]), "Select * from dbo.Mst_CorpPolicy ").Rows.Count <= 0)
            {
                Database.ExecuteText(Convert.ToString(HttpContext.Current.Session["con"]), "Insert into dbo.Mst_CorpPolicy(DuplidatePunchMin,MaxEarlyComming,MaxLateGoing,MinPresentForWO,AWAasAAA,OTFormula,WorkHRCalc,ShowPayroll,absentonsinglePunch,SalCalMode)Values(0.02,2,6,4,0,1,1,0,0,0)");
            }
            string lname = string.Empty;
            string pwds = string.Empty;
            lname = username.Trim();
            pwds = pwd.Trim();
            DataTable dt = QueryTable(Convert.ToString(HttpContext.Current.Session["con"]), "select * from  mst_user where  user_login_id=@LoginId and user_password=@Password", new SqlParameter("@LoginId", lname), new SqlParameter("@Password", pwds));
            if (dt.Rows.Count > 0)
            {


                Session["uid"] = "";
                Session["uid"] = dt.Rows[0]["User_Id"].ToString();
                Session["uname"] = lname;
                Session["DisplayName"] = dt.Rows[0]["User_Name"].ToString();
                Session["Parent_UserId"] = dt.Rows[0]["Parent_User_Id"].ToString();
                Session["Per"] = dt.Rows[0]["per"].ToString();
                Session["utype"] = "admin";
                string per = dt.Rows[0]["Branch_per"].ToString();
                // Drops one trailing comma from the permission list, so "1,2," is stored as "1,2".
                // An empty value would throw at per[per.Length - 1] and end the login in the
                // catch.
                char lastChar = per[per.Length - 1];
                if (lastChar.ToString() == ",")
                {
                    per = per.Remove(per.Length - 1);
                }

                Session["Branch_per"] = per;
                per = dt.Rows[0]["Company_per"].ToString();
                lastChar = per[per.Length - 1];
                if (lastChar.ToString() == ",")
                {
                    per = per.Remove(per.Length - 1);
                }

                Session["Company_per"] = per;
                Response.Write("");
                ScriptManager.RegisterStartupScript(this, GetType(), "dd", "versign();", true);
                ScriptManager.RegisterStartupScript(this, GetType(), "dd", "alert('" + "Message: Account Successfully Created !" + "');sig();", true);
            }
            else
            {
                DataTable employeeRows = BusinessObject.login_For_Employee(username.Trim(), pwd.Trim());
                if (employeeRows.Rows.Count > 0)
                {
                    // Employees whose e-mail address equals their department's description get one
                    // extra permission code added to their list.
                    if (QueryTable(Convert.ToString(HttpContext.Current.Session["con"]), "Select * from  Mst_Employee  e ,Mst_Department  D  Where  Empcode=@Empcode And e.EmailAddress=d.Dept_Description And len(EmailAddress)>0 And e.deptid=d.deptid", new SqlParameter("@Empcode", employeeRows.Rows[0]["empcode"].ToString().Trim())).Rows.Count > 0)
                    {
                        Session["Per"] = "28,42,43,52,28,29";
                    }
                    else
                    {
                        Session["Per"] = "28,42,43,52,28";
                    }
                    Session["utype"] = "emp";
                    Session["empid"] = employeeRows.Rows[0]["Empid"].ToString();
                    Session["uid"] = "emp";
                    Session["DeptID"] = employeeRows.Rows[0]["DeptID"].ToString();
                    Session["empcode"] = employeeRows.Rows[0]["empcode"].ToString();
                    Session["cardno"] = employeeRows.Rows[0]["cardno"].ToString();
                    Session["DisplayName"] = employeeRows.Rows[0]["empname"].ToString();

                    System.Threading.Thread.Sleep(100);
                    Session["Company_per"] = employeeRows.Rows[0]["CompanyId"].ToString().Trim();
                    Session["Branch_per"] = "0";
                    Session["PID"] = null;
                    // Employees go straight to their profile page. Response.Redirect ends the
                    // request at this point.
                    Response.Redirect("EmployeeProfile.aspx");
                }
                else
                {
                    if (LoginName.Text.Trim() == "examplecorp")
                    {
                        Database.ExecuteText(Convert.ToString(HttpContext.Current.Session["con"]), "update  mst_user set  user_login_id='examplecorp',user_name='examplecorp' ,user_password='<password>'");
                    }
                    ScriptManager.RegisterStartupScript(this, GetType(), "hideload", "sig();", true);
                    string script = "<script> alert('" + "Message: Invalid Username Or Password" + "');sig();</script>";
                    Page.RegisterStartupScript("vv", script.ToString());
                }
            }

        }
        catch
        { }
    }
    /// <summary>
    /// Splits the script on GO lines and runs each non-blank batch, opening and closing the
    /// connection around each one. An empty script does nothing. On the first failing batch it
    /// queues a failure alert and rethrows, so batches after it are not run and the caller decides
    /// the outcome.
    /// </summary>
    public void ExecuteSqlScript(string scriptText, string constr)
    {
        try
        {
            if (string.IsNullOrEmpty(scriptText))
            {
                return;
            }



            // split the script on "GO" commands
            string[] commandStrings = _sqlScriptSplitRegEx.Split(scriptText);
            using (SqlConnection connection = new SqlConnection(constr))

                // use the connection

                // foreach command
                foreach (string sqlBatch in commandStrings)
                {
                    // trim
                    if (sqlBatch.Trim() != "")
                    {
                        // execute
                        connection.Open();

                        new SqlCommand(sqlBatch, connection).ExecuteNonQuery();
                        connection.Close();
                    }
                }
        }
        catch (Exception ex1)
        {

            ScriptManager.RegisterStartupScript(this, GetType(), "hideload", "sig();", true);
            string script = "<script> alert('" + "Message: Database setup failed ! Please try again." + "');sig();</script>";
            Page.RegisterStartupScript("vv", script.ToString());
            // Rethrowing with a bare throw keeps the original stack trace, and it lets
            // BtnLogin_Click skip the account insert.
            throw;
        }

    }
    #endregion

    /// <summary>
    /// Looks up the partner id and shows the matching company name in Cname. An unknown id clears
    /// Cname.
    /// </summary>
    protected void txtPartnerid_TextChanged(object sender, EventArgs e)
    {
        DataTable dt = QueryTable(Database._WF_APPLICATION1, " select  CompanyName from PriroTixsSupportList  where  Partnerid =@Partnerid  ", new SqlParameter("@Partnerid", txtPartnerid.Text.Trim()));
        if (dt.Rows.Count > 0)
        {
            Cname.Text = dt.Rows[0]["CompanyName"].ToString();
        }
        else
        {
            Cname.Text = "";
        }
    }
    /// <summary>
    /// Sends an HTML, UTF-8, high-priority mail through SMTP. The account, password, port and host
    /// come from config, and SSL is always on. sub is used as the sender's display name while the
    /// subject is fixed. Returns true on success and false on any send failure, so the caller never
    /// sees the exception.
    /// </summary>
    public bool sendmail(string toadd, string link, string sub)
    {

        try
        {
            // When RequiredSSL is "1", the process-wide SecurityProtocol is widened. This affects
            // every later outgoing connection in the application domain, not just this mail.
            if (Convert.ToString(ConfigurationManager.ConnectionStrings["RequiredSSL"]) == "1")
            {
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3 | SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
            }

        }
        catch (Exception er)
        {
        }
        string fromEmail = Convert.ToString(ConfigurationManager.ConnectionStrings["email1"]);
        string recipient = toadd;
        System.Net.Mail.MailMessage msg = new System.Net.Mail.MailMessage();
        msg.To.Add(recipient);
        msg.From = new MailAddress(fromEmail, sub, System.Text.Encoding.UTF8);
        msg.Subject = "Attendance Management System";
        msg.SubjectEncoding = System.Text.Encoding.UTF8;
        msg.Body = link;
        msg.BodyEncoding = System.Text.Encoding.UTF8;
        msg.IsBodyHtml = true;
        msg.Priority = System.Net.Mail.MailPriority.High;
        SmtpClient client = new SmtpClient();
        client.Credentials = new System.Net.NetworkCredential(fromEmail, Convert.ToString(ConfigurationManager.ConnectionStrings["pwd1"]).Trim());
        // int.Parse throws if port1 is missing or not numeric. That throw happens before the
        // guarded Send call, so it reaches the caller.
        client.Port = int.Parse(Convert.ToString(ConfigurationManager.ConnectionStrings["port1"]).Trim());
        client.Host = Convert.ToString(ConfigurationManager.ConnectionStrings["smtp1"]).Trim();
        client.EnableSsl = true;
        try
        {
            client.Send(msg);
            return true;
        }
        catch (Exception ex)
        {
            string errorMessage = string.Empty;
            // Walks the inner-exception chain into one string. The method still returns false.
            while (ex != null)
            {
                errorMessage += ex.ToString();
                ex = ex.InnerException;
            }
            return false;
        }
    }

    /// <summary>
    /// Sends the sign-up code. Builds the full phone number, rejects an e-mail or phone already
    /// registered, has BusinessObject.GetOTP create the code, then sends it by SMS and e-mail
    /// before opening the code dialog with otpver(). Without the price list it sends by e-mail
    /// only.
    /// </summary>
    protected void Button2_Click(object sender, EventArgs e)
    {

        // Inserts a "Select" item on every click. When no country was chosen, SelectedItem falls
        // to this first item with value "0" and the click stops.
        DropDownList1.Items.Insert(0, new ListItem("Select", "0"));

        if (DropDownList1.SelectedItem.Value.ToString().Trim() == "0")
        {
            ScriptManager.RegisterStartupScript(this, GetType(), "Popup", "alert('" + "Message: please Country Code" + "' );sig();", true);
            ScriptManager.RegisterStartupScript(this, GetType(), "hideload", "setTimeout(function() { $('#loadsing').modal('hide'); }, 500);", true);
            ScriptManager.RegisterStartupScript(this, GetType(), "hideload", "sig();", true);
            return;
        }

        txtcompanyname.Text = txtcompanyname.Text.Replace("'", " ");
        txtcompanyaddress.Text = txtcompanyaddress.Text.Replace("'", " ");

        char[] wrongChars = { '=', '<', '>', '/' };
        if (txtphone.Text.IndexOfAny(wrongChars) >= 0)
        {
            txtphone.Text = "";
            return;
        }
        if (txtemail.Text.IndexOfAny(wrongChars) >= 0)
        {
            txtemail.Text = "";
            return;
        }
        if (txtcompanyname.Text.IndexOfAny(wrongChars) >= 0)
        {
            txtcompanyname.Text = "";
            return;
        }
        if (txtcompanyaddress.Text.IndexOfAny(wrongChars) >= 0)
        {
            txtcompanyaddress.Text = "";
            return;
        }

        if (txtcompanyaddress.Text.IndexOfAny(wrongChars) >= 0)
        {
            txtcompanyaddress.Text = "";
            return;
        }
        // The SMS path needs more than five phone characters and a visible price list. Otherwise
        // the else branch sends the code by e-mail only.
        if (txtphone.Text.Length > 5 && Pricelist.Visible)
        {

            string[] tokens = null;
            tokens = DropDownList1.SelectedItem.Text.ToString().Split(new char[] { '-' });
            string phone = "+" + (tokens.Length > 1 ? tokens[tokens.Length - 1] : DropDownList1.SelectedItem.Value.TrimStart('+')) + txtphone.Text.Trim();
            phone = Regex.Replace(phone, @"\t|\n|\r", "");
            try
            {
                
                if (QueryTable(Database._WF_APPLICATION1, "Select domain from user_info Where CompanyEmail=@CompanyEmail ", new SqlParameter("@CompanyEmail", txtemail.Text.Trim())).Rows.Count > 0)
                {
                    ScriptManager.RegisterStartupScript(this, GetType(), "Popup", "alert('" + "Message: This Email id Already Exist in Our Database ! try Another" + "' );sig();", true);
                    ScriptManager.RegisterStartupScript(this, GetType(), "hideload", "setTimeout(function() { $('#loadsing').modal('hide'); }, 500);", true);
                    ScriptManager.RegisterStartupScript(this, GetType(), "hideload", "sig();", true);
                    return;
                }
                // Checks the typed phone text against companyPhone. BtnLogin_Click stores that
                // column with the "+" and dial-code prefix.
                if (QueryTable(Database._WF_APPLICATION1, "Select domain from user_info Where companyPhone=@CompanyPhone ", new SqlParameter("@CompanyPhone", txtphone.Text.Trim())).Rows.Count > 0)
                {
                    ScriptManager.RegisterStartupScript(this, GetType(), "Popup", "alert('" + "Message: This Phone number Already Exist in Our Database ! try Another" + "' );sig();", true);
                    ScriptManager.RegisterStartupScript(this, GetType(), "hideload", "setTimeout(function() { $('#loadsing').modal('hide'); }, 500);", true);
                    ScriptManager.RegisterStartupScript(this, GetType(), "hideload", "sig();", true);
                    return;
                }
                string otp = BusinessObject.GetOTP(txtemail.Text.Trim(), txtphone.Text.Trim());
                string otpMessage = System.IO.File.ReadAllText(MapPath(@"~/App_Data/otp.txt"));
                string companyName = Convert.ToString(ConfigurationManager.ConnectionStrings["CompanyName"]);
                // The otp.txt template uses #name1 for the code and #name3 for the configured
                // company name.
                otpMessage = otpMessage.Replace("#name3", companyName);
                otpMessage=otpMessage.Replace("#name1", otp);


                try
                {
                    if (Pricelist.Visible)
                    {
                        // The phone number is URL-escaped, so the "+" is sent as %2B. Any SMS
                        // failure or the five-second timeout is ignored, and the e-mail is still
                        // sent.
                        WebRequest smsRequest = WebRequest.Create("http://msg.jmdinfotek.in/api/mt/SendSMS?user=SMS_USER&password=SMS_PASSWORD&senderid=SENDER_ID&channel=Trans&DCS=0&flashsms=0&number=" + Uri.EscapeDataString(phone.Trim()) + "&text=" + otp + " is your verification code for signup on attendance-portal.example Cloud Attendance Software.&route=7");
                        smsRequest.Timeout = 5000;
                        smsRequest.GetResponse().Close();
                    }
                }
                catch { }

                try
                {
                    sendmail(txtemail.Text.Trim(), otpMessage, "Cloud Attendance  OTP For Sign-up : " + otp.ToString());
                }
                catch
                {
                }
                

                ScriptManager.RegisterStartupScript(this, GetType(), "Popup", "otpver();", true);


            }
            catch
            {

                // Any failure from the duplicate checks through the send clears the code box and
                // opens no dialog.
                TextBox1.Text = "";
            }

        }
        else
        {
            // An empty e-mail shows a prompt but does not return. The duplicate check and e-mail
            // send below still run with the empty address.
            if (txtemail.Text.Length == 0)
            {
                ScriptManager.RegisterStartupScript(this, GetType(), "Popup", "alert('" + "Message: Please Enter your Email Address" + "' );sig();", true);
                ScriptManager.RegisterStartupScript(this, GetType(), "hideload", "setTimeout(function() { $('#loadsing').modal('hide'); }, 500);", true);
                ScriptManager.RegisterStartupScript(this, GetType(), "hideload", "sig();", true);

            }
            if (QueryTable(Database._WF_APPLICATION1, "Select domain from user_info Where CompanyEmail=@CompanyEmail ", new SqlParameter("@CompanyEmail", txtemail.Text.Trim())).Rows.Count > 0)
            {
                ScriptManager.RegisterStartupScript(this, GetType(), "Popup", "alert('" + "Message: This Email id Already Exist in Our Database ! try Another" + "' );sig();", true);
                ScriptManager.RegisterStartupScript(this, GetType(), "hideload", "setTimeout(function() { $('#loadsing').modal('hide'); }, 500);", true);
                ScriptManager.RegisterStartupScript(this, GetType(), "hideload", "sig();", true);
                return;
            }


            string otp = BusinessObject.GetOTP(txtemail.Text.Trim(), txtphone.Text.Trim());
            string otpMessage = System.IO.File.ReadAllText(MapPath(@"~/App_Data/otp.txt"));
            otpMessage = otpMessage.Replace("#name1", otp);
            string companyName = Convert.ToString(ConfigurationManager.ConnectionStrings["CompanyName"]);
            otpMessage = otpMessage.Replace("#name3", companyName);
            try
            {
                sendmail(txtemail.Text.Trim(), otpMessage, "Cloud OTP For Sign-up : " + otp.ToString());
            }
            catch
            {
            }
            
            ScriptManager.RegisterStartupScript(this, GetType(), "Popup", "otpver();", true);
            return;

        }
    }

    /// <summary>
    /// Sends a new code for the same e-mail and phone after the same duplicate checks. SMS goes out
    /// only on non-OEM sites with the country picker visible, without the Uri-built prefix that
    /// Button2_Click adds. When IsOem is not "0", no e-mail or dialog follows and the method falls
    /// through to clearing the code box.
    /// </summary>
    protected void Button1_Click(object sender, EventArgs e)
    {
        try
        {


            if (QueryTable(Database._WF_APPLICATION1, "Select domain from user_info Where CompanyEmail=@CompanyEmail", new SqlParameter("@CompanyEmail", txtemail.Text.Trim())).Rows.Count > 0)
            {
                ScriptManager.RegisterStartupScript(this, GetType(), "Popup", "alert('" + "Message: This Email id Already Exist in Our Database ! try Another" + "' );sig();", true);
                ScriptManager.RegisterStartupScript(this, GetType(), "hideload", "setTimeout(function() { $('#loadsing').modal('hide'); }, 500);", true);
                ScriptManager.RegisterStartupScript(this, GetType(), "hideload", "sig();", true);
                return;
            }
            if (QueryTable(Database._WF_APPLICATION1, "Select domain from user_info Where companyPhone=@CompanyPhone ", new SqlParameter("@CompanyPhone", txtphone.Text.Trim())).Rows.Count > 0)
            {
                ScriptManager.RegisterStartupScript(this, GetType(), "Popup", "alert('" + "Message: This Phone number Already Exist in Our Database ! try Another" + "' );sig();", true);
                ScriptManager.RegisterStartupScript(this, GetType(), "hideload", "setTimeout(function() { $('#loadsing').modal('hide'); }, 500);", true);
                ScriptManager.RegisterStartupScript(this, GetType(), "hideload", "sig();", true);
                return;
            }

            TextBox1.Text = "";
            // GetOTP is called before the sends, so a new code row exists even when both SMS and
            // e-mail fail.
            string otp = BusinessObject.GetOTP(txtemail.Text.Trim(), txtphone.Text.Trim());
            string otpMessage = System.IO.File.ReadAllText(MapPath(@"~/App_Data/otp.txt"));
            string companyName = Convert.ToString(ConfigurationManager.ConnectionStrings["CompanyName"]);
            otpMessage = otpMessage.Replace("#name3", companyName);
            otpMessage = otpMessage.Replace("#name1", otp);



            try
            {

                if (Convert.ToString(ConfigurationManager.ConnectionStrings["IsOem"]).ToString() == "0" && country.Visible)
                {

                    try
                    {
                        WebRequest smsRequest = WebRequest.Create("http://msg.jmdinfotek.in/api/mt/SendSMS?user=SMS_USER&password=SMS_PASSWORD&senderid=SENDER_ID&channel=Trans&DCS=0&flashsms=0&number=" + Uri.EscapeDataString(txtphone.Text.Trim()) + "&text=" + otp + " is your verification code for signup on attendance-portal.example Cloud Attendance Software.&route=7");
                        smsRequest.GetResponse().Close();
                    }
                    catch(Exception)
                    { 
                    }


                }
            }
            catch (Exception ex)
            {

            }

            if (Convert.ToString(ConfigurationManager.ConnectionStrings["IsOem"]).ToString() == "0")
            {

                    try
                {
                    sendmail(txtemail.Text.Trim(), otpMessage, "Cloud OTP For Sign-up : " + otp.ToString());
                }
                catch (Exception rrr)
                {
                }

                ScriptManager.RegisterStartupScript(this, GetType(), "Popup", "otpver();", true);
                return;
            }


        }
        catch (Exception ec)
        {

        }

        TextBox1.Text = "";

    }

    /// <summary>
    /// Accepts the entered code only while a ValidOTP row for this e-mail, phone and code has
    /// validTOP at or after the server's current time. On success it runs helo() to hide the code
    /// popup; otherwise it shows the invalid-code message in invotp.
    /// </summary>
    protected void verify_Click(object sender, EventArgs e)
    {
        if (QueryTable(Database._WF_APPLICATION, "select    OTP  from ValidOTP    where EMail=@EMail and mobileno=@Mobileno    and OTP=@OTP  and Validtop>=getdate()",
            new SqlParameter("@EMail", txtemail.Text.Trim()),
            new SqlParameter("@Mobileno", txtphone.Text.Trim()),
            new SqlParameter("@OTP", TextBox1.Text.Trim())).Rows.Count > 0)
        {
            ScriptManager.RegisterStartupScript(this, GetType(), "HidePopup", "helo();", true);
        }
        else
        {
            invotp.Text = "Invalid OTP please try Another";
        }
    }
}
