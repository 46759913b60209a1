/*
 * Admin page for a six-tier price table: each tier pairs a user-count label with an amount. On the
 * first load it requires an admin session, creates the backing tables if it can, and fills the
 * twelve text boxes from the first stored row. The save handler checks every box in order and
 * stops at the first empty one with a browser alert. It then swaps the stored row for a new one
 * inside a transaction, so the table is meant to hold one row at a time. Both handlers read the
 * connection string that Page_Load stores in Database._WF_APPLICATION.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class Admin_ManagePriceCollection : System.Web.UI.Page
{
    /// <summary>
    /// Set by CheckCanSetConsoleColor to show whether Console.ForegroundColor can be written;
    /// SetConsoleColor reads it and does nothing while it is false.
    /// </summary>
    private static bool setConsoleColor;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Both handlers connect through this static field, so it must be set before any database
        // call on every request, postbacks included.
        Database._WF_APPLICATION = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
        Database._WF_APPLICATION = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;

        if (!IsPostBack)
        {
            

            // Response.Redirect(string) ends the response, so none of the table setup or loading
            // below runs for a request with no admin session.
            if (Session["adminlogin"] == null)
            {
                Response.Redirect("default.aspx");
            }

            DataTable priceRows;

           try
           {
               // Amount1–Amount4 are NOT NULL and Amount5–Amount6 allow NULL; numeric(10,2) holds
               // up to eight digits before the point and two after. The column order here is what
               // the save handler's column-less INSERT depends on.
               string createPriceCollectionTable = "CREATE TABLE [dbo].[Mst_PriceCollectionManage](" +
	"\t[id] [int] IDENTITY(1,1) NOT NULL," +
	"\t[UserDefine1] varchar(100) null,"+
	"\t[Amount1] [numeric](10, 2) NOT NULL,"+
	"\t[UserDefine2] varchar(100) null," +
	"\t[Amount2] [numeric](10, 2) NOT NULL," +
	"\t[UserDefine3] varchar(100) null," +
	"\t[Amount3] [numeric](10, 2) NOT NULL," +
	"\t[UserDefine4] varchar(100) null," +
	"\t[Amount4] [numeric](10, 2) NOT NULL,"+
	"\t[UserDefine5] varchar(100) null,"+
	"\t[Amount5] [numeric](10, 2) NULL,"+
	"\t[UserDefine6] varchar(100) null,"+
	"\t[Amount6] [numeric](10, 2) NULL"+
	"\t)";

               

               // Once the table exists, the CREATE fails and the empty catch ignores it, so this
               // runs harmlessly on every first load.
               Database.ExecuteTextDataTable(Database._WF_APPLICATION,createPriceCollectionTable);
           }
           catch (Exception)
           {
           }
           // Any failure of this CREATE is ignored in the same way; nothing else in this page
           // reads or writes Mst_CloudPrice.
           try
           {

               string createCloudPriceTable = "Create table Mst_CloudPrice(id int Identity(1,1), Total_User int,Amount int,User_Des Nvarchar(255),Gst int,reamrk1 Nvarchar(10)))";

               Database.ExecuteTextDataTable(Database._WF_APPLICATION, createCloudPriceTable);
           }
           catch (Exception)
           {
           }
           priceRows = Database.ExecuteTextDataTable(Database._WF_APPLICATION, "SELECT [id],[UserDefine1],[Amount1],[UserDefine2],[Amount2],[UserDefine3],[Amount3],[UserDefine4],[Amount4],[UserDefine5],[Amount5],[UserDefine6],[Amount6] FROM [dbo].[Mst_PriceCollectionManage]");

           // Only row 0 is read because the save handler deletes all rows before inserting one.
           // With an empty table every box stays blank, e.g. on first use.
           if (priceRows.Rows.Count > 0)
           {
               txtDefineUserCount1.Text = priceRows.Rows[0]["UserDefine1"].ToString();
               txtDefineUserCount2.Text = priceRows.Rows[0]["UserDefine2"].ToString();
               txtDefineUserCount3.Text = priceRows.Rows[0]["UserDefine3"].ToString();
               txtDefineUserCount4.Text = priceRows.Rows[0]["UserDefine4"].ToString();
               txtDefineUserCount5.Text = priceRows.Rows[0]["UserDefine5"].ToString();
               txtDefineUserCount6.Text = priceRows.Rows[0]["UserDefine6"].ToString();



               // A numeric(10,2) value shows with two decimals, e.g. 150 is stored and shown as
               // "150.00".
               txtPrice1.Text = priceRows.Rows[0]["Amount1"].ToString();
               txtPrice2.Text = priceRows.Rows[0]["Amount2"].ToString();
               txtPrice3.Text = priceRows.Rows[0]["Amount3"].ToString();
               txtPrice4.Text = priceRows.Rows[0]["Amount4"].ToString();
               txtPrice5.Text = priceRows.Rows[0]["Amount5"].ToString();
               txtPrice6.Text = priceRows.Rows[0]["Amount6"].ToString();

           }




        }
    }

    /// <summary>
    /// Returns the fixed string "0" regardless of any state.
    /// </summary>
    public string expireAccount()
    {
        return "0";
    }
    protected void btnVertical_Click(object sender, EventArgs e)
    {

    }

    protected void LinkButton1_Click(object sender, EventArgs e)
    {
        // Sends the browser to another page; nothing is saved.
        Response.Redirect("GenrateErrorSift.aspx");
    }
    protected void cbocolor_SelectedIndexChanged(object sender, EventArgs e)
    {
    }

    private void Binddata()
    {
    }
    protected void txtViewDetails1_Click(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Writes a colour and resets it once; if the console refuses the write, the catch records
    /// false instead of letting the exception escape.
    /// </summary>
    static void CheckCanSetConsoleColor()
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
    /// Changes the colour only when the earlier probe succeeded.
    /// </summary>
    static void SetConsoleColor(ConsoleColor color)
    {
        if (setConsoleColor) 
        {
            Console.ForegroundColor = color;
        }
    }

    protected void Grid1_RowEditing1(object sender, GridViewEditEventArgs e)
    {
    }


    protected void Button2_Click(object sender, EventArgs e)
    {
        // A postback can outlive the session, so the admin check is repeated here and the return
        // stops the save if the redirect does not end the request.
        if (Session["adminlogin"] == null)
        {
            Response.Redirect("default.aspx");
            return;
        }
        // The six label boxes are checked in order, then the six price boxes; the first empty one
        // gets the alert and focus, so at most one script is registered under the key "vv" per
        // click. Whitespace-only input counts as empty.
        if (txtDefineUserCount1.Text.Trim() == "")
        {
            string script = "<script> alert('Define User First')</script>";

            Page.RegisterStartupScript("vv", script.ToString());
            txtDefineUserCount1.Focus();
            return;
        }

        if (txtDefineUserCount2.Text.Trim() == "")
        {
            string script = "<script> alert('Define User First')</script>";

            Page.RegisterStartupScript("vv", script.ToString());
            txtDefineUserCount2.Focus();
            return;
        }

        if (txtDefineUserCount3.Text.Trim() == "")
        {
            string script = "<script> alert('Define User First')</script>";

            Page.RegisterStartupScript("vv", script.ToString());
            txtDefineUserCount3.Focus();
            return;
        }

        if (txtDefineUserCount4.Text.Trim() == "")
        {
            string script = "<script> alert('Define User First')</script>";

            Page.RegisterStartupScript("vv", script.ToString());
            txtDefineUserCount4.Focus();
            return;
        }

        if (txtDefineUserCount5.Text.Trim() == "")
        {
            string script = "<script> alert('Define User First')</script>";

            Page.RegisterStartupScript("vv", script.ToString());
            txtDefineUserCount5.Focus();
            return;
        }

        if (txtDefineUserCount6.Text.Trim() == "")
        {
            string script = "<script> alert('Define User First')</script>";

            Page.RegisterStartupScript("vv", script.ToString());
            txtDefineUserCount6.Focus();
            return;
        }

       
        /////////Amount Null Check.........////////
        /////////Amount Null Check.........////////
        /////////Amount Null Check.........////////
        /////////Amount Null Check.........////////
        /////////Amount Null Check.........////////


        if (txtPrice1.Text.Trim() == "")
        {
            // Amount5 and Amount6 accept NULL in the table, but these checks still require all six
            // prices before anything is saved.
            string script = "<script> alert('Required price')</script>";

            Page.RegisterStartupScript("vv", script.ToString());
            txtPrice1.Focus();
            return;
        }

        if (txtPrice2.Text.Trim() == "")
        {
            string script = "<script> alert('Required price')</script>";

            Page.RegisterStartupScript("vv", script.ToString());
            txtPrice2.Focus();
            return;
        }

        if (txtPrice3.Text.Trim() == "")
        {
            string script = "<script> alert('Required price')</script>";

            Page.RegisterStartupScript("vv", script.ToString());
            txtPrice3.Focus();
            return;
        }

        if (txtPrice4.Text.Trim() == "")
        {
            string script = "<script> alert('Required price')</script>";

            Page.RegisterStartupScript("vv", script.ToString());
            txtPrice4.Focus();
            return;
        }

        if (txtPrice5.Text.Trim() == "")
        {
            string script = "<script> alert('Required price')</script>";

            Page.RegisterStartupScript("vv", script.ToString());
            txtPrice5.Focus();
            return;
        }

        if (txtPrice6.Text.Trim() == "")
        {
            string script = "<script> alert('Required price')</script>";

            Page.RegisterStartupScript("vv", script.ToString());
            txtPrice6.Focus();
            return;
        }




        // The INSERT gives no column list, so its twelve values fill the non-identity columns in
        // their declared order: UserDefine1, Amount1, … UserDefine6, Amount6.
        using (SqlConnection con = new SqlConnection(Database._WF_APPLICATION))
        using (SqlCommand cmd = new SqlCommand("insert into  Mst_PriceCollectionManage values(@UserDefine1,@Amount1,@UserDefine2,@Amount2,@UserDefine3,@Amount3,@UserDefine4,@Amount4,@UserDefine5,@Amount5,@UserDefine6,@Amount6)", con))
        {
            cmd.Parameters.AddWithValue("@UserDefine1", txtDefineUserCount1.Text.ToString().Trim());
            // Prices go in as strings and SQL Server converts them to numeric(10,2); text that is
            // not a number makes the insert throw, and the row is not written.
            cmd.Parameters.AddWithValue("@Amount1", txtPrice1.Text.ToString().Trim());
            cmd.Parameters.AddWithValue("@UserDefine2", txtDefineUserCount2.Text.ToString().Trim());
            cmd.Parameters.AddWithValue("@Amount2", txtPrice2.Text.ToString().Trim());
            cmd.Parameters.AddWithValue("@UserDefine3", txtDefineUserCount3.Text.ToString().Trim());
            cmd.Parameters.AddWithValue("@Amount3", txtPrice3.Text.ToString().Trim());
            cmd.Parameters.AddWithValue("@UserDefine4", txtDefineUserCount4.Text.ToString().Trim());
            cmd.Parameters.AddWithValue("@Amount4", txtPrice4.Text.ToString().Trim());
            cmd.Parameters.AddWithValue("@UserDefine5", txtDefineUserCount5.Text.ToString().Trim());
            cmd.Parameters.AddWithValue("@Amount5", txtPrice5.Text.ToString().Trim());
            cmd.Parameters.AddWithValue("@UserDefine6", txtDefineUserCount6.Text.ToString().Trim());
            cmd.Parameters.AddWithValue("@Amount6", txtPrice6.Text.ToString().Trim());
            con.Open();
            // Delete and insert share one transaction: if the insert throws, the transaction is
            // disposed without Commit and rolls back, so the old row is kept rather than leaving
            // the table empty.
            using (SqlTransaction tran = con.BeginTransaction())
            {
                using (SqlCommand delCmd = new SqlCommand("delete from Mst_PriceCollectionManage", con, tran))
                {
                    delCmd.ExecuteNonQuery();
                }
                // The command was built before the transaction existed, so it must be attached
                // here or it would not run under tran.
                cmd.Transaction = tran;
                cmd.ExecuteNonQuery();
                tran.Commit();
            }
        }

        // Reached only after Commit succeeds, because an exception above ends the handler before
        // this alert is registered.
        string updatedScript = "<script> alert('Message-Price Updated Done')</script>";

        Page.RegisterStartupScript("vv", updatedScript.ToString());
    }
}
