/*
 * Edits one row of the ActivityList table, chosen by the RowId query-string value, through a name
 * box and an address box. On first load it checks that a user id is in session and reads that row
 * into the two boxes. On save, a RowId of 0 inserts a new row and any other value updates the
 * matching row, both over the connection string stored in session under "con". A failed statement
 * shows a browser alert and keeps the user on the page, while a save or a cancel returns to
 * ActivityList.aspx.
 */
using System;

using System.Web;
using System.Web.SessionState;
using System.Web.UI.WebControls;
using System.Data;
using TelreVo;

    public class ActivityMaster : System.Web.UI.Page
    {
        protected TextBox txtdept;
        protected TextBox txtdeptdesc;
        protected Button cmdsave;
        protected Button cmdcancel;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Marks the response as not cacheable, so the browser fetches the page again instead
            // of showing an old copy.
            Response.Cache.SetCacheability(HttpCacheability.NoCache);
            if (!IsPostBack)
            {
                // With no user id in session the request goes to Default.aspx before any query
                // runs.
                if (Session["uid"] == null)
                {
                    Response.Redirect("Default.aspx");
                    return;
                }

                // RowId must be present and numeric: Convert.ToInt32 turns it into an int before
                // it is joined to the SQL, so a missing value throws. If no row has that
                // ActivityID, for example with RowId 0, both boxes stay empty for a new entry.
                DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select * from ActivityList Where ActivityID=" + Convert.ToInt32(Request.QueryString["RowId"].ToString()));
                if (dt.Rows.Count > 0)
                {
                    txtdept.Text = dt.Rows[0]["ActivityName"].ToString();
                    txtdeptdesc.Text = dt.Rows[0]["ActivityAddress"].ToString();
                }
            }

        }
     
        protected void cmdsave_Click(object sender, EventArgs e)
        {
            int flag = 0;
            // RowId is read again on postback because it decides between insert and update.
            int RowID = Convert.ToInt32(Request.QueryString["RowId"].ToString());
            if (RowID == 0)
            {
                try
                {
                    // Text is trimmed and each single quote is doubled so the value stays inside
                    // its SQL string literal; for example O'Neil becomes O''Neil.
                    Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "Insert into  ActivityList(ActivityName,ActivityAddress) Values('" + txtdept.Text.Trim().Replace("'", "''") + "','" + txtdeptdesc.Text.Trim().Replace("'", "''") + "')");
                 }
                catch (Exception topException)
                {
                    // Any exception from the statement ends here. The alert is registered under
                    // the key "vv", and the return skips the redirect so the page renders again
                    // with the alert.
                    String inputErrorKey = "vv";
                    String inputErrorScript = "<script> alert('Message: Please check your input')</script>";
                    Page.RegisterStartupScript(inputErrorKey, inputErrorScript.ToString());
                    return;
                }
            }
            else
            {
                try
                {
                    Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "Update ActivityList Set ActivityName='" + txtdept.Text.Trim().Replace("'", "''") + "' , ActivityAddress='" + txtdeptdesc.Text.Trim().Replace("'", "''") + "' Where ActivityID=" + RowID);
                }
                catch (Exception topException)
                {
                    String inputErrorKey = "vv";
                    String inputErrorScript = "<script> alert('Message: Please check your input')</script>";
                    Page.RegisterStartupScript(inputErrorKey, inputErrorScript.ToString());
                    return;
                }
            }



            if (flag == 1)
            {
                String duplicateKey = "vv";
                String duplicateScript = "<script> alert('Message: This Record Alaready Exist')</script>";
                Page.RegisterStartupScript(duplicateKey, duplicateScript.ToString());
                txtdept.Focus();
                return;
            }
            if (flag == 9)
            {
                String queryErrorKey = "vv";
                String queryErrorScript = "<script> alert('Message: Error In Executing Query')</script>";
                Page.RegisterStartupScript(queryErrorKey, queryErrorScript.ToString());
                txtdept.Focus();
                return;
            }



            String savedKey = "vv";
            String savedScript = "<script> alert('Message: Your Record Successfully Saved')</script>";
            Page.RegisterStartupScript(savedKey, savedScript.ToString());
            Response.Redirect("ActivityList.aspx");
        }

        protected void cmdcancel_Click(object sender, EventArgs e)
        {
            Response.Redirect("ActivityList.aspx");
        }
    }
