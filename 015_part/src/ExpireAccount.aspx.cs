/*
 * Lists accounts for an admin in a GridView by date range, and can export the same list as an
 * Excel download. Page_Load redirects requests that lack the adminlogin session value. On first
 * load, it copies page-color settings from the colors table into static fields of Database that
 * other pages read. Dates are typed as dd/MM/yyyy and turned into yyyyMMdd text, which is compared
 * as a string with on_date or CreateDate converted by SQL Server style 112. A session value of
 * "yes" sees every account; any other value limits the export and the creation-date list to rows
 * whose type1 equals it.
 */
using System;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.IO;

public partial class ExpireAccount : System.Web.UI.Page
{
    private static bool setConsoleColor;

    /// <summary>
    /// Does nothing unless CheckCanSetConsoleColor has first set the flag, which starts false.
    /// </summary>
    private static void SetConsoleColor(ConsoleColor color)
    {
        if (setConsoleColor)
        {
            Console.ForegroundColor = color;
        }
    }

    /// <summary>
    /// Setting the color throws when no usable console exists; the catch turns that into false.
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

    protected void Page_Load(object sender, EventArgs e)
    {
        Database._WF_APPLICATION = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
        Database._WF_APPLICATION = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;

        // Redirect ends the response, so a request without a session never reaches the first-load
        // block.
        if (Session["adminlogin"] == null)
        {
            Response.Redirect("default.aspx");
        }
        if (!IsPostBack)
        {
            Database.domain = ConfigurationManager.ConnectionStrings["domain"].ConnectionString;
            lblcompany.Text = ConfigurationManager.ConnectionStrings["CompanyName"].ConnectionString;
            // The first row of colors sets the menu type and the CSS class. The card and icon
            // classes are taken from it only when color_tpe has more than 5 characters after
            // trimming; otherwise fixed defaults are used.
            DataTable dt = Database.ExecuteTextDataTable(Database._WF_APPLICATION, "select * from colors");
            if (dt.Rows.Count > 0)
            {
                Database.menutype = dt.Rows[0]["Menutype"].ToString();
                Database.colorcss = dt.Rows[0]["colorcode"].ToString();
                if (dt.Rows[0]["color_tpe"].ToString().Trim().Length > 5)
                {
                    Database.color_tpe = dt.Rows[0]["color_tpe"].ToString();
                    Database.color_te = dt.Rows[0]["color_te"].ToString();
                    Database.color_tae = dt.Rows[0]["color_tae"].ToString();
                    Database.color_tle = dt.Rows[0]["color_tle"].ToString();
                    Database.color_icon_tpe = dt.Rows[0]["color_icon_tpe"].ToString();
                    Database.color_icon_te = dt.Rows[0]["color_icon_te"].ToString();
                    Database.color_icon_tae = dt.Rows[0]["color_icon_tae"].ToString();
                    Database.color_icon_tle = dt.Rows[0]["color_icon_tle"].ToString();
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
            // Runs even when colors returns no rows, using whatever Database.colorcss already
            // holds.
            main123.Attributes.Add("class", Database.colorcss);
            Binddata();
        }
    }

    
    private void Binddata()
    {
        
    }
    /// <summary>
    /// Lists accounts whose on_date falls in the entered range shifted back one year; no type1
    /// filter is applied here, whatever the session holds.
    /// </summary>
    protected void Button1_Click(object sender, EventArgs e)
    {
        int year;
        // For dd/MM/yyyy input the result is (yyyy-1)MMdd, eight digits in style 112 order. A day
        // that exists only in leap years stays as text and raises no error, because the comparison
        // is on strings.
        year = int.Parse(txtfromdate.Text.Substring(6, 4)) - 1;

        string fromdate = year.ToString() + txtfromdate.Text.Substring(3, 2) + txtfromdate.Text.Substring(0, 2);
        year = int.Parse(txttodate.Text.Substring(6, 4)) - 1;

        string todate = year.ToString() + txttodate.Text.Substring(3, 2) + txttodate.Text.Substring(0, 2);
      
            // between on eight-digit strings orders rows like the dates they spell, because year,
            // month and day are fixed-width and in that order.
            DataTable dt = Database.ExecuteTextDataTable(ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString, "select Distinct CompanyName,CompanyAddress,CompanyEmail,CompanyPhone,Domain,   totaluser   as  Account_type ,convert(char(10),on_date,103) as on_date,convert(char(10),LastLogin,103) as LastLogin,CASE WHEN  Active  = 1 THEN 'Active' when Active=0 then 'Block' END  as Active , '0' as TotalUsers  from user_info  where  convert(char(10),on_date,112) between '" + SqlText(fromdate) + "' and '" + SqlText(todate) + "'      order by on_date Desc");
            Grid1.DataSource = dt;

            Grid1.ShowHeaderWhenEmpty = true;
            Grid1.EmptyDataText = "No Data Found";
            Grid1.DataBind();
            Label1.Text = "Total Record :" + dt.Rows.Count.ToString();
        
        // With paging on, Grid1.Rows counts only the current page, so this can differ from the
        // total in Label1.
        Label2.Text = "Get Account Expire List in Date Range : Total users " + Grid1.Rows.Count.ToString();
    }
    /// <summary>
    /// Rebuilds the list as an .xls download: the grid is rebound with paging off, its colors are
    /// copied into each cell, and it is rendered to HTML and written as the response body.
    /// </summary>
    protected void btnExport_Click(object sender, EventArgs e)
    {
        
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


            int year;
        year = int.Parse(txtfromdate.Text.Substring(6, 4)) - 1;

        string fromdate = year.ToString() + txtfromdate.Text.Substring(3, 2) + txtfromdate.Text.Substring(0, 2);
        year = int.Parse(txttodate.Text.Substring(6, 4)) - 1;

        string todate = year.ToString() + txttodate.Text.Substring(3, 2) + txttodate.Text.Substring(0, 2);
            

            string constr = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;

            
                DataTable dt = null;
            
                // Session["adminlogin"] must be non-null here, or ToString throws; "yes" sees all
                // accounts, while any other value adds a type1 match on the session value.
                if(Session["adminlogin"].ToString()=="yes")
                {
                    dt = Database.ExecuteTextDataTable(constr, "select Distinct CompanyName,CompanyAddress,CompanyEmail,CompanyPhone,Domain,   totaluser   as  Account_type ,convert(char(10),on_date,103) as on_date,convert(char(10),LastLogin,103) as LastLogin,CASE WHEN  Active  = 1 THEN 'Active' when Active=0 then 'Block' END  as Active , '0' as TotalUsers  from user_info  where  convert(char(10),on_date,112) between '" + SqlText(fromdate) + "' and '" + SqlText(todate) + "'      order by on_date Desc");
                }
                else
                {

                    dt = Database.ExecuteTextDataTable(constr, "select Distinct CompanyName,CompanyAddress,CompanyEmail,CompanyPhone,Domain,   totaluser   as  Account_type ,convert(char(10),on_date,103) as on_date,convert(char(10),LastLogin,103) as LastLogin,CASE WHEN  Active  = 1 THEN 'Active' when Active=0 then 'Block' END  as Active , '0' as TotalUsers  from user_info  where  convert(char(10),on_date,112) between '" + SqlText(fromdate) + "' and '" + SqlText(todate) + "' and  type1='" + SqlText(Session["adminlogin"].ToString().Trim()) + "'     order by on_date Desc");
                }
               
                Grid1.DataSource = dt;
               
                Grid1.ShowHeaderWhenEmpty = true;
                Grid1.EmptyDataText = "No Data Found";
                Grid1.DataBind();
                Label1.Text = "Total Record :" + dt.Rows.Count.ToString();
           


            // Style colors are copied onto every header and data cell so that they appear in the
            // exported HTML, which brings no stylesheet for the grid.
            Grid1.HeaderRow.BackColor = System.Drawing.Color.White;
            foreach (TableCell cell in Grid1.HeaderRow.Cells)
            {
                cell.BackColor = Grid1.HeaderStyle.BackColor;
            }
            foreach (GridViewRow row in Grid1.Rows)
            {
                row.BackColor = System.Drawing.Color.White;
                foreach (TableCell cell in row.Cells)
                {
                    if (row.RowIndex % 2 == 0)
                    {
                        cell.BackColor = Grid1.AlternatingRowStyle.BackColor;
                    }
                    else
                    {
                        cell.BackColor = Grid1.RowStyle.BackColor;
                    }
                    cell.CssClass = "textmode";
                }
            }

            // Rendering the grid outside the page's own render relies on the empty
            // VerifyRenderingInServerForm override.
            Grid1.RenderControl(hw);

            string style = @"<style> .textmode { } </style>";
            Response.Write(style);
            Response.Output.Write(sw.ToString());
            Response.Flush();
            // End stops the request after the flush, so nothing later in this method changes the
            // download.
            Response.End();
        }
        Label2.Text = "Get Account Expire List in Date Range : Total users " + Grid1.Rows.Count.ToString();
    }
    /// <summary>
    /// Empty override that skips the base check, which would otherwise throw when btnExport_Click
    /// renders Grid1 outside a server form.
    /// </summary>
    public override void VerifyRenderingInServerForm(Control control)
    {
    }
    protected void Button3_Click(object sender, EventArgs e)
    {
        Response.Redirect("admin.aspx");
    }
    /// <summary>
    /// Lists accounts created in the entered range, without the one-year shift. int.Parse of a
    /// four-digit year keeps its digits, so dd/MM/yyyy still becomes yyyyMMdd. Sessions other than
    /// "yes" see only rows whose type1 equals the session value.
    /// </summary>
    protected void Button2_Click(object sender, EventArgs e)
    {
        if (Session["adminlogin"].ToString() == "yes")
        {
            string fromdate = int.Parse(txtfromdate.Text.Substring(6, 4)).ToString() + txtfromdate.Text.Substring(3, 2) + txtfromdate.Text.Substring(0, 2);
            string todate = int.Parse(txttodate.Text.Substring(6, 4)).ToString() + txttodate.Text.Substring(3, 2) + txttodate.Text.Substring(0, 2);
            DataTable dt = Database.ExecuteTextDataTable(ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString, "select   CompanyName,CompanyAddress,CompanyEmail,CompanyPhone,Domain,convert(char(10),CreateDate,103) as on_date  from user_info  where  convert(char(10),CreateDate,112) between '" + SqlText(fromdate) + "' and '" + SqlText(todate) + "'      order by on_date Desc");
            Grid1.DataSource = dt;

            Grid1.ShowHeaderWhenEmpty = true;
            Grid1.EmptyDataText = "No Data Found";
            Grid1.DataBind();
            Label1.Text = "Total Record :" + dt.Rows.Count.ToString();
        }
        else
        {
            string fromdate = int.Parse(txtfromdate.Text.Substring(6, 4)).ToString() + txtfromdate.Text.Substring(3, 2) + txtfromdate.Text.Substring(0, 2);
            string todate = int.Parse(txttodate.Text.Substring(6, 4)).ToString() + txttodate.Text.Substring(3, 2) + txttodate.Text.Substring(0, 2);
            DataTable dt = Database.ExecuteTextDataTable(ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString, "select   CompanyName,CompanyAddress,CompanyEmail,CompanyPhone,Domain,convert(char(10),CreateDate,103) as on_date  from user_info  where  convert(char(10),CreateDate,112) between '" + SqlText(fromdate) + "' and '" + SqlText(todate) + "' and   type1='"+SqlText(Session["adminlogin"].ToString().Trim())+"'    order by on_date Desc");
            Grid1.DataSource = dt;

            Grid1.ShowHeaderWhenEmpty = true;
            Grid1.EmptyDataText = "No Data Found";
            Grid1.DataBind();
            Label1.Text = "Total Record :" + dt.Rows.Count.ToString();
          
        }
        Label2.Text = "Get Account Expire List in Date Range : Total users " + Grid1.Rows.Count.ToString();
    }

    /// <summary>
    /// Same quote doubling as in Account: each single quote becomes two, and null gives an empty
    /// string.
    /// </summary>
    private static string SqlText(string value)
    {
        return value == null ? "" : value.Replace("'", "''");
    }
}
