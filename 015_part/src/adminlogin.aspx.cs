using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;

/// <summary>
/// Vendor back-office sign-in (missing from the code): the first setter of Session["adminlogin"], which
/// admin.aspx and the other back-office pages read. The user name and password are those of the master
/// database's Mst_user (UserName, User_pwd), which ChangePwd updates for the user signed in here (Session["adminuser"]).
/// </summary>
public partial class adminlogin : System.Web.UI.Page
{
    protected void btnlogin_Click(object sender, EventArgs e)
    {
        DataTable dt = new DataTable();
        using (SqlDataAdapter adapter = new SqlDataAdapter("select UserName from Mst_user where UserName=@UserName and User_pwd=@User_pwd", ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString))
        {
            adapter.SelectCommand.Parameters.AddWithValue("@UserName", txtuser.Text.Trim());
            adapter.SelectCommand.Parameters.AddWithValue("@User_pwd", txtpwd.Text.Trim());
            adapter.Fill(dt);
        }

        if (dt.Rows.Count > 0)
        {
            Session["adminlogin"] = "yes";
            Session["adminuser"] = dt.Rows[0]["UserName"].ToString();
            Response.Redirect("admin.aspx");
        }
        wrongpass.Text = "Login Id Or Password does not exist !";
    }
}
