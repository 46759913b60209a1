/*
 * Runs an admin dashboard page that requires an adminlogin session value. On first load it adds
 * optional theme columns to the colors table, ignoring any failure. It then copies the first
 * colors row into static Database fields and fills summary counts of distinct domains from
 * User_info. Button1_Click and btnExport_Click run the same date-ranged User_info query, one to
 * display it in Grid1 and one to stream it as an Excel download. The static Database fields are
 * shared by every request in the application, so the menu and colour handlers change the look for
 * all users, not just the current one.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Net.Mail;
using System.Net.Sockets;
using System.Configuration;
using System.Data.SqlClient;
using System.Data;
using System.IO;

public partial class Admin_User : System.Web.UI.Page
{
    /// <summary>
    /// Stays false until CheckCanSetConsoleColor succeeds, so SetConsoleColor does nothing unless
    /// that probe has run first.
    /// </summary>
    private static Boolean setConsoleColor;

    private static void SetConsoleColor(ConsoleColor color)
    {
        if (setConsoleColor)
        {
            Console.ForegroundColor = color;
        }
    }
    /// <summary>
    /// Probes whether a console is attached by setting and resetting the colour; any exception
    /// leaves the flag false.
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
       
    
    protected void Button1_Click(object sender, EventArgs e)
    {
        // Expects dd/MM/yyyy text and builds a yyyyMMdd key with the year reduced by one, so
        // 15/03/2024 becomes 20230315. Text shorter than ten characters throws
        // ArgumentOutOfRangeException, and a non-numeric year throws FormatException.
        string formDate = ((int.Parse(txtfromdate.Text.Substring(6, 4))) - 1).ToString() + txtfromdate.Text.Substring(3, 2) + txtfromdate.Text.Substring(0, 2);
        string toDate = ((int.Parse(txttodate.Text.Substring(6, 4))) - 1).ToString() + txttodate.Text.Substring(3, 2) + txttodate.Text.Substring(0, 2);
        // The on_date column is converted with style 112 (yyyymmdd), so the between test is a
        // string comparison of date keys. Account_type values 0 to 6 map to plan labels, and any
        // other value yields NULL. Style 103 formats the dates for display as dd/mm/yyyy.
        DataTable datatable3 = Database.ExecuteTextDataTable(ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString, "select Distinct CompanyName,CompanyAddress,CompanyEmail,CompanyPhone,Domain,  CASE WHEN Account_type = 0 THEN 'Free User' WHEN Account_type = 1 THEN '50 User' WHEN Account_type = 2 THEN'100 User' WHEN Account_type = 3 THEN'150 User' when Account_type = 4 THEN '250 User' when Account_type = 5 THEN '500 User'  when Account_type =6 THEN '1000 User' END  as  Account_type ,convert(char(10),on_date,103) as on_date,convert(char(10),LastLogin,103) as LastLogin,CASE WHEN  Active  = 1 THEN 'Active' when Active=0 then 'Block' END  as Active , '0' as TotalUsers  from user_info  where  convert(char(10),on_date,112) between '" + formDate.Replace("'", "''") + "' and '" + toDate.Replace("'", "''") + "'     order by on_date Desc");


        Grid1.DataSource = datatable3;
        Grid1.ShowHeaderWhenEmpty = true;
        Grid1.EmptyDataText = "No Data Found";
        Grid1.DataBind();
        Label1.Text = "Total Record :" + datatable3.Rows.Count.ToString();

    }
    /// <summary>
    /// Re-queries the data instead of reusing the grid, so the export depends on the date boxes
    /// still holding valid text on this postback.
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
            string formDate; string toDate;
            formDate = ((int.Parse(txtfromdate.Text.Substring(6, 4))) - 1).ToString() + txtfromdate.Text.Substring(3, 2) + txtfromdate.Text.Substring(0, 2);
            toDate = ((int.Parse(txttodate.Text.Substring(6, 4))) - 1).ToString() + txttodate.Text.Substring(3, 2) + txttodate.Text.Substring(0, 2);
            DataTable datatable3 = Database.ExecuteTextDataTable(ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString, "select Distinct CompanyName,CompanyAddress,CompanyEmail,CompanyPhone,Domain,  CASE WHEN Account_type = 0 THEN 'Free User' WHEN Account_type = 1 THEN '50 User' WHEN Account_type = 2 THEN'100 User' WHEN Account_type = 3 THEN'150 User' when Account_type = 4 THEN '250 User' when Account_type = 5 THEN '500 User'  when Account_type =6 THEN '1000 User' END  as  Account_type ,convert(char(10),on_date,103) as on_date,convert(char(10),LastLogin,103) as LastLogin,CASE WHEN  Active  = 1 THEN 'Active' when Active=0 then 'Block' END  as Active , '0' as TotalUsers  from user_info  where  convert(char(10),on_date,112) between '" + formDate.Replace("'", "''") + "' and '" + toDate.Replace("'", "''") + "'     order by on_date Desc");


            Grid1.DataSource = datatable3;
            Grid1.ShowHeaderWhenEmpty = true;
            Grid1.EmptyDataText = "No Data Found";
            Grid1.DataBind();
            //Change the Header Row back to white color
            Grid1.HeaderRow.BackColor = System.Drawing.Color.White;

            //Applying stlye to gridview header cells
            foreach (TableCell tableCell in Grid1.HeaderRow.Cells)
            {
                tableCell.BackColor = Grid1.HeaderStyle.BackColor;
            }
            foreach (GridViewRow gridViewRow in Grid1.Rows)
            {
                gridViewRow.BackColor = System.Drawing.Color.White;
                foreach (TableCell gridViewRowTableCell in gridViewRow.Cells)
                {
                    // Rows with an even index take the alternating colour and odd rows take the
                    // normal colour, so the first data row (index 0) uses AlternatingRowStyle.
                    if (gridViewRow.RowIndex % 2 == 0)
                    {
                        gridViewRowTableCell.BackColor = Grid1.AlternatingRowStyle.BackColor;
                    }
                    else
                    {
                        gridViewRowTableCell.BackColor = Grid1.RowStyle.BackColor;
                    }
                    gridViewRowTableCell.CssClass = "textmode";
                }
            }

            Grid1.RenderControl(hw);

            string style = @"<style> .textmode { } </style>";
            Response.Write(style);
            Response.Output.Write(sw.ToString());
            Response.Flush();
            // Response.End stops the rest of the page from rendering after the grid HTML, so the
            // download holds only the style block and the table.
            Response.End();
        }
    }
    /// <summary>
    /// An empty override removes the base check that throws when a control renders outside a
    /// server-side form; Grid1.RenderControl in btnExport_Click relies on this.
    /// </summary>
    public override void VerifyRenderingInServerForm(Control control)
    {
    }

    protected void Page_Load(object sender, EventArgs e)
    {

        
        Database._WF_APPLICATION = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;

        Database._WF_APPLICATION = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
        // This check runs on every request, including postbacks, before any data is loaded.
        if (Session["adminlogin"] == null)
        {
            Response.Redirect("default.aspx");
        }
        if (!IsPostBack)
        {
            Database.domain = ConfigurationManager.ConnectionStrings["domain"].ConnectionString;
            lblcompany.Text = ConfigurationManager.ConnectionStrings["CompanyName"].ConnectionString;
            // After the columns have been added once, later ALTER statements fail, and the empty
            // catch lets the page keep loading.
            try
            {
                Database.ExecuteText(Database._WF_APPLICATION, "Alter table  colors Add color_tpe varchar(250), color_te  varchar(250),color_tae varchar(250), color_tle  varchar(250),color_icon_tpe varchar(250),color_icon_te varchar(250),color_icon_tae varchar(250), color_icon_tle varchar(250)");
            }
            catch (Exception ex)
            {
                
            }
            DataTable colorRows = Database.ExecuteTextDataTable(Database._WF_APPLICATION, "select * from colors");
            // Only the first colors row is used. The colour columns read below must exist, which
            // the ALTER step above ensures.
            if (colorRows.Rows.Count > 0)
            {
                Database.menutype = colorRows.Rows[0]["Menutype"].ToString();
                Database.colorcss=colorRows.Rows[0]["colorcode"].ToString();

                // A stored value of five characters or fewer, including empty or NULL, falls back
                // to the default card classes for all eight fields.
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

            txtTotalPresentEmployees.Text = "Total Acount";
            txtTotalEmployees.Text = "Regular User";
            txtTotalAbsentEmployees.Text = "Not Regular User";
            txtTotalLateEmployees.Text = "Account Expired";
            txtBlockList.Text = "Block Account";


            txtViewDetails1.Text = "View Details";
            txtViewDetails2.Text = "View Details";
            txtViewDetails3.Text = "View Details";
           
            Binddata();
        }


    }

    /// <summary>
    /// Returns a fixed "0"; Binddata shows it and then replaces it with the expiry count if that
    /// query succeeds.
    /// </summary>
    public string expireAccount()
    {
        return "0";
    }
    protected void btnVertical_Click(object sender, EventArgs e)
    {
        Database.menutype = "V";
        // Updates every colors row, and the static field changes the menu type for all sessions at
        // once.
        Database.ExecuteText(Database._WF_APPLICATION, "update colors set Menutype='V' ");

    }
    protected void btnHorzental_Click(object sender, EventArgs e)
    {
        Database.ExecuteText(Database._WF_APPLICATION, "update colors set Menutype='H' ");
        Database.menutype = "H";
    }
    protected void LinkButton1_Click(object sender, EventArgs e)
    {
        Response.Redirect("GenrateErrorSift.aspx");
    }

    protected void cbocolor_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Writes whatever Database.colorcss currently holds into every colors row; nothing in this
        // handler reads the dropdown's selection.
        Database.ExecuteTextDataTable(Database._WF_APPLICATION, "Update colors set colorcode='" + Database.colorcss + "'");
    }
    void Binddata()
    {
        // Each count has its own try block, so one failing query leaves only its label unchanged
        // and the others still fill in.
        try
        {
            DataTable dt = Database.ExecuteTextDataTable(Database._WF_APPLICATION,
               " select Distinct Domain  from  User_info ");
            LblPresent.Text = dt.Rows.Count.ToString();
        }
        catch (Exception ex)
        {
        }
        try
        {
            DateTime today = DateTime.Now;
            DateTime fifteenDaysAgo = today.AddDays(-15);
            // fifteenDaysAgo minus 30 days gives a window from 45 days ago through today, compared
            // as yyyyMMdd strings against lastlogin.
            string regularQuery = "select  Distinct domain from    User_info  where CONVERT(char(10),lastlogin,112) between '" + fifteenDaysAgo.AddDays(-30).ToString("yyyyMMdd") + "' and '" + today.ToString("yyyyMMdd") + "'  ";

            DataTable regularAccounts = Database.ExecuteTextDataTable(Database._WF_APPLICATION, regularQuery);
            lbltotalemp.Text = regularAccounts.Rows.Count.ToString();

            // Counts distinct domains of active users whose id has no login in the last 35 days
            // (15 plus 20). A domain can appear in both this count and the regular count.
            string sqlquery = "select  Distinct domain from    User_info    where  id not in(select  Distinct id from    User_info  where CONVERT(char(10),lastlogin,112) between '" + fifteenDaysAgo.AddDays(-20).ToString("yyyyMMdd") + "' and '" + today.ToString("yyyyMMdd") + "' )  and active=1";

            DataTable irregularAccounts = Database.ExecuteTextDataTable(Database._WF_APPLICATION, sqlquery);
            LblAbsent.Text = irregularAccounts.Rows.Count.ToString();

            LblLAteArrival.Text = expireAccount();
        }
        catch (Exception ex)
        {
        }


        try
        {
            DateTime dateExpire = DateTime.Now;

           

            // Counts domains with any user whose on_date is at least 365 days before today.
            string sqlquery3 = "select  Distinct domain from    User_info  where CONVERT(char(10),on_date,112) <= '" + dateExpire.AddDays(-365).ToString("yyyyMMdd") + "'  ";

            DataTable datatable3 = Database.ExecuteTextDataTable(Database._WF_APPLICATION, sqlquery3);
            LblLAteArrival.Text = datatable3.Rows.Count.ToString();
        }
        catch (Exception r)
        {
        }
        try
        {
            DataTable blockedAccounts = Database.ExecuteTextDataTable(Database._WF_APPLICATION,
                " select Distinct Domain  from  User_info where     Active=0");
            lblblockuser.Text = blockedAccounts.Rows.Count.ToString();
        }
        catch (Exception ex)
        {
        }

        try
        {
            DataTable newAccounts = Database.ExecuteTextDataTable(Database._WF_APPLICATION,
                " select Distinct Domain  from  User_info where    convert(char(10), createdate,112)='"+DateTime.Now.ToString("yyyyMMdd")+"'");
            Label6.Text = newAccounts.Rows.Count.ToString();
        }
        catch (Exception ex)
        {
        }


    }

    protected void txtViewDetails1_Click(object sender, EventArgs e)
    {


    }
    protected void Grid1_RowEditing1(object sender, GridViewEditEventArgs e)
    { }

    protected void txtViewDetails4_Click(object sender, EventArgs e)
    {

    }
}
