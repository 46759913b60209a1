/*
 * Imports employee records from an uploaded delimited text file into the employee master in two
 * steps. UploadExl_Click empties and prepares the Temp_template staging table, saves the file
 * under Databasebackup, and calls LoadDataIntoGridView, which binds the rows to GridView1 and then
 * calls FillDataInTemp to copy each grid row into Temp_template. cmdsave_Click later reads the
 * staged rows back and turns the names in them into ids for department, designation, branch,
 * company, office-time policy and shift, creating departments and designations that are missing.
 * It then updates the matching mst_employee row or inserts a new one. Both steps use the
 * connection string held in Session["con"], and saving depends on rows left in Temp_template by an
 * earlier upload. ImportFromExcel reads the first table of an Excel workbook into a DataSet
 * through OLE DB.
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
using System.Data.SqlClient;
using System.IO;
using OfficeOpenXml;
using System.Web.Script.Serialization;
using System.Web.Services;
using System.Data.OleDb;
using System.Collections.Generic;
using System.Text;
using System.Web.UI.WebControls;
public partial class UploadTemplate : System.Web.UI.Page
{
    /// <summary>
    /// Runs only on the first request, not on postbacks. A menutype of "H" gives the uploadtemplate
    /// element the full-width "container-fluid" class, and any other value gives "container".
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            
            if (Database.menutype == "H")
            {
                uploadtemplate.Attributes.Add("class", "container-fluid");
            
            }

            else
            { 
                uploadtemplate.Attributes.Add("class", "container");
            }
        }
    }   
    /// <summary>
    /// Doubles every single quote so the value can sit inside a single-quoted SQL literal; for
    /// example O'Neil becomes O''Neil. A null becomes an empty string, so the SQL built by
    /// concatenation never contains the word null.
    /// </summary>
    private string SqlText(string value)
    {
        if (value == null)
        {
            return "";
        }
        return value.Replace("'", "''");
    }
    /// <summary>
    /// Inserts one Temp_template row for each GridView1 row. Cells are read by fixed position, so
    /// the uploaded file's column order decides which staging column each value lands in.
    /// </summary>
    private void FillDataInTemp()
    {
        
        for (int t = 0; t <= GridView1.Rows.Count - 1; t++)
        {
            if (GridView1.Rows[t].Cells[0].ToString().Length > 0)
            {
                try
                {
                    string DateofBirth = "";

                    // Reading cell 16 sits in its own try so that a grid with fewer columns stages
                    // an empty value instead of losing the whole row.
                    try
                    {
                        DateofBirth = GridView1.Rows[t].Cells[16].Text.ToString();
                    }
                    catch (Exception)
                    {
                        DateofBirth = "";
                    }
                    // Empty grid cells render as "&nbsp;", so that text is stripped before the
                    // test. A row is staged only if its first cell still has more than one
                    // character.
                    if (GridView1.Rows[t].Cells[0].Text.Replace("&nbsp;","").Trim().Length>1)
                    {
                        // Cell mapping as coded: 0-2 go to name, father name and paycode; 3,
                        // zero-padded by sReplicate, goes to CardNo; 5-10 go to email, phone,
                        // department, designation, branch and office-time policy. Cell 13 goes to
                        // ShiftStartDate, 14 (through Replicateshift) to ShiftCode, 15 to
                        // WeeklyOff, the cell-16 value to CompanyName, 11 to DateofBirth, 12 to
                        // Dateofjoin and 4 to cardno1.
                        Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "Insert into dbo.Temp_template(EmployeeName,FatherName,Paycode,CardNo,EmailAddress,phoneno,Department,Designation,BranchName,OfficeTimePolicy,ShiftStartDate,ShiftCode,WeeklyOff,CompanyName,DateofBirth,Dateofjoin,cardno1) Values('" + SqlText(GridView1.Rows[t].Cells[0].Text.Replace("&nbsp;", "")) + "','" + SqlText(GridView1.Rows[t].Cells[1].Text.Replace("&nbsp;", "")) + "','" + SqlText(GridView1.Rows[t].Cells[2].Text.Replace("&nbsp;", "")) + "','" + SqlText(sReplicate(GridView1.Rows[t].Cells[3].Text, 8).Replace("&nbsp;", "")) + "','" + SqlText(GridView1.Rows[t].Cells[5].Text.Replace("&nbsp;", "")) + "','" + SqlText(GridView1.Rows[t].Cells[6].Text.Replace("&nbsp;", "")) + "','" + SqlText(GridView1.Rows[t].Cells[7].Text.Replace("&nbsp;", "")) + "','" + SqlText(GridView1.Rows[t].Cells[8].Text.Replace("&nbsp;", "")) + "','" + SqlText(GridView1.Rows[t].Cells[9].Text.Replace("&nbsp;", "")) + "','" + SqlText(GridView1.Rows[t].Cells[10].Text.Replace("&nbsp;", "")) + "','" + SqlText(GridView1.Rows[t].Cells[13].Text.Replace("&nbsp;", "")) + "','" + SqlText(Replicateshift(GridView1.Rows[t].Cells[14].Text, 3).Replace("&nbsp;", "")) + "','" + SqlText(GridView1.Rows[t].Cells[15].Text.Replace("&nbsp;", "")) + "','" + SqlText(DateofBirth) + "','" + SqlText(GridView1.Rows[t].Cells[11].Text.Replace("&nbsp;", "")) + "','" + SqlText(GridView1.Rows[t].Cells[12].Text.Replace("&nbsp;", "")) + "','" + SqlText(GridView1.Rows[t].Cells[4].Text.Replace("&nbsp;", "")) + "')");
                    }

                }
                catch (Exception)
                {

                }
            }
        }

    }
    
    /// <summary>
    /// Chooses the OLE DB provider by file extension: ACE 12 for ".xlsx" and Jet 4 for ".xls". Any
    /// other extension returns null without opening anything.
    /// </summary>
    public DataSet ImportFromExcel(string file)
    {
      // Counts the tables loaded; it stops the loop below from reading more than one.
      int s=0;
        DataSet result = new DataSet();
        Dictionary<string, string> props = new Dictionary<string, string>();
        if (file.EndsWith(".xlsx"))
        {
            props["Provider"] = "Microsoft.ACE.OLEDB.12.0;";
            props["Extended Properties"] = "Excel 12.0 XML";
        }
        else if (file.EndsWith(".xls"))
        {
            props["Provider"] = "Microsoft.Jet.OLEDB.4.0";
            props["Extended Properties"] = "Excel 8.0";
        }
        else
        {
            return null;
        }
        props["Data Source"] = file;

        StringBuilder sb = new StringBuilder();
        foreach (KeyValuePair<string, string> prop in props)
        {
            sb.Append(prop.Key);
            sb.Append('=');
            sb.Append(prop.Value);
            sb.Append(';');
        }

        using (OleDbConnection connection = new OleDbConnection(sb.ToString()))
        {
            connection.Open();
            OleDbCommand command = new OleDbCommand();
            command.Connection = connection;
            
           // The Tables schema lists the workbook's sheets and named ranges. Only the first entry
           // returned is read, because s becomes 1 after that table is filled.
           foreach (DataRow sheet in connection.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, null).Rows)
            {
             if (s==0)
             {
                string name = sheet["TABLE_NAME"].ToString();
                // The sheet name is bracketed because names such as "Sheet1$" contain a dollar
                // sign and may contain spaces.
                command.CommandText = "SELECT * FROM [" + name + "]";

                DataTable table = new DataTable();
                // Drops the dollar sign from the table name, so "Sheet1$" becomes "Sheet1".
                table.TableName = name.Replace("$", string.Empty);

                OleDbDataAdapter adapter = new OleDbDataAdapter(command);
                adapter.Fill(table);
                result.Tables.Add(table);
                 s=s+1;
                }
            }
            command = null;
            connection.Close();
        }
        return result;
    }
    
    /// <summary>
    /// Left-pads with zeros to 8 characters, because maxlength is overwritten with 8 whatever the
    /// caller passes. "123" becomes "00000123", and values of 8 or more characters are only
    /// trimmed. The zero count comes from the untrimmed length, so " 12" gets 5 zeros and gives
    /// "0000012".
    /// </summary>
    private string sReplicate(string sVal, int maxlength)
    {
        maxlength = 8;
        int i = 0; 
        string padding = "";
        i = maxlength - sVal.ToString().Length;
        for (int j = 0; j < i; j++)
        {
            padding += "0";
        }
        return padding + sVal.ToString().Trim();
    }
    /// <summary>
    /// Values of 3 or more characters are returned unchanged. An empty grid cell arrives as
    /// "&amp;nbsp;" (6 characters), stays as it is here, and is then stripped by the caller.
    /// Shorter values are zero-padded to 8 characters, so "1" becomes "00000001".
    /// </summary>
    private string Replicateshift(string sVal, int maxlength)
    {
        string padding = "";
        string result = "";
        if (sVal.Length >= 3)
        {
           
            result = sVal;
        }
        else
        {
           
            maxlength = 8;
            int i = 0; 
          
            i = maxlength - sVal.ToString().Length;
            for (int j = 0; j < i; j++)
            {
                padding += "0";
            }
            result = padding + sVal.ToString().Trim();
        }
        return result;
     }

    /// <summary>
    /// Reads the saved file from ~/Databasebackup. Its first line supplies the column names, and
    /// each later line becomes a data row. The result is bound to GridView1 and then staged by
    /// FillDataInTemp.
    /// </summary>
    private void LoadDataIntoGridView(string filename)
    {
         StreamReader objReader = new StreamReader(Server.MapPath("~/Databasebackup").ToString()+"/" + filename.Trim());
         string sLine = objReader.ReadLine();
         // "Tab" is turned into a space, which matches neither "," nor ";", so the else branches
         // split on the tab character. Any other dropdown value also splits on tabs.
         string separator = DropDownList1.SelectedValue.ToString();
         if (separator== "Tab")
         {
             separator = " ";
         }

         string[] arrValues;
         if (separator == ",")
         {
              arrValues = sLine.Split(',');
         }
         else if (separator == ";")
         { 
         arrValues = sLine.Split(';');
         }
         else
         {
             arrValues = sLine.Split('\t');
         }
         // Every header field becomes a string column, so two identical header names make
         // Columns.Add throw and end the upload.
         DataTable dt = new DataTable();
         DataRow row;
         foreach (string s in arrValues)
         {
             dt.Columns.Add(new DataColumn(s));
         }
         while (!objReader.EndOfStream)
         {
             if (separator == ",")
             {
                 arrValues = objReader.ReadLine().Split(',');
             }
             else if (separator == ";")
             {
                 arrValues = objReader.ReadLine().Split(';');
             }
             else
             {
                 arrValues = objReader.ReadLine().Split('\t');
             }
             // array must be same size as the amount of columns
             if (arrValues.Length == dt.Columns.Count && arrValues[0].ToString().Length > 1)
             {
                 row = dt.NewRow();
                 row.ItemArray = arrValues;
                 dt.Rows.Add(row);
             }

         }
         // The grid generates its columns from the file header, in file order, and FillDataInTemp
         // relies on that order for its cell indexes.
         GridView1.DataSource = dt;
         GridView1.DataBind();

         // Must run after DataBind, because FillDataInTemp reads GridView1's rows and not the
         // DataTable.
         FillDataInTemp();
        
    }
    /// <summary>
    /// Clears the staging table before anything else, so it is empty even when the upload below is
    /// rejected.
    /// </summary>
    protected void UploadExl_Click(object sender, EventArgs e)
    {

        Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "Truncate  Table  Dbo.Temp_template");

        try
        {
            // Adds the optional columns. Each try swallows errors, such as a column that already
            // exists, so repeated uploads go on. If the Temp_template change throws, the
            // mst_employee change on the next line is skipped.
            Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "Alter   table Temp_template  Add DateofBirth Datetime ,ShiftStartDate Datetime");
            Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "Alter   table mst_employee   Add DateofBirth Datetime");
        }
        catch (Exception)
        {

        }
        try
        {
            Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "Alter   table Temp_template    Add cardno1 varchar(10)");
        }
        catch (Exception)
        {

        }

        try
        {
            Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "Alter   table Temp_template  Add EmailAddress varchar(5000)");
        }
        catch (Exception)
        {

        }


        try
        {
            Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "Alter  table  Dbo.Temp_template add Phoneno varchar(50)");
        }

        catch (Exception)
        {

        }
        string strFileNewName = "";
        if (FileUpload1.HasFile)
        {
            // Only a ".csv" extension, compared case-sensitively, is accepted. Anything else
            // raises an alert and stops, leaving the staging table empty.
            if (System.IO.Path.GetExtension(System.IO.Path.GetFileName(FileUpload1.PostedFile.FileName)) != ".csv")
            {
                string alertmsg = "<script> alert('Message: Invalid AGL File format!')</script>";
                // The page registers all its alerts under the key "vv". Only the first script
                // registered with that key is emitted in one request.
                this.Page.RegisterStartupScript("vv", alertmsg.ToString());
                return;
            }
            // The stored name is a yyyy_MM_dd_HH_mm_ss timestamp plus a 32-digit GUID and ".csv",
            // so uploads never overwrite one another.
            string strFileName = DateTime.Now.ToString("yyyy_MM_dd_HH_mm_ss");
            string strFilepath = strFileName + System.IO.Path.GetFileName(FileUpload1.PostedFile.FileName);
            string strFolder;
            string strFile;
            strFolder = "Databasebackup";
            strFile = strFileName + Guid.NewGuid().ToString("N") + ".csv";
            // Saved under the application's physical folder. LoadDataIntoGridView reopens the same
            // file through Server.MapPath("~/Databasebackup") using only the file name.
            strFileNewName = System.IO.Path.Combine(System.IO.Path.Combine(Request.PhysicalApplicationPath, strFolder), System.IO.Path.GetFileName(strFile));
            FileUpload1.PostedFile.SaveAs(strFileNewName);
            msg.Text = "file successfully uploaded....";
            LoadDataIntoGridView(strFile);
        }
        else
        {
            // No file posted: shows a message and an alert, and nothing is staged.
            msg.Text = "Select Excel File First...";
            string alertmsg = "<script> alert('Message: Please Select Excel File First')</script>";
            this.Page.RegisterStartupScript("vv", alertmsg.ToString());
            
        }
    }
    /// <summary>
    /// Reads the staged rows back, with dates turned into mm/dd/yyyy text by CONVERT style 101. It
    /// processes each row with a card number and removes the row from Temp_template once the
    /// employee write succeeds. A missing branch or shift, or a seat limit, stops the loop; rows
    /// handled before that point stay saved.
    /// </summary>
    protected void cmdsave_Click(object sender, EventArgs e)
    {
        string conn = HttpContext.Current.Session["con"].ToString();
        DataTable dt = Database.ExecuteTextDataTable(conn, "Select \t" +
        		"[EmployeeName]  ,[FatherName]  ,[Paycode]  ,[CardNo]  ,[Email]  ,[Department] ,[Designation]  ,[BranchName]  ,[OfficeTimePolicy]  ,CONVERT(char(10),[DateofJoin],101) as DateofJoin  ,[ShiftCode] ,[WeeklyOff] ,[CompanyName] ,[Phoneno] ,[cardno1] ,CONVERT(char(10),[DateofBirth],101) as [DateofBirth]  ,CONVERT(char(10),[ShiftStartDate],101) as [ShiftStartDate] ,[EmailAddress] from Temp_template");

        // These ids are declared outside the loop, but every path below assigns each one, or
        // returns, before it is used for a row.
        int deptid=0,desigid=0,BranchId=0,companyid=0,OTimePoliceId=0;
        if (dt.Rows.Count > 0)
            {

                for (int i = 0; i <= dt.Rows.Count - 1; i++)
                {
                    // DataRow lookups by name are case-insensitive, so "cardno" finds the CardNo
                    // column. Rows whose card number is one character or less are skipped.
                    if (dt.Rows[i]["cardno"].ToString().Replace("&nbsp;", "").Length > 1)
                    {
                        try
                        {
                            string num = dt.Rows[i]["cardno"].ToString();
                           
             
                        }
                        catch (Exception)
                        {
                            string alertmsg = "<script> alert('Message: Dont Use character in Cardno Only Numbers allow. !" + HttpUtility.JavaScriptStringEncode(dt.Rows[i]["cardno"].ToString()) + "')</script>";
                            this.Page.RegisterStartupScript("vv", alertmsg.ToString());
                            return;      
                        }
                        // The department is matched by exact name. A new one is inserted when none
                        // matches.
                        DataTable deptRows = Database.ExecuteTextDataTable(conn, "Select Deptid from dbo.Mst_Department where Dept_Name='" + SqlText(dt.Rows[i]["Department"].ToString().Replace("&nbsp;", "")) + "'");
                        if(deptRows.Rows.Count > 0)
                        {
                            deptid = Convert.ToInt32(deptRows.Rows[0]["Deptid"].ToString());
                        }
                        else
                        {
                        // The newly inserted department's id is read back as the highest deptid in
                        // the table.
                        Database.ExecuteText(conn, "insert into dbo.Mst_Department(Dept_Name) values('" + SqlText(dt.Rows[i]["Department"].ToString().Replace("&nbsp;", "")) + "')");

                        DataTable dtcon = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "select max(deptid) as deptid from dbo.Mst_Department");
                        if (dtcon.Rows.Count > 0)
                        {
                            // Chooses which users get the new department id appended to their
                            // comma-separated Department_per list. A zero maximum targets user 1
                            // and the current user; otherwise the targets are the children of user
                            // 1, the current user and the current user's children.
                            DataTable maxDeptRows = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "select isnull(max(deptid),0) as user_dept_per from dbo.mst_department");
                            if (maxDeptRows.Rows.Count > 0)
                            {
                                if (maxDeptRows.Rows[0]["user_dept_per"].ToString() == "0")
                                {

                                    string sSQL = "Update dbo.mst_user set Department_per=Department_per+','+convert(varchar(10),(select isnull(max(deptid),0) from dbo.mst_department)) where user_id=1";
                                    Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), sSQL);
                               

                                    sSQL = "Update dbo.mst_user set Department_per=Department_per+','+convert(varchar(10),(select isnull(max(deptid),0) from dbo.mst_department)) where user_id==" + Session["uid"].ToString() + "";
                                    Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), sSQL);

                                    DataTable user_dept_per = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "select Department_per from dbo.mst_user where user_Id=" + Session["uid"].ToString() + "");
                                    if (user_dept_per.Rows.Count > 0)
                                    {
                                        // Refreshes the session copy of Department_per so the
                                        // current user's department permissions include the new
                                        // department for the rest of the session.
                                        Session["Department_per"] = user_dept_per.Rows[0]["Department_per"].ToString();
                                    }
                                }
                                else
                                {
                                        string sSQL = "Update dbo.mst_user set Department_per=Department_per+','+convert(varchar(10),(select Max(deptid) from dbo.mst_department)) where Parent_user_id=1";
                                        Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), sSQL);
                                   

                                        sSQL = "Update dbo.mst_user set Department_per=Department_per+','+convert(varchar(10),(select Max(deptid) from dbo.mst_department)) where user_id=" + Session["uid"].ToString() + " or Parent_user_id=" + Session["uid"].ToString() + "";
                                        Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), sSQL);

                                        DataTable userDeptPerRows = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "select Department_per from dbo.mst_user where user_Id=" + Session["uid"].ToString() + "");
                                        if (userDeptPerRows.Rows.Count > 0)
                                        {
                                            Session["Department_per"] = userDeptPerRows.Rows[0]["Department_per"].ToString();
                                        }

                                }

                            }

                            deptid = Convert.ToInt32(dtcon.Rows[0]["deptid"].ToString());
                        }
                        else
                        {
                            // Falls back to id 1 when the max query returns no row.
                            deptid = 1;
                        }

                    }

                        // Designations are matched on the trimmed name. A missing one is inserted
                        // and its id read back as the highest Desigid.
                        DataTable desigRows = Database.ExecuteTextDataTable(conn, "Select Desigid from dbo.Mst_Designation where Desig_name='" + SqlText(dt.Rows[i]["Designation"].ToString().Replace("&nbsp;", "").Trim()) + "'");
                        if (desigRows.Rows.Count > 0)
                        { 
                            desigid = Convert.ToInt32(desigRows.Rows[0]["Desigid"].ToString());
                        }
                        else
                        {
                            Database.ExecuteText(conn, "insert into dbo.Mst_Designation(Desig_name) values('" + SqlText(dt.Rows[i]["Designation"].ToString().Replace("&nbsp;;","").Trim()) + "')");

                            DataTable dtcon = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "select max(Desigid) as Desigid from dbo.mst_Designation");
                            if (dtcon.Rows.Count > 0)
                            {
                                desigid = Convert.ToInt32(dtcon.Rows[0]["Desigid"].ToString());
                            }
                            else
                            {
                                desigid = 1;
                            }

                        }

                         // The branch must already exist. The first unknown branch alerts and ends
                         // the whole save, and later rows stay in Temp_template.
                         DataTable branchRows = Database.ExecuteTextDataTable(conn, "select Branchid from dbo.mst_Branch where Branch_name='" + SqlText(dt.Rows[i]["Branchname"].ToString().Replace("&nbsp;", "").Trim()) + "'");
                         if (branchRows.Rows.Count > 0)
                         {
                             BranchId = Convert.ToInt32(branchRows.Rows[0]["Branchid"].ToString());
                         }
                         else
                         {
                             string alertmsg = "<script> alert('Message: Branch Not Found" + HttpUtility.JavaScriptStringEncode(dt.Rows[i]["Branchname"].ToString()) + "')</script>";
                             this.Page.RegisterStartupScript("vv", alertmsg.ToString());
                             return; 
                         }

                     // An unknown company does not stop the row: it is saved with company id 1 and
                     // an alert is registered.
                     DataTable dtCo = Database.ExecuteTextDataTable(conn, "select CompanyID from dbo.mst_company where Companyname='" + SqlText(dt.Rows[i]["Companyname"].ToString().Replace("&nbsp;", "")) + "'");
                     if (dtCo.Rows.Count > 0)
                     {
                         companyid = Convert.ToInt32(dtCo.Rows[0]["CompanyID"].ToString());
                     }
                     else
                     {
                         companyid = 1;
                         string alertmsg = "<script> alert('Message: Company Not Found')</script>";
                         this.Page.RegisterStartupScript("vv", alertmsg.ToString());
                     }

                     // An unknown office-time policy silently gets id 1.
                     DataTable officetime = Database.ExecuteTextDataTable(conn, "select OTimePoliceId from dbo.Mst_EmpOfficeTime where OfficeTimePolicyName='" + SqlText(dt.Rows[i]["OfficeTimePolicy"].ToString().Replace("&nbsp;", "")) + "'");
                     if (officetime.Rows.Count > 0)
                     {
                         OTimePoliceId = Convert.ToInt32(officetime.Rows[0]["OTimePoliceId"].ToString());
                     }
                     else
                     {
                         OTimePoliceId = 1;
                     }


                     // Any exception from here to the end of the row's processing is swallowed,
                     // and the loop moves on to the next staged row.
                     try
                     {

                         // The staged ShiftCode has already been padded by Replicateshift and must
                         // match mst_shift exactly, or the save stops with an alert.
                         DataTable funshiftstatus = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "select ShiftId from dbo.mst_shift Where ShiftCode='" + SqlText(dt.Rows[i]["ShiftCode"].ToString().Replace("&nbsp;", "")) + "'");

                         string funshiftcode = "0";

                        if (funshiftstatus.Rows.Count > 0)
                         {
                             funshiftcode = funshiftstatus.Rows[0]["ShiftId"].ToString();
                           
                         }
                         else
                         {
                             string alertmsg = "<script> alert('Message: Please check Shift')</script>";
                             this.Page.RegisterStartupScript("vv", alertmsg.ToString());
                             return;
                         }
                         DataTable dtCheckExistsEmpCode=null;
                        
                         try
                         {

                             // An employee counts as existing when the zero-padded card number or
                             // the paycode matches. The catch runs the same query once more.
                             dtCheckExistsEmpCode = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "select  CardNo  from  mst_employee  Where CardNo='" + SqlText(sReplicate(dt.Rows[i]["CardNo"].ToString().Trim(), 8)) + "'  or  empcode='" + SqlText(dt.Rows[i]["PayCode"].ToString()) + "' ");
                         
                         }
                         catch(Exception ex)
                         {
                             dtCheckExistsEmpCode = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "select  CardNo  from  mst_employee  Where CardNo='" + SqlText(sReplicate(dt.Rows[i]["CardNo"].ToString().Trim(), 8)) + "'  or  empcode='" + SqlText(dt.Rows[i]["PayCode"].ToString()) + "' ");
                         
                         }


                         if (dtCheckExistsEmpCode.Rows.Count > 0)
                         {
                             try
                             {

                                 // Updates the existing employee, matched here by padded card
                                 // number only. A match made only through paycode therefore
                                 // changes no row.
                                 Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "update  dbo.mst_employee set  " +
                                 "EmpCode='" + SqlText(dt.Rows[i]["Paycode"].ToString()) + "', empname='" + SqlText(dt.Rows[i]["EmployeeName"].ToString().Replace("&nbsp;", "")) + "',Fathername='" + SqlText(dt.Rows[i]["FatherName"].ToString().Replace("&nbsp;", "")) + "'," +
                                 "Companyid=" + companyid + ",deptid=" + deptid + ",desigid=" + desigid + ",Branchid=" + BranchId + ",OTimePoliceId=" + OTimePoliceId + "," +
                                 "Shiftid=" + funshiftcode.Replace("&nbsp;", "") + ",shiftcode='" + SqlText(dt.Rows[i]["ShiftCode"].ToString().Replace("&nbsp;", "")) + "',ShiftStartDate='" + SqlText(dt.Rows[i]["ShiftStartDate"].ToString().Replace("&nbsp;", "")) + "',DateOfJoin='" + SqlText(dt.Rows[i]["DateOfJoin"].ToString().Replace("&nbsp;", "")) + "',firstoffday='" + SqlText(dt.Rows[i]["WeeklyOFF"].ToString().Trim().Replace("&nbsp;", "")) + "',isautoshift=0,PhoneNo='" + SqlText(dt.Rows[i]["Phoneno"].ToString()) + "',DateofBirth='" + SqlText(dt.Rows[i]["DateofBirth"].ToString().Replace("&nbsp;", "")) + "',EmailAddress='" + SqlText(dt.Rows[i]["EmailAddress"].ToString().Replace("&nbsp;", "")) + "'  where cardno='" + SqlText(sReplicate(dt.Rows[i]["CardNo"].ToString(), 8).Replace("&nbsp;", "")) + "' ");
                                 // The staged row is removed only after the update succeeds. If
                                 // the update throws, the row stays in Temp_template.
                                 Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "Delete from dbo.Temp_template    where PayCode='" + SqlText(dt.Rows[i]["PayCode"].ToString().Replace("&nbsp;", "")) + "'");
                             
                             }
                             catch (Exception)
                             {

                             }
                         }
                         else
                         {

                             try
                             {
            
                         // The seat limit applies only when multi-user mode is "1" and the
                         // "showpricelist" connection-string entry is "1". If active employees
                         // already number at least Session["users"], the save stops before this
                         // insert.
                         if (Database.ismultiusers == "1" && System.Configuration.ConfigurationManager.ConnectionStrings["showpricelist"].ConnectionString.Trim() == "1")
                         {
                             DataTable dtvalidate = Database.ExecuteTextDataTable(Database._WF_APPLICATION, "Select convert(char(10),On_Date,101) as OnDate,Account_type from User_Info where  Domain='"+Session["DbName"].ToString()+"'");
                             if (dtvalidate.Rows.Count >= 0)
                             {
                                 int usercnt = int.Parse(Session["users"].ToString());
                                 DataTable dtcntemp = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select Empid as totalEmployee from dbo.mst_employee where   Active=1");
                                 if (dtcntemp.Rows.Count >= usercnt)
                                 {
                                     string alertmsg = "<script> alert('Message:  you Cant Add more then " + usercnt + " Users:')</script>";
                                     this.Page.RegisterStartupScript("vv", alertmsg.ToString());
                                     return;
                                 }
                             }
                         }

                                // Inserts the new employee with the paycode as the initial pwd,
                                // ReginDate NULL and isautoshift 0, and with the card number
                                // padded to 8 characters.
                                Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "Insert into dbo.mst_employee(empname,Fathername,empcode,cardno,Companyid,deptid,desigid,Branchid,OTimePoliceId,Shiftid,shiftcode,ShiftStartDate,DateOfJoin,ReginDate,pwd,firstoffday,isautoshift,PhoneNo,DateofBirth,EmailAddress,cardno1) values('" +
                               "" + SqlText(dt.Rows[i]["EmployeeName"].ToString().Replace("&nbsp;", "")) + "','" + SqlText(dt.Rows[i]["FatherName"].ToString().Replace("&nbsp;", "")) + "','" + SqlText(dt.Rows[i]["PayCode"].ToString().Replace("&nbsp;", "")) + "','" + SqlText(sReplicate(dt.Rows[i]["CardNo"].ToString(), 8).Replace("&nbsp;", "")) + "'," +
                               "" + companyid + "," + deptid + "," + desigid + "," + BranchId + "," + OTimePoliceId + "," + funshiftcode.Replace("&nbsp;", "") + ",'" + SqlText(dt.Rows[i]["ShiftCode"].ToString().Replace("&nbsp;", "")) + "','" + SqlText(dt.Rows[i]["ShiftStartDate"].ToString().Replace("&nbsp;", "")) + "','" + SqlText(dt.Rows[i]["DateOfJoin"].ToString().Replace("&nbsp;", "")) + "',NULL,'" + SqlText(dt.Rows[i]["PayCode"].ToString().Replace("&nbsp;", "")) + "','" + SqlText(dt.Rows[i]["WeeklyOFF"].ToString().Trim().Replace("&nbsp;", "")) + "',0,'" + SqlText(dt.Rows[i]["Phoneno"].ToString()) + "','" + SqlText(dt.Rows[i]["DateofBirth"].ToString().Replace("&nbsp;", "")) + "','" + SqlText(dt.Rows[i]["EmailAddress"].ToString().Replace("&nbsp;", "")) + "','"+SqlText(dt.Rows[i]["cardno1"].ToString().Replace("&nbsp;",""))+"')");
                                
                                
                                
                                Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "Delete from dbo.Temp_template    where PayCode='" + SqlText(dt.Rows[i]["PayCode"].ToString().Replace("&nbsp;", "")) + "'");
                                try
                                {

                                    string shiftcode = "";
                                    // Reads the shift code back by id for use as the half-day
                                    // shift code, falling back to "001" when no shift is found.
                                    DataTable shiftstatus = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "select ShiftCode from  dbo.Mst_Shift where Shiftid=" + funshiftcode.Replace("&nbsp;", "") + " ");

                                    if (shiftstatus.Rows.Count > 0)
                                    {
                                        shiftcode = shiftstatus.Rows[0]["ShiftCode"].ToString().Trim();
                                    }
                                    else
                                    {
                                        shiftcode = "001";
                                    }
                                    // Registers cardno1 in tblEnroll only when it has more than 3
                                    // characters. The enroll number is the padded card parsed as
                                    // an integer, so "123" becomes "00000123" and then 123. Finger
                                    // 11's entry is deleted before the insert. A non-numeric value
                                    // throws during parsing and the enrollment is skipped.
                                    if (dt.Rows[i]["cardno1"].ToString().Replace("&nbsp;", "").Trim().Length > 3)
                                    {
                                        try
                                        {
                                            int intenroll = int.Parse(sReplicate(dt.Rows[i]["CardNo"].ToString(), 8).Replace("&nbsp;", "").Trim());
                                            Database.ExecuteText(Database._WF_APPLICATION, "Delete From tblEnroll Where  EnrollNumber=" + intenroll + "  and  FingerNumber=11");
                                            Database.ExecuteText(Database._WF_APPLICATION, "Insert into  tblEnroll(EnrollNumber,FingerNumber,pwd) Values(" + intenroll + ",11," + long.Parse(dt.Rows[i]["cardno1"].ToString().Replace("&nbsp;", "")) + ")");
                                        }
                                        catch (Exception)
                                        {
 
                                        }
                                    }
                                    // Sets fixed-shift defaults on the new employee, found by
                                    // empcode, and marks the employee active.
                                    Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "update dbo.mst_employee set superiourname=1, " +
                                        " shifttype='Fixed',shiftpatternid='',isautoshift=0,auto_shifts='',secondoffdaytype='None' ,secondoffday='None',  halfdayshiftid=1,secondweekoffdays='',shiftremaindays=0,cdays=7,halfdayshiftcode='" + SqlText(shiftcode) + "'    " +
                                        " ,imagepath='',  by_user =1,bsalary=0,active=1 where empcode='" + SqlText(dt.Rows[i]["PayCode"].ToString().Replace("&nbsp;", "")) + "'");


                                }
                                catch (Exception)
                                {
                                }                  
                            }
                         catch (Exception)
                         {

                            
                        
                        }
                     }

                         }
                     catch (Exception)
                     {
                       
                     }

                }
            }

            // Shown after the loop ends. Because of the shared "vv" key, it is dropped if a
            // company alert was already registered during this save.
            string donemsg = "<script> alert('Message: Master Created')</script>";
            this.Page.RegisterStartupScript("vv", donemsg.ToString());
    }

    }
    /// <summary>
    /// Cancel leaves the page for welcome.aspx without touching the staged rows.
    /// </summary>
    protected void cmdcancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("welcome.aspx");
    }
}
