/*
 * Verifies a six-digit one-time code sent by SMS to the mobile number held in session under
 * UidMob, and on the first successful check for an owner row (user_type 1) provisions a separate
 * database for it. On first load, and again from the resend link, the page asks the business layer
 * for a new code and texts it. Submitting the six boxes compares their joined digits to the stored
 * unexpired code and spends the code whether it matches or not. On a match it redirects to
 * password creation. Provisioning records the new database name, creates the database, runs the
 * App_Data script batch by batch and stores the new connection string; on failure it drops the
 * database and clears the recorded name.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Configuration;
using System.Data.SqlClient;
using System.Net;
using System.IO;

using System.Data;

using System.Text.RegularExpressions;

public partial class otpverify : System.Web.UI.Page
{
    /// <summary>
    /// Matches a line holding only GO, in any case and with surrounding whitespace. Multiline makes
    /// ^ and $ match at each line break, so splitting yields the statements between separators. GO
    /// is a client-side separator that SQL Server rejects inside a command, which is why the split
    /// is needed.
    /// </summary>
    private readonly Regex _sqlScriptSplitRegEx = new Regex(@"^\s*GO\s*$",
        RegexOptions.Multiline | RegexOptions.Compiled | RegexOptions.IgnoreCase);

    

    protected void Page_Load(object sender, EventArgs e)
    {
        Response.Cache.SetCacheability(HttpCacheability.NoCache);
        // Only the first request sends a code, so postbacks from the digit boxes or the resend
        // link do not text another one.
        if (!IsPostBack)    
        {
            if (HttpContext.Current.Session["UidMob"]==null)
            {
                // Response.Redirect with one argument ends the response by throwing, so the
                // following ToString never runs on a missing session value.
                Response.Redirect("default.aspx");
            }
            lblmob.Text = HttpContext.Current.Session["UidMob"].ToString();
            resesnd();


        }
    }
    /// <summary>
    /// Runs a multi-batch script one batch at a time. For example, "CREATE TABLE A(...)\nGO\nCREATE
    /// TABLE B(...)\nGO\n" splits into two statements plus a trailing blank piece, and the blank
    /// piece is skipped.
    /// </summary>
    public void ExecuteSqlScript(string scriptText,string constr)
    {
       
        try
        {
            if (string.IsNullOrEmpty(scriptText))
            {
                // A null or empty script runs nothing and opens no connection.
                return;
            }

            var batches = _sqlScriptSplitRegEx.Split(scriptText);

            using (var conn = new SqlConnection(constr))
            {
                foreach (var batch in batches)
                {
                    if (batch.Trim().Length == 0)
                    {
                        continue;
                    }

                    // The single connection is opened and closed around each batch. A failing
                    // batch throws out of the loop, so later batches never run, and the rethrow
                    // passes the error to the caller with its stack intact.
                    conn.Open();
                    var cmd = new SqlCommand(batch, conn);
                    cmd.ExecuteNonQuery();
                    conn.Close();
                }

            }
        }
        catch (Exception ex)
        { throw; }
    }

    /// <summary>
    /// Provisions a tenant database for the owner row of MobileNO and stores its connection string
    /// in user_info. Any failure after CREATE DATABASE is undone before the exception is rethrown
    /// to the caller.
    /// </summary>
    private void createDB(string DBname,string  MobileNO)
    {

        Database._WF_APPLICATION = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
      

        try
        {


            DataTable updated = new DataTable();
            // Fill runs the UPDATE through the adapter's SelectCommand, and the empty table is
            // discarded. The user_type 1 filter limits the change to the owner row. Errors here
            // are swallowed, so creation still goes ahead.
            using (SqlDataAdapter adapter = new SqlDataAdapter("update user_info set DB_number=@dbname,domain=@dbname,Sqlcon=@dbname  where  MobileNO=@mobile  and  user_type=1", Database._WF_APPLICATION))
            {
                adapter.SelectCommand.Parameters.AddWithValue("@dbname", DBname);
                adapter.SelectCommand.Parameters.AddWithValue("@mobile", MobileNO);
                adapter.Fill(updated);
            }

        }
        catch (Exception epx)
        { }
        // Opening and closing checks that the main database is reachable; if it is not, the
        // exception leaves the method before CREATE DATABASE runs.
        SqlConnection conn = new SqlConnection(Database._WF_APPLICATION);
        conn.Open();
        conn.Close();

        try
        {


            SqlConnection con = new SqlConnection();

            con.ConnectionString = Database._WF_APPLICATION;

            // The name goes inside brackets with each ] doubled so it stays a single identifier;
            // for example, a]b becomes [a]]b].
            SqlCommand cmd = new SqlCommand(" CREATE DATABASE [" + DBname.Replace("]", "]]") + "]", con);
            // This flag tells the failure path whether a database exists to drop. A failure inside
            // CREATE itself leaves it false.
            bool created = false;

            try
            {
                con.Open();
                //it creates the DB...  
                cmd.ExecuteNonQuery();
                created = true;
                SqlConnectionStringBuilder connectionStringBuilder
      = new SqlConnectionStringBuilder(Database._WF_APPLICATION);
                string catalogName = connectionStringBuilder.InitialCatalog.ToString();

                // Swaps the main catalog name for the new one, so "Initial Catalog=Main" becomes
                // "Initial Catalog=sk9876543210". Replace changes every occurrence of that text in
                // the string.
                string constr = Database._WF_APPLICATION.Replace(catalogName, DBname.Trim());

                string strFile = File.ReadAllText(MapPath("~/App_Data/DbScript.sql"));
                ExecuteSqlScript(strFile, constr);
                // The company's connection string, which every other sign-up writes and its readers read.
                using (SqlCommand upd = new SqlCommand("update user_info set SQLconstr=@constr where MobileNO=@mobile and user_type=1", con))
                {
                    upd.Parameters.AddWithValue("@constr", constr);
                    upd.Parameters.AddWithValue("@mobile", MobileNO);
                    upd.ExecuteNonQuery();
                }

            }
            catch (System.Exception ex)
            {
                // A fresh connection is used because con may be the one that failed.
                using (SqlConnection undo = new SqlConnection(Database._WF_APPLICATION))
                {
                    undo.Open();
                    if (created)
                    {
                        // Pooled connections left by ExecuteSqlScript still point at the new
                        // database. Clearing them lets DROP DATABASE run without the database
                        // being in use.
                        SqlConnection.ClearAllPools();
                        using (SqlCommand drop = new SqlCommand("DROP DATABASE [" + DBname.Replace("]", "]]") + "]", undo))
                        {
                            drop.ExecuteNonQuery();
                        }
                    }
                    // Emptying DB_number makes the empty-DB_number test in btn_process_Click pass
                    // again, so the next correct code retries provisioning.
                    using (SqlCommand reset = new SqlCommand("update user_info set DB_number='' where MobileNO=@mobile and user_type=1", undo))
                    {
                        reset.Parameters.AddWithValue("@mobile", MobileNO);
                        reset.ExecuteNonQuery();
                    }
                }
                throw;
            }



        }
        catch (Exception ex)
        {
            throw;
        }
      

    }

    protected void btn_process_Click(object sender, EventArgs e)
    {
        // Each of the six boxes must be non-empty; otherwise the click does nothing.
        if (first.Value.Length > 0 && second.Value.Length > 0 && third.Value.Length > 0 && fourth.Value.Length > 0 && fifth.Value.Length > 0 && sixth.Value.Length > 0)
        {

            // Digits 4,8,1,0,2,7 become "481027", which is compared as text, so leading zeros
            // count.
            string enteredOtp = first.Value + second.Value + third.Value + fourth.Value + fifth.Value + sixth.Value;
            string  MobileNO = HttpContext.Current.Session["UidMob"].ToString();
            DataTable DT = new DataTable();
            // Only unexpired rows for the number come back, and only the first row is checked.
            using (SqlDataAdapter adapter = new SqlDataAdapter("select  user_type,MObileno,OTP_pwd,DB_number from    user_info where       OTP_Validity>=getdate()  and MObileno =@mobile  ", Database._WF_APPLICATION))
            {
                adapter.SelectCommand.Parameters.AddWithValue("@mobile", MobileNO);
                adapter.Fill(DT);
            }
            if (DT.Rows.Count > 0)
            {

                if (DT.Rows[0]["OTP_pwd"].ToString() == enteredOtp)
                {
                    // An owner row with no database yet triggers provisioning under "sk" plus the
                    // number; for example, 9876543210 gives sk9876543210.
                    if (DT.Rows[0]["user_type"].ToString().Trim() == "1" && DT.Rows[0]["DB_number"].ToString().Length == 0)
                    {
                        try
                        {
                            createDB("sk" + MobileNO, MobileNO);
                        }
                        catch (Exception)
                        {
                            wrongpass.Text = "Account setup failed. Please try again!";
                            // Returning before SpendOtp keeps the code valid, so the user can
                            // submit it again and retry setup.
                            return;
                        }
                    }
                    SpendOtp(MobileNO);
                    Response.Redirect("createpasswd.aspx");
               }
                else
                {
                    // A wrong entry also spends the code, so each issued code allows one attempt
                    // and a resend is needed afterwards.
                    SpendOtp(MobileNO);
                    wrongpass.Text = "You have entered wrong OTP. Please resend OTP and try again!";
                }

            }

            else
            {
                // No unexpired row exists for this number, either because the code timed out or
                // because none was issued.
                wrongpass.Text = "Verification OTP expired. Please try again!";
            }

        }
    }
    // The OTP is spent: OTP_pwd takes a value that no typed code matches.
    private void SpendOtp(string MobileNO)
    {
        // Spends codes on every user_info row for this number, whatever its user_type, and leaves
        // OTP_Validity unchanged.
        using (SqlConnection conn = new SqlConnection(Database._WF_APPLICATION))
        using (SqlCommand cmd = new SqlCommand("update    user_info  set  OTP_pwd=@otp    where  MObileno =@mobile  ", conn))
        {
            cmd.Parameters.AddWithValue("@otp", "f53f6@" + DateTime.Now.ToString("mmddyyyhhmmss") + "+rls");
            cmd.Parameters.AddWithValue("@mobile", MobileNO);
            conn.Open();
            cmd.ExecuteNonQuery();
        }
    }
    protected void LinkButton1_Click(object sender, EventArgs e)
    {
        resesnd();
    }

    /// <summary>
    /// Reads two integer limits from the connectionStrings section, where int.Parse throws on
    /// non-numeric values. It passes them with the number to Insert_User_info, which returns the
    /// code to text.
    /// </summary>
    private void resesnd()
    {
        Database.freesub_employee = int.Parse(ConfigurationManager.ConnectionStrings["freesub_employee"].ConnectionString);
        Database.freesub_month = int.Parse(ConfigurationManager.ConnectionStrings["freesub_month"].ConnectionString);
        string MobileNO = Session["UidMob"].ToString();
        string OTPval = TelreVo.BusinessObjectNew.Insert_User_info(MobileNO, Database.freesub_employee, Database.freesub_month);
        // Only a six-character result counts as a code. Any other return sends nothing and leaves
        // the session unchanged.
        if (OTPval.Length == 6)
        {
            HttpContext.Current.Session["UidMob"] = MobileNO;


            HttpContext.Current.Session["Otp"] = OTPval.Trim();



            try
            {

                // The number is URL-escaped before being added to the query string. Any send
                // failure is swallowed, so the page still loads.
                WebRequest request = WebRequest.Create("http://msg.jmdinfotek.in/api/mt/SendSMS?user=SMS_USER&password=SMS_PASSWORD&senderid=SENDER_ID&channel=Trans&DCS=0&flashsms=0&number=" + Uri.EscapeDataString(MobileNO.Trim()) + "&text=" + OTPval + " is your verification code for signup on Staff-Khata Cloud Attendance Software. Do not share the details&route=7");

                WebResponse response = request.GetResponse();

                // Closing releases the connection; the response body is never read.
                response.Close();



            }
            catch (Exception ex)
            {

            }




        }
    } 
}
