/*
 * Shows and saves site-wide parameters kept in Mst_CorpPolicy for users holding right 6: a
 * dashboard popup flag, a temperature mode text, a high temperature value and a notification flag.
 * On the first request, Page_Load tries to add these columns, loads the first row into the
 * controls, sets the layout and runs CheckRights. Postbacks only repeat the login and rights
 * checks. BtnAdd_Click writes all four controls back with a single UPDATE. The popup flag is
 * stored as "5" when on and the notification flag as "1"; both are stored as "0" when off.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class ParametersSetting :System.Web.UI.Page
{
    protected DefaultProfile Profile
    {
        get { return ((DefaultProfile)(this.Context.Profile)); }
    }
    protected ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)(this.Context.ApplicationInstance); }
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        // Not cacheable, so each visit reaches the server and runs the session and rights checks.
        Response.Cache.SetCacheability(HttpCacheability.NoCache);
        if (IsPostBack)
        {
            if (Session["uid"] == null)
            {
                Response.Redirect("Default.aspx");
                return;
            }

            CheckRights();
        }
        if (!IsPostBack)
        {
            // Adds the four columns. When they already exist, the ALTER fails and the exception is
            // ignored, so the SELECT below can rely on the columns being present.
            try {
                Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), " alter table   Mst_CorpPolicy Add chkActiveDashboardPopup Nvarchar(10), TemperatureMode Nvarchar(190),hightemp Nvarchar(20), AllowHighTemperatureNotifications Nvarchar(10)"); 
            } catch (Exception ex)
            {
            }
            // Only the first row of Mst_CorpPolicy is shown in the controls.
            DataTable dt = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "select  chkActiveDashboardPopup,TemperatureMode,hightemp,AllowHighTemperatureNotifications from Mst_CorpPolicy ");
            if (dt.Rows.Count > 0)
            {
              // The popup box is ticked only for the stored value "5" and the notification box
              // only for "1"; NULL or any other value leaves them unticked.
              if (Convert.ToString(dt.Rows[0]["chkActiveDashboardPopup"])== "5")
                {
                    chkActiveDashboardPopup.Checked = true;
                }
                else {
                    chkActiveDashboardPopup.Checked = false;
                }
                if (Convert.ToString(dt.Rows[0]["AllowHighTemperatureNotifications"]) == "1")
                {
                    chkAllowHighTemperatureNotifications.Checked = true;
                }
                else
                {
                    chkAllowHighTemperatureNotifications.Checked = false;
                }
                tempcntrl.Text = Convert.ToString(dt.Rows[0]["TemperatureMode"]);
                hightemp.Text= Convert.ToString(dt.Rows[0]["hightemp"]);


            }
            // Same layout choice as the list pages: container-fluid when menutype is "H",
            // otherwise container.
            if (Database.menutype == "H")
            {
                departmentlist.Attributes.Add("class", "container-fluid");
                cardheadergreen.Attributes.Add("class", "card-header card-header-warning card-header-green");
            }
            else
            {
                departmentlist.Attributes.Add("class", "container");
                cardheadergreen.Attributes.Add("class", "card-header card-header-warning card-header-green");
            }

                Title = "Parameters Setting";

            if (Session["uid"] == null)
            {
                Response.Redirect("Default.aspx");
                return;
            }

            CheckRights();

        }
    }

    /// <summary>
    /// Uses the comma-terminated parse with right 6. For example, '6,12,' compares 6 and then 12
    /// and grants access, while '12,' sends the user to welcome.aspx.
    /// </summary>
    private void CheckRights()
    {

        System.Data.SqlClient.SqlParameter[] userParams = {
            new System.Data.SqlClient.SqlParameter("@UserId", Session["uid"].ToString().Trim())
        };
        DataTable dtper = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), @"Select * from  Mst_user Where  User_Id=@UserId", userParams);


        string permissionNumber = "";

        int rightId = 6;
        bool hasRight = false;
        if (dtper.Rows.Count > 0)
        {


            string permissions = dtper.Rows[0]["per"].ToString();

            for (int i = 0; i < permissions.Length; i++)
            {

                if (permissions[i].ToString() == ",")
                {

                    if (rightId == Convert.ToInt32(permissionNumber))
                    {
                        hasRight = true;

                    }
                    permissionNumber = "";
                }
                else
                {
                    permissionNumber = permissionNumber + permissions[i].ToString().Trim();
                }
            }
            if (hasRight == false)
            {
               
                Response.Redirect("welcome.aspx");
            }



        }


    }

    /// <summary>
    /// If either text box contains =, &lt;, &gt; or /, that box is cleared and the handler returns
    /// without saving or showing a message. tempcntrl is checked first, so when both boxes contain
    /// such a character only tempcntrl is cleared.
    /// </summary>
    protected void BtnAdd_Click(object sender, EventArgs e)
    {
        char[] chars = new char[] { '=', '<', '>', '/' };
        if (tempcntrl.Text.IndexOfAny(chars) >= 0)
        {
            tempcntrl.Text = "";
            return;
        }
        if(hightemp.Text.IndexOfAny(chars) >= 0)
        {
            hightemp.Text = "";
            return;
        }
        string strActiveDashboardPopup = "0";
        if (chkActiveDashboardPopup.Checked == true)
        {
            strActiveDashboardPopup = "5";
        }
        else
        {
            strActiveDashboardPopup = "0";
        }

        string strAllowNotifications = "0";
        if (chkAllowHighTemperatureNotifications.Checked == true)
        {
            strAllowNotifications = "1";
        }
        else
        {
            strAllowNotifications = "0";
        }

        // Single quotes are doubled so each value stays inside its SQL literal. The UPDATE has no
        // WHERE clause, so every Mst_CorpPolicy row gets the same values. hightemp is trimmed but
        // TemperatureMode is not.
        Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "Update  Mst_CorpPolicy set  chkActiveDashboardPopup='" + strActiveDashboardPopup + "' ,  TemperatureMode='" + tempcntrl.Text.Replace("'", "''") + "',hightemp='"+ hightemp.Text.Trim().Replace("'", "''") + "',AllowHighTemperatureNotifications='"+ strAllowNotifications + "'");
        string msg = "<script> alert('Message: Parameters Setting save Successfully')</script>";
        // The confirmation alert is registered under the key vv and runs when the page reloads.
        this.Page.RegisterStartupScript("vv", msg.ToString());

    }

    /// <summary>
    /// No action here; the click only triggers the postback checks in Page_Load.
    /// </summary>
    protected void BtnDel_Click(object sender, EventArgs e)
    {

    }



    protected void Button1_Click(object sender, EventArgs e)
    {
        Response.Redirect("Welcome.aspx");
    }

    protected void Grid1_SelectedIndexChanged(object sender, EventArgs e) { }

}
