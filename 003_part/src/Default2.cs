/*
 * Code-behind for a page whose load handler and Button2 click handler are both empty, so the page
 * renders its markup and a Button2 postback changes no server state.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;


using System.Data.OleDb;


using System.Printing;
using System.Drawing.Imaging;

using System.Drawing.Printing;


using System.Data.OleDb;



using System.Data.Sql; 
using System.Data.SqlClient;
using System.Web.Services;
using System.Web.Configuration;


public partial class Default2 : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {

    }

    protected void Button2_Click(object sender, EventArgs e)
    {
    }
}
