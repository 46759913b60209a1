/*
 * Lists employees limited by the session's branch and department permissions and lets a user edit
 * one employee's daily shift codes over a range of at most 31 days. On the first request,
 * Page_Load binds the 31 shift dropdowns, runs schema additions, copies stored profile pictures
 * out to files, sets the default date range and checks permission 32. Picking a grid row stores
 * the empid in lblEMpidid, which generatedate_Click uses to fill the fixed date/dropdown pairs and
 * btnsavelog_Click uses to write the chosen codes back to Tran_Attendance. Both read fromdate and
 * todate as dd/MM/yyyy by fixed character positions. The grid also supports paging, select-all,
 * deletion of checked employees and a CSV export.
 */
using System;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Xml;
using System.Data;
using System.Data.SqlClient;
using System.IO;

public partial class ChangeShiftNew : System.Web.UI.Page
{

    #region Login
    /// <summary>
    /// Base64 of the input's UTF-8 bytes, so the literal "500" (bytes 0x35 0x30 0x30) becomes
    /// "NTAw"; GetBytes returns its own array, which replaces the one sized from the input length.
    /// </summary>
    private string Encryptdata(string password)
    {
        string strmsg = string.Empty;
        byte[] encode = new byte[password.Length];
        encode = System.Text.Encoding.UTF8.GetBytes(password);
        strmsg = Convert.ToBase64String(encode);
        return strmsg;
    }
    /// <summary>
    /// Reverses Encryptdata: Base64 decode, then UTF-8 decode, sizing the char array with
    /// GetCharCount before filling it; input that isn't Base64 throws FormatException to the
    /// caller.
    /// </summary>
    private string Decryptdata(string encryptpwd)
    {
        string decryptpwd = string.Empty;
        UTF8Encoding encodepwd = new UTF8Encoding();
        Decoder Decode = encodepwd.GetDecoder();
        byte[] todecode_byte = Convert.FromBase64String(encryptpwd);
        int charCount = Decode.GetCharCount(todecode_byte, 0, todecode_byte.Length);
        char[] decoded_char = new char[charCount];
        Decode.GetChars(todecode_byte, 0, todecode_byte.Length, decoded_char, 0);
        decryptpwd = new String(decoded_char);
        return decryptpwd;
    }

    /// <summary>
    /// Ensures a Totalemployee column, reads the newest config row (highest Id), caches its decoded
    /// Totalemployee in Session["users"] and redirects when the decoded FDate is over a year old or
    /// no config row exists.
    /// </summary>
    private void checklic()
    {
        try
        {
            try
            {
                // Both statements share one try, so once the column exists the ALTER throws and
                // the update is skipped; the encoded value is written only on the run that adds
                // the column, and then to every config row.
                Database.ExecuteText(Session["con"].ToString(), "Alter table  config Add    Totalemployee varchar(200)");
                Database.ExecuteText(Session["con"].ToString(), "update dbo.Config  set  Totalemployee='" + Encryptdata("500") + "'");
            }
            catch (Exception ex)
            { 
            }

            DataTable dt = Database.ExecuteTextDataTable(Session["con"].ToString(),"select  * from  config  where ID=(select MAX(Id) from config)");
            if (dt.Rows.Count > 0)
            {
                Session["users"] = Decryptdata(dt.Rows[0]["Totalemployee"].ToString()).Trim();
                // FDate must decode to text DateTime.Parse accepts; otherwise the exception lands
                // in the outer empty catch and no redirect happens.
                DateTime inidate = DateTime.Parse(Decryptdata(dt.Rows[0]["FDate"].ToString()));
                // Days counts whole days, so an FDate 366 days back gives 366 > 365 and redirects,
                // while one exactly 365 days back does not.
                if (DateTime.Now.Subtract(inidate).Days > 365)
                {
                    // Response.Redirect(url) ends the response by raising ThreadAbortException,
                    // which the runtime rethrows after the empty catch, so the redirect still
                    // takes effect.
                    Response.Redirect("welcome.aspx");
                }
            }
            else
            {
                Response.Redirect("Licence.aspx");
            }
        }
        catch (Exception ex)
        { 
        }
    }

    #endregion

    #region Form Event
    protected void Page_Load(object sender, EventArgs e)
    {
        // Stops browsers and proxies from caching the page, so going back re-requests it instead
        // of showing stale data.
        Response.Cache.SetCacheability(HttpCacheability.NoCache); 
        try
        {
            // Only a probe: a missing Session["Con"] makes ToString throw NullReferenceException,
            // which sends the user to default.aspx before any database work.
            string conn = Context.Session["Con"].ToString();
        }
        catch (Exception ex)
        {
            Response.Redirect("default.aspx");
        }

        if (!IsPostBack)
        {
            // The first SELECT yields one "OFF" row and the UNION ALL appends every shift code, so
            // "OFF" is the first item; if mst_shift is empty both parts are empty and no dropdown
            // is bound.
            DataTable dt = Database.ExecuteTextDataTable(Context.Session["Con"].ToString(), " select top 1 'OFF' as ShiftCode from dbo.mst_shift  Union All  select ShiftCode from dbo.mst_shift ");
  
         if (dt.Rows.Count > 0)
                {
                    // With no DataValueField each item's value equals its text, which is what lets
                    // generatedate_Click set SelectedValue straight from a stored shift code; in1
                    // to in31 all share the same table.
                    in1.DataSource = dt;
                    in1.DataTextField = "ShiftCode";
                    in1.DataBind();

                    in2.DataSource = dt;
                    in2.DataTextField = "ShiftCode";
                    in2.DataBind();

                    in3.DataSource = dt;
                    in3.DataTextField = "ShiftCode";
                    in3.DataBind();

                    in4.DataSource = dt;
                    in4.DataTextField = "ShiftCode";
                    in4.DataBind();

                    in5.DataSource = dt;
                    in5.DataTextField = "ShiftCode";
                    in5.DataBind();

                    in6.DataSource = dt;
                    in6.DataTextField = "ShiftCode";
                    in6.DataBind();

                    in7.DataSource = dt;
                    in7.DataTextField = "ShiftCode";
                    in7.DataBind();

                    in8.DataSource = dt;
                    in8.DataTextField = "ShiftCode";
                    in8.DataBind();

                    in9.DataSource = dt;
                    in9.DataTextField = "ShiftCode";
                    in9.DataBind();

                    in10.DataSource = dt;
                    in10.DataTextField = "ShiftCode";
                    in10.DataBind();

                    in11.DataSource = dt;
                    in11.DataTextField = "ShiftCode";
                    in11.DataBind();

                    in12.DataSource = dt;
                    in12.DataTextField = "ShiftCode";
                    in12.DataBind();

                    in13.DataSource = dt;
                    in13.DataTextField = "ShiftCode";
                    in13.DataBind();

                    in14.DataSource = dt;
                    in14.DataTextField = "ShiftCode";
                    in14.DataBind();

                    in15.DataSource = dt;
                    in15.DataTextField = "ShiftCode";
                    in15.DataBind();

                    in16.DataSource = dt;
                    in16.DataTextField = "ShiftCode";
                    in16.DataBind();

                    in17.DataSource = dt;
                    in17.DataTextField = "ShiftCode";
                    in17.DataBind();

                    in18.DataSource = dt;
                    in18.DataTextField = "ShiftCode";
                    in18.DataBind();

                    in19.DataSource = dt;
                    in19.DataTextField = "ShiftCode";
                    in19.DataBind();

                    in20.DataSource = dt;
                    in20.DataTextField = "ShiftCode";
                    in20.DataBind();

                    in21.DataSource = dt;
                    in21.DataTextField = "ShiftCode";
                    in21.DataBind();

                    in22.DataSource = dt;
                    in22.DataTextField = "ShiftCode";
                    in22.DataBind();

                    in23.DataSource = dt;
                    in23.DataTextField = "ShiftCode";
                    in23.DataBind();

                    in24.DataSource = dt;
                    in24.DataTextField = "ShiftCode";
                    in24.DataBind();

                    in25.DataSource = dt;
                    in25.DataTextField = "ShiftCode";
                    in25.DataBind();

                    in26.DataSource = dt;
                    in26.DataTextField = "ShiftCode";
                    in26.DataBind();

                    in27.DataSource = dt;
                    in27.DataTextField = "ShiftCode";
                    in27.DataBind();

                    in28.DataSource = dt;
                    in28.DataTextField = "ShiftCode";
                    in28.DataBind();

                    in29.DataSource = dt;
                    in29.DataTextField = "ShiftCode";
                    in29.DataBind();

                    in30.DataSource = dt;
                    in30.DataTextField = "ShiftCode";
                    in30.DataBind();

                    in31.DataSource = dt;
                    in31.DataTextField = "ShiftCode";
                    in31.DataBind();
                }
                 
             // These labels stay hidden until generatedate_Click loads 16 or more days.
             lblt3.Visible = false;
             lblt4.Visible = false;
             try
             {
                 // Adds the column when missing; when it already exists the ALTER fails and the
                 // empty catch ignores it.
                 Database.ExecuteTextDataTable(Context.Session["Con"].ToString(), " Alter table mst_employee   Add  WeekTimeZone5 int  ");
             }
             catch (Exception ex)
             {
             }

            try
            {                
                try
                {
                    // The folder is named after the connection string's Initial Catalog, giving
                    // each database its own directory under GPSPUNCH.
                    SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(Context.Session["Con"].ToString());
                    string database = builder.InitialCatalog;
                    string FolderName = Server.MapPath("~/GPSPUNCH/" + database);
                    if (!System.IO.Directory.Exists(FolderName))
                    {
                        System.IO.Directory.CreateDirectory(FolderName);
                    }
                }
                catch (Exception ex)
                {
                }

                DataTable employeePhotos;
                // Moves pictures out of the table: each stored image is written to
                // UserPhoto/<database>/<empcode>.Jpg and the column is then set to null, so the
                // next first load finds only newly stored pictures.
                employeePhotos = Database.ExecuteTextDataTable(Context.Session["Con"].ToString(), " select empcode,ProfilePic from mst_employee  where ProfilePic is not null  ");
                if (employeePhotos.Rows.Count > 0)
                {
                    for (int i = 0; i <= employeePhotos.Rows.Count - 1; i++)
                    {
                        try
                        {
                            byte[] imgDatas = (byte[])employeePhotos.Rows[i]["ProfilePic"];
                            
                            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(Context.Session["Con"].ToString());
                            string database = builder.InitialCatalog;

                            System.IO.Directory.CreateDirectory(Server.MapPath("~/UserPhoto/" + database));
                            // Path.GetFileName keeps only the text after the last path separator,
                            // so an empcode such as "a/b" is written as b.Jpg; CreateDirectory
                            // does nothing when the folder already exists.
                            System.IO.File.WriteAllBytes(Server.MapPath("~/UserPhoto/" + database +"/"    + System.IO.Path.GetFileName(employeePhotos.Rows[i]["empcode"].ToString().Trim()) + ".Jpg"), imgDatas);

                            string url = "~/UserPhoto/" + database + "/" + employeePhotos.Rows[i]["empcode"].ToString().Trim() + ".Jpg";
                        }
                        catch (Exception ex)
                        {
                        }
                        // Single quotes in the code are doubled so the value stays inside the SQL
                        // string literal.
                        Database.ExecuteText(Context.Session["Con"].ToString(), "update mst_employee  set  ProfilePic=null  where  empcode = '" 
                        + employeePhotos.Rows[i]["empcode"].ToString().Trim().Replace("'", "''") + "'");

                    }

                }
               
            }
            catch (Exception ex)
            {
            }

            // A menutype of "H" gives a full-width container, anything else a fixed-width one; the
            // header class is the same in both branches.
            if (Database.menutype == "H")
            {
                this.Employee1234.Attributes.Add("class", "container-fluid");
                this.cardheadergreen.Attributes.Add("class", "card-header card-header-warning card-header-green");
            }
            else
            {
                this.Employee1234.Attributes.Add("class", "container");
                this.cardheadergreen.Attributes.Add("class", "card-header card-header-warning card-header-green");            
            }


            if (Session["language"] != null)
            {
                string language = Session["language"].ToString().Trim();
                // Only "English" causes App_Data/English.xml to be loaded into a DataSet; the
                // reader is closed once ReadXml has consumed it.
                if (language == "English")
                {
                    XmlTextReader textreader = new XmlTextReader(Server.MapPath("~/App_Data/" + language + ".xml"));
                    //Load the reader into the dataset.
                    DataSet ds = new DataSet();
                    ds.ReadXml(textreader);
                    textreader.Close();
                    int dscount = ds.Tables.Count;
                }
            }

            Title = "Realtime-Employee List";
            if (Session["uid"] == null)
            {
                // Redirect ends the response; the return keeps the rest of the method from running
                // if it doesn't.
                Response.Redirect("Default.aspx");
                return;
            }
            try
            {
                // This runs after the photo query at the top of the method; on a database without
                // ProfilePic that query fails into the empty catch, and the copying starts on the
                // next first load once this ALTER has added the column.
                Database.ExecuteText(Context.Session["Con"].ToString(), "Alter TAble Mst_employee Add ProfilePic Image ");
            }
            catch (Exception ex)
            {
            }
            // An empty fromdate means a first visit, so the grid is bound once and the range
            // defaults to the 1st of the current month ("01" is a literal, e.g. "01/03/yyyy" in
            // March) through today.
            if (fromdate.Value == "")
            {
                this.Binddata();
                fromdate.Value = DateTime.Now.ToString("01/MM/yyyy");
            }
            if (todate.Value == "")
            {
                todate.Value = System.DateTime.Now.ToString("dd/MM/yyyy");             
            }

            // Runs last, so a user without permission 32 is redirected only after the page setup
            // above has run.
            this.CheckRights();
        }
    }

    /// <summary>
    /// Reads the user's comma-separated permission list and redirects to welcome.aspx unless it
    /// holds 32; the session user "emp" gets a fixed list instead of a database row.
    /// </summary>
    private void CheckRights()
    {    
        string rights = "";
        try
        {
              
            if (Session["uid"].ToString() != "emp")
            {
                rights = Database.ExecuteTextDataTable(Context.Session["Con"].ToString(), "Select * from  Mst_user Where  User_Id=" + Session["uid"].ToString().Trim()).Rows[0]["per"].ToString();
            }
            else
            {
                          // This fixed list has no 32, so "emp" sessions are sent to welcome.aspx.
                          rights = "21,42,43,52,27";
            }

            string permissionNumber;
            permissionNumber = "";
            int checkper;
            checkper = 32;
            bool found;
            found = false;
            string mychar;
            // Digits accumulate until a comma, which closes and compares one number; for "21,
            // 32,5" the spaces are trimmed per character, 21 fails, 32 sets found, and "5" is left
            // for the check after the loop.
            foreach (char c in rights)
            {
                mychar = c.ToString();
                if (mychar == ",")
                {
                    if (checkper == Convert.ToInt32(permissionNumber))
                    {
                        found = true;
                    }
                    permissionNumber = "";
                }
                else
                {
                    permissionNumber = permissionNumber + mychar.Trim();
                }

            }
            // Compares the last number, which has no trailing comma; an empty rights string leaves
            // found false and redirects.
            if (permissionNumber.Length > 0 && checkper == Convert.ToInt32(permissionNumber))
            {
                found = true;
            }
            if (found==false)
            {
                Response.Redirect("welcome.aspx");
            }

        }

        catch (Exception ex)
        {
        }
    }

    #endregion

    #region Method


    private DataTable SelectByEmpId(string sql, string empid)
    {
        using (SqlConnection con = new SqlConnection(Context.Session["Con"].ToString()))
        using (SqlCommand cmd = new SqlCommand(sql, con))
        using (SqlDataAdapter da = new SqlDataAdapter(cmd))
        {
            cmd.Parameters.AddWithValue("@empid", empid);
            DataTable dt = new DataTable();
            da.Fill(dt);
            return dt;
        }
    }

    /// <summary>
    /// The grid keeps no data between postbacks, so after changing the page index it has to be
    /// reloaded from the database.
    /// </summary>
    protected void Grid1_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        this.Grid1.PageIndex = e.NewPageIndex;
        Binddata();
    }
    #endregion

    #region other events
    /// <summary>
    /// Loads the employee grid; null or empty permission lists become "0", and the lists are placed
    /// as-is inside IN(...), so a Branch_per of "1,3" gives "a.branchId in(1,3)".
    /// </summary>
    public void Binddata()
    {

       

        string str_branchpermission = "";
        if (Session["Branch_per"] != null)
        {
            str_branchpermission = Session["Branch_per"].ToString();
            if (str_branchpermission.Length == 0)
            {
                str_branchpermission = "0";
            }
        }
        else
        {
            Session["Branch_per"] = "0";
            str_branchpermission = "0";
        }

        string str_DEpartmentpermission = "";

        if (Session["Department_per"] != null)
        {
            str_DEpartmentpermission = Session["Department_per"].ToString();
            if (str_DEpartmentpermission.Length == 0)
            {
                str_DEpartmentpermission = "0";
            }
        }
        else
        {
            Session["Department_per"] = "0";
            str_DEpartmentpermission = "0";
        }
        string query = "SELECT [EmpId],[EmpName] as  EmpName,[Cardno],[EmpCode],[Dept_Name],[Desig_Name],pwd  as [DateofJoin],d.Branch_Name as Branch" ;
         query = query + "  FROM dbo.mst_employee a,dbo.[mst_DEpartment] b, dbo.[mst_designation] c,dbo.mst_branch d   ";
        // Unlike the CSV export, this keeps only rows whose ReginDate is under 6 characters long,
        // and it uses comma-style inner joins, so employees without a matching department,
        // designation or branch are left out.
        query = query + " where a.[DeptId]=b.[DeptId] and a.branchId=d.branchId and a.DesigId=c.DesigId and a.branchId in("
        + str_branchpermission + ") and a.DeptId in(" + str_DEpartmentpermission + ") and len(ReginDate)<6 Order by Branch_NAme,Empcode";

        DataTable dt = Database.ExecuteTextDataTable(Context.Session["Con"].ToString(), query);

        // The total counts every matching row, not just the rows on the current grid page.
        totalemp.Text = "Total Employee :" + dt.Rows.Count.ToString();   
        if (dt.Rows.Count > 0)
        {
                this.Grid1.DataSource = dt;
                this.Grid1.DataBind();
        }
        else
        {
                dt = null;
                this.Grid1.DataSource = dt;
                this.Grid1.DataBind();
                Grid1.EmptyDataText = "There is no record";
        }
    }
    /// <summary>
    /// Deletes each checked employee on the current page through the business object and, only when
    /// that call returns 0, also deletes the employee's tran_Attendance rows; the grid is then
    /// rebuilt.
    /// </summary>
    protected void BtnDel_Click(object sender, EventArgs e)
    {
            foreach (GridViewRow gvr in Grid1.Rows)
            {
                CheckBox cb = (CheckBox)gvr.FindControl("cbRows");
                if (cb.Checked)
                {
                    // The grid's data key for the row is the employee id, converted to decimal for
                    // the delete call.
                    int RowId = Convert.ToInt32(Grid1.DataKeys[gvr.RowIndex].Value);
  
                        decimal tmpRowId;
                        tmpRowId = Convert.ToDecimal(RowId);
                        int success = TelreVo.BusinessObject.Deletemst_employee(tmpRowId);
                        if (success == 0)
                        {
                            Database.ExecuteText(Context.Session["Con"].ToString(), "Delete from tran_Attendance Where empid=" + RowId + "");
                        }
                }                
            } 
            Binddata();
    }
    protected void BtnAdd_Click(object sender, EventArgs e)
    {              
                Response.Redirect("Employee.aspx?RowId=0");
    }

    protected void Button1_Click(object sender, EventArgs e)
    {
        Response.Redirect("Welcome.aspx");

    }
    protected void BtnImportFromExcel_Click(object sender, EventArgs e)
    {
        Response.Redirect("UploadTemplate.aspx");
    }

    protected void Grid1_DataBound(object sender, EventArgs e)
    {

    }
    /// <summary>
    /// Copies the header checkbox state to every data row's cbRows; only the rows of the current
    /// grid page exist to be changed.
    /// </summary>
    protected void CheckBox1_CheckedChanged(object sender, EventArgs e)
    {
        try
        {
            foreach (GridViewRow row in Grid1.Rows)
            {
                if (row.RowType == DataControlRowType.DataRow)
                {
                    CheckBox chkRow = (row.Cells[0].FindControl("cbRows") as CheckBox);

                    if (CheckBox1.Checked)
                    {
                        chkRow.Checked = true;
                    }
                    else
                    {
                        chkRow.Checked = false;
                    }
                   
                }
            }
        }
        catch
        { }
    }
    /// <summary>
    /// Streams every permitted employee as TotalEmployee.csv, using the same branch and department
    /// defaults as Binddata but without its ReginDate condition.
    /// </summary>
    protected void Button2_Click(object sender, EventArgs e)
    {
        string str_Data;
        str_Data = "";

        string str_branchpermission = "";
        if (Session["Branch_per"] != null)
        {
            str_branchpermission = Session["Branch_per"].ToString();
            if (str_branchpermission.Length == 0)
            {
                str_branchpermission = "0";
            }
        }
        else
        {
            Session["Branch_per"] = "0";
            str_branchpermission = "0";
        }

        string str_DEpartmentpermission = "";

        if (Session["Department_per"] != null)
        {
            str_DEpartmentpermission = Session["Department_per"].ToString();
            if (str_DEpartmentpermission.Length == 0)
            {
                str_DEpartmentpermission = "0";
            }
        }
        else
        {
            Session["Department_per"] = "0";
            str_DEpartmentpermission = "0";
        }

        string query = "SELECT [EmpName],[Cardno],[EmpCode],[Dept_Name],[Desig_Name],d.Branch_Name as Branch";
        query = query + "  FROM dbo.mst_employee a,dbo.[mst_DEpartment] b, dbo.[mst_designation] c,dbo.mst_branch d   ";
        query = query + " where a.[DeptId]=b.[DeptId] and a.branchId=d.branchId and a.DesigId=c.DesigId and a.branchId in("
        + str_branchpermission + ")  and a.DeptId in(" + str_DEpartmentpermission + ")  Order by Branch_NAme,Empcode";

        DataTable employees = Database.ExecuteTextDataTable(Context.Session["Con"].ToString(), query);


        int icolcount;
        string columnName;

        string[] Head = {"Employee Name", "Card No.", "Employee Code", "Department Name", "Designation Name","Branch" };
                
        columnName = "";
        {
            var loopTo = Head.Length - 1;
            // Every header and cell is followed by a comma, so each line ends with a trailing
            // comma before "\r\n".
            for (icolcount = 0; icolcount <= loopTo; icolcount++)
            {
                columnName = Head[icolcount];
                str_Data = (string)(str_Data + columnName + ",");
            }
            System.Data.DataRow row;
            str_Data = (string)(str_Data + "\r\n");
            if (employees.Rows.Count > 0)
            {
                var loopTo1 = employees.Rows.Count - 1;
                for (int jj = 0; jj <= loopTo1; jj++)
                {
                    {
                        row = employees.Rows[jj];
                        foreach (DataColumn currentCol in employees.Columns)
                        {
                            var cellValue = row[currentCol.ColumnName];
                            // Commas inside values become semicolons so they don't split columns,
                            // e.g. "Sales, North" is written as "Sales; North".
                            str_Data = str_Data + cellValue.ToString().Replace(",", ";") + ",";

                        }

                        str_Data = (string)(str_Data + "\r\n");
                    }

                }
            }
        }
        // Clear drops any page markup already buffered, and End stops the page so only the CSV
        // text is sent.
        Response.Clear();
        Response.Buffer = true;
        Response.AddHeader("content-disposition", "attachment;filename=TotalEmployee.csv");
        Response.Charset = "";
        Response.ContentType = "application/text";
        Response.Output.Write(str_Data);
        Response.Flush();
        Response.End();
    }
    /// <summary>
    /// All three radio buttons simply rebuild the grid through Binddata.
    /// </summary>
    protected void RadioButton3_CheckedChanged(object sender, EventArgs e)
    {
        Binddata(); 
    }
    protected void RadioButton2_CheckedChanged(object sender, EventArgs e)
    {
        Binddata(); 
    }
    protected void RadioButton1_CheckedChanged(object sender, EventArgs e)
    {        
        Binddata(); 
    }
    /// <summary>
    /// Shows UserPhoto/&lt;database&gt;/&lt;EmpCode&gt;.Jpg when that file exists, otherwise the
    /// generic profile icon, which is also the fallback when anything in the lookup throws.
    /// </summary>
    protected void Grid1_RowDataBound(object sender, GridViewRowEventArgs e)
    {


        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            try
            {
                DataRowView rowview = (System.Data.DataRowView)e.Row.DataItem;
                
               
                SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(Context.Session["Con"].ToString());
                string Empcode = rowview["EmpCode"].ToString();    
                string database = builder.InitialCatalog;
                string url = "~/UserPhoto/" + database + "/" + Empcode.Trim() + ".Jpg";
                if (!System.IO.File.Exists(Server.MapPath("~/UserPhoto/" + database + "/" + Empcode.Trim() + ".Jpg")))
                {
                    ((Image)e.Row.FindControl("Image1")).ImageUrl = "~/images/profile-icon.png";
                }
                else
                {
                    ((Image)e.Row.FindControl("Image1")).ImageUrl = url;
                }


            }
            catch (Exception ex)
            {
                 ((Image)e.Row.FindControl("Image1")).ImageUrl = "~/images/profile-icon.png";
            }
        }
    }
    /// <summary>
    /// Loads the selected employee's attendance rows for the date range into the fixed
    /// date/dropdown pairs, up to 31 of them.
    /// </summary>
    protected void generatedate_Click(object sender, EventArgs e)
    {
        try
        {
            if (lblEMpidid.Text.Trim().Length > 0)
            {
                DateTime startDate;
                DateTime todte;
                try
                {
                    // Expects dd/MM/yyyy: characters 6 to 9 are the year, 3 to 4 the month and 0
                    // to 1 the day, so "05/03/yyyy" becomes "yyyy-03-05"; shorter text throws and
                    // shows the alert.
                    string dateText = fromdate.Value.Substring(6, 4) + "-" + fromdate.Value.Substring(3, 2) + "-" + fromdate.Value.Substring(0, 2);
                    DateTime  parsedDate = DateTime.Parse(fromdate.Value.Substring(6, 4) + "-" + fromdate.Value.Substring(3, 2) + "-" + fromdate.Value.Substring(0, 2));
                }
                catch (Exception ex)
                {
                    string script = "<script> alert('Message: Please select date first')</script>";
                    this.Page.RegisterStartupScript("vv", script.ToString());
                    return;
                }

                try
                {
                    string dateText = todate.Value.Substring(6, 4) + "-" + todate.Value.Substring(3, 2) + "-" + todate.Value.Substring(0, 2);
                    DateTime parsedDate = DateTime.Parse(todate.Value.Substring(6, 4) + "-" + todate.Value.Substring(3, 2) + "-" + todate.Value.Substring(0, 2));
                }
                catch (Exception ex)
                {
                    string script = "<script> alert('Message: Please select date first')</script>";
                    this.Page.RegisterStartupScript("vv", script.ToString());
                    return;
                }

                double Employeeid;
                Employeeid = double.Parse(lblEMpidid.Text.Trim());
                startDate = DateTime.Parse(fromdate.Value.Substring(6, 4) + "-" + fromdate.Value.Substring(3, 2) + "-" + fromdate.Value.Substring(0, 2));
                todte = DateTime.Parse(todate.Value.Substring(6, 4) + "-" + todate.Value.Substring(3, 2) + "-" + todate.Value.Substring(0, 2));

             
                // Allows at most 30 days of difference, i.e. 31 calendar days inclusive: the 1st
                // to the 31st passes (30), while the 1st to the 1st of the next month after a
                // 31-day month gives 31 and is refused.
                if (todte.Subtract(startDate).Days > 30)
                {
                    string script = "<script> alert('Message: cant select more then 31 Days')</script>";
                    this.Page.RegisterStartupScript("vv", script.ToString());
                    return;
                }

              

                string query;
                DataTable dt;
                dt = null;
                // Style 103 shows each date as dd/mm/yyyy, matching what btnsavelog_Click parses
                // back; the filter compares style-112 yyyymmdd strings, whose text order matches
                // date order.
                query = "select convert(char(10), dateoffice,103) as Att_Date ,";
                query = query + "  SHIFTATTENDED  from tran_attendance where empid ="
                    + Employeeid + " and convert(char(10), dateoffice,112) between '" + startDate.ToString("yyyyMMdd") + "' and '" + todte.ToString("yyyyMMdd") + "' order  by dateoffice";


                dt = Database.ExecuteTextDataTable(Context.Session["Con"].ToString(), query);
                // If no attendance rows exist for the range, nothing can be edited, so the user is
                // told to create shifts first.
                if (dt.Rows.Count == 0)
                {
                    string script = "<script> alert('Message: Please Genrate shift for this month First')</script>";
                    this.Page.RegisterStartupScript("vv", script.ToString());
                    return;

                }
                // Hides all 31 pairs so pairs left over from a larger earlier load don't stay
                // visible.
                for (int ik = 0; ik <= 30; ik++)
                {
                    ((TextBox)(updatelogdiv.FindControl("date" + (ik + 1)))).Visible = false;
                    ((DropDownList)(updatelogdiv.FindControl("in" + (ik + 1)))).Visible = false;
                }
              


                updatelogdiv.Visible = true;
                // 16 or more rows show the extra labels lblt3 and lblt4; fewer keep them hidden.
                if (Convert.ToInt16(dt.Rows.Count) < 16)
                {
                    lblt3.Visible = false;
                    lblt4.Visible = false;
                }
                else
                {
                    lblt3.Visible = true;
                    lblt4.Visible = true;
                }

                // Pair n shows row n-1, so 28 rows fill date1/in1 through date28/in28 and hide the
                // rest; a stored code missing from the dropdown makes SelectedValue throw into the
                // outer catch.
                for (int ik = 0; ik <= 30; ik++)
                {
                    if (ik < dt.Rows.Count)
                    {                       
                        TextBox datebox = (TextBox)(updatelogdiv.FindControl("date" + (ik + 1)));
                        datebox.Text = dt.Rows[ik]["Att_Date"].ToString();
                        datebox.Visible = true;

                        DropDownList dp_box = (DropDownList)(updatelogdiv.FindControl("in" + (ik + 1)));
                        dp_box.SelectedValue = dt.Rows[ik]["SHIFTATTENDED"].ToString();
                        dp_box.Visible = true;

                    }
                    else
                    {
                            ((TextBox)(updatelogdiv.FindControl("date" + (ik + 1)))).Visible = false;
                            ((DropDownList)(updatelogdiv.FindControl("in" + (ik + 1)))).Visible = false;
                    }
                }

            }
            else
            {
                string script = "<script> alert('Message:please select employee first')</script>";
                this.Page.RegisterStartupScript("vv", script.ToString());
            }
        }
        catch (Exception ex)
        {
        }
    }
    /// <summary>
    /// Saves the shift chosen in each visible dropdown back to Tran_Attendance for the selected
    /// employee.
    /// </summary>
    protected void btnsavelog_Click(object sender, EventArgs e)
    {
        try
        {
            if (lblEMpidid.Text.Trim().Length > 0)
            {
                // Checks the empid through a parameterized query and uses the value returned by
                // the database in the update below.
                DataTable emptable = SelectByEmpId("select empid from mst_employee  where empid=@empid", lblEMpidid.Text.Trim());
                if (emptable.Rows.Count > 0)
                {

                    string Employeeid = emptable.Rows[0]["empid"].ToString();
                    DateTime startDate;
                    DateTime todte;

                    try
                    {
                        DateTime parsedDate = DateTime.Parse(fromdate.Value.Substring(6, 4) + "-" + fromdate.Value.Substring(3, 2) + "-" + fromdate.Value.Substring(0, 2));
                        string dateText = fromdate.Value.Substring(6, 4) + "-" + fromdate.Value.Substring(3, 2) + "-" + fromdate.Value.Substring(0, 2);
                    }
                    catch (Exception ex)
                    {
                        string script1 = "<script> alert('Message: Please select date first')</script>";
                        this.Page.RegisterStartupScript("vv", script1.ToString());
                        return;
                    }


                    try
                    {                       

                        DateTime parsedDate = DateTime.Parse(todate.Value.Substring(6, 4) + "-" + todate.Value.Substring(3, 2) + "-" + todate.Value.Substring(0, 2));
                        string dateText = todate.Value.Substring(6, 4) + "-" + todate.Value.Substring(3, 2) + "-" + todate.Value.Substring(0, 2);
                    }
                    catch (Exception ex)
                    {
                        string script1 = "<script> alert('Message: Please select date first')</script>";
                        this.Page.RegisterStartupScript("vv", script1.ToString());
                        return;
                    }


                    Employeeid = emptable.Rows[0]["empid"].ToString();
                    startDate = DateTime.Parse(fromdate.Value.Substring(6, 4) + "-" + fromdate.Value.Substring(3, 2) + "-" + fromdate.Value.Substring(0, 2));
                    todte = DateTime.Parse(todate.Value.Substring(6, 4) + "-" + todate.Value.Substring(3, 2) + "-" + todate.Value.Substring(0, 2));
                    {
                        var days = todte.Subtract(startDate).Days;
                        {
                            var loopTo = days;
                            // Walks pairs 1 through days+1; each row's date comes from its own
                            // text box, not from startDate, so it matches the date
                            // generatedate_Click loaded into that box.
                            for (int ik = 0; ik <= loopTo; ik++)
                            {
                                TextBox datebox = (TextBox)(updatelogdiv.FindControl("date" + (ik + 1)));
                                // Text longer than 8 characters means the box holds a dd/mm/yyyy
                                // date; empty boxes are skipped.
                                if (datebox.Text.Length > 8)
                                {
                                    DateTime rowDate = DateTime.Parse(datebox.Text.Substring(6, 4) + "-" + datebox.Text.Substring(3, 2) + "-" + datebox.Text.Substring(0, 2));
                                    try
                                    {
                                        DropDownList intime = (DropDownList)(updatelogdiv.FindControl("in" + (ik + 1)));
                                        // Only codes longer than one character are written, so
                                        // "OFF" is saved but an empty or one-character selection
                                        // is ignored.
                                        if (intime.Text.Trim().Length > 1)
                                        {
                                            string indate = rowDate.ToString("yyyyMMdd").Trim();
                                            string shiftcode = intime.Text.Trim().Replace("'", "''");
                                            // Both SHIFT and SHIFTATTENDED are set for the
                                            // employee's row whose date matches in yyyymmdd form.
                                            Database.ExecuteText(Context.Session["Con"].ToString(), "update  Tran_Attendance set  SHIFT='" + shiftcode + "', SHIFTATTENDED='" + shiftcode + "'  where EmpId=" + Employeeid + " and convert(char(10), DateOFFICE,112)='" + indate + "'");
                                        }

                                       
                                    }
                                    catch (Exception ex)
                                    {
                                    }
                                }
                            }
                        }
                    }

                    string script = "<script> alert('Message :Shift Successfully Save.')</script>";
                    this.Page.RegisterStartupScript("vv", script.ToString());
                }
            }
        }
        catch (Exception ex)
        {
            // Any failure outside the per-row catches is shown to the user with the full exception
            // text.
            string script = "<script> alert('Error : " + ex + "')</script>";
            this.Page.RegisterStartupScript("vv", script.ToString());
            return;
        }
    }
    /// <summary>
    /// The row's CommandArgument is the employee id; it is kept in lblEMpidid, which the load and
    /// save handlers read later.
    /// </summary>
    protected void Grid1_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        object id = e.CommandArgument;
        if (id.ToString().Length > 0)
        {
            lblEMpidid.Text = id.ToString();
            try
            {
                DataTable employeeRows;
                employeeRows = SelectByEmpId("select empcode,Empname,Dept_Names from mst_employee  where empid=@empid", id.ToString());
                if (employeeRows.Rows.Count > 0)
                {
                    empopid.Text = "E.Code =" + employeeRows.Rows[0]["empcode"].ToString() + "  ,  Emp Name =" + employeeRows.Rows[0]["Empname"].ToString()
                        + "  , Department =" + employeeRows.Rows[0]["Dept_Names"].ToString();
                    // Loads the selected employee's shifts right away with the current date range;
                    // the null arguments are fine because generatedate_Click doesn't read them.
                    generatedate_Click(null, null);
                }
            }
            catch (Exception ex)
            {
                // On failure the exception text replaces the employee caption.
                empopid.Text = ex.ToString();
            }
        }
    }

    #endregion


}
