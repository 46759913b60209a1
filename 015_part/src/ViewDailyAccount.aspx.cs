/*
 * Lists active user_info accounts with their partner details for an admin, either for today's
 * creation date or for a date range typed as dd/MM/yyyy. It can also export the list or mark one
 * account, chosen by domain, with Active=2. Session["adminlogin"] sets the scope: the value yes
 * sees every account, and any other value sees only rows whose type1 equals it. Page_Load checks
 * the session, loads theme classes from the colors table into shared Database fields and calls
 * Binddata. The buttons rebuild the same query with different date filters and columns and rebind
 * Grid1.
 */
using System;
using System.Configuration;
using System.Data;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Drawing;
using System.Data.SqlClient;

public partial class ViewDailyAccount : System.Web.UI.Page
{
    
    private static bool setConsoleColor;
    private static void SetConsoleColor(ConsoleColor color)
    {
        if (setConsoleColor)
        {
            Console.ForegroundColor = color;
        }
    }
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
    /// Doubles single quotes so the text fits inside a quoted SQL literal, and turns null into an
    /// empty string. The yyyyMMdd date keys built below also pass through it.
    /// </summary>
    private static string SqlText(string value)
    {
        return value == null ? "" : value.Replace("'", "''");
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        Database._WF_APPLICATION = System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
        Database._WF_APPLICATION = System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
        // The one-argument Redirect ends the response, so later code, including Binddata and the
        // scope checks, can rely on a non-null adminlogin.
        if (Session["adminlogin"] == null)
        {
            Response.Redirect("default.aspx");
        }
        if (!Page.IsPostBack)
        {
            // Both values come from the connectionStrings section of the configuration, not from a
            // database table.
            Database.domain = System.Configuration.ConfigurationManager.ConnectionStrings["domain"].ConnectionString;
            lblcompany.Text = System.Configuration.ConfigurationManager.ConnectionStrings["CompanyName"].ConnectionString;
        
            DataTable colorRows = Database.ExecuteTextDataTable(Database._WF_APPLICATION, "select * from colors");
            // The theme fields are reached through the Database type, so they are shared by every
            // session. With no rows in colors they keep whatever an earlier request set.
            if (colorRows.Rows.Count > 0) {
                Database.menutype = colorRows.Rows[0]["Menutype"].ToString();
                Database.colorcss = colorRows.Rows[0]["colorcode"].ToString();

                // A color_tpe of five characters or fewer after trimming counts as unset. In that
                // case all eight fields get the fixed card and card-icon classes.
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
            // Applies the shared colour class even when colors returned no rows.
            main123.Attributes.Add("class", Database.colorcss);

            // Only the first load binds automatically; on postbacks the grid is rebound by
            // whichever button handler runs.
            Binddata();
        }
    }
    
    /// <summary>
    /// Shows accounts created today. CreateDate converted with style 112 gives yyyyMMdd text, which
    /// is compared with the server clock's date in the same form. Both branches use the same select
    /// list; the else branch adds the type1 filter.
    /// </summary>
    private void Binddata()
    {
      
        // The literal yes means full access; any other session value is used as the type1 filter
        // below.
        if (Session["adminlogin"].ToString() == "yes")
        {
            string connstr = System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
            // LastLogin here is not a stored column: it is on_date moved freesub_month months
            // forward, in style 103 (dd/mm/yyyy). An on_date in January with freesub_month 3 shows
            // an April date. PartnerCompany and PartnerNO come from RealtimeBiometricsSupportList
            // by Partnerid, with NA when no row matches. Only Active=1 rows are selected, so the
            // CASE always yields Active.
            string sql = "select Distinct  totaluser,SecirityAns, " +
            " CompanyName,CompanyAddress,CompanyEmail,CompanyPhone,Domain,  totaluser as   Account_type ," +
            "convert(char(10),on_date,103) as on_date," +
         "convert(char(10), DATEADD(MONTH, freesub_month , On_Date),103) as LastLogin," +
             "CASE   " +
                "WHEN  Active  = 1 THEN 'Active' " +
                "when Active=0 then 'Block' " +
             "END  as Active,   " +
             " Isnull( ( select CompanyName   " +
                          "from  RealtimeBiometricsSupportList  " +
                          "where Partnerid=u.Partnerid),'NA') as PartnerCompany, " +
                          "Isnull( ( select Engineer1Mobile   " +
                          "from  RealtimeBiometricsSupportList  " +
                          "where Partnerid=u.Partnerid),'NA') as PartnerNO , remark   " +
             "from user_info u  where  Convert(char(10),CreateDate,112)='" +
               DateTime.Now.ToString("yyyyMMdd") + "'    and Active=1   order by On_Date  ";

            DataTable dt = Database.ExecuteTextDataTable(connstr, sql);
            Grid1.DataSource = dt;

            // With no rows, the header still renders and the empty text shows No Data Found.
            Grid1.ShowHeaderWhenEmpty = true;
            Grid1.EmptyDataText = "No Data Found";

            Grid1.DataBind();
            // Label1 counts the DataTable and Label2 counts the grid's rows. When paging is on,
            // Grid1.Rows holds only the current page, so 45 results at a page size of 20 show 45
            // and 20.
            Label1.Text = "Total Record :" + dt.Rows.Count;
            Label2.Text = "Get Account Expire List in Date Range : Total users " + Grid1.Rows.Count;
        }
        else
        {
            string connstr = System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
            // Same select list as above; the quote-doubled session value is compared with type1,
            // so a scoped admin sees only their own accounts.
            string sql = "select Distinct totaluser, SecirityAns, " +
            " CompanyName,CompanyAddress,CompanyEmail,CompanyPhone,Domain,  totaluser as   Account_type ," +
             "convert(char(10),on_date,103) as on_date," +
          "convert(char(10), DATEADD(MONTH, freesub_month , On_Date),103) as LastLogin," +
             "CASE   " +
                "WHEN  Active  = 1 THEN 'Active' " +
                "when Active=0 then 'Block' " +
             "END  as Active," +
              " Isnull( ( select CompanyName   " +
                           "from  RealtimeBiometricsSupportList  " +
                           "where Partnerid=u.Partnerid),'NA') as PartnerCompany, " +
                           "Isnull( ( select Engineer1Mobile   " +
                           "from  RealtimeBiometricsSupportList  " +
                           "where Partnerid=u.Partnerid),'NA') as PartnerNO  , remark   " +
             "from user_info u  where   type1='" +
              SqlText(Session["adminlogin"].ToString().Trim()) + "'  and  Convert(char(10),CreateDate,112)='" +
              DateTime.Now.ToString("yyyyMMdd") + "'   and Active=1  order by On_Date  ";

            DataTable dt = Database.ExecuteTextDataTable(connstr, sql);
            Grid1.DataSource = dt;
            Grid1.ShowHeaderWhenEmpty = true;
            Grid1.EmptyDataText = "No Data Found";

            Grid1.DataBind();
            Label1.Text = "Total Record :" + dt.Rows.Count;
            Label2.Text = "Get Account Expire List in Date Range : Total users " + Grid1.Rows.Count;


        }

    }
    /// <summary>
    /// Searches a creation-date range typed in txtfromdate and txttodate, then rebinds Grid1 and
    /// both labels.
    /// </summary>
    protected void Button1_Click(object sender, EventArgs e)
    {
        string fromDate;
        string toDate;

        // The character positions assume dd?MM?yyyy: characters 6 to 9 are the year, 3 and 4 the
        // month, and 0 and 1 the day, joined as yyyyMMdd. Text shorter than ten characters, or a
        // year that is not numeric, throws.
        int year = Int32.Parse(txtfromdate.Text.Substring(6, 4));
        fromDate = SqlText(year.ToString() + txtfromdate.Text.Substring(3, 2) + txtfromdate.Text.Substring(0, 2));


        year = Int32.Parse(txttodate.Text.Substring(6, 4));
        toDate = SqlText(year.ToString() + txttodate.Text.Substring(3, 2) + txttodate.Text.Substring(0, 2));


        if (Session["adminlogin"].ToString() == "yes")
        {
            // BETWEEN on yyyyMMdd strings orders the same way the dates do and includes both ends;
            // a from date after the to date returns no rows. Unlike Binddata, this query shows the
            // stored lastlogin column in style 103.
            DataTable dt = Database.ExecuteTextDataTable(System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString,
            "select Distinct  totaluser,SecirityAns, " +
            " CompanyName,CompanyAddress,CompanyEmail,CompanyPhone,Domain,  totaluser as   Account_type ," +
            "convert(char(10),on_date,103) as on_date," +
            "convert(char(10),lastlogin,103) as lastlogin    ," +
             "CASE   " +
                "WHEN  Active  = 1 THEN 'Active' " +
                "when Active=0 then 'Block' " +
             "END  as Active,   " +
             " Isnull( ( select CompanyName   " +
                          "from  RealtimeBiometricsSupportList  " +
                          "where Partnerid=u.Partnerid),'NA') as PartnerCompany, " +
                          "Isnull( ( select Engineer1Mobile   " +
                          "from  RealtimeBiometricsSupportList  " +
                          "where Partnerid=u.Partnerid),'NA') as PartnerNO , remark   " +
             "from user_info u  where  Convert(char(10),CreateDate,112)  between '" +
              fromDate + "' and   '" + toDate + "'   and Active=1   order by On_Date  ");
            Grid1.DataSource = dt;
            Grid1.ShowHeaderWhenEmpty = true;
            Grid1.EmptyDataText = "No Data Found";
            Grid1.DataBind();
            Label1.Text = "Total Record :" + dt.Rows.Count;
            Label2.Text = "Get Account Expire List in Date Range : Total users " + Grid1.Rows.Count;

        }
        else
        {

            // Scoped version of the range query: it is identical except for the type1 clause built
            // from the session value.
            DataTable dt = Database.ExecuteTextDataTable(System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString,
            "select Distinct totaluser, SecirityAns, " +
            " CompanyName,CompanyAddress,CompanyEmail,CompanyPhone,Domain,  totaluser as   Account_type ," +
            "convert(char(10),on_date,103) as on_date, " +
            " convert(char(10),lastlogin,103) as  lastlogin," +
             "CASE   " +
                "WHEN  Active  = 1 THEN 'Active' " +
                "when Active=0 then 'Block' " +
             "END  as Active," +
              " Isnull( ( select CompanyName   " +
                           "from  RealtimeBiometricsSupportList  " +
                           "where Partnerid=u.Partnerid),'NA') as PartnerCompany, " +
                           "Isnull( ( select Engineer1Mobile   " +
                           "from  RealtimeBiometricsSupportList  " +
                           "where Partnerid=u.Partnerid),'NA') as PartnerNO  , remark   " +
             "from user_info u  where   type1='" +
              SqlText(Session["adminlogin"].ToString().Trim()) + "'  and  Convert(char(10),CreateDate,112)  between '" +
              fromDate + "' and   '" + toDate + "'  and Active=1  order by On_Date  ");
            Grid1.DataSource = dt;
            Grid1.ShowHeaderWhenEmpty = true;
            Grid1.EmptyDataText = "No Data Found";
            Grid1.DataBind();
            Label1.Text = "Total Record :" + dt.Rows.Count;
            Label2.Text = "Get Account Expire List in Date Range : Total users " + Grid1.Rows.Count;

        }

    }
    /// <summary>
    /// Sends Grid1 as an HTML table with an Excel content type and an attachment header, so the
    /// browser downloads GridViewExport.xls instead of showing the page.
    /// </summary>
    protected void btnExport_Click(object sender, EventArgs e)
    {

        // Clearing drops anything already buffered, so the file holds only the style block and the
        // grid markup.
        Response.Clear();
        Response.Buffer = true;
        Response.AddHeader("content-disposition",
         "attachment;filename=GridViewExport.xls");
        Response.Charset = "";
        Response.ContentType = "application/vnd.ms-excel";
        using (StringWriter sw = new StringWriter())
        {
            HtmlTextWriter hw = new HtmlTextWriter(sw);

            //To Export all pages
            Grid1.AllowPaging = false;

            string fromDate;
            string toDate;

            // Same dd/MM/yyyy parsing as Button1_Click, so empty or short date boxes make the
            // export throw.
            int year = Int32.Parse(txtfromdate.Text.Substring(6, 4));
            fromDate = SqlText(year.ToString() + txtfromdate.Text.Substring(3, 2) + txtfromdate.Text.Substring(0, 2));


            year = Int32.Parse(txttodate.Text.Substring(6, 4));
            toDate = SqlText(year.ToString() + txttodate.Text.Substring(3, 2) + txttodate.Text.Substring(0, 2));


            if (Session["adminlogin"].ToString() == "yes")
            {
                // Binds the range with the computed LastLogin column, as Binddata does, not the
                // stored lastlogin that Button1_Click shows. Paging was turned off above, so every
                // matching row is rendered.
                DataTable dt = Database.ExecuteTextDataTable(System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString,
                "select Distinct  totaluser,SecirityAns, " +
                " CompanyName,CompanyAddress,CompanyEmail,CompanyPhone,Domain,  totaluser as   Account_type ," +
                 "convert(char(10),on_date,103) as on_date," +
                "convert(char(10), DATEADD(MONTH, freesub_month , On_Date),103) as LastLogin," +
                 "CASE   " +
                    "WHEN  Active  = 1 THEN 'Active' " +
                    "when Active=0 then 'Block' " +
                 "END  as Active,   " +
                 " Isnull( ( select CompanyName   " +
                              "from  RealtimeBiometricsSupportList  " +
                              "where Partnerid=u.Partnerid),'NA') as PartnerCompany, " +
                              "Isnull( ( select Engineer1Mobile   " +
                              "from  RealtimeBiometricsSupportList  " +
                              "where Partnerid=u.Partnerid),'NA') as PartnerNO , remark   " +
                 "from user_info u  where  Convert(char(10),CreateDate,112)  between '" +
                  fromDate + "' and   '" + toDate + "'   and Active=1   order by On_Date  ");
                Grid1.DataSource = dt;
                Grid1.ShowHeaderWhenEmpty = true;
                Grid1.EmptyDataText = "No Data Found";
                Grid1.DataBind();
                Label1.Text = "Total Record :" + dt.Rows.Count;
                Label2.Text = "Get Account Expire List in Date Range : Total users " + Grid1.Rows.Count;

            }
            else
            {

                DataTable dt = Database.ExecuteTextDataTable(System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString,
                "select Distinct totaluser, SecirityAns, " +
                " CompanyName,CompanyAddress,CompanyEmail,CompanyPhone,Domain,  totaluser as   Account_type ," +
                 "convert(char(10),on_date,103) as on_date," +
                "convert(char(10), DATEADD(MONTH, freesub_month , On_Date),103) as LastLogin," +
                 "CASE   " +
                    "WHEN  Active  = 1 THEN 'Active' " +
                    "when Active=0 then 'Block' " +
                 "END  as Active," +
                  " Isnull( ( select CompanyName   " +
                               "from  RealtimeBiometricsSupportList  " +
                               "where Partnerid=u.Partnerid),'NA') as PartnerCompany, " +
                               "Isnull( ( select Engineer1Mobile   " +
                               "from  RealtimeBiometricsSupportList  " +
                               "where Partnerid=u.Partnerid),'NA') as PartnerNO  , remark   " +
                 "from user_info u  where   type1='" +
                  SqlText(Session["adminlogin"].ToString().Trim()) + "'  and  Convert(char(10),CreateDate,112)  between '" +
                  fromDate + "' and   '" + toDate + "'  and Active=1  order by On_Date  ");
                Grid1.DataSource = dt;
                Grid1.ShowHeaderWhenEmpty = true;
                Grid1.EmptyDataText = "No Data Found";
                Grid1.DataBind();
                Label1.Text = "Total Record :" + dt.Rows.Count;
                Label2.Text = "Get Account Expire List in Date Range : Total users " + Grid1.Rows.Count;

            }

            // Colours are set on each header cell and body cell so the rendered HTML carries them
            // inline, without the page's stylesheet.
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
                    // Even RowIndex values (0, 2, 4 and so on) take the alternating colour, and
                    // odd ones take the normal row colour.
                    if (row.RowIndex % 2 == 0)
                    {
                        cell.BackColor = Grid1.AlternatingRowStyle.BackColor;
                    }
                    else
                    {
                        cell.BackColor = Grid1.RowStyle.BackColor;
                    }
                    // The textmode class matches the rule in the style block written just before
                    // the grid; that rule is empty.
                    cell.CssClass = "textmode";
                }
            }

            // Rendering the grid outside the page's form depends on the empty
            // VerifyRenderingInServerForm override below.
            Grid1.RenderControl(hw);

            string style = @"<style> .textmode { } </style>";
            Response.Write(style);
            Response.Output.Write(sw.ToString());
            Response.Flush();
            // End stops the request right after the flush, so nothing from the normal page render
            // follows the grid in the download.
            Response.End();
        }

        Label2.Text = "Get Account Expire List in Date Range : Total users " + Grid1.Rows.Count;
       
    }
    /// <summary>
    /// Left empty so that calling RenderControl on Grid1 outside a server form does not throw.
    /// </summary>
    public override void VerifyRenderingInServerForm(Control control)
    {

    }
    /// <summary>
    /// Returns to the admin page.
    /// </summary>
    protected void Button3_Click(object sender, EventArgs e)
    {
        Response.Redirect("admin.aspx");
    }
    /// <summary>
    /// A range search like Button1_Click, with different columns. The full-access branch lists the
    /// raw Account_type column next to the alias of the same name, and the scoped branch lists
    /// lastlogin without formatting.
    /// </summary>
    protected void Button2_Click(object sender, EventArgs e)
    {
        string fromDate;
        string toDate;

        // Same fixed-position date parsing as Button1_Click, with the same failure on short or
        // non-numeric text.
        int year = Int32.Parse(txtfromdate.Text.Substring(6, 4));
        fromDate = SqlText(year.ToString() + txtfromdate.Text.Substring(3, 2) + txtfromdate.Text.Substring(0, 2));


        year = Int32.Parse(txttodate.Text.Substring(6, 4));
        toDate = SqlText(year.ToString() + txttodate.Text.Substring(3, 2) + txttodate.Text.Substring(0, 2));


       if (Session["adminlogin"].ToString() == "yes")
       {
           DataTable dt = Database.ExecuteTextDataTable(System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString,
           "select Distinct  totaluser,SecirityAns, " +
           " CompanyName,CompanyAddress,CompanyEmail,CompanyPhone,Domain,  totaluser as   Account_type ," +
           " convert(char(10),on_date,103) as on_date, " +
            " Account_type ," +
             "CASE   " +
                "WHEN  Active  = 1 THEN 'Active' " +
                "when Active=0 then 'Block' " +
             "END  as Active,   " +
             " Isnull( ( select CompanyName   " +
                          "from  RealtimeBiometricsSupportList  " +
                          "where Partnerid=u.Partnerid),'NA') as PartnerCompany, " +
                          "Isnull( ( select Engineer1Mobile   " +
                          "from  RealtimeBiometricsSupportList  " +
                          "where Partnerid=u.Partnerid),'NA') as PartnerNO , remark   " +
             "from user_info u  where  Convert(char(10),CreateDate,112)  between '" +
              fromDate + "' and   '" + toDate + "'   and Active=1   order by On_Date  ");
           Grid1.DataSource = dt;
           Grid1.ShowHeaderWhenEmpty = true;
           Grid1.EmptyDataText = "No Data Found";
           Grid1.DataBind();
           Label1.Text = "Total Record :" + dt.Rows.Count;
           Label2.Text = "Get Account Expire List in Date Range : Total users " + Grid1.Rows.Count;

       }
       else
       {
           DataTable dt = Database.ExecuteTextDataTable(System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString,
           "select Distinct totaluser, SecirityAns, " +
           " CompanyName,CompanyAddress,CompanyEmail,CompanyPhone,Domain,  totaluser as   Account_type ," +
           "convert(char(10),on_date,103) as on_date,  " +
            " lastlogin ," +
             "CASE   " +
                "WHEN  Active  = 1 THEN 'Active' " +
                "when Active=0 then 'Block' " +
             "END  as Active," +
              " Isnull( ( select CompanyName   " +
                           "from  RealtimeBiometricsSupportList  " +
                           "where Partnerid=u.Partnerid),'NA') as PartnerCompany, " +
                           "Isnull( ( select Engineer1Mobile   " +
                           "from  RealtimeBiometricsSupportList  " +
                           "where Partnerid=u.Partnerid),'NA') as PartnerNO  , remark   " +
             "from user_info u  where   type1='" +
              SqlText(Session["adminlogin"].ToString().Trim()) + "'  and  Convert(char(10),CreateDate,112)  between '" +
              fromDate + "' and   '" + toDate + "'  and Active=1  order by On_Date  ");
           Grid1.DataSource = dt;

           Grid1.ShowHeaderWhenEmpty = true;
           Grid1.EmptyDataText = "No Data Found";
           Grid1.DataBind();
           Label1.Text = "Total Record :" + dt.Rows.Count;
           Label2.Text = "Get Account Expire List in Date Range : Total users " + Grid1.Rows.Count;

       }
       Label2.Text = "Get Account Expire List in Date Range : Total users " + Grid1.Rows.Count;
         
    }
    /// <summary>
    /// Marks one account, chosen by domain, with Active=2, which removes it from every Active=1
    /// query on this page.
    /// </summary>
    protected void Button4_Click(object sender, EventArgs e)
    {
        // Full access adds no extra condition; any other admin gets a type1 clause, so only their
        // own rows can match.
        string scope = Session["adminlogin"].ToString() == "yes" ? "" : " and type1='" + SqlText(Session["adminlogin"].ToString().Trim()) + "'";
        // Corporate ids of one character or less after trimming are ignored, and no alert is shown
        // for them.
        if (TxtCorporateid.Text.Trim().Length > 1)
        {
            Database._WF_APPLICATION = System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
            try
            {
                if (TxtCorporateid.Text.Length > 0)
                {
                    // The domain and the scope clause are both built with quote doubling before
                    // being appended to the update text.
                    Database.ExecuteText(Database._WF_APPLICATION, "Update user_info set Active=2 where  domain= '" + SqlText(TxtCorporateid.Text.Trim()) + "' " + scope);
                }
            }
            catch (Exception)
            {
                // On failure this alert is registered and the handler returns before the success
                // message.
                Page.RegisterStartupScript("vv", "<script> alert('Account could not be deleted')</script>");
                return;
            }

            string script = "<script> alert('Account Deleted Successfully')</script>";
            Page.RegisterStartupScript("vv", script.ToString());
        }
    }
}
