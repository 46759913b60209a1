/*
 * Runs the admin dashboard for the account registry: it checks the admin session, loads theme
 * settings and summary counts, and lets the admin list, block, renew, delete, edit and export
 * registry rows. Page_Load runs only on the first GET. It adds optional columns, copies the first
 * row of the colors table into static Database fields and the theme controls, and then calls
 * Binddata to fill the count labels and Grid1. Every query branches on Session["adminlogin"]. The
 * value "yes" sees all rows, and any other value sees only rows whose type1 equals that trimmed
 * value. The theme and menu handlers write to both the static Database fields and the colors
 * table, so the values are shared by every request in the application. They then redirect, so that
 * Page_Load reloads the page.
 */
using System.Configuration;
using System;

using System.Data;

using System.Web.SessionState;
using System.Data.SqlClient;
using System.Data.OleDb;


using System.Drawing;

using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;


public partial class admin : System.Web.UI.Page
{
    /// <summary>
    /// Writes to the console only after CheckCanSetConsoleColor has set the flag to true. Until
    /// then, or if the probe failed, the call does nothing.
    /// </summary>
    private static void SetConsoleColor(ConsoleColor color)
    {
        if (setConsoleColor)
        {
            Console.ForegroundColor = color;
        }
    }

    /// <summary>
    /// Probes for a usable console by setting the foreground colour to green and then resetting it.
    /// Any exception, such as when no console is attached, leaves colour changes turned off.
    /// </summary>
    private static void CheckCanSetConsoleColor()
    {
        try
        {
            Console.ForegroundColor = ConsoleColor.Green;
            Console.ResetColor();
            setConsoleColor = true;
        }
        catch
        {
            setConsoleColor = false;
        }
    }
    /// <summary>
    /// Static, so one value is shared by every page instance and request. It starts as false, so
    /// SetConsoleColor does nothing until the probe succeeds.
    /// </summary>
    private static bool setConsoleColor = false;

    /// <summary>
    /// Doubles each single quote so the value can sit inside a '...' T-SQL string literal; for
    /// example O'Neil becomes O''Neil. Null is returned unchanged. Every query on this page puts
    /// its result between quotes. The drop-database calls escape the domain separately for
    /// bracketed names.
    /// </summary>
    private static string SqlText(string value)
    {
        return value == null ? value : value.Replace("'", "''");
    }

    /// <summary>
    /// Runs on every request. The connection-string assignment happens each time, but all other
    /// setup is skipped on postbacks, and the controls then keep their view-state values.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {


        // Database._WF_APPLICATION is static, so this assignment also sets the connection string
        // for any other request that reads it. It must run before the queries below, which pass it
        // as their target.
        Database._WF_APPLICATION = System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
        Database._WF_APPLICATION = System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;

        // The single-argument Response.Redirect ends the request, so a visitor without an admin
        // session never reaches the database calls below.
        if (Session["adminlogin"] == null)
        {
            Response.Redirect("default.aspx");
        }
        if (!IsPostBack)
        {
            // Resets this session flag on every fresh load of the dashboard.
            Session["upgradeAccount"] = "No";

            // Any exception while checking the login value or setting the control's visibility
            // sends the user back to the default page instead of showing an error.
            try
            {
                if (Session["adminlogin"].ToString() == "yes")
                {
                    ds.Visible = true;
                }
                else
                {
                    ds.Visible = false;
                }
            }
            catch (Exception) { Response.Redirect("Default.aspx"); }

            try
            {
                // Adds all these columns in one ALTER statement. If any of them already exists,
                // SQL Server rejects the whole statement, and the empty catch ignores the error,
                // so after the first successful run this does nothing.
                string sql = "alter table  User_info add MobileNO Nvarchar(5), Email_id Nvarchar(255),Address NVarchar(255),user_pwd Nvarchar(255),OTP_pwd Nvarchar(25),OTP_Validity Nvarchar(25), User_Count Nvarchar(25), Last_loginDate Nvarchar(35), user_type Nvarchar(10), DB_number Nvarchar(255)";
                Database.ExecuteText(Database._WF_APPLICATION, sql);
            }
            catch (Exception)
            {
            }

            DataTable colorRows;
            // Backfills lastlogin from on_date for rows that have never logged in. Binddata's
            // 15-day activity counts compare on lastlogin, so rows left null would match neither
            // the regular nor the not-using query.
            Database.ExecuteText(Database._WF_APPLICATION, "update  User_info set lastlogin=on_date where   lastlogin is null ");


            // Both values come from the connectionStrings section, not appSettings. If either
            // entry is missing, the indexer returns null and reading .ConnectionString throws.
            Database.domain = System.Configuration.ConfigurationManager.ConnectionStrings["domain"].ConnectionString;
            lblcompany.Text = System.Configuration.ConfigurationManager.ConnectionStrings["CompanyName"].ConnectionString;
            try
            {
                // Same add-if-missing pattern as above: a second run fails because the columns
                // exist, and the error is swallowed.
                Database.ExecuteText(Database._WF_APPLICATION, "Alter table  colors Add color_tpe varchar(250), color_te  varchar(250),color_tae varchar(250), color_tle  varchar(250),color_icon_tpe varchar(250),color_icon_te varchar(250),color_icon_tae varchar(250), color_icon_tle varchar(250)");
            }
            catch (Exception)
            { }

            // Reads the whole colors table, but only the first row is used. The handlers below
            // update every row without a WHERE clause, so all rows stay identical.
            colorRows = Database.ExecuteTextDataTable(Database._WF_APPLICATION, "select * from colors");

            // If the colors table is empty, the static Database fields keep whatever values an
            // earlier request or their initialisers left in them.
            if (colorRows.Rows.Count > 0)
            {
                Database.menutype = colorRows.Rows[0]["Menutype"].ToString();
                Database.colorcss = colorRows.Rows[0]["colorcode"].ToString();

                // Only color_tpe is tested. If its trimmed text is longer than 5 characters, all
                // eight stored values are used as they are, even if the other seven are blank. For
                // example, an empty or 3-character color_tpe falls back to the defaults below,
                // while "card card-stats" (15 characters) passes.
                if (colorRows.Rows[0]["color_tpe"].ToString().Trim().Length > 5)
                {
                    Database.color_tpe = colorRows.Rows[0]["color_tpe"].ToString();
                    Database.color_te = colorRows.Rows[0]["color_te"].ToString();
                    Database.color_tae = colorRows.Rows[0]["color_tae"].ToString();
                    Database.color_tle = colorRows.Rows[0]["color_tle"].ToString();
                    Database.color_icon_tpe = colorRows.Rows[0]["color_icon_tpe"].ToString();
                    Database.color_icon_te = colorRows.Rows[0]["color_icon_te"].ToString();
                    Database.color_icon_tae = colorRows.Rows[0]["color_icon_tae"].ToString();
                    Database.color_icon_tle = colorRows.Rows[0]["color_icon_tle"].ToString();
                }
                else
                {

                    // The default CSS class names. These are also the values the eight theme
                    // dropdowns are expected to offer.
                    Database.color_tpe = "card card-stats";
                    Database.color_te = "card card-stats";
                    Database.color_tae = "card card-stats";
                    Database.color_tle = "card card-stats";
                    Database.color_icon_tpe = "card-icon";
                    Database.color_icon_te = "card-icon";
                    Database.color_icon_tae = "card-icon";
                    Database.color_icon_tle = "card-icon";
                }






            }
            // Setting SelectedValue to text that matches no list item throws. The catch then skips
            // every remaining assignment after the one that failed, so the dropdowns after it keep
            // their markup defaults.
            try
            {
                DropDownList1.SelectedValue = Database.color_tpe;
                DropDownList2.SelectedValue = Database.color_te;
                DropDownList3.SelectedValue = Database.color_tae;
                DropDownList4.SelectedValue = Database.color_tle;

                DropDownList5.SelectedValue = Database.color_icon_tpe;
                DropDownList6.SelectedValue = Database.color_icon_te;
                DropDownList7.SelectedValue = Database.color_icon_tae;
                DropDownList8.SelectedValue = Database.color_icon_tle;
            }
            catch (Exception)
            {

            }

            // Applies the saved colour class both to the colour picker and to the class attribute
            // of the main123 element.
            cbocolor.SelectedValue = Database.colorcss;
            main123.Attributes.Add("class", Database.colorcss);

            // Only the exact value "H" selects horizontal. Any other value, including an empty one
            // from a colors row without Menutype, selects vertical.
            if (Database.menutype == "H")
            {
                RDVertical.Checked = false; RdHorzental.Checked = true;
            }
            else
            {
                RDVertical.Checked = true; RdHorzental.Checked = false;
            }

            // Fixed captions for the dashboard tiles, set once per fresh load. Postbacks keep them
            // through view state.
            txtTotalPresentEmployees.Text = "Total Acount";
            txtTotalEmployees.Text = "Regular User";
            txtTotalAbsentEmployees.Text = "Not Using User";
            txtTotalLateEmployees.Text = "Account Expired";
            txtBlockList.Text = "Block Account";



            txtViewDetails1.Text = "View Details";
            txtViewDetails2.Text = "View Details";
            txtViewDetails3.Text = "View Details";


            // Binddata fills the counts and the grid. It is called here only on the first load;
            // the grid handlers call it again after they change data.
            Binddata();


        }

    }

    /// <summary>
    /// Empty handler. It is wired to the grid's edit event, but it does not change EditIndex, so
    /// the row does not switch to edit mode.
    /// </summary>
    protected void Grid1_RowEditing(object sender, GridViewEditEventArgs e)
    {

    }
    /// <summary>
    /// Stores the data key of the row being updated in Session["Domain"], which requires
    /// Grid1.DataKeyNames to be set. No database update happens here.
    /// </summary>
    protected void Grid1_RowUpdating(object sender, GridViewUpdateEventArgs e)
    {
        string Domain = Grid1.DataKeys[e.RowIndex].Value.ToString();
        Session["Domain"] = Domain;
    }
    /// <summary>
    /// Dispatches on CommandName. Each command reads the domain from CommandArgument, and each
    /// branch is a separate if, but the names are distinct, so at most one branch runs.
    /// </summary>
    protected void Grid1_RowCommand(object sender, GridViewCommandEventArgs e)
    {

        if (e.CommandName == "ReNew")
        {

            // The domain is appended to the query string as it is. Redirect ends the request, so
            // the later branches are not reached.
            string domain = e.CommandArgument.ToString();
            Response.Redirect("ActivateAccount.aspx?domain=" + domain + "");

        }
        if (e.CommandName == "Delete1")
        {
            string domain = e.CommandArgument.ToString();

            // This delete uses the main SqlConnFkWeb connection, while the "Del" command in
            // Grid1_RowCommand1 uses the SqlConnFkWeb_DataServer entry.
            string SqlUserInfo = System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;

            try
            {

                // SqlConnectionStringBuilder parses the connection string only to read its Initial
                // Catalog name.
                SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(SqlUserInfo);
                string catalog = builder.InitialCatalog;
                // Builds a connection string to master by text replacement. For example, a string
                // with Initial Catalog=WebDb becomes Initial Catalog=master. string.Replace
                // changes every occurrence of the catalog text anywhere in the string.
                string SqlMaster = SqlUserInfo.Replace(catalog, "master");
                try
                {

                    // Drops the tenant database named after the domain. Doubling "]" keeps the
                    // name inside the brackets; for example a]b becomes [a]]b]. A failure, such as
                    // when the database does not exist, is ignored so the registry row is still
                    // removed.
                    Database.ExecuteText(SqlMaster, "Drop Database  [" + domain.Replace("]", "]]") + "]");


                }
                catch (Exception)
                {
                }

                // Removes the registry row. The success message is set only if this statement does
                // not throw, and Binddata then refreshes the counts and the grid either way.
                Database.ExecuteText(SqlUserInfo, "Delete FROM  user_info where domain='" + SqlText(domain) + "'");
                txtmessage.Text = domain + " Domain Delete Successfully";
            }

            catch (Exception)
            {

            }
            Binddata();



        }
        // Looks up the tenant's own connection string in the registry, keeps it in
        // Session["connn"], and shows the first login and password found in that tenant's Mst_User
        // table.
        if (e.CommandName == "Show")
        {

            string domain = e.CommandArgument.ToString();
            // Stores the main registry connection string in this session key before the lookup
            // runs.
            Session["selmeliowebuserACC"] = System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
            string SqlUserInfo = System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;

            try
            {
                SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(SqlUserInfo);
                string catalog = builder.InitialCatalog;

                // The builder and catalog above are not used by this lookup, which runs against
                // the main connection with the quoted domain.
                DataTable dt = Database.ExecuteTextDataTable(SqlUserInfo, "select  SQLconstr from user_info u where domain='" + SqlText(domain) + "'");
                if (dt.Rows.Count > 0)
                {


                    Session["connn"] = dt.Rows[0]["SQLconstr"].ToString();
                    DataTable userRows = Database.ExecuteTextDataTable(Session["connn"].ToString(), "SELECT User_Login_Id,User_Password FROM Mst_User");
                    if (userRows.Rows.Count > 0)
                    {
                        string User_Login_Id = userRows.Rows[0]["User_Login_Id"].ToString();
                        string User_Password = userRows.Rows[0]["User_Password"].ToString();
                        // The label renders as HTML, so "&amp;" appears as "&". Both values from
                        // the tenant database are HTML-encoded before display.
                        txtmessage.Text = "UserName:  " + HttpUtility.HtmlEncode(User_Login_Id) + "     &amp;    Password  :  " + HttpUtility.HtmlEncode(User_Password) + "";
                    }
                }
                else
                {
                    // Reached when no registry row has this domain. When the row exists but
                    // Mst_User is empty, no message is set at all.
                    txtmessage.Text = " Some issue with login  name";
                }

            }
            catch (Exception)
            {
                // Any failure, including a tenant connection string that cannot be opened, shows
                // this one message.
                txtmessage.Text = "CompanyName does Not exist????";
            }




        }



    }


    /// <summary>
    /// Always returns the string "0".
    /// </summary>
    public string expireAccount()
    {

        string expr = "0";
        return expr;
    }
    /// <summary>
    /// Switches to the vertical menu for the whole application. The static field changes this
    /// process immediately, and the update persists the choice for later loads of the colors row.
    /// </summary>
    protected void btnVertical_Click(object sender, EventArgs e)
    {
        Database.menutype = "V";
        Database.ExecuteText(Database._WF_APPLICATION, "update colors set Menutype='V' ");
    }
    /// <summary>
    /// Same as the vertical handler but with "H", the only value Page_Load treats as horizontal.
    /// </summary>
    protected void btnHorzental_Click(object sender, EventArgs e)
    {
        Database.ExecuteText(Database._WF_APPLICATION, "update colors set Menutype='H' ");
        Database.menutype = "H";
    }



    protected void LinkButton1_Click(object sender, EventArgs e)
    {

        Response.Redirect("GenrateErrorSift.aspx");
    }
    /// <summary>
    /// Saves the chosen colour class to every colors row and the static field. The redirect issues
    /// a fresh GET, so Page_Load runs its first-load branch and reapplies the class to main123.
    /// </summary>
    protected void cbocolor_SelectedIndexChanged(object sender, EventArgs e)
    {

        Database.colorcss = cbocolor.SelectedValue.ToString();
        // Uses the DataTable variant for an UPDATE, and the returned table is discarded.
        Database.ExecuteTextDataTable(Database._WF_APPLICATION, "Update colors set colorcode='" + SqlText(Database.colorcss) + "'");

        Response.Redirect("admin.aspx");
    }


    /// <summary>
    /// Fills the dashboard counts and Grid1. Each count is the row count of the returned table, and
    /// each block branches on "yes" for all rows or on type1 for one login's rows. Every block
    /// except the first is wrapped in its own try, so one failing query leaves only its own label
    /// unchanged.
    /// </summary>
    private void Binddata()
    {

        if (Session["adminlogin"].ToString() == "yes")
        {
            // Counts rows whose On_Date is fewer than 366 day boundaries ago, counting today's
            // boundary. A row dated 365 days back counts and one dated 366 days back does not.
            // This query has no DISTINCT, so several rows for one domain each count.
            DataTable ds2 = Database.ExecuteTextDataTable(System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString, "select    ISNULL(    domain  ,0) as total    from user_info u  where   DATEDIFF(DAY, On_Date , GETDATE()) <366 ");
            LblLAteArrival.Text = (ds2.Rows.Count).ToString();
        }
        else
        {
            DataTable dt1 = Database.ExecuteTextDataTable(System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString, "select    ISNULL(    domain  ,0) as total    from user_info u where   DATEDIFF(DAY, On_Date , GETDATE()) <366  and   type1='" + SqlText(Session["adminlogin"].ToString().Trim()) + "'  ");
            LblLAteArrival.Text = (dt1.Rows.Count).ToString();
        }
        try
        {
            if (Session["adminlogin"].ToString() == "yes")
            {
                // Compares CreateDate, formatted with style 112 as yyyyMMdd, with today's date in
                // the same form, so only accounts created today with Active=1 are counted.
                DataTable newAccounts = Database.ExecuteTextDataTable(Database._WF_APPLICATION, " select Distinct Domain  from  User_info u where convert(char(10),CreateDate,112)='" + DateTime.Now.ToString("yyyyMMdd") + "'  and Active=1 ");
                Label6.Text = newAccounts.Rows.Count.ToString();
            }
            else
            {

                DataTable newAccounts = Database.ExecuteTextDataTable(Database._WF_APPLICATION, " select Distinct Domain  from  User_info u where type1='" + SqlText(Session["adminlogin"].ToString().Trim()) + "'  and  convert(char(10),CreateDate,112)='" + DateTime.Now.ToString("yyyyMMdd") + "'  and Active=1");
                Label6.Text = newAccounts.Rows.Count.ToString();
            }
        }
        catch (Exception)
        {

        }

        try
        {
            if (Session["adminlogin"].ToString() == "yes")
            {
                // Counts distinct active domains, that is, rows with Active=1.
                DataTable dttotalcompany = Database.ExecuteTextDataTable(Database._WF_APPLICATION, " select Distinct Domain  from  User_info where Active =1 ");
                LblPresent.Text = (dttotalcompany.Rows.Count).ToString();
            }
            else
            {
                DataTable dttotalcompany = Database.ExecuteTextDataTable(Database._WF_APPLICATION, " select Distinct Domain  from  User_info where type1='" + SqlText(Session["adminlogin"].ToString().Trim()) + "'   and  Active =1");
                LblPresent.Text = (dttotalcompany.Rows.Count).ToString();
            }
        }
        catch (Exception)
        {
        }

        try
        {
            if (Session["adminlogin"].ToString() == "yes")
            {

                // The activity window starts 15 days before now. BETWEEN is inclusive, and
                // yyyyMMdd strings compare in date order, so both end days count.
                DateTime today = DateTime.Now;
                DateTime fifteenDaysAgo = today.AddDays(-15);
                string query = "select  Distinct domain from    User_info  where CONVERT(char(10),lastlogin,112) between '" + fifteenDaysAgo.ToString("yyyyMMdd") + "' and '" + today.ToString("yyyyMMdd") + "'   and  Active =1 ";


                DataTable regularAccounts = Database.ExecuteTextDataTable(Database._WF_APPLICATION, query);
                lbltotalemp.Text = (regularAccounts.Rows.Count).ToString();



                // Counts domains whose last login is on or before the window's first day. A domain
                // that last logged in exactly on that boundary day matches both this query and the
                // regular one above.
                DataTable irregularAccounts = Database.ExecuteTextDataTable(Database._WF_APPLICATION, "select Distinct Domain  from  User_info where  CONVERT(char(10),lastlogin,112)<= '" + fifteenDaysAgo.ToString("yyyyMMdd") + "'  and Active =1");
                LblAbsent.Text = (irregularAccounts.Rows.Count).ToString();


            }
            else
            {

                DateTime today = DateTime.Now;
                DateTime fifteenDaysAgo = today.AddDays(-15);


                // Unlike the "yes" branch, the filtered queries here do not restrict Active, so
                // blocked rows with type1 set are counted too.
                string query = "select  Distinct domain from    User_info  where  type1='" + SqlText(Session["adminlogin"].ToString().Trim()) + "'  and CONVERT(char(10),lastlogin,112) between '" + fifteenDaysAgo.ToString("yyyyMMdd") + "' and '" + today.ToString("yyyyMMdd") + "'  ";
                DataTable regularAccounts = Database.ExecuteTextDataTable(Database._WF_APPLICATION, query);
                lbltotalemp.Text = (regularAccounts.Rows.Count).ToString();



                DataTable irregularAccounts = Database.ExecuteTextDataTable(Database._WF_APPLICATION, "select Distinct Domain  from  User_info where  type1='" + SqlText(Session["adminlogin"].ToString().Trim()) + "'    and  CONVERT(char(10),lastlogin,112)<= '" + fifteenDaysAgo.ToString("yyyyMMdd") + "'");
                LblAbsent.Text = (irregularAccounts.Rows.Count).ToString();

            }
        }
        catch (Exception)
        {

        }



        try
        {
            if (Session["adminlogin"].ToString() == "yes")
            {
                // Counts blocked domains (Active=0). Rows soft-deleted by BtnDeleteAccount_Click
                // with Active=2 fall outside this and every other Active filter on the dashboard.
                DataTable blockedAccounts = Database.ExecuteTextDataTable(Database._WF_APPLICATION, " select Distinct Domain  from  User_info where     Active=0");
                lblblockuser.Text = (blockedAccounts.Rows.Count).ToString();

            }
            else
            {
                DataTable blockedAccounts = Database.ExecuteTextDataTable(Database._WF_APPLICATION, " select Distinct Domain  from  User_info where  type1='" + SqlText(Session["adminlogin"].ToString().Trim()) + "' and     Active=0");
                lblblockuser.Text = (blockedAccounts.Rows.Count).ToString();



            }
        }
        catch (Exception)
        {

        }

        try
        {
            if (Session["adminlogin"].ToString() == "yes")
            {
                // Lists this year's rows with Active 0 or 1. Dates use style 103 (dd/mm/yyyy). The
                // column aliased LastLogin is On_Date plus freesub_month months, so freesub_month
                // 12 shows the date one year after On_Date. The partner name and number come from
                // correlated lookups, and 'NA' is shown when none exists.
                DataTable dt = Database.ExecuteTextDataTable(System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString, @"   select   Distinct totaluser, SecirityAns,CompanyName,CompanyAddress,CompanyEmail,CompanyPhone,Domain ,convert(char(10),on_date,103) as on_date,convert(char(10), DATEADD(MONTH, freesub_month , On_Date),103) as LastLogin,CASE WHEN  Active  = 1 THEN 'Active' when Active=0 then 'Block' END  as Active,   Isnull( ( select CompanyName   from  PelviTixSupportList  where Partnerid=u.Partnerid),'NA') as PartnerCompany,Isnull( ( select Engineer1Mobile   from  PelviTixSupportList  where Partnerid=u.Partnerid),'NA') as PartnerNO ,remark   from user_info u  where  year(on_date)='" + DateTime.Now.Year + "'  and Active in(0,1) order by Domain Desc");
                Grid1.DataSource = dt;
                // Keeps the header row visible and shows the empty-data text when the query
                // returns no rows.
                Grid1.ShowHeaderWhenEmpty = true;
                Grid1.EmptyDataText = "No Data Found";
                Grid1.DataBind();

            }
            else
            {

                DataTable dt = Database.ExecuteTextDataTable(System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString, @"   select   Distinct totaluser, SecirityAns,CompanyName,CompanyAddress,CompanyEmail,CompanyPhone,Domain ,convert(char(10),on_date,103) as on_date,convert(char(10), DATEADD(MONTH, freesub_month , On_Date),103) as LastLogin,CASE WHEN  Active  = 1 THEN 'Active' when Active=0 then 'Block' END  as Active ,   Isnull( ( select CompanyName   from  PelviTixSupportList  where Partnerid=u.Partnerid),'NA') as PartnerCompany,Isnull( ( select Engineer1Mobile   from  PelviTixSupportList  where Partnerid=u.Partnerid),'NA') as PartnerNO, remark from user_info  u where   type1='" + SqlText(Session["adminlogin"].ToString().Trim()) + "' and  year(on_date)='" + DateTime.Now.Year + "'  and active in(0,1) order by Domain Desc");
                Grid1.DataSource = dt;
                Grid1.ShowHeaderWhenEmpty = true;
                Grid1.EmptyDataText = "No Data Found";
                Grid1.DataBind();

            }
        }
        catch (Exception)
        {

        }

    }

    protected void txtViewDetails1_Click(object sender, EventArgs e)
    {
    }
    protected void Grid1_RowEditing1(object sender, GridViewEditEventArgs e)
    {
    }
    /// <summary>
    /// Same as Grid1_RowUpdating: stores the data key of the updated row in session without
    /// touching the database.
    /// </summary>
    protected void Grid1_RowUpdating1(object sender, GridViewUpdateEventArgs e)
    {
        string Domain = Grid1.DataKeys[e.RowIndex].Value.ToString();
        Session["Domain"] = Domain;
    }
    /// <summary>
    /// Second grid command handler. It resets the static connection string first, so the commands
    /// below target SqlConnFkWeb even if another request changed the field.
    /// </summary>
    protected void Grid1_RowCommand1(object sender, GridViewCommandEventArgs e)
    {
        Database._WF_APPLICATION = System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
        if (e.CommandName == "ReNew")
        {
            string domain = e.CommandArgument.ToString();
            Response.Redirect("ActivateAccount.aspx?domain=" + domain + "");
        }

        // Toggles the block state. If Active reads "1" it becomes 0; any other value, including 0,
        // 2 from a soft delete, or null, becomes 1. For example, a soft-deleted account clicked
        // here becomes active again.
        if (e.CommandName == "Block")
        {
            string domain = e.CommandArgument.ToString();
            DataTable dt = Database.ExecuteTextDataTable(Database._WF_APPLICATION, "select Active from user_info u where domain='" + SqlText(domain.Trim()) + "'");
            if (dt.Rows.Count > 0)
            {
                if (dt.Rows[0]["Active"].ToString() == "1")
                {
                    Database.ExecuteText(Database._WF_APPLICATION, "Update User_info  set Active=0 where domain='" + SqlText(domain.Trim()) + "'");
                }
                else
                {
                    Database.ExecuteText(Database._WF_APPLICATION, "Update User_info  set Active=1 where domain='" + SqlText(domain.Trim()) + "'");
                }
            }

            Binddata();
        }

        // Same flow as "Delete1", but against the SqlConnFkWeb_DataServer connection. It also has
        // its own try around the row delete, so the success message appears even when that delete
        // fails.
        if (e.CommandName == "Del")
        {
            string domain = e.CommandArgument.ToString();

            string SqlUserInfo = System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb_DataServer"].ConnectionString;

            try
            {

                SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(SqlUserInfo);
                string catalog = builder.InitialCatalog;
                string SqlMaster = SqlUserInfo.Replace(catalog, "master");
                try
                {

                    Database.ExecuteText(SqlMaster, "Drop Database  [" + domain.Replace("]", "]]") + "]");


                }
                catch (Exception)
                {
                }
                try
                {
                    Database.ExecuteText(SqlUserInfo, "Delete FROM  user_info where domain='" + SqlText(domain) + "'");
                }
                catch (Exception)
                {
                }


                txtmessage.Text = domain + " Domain Delete Successfully";
            }

            catch (Exception)
            {

            }
            Binddata();


        }
        // Same credential lookup as the "Show" branch in Grid1_RowCommand, but with a different
        // message when no registry row matches the domain.
        if (e.CommandName == "Show")
        {
            string domain = e.CommandArgument.ToString();
            Session["selmeliowebuserACC"] = System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
            string SqlUserInfo = System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;

            try
            {
                SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(SqlUserInfo);
                string catalog = builder.InitialCatalog;

                DataTable dt = Database.ExecuteTextDataTable(SqlUserInfo, "select  SQLconstr from user_info u where domain='" + SqlText(domain) + "'");
                if (dt.Rows.Count > 0)
                {


                    Session["connn"] = dt.Rows[0]["SQLconstr"].ToString();
                    DataTable userRows = Database.ExecuteTextDataTable(Session["connn"].ToString(), "SELECT User_Login_Id,User_Password FROM Mst_User");
                    if (userRows.Rows.Count > 0)
                    {
                        string User_Login_Id = userRows.Rows[0]["User_Login_Id"].ToString();
                        string User_Password = userRows.Rows[0]["User_Password"].ToString();
                        txtmessage.Text = "UserName:  " + HttpUtility.HtmlEncode(User_Login_Id) + "     &amp;    Password  :  " + HttpUtility.HtmlEncode(User_Password) + "";
                    }
                }
                else
                {
                    txtmessage.Text = " Customer Not using Software from long time we delete the database";
                }

            }
            catch (Exception)
            {
                txtmessage.Text = "CompanyName does Not exist????";
            }




        }
    }
    protected void txtsearchsrno_TextChanged(object sender, EventArgs e)
    {

    }
    protected void Button1_Click(object sender, EventArgs e)
    {

    }
    protected void txtViewDetails4_Click(object sender, EventArgs e)
    {

    }
    protected void LinkButton1_Click1(object sender, EventArgs e)
    {
        // Navigates to the daily-account page; Redirect ends the current request.
        Response.Redirect("ViewDailyAccount.aspx");

    }
    /// <summary>
    /// Lists every registry row with no year or Active filter. Rows with Active=2 appear with an
    /// empty Active column, because the CASE has no ELSE branch.
    /// </summary>
    protected void txtViewDetails1_Click1(object sender, EventArgs e)
    {
        try
        {
            if (Session["adminlogin"].ToString() == "yes")
            {
                DataTable dt = Database.ExecuteTextDataTable(System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString, @"select Distinct totaluser, SecirityAns,CompanyName,CompanyAddress,CompanyEmail,CompanyPhone,Domain     ,convert(char(10),on_date,103) as on_date,convert(char(10), DATEADD(MONTH, freesub_month , On_Date),103) as LastLogin,CASE WHEN  Active  = 1 THEN 'Active' when Active=0 then 'Block' END  as Active,Isnull( ( select CompanyName   from  PelviTixSupportList  where Partnerid=u.Partnerid),'NA') as PartnerCompany,Isnull( ( select Engineer1Mobile   from  PelviTixSupportList  where Partnerid=u.Partnerid),'NA') as PartnerNO , remark    from user_info  u     order by Domain Desc");
                Grid1.DataSource = dt;
                Grid1.ShowHeaderWhenEmpty = true;
                Grid1.EmptyDataText = "No Data Found";
                Grid1.DataBind();

            }
            else
            {
                DataTable dt = Database.ExecuteTextDataTable(System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString, @"select Distinct totaluser, SecirityAns,CompanyName,CompanyAddress,CompanyEmail,CompanyPhone,Domain,convert(char(10),on_date,103) as on_date,convert(char(10), DATEADD(MONTH, freesub_month , On_Date),103) as LastLogin,CASE WHEN  Active  = 1 THEN 'Active' when Active=0 then 'Block' END  as Active ,Isnull( ( select CompanyName   from  PelviTixSupportList  where Partnerid=u.Partnerid),'NA') as PartnerCompany,Isnull( ( select Engineer1Mobile   from  PelviTixSupportList  where Partnerid=u.Partnerid),'NA') as PartnerNO, remark    from user_info  u where    type1='" + SqlText(Session["adminlogin"].ToString().Trim()) + "'      order by Domain Desc");
                Grid1.DataSource = dt;
                Grid1.ShowHeaderWhenEmpty = true;
                Grid1.EmptyDataText = "No Data Found";
                Grid1.DataBind();
            }
        }
        catch (Exception)
        {
        }
    }
    /// <summary>
    /// Each of the eight theme dropdown handlers follows the same steps: it trims the selection,
    /// stores it in its static Database field, writes it to that column in every colors row, and
    /// redirects so Page_Load reloads the theme.
    /// </summary>
    protected void DropDownList1_SelectedIndexChanged(object sender, EventArgs e)
    {


        Database.color_tpe = DropDownList1.SelectedValue.ToString().Trim();
        // Uses the DataTable variant for an UPDATE, and the returned table is discarded.
        Database.ExecuteTextDataTable(Database._WF_APPLICATION, "Update colors set color_tpe='" + SqlText(Database.color_tpe) + "'");

        Response.Redirect("admin.aspx");
    }
    protected void DropDownList2_SelectedIndexChanged(object sender, EventArgs e)
    {

        Database.color_te = DropDownList2.SelectedValue.ToString().Trim();
        Database.ExecuteTextDataTable(Database._WF_APPLICATION, "Update colors set color_te='" + SqlText(Database.color_te) + "'");
        Response.Redirect("admin.aspx");
    }
    protected void DropDownList3_SelectedIndexChanged(object sender, EventArgs e)
    {
        Database.color_tae = DropDownList3.SelectedValue.ToString().Trim();
        Database.ExecuteTextDataTable(Database._WF_APPLICATION, "Update colors set color_tae='" + SqlText(Database.color_tae) + "'");
        Response.Redirect("admin.aspx");
    }
    protected void DropDownList4_SelectedIndexChanged(object sender, EventArgs e)
    {
        Database.color_tle = DropDownList4.SelectedValue.ToString().Trim();
        Database.ExecuteTextDataTable(Database._WF_APPLICATION, "Update colors set color_tle='" + SqlText(Database.color_tle) + "'");
        Response.Redirect("admin.aspx");
    }
    protected void DropDownList5_SelectedIndexChanged(object sender, EventArgs e)
    {
        Database.color_icon_tpe = DropDownList5.SelectedValue.ToString().Trim();
        Database.ExecuteTextDataTable(Database._WF_APPLICATION, "Update colors set color_icon_tpe='" + SqlText(Database.color_icon_tpe) + "'");
        Response.Redirect("admin.aspx");
    }
    protected void DropDownList6_SelectedIndexChanged(object sender, EventArgs e)
    {

        Database.color_icon_te = DropDownList6.SelectedValue.ToString().Trim();
        Database.ExecuteTextDataTable(Database._WF_APPLICATION, "Update colors set color_icon_te='" + SqlText(Database.color_icon_te) + "'");
        Response.Redirect("admin.aspx");
    }
    protected void DropDownList7_SelectedIndexChanged(object sender, EventArgs e)
    {
        Database.color_icon_tae = DropDownList7.SelectedValue.ToString().Trim();
        Database.ExecuteTextDataTable(Database._WF_APPLICATION, "Update colors set color_icon_tae='" + SqlText(Database.color_icon_tae) + "'");
        Response.Redirect("admin.aspx");
    }
    protected void DropDownList8_SelectedIndexChanged(object sender, EventArgs e)
    {
        Database.color_icon_tle = DropDownList8.SelectedValue.ToString().Trim();
        Database.ExecuteTextDataTable(Database._WF_APPLICATION, "Update colors set color_icon_tle='" + SqlText(Database.color_icon_tle) + "'");
        Response.Redirect("admin.aspx");
    }
    /// <summary>
    /// Updates the start date, subscription months and user count of one account. It stops at the
    /// first empty required field, shows an alert and moves focus to that field.
    /// </summary>
    protected void Button2_Click(object sender, EventArgs e)
    {

        if (TextBox1.Text.Trim() == "")
        {
            string GG0 = @"<script> alert('Required Corporate ID')</script>";
            // Each alert here is registered under the same key "vv". A key registered more than
            // once in a request is emitted only once.
            this.Page.RegisterStartupScript("vv", GG0.ToString());
            TextBox1.Focus();
            return;
        }
        if (TextBox2.Text.Trim() == "")
        {
            string GG0 = @"<script> alert('Required No of users')</script>";
            this.Page.RegisterStartupScript("vv", GG0.ToString());
            TextBox2.Focus();
            return;
        }

        if (TxtPunchDate.Text.Trim() == "")
        {
            string GG0 = @"<script> alert('Required Date')</script>";
            this.Page.RegisterStartupScript("vv", GG0.ToString());
            TxtPunchDate.Focus();
            return;
        }

        // Expects TxtPunchDate as dd/MM/yyyy and swaps day and month into MM/dd/yyyy by taking
        // characters 3–4, 0–1 and 6–9. Text shorter than 10 characters makes Substring throw, and
        // this method has no catch.
        string date = TxtPunchDate.Text.Substring(3, 2) + "/" + TxtPunchDate.Text.Substring(0, 2) + "/" + TxtPunchDate.Text.Substring(6, 4);
        // Matches on the trimmed corporate ID in TextBox1. The success alert below is shown
        // whether or not any row matched.
        Database.ExecuteTextDataTable(Database._WF_APPLICATION, "Update user_info  set On_Date='" + SqlText(date) + "',freesub_month='" + SqlText(DropDownList9.Text.Trim()) + "',users ='" + SqlText(TextBox2.Text.Trim()) + "' where domain='" + SqlText(TextBox1.Text.Trim()) + "'");

        string GG11 = @"<script> alert('Account Update Successfully')</script>";
        this.Page.RegisterStartupScript("vv", GG11.ToString());

    }

    protected void Grid1_DataBound(object sender, EventArgs e)
    {

    }
    protected void Btn_View_Profit_Lose_Matrix_Click(object sender, EventArgs e)
    {
        // Navigates to the profit and loss matrix page.
        Response.Redirect("ViewProfitLoseMatrix.aspx");
    }
    /// <summary>
    /// Lists accounts whose last login falls within the inclusive 15-day window, with the same
    /// window as the count in Binddata but no Active filter. It also shows the row total in
    /// txtmessage.
    /// </summary>
    protected void txtViewDetails2_Click(object sender, EventArgs e)
    {

        try
        {
            if (Session["adminlogin"].ToString() == "yes")
            {
                DateTime today = DateTime.Now;
                DateTime fifteenDaysAgo = today.AddDays(-15);

                DataTable dt = Database.ExecuteTextDataTable(Database._WF_APPLICATION, @"   select   Distinct totaluser, SecirityAns,CompanyName,CompanyAddress,CompanyEmail,CompanyPhone,Domain,   totaluser  as  Account_type ,convert(char(10),on_date,103) as on_date,convert(char(10), DATEADD(MONTH, freesub_month , On_Date),103) as LastLogin,CASE WHEN  Active  = 1 THEN 'Active' when Active=0 then 'Block' END  as Active ,Isnull( ( select CompanyName   from  PelviTixSupportList  where Partnerid=u.Partnerid),'NA') as PartnerCompany,Isnull( ( select Engineer1Mobile   from  PelviTixSupportList  where Partnerid=u.Partnerid),'NA') as PartnerNO , remark    from user_info u      where CONVERT(char(10),lastlogin,112) between '" + fifteenDaysAgo.ToString("yyyyMMdd") + "' and '" + today.ToString("yyyyMMdd") + "'  order by on_date Desc");
                Grid1.DataSource = dt;
                txtmessage.Text = "Total :" + dt.Rows.Count.ToString();
                Grid1.ShowHeaderWhenEmpty = true;
                Grid1.EmptyDataText = "No Data Found";
                Grid1.DataBind();
            }
            else
            {
                DateTime today = DateTime.Now;
                DateTime fifteenDaysAgo = today.AddDays(-15);
                DataTable dt = Database.ExecuteTextDataTable(Database._WF_APPLICATION, @"   select   Distinct totaluser, SecirityAns, CompanyName,CompanyAddress,CompanyEmail,CompanyPhone,Domain,   totaluser  as  Account_type ,convert(char(10),on_date,103) as on_date,convert(char(10), DATEADD(MONTH, freesub_month , On_Date),103) as LastLogin,CASE WHEN  Active  = 1 THEN 'Active' when Active=0 then 'Block' END  as Active ,Isnull( ( select CompanyName   from  PelviTixSupportList  where Partnerid=u.Partnerid),'NA') as PartnerCompany,Isnull( ( select Engineer1Mobile   from  PelviTixSupportList  where Partnerid=u.Partnerid),'NA') as PartnerNO , remark   from user_info  u     where CONVERT(char(10),lastlogin,112) between '" + fifteenDaysAgo.ToString("yyyyMMdd") + "' and '" + today.ToString("yyyyMMdd") + "' and   type1='" + SqlText(Session["adminlogin"].ToString().Trim()) + "'  order by on_date Desc");

                Grid1.DataSource = dt;
                txtmessage.Text = "Total :" + dt.Rows.Count.ToString();
                Grid1.ShowHeaderWhenEmpty = true;
                Grid1.EmptyDataText = "No Data Found";
                Grid1.DataBind();
            }
        }
        catch (Exception)
        {
        }

    }
    /// <summary>
    /// Lists accounts whose On_Date lies in an inclusive range. The ranges are typed as dd/MM/yyyy
    /// in TextBox3 and TextBox4.
    /// </summary>
    protected void Button3_Click(object sender, EventArgs e)
    {
        string fromDate = TextBox3.Text.Trim();
        string toDate = TextBox4.Text.Trim();

        // The length check ensures the Substring calls below have 10 characters to read. Input
        // that is empty or too short makes the button do nothing.
        if (fromDate == "" || toDate == "" || TextBox3.Text.Length < 10 || TextBox4.Text.Length < 10)
        {
            return;
        }
        // Rearranges dd/MM/yyyy into yyyyMMdd by taking characters 6–9, 3–4 and 0–1, to match the
        // style-112 text of the date column. For example, day 05, month 03 of year YYYY becomes
        // YYYY0305.
        fromDate = TextBox3.Text.Substring(6, 4) + TextBox3.Text.Substring(3, 2) + TextBox3.Text.Substring(0, 2);
        toDate = TextBox4.Text.Substring(6, 4) + TextBox4.Text.Substring(3, 2) + TextBox4.Text.Substring(0, 2);

        if (fromDate.Trim() == "" || toDate.Trim() == "")
        {
            return;
        }

        if (Session["adminlogin"].ToString() == "yes")
        {
            DataTable dt = Database.ExecuteTextDataTable(System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString, @"select Distinct totaluser, SecirityAns, CompanyName,CompanyAddress,CompanyEmail,CompanyPhone,Domain,  users as   Account_type ,convert(char(10),on_date,103) as on_date,convert(char(10), DATEADD(MONTH, freesub_month , On_Date),103) as LastLogin,CASE WHEN  Active  = 1 THEN 'Active' when Active=0 then 'Block' END  as Active ,Isnull( ( select CompanyName   from  PelviTixSupportList  where Partnerid=u.Partnerid),'NA') as PartnerCompany, Isnull( ( select Engineer1Mobile   from  PelviTixSupportList  where Partnerid=u.Partnerid),'NA') as PartnerNO, remark   from user_info u   where  Convert(char(10),on_date,112) between '" + SqlText(fromDate) + "'  and    '" + SqlText(toDate) + "'  and active in(0,1)   order by On_Date  ");
            Grid1.DataSource = dt;
            txtmessage.Text="Total :" + dt.Rows.Count.ToString();
            Grid1.ShowHeaderWhenEmpty = true;
            Grid1.EmptyDataText = "No Data Found";
            Grid1.DataBind();
        }
        else
        {
            DataTable dt = Database.ExecuteTextDataTable(System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString, @"select Distinct totaluser, SecirityAns, CompanyName,CompanyAddress,CompanyEmail,CompanyPhone,Domain,  users as   Account_type ,convert(char(10),on_date,103) as on_date,convert(char(10), DATEADD(MONTH, freesub_month , On_Date),103) as LastLogin,CASE WHEN  Active  = 1 THEN 'Active' when Active=0 then 'Block' END  as Active ,Isnull( ( select CompanyName   from  PelviTixSupportList  where Partnerid=u.Partnerid),'NA') as PartnerCompany,Isnull( ( select Engineer1Mobile   from  PelviTixSupportList  where Partnerid=u.Partnerid),'NA') as PartnerNO , remark from user_info u where   type1='" + SqlText(Session["adminlogin"].ToString().Trim()) + "'  and   Convert(char(10),on_date,112) between '" + SqlText(fromDate) + "'  and    '" + SqlText(toDate) + "'   and active in(0,1)   order by On_Date  ");
            Grid1.DataSource = dt;
            txtmessage.Text = "Total :" + dt.Rows.Count.ToString();
            Grid1.ShowHeaderWhenEmpty = true;
            Grid1.EmptyDataText = "No Data Found";
            Grid1.DataBind();

        }

      





    }


    /// <summary>
    /// Overriding this with an empty body lets Button4_Click render Grid1 into a string writer.
    /// Without it, ASP.NET throws because the grid would be rendered outside the server form.
    /// </summary>
    public override void VerifyRenderingInServerForm(Control control)
    {
    }




    /// <summary>
    /// Same date-range input as Button3_Click, but it filters on CreateDate instead of On_Date.
    /// When the bound grid has rows, it streams them as a downloadable spreadsheet instead of
    /// redisplaying the page.
    /// </summary>
    protected void Button4_Click(object sender, EventArgs e)
    {

        string fromDate = TextBox3.Text.Trim();
        string toDate = TextBox4.Text.Trim();
        if (fromDate == "" || toDate == "" || TextBox3.Text.Length < 10 || TextBox4.Text.Length < 10)
        {
            return;
        }
        fromDate = TextBox3.Text.Substring(6, 4) + TextBox3.Text.Substring(3, 2) + TextBox3.Text.Substring(0, 2);
        toDate = TextBox4.Text.Substring(6, 4) + TextBox4.Text.Substring(3, 2) + TextBox4.Text.Substring(0, 2);
        if (fromDate.Trim() == "" || toDate.Trim() == "")
        {
            return;
        }

        if (Session["adminlogin"].ToString() == "yes")
        {
            DataTable dt = Database.ExecuteTextDataTable(System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString, @"select Distinct totaluser, SecirityAns, CompanyName,CompanyAddress,CompanyEmail,CompanyPhone,Domain,  users as   Account_type ,convert(char(10),on_date,103) as on_date,convert(char(10), DATEADD(MONTH, freesub_month , On_Date),103) as LastLogin,CASE WHEN  Active  = 1 THEN 'Active' when Active=0 then 'Block' END  as Active,   Isnull( ( select CompanyName   from  PelviTixSupportList  where Partnerid=u.Partnerid),'NA') as PartnerCompany,Isnull( ( select Engineer1Mobile   from  PelviTixSupportList  where Partnerid=u.Partnerid),'NA') as PartnerNO , remark  from user_info u  where  Convert(char(10),CreateDate,112) between '" + SqlText(fromDate) + "'  and    '" + SqlText(toDate) + "'    and active in (1,0)   order by On_Date  ");
            Grid1.DataSource = dt;
            txtmessage.Text = "Total :" + dt.Rows.Count.ToString();
            Grid1.ShowHeaderWhenEmpty = true;
            Grid1.EmptyDataText = "No Data Found";
            Grid1.DataBind();
        }
        else
        {
            DataTable dt = Database.ExecuteTextDataTable(System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString, @"select Distinct totaluser, SecirityAns, CompanyName,CompanyAddress,CompanyEmail,CompanyPhone,Domain,  users as   Account_type ,convert(char(10),on_date,103) as on_date,convert(char(10), DATEADD(MONTH, freesub_month , On_Date),103) as LastLogin,CASE WHEN  Active  = 1 THEN 'Active' when Active=0 then 'Block' END  as Active ,   Isnull( ( select CompanyName   from  PelviTixSupportList  where Partnerid=u.Partnerid),'NA') as PartnerCompany,Isnull( ( select Engineer1Mobile   from  PelviTixSupportList  where Partnerid=u.Partnerid),'NA') as PartnerNO , remark  from user_info u where   type1='" + SqlText(Session["adminlogin"].ToString().Trim()) + "'   and  Convert(char(10),CreateDate,112) between '" + SqlText(fromDate) + "'  and    '" + SqlText(toDate) + "'   and active in (1,0)   order by On_Date  ");
            Grid1.DataSource = dt;
            txtmessage.Text = "Total :" + dt.Rows.Count.ToString();
            Grid1.ShowHeaderWhenEmpty = true;
            Grid1.EmptyDataText = "No Data Found";
            Grid1.DataBind();
        }





        // Grid1.Rows holds the rows bound just above. When there are none, only the message is set
        // and the page renders normally.
        if (Grid1.Rows.Count > 0)
        {
            Response.Clear();
            Response.Buffer = true;
            Response.AddHeader("content-disposition",
             "attachment;filename=GridViewExport.xls");
            Response.Charset = "";
            // The spreadsheet content type, together with the attachment header, makes the browser
            // save the rendered HTML table as GridViewExport.xls.
            Response.ContentType = "application/vnd.ms-excel";
            using (StringWriter sw = new StringWriter())
            {
                HtmlTextWriter hw = new HtmlTextWriter(sw);

                // Switching paging off here comes after DataBind and does not rebind, so the
                // export contains the rows already in Grid1.Rows.
                Grid1.AllowPaging = false;

                Grid1.HeaderRow.BackColor = Color.White;
                foreach (TableCell cell in Grid1.HeaderRow.Cells)
                {
                    cell.BackColor = Grid1.HeaderStyle.BackColor;
                }
                foreach (GridViewRow row in Grid1.Rows)
                {
                    row.BackColor = Color.White;
                    foreach (TableCell cell in row.Cells)
                    {
                        // Rows with an even RowIndex get the alternating colour and odd rows get
                        // the normal row colour. For example, row 0 takes AlternatingRowStyle and
                        // row 1 takes RowStyle.
                        if (row.RowIndex % 2 == 0)
                        {
                            cell.BackColor = Grid1.AlternatingRowStyle.BackColor;
                        }
                        else
                        {
                            cell.BackColor = Grid1.RowStyle.BackColor;
                        }
                        // Tags every cell with the textmode class, which the style block written
                        // below defines with no rules.
                        cell.CssClass = "textmode";
                    }
                }
                // Renders the grid's HTML into the string writer. This relies on the
                // VerifyRenderingInServerForm override.
                Grid1.RenderControl(hw);


                string style = @"<style> .textmode { } </style>";
                Response.Write(style);
                Response.Output.Write(sw.ToString());
                Response.Flush();
                // Response.End stops the request after the file is sent, so no page markup follows
                // the export.
                Response.End();
            }
        }
        else
        {
            txtmessage.Text = "No Data Found";
        }

    }

    /// <summary>
    /// Lists blocked accounts (Active=0) in the same column layout as the other lists, with the
    /// total in txtmessage.
    /// </summary>
    protected void LinkButton_BlockUser_Click(object sender, EventArgs e)
    {
        if (Session["adminlogin"].ToString() == "yes")
        {
            DataTable dt = Database.ExecuteTextDataTable(System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString, @"select Distinct  totaluser,SecirityAns, CompanyName,CompanyAddress,CompanyEmail,CompanyPhone,Domain,  users as   Account_type ,convert(char(10),on_date,103) as on_date,convert(char(10), DATEADD(MONTH, freesub_month , On_Date),103) as LastLogin,CASE WHEN  Active  = 1 THEN 'Active' when Active=0 then 'Block' END  as Active,Isnull( ( select CompanyName   from  PelviTixSupportList  where Partnerid=u.Partnerid),'NA') as PartnerCompany,Isnull( ( select Engineer1Mobile   from  PelviTixSupportList  where Partnerid=u.Partnerid),'NA') as PartnerNO , remark    from user_info u  where  Active=0    order by On_Date  ");
            Grid1.DataSource = dt;
            txtmessage.Text = "Total :" + dt.Rows.Count.ToString();
            Grid1.ShowHeaderWhenEmpty = true;
            Grid1.EmptyDataText = "No Data Found";
            Grid1.DataBind();

        }
        else
        {

            DataTable dt = Database.ExecuteTextDataTable(System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString, @"select Distinct totaluser, SecirityAns, CompanyName,CompanyAddress,CompanyEmail,CompanyPhone,Domain,  users as   Account_type ,convert(char(10),on_date,103) as on_date,convert(char(10), DATEADD(MONTH, freesub_month , On_Date),103) as LastLogin,CASE WHEN  Active  = 1 THEN 'Active' when Active=0 then 'Block' END  as Active ,Isnull( ( select CompanyName   from  PelviTixSupportList  where Partnerid=u.Partnerid),'NA') as PartnerCompany,Isnull( ( select Engineer1Mobile   from  PelviTixSupportList  where Partnerid=u.Partnerid),'NA') as PartnerNO , remark   from user_info u  where   type1='" + SqlText(Session["adminlogin"].ToString().Trim()) + "'  and   Active=0       order by On_Date  ");
            Grid1.DataSource = dt;
            txtmessage.Text = "Total :" + dt.Rows.Count.ToString();
            Grid1.ShowHeaderWhenEmpty = true;
            Grid1.EmptyDataText = "No Data Found";
            Grid1.DataBind();

        }
    }
    /// <summary>
    /// Lists rows whose On_Date is fewer than 366 day boundaries ago, the same filter as the first
    /// count in Binddata, with no Active filter.
    /// </summary>
    protected void lblaccount_Expired_Click(object sender, EventArgs e)
    {
        if (Session["adminlogin"].ToString() == "yes")
        {
            DataTable dt5 = Database.ExecuteTextDataTable(System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString, @"select Distinct  totaluser,SecirityAns, CompanyName,CompanyAddress,CompanyEmail,CompanyPhone,Domain,  users as   Account_type ,convert(char(10),on_date,103) as on_date,convert(char(10), DATEADD(MONTH, freesub_month , On_Date),103) as LastLogin,CASE WHEN  Active  = 1 THEN 'Active' when Active=0 then 'Block' END  as Active,Isnull( ( select CompanyName   from  PelviTixSupportList  where Partnerid=u.Partnerid),'NA') as PartnerCompany,Isnull( ( select Engineer1Mobile   from  PelviTixSupportList  where Partnerid=u.Partnerid),'NA') as PartnerNO , remark    from user_info  u  where      DATEDIFF(DAY, On_Date , GETDATE()) <366     order by On_Date  ");
            Grid1.DataSource = dt5;
            txtmessage.Text = "Total :" + dt5.Rows.Count.ToString();
            Grid1.ShowHeaderWhenEmpty = true;
            Grid1.EmptyDataText = "No Data Found";
            Grid1.DataBind();

        }
        else
        {

            DataTable dt5 = Database.ExecuteTextDataTable(System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString, @"select Distinct totaluser, SecirityAns, CompanyName,CompanyAddress,CompanyEmail,CompanyPhone,Domain,  users as   Account_type ,convert(char(10),on_date,103) as on_date,convert(char(10), DATEADD(MONTH, freesub_month , On_Date),103) as LastLogin,CASE WHEN  Active  = 1 THEN 'Active' when Active=0 then 'Block' END  as Active,Isnull( ( select CompanyName   from  PelviTixSupportList  where Partnerid=u.Partnerid),'NA') as PartnerCompany,Isnull( ( select Engineer1Mobile   from  PelviTixSupportList  where Partnerid=u.Partnerid),'NA') as PartnerNO , remark    from user_info u  where   type1='" + SqlText(Session["adminlogin"].ToString().Trim()) + "'  and         DATEDIFF(DAY, On_Date , GETDATE()) <366   order by On_Date  ");
            Grid1.DataSource = dt5;
            txtmessage.Text = "Total :" + dt5.Rows.Count.ToString();
            Grid1.ShowHeaderWhenEmpty = true;
            Grid1.EmptyDataText = "No Data Found";
            Grid1.DataBind();

        }

    }
    /// <summary>
    /// Soft-deletes an account by setting Active to 2, which excludes it from every Active 0/1
    /// filter on this page. With TextBox52 empty, nothing is updated, but the success alert below
    /// still appears.
    /// </summary>
    protected void BtnDeleteAccount_Click(object sender, EventArgs e)
    {
        Database._WF_APPLICATION = System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;

        try
        {

            if (TextBox52.Text.Length > 0)
            {
                // The domain is trimmed here, but the length check above tests the untrimmed text.
                Database.ExecuteText(Database._WF_APPLICATION, "Update user_info set Active=2 where  domain= '" + SqlText(TextBox52.Text.Trim()) + "' ");
            }
        }
        catch (Exception)
        {
            // On a database error, this alert is registered and the method returns before the
            // success alert.
            this.Page.RegisterStartupScript("vv", "<script> alert('Account could not be deleted')</script>");
            return;
        }
        string script = @"<script> alert('Account Deleted Successfully')</script>";
        this.Page.RegisterStartupScript("vv", script.ToString());

    }
    /// <summary>
    /// Saves the remark text for the domain typed in corporateidremark, and clears both inputs only
    /// after the update succeeds.
    /// </summary>
    protected void Button14444_Click(object sender, EventArgs e)
    {
        try
        {
            Database._WF_APPLICATION = System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;

            // txtRemarks and corporateidremark are read through .Value, as HTML input controls
            // rather than TextBox controls.
            Database.ExecuteText(Database._WF_APPLICATION, "update User_info set remark='" + SqlText(txtRemarks.Value.Trim()) + "' where Domain='" + SqlText(corporateidremark.Value.Trim()) + "'");

            corporateidremark.Value = "";

            txtRemarks.Value="";

            string script = @"<script> alert('Message: Record Updated')</script>";
            this.Page.RegisterStartupScript("vv", script.ToString());
        }
        catch (Exception)
        {
        }
    }




    /// <summary>
    /// Sets Paymentmode to 1 for the domain in corporateidremark. Any exception is swallowed
    /// silently and no alert is shown.
    /// </summary>
    protected void Button5_Click(object sender, EventArgs e)
    {
        try
        {
      

            Database._WF_APPLICATION = System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;

            // Unlike the remark handler, this one leaves the corporateidremark input filled after
            // the update.
            Database.ExecuteText(Database._WF_APPLICATION, "update User_info set Paymentmode=1 where Domain='" + SqlText(corporateidremark.Value.Trim()) + "'");

            string GG11 = @"<script> alert('Message: User Email & phone no Verification Activated')</script>";
            this.Page.RegisterStartupScript("vv", GG11.ToString());
        }
        catch (Exception)
        {
        }
    }
}
