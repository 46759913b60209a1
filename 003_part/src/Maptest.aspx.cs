/*
 * Code-behind for a page whose load handler does nothing.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Net.Mail;
using System.Web.Configuration;

public partial class Maptest : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
    }
}
