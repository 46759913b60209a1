/*
 * Runs the login page: on the first request it fills branding labels from configuration and the
 * Database class, checks the licence days, and restores the language choice from a cookie. A
 * licence result below one day sends the browser to licence.aspx. Sign-in stores the chosen
 * language in session and in a one-year cookie, rejects input containing certain characters, and
 * then LoginButton tries mst_user (admin) before the employee login call. Either match fills a set
 * of session keys plus an AuthToken cookie and redirects. Button2_Click runs updateDB, a long run
 * of schema changes, most of which swallow their own errors so later steps still run. State is
 * shared through session, static Database fields and the static count.
 */
using System;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using System.Data.SqlClient;
using System.Text;
using System.Threading;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using TelreVo;
using Zaltezo._7;
using System.Web.UI;


public partial class loginnew : System.Web.UI.Page
{

    /// <summary>
    /// Static, so one value is shared by every request and user in the application domain rather
    /// than kept per page instance.
    /// </summary>
    public static int count = 0;
    string dbname = "";

    /// <summary>
    /// All the setup runs only on the first GET. Postbacks skip it, so control values restored from
    /// view state are not reset before the click handlers read them.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {


            // Empties DropDownList1 so no items from the markup remain on the first render.
            DropDownList1.Items.Clear();

           
            // Stores the server's current date as text in year-month-day form with four-digit year
            // and hyphens, using the server clock rather than the browser's.
            Session["ClientDate1"] = DateTime.Now.ToString("yyyy-MM-dd");
            // Both image controls show the same logo path, read from the static
            // Database.logoimagewhite.
            output.Src = Database.logoimagewhite;
            Img.Src = Database.logoimagewhite;
            // Database._WF_APPLICATION is a static field that later Database.ExecuteText calls
            // receive as their connection string. It is set from the SqlConnFkWeb entry before any
            // of those calls run.
            Database._WF_APPLICATION = System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
            Database._WF_APPLICATION = System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
            // If the email1 or Phoneno entries are missing from the connection strings section,
            // the indexer returns null and reading ConnectionString throws. The label text set
            // here is replaced by the Database values just below.
            lblemail.Text = System.Configuration.ConfigurationManager.ConnectionStrings["email1"].ConnectionString;
            lblphoneno.Text = System.Configuration.ConfigurationManager.ConnectionStrings["Phoneno"].ConnectionString;
       
            // These values, not the configuration entries above, are what the labels finally show.
            lblphoneno.Text = Database.Phoneno;
            lblemail.Text = Database.Emailid;
            lblFooter.Text = Database.footer;
                    // Applies the colour theme by setting the class attribute of main125 from
                    // Database.colorcss.
                    main125.Attributes.Add("class", Database.colorcss);

 // The day count from Liccheckdays is cast to int, which truncates toward zero; a result of 12.7
 // days shows as 12.
 Lblsub.Text = "Software V25.8 Licence Left days :  " + ((int)Database.Liccheckdays(""));

            // Sets the shared static to 1 on every first load by any user.
            count = 1;


            #region
            // Resets the public con1 field on each first load.
            con1 = "";

            main125.Attributes.Add("class", Database.colorcss);


            // Copies the finger and face device port settings from configuration into static
            // Database fields, so they apply across the whole application.
            Database.FingerDevicePort = System.Configuration.ConfigurationManager.ConnectionStrings["timmydevicelist_Port"].ConnectionString;
            Database.FaceDevicePort = System.Configuration.ConfigurationManager.ConnectionStrings["Smakbiodevicelist_Port"].ConnectionString;

            // Both statements share one try block. When the ALTER throws, for example because
            // Totalemployee already exists, the UPDATE is skipped as well and the error is
            // dropped.
            try
            {



                Database.ExecuteText(Database._WF_APPLICATION, "Alter table  config Add    Totalemployee varchar(200)");

                // Encryptdata only Base64-encodes the UTF-8 text, so the column receives NTAw.
                // With no WHERE clause, every Config row is updated.
                Database.ExecuteText(Database._WF_APPLICATION, "update dbo.Config  set  Totalemployee='" + Encryptdata("500") + "'");
            }
            catch (Exception)
            {

            }

            Database._WF_APPLICATION = System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;



            // Starts at 0 so that if Liccheckdays throws, the check below treats the licence as
            // expired and redirects.
            double enddate = 0;
            try
            {
                enddate = Database.Liccheckdays("");

                // Only a positive day count adds the login option. Both branches set
                // AllowMobileapp to 1 and add the same item, so the outcome does not depend on
                // WebSocketLoader.Useraccess.
                if (enddate > 0)
                {
                    if (WebSocketLoader.Useraccess == "yeswillwork_mobile")
                    {

                        ERPtable.AllowMobileapp = 1;
                        Cbologinas.Items.Add("Attendance & Payroll With Mobile Application");


                    }  
                    else
                    {

                        ERPtable.AllowMobileapp = 1;
                        Cbologinas.Items.Add("Attendance & Payroll With Mobile Application");


                    }

                }
            }
            catch (Exception ex)
            {

            }


            // Anything below one day redirects, including zero, negative values and fractions; 0.5
            // days still redirects. Response.Redirect with a single argument ends the response, so
            // the cookie step below does not run in that case.
            if (enddate < 1)
            {
                Response.Redirect("licence.aspx");
            }





            Database._WF_APPLICATION = System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;

            #region
            // Writes the cookie value into the text of whichever item is currently selected
            // instead of selecting an item with that text. signin_Click later compares that same
            // text.
            if (Request.Cookies["language"] != null)
            {
                ddlLanguage.SelectedItem.Text = Request.Cookies["language"].Value;
            }
            #endregion

        #endregion

        }
    }





     

    /// <summary>
    /// Empty handler; nothing happens when TextBox3's text changes.
    /// </summary>
    protected void TextBox3_TextChanged(object sender, EventArgs e)
    {

    }

    /// <summary>
    /// Maps the selected language text to a session value, saves it in a cookie, validates the two
    /// text boxes and hands them to LoginButton. Button1_Click calls this with null arguments,
    /// which is fine because neither argument is read.
    /// </summary>
    protected void signin_Click(object sender, EventArgs e)
    {
        // English is the default, so any item text not matched by the checks below leaves the
        // session value as English.
        Session["language"] = "English";

        #region
        // These are separate ifs rather than else-ifs. Since the texts all differ, at most one
        // matches, and the last match would win.
        if (ddlLanguage.SelectedItem.Text == "Select")
        {
            Session["language"] = "English";

        }
        if (ddlLanguage.SelectedItem.Text == "English")
        {
            Session["language"] = "English";

        }
        if (ddlLanguage.SelectedItem.Text == "Arabic")
        {
            Session["language"] = "Arabic";

        }
        if (ddlLanguage.SelectedItem.Text == "Persian")
        {
            Session["language"] = "Persian";

        }
        if (ddlLanguage.SelectedItem.Text == "Turkish")
        {
            Session["language"] = "Turkish";

        }

        if (ddlLanguage.SelectedItem.Text == "Thai")
        {
            Session["language"] = "Thai";

        }



        // The comparisons are ordinal and case-sensitive, so item text must match exactly as
        // written here, including this spelling and the lower-case vietnamese below.
        if (ddlLanguage.SelectedItem.Text == "Chiness")
        {
            Session["language"] = "Chiness";

        }


        if (ddlLanguage.SelectedItem.Text == "vietnamese")
        {
            Session["language"] = "vietnamese";

        }





        if (ddlLanguage.SelectedItem.Text == "Spanish")
        {
            Session["language"] = "Spanish";

        }



        if (ddlLanguage.SelectedItem.Text == "Danish")
        {
            Session["language"] = "Danish";

        }

        if (ddlLanguage.SelectedItem.Text == "Swedish")
        {
            Session["language"] = "Swedish";

        }



        if (ddlLanguage.SelectedItem.Text == "Norwegian")
        {
            Session["language"] = "Norwegian";

        }


        if (ddlLanguage.SelectedItem.Text == "French")
        {
            Session["language"] = "French";

        }





        // Session["language"] has always been set by this point, so the try mostly guards the
        // cookie calls. Any failure is ignored and login continues.
        try
        {



            System.Web.HttpCookie myCookie = new System.Web.HttpCookie("language");
            myCookie.Value = Session["language"].ToString();
            // The one-year expiry makes the cookie persist across browser restarts, and Page_Load
            // reads it back on the next visit.
            myCookie.Expires = System.DateTime.Now.AddYears(1);
            Response.SetCookie(myCookie);
        }
        catch (Exception ex)
        {

        }


        #endregion



        // Only the login id is required. An empty password still passes through to LoginButton and
        // is compared against the stored value.
        if (TextBox2.Text.Length > 0)
        {

            // Sets a static field, so the menu type applies application-wide, not just to this
            // user.
            Database.menutype = "H";
            // LoginButton reads its connection string from Session["con"] through HttpContext, so
            // this must be set before the call.
            Session["con"] = System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;


            // If either field contains one of these four characters, that field is cleared and the
            // method returns with no message and no login attempt. For example, an id like a=b is
            // blanked.
            Char[] forbiddenChars = new Char[] { '=', '<', '>', '/' };
            if (TextBox2.Text.IndexOfAny(forbiddenChars) >= 0)
            {
                TextBox2.Text = "";
                return;
            }
            if (TextBox3.Text.IndexOfAny(forbiddenChars) >= 0)
            {
                TextBox3.Text = "";
                return;
            }
            // Both values are trimmed here, and LoginButton trims them again, so surrounding
            // spaces never reach the queries.
            LoginButton(TextBox2.Text.Trim(), TextBox3.Text.Trim());
        }
        else
        {
            // Uses the same startup-script key "vv" as the other alerts. Only one script per key
            // is registered on a page, so at most one of these messages appears per response.
            string script = "<script> alert('Message: Login Id Or Password does not exist !')</script>";
            Page.RegisterStartupScript("vv", script.ToString());
        }


    }



    /// <summary>
    /// Checks credentials in two stages. A matching mst_user row gives an admin session and
    /// redirects to Welcome.aspx; otherwise login_For_Employee is tried and a match redirects to
    /// EmployeeProfile.aspx. Any exception is shown to the user as an alert containing the
    /// exception text.
    /// </summary>
    private void LoginButton(string username, string pwd)
    {
        #region



        try
        {
            string loginId = string.Empty;
            string password = string.Empty;
            loginId = username.Trim();
           password = pwd.Trim();

            System.Data.DataTable dtcheckuser = new System.Data.DataTable();
            // The login id and password go in as command parameters, and a row matches only when
            // both columns equal them under the database's collation rules.
            using (SqlConnection conn = new SqlConnection(System.Web.HttpContext.Current.Session["con"].ToString()))
            using (SqlCommand cmd = new SqlCommand("select * from  mst_user where  user_login_id=@user_login_id and user_password=@user_password", conn))
            {
                cmd.Parameters.AddWithValue("@user_login_id", loginId);
                cmd.Parameters.AddWithValue("@user_password", password);
                using (SqlDataAdapter adapter = new SqlDataAdapter(cmd))
                {
                    adapter.Fill(dtcheckuser);
                }
            }

            // If more than one row matches, only the first row's values are used.
            if (dtcheckuser.Rows.Count > 0)
            {
                Session["uid"] = "";

                Session["uid"] = dtcheckuser.Rows[0]["User_Id"].ToString();
                Session["uname"] = loginId;
                Session["DisplayName"] = dtcheckuser.Rows[0]["User_Name"].ToString();
                Session["Parent_UserId"] = dtcheckuser.Rows[0]["Parent_User_Id"].ToString();
               
                Session["Per"] = dtcheckuser.Rows[0]["per"].ToString();
                Session["utype"] = "admin";

                Session["User_Login_Id"] = dtcheckuser.Rows[0]["User_Login_Id"].ToString();
                // The password read back from the row is encrypted with CryptoEngine.Encrypt and a
                // fixed key string before being kept in session.
                Session["User_Password"] = CryptoEngine.Encrypt(dtcheckuser.Rows[0]["User_Password"].ToString(), "<encryption-key>");



                // Removes one trailing comma from the permission list, so "3,7,12," becomes
                // "3,7,12". Only one comma is removed: "3,," becomes "3,". An empty value stays
                // empty.
                string departmentIds = dtcheckuser.Rows[0]["Department_per"].ToString();
                if (departmentIds.Length > 0 && departmentIds[departmentIds.Length - 1].ToString() == ",")
                {
                    departmentIds = departmentIds.Remove(departmentIds.Length - 1);
                }
                Session["Department_per"] = departmentIds;
                // Branch and company lists get the same single trailing-comma trim as the
                // department list.
                string branchIds = dtcheckuser.Rows[0]["Branch_per"].ToString();
                if (branchIds.Length > 0 && branchIds[branchIds.Length - 1].ToString() == ",")
                {
                    branchIds = branchIds.Remove(branchIds.Length - 1);
                }
                Session["Branch_per"] = branchIds;

                string companyIds = dtcheckuser.Rows[0]["Company_per"].ToString();
                if (companyIds.Length > 0 && companyIds[companyIds.Length - 1].ToString() == ",")
                {
                    companyIds = companyIds.Remove(companyIds.Length - 1);
                }
                Session["Company_per"] = companyIds;



                // If the row has no dept_per column, the DataRow indexer throws ArgumentException
                // and the key falls back to "0". A NULL value does not throw; it becomes an empty
                // string through DBNull.ToString.
                try
                {
                    Session["fullaccess"] = dtcheckuser.Rows[0]["dept_per"].ToString();
                }
                catch (Exception ex)
                {
                    Session["fullaccess"] = "0";
                }

                // AllowAccess and leaveaccess follow the same rule: "0" only when the column is
                // absent, an empty string when it is NULL.
                try
                {
                    Session["AllowAccess"] = dtcheckuser.Rows[0]["AllowAccess"].ToString();
                }
                catch (Exception ex)
                {
                    Session["AllowAccess"] = "0";
                }
                try
                {
                    Session["leaveaccess"] = dtcheckuser.Rows[0]["leaveaccess"].ToString();
                }
                catch (Exception ex)
                {
                    Session["leaveaccess"] = "0";
                }
                // The same new GUID goes into session and into a cookie, so a later request can be
                // matched against the session that created it.
                string authToken = Guid.NewGuid().ToString();

                Session["AuthToken"] = authToken;
                Response.Cookies.Add(new HttpCookie("AuthToken", authToken));
                Response.Redirect("Welcome.aspx");
            }
            else
            {
                // Reached only when no mst_user row matched. The trimmed id and password are then
                // checked through the employee login call.
                DataTable dtcheckemp = TelreVo.BusinessObject.login_For_Employee(username.Trim(), pwd.Trim());
                if (dtcheckemp.Rows.Count > 0)
                {

                    // Employee sessions use uid "emp" and utype "emp". Department_per holds the
                    // single DeptID instead of a list, and Branch_per is fixed at "0".
                    Session["utype"] = "emp";
                    Session["empid"] = dtcheckemp.Rows[0]["Empid"].ToString();
                    Session["uid"] = "emp";

                    Session["Department_per"] = dtcheckemp.Rows[0]["DeptID"].ToString();
                    Session["DeptID"] = dtcheckemp.Rows[0]["DeptID"].ToString();
                    Session["empcode"] = dtcheckemp.Rows[0]["empcode"].ToString();
                    Session["cardno"] = dtcheckemp.Rows[0]["cardno"].ToString();
                    Session["DisplayName"] = dtcheckemp.Rows[0]["empname"].ToString();

                    System.Threading.Thread.Sleep(100);
                    // The company id is trimmed because it becomes the Company_per value that
                    // admin logins fill with a comma-separated list.
                    Session["Company_per"] = dtcheckemp.Rows[0]["CompanyId"].ToString().Trim();
                    Session["Branch_per"] = "0";
                    // Clears PID for employee logins.
                    Session["PID"] = null;
                    string authToken = Guid.NewGuid().ToString();

                    Session["AuthToken"] = authToken;

                    Response.Cookies.Add(new HttpCookie("AuthToken", authToken));

                    Response.Redirect("EmployeeProfile.aspx");
                }
                else
                {
                    // Neither the user table nor the employee lookup matched.
                    string script = "<script> alert('Message: Invalid Username Or Password')</script>";
                    Page.RegisterStartupScript("vv", script.ToString());
                }
            }

        }
        catch (Exception ex)
        {

            // JavaScriptStringEncode escapes quotes and line breaks in the full exception text, so
            // the alert's string literal stays intact.
            string script = "<script> alert('Message: " + HttpUtility.JavaScriptStringEncode(ex.ToString())+" ')</script>";
            Page.RegisterStartupScript("vv", script.ToString());
        }

        #endregion

    }

    /// <summary>
    /// Silently ignores the click if the login id contains an equals sign or a single quote.
    /// Otherwise it resets the menu type and the static connection string, then runs the same path
    /// as the sign-in button.
    /// </summary>
    protected void Button1_Click(object sender, EventArgs e)
    {
        if(TextBox2.Text.Contains("="))
        {
            return;
        }

        if (TextBox2.Text.Contains("\'"))
        {
            return;
        }

        Database.menutype = "H";
        Database._WF_APPLICATION = System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;

        Database._WF_APPLICATION = System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
        signin_Click(null, null);

    }

    /// <summary>
    /// Empty handler; a language change takes effect only when sign-in runs.
    /// </summary>
    protected void ddlLanguage_SelectedIndexChanged(object sender, EventArgs e)
    {

    }

    /// <summary>
    /// Produces Base64 of the UTF-8 bytes, which anyone can reverse without a key. For example,
    /// "500" is bytes 0x35 0x30 0x30, which becomes "NTAw".
    /// </summary>
    private string Encryptdata(string password)
    {

        string strmsg = string.Empty;


        strmsg = Convert.ToBase64String(Encoding.UTF8.GetBytes(password));


        return strmsg;
    }





   
     
     
    /// <summary>
    /// Public field that Page_Load sets to empty on the first request.
    /// </summary>
    public string con1 = "";
    /// <summary>
    /// Matches a line containing only GO, in any letter case and with optional surrounding
    /// whitespace. Multiline makes ^ and $ work per line, so a script splits into the batches
    /// between such lines.
    /// </summary>
    private readonly System.Text.RegularExpressions.Regex _sqlScriptSplitRegEx
     = new System.Text.RegularExpressions.Regex(@"^\s*GO\s*$",
     System.Text.RegularExpressions.RegexOptions.IgnoreCase |
     System.Text.RegularExpressions.RegexOptions.Multiline |
     System.Text.RegularExpressions.RegexOptions.Compiled);




    /// <summary>
    /// Splits the script on GO lines and runs each non-blank batch in order. A null or empty script
    /// returns at once. The first failing batch stops the rest and its exception is dropped, while
    /// batches already run stay applied.
    /// </summary>
    public void ExecuteSqlScript(string scriptText, string constr)
    {
        try
        {
            if (string.IsNullOrEmpty(scriptText))
            {

                return;
            }

            // Regex.Split drops the GO lines themselves, so "A\nGO\nB" yields "A\n" and "\nB".
            string[] commandTexts = _sqlScriptSplitRegEx.Split(scriptText);

            using (SqlConnection conn = new SqlConnection(constr))
            {

                foreach (string commandText in commandTexts)
                {
                    // Skips pieces that are only whitespace, such as the one produced when the
                    // script ends with a GO line.
                    if (commandText.Trim().Length == 0)
                    {
                        continue;
                    }
                    // The connection is opened before each batch and closed after it, so the same
                    // SqlConnection can be reopened on the next pass. If ExecuteNonQuery throws,
                    // Close is skipped but the using block still disposes the connection.
                    conn.Open();
                    SqlCommand command = new SqlCommand(commandText, conn);
                    command.ExecuteNonQuery();

                    conn.Close();

                }

            }
        }
        catch (Exception ex)
        {

        }

    }










    /// <summary>
    /// Runs the schema update. Exceptions from the few unguarded steps inside updateDB propagate
    /// out of this handler.
    /// </summary>
    protected void Button2_Click(object sender, EventArgs e)
    {
        updateDB();
       

    }

    /// <summary>
    /// Applies a fixed sequence of schema changes to the database named by SqlConnFkWeb. Most steps
    /// sit in their own try with an empty catch, so a step that fails because the object already
    /// exists does not stop the later ones. Creating a procedure and then altering it means a fresh
    /// database gets it from the CREATE, while an existing one gets its body replaced by the ALTER.
    /// </summary>
    private void updateDB()
    {


        Database._WF_APPLICATION = System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;

        Database._WF_APPLICATION = System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;

        Database._WF_APPLICATION = System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString.ToString();

        try
        {
            // The procedure returns -1 for an empty device id and -2 when no RESET_FK command is
            // waiting. Otherwise, inside a transaction, it deletes parameters and results of the
            // device's RUN transactions, marks them CANCELLED, marks the RESET_FK rows RESULT and
            // returns 0. Any error rolls back and returns -2.
            Database.ExecuteText(Database._WF_APPLICATION, "Create  PROCEDURE[dbo].[usp_check_reset_fk_cmd] @dev_id varchar(24), @trans_id varchar(16) output AS BEGIN SET NOCOUNT ON; select @trans_id = ''   if @dev_id is null or len(@dev_id) = 0  return -1   SELECT @trans_id = trans_id FROM tbl_fkcmd_trans where device_id = @dev_id AND cmd_code = 'RESET_FK' AND status = 'WAIT'    if @@ROWCOUNT = 0       return -2  begin transaction    BEGIN TRY   declare @trans_id_tmp as varchar(16)    declare @csrTransId as cursor   set @csrTransId = Cursor For select trans_id from tbl_fkcmd_trans where device_id = @dev_id AND status = 'RUN' Open @csrTransId    Fetch Next From @csrTransId Into @trans_id_tmp  While(@@FETCH_STATUS = 0)   begin DELETE FROM tbl_fkcmd_trans_cmd_param WHERE trans_id = @trans_id_tmp          DELETE FROM tbl_fkcmd_trans_cmd_result WHERE trans_id = @trans_id_tmp     Fetch Next From @csrTransId Into @trans_id_tmp      end close @csrTransId UPDATE tbl_fkcmd_trans SET status = 'CANCELLED', update_time = GETDATE() WHERE device_id = @dev_id AND status = 'RUN'     UPDATE tbl_fkcmd_trans SET status = 'RESULT', update_time = GETDATE() WHERE device_id = @dev_id AND cmd_code = 'RESET_FK' END TRY    BEGIN CATCH      rollback transaction        select @trans_id = ''     return -2    END CATCH commit transaction return 0 END");
        }
        catch (Exception ex)
        {

        }


        try
        {
            // The ALTER carries the same body as the CREATE above, so the procedure ends with this
            // text whether or not it existed before.
            Database.ExecuteText(Database._WF_APPLICATION, "Alter  PROCEDURE[dbo].[usp_check_reset_fk_cmd] @dev_id varchar(24), @trans_id varchar(16) output AS BEGIN SET NOCOUNT ON; select @trans_id = ''   if @dev_id is null or len(@dev_id) = 0  return -1   SELECT @trans_id = trans_id FROM tbl_fkcmd_trans where device_id = @dev_id AND cmd_code = 'RESET_FK' AND status = 'WAIT'    if @@ROWCOUNT = 0       return -2  begin transaction    BEGIN TRY   declare @trans_id_tmp as varchar(16)    declare @csrTransId as cursor   set @csrTransId = Cursor For select trans_id from tbl_fkcmd_trans where device_id = @dev_id AND status = 'RUN' Open @csrTransId    Fetch Next From @csrTransId Into @trans_id_tmp  While(@@FETCH_STATUS = 0)   begin DELETE FROM tbl_fkcmd_trans_cmd_param WHERE trans_id = @trans_id_tmp          DELETE FROM tbl_fkcmd_trans_cmd_result WHERE trans_id = @trans_id_tmp     Fetch Next From @csrTransId Into @trans_id_tmp      end close @csrTransId UPDATE tbl_fkcmd_trans SET status = 'CANCELLED', update_time = GETDATE() WHERE device_id = @dev_id AND status = 'RUN'     UPDATE tbl_fkcmd_trans SET status = 'RESULT', update_time = GETDATE() WHERE device_id = @dev_id AND cmd_code = 'RESET_FK' END TRY    BEGIN CATCH      rollback transaction        select @trans_id = ''     return -2    END CATCH commit transaction return 0 END");
        }
        catch (Exception ex)
        {

        }

        try
        {
            // Once the column exists, this statement and its repeat below both throw and are
            // ignored.
            Database.ExecuteText(Database._WF_APPLICATION, " Alter Table  mst_shift Add IsNIghtshift Nvarchar(15)");
        }
        catch (Exception ex)
        {

        }

        try
        {
            Database.ExecuteText(Database._WF_APPLICATION, " Alter Table  mst_shift Add IsNIghtshift Nvarchar(15)");
        }
        catch (Exception ex)
        {

        }


        try
        {
            Database.ExecuteText(Database._WF_APPLICATION, " Create  PROCEDURE[dbo].[usp_check_reset_fk_cmd] @dev_id varchar(24), @trans_id varchar(16) output AS BEGIN SET NOCOUNT ON; select @trans_id = ''   if @dev_id is null or len(@dev_id) = 0  return -1   SELECT @trans_id = trans_id FROM tbl_fkcmd_trans where device_id = @dev_id AND cmd_code = 'RESET_FK' AND status = 'WAIT'    if @@ROWCOUNT = 0       return -2  begin transaction    BEGIN TRY   declare @trans_id_tmp as varchar(16)    declare @csrTransId as cursor   set @csrTransId = Cursor For select trans_id from tbl_fkcmd_trans where device_id = @dev_id AND status = 'RUN' Open @csrTransId    Fetch Next From @csrTransId Into @trans_id_tmp  While(@@FETCH_STATUS = 0)   begin DELETE FROM tbl_fkcmd_trans_cmd_param WHERE trans_id = @trans_id_tmp          DELETE FROM tbl_fkcmd_trans_cmd_result WHERE trans_id = @trans_id_tmp     Fetch Next From @csrTransId Into @trans_id_tmp      end close @csrTransId UPDATE tbl_fkcmd_trans SET status = 'CANCELLED', update_time = GETDATE() WHERE device_id = @dev_id AND status = 'RUN'     UPDATE tbl_fkcmd_trans SET status = 'RESULT', update_time = GETDATE() WHERE device_id = @dev_id AND cmd_code = 'RESET_FK' END TRY    BEGIN CATCH      rollback transaction        select @trans_id = ''     return -2    END CATCH commit transaction return 0 END");
        }
        catch (Exception ex)
        {

        }




        try
        {
            Database.ExecuteText(Database._WF_APPLICATION, " Alter  PROCEDURE[dbo].[usp_check_reset_fk_cmd] @dev_id varchar(24), @trans_id varchar(16) output AS BEGIN SET NOCOUNT ON; select @trans_id = ''   if @dev_id is null or len(@dev_id) = 0  return -1   SELECT @trans_id = trans_id FROM tbl_fkcmd_trans where device_id = @dev_id AND cmd_code = 'RESET_FK' AND status = 'WAIT'    if @@ROWCOUNT = 0       return -2  begin transaction    BEGIN TRY   declare @trans_id_tmp as varchar(16)    declare @csrTransId as cursor   set @csrTransId = Cursor For select trans_id from tbl_fkcmd_trans where device_id = @dev_id AND status = 'RUN' Open @csrTransId    Fetch Next From @csrTransId Into @trans_id_tmp  While(@@FETCH_STATUS = 0)   begin DELETE FROM tbl_fkcmd_trans_cmd_param WHERE trans_id = @trans_id_tmp          DELETE FROM tbl_fkcmd_trans_cmd_result WHERE trans_id = @trans_id_tmp     Fetch Next From @csrTransId Into @trans_id_tmp      end close @csrTransId UPDATE tbl_fkcmd_trans SET status = 'CANCELLED', update_time = GETDATE() WHERE device_id = @dev_id AND status = 'RUN'     UPDATE tbl_fkcmd_trans SET status = 'RESULT', update_time = GETDATE() WHERE device_id = @dev_id AND cmd_code = 'RESET_FK' END TRY    BEGIN CATCH      rollback transaction        select @trans_id = ''     return -2    END CATCH commit transaction return 0 END");
        }
        catch (Exception ex)
        {

        }


        try
        {
            // The device status procedure below inserts and updates FK_URL, so this column is
            // added before the procedure is created.
            Database.ExecuteText(Database._WF_APPLICATION, " Alter Table  tbl_fkdevice_status Add  FK_URL Nvarchar(max)");
        }
        catch (Exception ex)
        {

        }

        try
        {
            // The procedure returns -1 if the device id or name is empty. It inserts a new row
            // marked connected when the id is unknown and otherwise updates that row with
            // connected set to 1. If @@error is non-zero it rolls back and returns -2; success
            // returns 0.
            Database.ExecuteText(Database._WF_APPLICATION, " Create  PROCEDURE  [dbo].[usp_update_device_conn_status_new] @dev_id varchar(24), @dev_name varchar(24), @tm_last_update datetime, @fktm_last_update datetime, @dev_info Nvarchar(max), @FK_URL   Nvarchar(max) AS BEGIN  SET NOCOUNT ON; declare @dev_registered int if len(@dev_id)  < 1 return -1 if len(@dev_name) < 1 return -1 begin transaction  SELECT @dev_registered = COUNT(device_id) from tbl_fkdevice_status  WHERE device_id = @dev_id if  @dev_registered = 0 begin INSERT INTO tbl_fkdevice_status(device_id, device_name, connected, last_update_time, last_update_fk_time, device_info, FK_URL) VALUES(@dev_id, @dev_name, 1, @tm_last_update, @fktm_last_update, @dev_info, @FK_URL) end else  begin UPDATE tbl_fkdevice_status SET device_id = @dev_id, device_name = @dev_name, connected = 1,FK_URL = @FK_URL, last_update_time = @tm_last_update,last_update_fk_time = @fktm_last_update,device_info = @dev_info  WHERE device_id = @dev_id end  if @@error <> 0  begin rollback transaction return -2 end commit transaction return 0 END ");
        }
        catch (Exception ex)
        {

        }



        try
        {
            Database.ExecuteText(Database._WF_APPLICATION, " Alter  PROCEDURE  [dbo].[usp_update_device_conn_status_new] @dev_id varchar(24), @dev_name varchar(24), @tm_last_update datetime, @fktm_last_update datetime, @dev_info Nvarchar(max), @FK_URL   Nvarchar(max) AS BEGIN  SET NOCOUNT ON; declare @dev_registered int if len(@dev_id)  < 1 return -1 if len(@dev_name) < 1 return -1 begin transaction  SELECT @dev_registered = COUNT(device_id) from tbl_fkdevice_status  WHERE device_id = @dev_id if  @dev_registered = 0 begin INSERT INTO tbl_fkdevice_status(device_id, device_name, connected, last_update_time, last_update_fk_time, device_info, FK_URL) VALUES(@dev_id, @dev_name, 1, @tm_last_update, @fktm_last_update, @dev_info, @FK_URL) end else  begin UPDATE tbl_fkdevice_status SET device_id = @dev_id, device_name = @dev_name, connected = 1,FK_URL = @FK_URL, last_update_time = @tm_last_update,last_update_fk_time = @fktm_last_update,device_info = @dev_info  WHERE device_id = @dev_id end  if @@error <> 0  begin rollback transaction return -2 end commit transaction return 0 END ");
        }
        catch (Exception ex)
        {

        }

        try
        {
            Database.ExecuteText(Database._WF_APPLICATION, "alter table  user_info Add  user_type  int");
        }
        catch (Exception ex)
        {

        }

        try
        {
            Database.ExecuteText(Database._WF_APPLICATION, " Alter Table  tbl_fkdevice_status Add  FK_URL Nvarchar(max)");
        }
        catch (Exception ex)
        {

        }

        try
        {
            Database.ExecuteText(Database._WF_APPLICATION, " Create  PROCEDURE  [dbo].[usp_update_device_conn_status_new] @dev_id varchar(24), @dev_name varchar(24), @tm_last_update datetime, @fktm_last_update datetime, @dev_info Nvarchar(max), @FK_URL   Nvarchar(max) AS BEGIN  SET NOCOUNT ON; declare @dev_registered int if len(@dev_id)  < 1 return -1 if len(@dev_name) < 1 return -1 begin transaction  SELECT @dev_registered = COUNT(device_id) from tbl_fkdevice_status  WHERE device_id = @dev_id if  @dev_registered = 0 begin INSERT INTO tbl_fkdevice_status(device_id, device_name, connected, last_update_time, last_update_fk_time, device_info, FK_URL) VALUES(@dev_id, @dev_name, 1, @tm_last_update, @fktm_last_update, @dev_info, @FK_URL) end else  begin UPDATE tbl_fkdevice_status SET device_id = @dev_id, device_name = @dev_name, connected = 1,FK_URL = @FK_URL, last_update_time = @tm_last_update,last_update_fk_time = @fktm_last_update,device_info = @dev_info  WHERE device_id = @dev_id end  if @@error <> 0  begin rollback transaction return -2 end commit transaction return 0 END ");
        }
        catch (Exception ex)
        {

        }



        try
        {
            Database.ExecuteText(Database._WF_APPLICATION, " Alter  PROCEDURE  [dbo].[usp_update_device_conn_status_new] @dev_id varchar(24), @dev_name varchar(24), @tm_last_update datetime, @fktm_last_update datetime, @dev_info Nvarchar(max), @FK_URL   Nvarchar(max) AS BEGIN  SET NOCOUNT ON; declare @dev_registered int if len(@dev_id)  < 1 return -1 if len(@dev_name) < 1 return -1 begin transaction  SELECT @dev_registered = COUNT(device_id) from tbl_fkdevice_status  WHERE device_id = @dev_id if  @dev_registered = 0 begin INSERT INTO tbl_fkdevice_status(device_id, device_name, connected, last_update_time, last_update_fk_time, device_info, FK_URL) VALUES(@dev_id, @dev_name, 1, @tm_last_update, @fktm_last_update, @dev_info, @FK_URL) end else  begin UPDATE tbl_fkdevice_status SET device_id = @dev_id, device_name = @dev_name, connected = 1,FK_URL = @FK_URL, last_update_time = @tm_last_update,last_update_fk_time = @fktm_last_update,device_info = @dev_info  WHERE device_id = @dev_id end  if @@error <> 0  begin rollback transaction return -2 end commit transaction return 0 END ");
        }
        catch (Exception ex)
        {

        }




        try
        {
            // Adding four columns is one statement, so if any of them already exists the whole
            // ALTER fails and the default-setting UPDATE is skipped. The next block then retries
            // only the two lunch columns.
            Database.ExecuteText(Database._WF_APPLICATION, "alter table   Mst_Shift Add MaxEarlyComming2 Nvarchar(10),MaxLateGoing2 Nvarchar(10),LunchDeductAccordingtopunch int ,LunchDeduct_lunchbreakexceeds int");
            Database.ExecuteText(Database._WF_APPLICATION, "update    Mst_Shift set  MaxEarlyComming2='00:00' ,MaxLateGoing2 ='00:00',LunchDeductAccordingtopunch =0 ,LunchDeduct_lunchbreakexceeds =0");

        }
        catch (Exception ex)
        {

        }


        try
        {
            Database.ExecuteText(Database._WF_APPLICATION, "alter table   Mst_Shift Add  LunchDeductAccordingtopunch int ,LunchDeduct_lunchbreakexceeds int");
            // Sets both lunch flags to 0 on every shift row, but only on the run where the ALTER
            // succeeds.
            Database.ExecuteText(Database._WF_APPLICATION, "update    Mst_Shift set  LunchDeductAccordingtopunch =0 ,LunchDeduct_lunchbreakexceeds =0");

        }
        catch (Exception ex)
        {

        }



        try
        {

            // When the column already exists, the ALTER throws, so the backfill below runs only on
            // the run that adds the column and never overwrites later per-user values.
            Database.ExecuteText(Database._WF_APPLICATION, " Alter Table   mst_user Add Department_per Nvarchar(max)");

            DataTable departments = Database.ExecuteTextDataTable(Database._WF_APPLICATION, "select   DeptId  from  Mst_Department  ");
            string Department_per = "";
            // Joins every department id with commas; ids 1, 2 and 5 give "1,2,5," and the trailing
            // comma is removed next.
            for (int i = 0; i <= departments.Rows.Count - 1; i++)
            {

                Department_per = Department_per + departments.Rows[i]["DeptId"].ToString() + ",";

            }
            if (Department_per.Length > 0)
            {
                Department_per = Department_per.Remove(Department_per.Length - 1);

                // Every mst_user row receives the full department list, so each existing user gets
                // access to all departments.
                Database.ExecuteText(Database._WF_APPLICATION, " Update mst_user set  Department_per='" + Department_per + "' ");
            }
            else
            {
                Department_per = "0";
            }





        }
        catch (Exception ex)
        {

        }

        try
        {
            // Schema statements here go through ExecuteTextDataTable instead of ExecuteText; the
            // returned table is not used.
            Database.ExecuteTextDataTable(Database._WF_APPLICATION, " Alter table mst_employee   Add  ActiveFlag int  ");
        }
        catch (Exception ex)
        {


        }





        try
        {
            Database.ExecuteTextDataTable(Database._WF_APPLICATION, " Alter table mst_employee   Add  WeekTimeZone5 int  ");
        }
        catch (Exception ex)
        {


        }


        try
        {
            Database.ExecuteText(Database._WF_APPLICATION, " alter table  Mst_Employee Add   verifyno   Nvarchar(255) ");
        }
        catch (Exception ex)
        {


        }





        try
        {
            // Creating this unique index fails if it already exists or if any employee has two
            // attendance rows for the same date. Either error is ignored, and the same statement
            // is tried again after upgradeDBs.
            Database.ExecuteText(Database._WF_APPLICATION, "CREATE UNIQUE NONCLUSTERED INDEX [index_name12] ON [dbo].[Tran_Attendance] ([EmpId] ASC, [DateOFFICE] ASC )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ");
        }
        catch (Exception ex)
        {


        }




        

        try
        {
            // These name columns are filled by the updateallemp procedure created next.
            string sql = "alter table mst_employee add  Branch_Names  nvarchar(255),CompanyNames  nvarchar(255),Dept_Names  nvarchar(255),Desig_Names  nvarchar(255)";


            Database.ExecuteText(Database._WF_APPLICATION, sql);

        }
        catch (Exception ex)
        {


        }

        try
        {
            // Copies department, designation, company and branch names onto each employee row
            // through inner joins. An employee whose id has no matching row keeps its previous
            // value in that column.
            string sql = "create Proc updateallemp as begin Update Mst_employee  set Dept_Names = dept.Dept_Name  from Mst_employee emp  INNER JOIN Mst_department dept on emp.deptid = dept.deptid; Update Mst_employee  set desig_names = dept.desig_name  from Mst_employee emp  INNER JOIN Mst_designation dept on emp.desigid = dept.desigid; Update Mst_employee  set CompanyNames = dept.CompanyName  from Mst_employee emp  INNER JOIN mst_company dept on emp.companyid = dept.companyid; Update Mst_employee  set Branch_Names = dept.Branch_Name  from Mst_employee emp  INNER JOIN mst_branch dept on emp.Branchid = dept.Branchid;  end";

            Database.ExecuteText(Database._WF_APPLICATION, sql);

        }
        catch (Exception ex)
        {


        }




        try
        {
            Database.ExecuteText(Database._WF_APPLICATION, "CREATE TABLE [dbo].[SMS_API_Vms] ([S_API][nvarchar](4000) NULL, [SenderID][nvarchar](50) NULL,[Uname][nvarchar](25) NULL,[pwd][nvarchar](50) NULL,[Active][int] NULL,  [inSms][nvarchar](1000) NULL,[OutSms][nvarchar](1000) NULL, [AbsentSms][nvarchar](1000) NULL, [instat][int] NULL, [OutStat][int] NULL, [AbsentStat][int] NULL, [andriod_notification][nvarchar](500) NULL, [andriodstate][int] NULL,[LateStat][int] NULL,[Latesms][nvarchar](1000) NULL, [chtemp][varchar](10) NULL,[Smtp_Name][varchar](150) NULL, [Smtp_port][varchar](150) NULL,[Smtp_Email][varchar](150) NULL,[smtp_pwd][varchar](150) NULL) ON[PRIMARY]");

        }
        catch (Exception ex)
        {

        }



        try
        {
            // Same two steps as in Page_Load: the UPDATE runs only when the ALTER succeeds.
            Database.ExecuteText(Database._WF_APPLICATION, "Alter table  config Add    Totalemployee varchar(200)");

            Database.ExecuteText(Database._WF_APPLICATION, "update dbo.Config  set  Totalemployee='" + Encryptdata("500") + "'");
        }
        catch (Exception)
        {

        }



        try
        {
            // If any of the three bank columns already exists, this single ALTER fails as a whole.
            // The single-column ALTERs that follow retry them separately.
            Database.ExecuteText(Database._WF_APPLICATION, " Alter Table Mst_employee  Add bankName Nvarchar(400),BankAc_number Nvarchar(100),Bank_Ifsc_Code Nvarchar(100)");
        }
        catch (Exception ex)
        {

        }

        try
        {
            Database.ExecuteText(Database._WF_APPLICATION, " Alter Table Mst_employee  Add EAddress varchar(400)");
        }
        catch (Exception ex)
        {

        }


        

        

        try
        {
            Database.ExecuteText(Database._WF_APPLICATION, " Alter Table Mst_employee  Add bankName Nvarchar(400)");
        }
        catch (Exception ex)
        {

        }





        try
        {
            Database.ExecuteText(Database._WF_APPLICATION, " Alter Table Mst_employee  Add BankAc_number Nvarchar(100),Bank_Ifsc_Code Nvarchar(100)");
        }
        catch (Exception ex)
        {

        }





        try
        {
            // All four ALTERs share one try, so the first one that fails skips the rest, including
            // the mst_user columns.
            Database.ExecuteText(Database._WF_APPLICATION, " Alter Table Dbo.Mst_Employee Add TeleGramapi Nvarchar(225)");

            Database.ExecuteText(Database._WF_APPLICATION, " Alter Table Mst_employee Add chatid Nvarchar(50)");



            Database.ExecuteText(Database._WF_APPLICATION, " Alter Table Dbo.Mst_User Add TeleGramapi Nvarchar(155)");

            Database.ExecuteText(Database._WF_APPLICATION, " Alter Table dbo.Mst_User Add chatid Nvarchar(50)");

        }
        catch (Exception ex)
        {

        }







        try
        {
            Database.ExecuteText(Database._WF_APPLICATION, "Alter TAble Mst_employee Add ProfilePic Image ");
        }
        catch (Exception ex)
        {

        }


        // These two updates are outside any try, so a failure here leaves updateDB and skips every
        // later step. A regindate longer than two characters sets active to 0 and one shorter than
        // two sets it to 1. Length exactly 2 and NULL, where LEN gives NULL, leave the row
        // unchanged.
        Database.ExecuteText(Database._WF_APPLICATION, "update  mst_employee set active=0  where   len(regindate)>2");
        Database.ExecuteText(Database._WF_APPLICATION, "update  mst_employee set active=1  where   len(regindate)<2");

        try
        {
            // The procedure counts existing punches with the same card, time and device. It
            // replaces the machine number and in/out values with those from Mst_MachineType1 for
            // that device address, keeping the passed values when no row is found. Without a
            // duplicate it sets STATUS to the current maximum id plus one and inserts; with a
            // duplicate STATUS stays at the duplicate count. An error sets STATUS to -1.
            Database.ExecuteTextDataTable(Database._WF_APPLICATION, "  Create  PROCEDURE [dbo].[Insert_Tran_ManualPunch] @Cardno Nvarchar(15), @PunchDatetime Nvarchar(25), @machineno Nvarchar(8), @ISManual Nvarchar(5), @P_Day Nvarchar(2), @temp Nvarchar(5), @inOut Nvarchar(5), @DeviceIp_SRNo Nvarchar(50), @STATUS Bigint OUTPUT AS SET NOCOUNT ON DECLARE @ErrorNo  INT  Begin try SELECT @STATUS = 0 BEGIN TRAN btrninsert select @STATUS = count(cardno)  from tran_machinerawpunch  where cardno = @Cardno and PunchDatetime = @PunchDatetime  and DeviceIp_SRNo = @DeviceIp_SRNo  select @machineno = Machineno from Mst_MachineType1 where MAchineip = @DeviceIp_SRNo select @inOut = in_Out from Mst_MachineType1 where MAchineip = @DeviceIp_SRNo IF @STATUS = 0 BEGIN select @STATUS = isnull(max(Tran_MachineRawPunchId), 0) + 1   from tran_machinerawpunch insert  into tran_machinerawpunch(cardno, PunchDateTime, machineno, ISManual, P_Day, temp, inOut, DeviceIp_SRNo) Values(@Cardno, @PunchDatetime, @machineno, @ISManual, @P_Day, @temp, @inOut, @DeviceIp_SRNo) END COMMIT TRAN btrninsert  SET NOCOUNT OFF RETURN End try BEGIN CATCH ErrorHandler: SET NOCOUNT OFF SELECT @STATUS = -1 ROLLBACK TRAN btrninsert RETURN  END CATCH");

        }
        catch (Exception ex)
        {

        }


        try
        {
            Database.ExecuteTextDataTable(Database._WF_APPLICATION, "  Alter  PROCEDURE [dbo].[Insert_Tran_ManualPunch] @Cardno Nvarchar(15), @PunchDatetime Nvarchar(25), @machineno Nvarchar(8), @ISManual Nvarchar(5), @P_Day Nvarchar(2), @temp Nvarchar(5), @inOut Nvarchar(5), @DeviceIp_SRNo Nvarchar(50), @STATUS Bigint OUTPUT AS SET NOCOUNT ON DECLARE @ErrorNo  INT  Begin try SELECT @STATUS = 0 BEGIN TRAN btrninsert select @STATUS = count(cardno)  from tran_machinerawpunch  where cardno = @Cardno and PunchDatetime = @PunchDatetime  and DeviceIp_SRNo = @DeviceIp_SRNo  select @machineno = Machineno from Mst_MachineType1 where MAchineip = @DeviceIp_SRNo select @inOut = in_Out from Mst_MachineType1 where MAchineip = @DeviceIp_SRNo IF @STATUS = 0 BEGIN select @STATUS = isnull(max(Tran_MachineRawPunchId), 0) + 1   from tran_machinerawpunch insert  into tran_machinerawpunch(cardno, PunchDateTime, machineno, ISManual, P_Day, temp, inOut, DeviceIp_SRNo) Values(@Cardno, @PunchDatetime, @machineno, @ISManual, @P_Day, @temp, @inOut, @DeviceIp_SRNo) END COMMIT TRAN btrninsert  SET NOCOUNT OFF RETURN End try BEGIN CATCH ErrorHandler: SET NOCOUNT OFF SELECT @STATUS = -1 ROLLBACK TRAN btrninsert RETURN  END CATCH");
        }
        catch (Exception ex)
        {


        }




        try
        {
            Database.ExecuteTextDataTable(Database._WF_APPLICATION, " Alter table mst_employee   Add  ActiveFlag int");
        }
        catch (Exception ex)
        {


        }





        try
        {
            Database.ExecuteText(Database._WF_APPLICATION, "Alter table  Machinedetails Add Active int ");
            // The default constraint is added only on the run where the column is added, because a
            // failed ALTER skips it. A default added after the column does not fill rows that
            // already exist, so those keep NULL.
            Database.ExecuteText(Database._WF_APPLICATION, "ALTER TABLE Machinedetails ADD CONSTRAINT df_Active DEFAULT 1  FOR Active");



         }
        catch (Exception ex)
        {

        }



        try
        {
            // Changes the type of the pwd column on every run; the statement only throws if the
            // conversion is not allowed.
            Database.ExecuteText(Database._WF_APPLICATION, "ALTER TABLE mst_machineType1 ALTER COLUMN pwd   varchar(50)");

        }
        catch (Exception ex)
        {

        }


        try
        {
            Database.ExecuteText(Database._WF_APPLICATION, " alter table  Tran_MachineRawPunch Add DeviceIp_SRNo Nvarchar(255)");
        }
        catch (Exception ex)
        {


        }


        try
        {
            Database.ExecuteText(Database._WF_APPLICATION, "alter table  Tran_MachineRawPunch Add viewinfo int ");
        }
        catch (Exception ex)
        {
        }

        try
        {
            Database.ExecuteText(Database._WF_APPLICATION, "alter table Tran_MachineRawPunch  Add showData int ");

        }
        catch (Exception ex)
        {

        }


        try
        {
            Database.ExecuteText(Database._WF_APPLICATION, "Alter table  Machinedetails Add Active int ");
            Database.ExecuteText(Database._WF_APPLICATION, "ALTER TABLE Machinedetails ADD CONSTRAINT df_Active DEFAULT 1  FOR Active");



        }
        catch (Exception ex)
        {

        }



        // The later blocks pass this local copy of the connection string.
        string connectionString = Database._WF_APPLICATION;

        #region


        try
        {
            Database.ExecuteTextDataTable(Database._WF_APPLICATION, "  Create  PROCEDURE [dbo].[Insert_Tran_ManualPunch] @Cardno Nvarchar(15), @PunchDatetime Nvarchar(25), @machineno Nvarchar(8), @ISManual Nvarchar(5), @P_Day Nvarchar(2), @temp Nvarchar(5), @inOut Nvarchar(5), @DeviceIp_SRNo Nvarchar(50), @STATUS Bigint OUTPUT AS SET NOCOUNT ON DECLARE @ErrorNo  INT  Begin try SELECT @STATUS = 0 BEGIN TRAN btrninsert select @STATUS = count(cardno)  from tran_machinerawpunch  where cardno = @Cardno and PunchDatetime = @PunchDatetime  and DeviceIp_SRNo = @DeviceIp_SRNo  select @machineno = Machineno from Mst_MachineType1 where MAchineip = @DeviceIp_SRNo select @inOut = in_Out from Mst_MachineType1 where MAchineip = @DeviceIp_SRNo IF @STATUS = 0 BEGIN select @STATUS = isnull(max(Tran_MachineRawPunchId), 0) + 1   from tran_machinerawpunch insert  into tran_machinerawpunch(cardno, PunchDateTime, machineno, ISManual, P_Day, temp, inOut, DeviceIp_SRNo) Values(@Cardno, @PunchDatetime, @machineno, @ISManual, @P_Day, @temp, @inOut, @DeviceIp_SRNo) END COMMIT TRAN btrninsert  SET NOCOUNT OFF RETURN End try BEGIN CATCH ErrorHandler: SET NOCOUNT OFF SELECT @STATUS = -1 ROLLBACK TRAN btrninsert RETURN  END CATCH");

        }
        catch (Exception ex)
        {

        }



        try
        {
            Database.ExecuteTextDataTable(Database._WF_APPLICATION, "  Alter  PROCEDURE [dbo].[Insert_Tran_ManualPunch] @Cardno Nvarchar(15), @PunchDatetime Nvarchar(25), @machineno Nvarchar(8), @ISManual Nvarchar(5), @P_Day Nvarchar(2), @temp Nvarchar(5), @inOut Nvarchar(5), @DeviceIp_SRNo Nvarchar(50), @STATUS Bigint OUTPUT AS SET NOCOUNT ON DECLARE @ErrorNo  INT  Begin try SELECT @STATUS = 0 BEGIN TRAN btrninsert select @STATUS = count(cardno)  from tran_machinerawpunch  where cardno = @Cardno and PunchDatetime = @PunchDatetime  and DeviceIp_SRNo = @DeviceIp_SRNo  select @machineno = Machineno from Mst_MachineType1 where MAchineip = @DeviceIp_SRNo select @inOut = in_Out from Mst_MachineType1 where MAchineip = @DeviceIp_SRNo IF @STATUS = 0 BEGIN select @STATUS = isnull(max(Tran_MachineRawPunchId), 0) + 1   from tran_machinerawpunch insert  into tran_machinerawpunch(cardno, PunchDateTime, machineno, ISManual, P_Day, temp, inOut, DeviceIp_SRNo) Values(@Cardno, @PunchDatetime, @machineno, @ISManual, @P_Day, @temp, @inOut, @DeviceIp_SRNo) END COMMIT TRAN btrninsert  SET NOCOUNT OFF RETURN End try BEGIN CATCH ErrorHandler: SET NOCOUNT OFF SELECT @STATUS = -1 ROLLBACK TRAN btrninsert RETURN  END CATCH");
        }
        catch (Exception ex)
        {


        }



        try
        {
            Database.ExecuteTextDataTable(Database._WF_APPLICATION, "alter table  tran_machinerawpunch add  inOut nvarchar(10)");


        }
        catch (Exception ex)
        {


        }



        try
        {

            Database.ExecuteText(Database._WF_APPLICATION, "Alter Table  Tran_Attendance Add  latesmstext varchar(5000) ");
        }
        catch (Exception ex)
        {


        }



        try
        {
            Database.ExecuteText(Database._WF_APPLICATION, "Alter Table  Tran_Attendance Add  Sms1Text varchar(5000) ");
        }
        catch (Exception ex)
        {


        }





        try
        {
            Database.ExecuteText(Database._WF_APPLICATION, " Alter table tbl_realtime_enroll_data Add  Model Nvarchar(50)");
        }
        catch (Exception ex)
        {


        }



        try
        {
            // The repeated CREATE below throws once the table exists and is ignored.
            Database.ExecuteText(Database._WF_APPLICATION, "CREATE TABLE [dbo].[tbl_user]([u_id][int] IDENTITY(1, 1) NOT NULL,[dev_id][varchar](50) NOT NULL,  [user_id][varchar](50) NOT NULL, [name][varchar](50) NOT NULL, [privilige][varchar](24) NOT NULL, [regtime][datetime] NOT NULL, [note][varbinary](max) NULL, PRIMARY KEY CLUSTERED ( [u_id] ASC )WITH(PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON[PRIMARY] ) ON[PRIMARY] TEXTIMAGE_ON[PRIMARY]");

        }
        catch (Exception ex)
        {

        }


        try
        {
            Database.ExecuteText(Database._WF_APPLICATION, "CREATE TABLE [dbo].[tbl_user]([u_id][int] IDENTITY(1, 1) NOT NULL,[dev_id][varchar](50) NOT NULL,  [user_id][varchar](50) NOT NULL, [name][varchar](50) NOT NULL, [privilige][varchar](24) NOT NULL, [regtime][datetime] NOT NULL, [note][varbinary](max) NULL, PRIMARY KEY CLUSTERED ( [u_id] ASC )WITH(PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON[PRIMARY] ) ON[PRIMARY] TEXTIMAGE_ON[PRIMARY]");

        }
        catch (Exception ex)
        {

        }



        try
        {
            Database.ExecuteText(Database._WF_APPLICATION, "Alter table Tran_ManualPunch_loc Add lan varchar(80),long varchar(80)");

        }
        catch (Exception ex)
        {


        }




        try
        {
            Database.ExecuteText(Database._WF_APPLICATION, "Alter table Tran_ManualPunch_loc Add ImeiNo varchar(130)");

        }
        catch (Exception ex)
        {


        }

        #endregion





        #region
        try
        {
            Database.ExecuteText(Database._WF_APPLICATION, "Create Table mst_convence_Register(id Bigint identity(1,1),Empid int,Remakr1 Nvarchar(255),convinceDate datetime ,Amount int,Description Nvarchar(255),ISimage int, Approvedby int ,Approved_Desc Nvarchar(255), on_date datetime,Approveddate datetime)");

        }
        catch (Exception ex)
        {


        }




        try
        {
            // STATUS is set to the current maximum id plus one before the insert, and is returned
            // as the expected id of the new row. Any error rolls back and sets STATUS to -1.
            Database.ExecuteText(connectionString, "   CREATE  PROCEDURE [dbo].[Insert_convence_Register] @Empid Nvarchar(15),@PunchDatetime Nvarchar(25), @Remakr1 Nvarchar(255), @Amount int, @STATUS Bigint OUTPUT   AS SET NOCOUNT ON DECLARE @ErrorNo INT Begin try SELECT @STATUS = 0 BEGIN TRAN btrninsert select @STATUS = isnull(max(id), 0) + 1   from mst_convence_Register insert into mst_convence_Register(Empid, convinceDate, Remakr1, Amount) Values(@Empid, @PunchDatetime, @Remakr1, @Amount) COMMIT TRAN btrninsert SET NOCOUNT OFF RETURN End try BEGIN CATCH ErrorHandler: SET NOCOUNT OFF SELECT @STATUS = -1 ROLLBACK TRAN btrninsert RETURN  END CATCH ");
        }
        catch (Exception ex)
        {


        }


        #endregion



        #region
        // Unlike most steps, this block checks sys.columns and sys.objects first and changes only
        // what is missing. One catch with no exception variable covers all three checks, so a
        // failure in one skips the ones after it.
        try
        {
            String sqlstr = "select 1 from sys.columns where name='DeviceToken' and  object_id=(select object_id from sys.objects where name='mst_user')";
            if (Database.ExecuteTextDataTable(connectionString, sqlstr).Rows.Count == 0)
            {

                // The three ALTERs run as one batch, and only when DeviceToken is missing from
                // mst_user, so type and adminnotification are added together with it.
                Database.ExecuteText(connectionString, "ALTER TABLE mst_user  ADD  DeviceToken VARCHAR(MAX);ALTER TABLE mst_user  ADD  type int;alter table mst_user add  adminnotification int");

            }


            string tokenColumnQuery = "select 1 from sys.columns where name='DeviceToken' and  object_id=(select object_id from sys.objects where name='MST_EMPLOYEE')";
            if (Database.ExecuteTextDataTable(connectionString, tokenColumnQuery).Rows.Count == 0)
            {

                Database.ExecuteText(connectionString, "ALTER TABLE MST_EMPLOYEE  ADD  DeviceToken VARCHAR(MAX);ALTER TABLE MST_EMPLOYEE  ADD  type int;alter table mst_employee add  adminnotification int");

            }


            string splitFunctionQuery = "select 1 from sys.objects where  name ='SplitString'";
            // The function is created only when no object with this name exists in sys.objects.
            if (Database.ExecuteTextDataTable(connectionString, splitFunctionQuery).Rows.Count == 0)
            {

                // Splits the input at each occurrence of the separator character, appending a
                // separator when the input seems not to end with one. Each loop stores the text
                // before the first separator as an item and cuts the input after it. For example,
                // "4,9" becomes "4,9," and yields "4" and then "9".
                string splitFunctionScript = "Create FUNCTION [dbo].[SplitString]  \r\n(      \r\n      @Input NVARCHAR(MAX),  \r\n      @Character CHAR(1)  \r\n)  \r\nRETURNS @Output TABLE (  \r\n      Item NVARCHAR(1000)  \r\n)  \r\nAS  \r\nBEGIN  \r\n      DECLARE @StartIndex INT, @EndIndex INT  \r\n   \r\n      SET @StartIndex = 1  \r\n      IF SUBSTRING(@Input, LEN(@Input) - 1, LEN(@Input)) <> @Character  \r\n      BEGIN  \r\n            SET @Input = @Input + @Character  \r\n      END  \r\n   \r\n      WHILE CHARINDEX(@Character, @Input) > 0  \r\n      BEGIN  \r\n            SET @EndIndex = CHARINDEX(@Character, @Input)  \r\n             \r\n            INSERT INTO @Output(Item)  \r\n            SELECT SUBSTRING(@Input, @StartIndex, @EndIndex - 1)  \r\n             \r\n            SET @Input = SUBSTRING(@Input, @EndIndex + 1, LEN(@Input))  \r\n      END  \r\n   \r\n      RETURN  \r\nEND\r\n";

                Database.ExecuteText(connectionString, splitFunctionScript);

            }
        }
        catch
        { }


        #endregion




        try
        {
            Database.ExecuteText(Database._WF_APPLICATION, "alter table  tran_attendance add ShiftType Nvarchar(20)");

        }
        catch (Exception ex)
        {


        }



        try
        {
            // Unique indexes on the row id columns; each fails and is ignored if it already exists
            // or if duplicate ids are present.
            Database.ExecuteText(Database._WF_APPLICATION, "CREATE UNIQUE INDEX tran_attendanceData1 ON tran_attendance (RowId)");
        }
        catch (Exception ex)
        {

        }



        try
        {
            Database.ExecuteText(Database._WF_APPLICATION, "CREATE UNIQUE INDEX tran_machinerawpunch1 ON Tran_MachineRawPunch (Tran_MachineRawPunchId)");
        }
        catch (Exception ex)
        {

        }

        // Outside any try, so an exception here ends updateDB before the remaining steps.
        UpdateDB.upgradeDBs(Database._WF_APPLICATION);
        // The last few blocks pass this local copy of the connection string.
        string connstr = Database._WF_APPLICATION;
        try
        {
            Database.ExecuteText(Database._WF_APPLICATION, "CREATE UNIQUE NONCLUSTERED INDEX [index_name12] ON [dbo].[Tran_Attendance] ([EmpId] ASC, [DateOFFICE] ASC )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ");
        }
        catch (Exception ex)
        {


        }




        try
        {
            string sql = "alter table mst_employee add  Branch_Names  nvarchar(255),CompanyNames  nvarchar(255),Dept_Names  nvarchar(255),Desig_Names  nvarchar(255)";


            Database.ExecuteText(Database._WF_APPLICATION, sql);

        }
        catch (Exception ex)
        {


        }







        try
        {
            // Sixteen columns in one ALTER; if any one already exists, none of them is added on
            // that run.
            Database.ExecuteText(Database._WF_APPLICATION, "Alter TAble  Mst_EmpOfficeTime Add  txtEalry1 Nvarchar(25), txtEalry2 Nvarchar(25), txtEalry3 Nvarchar(25), txtEalry4 Nvarchar(25),cboEarlyded1 Nvarchar(5), cboEarlyded2 Nvarchar(5), cboEarlyded3 Nvarchar(5), cboEarlyded4 Nvarchar(5),txtLate1 Nvarchar(25), txtLate2 Nvarchar(25), txtLate3 Nvarchar(25), txtLate4 Nvarchar(25),cboLateded1 Nvarchar(5), cboLateded2 Nvarchar(5), cboLateded3 Nvarchar(5), cboLateded4 Nvarchar(5) ");
        }
        catch (Exception ex)
        {

        }


        try
        {
            Database.ExecuteText(Database._WF_APPLICATION, "Alter TAble  Mst_EmpOfficeTime Add  chkActiveEralygoing  int ,chkativelate int  ");
        }
        catch (Exception ex)
        {

        }

        try
        {
            Database.ExecuteText(connstr, " alter table Tran_ManualPunch_loc add remark1 nvarchar(255)");

        }
        catch (Exception ex)
        {



        }

        try
        {

            // Sets TourAmt to 0 for every employee, but only on the run where the column is added.
            Database.ExecuteText(connstr, "alter  table  MSt_employee Add TourAmt varchar(10)  ");
            Database.ExecuteText(connstr, "update  MSt_employee set  TourAmt=0 ");
        }
        catch (Exception ex)
        {


        }





        try
        {
            // If the DeviceToken block already added adminnotification, these two ALTERs throw and
            // are ignored.
            Database.ExecuteText(connstr, "alter table mst_user add  adminnotification int ");

        }
        catch (Exception ex)
        {



        }


        try
        {
            Database.ExecuteText(connstr, "alter table mst_employee add  adminnotification int");

        }
        catch (Exception ex)
        {



        }

    }


    /// <summary>
    /// Shows the pms control only when the selected option text, after trimming, is exactly
    /// "Parking Management System"; any other choice hides it.
    /// </summary>
    protected void Cbologinas_SelectedIndexChanged(object sender, EventArgs e)
    {
        #region
        if (Cbologinas.Text.Trim() == "Parking Management System")
        {
            pms.Visible = true;

        }
        else
        {
            pms.Visible = false;
        }

        #endregion
    }





}
