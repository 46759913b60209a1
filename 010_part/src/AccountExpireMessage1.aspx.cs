/*
 * Shows an expired-account notice to a signed-in user and offers a logout that empties the
 * session, sending both that logout and any visitor with no "uid" in session to Default.aspx.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

public partial class AccountExpireMessage1 : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["uid"] == null)
        {
            Response.Redirect("Default.aspx");
        }
        lblmsg.Text = "Your Account is Expire Please Renew Your Account";

    }

    protected void LinkButton11111_Click(object sender, EventArgs e)
    {
        // Each key is nulled first, and then Session.Clear removes every key, including
        // Branch_per, which briefly holds an empty string.
        Session["uid"] = null;
        Session["per"] = null;
        Session["Branch_per"] = "";
        Session["utype"] = null;
        Session["empid"] = null;
        Session["uid"] = null;
        Session["empcode"] = null;
        Session["cardno"] = null;
        Session["DisplayName"] = null;
        Session["Company_per"] = null;
        Session["PID"] = null;
        Session["msgforacc"] = null;
        Session.Clear();
        Response.Redirect("Default.aspx");
    }
}
