using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;

/// <summary>
/// Partner sign-in (missing from the code): the first setter of Session["Partnerid"], which Partner_Board
/// and C_pwd read. A partner signs in with its Partner id and the password of PelviTixSupportList (Pwd),
/// which C_pwd changes.
/// </summary>
public partial class partnerlogin : System.Web.UI.Page
{
    protected void btnlogin_Click(object sender, EventArgs e)
    {
        int partnerid;
        if (!int.TryParse(txtpartnerid.Text.Trim(), out partnerid))
        {
            wrongpass.Text = "Partner id Or Password does not exist !";
            return;
        }

        DataTable dt = new DataTable();
        using (SqlDataAdapter adapter = new SqlDataAdapter("select Partnerid from PelviTixSupportList where Partnerid=@Partnerid and pwd=@pwd", ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString))
        {
            adapter.SelectCommand.Parameters.AddWithValue("@Partnerid", partnerid);
            adapter.SelectCommand.Parameters.AddWithValue("@pwd", txtpwd.Text.Trim());
            adapter.Fill(dt);
        }

        if (dt.Rows.Count > 0)
        {
            Session["Partnerid"] = dt.Rows[0]["Partnerid"].ToString();
            Response.Redirect("Partner_Board.aspx");
        }
        wrongpass.Text = "Partner id Or Password does not exist !";
    }
}
