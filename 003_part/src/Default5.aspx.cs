/*
 * Page whose button passes fixed literal arguments to
 * CommonFunctions.SendNotificationFromFirebaseCloud; page load does nothing.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Net.Mail;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;

public partial class Default5 : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
       

    }




    protected void Button1_Click(object sender, EventArgs e)
    {
        CommonFunctions comm = new CommonFunctions();
        // Every argument is a literal, so each click makes the same call with the same token and
        // text.
        comm.SendNotificationFromFirebaseCloud("hello", "YOUR_DEVICE_TOKEN", "notification for android application", 0, "ds");
    }
}
