/*
 * Deletes a user account after checking that the corporate id, user name and password match a row
 * in user_info. On the first request Page_Load fills the contact labels from connectionStrings
 * entries, sets the page colour class, and stores the SqlConnFkWeb connection string and a tax
 * rate in static fields of Database. cmdsave_Click first rejects text containing '=', '<', '>' or
 * '/' by clearing that box. It then runs a parameterised select and, only when that returns a row,
 * a delete with the same three values, reporting the outcome through a startup alert script.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Net.Mail;

public partial class DeleteAccount : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {

            lblemail.Text = ConfigurationManager.ConnectionStrings["email1"].ConnectionString;

            lblphoneno.Text = ConfigurationManager.ConnectionStrings["Phoneno"].ConnectionString;
            lblbrand.Text = ConfigurationManager.ConnectionStrings["CompanyName"].ConnectionString; ;
            main130.Attributes.Add("class", Database.colorcss);
            lblphoneno.Text = ConfigurationManager.ConnectionStrings["Phoneno"].ConnectionString;

            Database._WF_APPLICATION = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;

            Database._WF_APPLICATION = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;

            lblemail.Text = ConfigurationManager.ConnectionStrings["email1"].ConnectionString;

            try
            {
                // If the tax entry is missing or is not a decimal, the rate falls back to 0
                // instead of failing the page.
                Database.tax = decimal.Parse(ConfigurationManager.ConnectionStrings["tax"].ConnectionString);
            }
            catch (Exception ex)
            {
                Database.tax = 0;
            }

        }
    }
    protected void DropDownList1_SelectedIndexChanged(object sender, EventArgs e)
    {

    }



    protected void users_SelectedIndexChanged(object sender, EventArgs e)
    {

    }
    protected void Button1_Click(object sender, EventArgs e)
    {

    }
    protected void cmdsave_Click(object sender, EventArgs e)
    {
        // Each check returns at once, so only the first box holding one of these characters is
        // cleared and the other boxes keep their text.
        char[] invalidChars = { '=', '<', '>', '/' };
        if (this.txtcorporateid.Text.IndexOfAny(invalidChars) >= 0)
        {
            txtcorporateid.Text = "";
            return;
        }
        if (txtuserName.Text.IndexOfAny(invalidChars) >= 0)
        {
            txtuserName.Text = "";
            return;
        }
        if (txtpassword.Text.IndexOfAny(invalidChars) >= 0)
        {
            txtpassword.Text = "";
            return;
        }
      
        // Empty boxes only receive focus and execution goes on, so the lookup still runs with
        // empty values and reports invalid credentials unless a row with those empty values
        // exists.
        if (txtcorporateid.Text.Trim() == "")
        {
            txtcorporateid.Focus();
        }
        if (txtuserName.Text.Trim() == "")
        {
            txtuserName.Focus();
        }
        if (txtpassword.Text.Trim() == "")
        {
            txtpassword.Focus();

        }
        // Page_Load sets this field only on the first request, so the click reloads it before
        // opening any connection.
        Database._WF_APPLICATION = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;

        Database._WF_APPLICATION = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;

        DataTable found = new DataTable();
        using (SqlConnection conn = new SqlConnection(Database._WF_APPLICATION))
        using (SqlCommand selectCmd = new SqlCommand(" select  domain  from  user_info where   domain=@domain and userid=@userid and pwd=@pwd", conn))
        {
            selectCmd.Parameters.AddWithValue("@domain", txtcorporateid.Text.Trim());
            selectCmd.Parameters.AddWithValue("@userid", txtuserName.Text.Trim());
            selectCmd.Parameters.AddWithValue("@pwd", txtpassword.Text.Trim());
            // Fill opens and closes the connection itself when it is closed, so no Open call is
            // made for the lookup.
            new SqlDataAdapter(selectCmd).Fill(found);
        }

        if (found.Rows.Count > 0)
        {
           
            // The delete repeats the lookup's three trimmed values and removes every row that
            // matches all of them.
            using (SqlConnection conn = new SqlConnection(Database._WF_APPLICATION))
            using (SqlCommand deleteCmd = new SqlCommand(" Delete from  user_info where   domain=@domain and userid=@userid and pwd=@pwd", conn))
            {
                deleteCmd.Parameters.AddWithValue("@domain", txtcorporateid.Text.Trim());
                deleteCmd.Parameters.AddWithValue("@userid", txtuserName.Text.Trim());
                deleteCmd.Parameters.AddWithValue("@pwd", txtpassword.Text.Trim());
                conn.Open();
                deleteCmd.ExecuteNonQuery();
            }

            string script = "<script> alert('Message: your account was successfully deleted  from Realtime Cloud!')</script>";
            // Both outcomes register under the key "vv", so one alert is emitted per response.
            Page.RegisterStartupScript("vv", script.ToString());
        }
        else
        {
            string script = "<script> alert('Message: invalid user Name Password !')</script>";
            Page.RegisterStartupScript("vv", script.ToString());
        }

    }
}
