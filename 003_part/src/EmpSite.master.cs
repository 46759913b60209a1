/*
 * Master page for employee pages. On every load it points the shared Database connection string at
 * the SqlConnFkWeb setting and shows the CompanyName setting as both brand label and page title.
 * On the first request only, it picks the menu bar CSS class from the static Database.menutype
 * flag. The logout handlers clear the session and redirect to the default page, and two other
 * handlers open or redirect to NewPrice.htm.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.Sql;
using System.Data.SqlClient;
using System.Configuration;
using System.Xml.Serialization;
using System.Web.UI.HtmlControls;


public partial class EmpSite : System.Web.UI.MasterPage
{


    protected void lbllogout_Click(object sender, EventArgs e)
    {
        Session.Clear();
        Response.Redirect("default.aspx");



    }

    protected void Page_Load(object sender, EventArgs e)
    {

        // _WF_APPLICATION is a static member reached through the type, so this assignment applies
        // to every later Database call in the application, not just this request.
        Database._WF_APPLICATION = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
        Database._WF_APPLICATION = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;

     

        try
        {
            // A failure here is swallowed, but the same lookup for s2 below is unguarded, so a
            // missing CompanyName entry still throws there.
            lblbrand.Text = ConfigurationManager.ConnectionStrings["CompanyName"].ConnectionString;
        }
        catch (Exception er)
        { }
        s2.Text = ConfigurationManager.ConnectionStrings["CompanyName"].ConnectionString;
        if (!this.IsPostBack)
        {

                    // Any value other than H, including null, is handled as V and written back to
                    // the shared static field; the two branches differ only in the second menu
                    // class name.
                    if (Database.menutype == "H")
                    {
                        Database.menutype = "H";
                        sitenavbarcollapseemp.Attributes.Add("class", "site-menubar site-menubar1 site-menubar-light");
                        main122.Attributes.Add("class", Database.colorcss);
                    }
                    else
                    {
                        Database.menutype = "V";
                        sitenavbarcollapseemp.Attributes.Add("class", "site-menubar site-menubar site-menubar-light");
                        main122.Attributes.Add("class", Database.colorcss);

                    }

        }


    }

    protected void LinkButton1_Click(object sender, EventArgs e)
    {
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
        // Session.Clear removes every key, so the null assignments above have no lasting effect
        // after this line.
        Session.Clear();
        Response.Redirect("Default.aspx");
    }



    protected void LinkButton2_Click(object sender, EventArgs e)
    {
        Page.RegisterStartupScript("vv", "<script>window.open('NewPrice.htm', 'popup_window', 'width=750,height=830,left=100,top=100,resizable=no')</script>");
    }




    protected void ImageButton1_Click(object sender, ImageClickEventArgs e)
    {
        Response.Redirect("NewPrice.htm");
    }
}
