using System;
using System.Data;
using System.Data.SqlClient;

/// <summary>
/// Mobile sign-in start (missing from the code): the first setter of Session["UidMob"], which verifypass,
/// Login_OTP and createpasswd read. A number that has a password goes to verifypass, any other to the OTP sign-up.
/// Like loginnew it sets Session["ClientDate1"], which the admin master page checks.
/// </summary>
public partial class mobilelogin : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            Session["ClientDate1"] = DateTime.Now.ToString("yyyy-MM-dd");
        }
    }

    protected void btn_process_Click(object sender, EventArgs e)
    {
        string MobileNO = txtmobile.Text.Trim();
        if (MobileNO.Length == 0)
        {
            wrongpass.Text = "Required Mobile No !";
            return;
        }

        DataTable DT = new DataTable();
        using (SqlDataAdapter adapter = new SqlDataAdapter("select user_pwd from user_info where Mobileno=@mobile", Database._WF_APPLICATION))
        {
            adapter.SelectCommand.Parameters.AddWithValue("@mobile", MobileNO);
            adapter.Fill(DT);
        }

        Session["UidMob"] = MobileNO;
        if (DT.Rows.Count > 0 && DT.Rows[0]["user_pwd"].ToString().Length > 0)
        {
            Response.Redirect("verifypass.aspx");
        }
        Response.Redirect("Login_OTP.aspx");
    }
}
