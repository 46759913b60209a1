/*
 * Second step of a mobile-number login: the number is expected in Session["UidMob"], and the
 * visitor either enters a password or asks for a one-time code by SMS. A password match in
 * user_info leads, by user_type, to an administrator or an employee session. Both kinds build a
 * connection string for the customer's own database from its DB_number, keep it in Session["con"]
 * and fill permission values in the session before redirecting. The OTP route gets a code from
 * TelreVo.BusinessObjectNew, sends it through an SMS gateway and redirects to otplogin.aspx.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI.WebControls;
using System.IO;

using System.Data.Sql;
using System.Data.SqlClient;
using System.Data;
using System.Net;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

using TelreVo;
using System.Runtime.Serialization.Json;
public partial class verifypass : System.Web.UI.Page
{


    protected void Page_Load(object sender, EventArgs e)
    {

        Database._WF_APPLICATION = System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
        if (!IsPostBack)
        {


            // Without a stored mobile number the request is handed to default.aspx on the server
            // side, so the browser's address does not change.
            if (System.Web.HttpContext.Current.Session["UidMob"] == null)
            {
                Server.Transfer("default.aspx");
            }
            else
            {
                phone.Text = System.Web.HttpContext.Current.Session["UidMob"].ToString();
            }



        }


    }

    private static DataTable QuerySql(string connectionString, string sql, params SqlParameter[] parameters)
    {
        DataTable table = new DataTable();
        using (SqlConnection connection = new SqlConnection(connectionString))
        using (SqlCommand command = new SqlCommand(sql, connection))
        using (SqlDataAdapter adapter = new SqlDataAdapter(command))
        {
            command.Parameters.AddRange(parameters);
            adapter.Fill(table);
        }
        return table;
    }

    protected void btn_process_Click(object sender, EventArgs e)
    {
        Session["language"] = "English";


        // Mobile number and trimmed password must match together; no row, from a wrong password or
        // an unknown number, leads to the alert in the else branch.
        DataTable dt = QuerySql(Database._WF_APPLICATION, "select  Mobileno,user_type,DB_number  from user_info  where Mobileno=@Mobileno and user_pwd=@user_pwd ", new SqlParameter("@Mobileno", Convert.ToString(System.Web.HttpContext.Current.Session["UidMob"])), new SqlParameter("@user_pwd", paswd.Value.ToString().Trim()));
        if (dt.Rows.Count > 0)
        {

            if (dt.Rows[0]["user_type"].ToString() == "1") //if Super User
            {


                SqlConnectionStringBuilder connectionStringBuilder = new SqlConnectionStringBuilder(Database._WF_APPLICATION);

                string catalogName = connectionStringBuilder.InitialCatalog;

                // String.Replace swaps every occurrence of the main catalog name's text in the
                // connection string, e.g. catalog MainDb and DB_number Tenant12 give the same
                // string with Tenant12 in its place; later queries for this user go through
                // Session["con"].
                System.Web.HttpContext.Current.Session["con"] = Database._WF_APPLICATION.Replace(catalogName, dt.Rows[0]["DB_number"].ToString());



                // Takes the first mst_user row whose Parent_User_Id is 1 in the customer's
                // database; the Rows[0] reads below need such a row and throw if there is none.
                DataTable adminRows = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "select  top 1 user_id,Company_per, branch_per, department_per,leaveaccess,AllowAccess,dept_per   from mst_user where Parent_User_Id = 1");

                Session["DbName"] = dt.Rows[0]["DB_number"].ToString();
                Session["Branch_per"] = adminRows.Rows[0]["branch_per"].ToString();
                Session["Department_per"] = adminRows.Rows[0]["department_per"].ToString();
                Session["uid"] = adminRows.Rows[0]["user_id"].ToString();
                Session["DisplayName"] = System.Web.HttpContext.Current.Session["UidMob"].ToString();
                Session["user_type"] = "admin";
                Session["Company_per"] = adminRows.Rows[0]["Company_per"].ToString();
                Session["utype"] = "admin";
                // The visitor pages' access, from the company's User_Info row (the one matched above).
                Session["VisitorAccess"] = QuerySql(Database._WF_APPLICATION, "select VisitorAccess from user_info where Mobileno=@Mobileno", new SqlParameter("@Mobileno", Convert.ToString(System.Web.HttpContext.Current.Session["UidMob"]))).Rows[0]["VisitorAccess"].ToString();

                // The three blocks below handle a column missing from adminRows: the DataRow
                // indexer throws and the session value falls back to "0".
                try
                {
                    Session["fullaccess"] = adminRows.Rows[0]["dept_per"].ToString();
                }
                catch (Exception ext)
                {
                    Session["fullaccess"] = "0";
                }

                try
                {
                    Session["AllowAccess"] = adminRows.Rows[0]["AllowAccess"].ToString();
                }
                catch (Exception ext)
                {
                    Session["AllowAccess"] = "0";
                }

                try
                {
                    Session["leaveaccess"] = adminRows.Rows[0]["leaveaccess"].ToString();
                }
                catch (Exception ext)
                {
                    Session["leaveaccess"] = "0";
                }
                // Response.Redirect ends the response here, so a super user never reaches the
                // simple-user check below.
                Response.Redirect("Welcome.aspx");
            }

            // A user_type other than "1" or "0" sets nothing and leaves the visitor on this page
            // without a message.
            if (dt.Rows[0]["user_type"].ToString() == "0") //if Simple User
            {

                SqlConnectionStringBuilder connectionStringBuilder = new SqlConnectionStringBuilder(Database._WF_APPLICATION);

                string catalogName = connectionStringBuilder.InitialCatalog;

                System.Web.HttpContext.Current.Session["con"] = Database._WF_APPLICATION.Replace(catalogName, dt.Rows[0]["DB_number"].ToString());
                Session["user_type"] = "user";
                Session["utype"] = "emp";
                Session["uid"] = System.Web.HttpContext.Current.Session["UidMob"].ToString();

                // The employee is matched by the trimmed mobile number; when none exists empcode
                // becomes "0" and empid is left unset.
                DataTable employeeRows = QuerySql(System.Web.HttpContext.Current.Session["con"].ToString(), "select empid,empcode from  mst_employee  where  phoneno=@phoneno", new SqlParameter("@phoneno", System.Web.HttpContext.Current.Session["UidMob"].ToString().Trim()));
                if (employeeRows.Rows.Count > 0)
                {
                    Session["empid"] = employeeRows.Rows[0]["empid"].ToString();
                    Session["empcode"] = employeeRows.Rows[0]["empcode"].ToString();
                }
                else
                    Session["empcode"] = "0";
                Session["Branch_per"] = "0";
                Session["Department_per"] = "0";
                Session["Company_per"] = "0";

                Session["DisplayName"] = System.Web.HttpContext.Current.Session["UidMob"].ToString();
                Response.Redirect("EmployeeProfile.aspx");

            }


        }
        else
        {



            // RegisterStartupScript queues the alert to run when the page is rendered back to the
            // browser.
            string message = "<script> alert('Message: Invalid Password')</script>";
            Page.RegisterStartupScript("vv", message.ToString());

            paswd.Focus();

        }


    }
    protected void loginwithotp_Click(object sender, EventArgs e)
    {

        // Throws if the session has expired, since UidMob is read without a null check.
        string account = Session["UidMob"].ToString();

        string otp = TelreVo.BusinessObjectNew.loginOTP_User_info(account);

        // Only a six-character result counts as a generated code; anything else returns with no
        // redirect or message.
        if (otp.Length == 6)
        {
            System.Web.HttpContext.Current.Session["UidMob"] = account;
            System.Web.HttpContext.Current.Session["Otp"] = otp.Trim();

            try
            {

                // The mobile number is escaped into the query string, but the code and message
                // text are appended as they are; send failures are swallowed, so the redirect
                // happens whether or not the SMS went out.
                WebRequest request = WebRequest.Create("http://sms-gateway.example/api/mt/SendSMS?user=<SMS_USER>&password=<SMS_PASSWORD>&senderid=<SMS_SENDER_ID>&channel=Trans&DCS=0&flashsms=0&number=" + Uri.EscapeDataString(account.Trim()) + "&text=" + otp + " is your verification code for signup on Staff-Khata Cloud Attendance Software. Do not share the details&route=7");
                WebResponse response = request.GetResponse();
                response.Close();

            }
            catch (Exception ST)
            {
            }



            Response.Redirect("otplogin.aspx");
        }

        return;


    }
}
