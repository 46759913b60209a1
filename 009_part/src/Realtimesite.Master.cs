/*
 * Builds the shared frame for the attendance screens that use this master page, and guards each
 * request before any menu is shown. Page_Load first checks that the required Session keys exist
 * and redirects to default.aspx when they don't. It then copies configuration entries into static
 * members of Database, shows or hides menu items based on configuration and Session rights,
 * compares the login cookie token with the session, and loads the company name and the pending GPS
 * and leave counts. Next it runs a licence or subscription check that can redirect to a licence,
 * expiry or upgrade page, and finally applies label texts from a language XML file. Page_Init and
 * master_Page_PreLoad together enforce an anti-XSRF token kept in a cookie and in ViewState. The
 * remaining handlers verify contact details by OTP against central tables and send the user to the
 * payment page with a price taken from Database.getprice, passed through Session.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI;
using System.IO;
using TelreVo;
using System.Collections.Generic;
using System.Text;
using System.Web.Security;
using Microsoft.Win32;

public partial class RealtimeSite : System.Web.UI.MasterPage
{
    /// <summary>
    /// Used both as the cookie name read and written in Page_Init and as the ViewState slot written
    /// and checked in master_Page_PreLoad.
    /// </summary>
    private const string AntiXsrfTokenKey = "__AntiXsrfToken";
    /// <summary>
    /// ViewState slot for the user name captured on the first GET; on postback it must match the
    /// current identity, so a token posted under a different login fails.
    /// </summary>
    private const string AntiXsrfUserNameKey = "__AntiXsrfUserName";
    /// <summary>
    /// Token for this request, set in Page_Init from a cookie holding a valid GUID or else newly
    /// generated; master_Page_PreLoad compares ViewState against it, so Page_Init must run first.
    /// </summary>
    private string _antiXsrfTokenValue;


    #region Events Of Page

    #region PageLoad : Page Load event

    /// <summary>
    /// Page Load event
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
     
        // Logo source comes from Database and the height is fixed at 70, whatever the image size.
        output.Src = Database.logoimage;
        output.Height = 70;
        if (WebSocketLoader.devicemodel == 3)
        {
            LblUpgrades.Visible =false;
        }
        // The renewal payment button is shown only for devicemodel 1; in multi-user mode it is
        // hidden again when showpricelist is "1".
        if (WebSocketLoader.devicemodel == 1)
        {
            LinkButton4.Visible = true;
        }
        else
        {
            LinkButton4.Visible = false;
        }
        // ismultiusers is compared as a string, so any value other than "1", null included, is
        // treated as a single install and shows backup and ERP items.
        if (Database.ismultiusers == "1")
        {
            DBBackup.Visible = false;
            LiERP.Visible = false;
            LiERP2.Visible = false;
        }
        else
        {
            LiERP2.Visible = true;
            DBBackup.Visible = true;
            LiERP.Visible = true;
        }
        // A missing connection string entry makes ConnectionStrings return null, so reading
        // .ConnectionString throws; the empty catch then keeps the visibility already set above.
        try
        {
            if (Database.ismultiusers == "1")
            {
                // Hiding txtphoneno also selects the email-only OTP path in save_Click, which
                // branches on txtphoneno.Visible.
                if (System.Configuration.ConfigurationManager.ConnectionStrings["IsOem"].ConnectionString == "1")
                {
                    txtphoneno.Visible = false;
                    Label5.Visible = false;
                }

                // showpricelist "1" hides both payment buttons.
                if (System.Configuration.ConfigurationManager.ConnectionStrings["showpricelist"].ConnectionString == "1")
                {
                    LinkButton4.Visible = false;
                    LinkButton1.Visible = false;
                }

            }
        }
        catch (Exception)
        {
        }
        // No-cache and no-store headers make the browser ask the server again instead of showing a
        // stored copy of an authenticated page.
        Response.Cache.SetCacheability(HttpCacheability.NoCache);
        HttpContext.Current.Response.Cache.SetCacheability(HttpCacheability.NoCache);
        HttpContext.Current.Response.Cache.SetNoStore();
        Response.Cache.SetExpires(DateTime.Now.AddSeconds(60));
        try
        {
            // Probe only: ToString on a missing Session key throws NullReferenceException, and the
            // catch sends the user to the login page; the value itself is not used.
            string clientDate = Session["ClientDate1"].ToString();
        }
        catch (Exception ex)
        {
            Response.Redirect("default.aspx");
        }
        try
        {

            // Same probe for fullaccess and con; if either key is missing, the request redirects
            // to default.aspx.
            string fullAccess = Session["fullaccess"].ToString();
            string connstr = HttpContext.Current.Session["con"].ToString();
            string fullAccessAgain = Session["fullaccess"].ToString();
        }
        catch (Exception ex)
        {
            Response.Redirect("default.aspx");
        }

        Response.Cache.SetNoStore();


        try
        {



            // Liccheck and the OTP handlers later use Database._WF_APPLICATION as the connection
            // string for User_Info and ValidOTP. If any entry in this block is missing, the catch
            // skips every assignment after it; for example, a missing "Phoneno" leaves the device
            // ports and domain unset.
            Database._WF_APPLICATION = System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;


            Database._WF_APPLICATION = System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
            Phoneno.Text = System.Configuration.ConfigurationManager.ConnectionStrings["Phoneno"].ConnectionString;
            Database.FingerDevicePort = System.Configuration.ConfigurationManager.ConnectionStrings["timmydevicelist_Port"].ConnectionString;
            Database.FaceDevicePort = System.Configuration.ConfigurationManager.ConnectionStrings["Smakbiodevicelist_Port"].ConnectionString;

            // In multi-user mode the domain comes from the "domain" entry; otherwise it comes from
            // "serverip".
            if (Database.ismultiusers == "1")
            {
                Database.domain = System.Configuration.ConfigurationManager.ConnectionStrings["domain"].ConnectionString;
            }
            else
            {
                Database.domain = System.Configuration.ConfigurationManager.ConnectionStrings["serverip"].ConnectionString;
            }
            if (Database.ismultiusers == "1")
            {
                lblbrand.Text = System.Configuration.ConfigurationManager.ConnectionStrings["CompanyName"].ConnectionString;

                s2.Text = System.Configuration.ConfigurationManager.ConnectionStrings["CompanyName"].ConnectionString;
                // LblUpgrades becomes visible exactly when showpricelist is "1".
                LblUpgrades.Visible = System.Configuration.ConfigurationManager.ConnectionStrings["showpricelist"].ConnectionString == "1" ? true : false;
                LblUpgrades.Visible = System.Configuration.ConfigurationManager.ConnectionStrings["showpricelist"].ConnectionString == "1" ? true : false;
                // int.Parse throws FormatException on a non-numeric entry, and the empty catch
                // then silently skips isoem, the visitor menu, Lblsub and the price controls
                // below.
                Database.freesub_employee = int.Parse(System.Configuration.ConfigurationManager.ConnectionStrings["freesub_employee"].ConnectionString);
                Database.freesub_month = int.Parse(System.Configuration.ConfigurationManager.ConnectionStrings["freesub_month"].ConnectionString);

                // isoem is 1 only when IsOem is "1"; it then shows the price label and the upgrade
                // button.
                var isoem = System.Configuration.ConfigurationManager.ConnectionStrings["IsOem"].ConnectionString == "1" ? 1 : 0;

                Li90.Visible = System.Configuration.ConfigurationManager.ConnectionStrings["showvisitor"].ConnectionString == "1" ? true : false;

                Lblsub.Visible = System.Configuration.ConfigurationManager.ConnectionStrings["SHowRemaningdays"].ConnectionString == "1" ? true : false;
                // This label text is taken directly from configuration.
                showing_fo_Price_Renew_Section.Text = System.Configuration.ConfigurationManager.ConnectionStrings["showing_fo_Price_Renew_Section"].ConnectionString;

                if (isoem != 0)
                {
                    lblprice.Visible = true;
                    LinkButton1.Visible = true;
                }
                else
                {
                    lblprice.Visible = false;
                    LinkButton1.Visible = false;

                }
            }

        }
        catch (Exception r2)
        {

        }



        // Everything in this block runs only on the initial GET. Postbacks skip the token
        // comparison, the rights checks, the menu classes, the licence checks and the language
        // texts.
        if (!IsPostBack)
        {
            if (Database.ismultiusers == "1")
            {

                // The three cloud menu items appear only when IsRealtimeCloud is "1"; Li2 and Li9
                // are hidden in multi-user mode regardless of that setting.
                if (System.Configuration.ConfigurationManager.ConnectionStrings["IsRealtimeCloud"].ConnectionString.ToString() == "1")
                {
                    Li5.Visible = true;
                    Li11.Visible = true;
                    Li7.Visible = true;
                 
                  
                }
                Li2.Visible = false;
                Li9.Visible = false;
            }

            if (Database.ismultiusers == "1")
            {
                if (System.Configuration.ConfigurationManager.ConnectionStrings["IsOem"].ConnectionString == "1")
                {


                    // Compares the session AuthToken with the AuthToken cookie. On a mismatch it
                    // clears and abandons the session, empties and backdates the session and token
                    // cookies, and returns to login. In multi-user mode this runs only for OEM
                    // setups. If the session value or the cookie is absent, the dereference
                    // throws.
                    if (Session["AuthToken"].ToString() != Request.Cookies["AuthToken"].Value)
                    {
                        Session.Clear();
                        Session.Abandon();
                        Session.RemoveAll();

                        if (Request.Cookies["ASP.NET_SessionId"] != null)
                        {
                            Response.Cookies["ASP.NET_SessionId"].Value = string.Empty;
                            // An expiry 20 months in the past tells the browser to delete the
                            // cookie; emptying the value covers a client that keeps it anyway.
                            Response.Cookies["ASP.NET_SessionId"].Expires = DateTime.Now.AddMonths(-20);
                        }

                        if (Request.Cookies["AuthToken"] != null)
                        {
                            Response.Cookies["AuthToken"].Value = string.Empty;
                            Response.Cookies["AuthToken"].Expires = DateTime.Now.AddMonths(-20);
                        }
                        Response.Redirect("default.aspx");
                    }
                }
            }
            else
            {

                // In a single install the token comparison always runs, with the same teardown as
                // above.
                if (Session["AuthToken"].ToString() != Request.Cookies["AuthToken"].Value)
                {
                    Session.Clear();
                    Session.Abandon();
                    Session.RemoveAll();

                    if (Request.Cookies["ASP.NET_SessionId"] != null)
                    {
                        Response.Cookies["ASP.NET_SessionId"].Value = string.Empty;
                        Response.Cookies["ASP.NET_SessionId"].Expires = DateTime.Now.AddMonths(-20);
                    }

                    if (Request.Cookies["AuthToken"] != null)
                    {
                        Response.Cookies["AuthToken"].Value = string.Empty;
                        Response.Cookies["AuthToken"].Expires = DateTime.Now.AddMonths(-20);
                    }
                    Response.Redirect("default.aspx");
                }
            }

            #region Check Rights for  Masters
            try
            {
                // fullaccess "1", after trimming, shows the masters menu group d; a missing key
                // redirects to login.
                if (Session["fullaccess"].ToString().Trim() == "1")
                {
                    d.Visible = true;
                }
                else
                {
                    d.Visible = false;
                }
            }
            catch (Exception)
            {
                Response.Redirect("Default.aspx");
            }
            #endregion

            #region Check Rights for  Visitor
            try
            {
                // The visitor menu is shown only when VisitorAccess is exactly "1"; a null value
                // hides it, and errors are ignored.
                if (Session["VisitorAccess"] != null)
                {
                    if (Session["VisitorAccess"].ToString() == "1")
                    {
                        Li90.Visible = true;
                    }
                    else
                    {
                        Li90.Visible = false;
                    }
                }
                else
                {
                    Li90.Visible = false;
                }
            }
            catch (Exception)
            {
            }

            #endregion


            #region Check Rights for  Leave
            try
            {
                // leaveaccess controls five leave-related items together (a12, b2, b3, b4, f5); a
                // missing key redirects to login.
                if (Session["leaveaccess"].ToString().Trim() == "1")
                {
                    a12.Visible = true;
                    b2.Visible = true;
                    b4.Visible = true;
                    b3.Visible = true;
                    f5.Visible = true;
                }
                else
                {
                    f5.Visible = false;
                    b4.Visible = false;
                    b3.Visible = false; a12.Visible = false;
                    b2.Visible = false;
                }
            }
            catch (Exception)
            {
                Response.Redirect("Default.aspx");
            }
            #endregion

            #region Check Rights for  Access
            try
            {
                // AllowAccess controls the es menu group; a missing key redirects to login.
                if (Session["AllowAccess"].ToString().Trim() == "1")
                {
                    es.Visible = true;
                }
                else
                {
                    es.Visible = false;
                }
            }
            catch (Exception)
            {
                Response.Redirect("Default.aspx");
            }
            #endregion
            // menutype is forced to "H" just before the test, so the horizontal branch always runs
            // on an initial load, and a "V" set by RadioV_CheckedChanged does not survive to the
            // next one.
            Database.menutype = "H";
            #region Horizonatal Navigation Menu if selected

            if (Database.menutype == "H")
            {

                Database.menutype = "H";
                // Applies the horizontal menubar classes; main12 takes the theme class from
                // Database.colorcss, and each submenu list gets its own numbered site-menu-sub
                // class.
                sitenavbarcollapse.Attributes.Add("class", "site-menubar site-menubar1 site-menubar-light");
                main12.Attributes.Add("class", Database.colorcss);
                Li1.Attributes.Add("class", "site-menu-item site-menu-item1 has-sub");
                Ul1.Attributes.Add("class", "site-menu-sub site-menu-sub1 site-menu-sub91");
                a1.Attributes.Add("class", "site-menu site-menu1 list-inline");
                a2.Attributes.Add("class", "site-menu-item site-menu-item1 active");
                a3.Attributes.Add("class", "site-menu-item site-menu-item1 has-sub");
                a4.Attributes.Add("class", "site-menu-sub site-menu-sub1 site-menu-sub11");
                a5.Attributes.Add("class", "site-menu-item site-menu-item1");
                a6.Attributes.Add("class", "site-menu-item site-menu-item1");
                a7.Attributes.Add("class", "site-menu-item site-menu-item1");
                a8.Attributes.Add("class", "site-menu-item site-menu-item1");
                a9.Attributes.Add("class", "site-menu-item site-menu-item1");
                a10.Attributes.Add("class", "site-menu-item site-menu-item1");
                a11.Attributes.Add("class", "site-menu-item site-menu-item1");
                a12.Attributes.Add("class", "site-menu-item site-menu-item1");
                a13.Attributes.Add("class", "site-menu-item site-menu-item1");
                b.Attributes.Add("class", "site-menu-item site-menu-item1 has-sub");
                b1.Attributes.Add("class", "site-menu-sub site-menu-sub1 site-menu-sub21");
                b2.Attributes.Add("class", "site-menu-item site-menu-item1 has-sub");
                b3.Attributes.Add("class", "site-menu-item site-menu-item1 has-sub");
                b4.Attributes.Add("class", "site-menu-item site-menu-item1 has-sub");
                b5.Attributes.Add("class", "site-menu-item site-menu-item1 has-sub");
                b6.Attributes.Add("class", "site-menu-item site-menu-item1 has-sub");
                b7.Attributes.Add("class", "site-menu-item site-menu-item1 has-sub");
                b8.Attributes.Add("class", "site-menu-item site-menu-item1 has-sub");
                Li46.Attributes.Add("class", "site-menu-item site-menu-item1 has-sub");
                b9.Attributes.Add("class", "site-menu-item site-menu-item1 has-sub");
                b10.Attributes.Add("class", "site-menu-item site-menu-item1 has-sub");
                b11.Attributes.Add("class", "site-menu-item site-menu-item1 has-sub");
                c.Attributes.Add("class", "site-menu-item site-menu-item1 has-sub");
                c1.Attributes.Add("class", "site-menu-sub site-menu-sub1 site-menu-sub31");
                c2.Attributes.Add("class", "site-menu-item site-menu-item1 has-sub");

                c3.Attributes.Add("class", "site-menu-item site-menu-item1 has-sub");
                c4.Attributes.Add("class", "site-menu-item site-menu-item1 has-sub");
                c5.Attributes.Add("class", "site-menu-item site-menu-item1 has-sub");
                d.Attributes.Add("class", "site-menu-item site-menu-item1 has-sub");
                d1.Attributes.Add("class", "site-menu-sub site-menu-sub1 site-menu-sub41");
                d2.Attributes.Add("class", "site-menu-item site-menu-item1");
                d3.Attributes.Add("class", "site-menu-item site-menu-item1");
                es.Attributes.Add("class", "site-menu-item site-menu-item1 has-sub");
                es1.Attributes.Add("class", "site-menu-sub site-menu-sub1 site-menu-sub51");
                es2.Attributes.Add("class", "site-menu-item site-menu-item1");
                es3.Attributes.Add("class", "site-menu-item site-menu-item1");
                es4.Attributes.Add("class", "site-menu-item site-menu-item1");
                es5.Attributes.Add("class", "site-menu-item site-menu-item1");
                f.Attributes.Add("class", "site-menu-item site-menu-item1 has-sub");
                f1.Attributes.Add("class", "site-menu-sub site-menu-sub1 site-menu-sub61");
                f2.Attributes.Add("class", "site-menu-item site-menu-item1");
                f3.Attributes.Add("class", "site-menu-item site-menu-item1");
                f4.Attributes.Add("class", "site-menu-item site-menu-item1");
                f5.Attributes.Add("class", "site-menu-item site-menu-item1");

                f6.Attributes.Add("class", "site-menu-item site-menu-item1");

               

                g.Attributes.Add("class", "site-menu-item site-menu-item1 has-sub");
                g1.Attributes.Add("class", "site-menu-sub site-menu-sub1 site-menu-sub71");
                g2.Attributes.Add("class", "site-menu-item site-menu-item1");
                g3.Attributes.Add("class", "site-menu-item site-menu-item1");
                g4.Attributes.Add("class", "site-menu-item site-menu-item1");
                g5.Attributes.Add("class", "site-menu-item site-menu-item1");

            }
            #endregion;
            // All four keys are needed by the queries below. The return stops Page_Load if the
            // redirect does not end the request.
            if (Session["uid"] == null || Session["Branch_per"] == null || Session["con"] == null || Session["Company_per"] == null)
            {
                Response.Redirect("Default.aspx");
                return;

            }
            #region Company Detail
            // Company_per is a comma-separated id list placed into the IN clause. Only the first
            // row, ordered by CompanyId, is shown: for "3,1" the name of company 1 appears.
            if (Session["Company_per"].ToString().Length > 0)
            {
                string companyIds = Session["Company_per"].ToString();
                DataTable dtc = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), " SELECT CompanyNAme  FROM dbo.Mst_Company  where companyId in(" + companyIds + ") Order by [CompanyId] ");
                if (dtc.Rows.Count > 0)
                {
                    LblCompanyName.Text = dtc.Rows[0]["CompanyNAme"].ToString();
                }

            }
            #endregion

            #region notification Of GPS Approval and leave Pending  GPS      
            // Any failure in the counts, such as a bad ClientDate1 or a missing connection, is
            // ignored and the labels keep their markup values.
            try { CountGpsPunch(); } catch (Exception re3) { }
            #endregion



            #region Available Licence Check if remaining days -1 or less then  than it will redirect to Buylicence page
            // Multi-user mode checks the subscription in the central database; a single install
            // checks local licence days and the registry, and hides the upgrade link.
            if (Database.ismultiusers == "1")
            {
                Liccheck();

            }
            else
            {
                checklic_localhost();
                LblUpgrades.Visible = false;

            }
            #endregion
           
            #region Apply Language

            // The language file name comes from the session value under App_Data. Setting
            // XmlResolver to null stops the reader from resolving external resources such as DTDs.
            if (Session["language"] != null)
            {
                string language = Session["language"].ToString().Trim();

                System.Xml.XmlTextReader xmlreader = new System.Xml.XmlTextReader(Server.MapPath("~/App_Data/" + language + ".xml"));
                xmlreader.XmlResolver = null;
                DataSet languageData = new DataSet();
                languageData.ReadXml(xmlreader);
                xmlreader.Close();

                     // This guard only checks that some table was read; the lookups below need a
                     // table named Realtimesite with at least one row and every listed column.
                     if (languageData.Tables.Count != 0)
                {
                  
                    lblTroubleshootingaboutSystem.Text = languageData.Tables["Realtimesite"].Rows[0]["lblTroubleshootingaboutSystem"].ToString();
                
                    lblAdvance.Text = languageData.Tables["Realtimesite"].Rows[0]["lblAdvance"].ToString();
                    lblConveyanceApproval.Text = languageData.Tables["Realtimesite"].Rows[0]["lblConveyanceApproval"].ToString();
                    lblStaffLogReportWithPhoto.Text = languageData.Tables["Realtimesite"].Rows[0]["lblStaffLogReportWithPhoto"].ToString();
                    lblCustomizedMonthlyReport.Text = languageData.Tables["Realtimesite"].Rows[0]["lblCustomizedMonthlyReport"].ToString();
                    lblOldVersionMonthly.Text = languageData.Tables["Realtimesite"].Rows[0]["lblOldVersionMonthly"].ToString();
                    Labeltransferrejoining.Text = languageData.Tables["Realtimesite"].Rows[0]["Labeltransferrejoining"].ToString();

                    // Overrides the translated text read two lines earlier with fixed English, so
                    // the XML column for this label has no visible effect.
                    lblStaffLogReportWithPhoto.Text = "Realtime Log View";


                    txtDashboard.Text = languageData.Tables["Realtimesite"].Rows[0]["txtDashboard"].ToString();


                    txtFile.Text = languageData.Tables["Realtimesite"].Rows[0]["txtFile"].ToString();
                    txtcompany.Text = languageData.Tables["Realtimesite"].Rows[0]["txtcompany"].ToString();
                    txtBranch.Text = languageData.Tables["Realtimesite"].Rows[0]["txtBranch"].ToString();
                    txtDepartment.Text = languageData.Tables["Realtimesite"].Rows[0]["txtDepartment"].ToString();
                    txtDesignation.Text = languageData.Tables["Realtimesite"].Rows[0]["txtDesignation"].ToString();
                    txtOfficeTimePolicy.Text = languageData.Tables["Realtimesite"].Rows[0]["txtOfficeTimePolicy"].ToString();
                    txtShiftDetails.Text = languageData.Tables["Realtimesite"].Rows[0]["txtShiftDetails"].ToString();
                    txtEmployeeList.Text = languageData.Tables["Realtimesite"].Rows[0]["txtEmployeeList"].ToString();
                    txtDefineLeave.Text = languageData.Tables["Realtimesite"].Rows[0]["txtDefineLeave"].ToString();
                    txtDefineHoliday.Text = languageData.Tables["Realtimesite"].Rows[0]["txtDefineHoliday"].ToString();

                    txtTransaction.Text = languageData.Tables["Realtimesite"].Rows[0]["txtTransaction"].ToString();
                    txtLeaveOpeningEntry.Text = languageData.Tables["Realtimesite"].Rows[0]["txtLeaveOpeningEntry"].ToString();
                    txtLeaveApplicaton.Text = languageData.Tables["Realtimesite"].Rows[0]["txtLeaveApplicaton"].ToString();
                    txtLeaveApproval.Text = languageData.Tables["Realtimesite"].Rows[0]["txtLeaveApproval"].ToString();
                    txtShiftChange.Text = languageData.Tables["Realtimesite"].Rows[0]["txtShiftChange"].ToString();
                    txtGenerateShift.Text = languageData.Tables["Realtimesite"].Rows[0]["txtGenerateShift"].ToString();
                    txtShiftRoaster.Text = languageData.Tables["Realtimesite"].Rows[0]["txtShiftRoaster"].ToString();
                    txtManualPunch.Text = languageData.Tables["Realtimesite"].Rows[0]["txtManualPunch"].ToString();
                    txtApprovalGPSPunch.Text = languageData.Tables["Realtimesite"].Rows[0]["txtApprovalGPSPunch"].ToString();
                    txtApprovalManualPunch.Text = languageData.Tables["Realtimesite"].Rows[0]["txtApprovalManualPunch"].ToString();
                    txtAttendanceProcess.Text = languageData.Tables["Realtimesite"].Rows[0]["txtAttendanceProcess"].ToString();

                    txtDeviceSetup.Text = languageData.Tables["Realtimesite"].Rows[0]["txtDeviceSetup"].ToString();
                    txtAddEditMachine.Text = languageData.Tables["Realtimesite"].Rows[0]["txtAddEditMachine"].ToString();
                    lblDataDownload.Text = languageData.Tables["Realtimesite"].Rows[0]["lblDataDownload"].ToString();
                    txtDownloadLogFromFingerPrint.Text = languageData.Tables["Realtimesite"].Rows[0]["txtDownloadLogFromFingerPrint"].ToString();
                    txtUploadAGLFile.Text = languageData.Tables["Realtimesite"].Rows[0]["txtUploadAGLFile"].ToString();
                    txtHardwareSetupFingerPrint.Text = languageData.Tables["Realtimesite"].Rows[0]["txtHardwareSetupFingerPrint"].ToString();

                    txtPayRoll.Text = languageData.Tables["Realtimesite"].Rows[0]["txtPayRoll"].ToString();
                    txtMonthlyPayProcess.Text = languageData.Tables["Realtimesite"].Rows[0]["txtMonthlyPayProcess"].ToString();
                    txtSalaryReport.Text = languageData.Tables["Realtimesite"].Rows[0]["txtSalaryReport"].ToString();

                    txtAccesControl.Text = languageData.Tables["Realtimesite"].Rows[0]["txtAccesControl"].ToString();
                    txtDailyAccessActivity.Text = languageData.Tables["Realtimesite"].Rows[0]["txtDailyAccessActivity"].ToString();
                    txtUploadTimeZone.Text = languageData.Tables["Realtimesite"].Rows[0]["txtUploadTimeZone"].ToString();
                    txtUploadUserRights.Text = languageData.Tables["Realtimesite"].Rows[0]["txtUploadUserRights"].ToString();
                    txtDailyAccessReport.Text = languageData.Tables["Realtimesite"].Rows[0]["txtDailyAccessReport"].ToString();

                    txtReport.Text = languageData.Tables["Realtimesite"].Rows[0]["txtReport"].ToString();
                    txtmaster.Text = languageData.Tables["Realtimesite"].Rows[0]["txtmaster"].ToString();
                    txtDaily.Text = languageData.Tables["Realtimesite"].Rows[0]["txtDaily"].ToString();
                    txtMonthly.Text = languageData.Tables["Realtimesite"].Rows[0]["txtMonthly"].ToString();
                    txtLeaveReport.Text = languageData.Tables["Realtimesite"].Rows[0]["txtLeaveReport"].ToString();
                    txtGPSReport.Text = languageData.Tables["Realtimesite"].Rows[0]["txtGPSReport"].ToString();

                    txtAdmin.Text = languageData.Tables["Realtimesite"].Rows[0]["txtAdmin"].ToString();
                    txtUserManager.Text = languageData.Tables["Realtimesite"].Rows[0]["txtUserManager"].ToString();
                    txtChangePassword.Text = languageData.Tables["Realtimesite"].Rows[0]["txtChangePassword"].ToString();
                    txtSMSSetting.Text = languageData.Tables["Realtimesite"].Rows[0]["txtSMSSetting"].ToString();                    
                    txtMobileNotification.Text = languageData.Tables["Realtimesite"].Rows[0]["txtMobileNotification"].ToString();

                }
            }
            #endregion
        }
    }
    #endregion
    #region checklic_localhost : Method for Check Licence

    /// <summary>
    /// Method for Check Licence
    /// </summary>
    private void checklic_localhost()
    {
        // The cast to int truncates toward zero, so a fractional result of 3.9 shows as 3. The
        // call on the next line is evaluated again for the redirect test.
        Li15.Visible = false;
        Lblsub.Text = "Software Version V25.8 Licence Left days :" + ((int)Database.Liccheckdays("")).ToString();
        try
        {
            // A negative day count sends the user to Licence.aspx, and so does any exception from
            // the check.
            if (Database.Liccheckdays("") < 0)
            {
                Response.Redirect("Licence.aspx");
            }
        }
        catch (Exception)
        {
            Response.Redirect("Licence.aspx");
        }
        //check last punches 

        try
        {
            // Looks for device punches from the last 90 days: rows not marked manual whose
            // DeviceIp_SRNo is longer than 6 characters. Dates are compared as yyyyMMdd strings
            // (style 112), so string order matches date order. TOP 300 only limits the fetch,
            // because only emptiness is tested.
            DataTable dtlastpunches = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "select    top  300  CardNo  from   Tran_MachineRawPunch  where    convert(char(10),punchdatetime,112) between   convert(char(10),DATEADD(Day, -90, getdate()),112) and convert(char(10),getdate(),112) and ISManual ='N' and len(DeviceIp_SRNo)>6  ");

            // With no device punches, the registry key under HKCU SOFTWARE\ plus companynameforlic
            // is opened. A missing key gives null and nothing happens. A key without the value
            // makes GetValue return null, ToString throws, and the request goes to Licence.aspx.
            if (dtlastpunches.Rows.Count <= 0)
            {
                RegistryKey key21;
                try
                {
                    key21 = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"SOFTWARE\" + Database.companynameforlic.Trim(), false);
                    string frsr1 = "";
                    if (key21 != null)
                    {
                        frsr1 = key21.GetValue("keyssswithoutdevice").ToString();
                        key21.Close();
                    }
                }
                catch (Exception)
                {
                    Response.Redirect("Licence.aspx");

                }
            }
        }
        catch (Exception)
        {
        }


    }
    #endregion


    #region Page_Init : This event used for Authentication

    /// <summary>
    /// Sets up the double-submit token. A cookie holding a parseable GUID is reused; otherwise a
    /// new GUID in "N" format (32 hex digits) goes into an HttpOnly cookie. In both cases it
    /// becomes ViewStateUserKey, which ties the page's ViewState validation to the token.
    /// </summary>
    protected void Page_Init(object sender, EventArgs e)
    {
        // The code below helps to protect against XSRF attacks
        var requestCookie = Request.Cookies[AntiXsrfTokenKey];
        Guid requestCookieGuidValue;
        if (requestCookie != null && Guid.TryParse(requestCookie.Value, out requestCookieGuidValue))
        {
            // Use the Anti-XSRF token from the cookie
            _antiXsrfTokenValue = requestCookie.Value;
            Page.ViewStateUserKey = _antiXsrfTokenValue;
        }
        else
        {
            // Generate a new Anti-XSRF token and save to the cookie
            _antiXsrfTokenValue = Guid.NewGuid().ToString("N");
            Page.ViewStateUserKey = _antiXsrfTokenValue;

            var responseCookie = new HttpCookie(AntiXsrfTokenKey)
            {
                HttpOnly = true,
                Value = _antiXsrfTokenValue
            };
            // The cookie is marked Secure only when forms authentication requires SSL and the
            // current request is HTTPS.
            if (FormsAuthentication.RequireSSL && Request.IsSecureConnection)
            {
                responseCookie.Secure = true;
            }
            Response.Cookies.Set(responseCookie);
        }

        // Subscribes the master's check to the content page's PreLoad, so every page using this
        // master validates the token before its own Load.
        Page.PreLoad += master_Page_PreLoad;
    }

    /// <summary>
    /// Fills DropDownList1 with "Name-Code" texts whose values are flag image URLs built from the
    /// two-letter region code. Because the names are sorted, equal names sit next to each other and
    /// comparing with prev drops repeats: the first item is added and prev set, so the second if is
    /// false for it. The "Select"/"0" entry is inserted after Imagetitlebind, so it gets no title
    /// attribute.
    /// </summary>
    private void BindingList()
    {
        List<string> Countrieslst = CountryList();
        string prev = "";
        foreach (string item in Countrieslst)
        {
            if (prev == "")
            {
                string content = string.Format("{0}-{1}\n", item.ToString(), GetCode(item.ToString()));
                DropDownList1.Items.Add(new ListItem(content.ToString(), "http://www.geognos.com/api/en/countries/flag/" + GetCountryCode(item.ToString()) + ".png"));
                prev = item.ToString();
            }
            if (prev != item.ToString())
            {
                string content = string.Format("{0}-{1}\n", item.ToString(), GetCode(item.ToString()));
                DropDownList1.Items.Add(new ListItem(content.ToString(), "http://www.geognos.com/api/en/countries/flag/" + GetCountryCode(item.ToString()) + ".png"));
                prev = item.ToString();
            }
        }
        Imagetitlebind();
        DropDownList1.Items.Insert(0, new ListItem("Select", "0"));
    }

    /// <summary>
    /// Collects the English region name of every specific culture, then sorts them. The membership
    /// test checks region.Name while the list stores EnglishName, so the same name can appear more
    /// than once; BindingList skips the adjacent repeats.
    /// </summary>
    public static List<string> CountryList()
    {
        List<string> rList = new List<string>();
        foreach (var culture in System.Globalization.CultureInfo.GetCultures(System.Globalization.CultureTypes.SpecificCultures))
        {
            System.Globalization.RegionInfo region = new System.Globalization.RegionInfo(culture.LCID);
            if (!(rList.Contains(region.Name)))
            {
                rList.Add(region.EnglishName);
            }
        }
        rList.Sort();
        return rList;
    }
    /// <summary>
    /// Copies each item's value, the flag URL, into its title attribute; it does nothing when the
    /// list control is null.
    /// </summary>
    protected void Imagetitlebind()
    {
        if (DropDownList1 != null)
        {
            foreach (ListItem item in DropDownList1.Items)
            {
                item.Attributes["title"] = item.Value;
            }
        }
    }

    /// <summary>
    /// Scans all specific cultures and matches the English name case-insensitively. Several
    /// cultures share a region, so the last match wins. An unknown name returns an empty string.
    /// </summary>
    public static string GetCountryCode(string country)
    {
        string countryAbb = "";
        foreach (System.Globalization.CultureInfo cul in System.Globalization.CultureInfo.GetCultures(System.Globalization.CultureTypes.SpecificCultures))
        {
            System.Globalization.RegionInfo reg = new System.Globalization.RegionInfo(cul.LCID);
            if (string.Equals(reg.EnglishName, country, StringComparison.OrdinalIgnoreCase))
            {
                countryAbb = reg.TwoLetterISORegionName;
            }
        }
        return countryAbb;
    }
    /// <summary>
    /// Reads and parses the JSON file on every call, which is once per country inside BindingList,
    /// and indexes it by the two-letter code. A missing key gives null, which Convert.ToString
    /// turns into an empty string; the quote characters are removed from the JSON text.
    /// </summary>
    public string GetCode(string country)
    {
        return Convert.ToString(Newtonsoft.Json.JsonConvert.DeserializeObject<Newtonsoft.Json.Linq.JObject>(File.ReadAllText(Server.MapPath("~/App_Data/Contry_code.json")))[GetCountryCode(country)]).Replace("\"", string.Empty);
    }
    /// <summary>
    /// On the first GET it stores the token and the user name (empty when anonymous) in ViewState.
    /// On a postback both must equal the current token from Page_Init and the current identity;
    /// otherwise an InvalidOperationException is thrown, which this handler does not catch.
    /// </summary>
    protected void master_Page_PreLoad(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // Set Anti-XSRF token
            ViewState[AntiXsrfTokenKey] = Page.ViewStateUserKey;
            ViewState[AntiXsrfUserNameKey] = Context.User.Identity.Name ?? String.Empty;
        }
        else
        {
            // Validate the Anti-XSRF token
            if ((string)ViewState[AntiXsrfTokenKey] != _antiXsrfTokenValue
                || (string)ViewState[AntiXsrfUserNameKey] != (Context.User.Identity.Name ?? String.Empty))
            {
                throw new InvalidOperationException("Validation of Anti - XSRF token failed.");
            }
        }
    }

    /// <summary>
    /// Reverses Encryptdata: it Base64-decodes the input and reads the bytes as UTF-8, so "QQ=="
    /// gives "A". Input that is not valid Base64 throws FormatException.
    /// </summary>
    private string Decryptdata(string encryptpwd)
    {
        string decryptpwd = string.Empty;
        UTF8Encoding encodepwd = new UTF8Encoding();
        Decoder Decode = encodepwd.GetDecoder();
        byte[] todecode_byte = Convert.FromBase64String(encryptpwd);
        int charCount = Decode.GetCharCount(todecode_byte, 0, todecode_byte.Length);
        char[] decoded_char = new char[charCount];
        Decode.GetChars(todecode_byte, 0, todecode_byte.Length, decoded_char, 0);
        return new String(decoded_char);
    }

    /// <summary>
    /// Returns the UTF-8 bytes as Base64, so "A" (byte 0x41) gives "QQ==". The array allocated
    /// first is replaced by the GetBytes result, and a null argument throws.
    /// </summary>
    private string Encryptdata(string password)
    {
        string strmsg1 = string.Empty;
        byte[] encode = new byte[password.Length];
        encode = System.Text.Encoding.UTF8.GetBytes(password);
        return Convert.ToBase64String(encode);
    }
    #endregion
    #endregion
    #region Methods

    #region showCountGpsPunch : This Method used  to show Count of  gps Punch

    /// <summary>
    /// This Method used  to show Count of  gps Punch
    /// </summary>
    public void CountGpsPunch()
    {

        DataTable dtgetgps;

        #region Bind Company Department  
        // Branch_per is a comma-separated list placed into IN clauses. A null or empty
        // Department_per becomes "0", so the department IN clause always has at least one value.
        string branchIds = Session["Branch_per"].ToString();

        string departmentid = "";

        if (HttpContext.Current.Session["Department_per"] != null)
        {
            departmentid = HttpContext.Current.Session["Department_per"].ToString();
            if (departmentid.Length <= 0)
            {
                departmentid = "0";
            }
        }
        else
        {
            departmentid = "0";
        }
        #endregion
        // Counts location punches for the client's current date (ClientDate1 formatted as yyyyMMdd
        // to match style 112). It includes only rows with Temp2 and AttendanceType null and an
        // image path longer than 2 characters, limited to the allowed branches and departments.
        string query = "Select isnull(count(t.id),0) as id  from Tran_ManualPunch_loc  T,Mst_Employee E Where t.cardno=e.cardNo and e.BranchId in(" + branchIds + ")   And  Temp2 is NUll   and  COnvert(Char(10),t.Punchdatetime,112) ='" + DateTime.Parse(HttpContext.Current.Session["ClientDate1"].ToString()).ToString("yyyyMMdd") + "'      and   AttendanceType is null  and  len(t.imagepath)>2  and  E.Deptid in(" + departmentid + ")    ";
        dtgetgps = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), query);
        // A COUNT query always returns exactly one row, so Rows[0] exists.
        lblgpscount.Text = dtgetgps.Rows[0]["id"].ToString();
        try
        {
            // Counts leave applications with ApprovedStatus 'UnApproved' in the same branch and
            // department scope; on any error the label keeps its previous text.
            DataTable pendingLeaves = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "select isnull(count(Rwid),0)  as  Rwid  from  Mst_LeaveApplication l,mst_Employee e ,Mst_LeaveType c where l.Empid=e.empid  and c.LeaveTypeiD=l.leaveid   And e.Branchid in (" + branchIds + ") and e.deptid in(" + departmentid + ")  and   ApprovedStatus='UnApproved'     ");
            lblleavecount.Text = pendingLeaves.Rows[0]["Rwid"].ToString();
        }
        catch (Exception)
        {
        }
    }
    #endregion
    #region lbllogout_Click : This Click event used for logout

    /// <summary>
    /// This Click event used for logout
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void lbllogout_Click(object sender, EventArgs e)
    {


    }

    #endregion

    /// <summary>
    /// These set the static menutype, but Page_Load resets it to "H" on every initial load.
    /// </summary>
    protected void RadioV_CheckedChanged(object sender, EventArgs e)
    {
        Database.menutype = "V";
    }
    protected void RadioH_CheckedChanged(object sender, EventArgs e)
    {
        Database.menutype = "H";
    }




    #endregion


    #region Extra

    #region LinkButton1_Click : This click event used for upgrade account

    /// <summary>
    /// This click event used for upgrade account
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void LinkButton1_Click(object sender, EventArgs e)
    {
        // Failures while clearing upgradeAccount are ignored.
        try
        {
            Session["upgradeAccount"] = "";
        }
        catch (Exception)
        {
        }
        // The user count comes from lbltotalusers, which Liccheck fills with the active employee
        // count; int.Parse throws if the label is empty or not numeric.
        Session["LblUsercountt"] = lbltotalusers.Text;
        int amount = Database.getprice(int.Parse(lbltotalusers.Text));
        Session["LblAmountValue"] = amount;

        // The amount is stored back as a string, so RssPayment.aspx finds LblAmountValue in the
        // same form the other payment handlers use.
        string getamount = Session["LblAmountValue"].ToString();

        Session["LblAmountValue"] = getamount;
        Response.Redirect("RssPayment.aspx?Tranid=1");

    }

    #endregion

    /// <summary>
    /// Stores the count and sets the yearly price text. Tax "0" leaves out the tax note, and
    /// devicemodel 1 uses the INR prefix. For example, tax "1", devicemodel 2 and a price of 1200
    /// give "Amount. 1200 per Year + Tax Will be Extra". A missing tax entry falls to the catch,
    /// which writes the same generic text.
    /// </summary>
    private void setprice(string Label1)
    {

        Session["LblUsercountt"] = Label1;
        int getamount_1 = Database.getprice(int.Parse(lbltotalusers.Text));

        try
        {
            if (System.Configuration.ConfigurationManager.ConnectionStrings["tax"].ConnectionString.Trim() == "0")
            {
                if (WebSocketLoader.devicemodel == 1)
                {
                    lblprice.Text = "INR. " + getpackage(int.Parse(Label1)).ToString() + " per Year";
                }
                else
                {
                    lblprice.Text = "Amount. " + getpackage(int.Parse(Label1)).ToString() + " per Year";
                }
            }
            else
            {
                if (WebSocketLoader.devicemodel == 1)
                {
                    lblprice.Text = "Inr. " + getpackage(int.Parse(Label1)).ToString() + " per Year + Tax Will be Extra";
                }
                else
                {
                    lblprice.Text = "Amount. " + getpackage(int.Parse(Label1)).ToString() + " per Year + Tax Will be Extra";
                }
            }
        }
        catch (Exception)
        {
            lblprice.Text = "Amount. " + getpackage(int.Parse(Label1)).ToString() + " per Year + Tax Will be Extra";
        }
    }

    /// <summary>
    /// Thin wrapper returning Database.getprice for the given user count.
    /// </summary>
    private int getpackage(int count)
    {
        return Database.getprice(count);
    }
    #region Liccheck : This Method used for check licence

    /// <summary>
    ///  This Method used for check licence
    /// </summary>  
    private void Liccheck()
    {
        // Runs only when SHowRemaningdays is "1". It reads this tenant's subscription row from the
        // central User_Info table, keyed by Session DbName, and counts the active employees in the
        // tenant database.
        if (System.Configuration.ConfigurationManager.ConnectionStrings["SHowRemaningdays"].ConnectionString.Trim() == "1")
        {
            DataTable dtt = Database.ExecuteTextDataTable(Database._WF_APPLICATION, "Select CompanyEMail,companyPhone,paymentmode, DATEDIFF(day, On_Date ,getdate()) AS DiffDate,convert(char(10),On_Date,101) as OnDate,Account_type,convert(char(10),createDate,101) as CreateDate,users,freesub_month from User_Info where  Domain='" + Session["DbName"].ToString() + "'");
            DataTable dtt22 = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select  isnull(count(Empid),0)   as totalEmployee from dbo.mst_employee where Active=1 ");
            lbltotalusers.Text = dtt22.Rows[0]["totalEmployee"].ToString();

            if (dtt.Rows.Count > 0)
            {

                // DiffDate is the number of whole days from On_Date to today, computed by the
                // database.
                int v2 = int.Parse(dtt.Rows[0]["DiffDate"].ToString().Trim());

                try
                {
                    // Writes the current active employee count back to the central row; a failed
                    // update is ignored.
                    Database.ExecuteText(Database._WF_APPLICATION, " update  user_info set totaluser='" + lbltotalusers.Text + "'  where Domain ='" + Session["DbName"].ToString() + "' ");
                }
                catch (Exception)
                {

                }
                // Remaining days are the months times 30.41 minus the days elapsed. For example,
                // 12 months with 300 days elapsed gives 364.92 - 300 = 64.92, which
                // Convert.ToInt32 rounds to 65 in the labels below.
                double v21 = (int.Parse(dtt.Rows[0]["freesub_month"].ToString().Trim()) * 30.41) - v2;
                Hidden1.Value = v21.ToString();
                Session["users"] = dtt.Rows[0]["users"].ToString();
                // userlimit is the licensed user count; it is compared with the active employee
                // count further down.
                int userlimit = int.Parse(dtt.Rows[0]["users"].ToString().Trim());

                lblprice.Text = getpackage(int.Parse(dtt22.Rows[0]["totalEmployee"].ToString())).ToString();
                try
                {
                    // If the price text cannot be built, for example because the count does not
                    // parse, the user is sent to Default.aspx.
                    setprice(lbltotalusers.Text.Trim());
                }
                catch (Exception ex3)
                {
                    Response.Redirect("Default.aspx");
                }
                acc.Text = Session["DbName"].ToString();
                // For devicemodel 1 with 15 or fewer days left, the renew button replaces the
                // upgrade link.
                if (WebSocketLoader.devicemodel == 1 && v21 <= 15)
                {
                    LblRenewAccount.Visible = true;
                    LblUpgrades.Visible = false;
                }
                // Both dates are formatted as MM/dd/yyyy (style 101); when they are equal, the
                // account is labelled free, otherwise paid.
                if (dtt.Rows[0]["OnDate"].ToString().Trim() == dtt.Rows[0]["CreateDate"].ToString().Trim())
                {
                    Lblsub.Text = " (" + Convert.ToInt32(v21) + ") DAYS REMAINING  for " + Session["users"].ToString() + " User's (Free User)  ";
                }
                else
                {
                    Lblsub.Text = " (" + Convert.ToInt32(v21) + ") DAYS REMAINING  for " + Session["users"].ToString() + " User's (Paid User)";
                }
                lbldayspending.Text = Convert.ToInt32(v21) + " DAYS REMAINING ";
                // Redirects to the expiry page only at -4 days or less, which leaves a short grace
                // period: -3.5 stays, -4.0 redirects.
                if (v21 <= -4)
                {
                    Response.Redirect("AccountExpireMessage.aspx");
                }

                // More active employees than licensed users sends the user to the upgrade page,
                // unless the current file name already contains that page's name; this avoids
                // repeated redirects there.
                if (int.Parse(dtt22.Rows[0]["totalEmployee"].ToString()) > userlimit)
                {
                    if (!new FileInfo(Request.Url.AbsolutePath).Name.Contains("AccountUpgradeMessage.aspx"))
                    {
                        Response.Redirect("AccountUpgradeMessage.aspx");
                    }
                }

                try
                {
                    // paymentmode "1" fills in the stored email and phone and opens the
                    // verification popup by calling the client function opmod after 500 ms.
                    // save_Click sets paymentmode to 0 after a valid OTP.
                    if (dtt.Rows[0]["paymentmode"].ToString().Trim() == "1")
                    {
                        txtemailid.Text = dtt.Rows[0]["CompanyEMail"].ToString().Trim();
                        txtphoneno.Text = dtt.Rows[0]["companyPhone"].ToString().Trim();
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "Pop", "setTimeout(function(){ opmod(); }, 500);", true);
                    }

                }
                catch (Exception)
                {
                }
            }
        }
    }
    #endregion
    protected void LinkButton3_Click(object sender, EventArgs e)
    {
        // Registers a startup script that calls the client function userdetail.
        ScriptManager.RegisterStartupScript(this, this.GetType(), "show", "userdetail();", true);
    }

    protected void txtsearch_TextChanged(object sender, EventArgs e)
    {
        // Sends the trimmed search text to the employee list as the searchemp query value.
        Response.Redirect("employeeList.aspx?searchemp=" + (txtsearch.Text).Trim());
    }

    protected void save_Click(object sender, EventArgs e)
    {
        // txtphoneno.Visible picks the path. When the phone is shown, the OTP must match the
        // email, the phone with "+91" removed, and an unexpired Validtop. Single quotes are
        // doubled before being placed in the SQL text.
        if (txtphoneno.Visible == true)
        {
            DataTable dt = Database.ExecuteTextDataTable(Database._WF_APPLICATION, "select    OTP  from ValidOTP    where EMail='" + txtemailid.Text.Trim().Replace("'", "''") + "' and mobileno='" + (txtphoneno.Text.Trim()).Replace("+91", "").Replace("'", "''") + "'    and OTP='" + txtPhoneOtp.Text.Trim().Replace("'", "''") + "'  and Validtop>=getdate()");
            if (dt.Rows.Count > 0)
            {
                // Compares the code again in C#, where string equality is exact; the SQL
                // comparison depends on the column's collation, which may ignore case or trailing
                // spaces.
                if (dt.Rows[0]["OTP"].ToString() == txtPhoneOtp.Text.Trim())
                {
                    try
                    {
                        // Both fields need more than 3 characters; otherwise nothing is updated
                        // and no message is shown. Setting paymentmode to 0 stops Liccheck from
                        // opening the popup again.
                        if (txtemailid.Text.Trim().Length > 3 && txtphoneno.Text.Trim().Length > 3)
                        {
                            Database.ExecuteText(Database._WF_APPLICATION, "update user_info  set   CompanyEMail='" + txtemailid.Text.Trim().Replace("'", "''") + "', companyPhone='" + txtphoneno.Text.Trim().Replace("'", "''") + "',paymentmode=0 where  Domain='" + Session["DbName"].ToString() + "'");
                            ddd.Text = "OTP Verify";

                            // Redirect with false plus CompleteRequest ends the request without
                            // raising ThreadAbortException; the catch does the same, so a failed
                            // update still ends on Welcome.aspx.
                            Response.Redirect("Welcome.aspx", false);

                            Context.ApplicationInstance.CompleteRequest();
                        }
                    }
                    catch (Exception)
                    {
                        Response.Redirect("Welcome.aspx", false);

                        Context.ApplicationInstance.CompleteRequest();
                    }
                }
                else
                {
                    ddd.Text = "Invalid OTP please try Another";

                }
            }
            else
            {
                ddd.Text = "Invalid OTP please try Another";
            }
        }
        else
        {
            // The email-only path matches on the email, the OTP and the expiry, with no phone
            // condition and no second comparison in C#.
            DataTable dt = Database.ExecuteTextDataTable(Database._WF_APPLICATION, "select    OTP  from ValidOTP    where EMail='" + txtemailid.Text.Trim().Replace("'", "''") + "'      and OTP='" + txtPhoneOtp.Text.Trim().Replace("'", "''") + "'  and Validtop>=getdate()");
            if (dt.Rows.Count > 0)
            {
                try
                {
                    if (txtemailid.Text.Trim().Length > 3)
                    {
                        Database.ExecuteText(Database._WF_APPLICATION, "update user_info  set   CompanyEMail='" + txtemailid.Text.Trim().Replace("'", "''") + "' ,paymentmode=0 where  Domain='" + Session["DbName"].ToString() + "'");
                        ddd.Text = "OTP Verify";

                        Response.Redirect("welcome.aspx");
                    }
                }
                catch (Exception)
                {
                }
            }
            else
            {
                ddd.Text = "Invalid OTP please try Another";
            }
        }

    }

    protected void LblUpgrades_Click(object sender, EventArgs e)
    {

    }
    #region sendmail : This  Method used for send  mail

    /// <summary>
    ///This  Method used for send  mail
    /// </summary>
    /// <param name="toadd"></param>
    /// <param name="link"></param>
    /// <param name="sub"></param>
    /// <returns>boolean</returns>
    public bool sendmail(string toadd, string link, string sub)
    {
        // SecurityProtocol on ServicePointManager is a process-wide setting, so setting it here
        // affects every later outgoing connection in the application. A missing RequiredSSL entry
        // is ignored.
        try
        {
            if (System.Configuration.ConfigurationManager.ConnectionStrings["RequiredSSL"].ConnectionString == "1")
            {
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Ssl3 | System.Net.SecurityProtocolType.Tls | System.Net.SecurityProtocolType.Tls11 | System.Net.SecurityProtocolType.Tls12;
            }
        }
        catch (Exception)
        {
        }
        string fromadd = System.Configuration.ConfigurationManager.ConnectionStrings["email1"].ConnectionString;


        string to = toadd;
        System.Net.Mail.MailMessage mailMessage = new System.Net.Mail.MailMessage();
        mailMessage.To.Add(to);
        // The sub argument becomes the sender's display name, while the subject is fixed. The body
        // is the link argument sent as HTML.
        mailMessage.From = new System.Net.Mail.MailAddress(fromadd, sub, System.Text.Encoding.UTF8);

        mailMessage.Subject = "Attendance Management System";
        mailMessage.SubjectEncoding = System.Text.Encoding.UTF8;

        mailMessage.Body = link;
        mailMessage.BodyEncoding = System.Text.Encoding.UTF8;
        mailMessage.IsBodyHtml = true;
        mailMessage.Priority = System.Net.Mail.MailPriority.High;

        System.Net.Mail.SmtpClient smtpClient = new System.Net.Mail.SmtpClient();
        // Credentials, port and host come from configuration, and SSL is always enabled. A
        // non-numeric port1 throws here, outside any try, so the caller sees the exception.
        smtpClient.Credentials = new System.Net.NetworkCredential(fromadd, System.Configuration.ConfigurationManager.ConnectionStrings["pwd1"].ConnectionString.Trim());

        smtpClient.Port = int.Parse(System.Configuration.ConfigurationManager.ConnectionStrings["port1"].ConnectionString.Trim());
        smtpClient.Host = System.Configuration.ConfigurationManager.ConnectionStrings["smtp1"].ConnectionString.Trim();
        smtpClient.EnableSsl = true;
        try
        {
            smtpClient.Send(mailMessage);
            return true;
        }
        catch (Exception exc)
        {
            // Walks the InnerException chain to build the full error text; whatever the error, the
            // method returns false instead of throwing.
            string FullErrorMessage = string.Empty;


            var ex = exc;
            while (ex != null)
            {
                FullErrorMessage += ex.ToString();
                ex = ex.InnerException;
            }
            return false;
        }
    }
    #endregion


    protected void Btn_SendOTP_Click(object sender, EventArgs e)
    {

        // Gets a code from TelreVo.BusinessObject.GetOTP for the email and the phone with "+91"
        // removed. It then fills the otp.txt template, putting the company name in place of #name3
        // and the code in place of #name1.
        string verificationcode = TelreVo.BusinessObject.GetOTP(txtemailid.Text.Trim(), (txtphoneno.Text.Trim()).Replace("+91", ""));
        txtOTPfor.Text = string.Empty;

        string content = File.ReadAllText(MapPath("~/App_Data/otp.txt"));
        string name = System.Configuration.ConfigurationManager.ConnectionStrings["CompanyName"].ConnectionString;

        content = content.Replace("#name3", name);
        content = content.Replace("#name1", verificationcode);
        ddd.Text = "We have send OTP on your Email id";
        try
        {
            // The SMS is sent only when IsOem is "0", with a 5-second timeout, and the response is
            // closed without being read. Any failure is ignored, so the status stays at the
            // email-only message.
            if (System.Configuration.ConfigurationManager.ConnectionStrings["IsOem"].ConnectionString == "0")
            {
                string message ="Thank you for choosing Contoso Attendance. Your verification otp is "+ verificationcode +".";
                System.Net.WebRequest req = System.Net.WebRequest.Create("http://sms-gateway.example/api/mt/SendSMS?user=SMS_USER&password=SMS_PASSWORD&senderid=SENDER_ID&channel=Trans&DCS=0&flashsms=0&number=" + Uri.EscapeDataString(txtphoneno.Text.Trim()) + "&text=" + message + "&route=7");
                req.Timeout = 5000;
                System.Net.WebResponse resp = req.GetResponse();
                resp.Close();
                ddd.Text = "We have send OTP on your Phone & Email id";
                save.Enabled = true;
            }
        }
        catch (Exception)
        {
        }
        try
        {
            // The save button is enabled even if sending fails, because the boolean result of
            // sendmail is ignored.
            save.Enabled = true;
            sendmail(txtemailid.Text.Trim(), content, "Cloud Attendance  OTP For Verification : " + verificationcode);
        }
        catch (Exception)
        {
        }
    }

    protected void LinkButton4_Click(object sender, EventArgs e)
    {
        // Unlike LinkButton1_Click, the price here is based on the licensed user count in Session
        // users. If that key is missing, the catch runs Liccheck to fill it and tries again.
        if (System.Configuration.ConfigurationManager.ConnectionStrings["SHowRemaningdays"].ConnectionString.Trim() == "1")
        {
            try
            {
                Session["LblUsercountt"] = Session["users"].ToString();
                int amount = Database.getprice(int.Parse(Session["LblUsercountt"].ToString()));

                Session["LblAmountValue"] = amount.ToString();
                Response.Redirect("RssPayment.aspx?Tranid=1");
            }
            catch (Exception)
            {
                Liccheck();
                Session["LblUsercountt"] = Session["users"].ToString();
                int amount = Database.getprice(int.Parse(Session["LblUsercountt"].ToString()));

                Session["LblAmountValue"] = amount.ToString();
                Response.Redirect("RssPayment.aspx?Tranid=1");

            }
        }
    }
    /// <summary>
    /// Same flow as LinkButton4_Click for the renew button that Liccheck shows when 15 or fewer
    /// days remain.
    /// </summary>
    protected void LblRenewAccount_Click(object sender, EventArgs e)
    {
        if (System.Configuration.ConfigurationManager.ConnectionStrings["SHowRemaningdays"].ConnectionString.Trim() == "1")
        {
            try
            {
                Session["LblUsercountt"] = Session["users"].ToString();
                int amount = Database.getprice(int.Parse(Session["LblUsercountt"].ToString()));

                Session["LblAmountValue"] = amount.ToString();
                Response.Redirect("RssPayment.aspx?Tranid=1");
            }
            catch (Exception)
            {
                Liccheck();
                Session["LblUsercountt"] = Session["users"].ToString();
                int amount = Database.getprice(int.Parse(Session["LblUsercountt"].ToString()));

                Session["LblAmountValue"] = amount.ToString();
                Response.Redirect("RssPayment.aspx?Tranid=1");

            }
        }
    }
    #endregion
}
