/*
 * Every load of this page redirects the browser to one fixed external address.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;

public partial class Default3 : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // The one-argument overload also ends the response, so no page rendering follows.
        Response.Redirect("https://cloud.portal.example/");
    }
}
