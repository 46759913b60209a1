/*
 * Maintains a DeviceList table of device serial numbers in the SqlConnFkWeb_SSA database. The
 * first request tries to create the table and swallows any error, such as the table already
 * existing. UploadExl_Click saves an uploaded delimited text file under Databasebackup with a
 * unique name, and LoadDataIntoGridView parses it into GridView1. UploadExl0_Click then inserts
 * each grid row's first-column serial that DeviceList does not yet hold, while Button1_Click adds
 * one typed serial with a remark.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.IO;

public partial class RSS : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            try
            {
                
                // Srno is an identity and on_date defaults to the current time, so inserts that
                // give only DeviceSrno still get both columns filled.
                Database.ExecuteText(ConfigurationManager.ConnectionStrings["SqlConnFkWeb_SSA"].ConnectionString, "CREATE TABLE[dbo].[DeviceList]" +
                    "( [DeviceSrno][varchar](60) NULL," +
                    "  [Remark][varchar](50) NULL, " +
                    "[Srno][int] IDENTITY(1, 1) NOT NULL, " +
                    "[on_date][datetime] NULL CONSTRAINT[DF_DeviceList_on_date]  DEFAULT(getdate()) )"+
                    " ON[PRIMARY]");

            }
            catch (Exception ex)
            {

            }
        }
    }

    private void LoadDataIntoGridView(string filename)
    {
        // MapPath("~/Databasebackup") points at the same folder where UploadExl_Click saved the
        // file under the application's physical path.
        System.IO.StreamReader sr = new System.IO.StreamReader(Server.MapPath("~/Databasebackup").ToString()+"/" + filename.Trim());
        string line = sr.ReadLine();
       
        // "Tab" becomes a space here, which is neither "," nor ";" and so reaches the final else
        // and splits on tab characters; any other unlisted value also splits on tabs.
        string seperator = DropDownList1.SelectedValue.ToString();
       if (seperator=="Tab")
        {
            seperator = " ";
        }
        string[] heading;
        if (seperator == ",")
        {
            // The first line supplies column names; a repeated name makes Columns.Add throw a
            // DuplicateNameException.
            heading = line.Split(',');
        }
        else if (seperator == ";")
        {
            heading = line.Split(';');
        }
        else
        {
            heading = line.Split('\t');
        }
        
        DataTable dt = new DataTable();
       
        foreach (string item in heading)
        {
            dt.Columns.Add(new DataColumn(item));
        }

        while (!sr.EndOfStream)
        {
            if (seperator == ",")
            {
                heading = sr.ReadLine().Split(',');
            }
            else if (seperator == ";")
            {
                heading = sr.ReadLine().Split(';');
            }
            else
            {
                heading = sr.ReadLine().Split('\t');
            }
           
            // A line becomes a row only when its field count equals the header count and its first
            // field is longer than one character. Example: with header "Serial,Remark", "AB12,x"
            // is kept while "A,x" and "AB12" are dropped.
            if (heading.Length == dt.Columns.Count)
            {
                if (heading[0].ToString().Length>1)
                {
                    DataRow dr = dt.NewRow();
                    // Columns built from a name alone hold strings, and ItemArray fills them by
                    // position.
                    dr.ItemArray = heading;
                    dt.Rows.Add(dr);
                }
               
            }
        }
        GridView1.DataSource = dt;
        GridView1.DataBind();
    }
   

    protected void UploadExl_Click(object sender, EventArgs e)
    {
        string sn = "";
        if (FileUpload1.HasFile)
        {

            string today = System.DateTime.Now.ToString("yyyy_MM_dd_HH_mm_ss");

            string FileNames = today + Path.GetFileName(FileUpload1.PostedFile.FileName);


            string folderPath = "Databasebackup";
            string savedFileName = "";
            // The stored name ignores the uploaded name: a yyyy_MM_dd_HH_mm_ss timestamp, a
            // 32-digit GUID and ".csv", so two uploads in the same second still get different
            // files.
            savedFileName = today + Guid.NewGuid().ToString("N") + ".csv";
            // Save the Uploaded File to the Server.
            string strFileName = "";
            strFileName = Path.Combine(Path.Combine(Request.PhysicalApplicationPath, folderPath), Path.GetFileName(savedFileName));
            FileUpload1.PostedFile.SaveAs(strFileName);
            msg.Text = "file successfully uploaded....";
            LoadDataIntoGridView(savedFileName);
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
        string constr = ConfigurationManager.ConnectionStrings["SqlConnFkWeb_SSA"].ConnectionString;
       
        // Serials are read back from the grid cells, so this imports what the last upload
        // displayed; an empty grid does nothing.
        if (GridView1.Rows.Count > 0)
        {
           
            using (SqlConnection conn = new SqlConnection(constr))
            {
                conn.Open();
                // One open connection serves the existence check and the insert for every row.
                for (int i = 0; i <= GridView1.Rows.Count - 1; i++)
                {
                    // Only the first column is stored; Remark stays NULL and on_date takes its
                    // default.
                    string serial = GridView1.Rows[i].Cells[0].Text.Trim();
                    using (SqlCommand checkCmd = new SqlCommand(" select DeviceSrno from   DeviceList where  DeviceSrno=@serial", conn))
                    {
                        checkCmd.Parameters.AddWithValue("@serial", serial);
                        // ExecuteScalar returns null when no row matches, so a serial already
                        // stored, including one inserted earlier in this same loop, is skipped.
                        if (checkCmd.ExecuteScalar() == null)
                        {

                            using (SqlCommand insertCmd = new SqlCommand(" insert into DeviceList(DeviceSrno) values(@serial)", conn))
                            {
                                insertCmd.Parameters.AddWithValue("@serial", serial);
                                insertCmd.ExecuteNonQuery();
                            }

                        }
                    }
                }
            }

        


        }
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        string constr = ConfigurationManager.ConnectionStrings["SqlConnFkWeb_SSA"].ConnectionString;
        using (SqlConnection conn = new SqlConnection(constr))
        {
            conn.Open();
            bool exists;
            using (SqlCommand checkCmd = new SqlCommand(" select DeviceSrno from   DeviceList where  DeviceSrno=@serial", conn))
            {
                checkCmd.Parameters.AddWithValue("@serial", txtserialno.Text.Trim());
                exists = checkCmd.ExecuteScalar() != null;
            }

            // The existence check runs before the empty check, so an empty box is reported as a
            // duplicate if DeviceList already holds an empty serial.
            if (exists)
            {
                string script = "<script> alert('Message: this Serial no Already in database')</script>";
                Page.RegisterStartupScript("vv", script.ToString());


            }
            else if(txtserialno.Text.Trim().Length>0)
            {

                // Unlike the grid import, this insert stores the remark and sets on_date
                // explicitly with getdate().
                using (SqlCommand insertCmd = new SqlCommand(" insert into DeviceList(DeviceSrno,Remark,on_date) values(@serial,@remark,getdate())", conn))
                {
                    insertCmd.Parameters.AddWithValue("@serial", txtserialno.Text.Trim());
                    insertCmd.Parameters.AddWithValue("@remark", TxtRemark.Text.Trim());
                    insertCmd.ExecuteNonQuery();
                }

                string script = "<script> alert('Message: New Serial Number Inserted in Database')</script>";
                Page.RegisterStartupScript("vv", script.ToString());



            }
            else
            {
                string script = "<script> alert('Message: Required Serial No')</script>";
                Page.RegisterStartupScript("vv", script.ToString());

            }
        }

       
    }
}
