/*
 * Sets up the shared connection string and, on first load, the colour class and Database.domain,
 * then answers the button with an alert. Button1_Click only registers that alert script under the
 * key vv.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;


public partial class ForgotPwd : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        Database._WF_APPLICATION = System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
        Database._WF_APPLICATION = System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
        if (!IsPostBack)
        {
            main142.Attributes.Add("class", Database.colorcss);
            // The domain value is read from the connectionStrings section of the configuration.
            Database.domain = System.Configuration.ConfigurationManager.ConnectionStrings["domain"].ConnectionString;
            Database._WF_APPLICATION = System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
        }
    }


    protected void Button1_Click(object sender, EventArgs e)
    {
        string script = "<script> alert('Message: we have send Partner id nad password on your Email')</script>";
        Page.RegisterStartupScript("vv", script.ToString());
    }
}
