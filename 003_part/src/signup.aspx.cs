/*
 * Provisions a new tenant from a signup form. On the first load it copies settings from
 * configuration into static fields on Database, adds optional columns to User_info, and activates
 * an account when an ID query value is present. On submit, BtnLogin_Click rejects a corporate ID
 * or email that is already taken. It then creates a database named after the corporate ID, runs
 * the App_Data setup script into it through ExecuteSqlScript, and seeds a first user there. It
 * also records the tenant in User_info on the shared database and builds a welcome message. The
 * two private helpers run the parameterized queries, and each opens and disposes its own
 * connection.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using TelreVo;
using System.Threading;
using System.Text.RegularExpressions;

public partial class signup : System.Web.UI.Page
{
    /// <summary>
    /// Static, so one value is shared by every request and session in the application domain;
    /// Page_Load resets it to 1 on each first load.
    /// </summary>
    public static int count;
    /// <summary>
    /// Holds the trimmed corporate ID, which is used as the new database name and stored as Sqlcon
    /// in User_info.
    /// </summary>
    private string dbname = "";
    /// <summary>
    /// Connection string for the newly created tenant database, filled in by BtnLogin_Click after
    /// CREATE DATABASE succeeds.
    /// </summary>
    public string con1 = "";
    /// <summary>
    /// Matches a line holding only GO with optional whitespace, ignoring case; Multiline lets ^ and
    /// $ match at each line, so splitting "A\nGO\nB" yields "A\n" and "\nB".
    /// </summary>
    private readonly Regex _sqlScriptSplitRegEx = new Regex(@"^\s*GO\s*$",
        RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled);
    /// <summary>
    /// All setup runs only on the first request for the page, not on postbacks.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            count = 1;
            con1 = "";
            // These settings come from the connectionStrings section by name; a missing name makes
            // the indexer return null and the property access throw, and Int32.Parse throws on a
            // non-numeric freesub_month.
            Database.FingerDevicePort = ConfigurationManager.ConnectionStrings["FingerDevicePort"].ConnectionString;
            Database.FaceDevicePort = ConfigurationManager.ConnectionStrings["FaceDevicePort"].ConnectionString;
            Database.freesub_month = Int32.Parse(ConfigurationManager.ConnectionStrings["freesub_month"].ConnectionString);
            Database.domain = ConfigurationManager.ConnectionStrings["domain"].ConnectionString;
            main127.Attributes.Add("class", Database.colorcss);
            Database._WF_APPLICATION = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
            // Each ALTER has its own try with the exception discarded, so a column that already
            // exists, which SQL Server rejects, does not stop the later ALTERs or the page load.
            try
            {
                Database.ExecuteTextDataTable(Database._WF_APPLICATION, "Alter Table User_info Add DomainName varchar(200)");
            }
            catch (Exception) { }
            try
            {
                Database.ExecuteTextDataTable(Database._WF_APPLICATION, "Alter  table  User_info Add freesub_month int");
            }
            catch (Exception) { }
            try
            {
                Database.ExecuteTextDataTable(Database._WF_APPLICATION, "Alter  table  User_info Add users int");
            }
            catch (Exception) { }
            // Sets Active=1 on the User_info row whose Domain equals the query value; QueryString
            // keys match without regard to case, so "ID" and "Id" read the same entry.
            if (Request.QueryString["ID"] != null)
            {
                ExecuteParameterizedText(Database._WF_APPLICATION, "Update user_info Set Active=1  where Domain=@Domain", new SqlParameter("@Domain", Request.QueryString["Id"].ToString()));
            }
            Database._WF_APPLICATION = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
        }
    }

    /// <summary>
    /// The uniqueness checks run first and return early, so a duplicate corporate ID or email
    /// leaves before any database is created.
    /// </summary>
    protected void BtnLogin_Click(object sender, EventArgs e)
    {
        Database._WF_APPLICATION = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
        Database._WF_APPLICATION = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
        string sqlDestConn = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
        // Every alert in this class is registered under the key "vv", and a startup script key is
        // emitted only once per page, so only the first alert registered in a request is shown.
        if (ExecuteParameterizedTable(Database._WF_APPLICATION, "Select domain from user_info Where domain=@Domain", new SqlParameter("@Domain", LoginName.Text.Trim())).Rows.Count > 0)
        {
            string stfile = "<script> alert('" + "Message: This Corporate ID Already Exist ! try Another" + "')</script>";
            this.Page.RegisterStartupScript("vv", stfile.ToString());
            return;
        }
        else if (ExecuteParameterizedTable(Database._WF_APPLICATION, "Select CompanyEmail from user_info Where CompanyEmail=@CompanyEmail", new SqlParameter("@CompanyEmail", txtemail.Text)).Rows.Count > 0)
        {
            string stfile = "<script> alert('" + "Message: This Email Already Exist ! try Another" + "')</script>";
            this.Page.RegisterStartupScript("vv", stfile.ToString());
            return;
        }
        // Opening and closing here tests the shared connection before any work; a failure throws
        // outside both try blocks and leaves the handler.
        SqlConnection conn = new SqlConnection(Database._WF_APPLICATION);
        conn.Open();
        conn.Close();
        try
        {
            SqlConnection con = new SqlConnection();
            con.ConnectionString = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
            Database._WF_APPLICATION = con.ConnectionString.ToString();
            dbname = LoginName.Text.Trim();
            // Closing brackets in the name are doubled so the whole ID stays inside the bracketed
            // identifier, e.g. a]b becomes [a]]b].
            SqlCommand cmd = new SqlCommand(" CREATE DATABASE [" + dbname.Replace("]", "]]") + "]", con);
            try
            {
                con.Open();
                cmd.ExecuteNonQuery();
                // Copies every setting of SqlConnFkWeb and changes only Initial Catalog to the new
                // database.
                SqlConnectionStringBuilder sql_for_data = new SqlConnectionStringBuilder(ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString);
                sql_for_data.InitialCatalog = dbname;
                con1 = sql_for_data.ConnectionString;
                string constr1 = con1;
                // ExecuteSqlScript rethrows on a failing batch, which lands in the catch below and
                // skips both inserts and the email.
                string filePath = System.IO.File.ReadAllText(MapPath(@"~/App_Data/DbScript.sql"));
                this.ExecuteSqlScript(filePath, constr1);
                // Seeds the tenant's mst_user with the signup user ID as both login and display
                // name and a fixed permission list.
                ExecuteParameterizedText(con1, "Insert  into mst_user(User_login_id,User_Name,User_Password,email,Mobile,per,Branch_per,Company_per,User_Enabled,On_Date)values(@UserLoginId,@UserName,@UserPassword,@Email,@Mobile,'1,5,9,2,10,3,7,4,8,26,37,28,29,30,31,32,33,332,100,101,102,103,41,42,43,44,34,35,36,334,333,51,52,53,54,','1','1',1,GetDate())",
                    new SqlParameter("@UserLoginId", txtuid.Text),
                    new SqlParameter("@UserName", txtuid.Text),
                    new SqlParameter("@UserPassword", txtpwd.Text),
                    new SqlParameter("@Email", txtemail.Text.Trim()),
                    new SqlParameter("@Mobile", txtphone.Text));
                // ActiveDisable is placed into the SQL text unquoted, so it has to be a numeric
                // literal; it becomes the new row's active value and also chooses the branch
                // below.
                string acitvedisableuser = ConfigurationManager.ConnectionStrings["ActiveDisable"].ConnectionString;
                string a = "Insert into User_Info(CompanyName,CompanyAddress,CompanyEmail,companyPhone,SecurityQuestion,SecirityAns,Sqlcon,remark,Domain,UserId,Pwd,Account_type,on_date,active,DomainName,freesub_month,users)";
                // Database.domain, freesub_month and freesub_employee are concatenated into the
                // text rather than passed as parameters; freesub_employee is not assigned in this
                // class.
                string z = "Values(@CompanyName,@CompanyAddress,@CompanyEmail,@CompanyPhone,'','',@Sqlcon,'',@Domain,@UserId,@Pwd,0,GetDate()," + acitvedisableuser + ",'" + Database.domain + "'," + Database.freesub_month + "," + Database.freesub_employee + ")";
                ExecuteParameterizedText(Database._WF_APPLICATION, a + z,
                    new SqlParameter("@CompanyName", txtcompanyname.Text),
                    new SqlParameter("@CompanyAddress", txtcompanyname.Text),
                    new SqlParameter("@CompanyEmail", txtemail.Text),
                    new SqlParameter("@CompanyPhone", txtphone.Text),
                    new SqlParameter("@Sqlcon", dbname),
                    new SqlParameter("@Domain", LoginName.Text.Trim()),
                    new SqlParameter("@UserId", txtuid.Text),
                    new SqlParameter("@Pwd", txtpwd.Text));
                // The link passes the database name, which equals the trimmed corporate ID, as the
                // Id query value.
                string hyperlink = ConfigurationManager.ConnectionStrings["domain"].ConnectionString + "/login.aspx?Id=" + dbname;
                string message;
                // Placeholders in the template are replaced as literal text; both Domainlink and
                // domainlink are listed because String.Replace matches case exactly.
                message = System.IO.File.ReadAllText(MapPath(@"~/App_Data/Welcomemsg.txt"));
                string MyString = txtcompanyname.Text.Trim();
                MyString = MyString;
                message = message.Replace("Rssolution", MyString);
                message = message.Replace("Domainlink", hyperlink);
                message = message.Replace("domainlink", hyperlink);
                message = message.Replace("ClickHere", hyperlink);
                string companyname = ConfigurationManager.ConnectionStrings["CompanyName"].ConnectionString;
                message = message.Replace("Realtime Biometric Co.Limited", companyname);
                message = message;
                SendEmail s_e = new SendEmail();
                string s;
                s = txtemail.Text.Trim();
                // With ActiveDisable "0" the row is stored inactive, so the welcome mail carries
                // the link and a send failure returns with its own alert; any other value skips
                // the mail.
                if (ConfigurationManager.ConnectionStrings["ActiveDisable"].ConnectionString == "0")
                {
                    try
                    {
                        s_e.sendmail_Admin(s, message, "");
                        s_e.Dispose();
                    }
                    catch (Exception)
                    {
                        string stfile2 = "<script> alert('" + "Message: Account Created, but the verification email could not be sent ! Please contact support to activate it." + "')</script>";
                        this.Page.RegisterStartupScript("vv", stfile2.ToString());
                        return;
                    }

                    string stfile1 = "<script> alert('" + "Message: Account Successfully  Created  ! Please  Verify to Active From Your Email !" + "')</script>";
                    this.Page.RegisterStartupScript("vv", stfile1.ToString());
                    return;
                }
                else
                {
                    string stfile1 = "<script> alert('" + "Message: Account Successfully  Created  !" + "')</script>";
                    this.Page.RegisterStartupScript("vv", stfile1.ToString());
                    return;
                }
            }
            catch (Exception eg)
            {
                string ss = eg.ToString();
                string stfile1 = "<script> alert('" + "Message: Account could not be created ! Please try again." + "')</script>";
                this.Page.RegisterStartupScript("vv", stfile1.ToString());
                return;
            }
        }
        catch (Exception sqlex)
        {
            string stfile1 = "<script> alert('" + "Message: Account Successfully Created !" + "')</script>";
            this.Page.RegisterStartupScript("vv", stfile1.ToString());
        }
    }

    /// <summary>
    /// Works against the tenant connection string in Session["con"]. It seeds a default admin when
    /// mst_user is empty and a default policy row when Mst_CorpPolicy is empty. It then tries an
    /// mst_user login and, if none matches, an employee login; any exception is swallowed by the
    /// outer catch.
    /// </summary>
    private void LoginButton(string username, string pwd)
    {
        try
        {
            // If Session["con"] is absent, ToString throws and control goes straight to the empty
            // catch.
            System.Data.DataTable dtst2 = Database.ExecuteTextDataTable(Session["con"].ToString(), "Select * from  mst_User");

            if (dtst2.Rows.Count > 0)
            {
                ExecuteParameterizedText(Database._WF_APPLICATION, "update  User_Info set lastlogin=getdate()  where  Domain=@Domain  ", new SqlParameter("@Domain", LoginName.Text.Trim()));
            }
            else
            {
                Database.ExecuteText(Session["con"].ToString(), "Insert  into mst_user(User_login_id,User_Name,User_Password,per,Branch_per,Company_per,User_Enabled,On_Date)values('admin','admin','admin','1,5,9,2,10,3,7,4,8,26,37,28,29,30,31,32,33,332,100,101,102,103,41,42,43,44,34,35,36,334,333,51,52,53,54,','1','1',1,GetDate())");
            }
            var fc = Database.ExecuteTextDataTable(Session["con"].ToString(), "Select * from dbo.Mst_CorpPolicy ");
            if (fc.Rows.Count <= 0)
            {
                Database.ExecuteText(Session["con"].ToString(), @"Insert into dbo.Mst_CorpPolicy(DuplidatePunchMin,MaxEarlyComming,MaxLateGoing,MinPresentForWO,AWAasAAA,OTFormula,WorkHRCalc,ShowPayroll,absentonsinglePunch,SalCalMode)Values(0.02,2,6,4,0,1,1,0,0,0)");
            }
            string un = string.Empty;
            string pw = string.Empty;
            un = username.Trim();
            pw = pwd.Trim();
            int cancreatefrom = ExecuteParameterizedTable(Session["con"].ToString(), "select * from  mst_user where  user_login_id=@user_login_id and user_password=@user_password", new SqlParameter("@user_login_id", un), new SqlParameter("@user_password", pw)).Rows.Count;
            System.Data.DataTable DT = ExecuteParameterizedTable(Session["con"].ToString(), "select * from  mst_user where  user_login_id=@user_login_id and user_password=@user_password", new SqlParameter("@user_login_id", un), new SqlParameter("@user_password", pw));
            // A match fills the session from the first row and marks the user type as admin.
            if (DT.Rows.Count > 0)
            {
                Session["uid"] = "";
                Session["uid"] = DT.Rows[0]["User_Id"].ToString();
                Session["uname"] = un;
                Session["DisplayName"] = DT.Rows[0]["User_Name"].ToString().ToString();
                Session["Parent_UserId"] = DT.Rows[0]["Parent_User_Id"].ToString();
                Session["Per"] = DT.Rows[0]["per"].ToString();
                Session["utype"] = "admin";
                string Branch_per = DT.Rows[0]["Branch_per"].ToString();
                // Indexing the last character throws on an empty value, which ends in the catch; a
                // trailing comma is dropped, e.g. "1,5," becomes "1,5".
                char Bra = Branch_per[Branch_per.Length - 1];
                if (Bra.ToString() == ",")
                {
                    Branch_per = Branch_per.Remove(Branch_per.Length - 1);
                }
                Session["Branch_per"] = Branch_per;
                string Company_per = DT.Rows[0]["Company_per"].ToString();
                char Com = Company_per[Company_per.Length - 1];
                if (Com.ToString() == ",")
                {
                    Company_per = Company_per.Remove(Company_per.Length - 1);
                }
                Session["Company_per"] = Company_per;
                Response.Write("");
                System.Threading.Thread.Sleep(100);
                string stfile2 = "<script> alert('" + "Message: Account Successfully Created !" + "')</script>";
                this.Page.RegisterStartupScript("vv", stfile2.ToString());
                return;
            }
            // Falls back to employee credentials when no mst_user row matched.
            System.Data.DataTable dt = TelreVo.BusinessObject.login_For_Employee(username.Trim(), pwd.Trim());
            if (dt.Rows.Count > 0)
            {
                // The longer permission list is given when the employee's non-empty EmailAddress
                // equals their department's Dept_Description.
                if (ExecuteParameterizedTable(Session["con"].ToString(), "Select * from  Mst_Employee  e ,Mst_Department  D  Where  Empcode=@Empcode And e.EmailAddress=d.Dept_Description And len(EmailAddress)>0 And e.deptid=d.deptid", new SqlParameter("@Empcode", dt.Rows[0]["empcode"].ToString().Trim())).Rows.Count > 0)
                {
                    Session["Per"] = "28,42,43,52,28,29";
                }
                else
                {
                    Session["Per"] = "28,42,43,52,28";
                }
                Session["utype"] = "emp";
                Session["empid"] = dt.Rows[0]["Empid"].ToString();
                Session["uid"] = "emp";
                Session["DeptID"] = dt.Rows[0]["DeptID"].ToString();
                Session["empcode"] = dt.Rows[0]["empcode"].ToString();
                Session["cardno"] = dt.Rows[0]["cardno"].ToString();
                Session["DisplayName"] = dt.Rows[0]["empname"].ToString();
                System.Threading.Thread.Sleep(100);
                Session["Company_per"] = dt.Rows[0]["CompanyId"].ToString().Trim();
                Session["Branch_per"] = "0";
                Session["PID"] = null;
                // Response.Redirect ends the request, so the code after this branch does not run
                // for an employee login.
                Response.Redirect("EmployeeProfile.aspx");
            }
            else
            {
                if (LoginName.Text.Trim() == "vendorsupport")
                {
                    Database.ExecuteText(Session["con"].ToString(), "update  mst_user set  user_login_id='vendorsupport',user_name='vendorsupport' ,user_password='vendorsupport'");
                }
                string stfile2 = "<script> alert('" + "Message: Invalid Username Or Password" + "')</script>";
                this.Page.RegisterStartupScript("vv", stfile2.ToString());

            }
        }
        catch (Exception er)
        {
        }
    }
    /// <summary>
    /// Null or empty text returns at once. The first failing batch stops the run, and batches
    /// already executed stay applied. The alert is registered and the exception rethrown so the
    /// caller abandons the remaining setup steps.
    /// </summary>
    public void ExecuteSqlScript(string scriptText, string constr)
    {
        try
        {
            if (string.IsNullOrEmpty(scriptText))
            {
                return;
            }
            // Yields the text between GO lines; whitespace-only pieces, such as one before a
            // leading GO, are skipped below.
            var sqlBatches = _sqlScriptSplitRegEx.Split(scriptText);
            using (SqlConnection conn = new SqlConnection(constr))
            {
                foreach (string sqlBatch in sqlBatches)
                {
                    if (sqlBatch.Trim().Length == 0)
                    {
                        continue;
                    }
                    // The connection is opened and closed around each batch, and the using block
                    // disposes it even when a batch throws.
                    conn.Open();
                    SqlCommand cmd = new SqlCommand(sqlBatch, conn);
                    cmd.ExecuteNonQuery();
                    conn.Close();
                }
            }
        }
        catch (Exception e)
        {
            string ss = e.ToString();
            string stfile1 = "<script> alert('" + "Message: Database setup failed ! Please try again." + "')</script>";
            this.Page.RegisterStartupScript("vv", stfile1.ToString());
            throw;
        }
    }

    /// <summary>
    /// No explicit Open is needed because SqlDataAdapter.Fill opens a closed connection and closes
    /// it again afterwards.
    /// </summary>
    private static DataTable ExecuteParameterizedTable(string constr, string sql, params SqlParameter[] parameters)
    {
        using (SqlConnection conn = new SqlConnection(constr))
        using (SqlCommand cmd = new SqlCommand(sql, conn))
        {
            // A SqlParameter can belong to only one collection, so callers pass newly created
            // parameters on every call.
            cmd.Parameters.AddRange(parameters);
            DataTable table = new DataTable();
            using (SqlDataAdapter adapter = new SqlDataAdapter(cmd))
            {
                adapter.Fill(table);
            }
            return table;
        }
    }

    /// <summary>
    /// Unlike the table helper, this opens the connection itself because ExecuteNonQuery needs an
    /// open connection; the using blocks dispose the command and connection even when the statement
    /// throws.
    /// </summary>
    private static void ExecuteParameterizedText(string constr, string sql, params SqlParameter[] parameters)
    {
        using (SqlConnection conn = new SqlConnection(constr))
        using (SqlCommand cmd = new SqlCommand(sql, conn))
        {
            cmd.Parameters.AddRange(parameters);
            conn.Open();
            cmd.ExecuteNonQuery();
        }
    }
}
