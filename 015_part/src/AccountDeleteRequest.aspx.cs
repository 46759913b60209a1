/*
 * Uploads a delimited text file, shows its rows in GridView1, and can then mark each listed domain
 * with Active=2 in user_info. UploadExl_Click saves the upload under Databasebackup and passes the
 * saved name to LoadDataIntoGridView, which parses it with the delimiter chosen in DropDownList1.
 * UploadExl0_Click reads the first cell of each bound grid row, so an upload has to fill the grid
 * before that button does anything.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using System.IO;



public partial class AccountDeleteRequest : System.Web.UI.Page
{
    /// <summary>
    /// Doubles each single quote so the value can sit inside a single-quoted SQL literal, and turns
    /// null into an empty string; O'Neil becomes O''Neil.
    /// </summary>
    private static string SqlText(string value)
    {
        return value == null ? "" : value.Replace("'", "''");
    }

    protected void Page_Load(object sender, EventArgs e)
    {

    }
    private void LoadDataIntoGridView(string filename)
    {
        // Reads from the same Databasebackup folder that UploadExl_Click writes to, using the name
        // it generated.
        StreamReader sr = new StreamReader(Server.MapPath("~/Databasebackup").ToString() + "/" + filename.Trim());
        string headerLine = sr.ReadLine();
        string delimeter = DropDownList1.SelectedValue.ToString();
        // Tab becomes a space, which matches neither branch below, so it ends up in the tab split;
        // so does any other value that is not a comma or semicolon.
        if (delimeter == "Tab")
        {
            delimeter = " ";
        }
        string[] fields;

        if (delimeter == ",")
        {
            fields = headerLine.Split(',');
        }
        else if (delimeter == ";")
        {
            fields = headerLine.Split(';');
        }
        else
        {
            fields = headerLine.Split('\t');
        }
        DataTable dt = new DataTable();
        foreach (string headercol in fields)
        {
            // Creates one column per header field, named by its text. An empty file leaves
            // headerLine null, and the Split call throws.
            dt.Columns.Add(new DataColumn(headercol));
        }
        while (!sr.EndOfStream)
        {
            if (delimeter == ",")
            {
                fields = sr.ReadLine().Split(',');
            }
            else if (delimeter == ";")
            {
                fields = sr.ReadLine().Split(';');
            }
            else
            {
                fields = sr.ReadLine().Split('\t');
            }
            // Keeps only lines with as many fields as the header and a first field longer than one
            // character. With header a,b,c the line x,y is dropped, and so is 7,y,z.
            if (fields.Length == dt.Columns.Count && fields[0].ToString().Length > 1)
            {
                DataRow dr = dt.NewRow();
                dr.ItemArray = fields;
                dt.Rows.Add(dr);
            }
        }
        GridView1.DataSource = dt;
        GridView1.DataBind();
    }


    protected void UploadExl_Click(object sender, EventArgs e)
    {
        string targetPath = "";
        if (FileUpload1.HasFile)
        {
            string timestamp = DateTime.Now.ToString("yyyy_MM_dd_HH_mm_ss");
            string folderPath = "Databasebackup";
            // The name is a yyyy_MM_dd_HH_mm_ss stamp plus the 32 hex digits of a new GUID. It
            // always ends in .csv, whatever the uploaded file was called.
            string fileName = timestamp + Guid.NewGuid().ToString("N") + ".csv";
            targetPath = System.IO.Path.Combine(System.IO.Path.Combine(Request.PhysicalApplicationPath, folderPath), System.IO.Path.GetFileName(fileName));
            FileUpload1.PostedFile.SaveAs(targetPath);
            msg.Text = "file successfully uploaded....";
            LoadDataIntoGridView(fileName);
        }
        else
        {
            msg.Text = "Select Excel File First...";
            string script = "<script> alert('Message: Please Select Excel File First')</script>";
            Page.RegisterStartupScript("vv", script.ToString());
        }
    }


    protected void cmdsave_Click(object sender, EventArgs e)
    {

    }
    protected void UploadExl0_Click(object sender, EventArgs e)
    {
        Database._WF_APPLICATION = System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
        bool updateFailed = false;
        if (GridView1.Rows.Count > 0)
        {
            // Each row's first cell is used as a domain. A failing update only sets the flag, so
            // the remaining rows are still processed.
            for (int i = 0; i <= GridView1.Rows.Count - 1; i++)
            {
                try
                {
                    // Active=2 drops the account from the Active=1 listings in ViewDailyAccount.
                    Database.ExecuteText(Database._WF_APPLICATION, "Update user_info set Active=2 where  domain= '" + SqlText(GridView1.Rows[i].Cells[0].Text.Trim()) + "' ");
                }
                catch (Exception)
                {
                    updateFailed = true;
                }

            }
        }

        msg.Text = updateFailed ? "update failed for some rows" : "update Complete";
    }
}
