/*
 * Lists SQL Server backup files kept in the site's Downloads folder and, on request, backs up the
 * application database into that folder. The first page load fills the list box with the .Bak file
 * names. The backup handler takes the database name from the connection string's catalog, runs a
 * BACKUP DATABASE statement, then refreshes the same list. Failures show an alert with the
 * exception text, and completion shows a confirmation alert. A second button redirects to the
 * welcome page.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Windows;
using System.Data.SqlClient;
using System.IO;
using System.Net.Sockets;
using System.Web.UI.WebControls.WebParts;
using System.Security.Cryptography;

public partial class backupdb : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Fill the list only on the first request; after a backup, the click handler refreshes it.
        if (!IsPostBack)
        {
            System.IO.DirectoryInfo di = new DirectoryInfo(Server.MapPath("~/Downloads"));

            System.IO.FileInfo[] rgFiles = di.GetFiles("*.Bak");


            ListBox1.Items.Clear();
            foreach (FileInfo fi in rgFiles)
            {
                ListBox1.Items.Add(fi.Name);

            }

        }
    }
    protected void Atbadd_Click(object sender, EventArgs e)
    {
        string day = DateTime.Now.DayOfWeek.ToString();

        SqlConnectionStringBuilder build = new SqlConnectionStringBuilder(Database._WF_APPLICATION.ToString());
        string dbname = build.InitialCatalog; //<-- get database name 

        if (dbname != null)
        {

            try
            {
                string downloadsPath = Server.MapPath("~/Downloads");

                if (!System.IO.Directory.Exists(downloadsPath.ToString()))
                {
                    System.IO.Directory.CreateDirectory(downloadsPath.ToString());
                }

                string _path = downloadsPath.ToString()+ "\\";              
                // The name is the catalog plus a timestamp down to the second, so each backup gets
                // its own file.
                string backupName = dbname + DateTime.Now.ToString("dd_MMM_yyyy_HH_mm_ss");

                // Brackets are doubled inside the identifier and single quotes inside the path
                // literal, keeping both within their quoting. SQL Server itself writes the file,
                // so its service must be able to reach this path.
                string query = "backup database [" + dbname.Replace("]", "]]") + "] to disk='" + (_path + "\\" + backupName + ".Bak").Replace("'", "''") + "'";
                Database.ExecuteTextDataTable(Database._WF_APPLICATION, query);

                // Reloads the list so the new file appears; a listing failure here still ends in
                // the completion alert.
                try
                {
                    System.IO.DirectoryInfo di = new DirectoryInfo(Server.MapPath("~/Downloads"));

                    System.IO.FileInfo[] rgFiles = di.GetFiles("*.Bak");


                    ListBox1.Items.Clear();
                    foreach (FileInfo fi in rgFiles)
                    {
                        ListBox1.Items.Add(fi.Name);

                    }

                }
                catch (Exception)
                {

                }
            }

            catch (Exception ex)
            {
                // Encoding escapes the quotes and newlines in the exception text so it fits the
                // single-quoted alert. Returning skips the completion alert.
                string errorScript = "<script> alert('Message: " + HttpUtility.JavaScriptStringEncode(ex.ToString()) + "')</script>";
                Page.RegisterStartupScript("vv", errorScript);
                return;
            }
        }

        string doneScript = "<script> alert('Message: Back up complete ')</script>";
        Page.RegisterStartupScript("vv", doneScript.ToString());
        return;
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        Response.Redirect("welcome.aspx");
 
    }
}
