/*
 * Sends one SMS text to a list of phone numbers that the user uploads as a comma-separated file.
 * UploadExl_Click first checks the message in TextBox1, then saves the upload under a random name
 * in the Databasebackup folder. LoadDataIntoGridView then reads that file back into GridView1.
 * Button1_Click later walks the grid rows and issues one HTTP request per number, so an upload
 * must bind the grid before sending does anything. ImportFromExcel separately reads the first
 * sheet of an .xls or .xlsx workbook into a DataSet through OLE DB.
 */
using System;
using System.IO;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.OleDb;
using System.Collections.Generic;
using System.Text;



public partial class Send_Sms : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
    }
    private void FillDataInTemp()
    {
        // Counts rows whose request threw, so a single summary replaces the per-row success text
        // at the end.
        int failed = 0;

        for (int i = 0; i <= GridView1.Rows.Count - 1; i++)
        {

            if (GridView1.Rows[i].Cells[0].ToString().Length > 0)
            {
                try
                {
                    // The first column is taken as the destination. Values of 9 characters or
                    // fewer are skipped silently and are not counted as failures.
                    string phoneNumber = GridView1.Rows[i].Cells[0].Text;
                    if (phoneNumber.Length > 9)
                    {

                        // Both the number and the trimmed message are percent-escaped, so spaces
                        // and symbols in the text survive as query-string values.
                        System.Net.WebRequest req = System.Net.WebRequest.Create("http://203.0.113.52:8080/sendsms/bulksms?username=SMS_USERNAME&password=SMS_PASSWORD&type=0&dlr=1"
                                + "&destination=" + Uri.EscapeDataString(phoneNumber) + "&source=SENDER_ID&message=" + Uri.EscapeDataString(this.TextBox1.Value.Trim()) + "");
                        req.GetResponse().Close();
                        msg.Text = "Sms Send";
                    }
                }
                catch (Exception ex)
                {
                    failed++;

                }


            }


        }
        if (failed > 0)
        {
            // For example, 10 rows where 2 requests throw end with "2 Sms Not Send", overwriting
            // the "Sms Send" set by the successful rows.
            msg.Text = failed + " Sms Not Send";
        }

    }


    /// <summary>
    /// Returns null for any extension other than .xlsx or .xls. Otherwise it returns a DataSet
    /// holding at most one table, filled from the first sheet the schema query lists.
    /// </summary>
    public System.Data.DataSet ImportFromExcel(string file)
    {
        int sheetCount = 0;
        System.Data.DataSet excelData = new System.Data.DataSet();
        Dictionary<string, string> connectionProperties = new Dictionary<string, string>();


        if (file.EndsWith(".xlsx"))
        {
            connectionProperties["Provider"] = "Microsoft.ACE.OLEDB.12.0;";
            connectionProperties["Extended Properties"] = "Excel 12.0 XML";

        }
        else if (file.EndsWith(".xls"))
        {
            connectionProperties["Provider"] = "Microsoft.Jet.OLEDB.4.0";
            connectionProperties["Extended Properties"] = "Excel 8.0";
        }
        else
        {
            return null;
        }

        // Every pair is written as key=value followed by ';', for example
        // "Provider=Microsoft.Jet.OLEDB.4.0;Extended Properties=Excel 8.0;Data Source=C:\a.xls;".
        connectionProperties["Data Source"] = file;
        StringBuilder builder = new StringBuilder();
        foreach (var pair in connectionProperties)
        {
            builder.Append(pair.Key);
            builder.Append('=');
            builder.Append(pair.Value);
            builder.Append(';');
        }


        using (System.Data.OleDb.OleDbConnection Conn = new System.Data.OleDb.OleDbConnection(builder.ToString()))
        {
            Conn.Open();

            // Get the Tables in the Excel file
            System.Data.OleDb.OleDbCommand Qcmd = new System.Data.OleDb.OleDbCommand();
            Qcmd.Connection = Conn;
            // The Tables schema lists each worksheet as a table name that ends in '$', which is
            // why the name must be bracketed in the SELECT.
            System.Data.DataTable Sheets = Conn.GetOleDbSchemaTable(System.Data.OleDb.OleDbSchemaGuid.Tables, null);


            foreach (DataRow Sheet in Sheets.Rows)
            {
                // Only the first sheet is read
                if (sheetCount == 0)
                {


                    string SheetName = Sheet["TABLE_NAME"].ToString();

                    Qcmd.CommandText = "SELECT * FROM [" + SheetName + "]";


                    // Create the data set and add the table
                    System.Data.DataTable sheetTable = new System.Data.DataTable();
                    // Strips the '$' so that "Sheet1$" is stored as the DataTable "Sheet1".
                    sheetTable.TableName = SheetName.Replace("$", string.Empty);


                    System.Data.OleDb.OleDbDataAdapter Adptr = new System.Data.OleDb.OleDbDataAdapter(Qcmd);
                    Adptr.Fill(sheetTable);
                    excelData.Tables.Add(sheetTable);
                    // After the first sheet, sheetCount is 1, so the remaining schema rows are
                    // looped over but ignored.
                    sheetCount = sheetCount + 1;
                }
            }

            Qcmd = null;
            Conn.Close();
        }
        return excelData;
    }


    private void LoadDataIntoGridView(string filename)
    {


        // Reads from the same Databasebackup folder that UploadExl_Click saves into, which is why
        // only the bare file name is passed in.
        using (StreamReader streamReader = new StreamReader(Server.MapPath("~/Databasebackup").ToString() + "/" + filename.Trim()))
        {
        // The first line supplies the column names. Splitting is a plain comma split, so quoted
        // fields that contain commas are cut apart.
        string[] headers = streamReader.ReadLine().Split(',');
        DataTable dt = new DataTable();

        foreach (string header in headers)
        {
            dt.Columns.Add(new DataColumn(header));
        }
        while (!streamReader.EndOfStream)
        {
            string[] rows = streamReader.ReadLine().Split(',');

            // Lines with a different field count are dropped. With the header "Phone,Name", the
            // line "555,A,B" has 3 fields and is skipped.
            if (rows.Length == dt.Columns.Count)
            {
                DataRow dr = dt.NewRow();
                dr.ItemArray = rows;
                dt.Rows.Add(dr);
            }

        }

        GridView1.DataSource = dt;
        GridView1.DataBind();
        }


    }

    /// <summary>
    /// Validation runs before the upload is touched, so an empty or over-long message leaves the
    /// grid unchanged.
    /// </summary>
    protected void UploadExl_Click(object sender, EventArgs e)
    {
        if (TextBox1.Value.Trim() == "")
        {
            msg.Text = "Please Enter Message";
            return;
        }
        // The limit is checked on the trimmed text, so leading and trailing spaces do not count
        // toward the 160 characters.
        if (TextBox1.Value.Trim().Length > 160)
        {
            msg.Text = " sms messages are limited only 160 char Allow  Only";
            return;
        }
        string location = "";

        if (FileUpload1.HasFile)
        {
            String originalName = Path.GetFileName(FileUpload1.PostedFile.FileName);
            String savePath = "Databasebackup";
            // Each save gets a fresh 32-hex-digit name ending in .csv, whatever the uploaded
            // extension was, so two uploads never overwrite each other.
            String fileName = Guid.NewGuid().ToString("N") + ".csv";



            location = Path.Combine(Path.Combine(Request.PhysicalApplicationPath, savePath), fileName);

            FileUpload1.PostedFile.SaveAs(location);

            msg.Text = "file successfully uploaded....";

            LoadDataIntoGridView(fileName);
        }

        else
        {
            msg.Text = "Select Excel File First...";
            string message = "<script> alert('Message: Please Select Excel File First')</script>";
            // The alert is registered under the key "vv", the same key the other page uses for its
            // messages.
            this.Page.RegisterStartupScript("vv", message.ToString());
        }
    }



    protected void cmdcancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("welcome.aspx");
    }
    /// <summary>
    /// Sends to whatever rows GridView1 currently holds, using the message in TextBox1 at the time
    /// of the click.
    /// </summary>
    protected void Button1_Click(object sender, EventArgs e)
    {
        FillDataInTemp();
    }
}
