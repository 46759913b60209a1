/*
 * Lets a logged-in admin change the password stored in mst_user for the user named in
 * Session["adminuser"]. Page_Load applies the shared Database.colorcss class that ViewDailyAccount
 * loads, sets the connection string, and sends anyone without Session["adminlogin"] to
 * default.aspx. Button1_Click first checks the old password and only then rewrites it.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class changepsd : System.Web.UI.Page
{
    /// <summary>
    /// Doubles single quotes so the text fits inside a quoted SQL literal; null becomes an empty
    /// string.
    /// </summary>
    private static string SqlText(string value)
    {
        return value == null ? "" : value.Replace("'", "''");
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        
        main143.Attributes.Add("class", Database.colorcss);
        Database._WF_APPLICATION = System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
        Database._WF_APPLICATION = System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
        if (Session["adminlogin"] == null)
        {
            // The one-argument Redirect ends the response, so Button1_Click never runs for a
            // visitor without the session key.
            Response.Redirect("default.aspx");
        }
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        // The old password is matched together with the session user name, passed as a parameter.
        // A missing Session["adminuser"] makes ToString throw here.
        DataTable dt = Database.ExecuteTextDataTable(Database._WF_APPLICATION, "select * from mst_user  where User_pwd ='" + SqlText(TextBox1.Text.Trim()) + "' and UserName=@UserName", new SqlParameter[] { new SqlParameter("@UserName", Session["adminuser"].ToString()) });
        String script = "";
        if (dt.Rows.Count > 0)
        {
            // The update repeats the old-password and user-name match, so it targets the same rows
            // the check above found.
            string sql = "Update Mst_user  set User_pwd='" + SqlText(TextBox2.Text.Trim()) + "' where User_pwd ='" + SqlText(TextBox1.Text.Trim()) + "' and UserName=@UserName";
            Database.ExecuteTextDataTable(Database._WF_APPLICATION, sql, new SqlParameter[] { new SqlParameter("@UserName", Session["adminuser"].ToString()) });
            script = "<script> alert('Message: Password Update Successfully')</script>";
            Page.RegisterStartupScript("vv", script.ToString());
            TextBox1.Text = "";
            TextBox2.Text = "";
        }
        else
        {
            script = "<script> alert('Message:Invalid Old Password')</script>";
            Page.RegisterStartupScript("vv", script.ToString());
        }
    }
}
