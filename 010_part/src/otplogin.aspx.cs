/*
 * Completes a login by one-time code for the mobile number in Session["UidMob"]. Page_Load shows
 * that number, or sends a visitor without one to default.aspx. btn_process_Click joins the six
 * inputs and checks them against user_info.OTP_pwd while OTP_Validity has not passed; on success
 * it fills the session keys for an admin or an employee and redirects. A matching or mismatching
 * attempt both replace the stored code, so each unexpired code is checked once. LinkButton1_Click
 * obtains a fresh code, texts it through an HTTP SMS gateway and reloads the page.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data;
using System.Data.SqlClient;
using System.Net;

public class otplogin : System.Web.UI.Page
{
    protected Label lblmob;
    protected HtmlInputText first;
    protected HtmlInputText second;
    protected HtmlInputText third;
    protected HtmlInputText fourth;
    protected HtmlInputText fifth;
    protected HtmlInputText sixth;
    protected Label wrongpass;
    protected LinkButton LinkButton1;
    protected Button btn_process;
    protected HtmlForm form1;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Marks the response not cacheable, so going back to this page fetches it again instead of
        // showing a stored copy.
        Response.Cache.SetCacheability(System.Web.HttpCacheability.NoCache);
        if (!IsPostBack)
        {
            if (System.Web.HttpContext.Current.Session["UidMob"] == null)
            {
                Response.Redirect("default.aspx");
            }
            lblmob.Text = System.Web.HttpContext.Current.Session["UidMob"].ToString();
        }
    }
    protected void btn_process_Click(object sender, EventArgs e)
    {
        Session["language"] = "English";
        // Only non-emptiness is checked, so any text in the boxes is joined as typed; if a box is
        // empty the click does nothing.
        if (first.Value.Length > 0 && second.Value.Length > 0 && third.Value.Length > 0 && fourth.Value.Length > 0 && fifth.Value.Length > 0 && sixth.Value.Length > 0)

        {
            string otp = first.Value.ToString() + second.Value.ToString() + third.Value.ToString() + fourth.Value.ToString() + fifth.Value.ToString() + sixth.Value.ToString();
            string mono = System.Web.HttpContext.Current.Session["UidMob"].ToString().Replace("'", "''");

            // No row means the number is unknown or OTP_Validity is already past; both show the
            // expired message.
            DataTable IPls = Database.ExecuteTextDataTable(Database._WF_APPLICATION, "select  MObileno,OTP_pwd from    user_info where       OTP_Validity>=getdate()  and MObileno ='" + mono + "'  ");

            if (IPls.Rows.Count > 0)
            {
                if (IPls.Rows[0]["OTP_pwd"].ToString() == otp)
                {
                    // Overwrites the stored code with a time-stamped string as soon as it matches,
                    // so the code just used no longer matches the row.
                    Database.ExecuteText(Database._WF_APPLICATION, "update    user_info  set  OTP_pwd='" + "f" + "53f6" + "" + "@" + System.DateTime.Now.ToString("mmddyyyhhmmss") + "+" + "rls" + "'    where  MObileno ='" + mono + "'  ");
                    DataTable userRows = Database.ExecuteTextDataTable(Database._WF_APPLICATION, "select  Mobileno,user_type,DB_number  from user_info  where Mobileno='" + System.Web.HttpContext.Current.Session["UidMob"].ToString().Replace("'", "''") + "' ");
                    if (userRows.Rows.Count > 0)
                    {
                        // user_type "1" is an admin: the session connection is pointed at the
                        // database named by DB_number.
                        if (userRows.Rows[0]["user_type"].ToString() == "1")
                        {
                            SqlConnectionStringBuilder Builder = new SqlConnectionStringBuilder(Database._WF_APPLICATION);
                            string catalogName = Builder.InitialCatalog;
                            // string.Replace swaps every occurrence of the master catalog name in
                            // the connection string for DB_number.
                            System.Web.HttpContext.Current.Session["con"] = Database._WF_APPLICATION.Replace(catalogName, userRows.Rows[0]["DB_number"].ToString());
                            // Permissions come from the first mst_user row with Parent_User_Id =
                            // 1; Rows[0] is read without a count check, so that row must exist.
                            DataTable adminRows = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "select  top 1 user_id,Company_per, branch_per, department_per   from mst_user where Parent_User_Id = 1");
                            Session["Branch_per"] = adminRows.Rows[0]["branch_per"].ToString();
                            Session["Department_per"] = adminRows.Rows[0]["department_per"].ToString();
                            Session["uid"] = adminRows.Rows[0]["user_id"].ToString();
                            Session["DisplayName"] = System.Web.HttpContext.Current.Session["UidMob"].ToString();
                            Session["Company_per"] = adminRows.Rows[0]["Company_per"].ToString();
                            // The rest of the keys the admin master page reads, as verifypass sets them.
                            DataTable adminAccessRows = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "select  top 1 leaveaccess,AllowAccess,dept_per   from mst_user where Parent_User_Id = 1");
                            Session["DbName"] = userRows.Rows[0]["DB_number"].ToString();
                            Session["user_type"] = "admin";
                            Session["utype"] = "admin";
                            Session["fullaccess"] = adminAccessRows.Rows[0]["dept_per"].ToString();
                            Session["AllowAccess"] = adminAccessRows.Rows[0]["AllowAccess"].ToString();
                            Session["leaveaccess"] = adminAccessRows.Rows[0]["leaveaccess"].ToString();
                            Session["VisitorAccess"] = Database.ExecuteTextDataTable(Database._WF_APPLICATION, "select VisitorAccess from user_info where Mobileno=@Mobileno", new SqlParameter[] { new SqlParameter("@Mobileno", System.Web.HttpContext.Current.Session["UidMob"].ToString()) }).Rows[0]["VisitorAccess"].ToString();
                            Response.Redirect("Welcome.aspx");
                        }
                        // user_type "0" is an employee: uid is the mobile number and all three
                        // permission scopes are "0". Any other user_type leaves the page with the
                        // code already replaced and no message.
                        if (userRows.Rows[0]["user_type"].ToString() == "0")
                        {

                            SqlConnectionStringBuilder Builder1 = new SqlConnectionStringBuilder(Database._WF_APPLICATION);
                            string dbName = Builder1.InitialCatalog;
                            System.Web.HttpContext.Current.Session["con"] = Database._WF_APPLICATION.Replace(dbName, userRows.Rows[0]["DB_number"].ToString());
                            Session["uid"] = System.Web.HttpContext.Current.Session["UidMob"].ToString();
                            Session["Branch_per"] = "0";
                            Session["Department_per"] = "0";
                            Session["Company_per"] = "0";
                            Session["DisplayName"] = System.Web.HttpContext.Current.Session["UidMob"].ToString();
                            Response.Redirect("EmployeeProfile.aspx");
                        }
                    }
                }
                else
                {
                    // A wrong code is replaced too, so the visitor must request a new one before
                    // trying again.
                    Database.ExecuteText(Database._WF_APPLICATION, "update    user_info  set  OTP_pwd='" + "f" + "53f6" + "" + "@" + System.DateTime.Now.ToString("mmddyyyhhmmss") + "+" + "rls" + "'    where  MObileno ='" + mono + "'  ");
                    wrongpass.Text = "You have entered wrong OTP. Please resend OTP and try again!";
                }
            }
            else
            {
                wrongpass.Text = "Verification OTP expired. Please try again!";
            }

        }
    }
    /// <summary>
    /// A result of exactly six characters is treated as a new code; any other length does nothing.
    /// </summary>
    protected void LinkButton1_Click(object sender, EventArgs e)
    {

        string mobileNo = Session["UidMob"].ToString();

        string genertedOTP = TelreVo.BusinessObjectNew.loginOTP_User_info(mobileNo);
        if (genertedOTP.Length == 6)
        {

            System.Web.HttpContext.Current.Session["UidMob"] = mobileNo;
            // Session["Otp"] is not read in this page; btn_process_Click compares against
            // user_info.OTP_pwd instead.
            System.Web.HttpContext.Current.Session["Otp"] = genertedOTP.Trim();
            try
            {
                // Only the mobile number is URL-escaped. Send errors are swallowed, so the page
                // reloads whether or not the message went out.
                WebRequest smsRequest = WebRequest.Create("http://msg.jmdinfotek.in/api/mt/SendSMS?user=YOUR_SMS_USER&password=YOUR_SMS_PASSWORD&senderid=YOUR_SENDER_ID&channel=Trans&DCS=0&flashsms=0&number=" + Uri.EscapeDataString(mobileNo.Trim()) + "&text=" + genertedOTP + " is your verification code for signup on Staff-Khata Cloud Attendance Software. Do not share the details&route=7");
                WebResponse smsResponse = smsRequest.GetResponse();
                smsResponse.Close();
            }
            catch (Exception e4)
            {
            }
            // Reloading with a GET clears the six boxes and runs the Session["UidMob"] check
            // again.
            Response.Redirect("otplogin.aspx");
        }
    }
}
