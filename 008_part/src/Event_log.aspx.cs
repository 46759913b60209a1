/*
 * Shows today's rows of the insert_Erp_Log table in a grid, lets a signed-in user empty that
 * table, and exports the grid as a CSV download. Every path reads the connection string from
 * Session["con"] and passes SQL text to Database. Binddata is the single loader, called on first
 * load, after truncation and before export. A missing Session["uid"] sends the user to
 * Default.aspx, and both navigation buttons go to Welcome.aspx.
 */
using System;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data;
using System.Text;

public partial class Event_log : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // No caching, so the browser's back button does not show a stale log after leaving the
        // page or clearing it.
        Response.Cache.SetCacheability(System.Web.HttpCacheability.NoCache);
        if (!IsPostBack)
        {

            // This affects layout only: menutype "H" gives a full-width container and anything
            // else a fixed-width one, while the header class is the same either way.
            if (Database.menutype == "H")
            {
                designationlist.Attributes.Add("class", "container-fluid");
                cardheadergreen.Attributes.Add("class", "card-header card-header-warning card-header-green");
            }
            else
            {
                designationlist.Attributes.Add("class", "container");
                cardheadergreen.Attributes.Add("class", "card-header card-header-warning card-header-green");
            }
            // The sign-in check runs only on the first request, so a postback handler has to check
            // the session itself, as Btn_delete_Click does.
            if (Session["uid"] == null)
            {
                Response.Redirect("Default.aspx");
            }
            else
            {
                Binddata();
            }

        }
    }

    public void Binddata()
    {

        DataTable dt = null;
        try
        {
            // Style 112 renders on_date as yyyymmdd, so a text comparison against today's date in
            // the same format keeps rows from today onward, newest first.
            dt = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "  select * from  insert_Erp_Log where   CONVERT(char(10), on_date,112)>='" + DateTime.Now.ToString("yyyyMMdd") + "' order by on_date desc ");
          
        }
        catch (Exception)
        {
            // Any failure of the select is taken to mean the table does not exist. The table is
            // created with an identity id, a command name, error text and a timestamp, and the
            // same query runs again.
            Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "Create Table insert_Erp_Log(id int Identity(1,1),Command_Name Nvarchar(255),Error_Name Nvarchar(max),on_date datetime )");
            dt = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "  select * from  insert_Erp_Log where   CONVERT(char(10), on_date,112)>='" + DateTime.Now.ToString("yyyyMMdd") + "' order by on_date  desc");
        }
        // With no rows the grid is bound to null so it renders its empty-data text.
        if (dt.Rows.Count > 0)
        {
            Grid1.DataSource = dt;
            Grid1.DataBind();
        }
        else
        {
            dt = null;
            Grid1.DataSource = dt;
            Grid1.DataBind();
            Grid1.EmptyDataText = "There is no record";
        }
    }

    protected void BtnDel_Click(object sender, EventArgs e)
    {
        Response.Redirect("Welcome.aspx");
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        Response.Redirect("Welcome.aspx");
    }
    protected void Btn_delete_Click(object sender, EventArgs e)
    {
        if (Session["uid"] == null || Session["con"] == null)
        {
            Response.Redirect("Default.aspx");
            return;
        }
        // Truncate removes every row of every date, not only the ones shown, and resets the
        // identity. Rebinding afterwards shows the emptied grid.
        Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "Truncate table  insert_Erp_Log ");
        Binddata();
    }


    protected void BtnExport_Click(object sender, EventArgs e)
    {
        Response.Clear();
        Response.Buffer = true;
        Response.AddHeader("content-disposition",
         "attachment;filename=GridViewExport.csv");
        Response.Charset = "";
        Response.ContentType = "application/text";

        // Paging is switched off and the grid rebound, so Grid1.Rows holds every matching row and
        // not just the current page.
        Grid1.AllowPaging = false;
        Binddata();

        StringBuilder sb = new StringBuilder();
        // Each header text is followed by a comma, so the header line ends with a trailing comma.
        for (int k = 0; k < Grid1.Columns.Count; k++)
        {
            //add separator
            sb.Append(Grid1.Columns[k].HeaderText + ',');
        }
        //append new line
        sb.Append("\r\n");
        for (int i = 0; i < Grid1.Rows.Count; i++)
        {
            for (int k = 0; k < Grid1.Columns.Count; k++)
            {
                //add separator

                string cell = System.Web.HttpUtility.HtmlDecode(Grid1.Rows[i].Cells[k].Text.Replace("&nbsp;", "")).Replace(",", "");
                // Commas are already stripped from the cell, so only a quote or line break forces
                // quoting, with inner quotes doubled: He said "hi" becomes "He said ""hi""".
                sb.Append((cell.IndexOfAny(new[] { '"', '\r', '\n' }) < 0 ? cell : "\"" + cell.Replace("\"", "\"\"") + "\"") + ',');
            }
            //append new line
            sb.Append("\r\n");
        }
        Response.Output.Write(sb.ToString());
        Response.Flush();
        // End stops the page here, so none of the page's HTML is appended to the CSV.
        Response.End();

    }
}
