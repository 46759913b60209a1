/*
 * Handles the payment gateway's post-back after a subscription renewal. It reads the transaction
 * id, status, amount, first name and address from the posted form, then either completes the
 * renewal or records the failed status. On a "success" status it marks the Cloud_Renew_Tran row
 * paid, assigns an invoice number, binds the invoice row to GridView1, extends the customer's
 * user_info row, records a partner commission in payment_Details and notifies an external visitor
 * portal over HTTP. Any other status is only written back to the transaction row. Each step sits
 * in its own try block, so a failure in one leaves the later ones running, and Button1_Click
 * separately reloads an invoice by id and emails it.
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
using System.Data.Odbc;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;
using System.IO;
using System.Net;

using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using System.Net.Mail;
using System.Net.Security;

public partial class Thanks1 : System.Web.UI.Page
{
    /// <summary>
    /// Runs one parameterized non-query on a fresh connection, which the using blocks close even
    /// when the command throws; exceptions propagate to the caller.
    /// </summary>
    private static void ExecuteSql(string connectionString, string sql, params SqlParameter[] parameters)
    {
        using (SqlConnection connection = new SqlConnection(connectionString))
        using (SqlCommand command = new SqlCommand(sql, connection))
        {
            command.Parameters.AddRange(parameters);
            connection.Open();
            command.ExecuteNonQuery();
        }
    }

    /// <summary>
    /// Fills a new DataTable from a parameterized query; the adapter opens and closes the
    /// connection itself, so no explicit Open is needed, and an empty result gives a table with no
    /// rows.
    /// </summary>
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

    protected void Page_Load(object sender, EventArgs e)
    {
        // Database._WF_APPLICATION is assigned through the class name, so every request in the
        // application sees this value; all later queries on this page read it.
        Database._WF_APPLICATION = System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
        Database._WF_APPLICATION = System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;

        lblemail.Text = System.Configuration.ConfigurationManager.ConnectionStrings["email1"].ConnectionString;
        Label3.Text = System.Configuration.ConfigurationManager.ConnectionStrings["Phoneno"].ConnectionString;
        lblbrand.Text = System.Configuration.ConfigurationManager.ConnectionStrings["CompanyName"].ConnectionString;
        main135.Attributes.Add("class", Database.colorcss);

        if (!IsPostBack)
        {


            // The posted fields are read only on the first request, not on postbacks; ORDERID is
            // filled from the gateway's status field, which decides the branch below.
            TXNID.Text = Request.Form["TXNID"];
            ORDERID.Text = Request.Form["status"];
            lblamount.Text = Request.Form["amount"];
            Label6.Text = DateTime.Now.ToString("dd-MM-yyyy");
            try
            {
                Label4.Text = Request.Form["firstname"];
            }
            catch (Exception e4)
            {
            }
            
            try
            {
                Label5.Text = Request.Form["address1"];
            }
            catch (Exception e4)
            {
            }
            // usrname starts as "15" but is overwritten with the posted address1 value; later it
            // is parsed as the user count and stored as the commission remark, so a non-numeric
            // address1 makes int.Parse throw and skips only the user_info update.
            string usrname = "15";
            try
            {
                usrname = Label5.Text;
            }
            catch (Exception e4)
            {
            } 
            // Only the exact text "success" after trimming, compared case-sensitively, takes the
            // completion path; every other value, including an empty one, is stored as the payment
            // status.
            if (ORDERID.Text.Trim() == "success")
            {

                Database._WF_APPLICATION = System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
                Database._WF_APPLICATION = System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
               
                ss4.Visible = true;
                printablediv.Visible = false;
                try
                {
                    ExecuteSql(Database._WF_APPLICATION, "update   Cloud_Renew_Tran  set  payment_status='success' where TRan_id=@TRan_id", new SqlParameter("@TRan_id", TXNID.Text));
                    // The invoice number is a fixed prefix followed by the row's id, e.g. id 57
                    // gives the prefix plus 57; it is rewritten each time the page receives the
                    // same transaction id.
                    ExecuteSql(Database._WF_APPLICATION, "update   Cloud_Renew_Tran  set  payment_status='success' ,InvoiceNUmber='BRIRALIN/21-22/'+ cast(id  as Nvarchar) where TRan_id=@TRan_id", new SqlParameter("@TRan_id", TXNID.Text));


                    // GST split: when GSTNumber starts with '07' or is empty, TaxAmount is halved
                    // into CGST and SGST, truncated to int (TaxAmount 181 gives 90 and 90); when
                    // it is longer than one character and starts otherwise, all of TaxAmount is
                    // IGST; a one-character or NULL GSTNumber matches neither case, so all three
                    // are 0.
                    DataTable GetOrderDetails1 = QuerySql(Database._WF_APPLICATION, "select InvoiceNUmber, id, convert(char(10),PaymentDate,103) as in_date, TRan_id,Domain,Payamount_withoutTAX,TaxAmount,Payamount_withTAX,PaymentDate,Mobileno,Address,EmailAddress,noofmonth,Amount,users,GSTNumber,payment_status,companyName,Contactperson, CASE WHEN left(GSTNumber,2)='07' or len(GSTNumber)=0   THEN    cast(TaxAmount/2 as int)  ELSE 0 END  as 'CGST',CASE  WHEN left(GSTNumber,2)='07'  or len(GSTNumber)=0 THEN    cast(TaxAmount/2 as int) ELSE 0 END  as 'SGST', CASE WHEN left(GSTNumber,2)!='07'  and len(GSTNumber)>1  THEN    TaxAmount  ELSE 0 END  as 'IGST' from Cloud_Renew_Tran  where TRan_id=@TRan_id ", new SqlParameter("@TRan_id", TXNID.Text));

                   
                    GridView1.DataSource = GetOrderDetails1;
                    GridView1.DataBind();

                }
                catch (Exception e1)
                {
                }

                try
                {
                    try
                    {
                        // Label4 holds the posted first name, used here as the domain key; values
                        // of two characters or fewer skip the subscription update, and a matched
                        // row gets on_date reset, users from usrname, 12 free months and
                        // Account_Type 7.
                        if (Label4.Text.Length > 2)
                        {
                            ExecuteSql(Database._WF_APPLICATION, "update  user_info   set  on_date=getdate() ,users=@users, freesub_month=12,Account_Type=7 where domain=@domain", new SqlParameter("@users", int.Parse(usrname)), new SqlParameter("@domain", Label4.Text));
                        }



                    }
                    catch (Exception e1)
                    {
                    }

                    try
                    {

                        // Creates payment_Details on demand; any error from this statement, such
                        // as the table already existing, is swallowed so the insert below still
                        // runs.
                        Database.ExecuteText(Database._WF_APPLICATION, "create table  payment_Details(id int identity(1, 1), PartnerId Nvarchar(10), Entry_Date datetime, AmountwithTax decimal(12, 3),commission   decimal(12, 3), Remark varchar(255),loginname Nvarchar(150))");


                    }
                    catch (Exception rg4)
                    {
                    }

                    // Default partner id used when no user_info row matches the domain; it is
                    // still written to payment_Details and used for the partner lookup.
                    String ParnerId = "000000";
                    try
                    {
                        DataTable dt = QuerySql(Database._WF_APPLICATION, "select   PartnerId    from user_info  where domain=@domain", new SqlParameter("@domain", Label4.Text));
                         
                        if (dt.Rows.Count > 0)
                        {
                            ParnerId = dt.Rows[0]["PartnerId"].ToString();

                        }

                        decimal amountwithTAX;
                        decimal comm;
                        amountwithTAX = 0;
                        try
                        {
                            // A missing or non-numeric amount leaves amountwithTAX at 0, so the
                            // row is still inserted with zero amount and zero commission.
                            amountwithTAX = decimal.Parse(Request.Form["amount"].ToString().Trim());

                        }
                        catch (Exception ee)
                        {
                         }

                        // comm is the amount minus 20 percent, i.e. 80 percent of it: 1000 gives
                        // 1000 - 200 = 800.
                        comm = amountwithTAX - ((amountwithTAX) * 20 / 100);

                        ExecuteSql(Database._WF_APPLICATION, "insert into payment_Details( PartnerId ,Entry_Date , AmountwithTax,commission, Remark,loginname) values(@PartnerId,getdate(),@AmountwithTax,@commission, @Remark,@loginname)", new SqlParameter("@PartnerId", ParnerId), new SqlParameter("@AmountwithTax", amountwithTAX), new SqlParameter("@commission", comm), new SqlParameter("@Remark", usrname), new SqlParameter("@loginname", Label4.Text));

                    }
                    catch (Exception rg4)
                    {
                    }



                    try
                    {
                        String pname = "";
                        String pcompany = "";
                        String pemail = "";
                        String pnumber = "";
                        // Contact details of the partner's first engineer; with no matching row
                        // the four values stay empty and are sent as empty query-string values.
                        DataTable  ldtbl1122 = QuerySql(Database._WF_APPLICATION, "select CompanyName,Email ,Engineer1,Engineer1Mobile  from PelviTixSupportList where PartnerId=@PartnerId", new SqlParameter("@PartnerId", ParnerId));
                        
                        if (ldtbl1122.Rows.Count > 0)
                        {
                            pname = ldtbl1122.Rows[0]["Engineer1"].ToString();
                            pcompany = ldtbl1122.Rows[0]["CompanyName"].ToString();
                            pemail = ldtbl1122.Rows[0]["Email"].ToString();
                            pnumber = ldtbl1122.Rows[0]["Engineer1Mobile"].ToString();


                        }

                        DataTable dataTable3 = QuerySql(Database._WF_APPLICATION, "select * from   user_info where domain=@domain", new SqlParameter("@domain", Label4.Text.Trim()));

                        if (dataTable3.Rows.Count > 0)
                        {
                            // The notification is a GET with every value concatenated into the
                            // query string as it is; the response is closed without being read and
                            // any failure is swallowed by the surrounding catch, and totalusers
                            // and subsmonth are fixed at 1 and 12.
                            WebRequest request = WebRequest.Create("https://visitor-portal.example/api/cloudata.php?corporateid=" + Label4.Text.Trim() + "&origin=Online&companyname=" + dataTable3.Rows[0]["CompanyName"].ToString() + "&companynumber=" + dataTable3.Rows[0]["companyPhone"].ToString() + "&companyemail=" + dataTable3.Rows[0]["CompanyEmail"].ToString() + "&totalusers=1&date=" + DateTime.Now.ToString("yyyy-MM-dd") + "&subsmonth=12&partnerid=" + ParnerId + "&partnername=" + pname + "&partnercompany=" + pcompany + "&partneremail=" + pemail + "&partnernumber=" + pnumber + "" + "");
                            WebResponse response = request.GetResponse();
                            response.Close();
                        }

                    }
                    catch (Exception rg4)
                    {
                    }
                }
                catch (Exception yu)
                {
                }



            }
            else
            {
                ss4.Visible = false;
                printablediv.Visible = true;
                try
                {
                    // The received status text is stored exactly as posted, so the transaction row
                    // shows whatever status the gateway sent.
                    ExecuteSql(Database._WF_APPLICATION, "update   Cloud_Renew_Tran  set  payment_status=@payment_status  where TRan_id=@TRan_id", new SqlParameter("@payment_status", ORDERID.Text.Trim()), new SqlParameter("@TRan_id", TXNID.Text));
                }
                catch (Exception ee)
                {

                }
            }
        }
    }

    protected void LinkButton1_Click(object sender, EventArgs e)
    {

    }

    protected void btnpayment_Click(object sender, EventArgs e)
    {

            


    }

    protected void Button1_Click(object sender, EventArgs e)
    {
       // Looks up an invoice by the id typed in TextBox1, with the same columns and GST split as
       // the success path, and shows it in place of printablediv.
       DataTable GetOrderDetails1 = QuerySql(Database._WF_APPLICATION, "select  InvoiceNUmber,id, convert(char(10),PaymentDate,103) as in_date, TRan_id,Domain,Payamount_withoutTAX,TaxAmount,Payamount_withTAX,PaymentDate,Mobileno,Address,EmailAddress,noofmonth,Amount,users,GSTNumber,payment_status,companyName,Contactperson, CASE WHEN left(GSTNumber,2)='07' or len(GSTNumber)=0   THEN    cast(TaxAmount/2 as int)  ELSE 0 END  as 'CGST',CASE  WHEN left(GSTNumber,2)='07'  or len(GSTNumber)=0 THEN    cast(TaxAmount/2 as int) ELSE 0 END  as 'SGST', CASE WHEN left(GSTNumber,2)!='07'  and len(GSTNumber)>1  THEN    TaxAmount  ELSE 0 END  as 'IGST' from Cloud_Renew_Tran    where id=@id ", new SqlParameter("@id", TextBox1.Text.Trim()));
       GridView1.DataSource = GetOrderDetails1;
        GridView1.DataBind();
        printablediv.Visible = false;
        ss4.Visible=true;
    
        try
        {
            SendEmail sendEmail1 = new SendEmail();
            // Emails the first returned row's invoice to its EmailAddress; with no matching row
            // Rows[0] throws, the catch suppresses it, and nothing is sent; the last argument is a
            // fixed "15".
            sendEmail1.SendPDFEmail_Admin(GetOrderDetails1, GetOrderDetails1.Rows[0]["EmailAddress"].ToString(), "", "", "15");
            sendEmail1.Dispose();
          
        }
        catch (Exception bf3)
        {
        }
    
    }

    protected void GridView1_SelectedIndexChanged(object sender, EventArgs e)
    {

    }
}
