/*
 * Return page after a payment. It shows the configured email, phone and brand, along with the
 * posted TXNID, status and today's date. When the posted status is "success" and the posted
 * firstname is longer than two characters, it updates the user_info row whose domain equals
 * firstname: on_date becomes now, users becomes the posted address1, freesub_month becomes 12 and
 * Account_Type becomes 7.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;

public partial class OldThanks : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        lblemail.Text = ConfigurationManager.ConnectionStrings["email1"].ConnectionString;
         Label3.Text = ConfigurationManager.ConnectionStrings["Phoneno"].ConnectionString;
        lblbrand.Text = ConfigurationManager.ConnectionStrings["CompanyName"].ConnectionString;
        main135.Attributes.Add("class", Database.colorcss);
        if (!IsPostBack)
        {

            TXNID.Text = Request.Form["TXNID"];
            // The posted status field, not an order id, fills the ORDERID label and drives the
            // success check below.
            ORDERID.Text = Request.Form["status"];
            Label6.Text = DateTime.Now.ToString("dd-MM-yyyy");
            try
            {

                Label4.Text = Request.Form["firstname"];
            }
            catch (Exception ex)
            {
            }
          
            try
            {
                Label5.Text = Request.Form["address1"];
            }
            catch (Exception ex)
            {
            }

            if (ORDERID.Text.Trim() == "success")
            {
                // The default "25" is always replaced by the label text, so users receives
                // whatever address1 was posted, including an empty string.
                string userNo = "25";
                try
                {
                    userNo = Label5.Text;
                }
                catch (Exception ex)
                { }

                try
                {
                    Database._WF_APPLICATION = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
                    Database._WF_APPLICATION = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
                    try
                    {
                        // Requires more than two characters of firstname before updating; shorter
                        // values leave user_info unchanged.
                        if (Label4.Text.Length > 2)
                        {
                            using (SqlConnection conn = new SqlConnection(Database._WF_APPLICATION))
                            using (SqlCommand cmd = new SqlCommand("update  user_info   set  on_date=getdate() ,users=@users, freesub_month=12,Account_Type=7 where domain=@domain", conn))
                            {
                                cmd.Parameters.AddWithValue("@users", userNo);
                                cmd.Parameters.AddWithValue("@domain", Label4.Text);
                                conn.Open();
                                cmd.ExecuteNonQuery();
                            }
                        }
                    }
                    catch { }
                }
                catch (Exception ex)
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
    
}
