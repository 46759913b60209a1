/*
 * Lists the employees in the signed-in user's permitted branches and departments in a paged grid
 * with photos, exports them to CSV, deletes checked rows, and lets a user load one employee's
 * attendance and key in manual in and out punches. On the first request, Page_Load sets the date
 * range, adds columns and folders, checks the login and right 32, and binds the grid.
 * generatedate_Click writes attendance rows into the numbered textboxes inside updatelogdiv.
 * btnsavelog_Click reads those same boxes back and inserts rows into Tran_MachineRawPunch. Both
 * depend on the RowId query string and the fromdate/todate fields. Session values carry the
 * connection string (con), the user (uid) and the branch/department scope.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Xml;
public partial class BulkManualPunch : System.Web.UI.Page
{
    /// <summary>
    /// Turns text into its UTF-8 bytes and returns them as Base64. Decryptdata reverses this, so a
    /// value written here reads back unchanged there.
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
    /// Decodes a Base64 string to bytes and turns them into text with a UTF-8 decoder. Input that
    /// is not valid Base64 makes Convert.FromBase64String throw.
    /// </summary>
    private string Decryptdata(string encryptpwd)
    {
        string decryptpwd = string.Empty;
        UTF8Encoding encodepwd = new UTF8Encoding();
        Decoder Decode = encodepwd.GetDecoder();
        // The decoder is asked for the char count first, so the char array is sized exactly before
        // GetChars fills it.
        byte[] todecode_byte = Convert.FromBase64String(encryptpwd);
        int charCount = Decode.GetCharCount(todecode_byte, 0, todecode_byte.Length);
        char[] decoded_char = new char[charCount];
        Decode.GetChars(todecode_byte, 0, todecode_byte.Length, decoded_char, 0);
        decryptpwd = new String(decoded_char);
        return decryptpwd;
    }
    /// <summary>
    /// Reads the newest config row, selected by the highest Id. It stores the decoded Totalemployee
    /// value in Session["users"] and redirects to welcome.aspx when the decoded FDate is more than
    /// 365 days old. It redirects to Licence.aspx when config has no rows. Any other error is
    /// swallowed.
    /// </summary>
    private void checklic()
    {
        try
        {
            try
            {
                // Each call tries to add the column; an error, such as when the column already
                // exists, is swallowed by the inner catch.
                Database.ExecuteText(Session["con"].ToString(), "Alter table  config Add    Totalemployee varchar(200)");
                // The UPDATE has no WHERE clause, so every config row gets this encoded value on
                // every call, before the read below.
                Database.ExecuteText(Session["con"].ToString(), "update dbo.Config  set  Totalemployee='" + Encryptdata("500")+ "'");
            }
            catch (Exception ex)
            {
            }
            DataTable dtlic = Database.ExecuteTextDataTable(Session["con"].ToString(), "select  * from  config  where ID=(select MAX(Id) from config)");
            if (dtlic.Rows.Count > 0)
            {
                Session["users"] = Decryptdata(dtlic.Rows[0]["Totalemployee"].ToString()).Trim();
                // FDate is stored encoded too, so it must be decoded before DateTime.Parse can
                // read it.
                DateTime Fdate = DateTime.Parse(Decryptdata(dtlic.Rows[0]["FDate"].ToString()));
                // Days is whole days only: 365 days and some hours still passes, and 366
                // redirects.
                if (DateTime.Now.Subtract(Fdate).Days > 365)
                {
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

    protected void Page_Load(object sender, EventArgs e)
    {
        // Pages are marked not cacheable, so the browser back button reloads the grid and the
        // rights check.
        Response.Cache.SetCacheability(HttpCacheability.NoCache);
        if (!IsPostBack)
      {
            try
            {
                // Keeps the client date's month and year but forces the day to 01. For example,
                // day 15 of month 03 gives fromdate 01/03/yyyy and todate 15/03/yyyy.
                fromdate.Value = DateTime.Parse(HttpContext.Current.Session["ClientDate1"].ToString()).ToString("01/MM/yyyy");

                todate.Value = DateTime.Parse(HttpContext.Current.Session["ClientDate1"].ToString()).ToString("dd/MM/yyyy");
            }
            catch
            {
                // The server clock is used when ClientDate1 is missing or cannot be parsed.
                fromdate.Value = DateTime.Now.ToString("01/MM/yyyy");

                todate.Value = DateTime.Now.ToString("dd/MM/yyyy");
            }
            try
            {
                // Adds the column if it does not exist; the error raised when it is already there
                // is ignored.
                Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString() ,  " Alter table mst_employee   Add  WeekTimeZone5 int  ");
              

            }
            catch (Exception ex)
            {
            }

            try {
                try
                {
                    // The database name comes from the connection string's Initial Catalog, so
                    // each database gets its own folder under GPSPUNCH.
                    SqlConnectionStringBuilder connBuilder = new SqlConnectionStringBuilder(HttpContext.Current.Session["con"].ToString());
                    string Dbname = connBuilder.InitialCatalog;


                       
                    string gpsPunchPath = Server.MapPath("~/GPSPUNCH/" + Dbname);
                    if (!System.IO.Directory.Exists(gpsPunchPath))
                    {
                        System.IO.Directory.CreateDirectory(gpsPunchPath);
                    }
                }
                catch (Exception ex)
                {

                }
            }
            catch {

            }
            // Menu type "H" uses the full-width container class; any other value uses the
            // fixed-width one.
            if (Database.menutype == "H")
            {
         
                Employee1234.Attributes.Add("class", "container-fluid");
                cardheadergreen.Attributes.Add("class", "card-header card-header-warning card-header-green");
            
        }
            else
            {
             

                Employee1234.Attributes.Add("class", "container");
                cardheadergreen.Attributes.Add("class", "card-header card-header-warning card-header-green");
            }

            if (Session["language"] != null)
        {
            string str = Session["language"].ToString().Trim();
            if (str == "English")
            {
                XmlTextReader reader = new XmlTextReader(Server.MapPath("~/App_Data/" + str + ".xml"));
                reader.XmlResolver = null;
                DataSet ds = new DataSet();
                ds.ReadXml(reader);
                reader.Close();
            }
        }

        Title = "Realtime-Employee List";
            // The login check comes after the steps above, so those steps already touch
            // Session["con"] for a visitor with no uid.
            if (Session["uid"] == null)
            {
                Response.Redirect("Default.aspx");
                return;
            }
            try
            {
                // Like the other ALTERs, this runs on every first load and relies on the catch
                // when the column already exists.
                Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "Alter TAble Mst_employee Add ProfilePic Image ");
            }
            catch (Exception ex)
            {
            }

            // Binddata runs before CheckRights, so the grid is bound even when CheckRights then
            // redirects.
            Binddata();
            CheckRights();

            try
            {
                // A missing or non-numeric RowId throws here; the catch leaves the employee label
                // empty.
                int rowid = Convert.ToInt32(Request.QueryString["RowId"].ToString());
                DataTable dtemps = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "select empcode,Empname,Dept_Names from mst_employee  where empid=" + rowid + "");
                if (dtemps.Rows.Count > 0)
                {
                    // Shows the employee picked through RowId, the same employee that
                    // generatedate_Click and btnsavelog_Click work on.
                    empopid.Text = "E.Code =" + dtemps.Rows[0]["empcode"].ToString() + "  ,  Emp Name =" + dtemps.Rows[0]["Empname"].ToString() + "  , Department =" + dtemps.Rows[0]["Dept_Names"].ToString();
                }
            }
            catch (Exception ex)
            {
            }


        }
    }

    /// <summary>
    /// Finds the user's comma-separated permission list and redirects to welcome.aspx unless it
    /// contains id 32. Errors during the lookup, such as a missing Mst_user row, are swallowed.
    /// </summary>
    private void CheckRights()
    {


        string per = "";
        try
        {

            // For a real user id, the list comes from the per column of that user's Mst_user row;
            // the pseudo-user "emp" gets a fixed list.
            if (Session["uid"].ToString() != "emp")

            
                per = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select * from  Mst_user Where  User_Id=" + Session["uid"].ToString().Trim() + "").Rows[0]["per"].ToString();
            
            else
            {
                per = "21,42,43,52,27";
            }

            
            string idText = "";
            int IsValidUser = 32;
            bool FindPer = false;
            // Builds each id character by character and checks it only when a comma is reached. So
            // "5,32," matches, while in "5,32" the final 32 is never compared because no comma
            // follows it.
            foreach (var character in per)
            {
                if (character.ToString() == ",")
                {
                    int parsedId;
                    if (int.TryParse(idText, out parsedId) && IsValidUser == parsedId)
                    {
                        FindPer = true;
                    }
                    idText = "";
                }
                else
                {
                    // Whitespace characters become empty strings after Trim, so spaces around ids
                    // do not stop them from parsing.
                    idText = idText + character.ToString().Trim();
                }
            }

           


            if (FindPer == false)
            {
                Response.Redirect("welcome.aspx");
            }

           

        }
        catch(Exception ex)
        {
        }


    }

    /// <summary>
    /// The grid is re-bound after changing the page index, because its data is not kept between
    /// postbacks.
    /// </summary>
    protected void Grid1_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        Grid1.PageIndex = e.NewPageIndex;
        Binddata();
    }

    /// <summary>
    /// Binds Grid1 to employees whose branch and department ids fall within the session scope
    /// lists, and shows the row count in totalemp.
    /// </summary>
    public void Binddata()
    {


        string bb = "";

        // Branch_per is used as an SQL IN list. When it is null or empty, "0" is used instead, and
        // a null value is also written back to Session.
        if (Session["Branch_per"] != null)
        {
            bb = Session["Branch_per"].ToString();
            

            int lll = bb.Length;
            if(lll==0)
            {
                bb = "0";
            }
            

        }
        else
        {
            Session["Branch_per"]="0";
            bb = "0";
            
        }

        string dd="";
        if (Session["Department_per"] != null)
        {
            dd = Session["Department_per"].ToString();


            int lll = dd.Length;
            if(lll==0)
            {
                dd = "0";
            }
        }
        else
        {
            Session["Department_per"] = "0";
            dd = "0";
        }

         // Joins employee to department, designation and branch. When ReginDate is longer than 8
         // characters, the row is kept only until 45 days after that date. Otherwise the CASE
         // compares GETDATE()+45 with GETDATE(), which always holds, so the row is always kept.
         string   sql = "SELECT [EmpId],[EmpName] as  EmpName,[Cardno],[EmpCode],[Dept_Name],[Desig_Name],pwd  as [DateofJoin],d.Branch_Name as Branch  FROM dbo.mst_employee a,dbo.[mst_DEpartment] b, dbo.[mst_designation] c,dbo.mst_branch d " +
" where a.[DeptId]=b.[DeptId] and a.branchId=d.branchId and a.DesigId=c.DesigId and a.branchId in(" + bb + ") and a.DeptId in(" + dd + ") and (case when   len(ReginDate)>8 then  DATEADD(DAY , 45, cast (ReginDate as datetime)) else DATEADD(DAY , 45, cast ( GETDATE() as datetime)) end ) >=GETDATE()  Order by Branch_NAme,Empcode";
        DataTable ds = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(),sql);

		// The count is set before binding, so an empty result shows "Total Employee :0".
		totalemp.Text = "Total Employee :" + ds.Rows.Count.ToString();

		if (ds.Rows.Count > 0)
        {
            Grid1.DataSource = ds;
            Grid1.DataBind();
        }
        else
        {
            // Binding to null clears any rows left from an earlier bind.
            ds = null;


            Grid1.DataSource = ds;
            Grid1.DataBind();

            Grid1.EmptyDataText = "There is no record";

        }
    }
    /// <summary>
    /// For each checked row, takes the employee id from the grid's DataKeys and calls
    /// Deletemst_employee. The employee's tran_Attendance rows are deleted only when that call
    /// returns 0. The grid is re-bound afterwards.
    /// </summary>
    protected void BtnDel_Click(object sender, EventArgs e)
    {
        foreach (GridViewRow gvrow in Grid1.Rows)
        {
            CheckBox chk = (CheckBox)gvrow.FindControl("cbRows");
            if (chk != null & chk.Checked)
            {

                int empid = Convert.ToInt32(Grid1.DataKeys[gvrow.RowIndex].Value);

                int deleteResult = TelreVo.BusinessObject.Deletemst_employee(empid);
                if (deleteResult == 0)
                {

                    Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "Delete from tran_Attendance Where empid=" + empid + "");

                }
                else
                {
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
    /// Copies the header checkbox state to the cbRows checkbox of every data row on the current
    /// grid page only.
    /// </summary>
    protected void CheckBox1_CheckedChanged(object sender, EventArgs e)
    {
        try
        {

            foreach (GridViewRow gvrow in Grid1.Rows)
            {
                if (gvrow.RowType == DataControlRowType.DataRow)
                {
                  
                    CheckBox chk = (CheckBox)gvrow.FindControl("cbRows");
                    if (CheckBox1.Checked == true)
                        chk.Checked = true;
                    else
                        chk.Checked = false;
                }
            }
        }
        catch { }

    }
    /// <summary>
    /// Writes the in-scope employees to a CSV download named TotalEmployee.csv. It uses the same
    /// branch/department defaults as Binddata, but without the 45-day ReginDate filter, so the
    /// export can list more employees than the grid.
    /// </summary>
    protected void Button2_Click(object sender, EventArgs e)
    {
        string csv = string.Empty;

        string branchIds = "";

        if (Session["Branch_per"] != null)
        {
            branchIds = Session["Branch_per"].ToString();


            int idLength = branchIds.Length;
            if (idLength == 0)
            {
                branchIds = "0";
            }


        }
        else
        {
            Session["Branch_per"] = "0";
            branchIds = "0";

        }

        string deptIds = "";
        if (Session["Department_per"] != null)
        {
            deptIds = Session["Department_per"].ToString();


            int idLength = deptIds.Length;
            if (idLength == 0)
            {
                deptIds = "0";
            }
        }
        else
        {
            Session["Department_per"] = "0";
            deptIds = "0";
        }









        string sql = "SELECT [EmpName],[Cardno],[EmpCode],[Dept_Name],[Desig_Name],d.Branch_Name as Branch  FROM dbo.mst_employee a,dbo.[mst_DEpartment] b, dbo.[mst_designation] c,dbo.mst_branch d" +
" where a.[DeptId]=b.[DeptId] and a.branchId=d.branchId and a.DesigId=c.DesigId and a.branchId in(" + branchIds + ")  and a.DeptId in(" + deptIds + ")  Order by Branch_NAme,Empcode";
        DataTable employeeRows = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), sql);



            // The trailing comma in this string makes Split return an empty seventh entry. Each
            // entry is followed by a comma, so the header line ends in ",,".
            string columnName = "Employee Name,Card No.,Employee Code,Department Name,Designation Name,Branch,";
            foreach (string header in columnName.Split(','))
            {
                csv = csv + header + ',';
            }
            csv = csv + System.Environment.NewLine;
            if (employeeRows.Rows.Count > 0)
            {

                foreach (DataRow dr in employeeRows.Rows)
                {
                    // Each row writes every column of the query, six in all, in query order, which
                    // matches the header order.
                    for (int k = 0; k < employeeRows.Columns.Count; k++)
                    {

                        string rowText = "";
                        rowText = dr[employeeRows.Columns[k].ColumnName].ToString();
                        // Commas inside a value become semicolons, so a value cannot add a field;
                        // every value, including the last, is followed by a comma.
                        csv = csv + rowText.Replace(",", ";") + ',';

                    }







                    csv = csv + System.Environment.NewLine;
                }

            }

        // The response is cleared first, so only the CSV text reaches the client. Response.End
        // then stops the normal page render from being appended.
        Response.Clear();
        Response.Buffer = true;
        Response.AddHeader("content-disposition", "attachment;filename=TotalEmployee.csv");
        Response.Charset = "";
        Response.ContentType = "application/text";
        Response.Output.Write(csv);
        Response.Flush();
        Response.End();
    }

    /// <summary>
    /// Each radio button only re-binds the grid; Binddata reads no radio state, so the query is the
    /// same whichever is checked.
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
    /// Sets each row's Image1 to ~/UserPhoto/{database}/{EmpId}.Jpg when that file exists on the
    /// server. Otherwise, and on any error, it uses the default profile icon.
    /// </summary>
    protected void Grid1_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            try
            {

                DataRowView drView = e.Row.DataItem as DataRowView;


                SqlConnectionStringBuilder SqlString = new SqlConnectionStringBuilder(HttpContext.Current.Session["con"].ToString());
                // Despite the variable name, the photo file is named after EmpId, not EmpCode.
                string empcode = drView["EmpId"].ToString();





                string Dbname = SqlString.InitialCatalog;



                string imagePath = "~/UserPhoto/" + Dbname + "/" + empcode.Trim() + ".Jpg";


                if (File.Exists(Server.MapPath("~/UserPhoto/" + Dbname + "/" + empcode.Trim() + ".Jpg")) == false)
                {
                    (e.Row.FindControl("Image1") as Image).ImageUrl = "~/images/profile-icon.png";
                }
                else
                {
                    (e.Row.FindControl("Image1") as Image).ImageUrl = imagePath;

                }
            }
            catch (Exception ex)
            {
                (e.Row.FindControl("Image1") as Image).ImageUrl = "~/images/profile-icon.png";
            }
        }
    }

    /// <summary>
    /// Loads tran_attendance for the RowId employee between fromdate and todate, both in
    /// dd/MM/yyyy, into the numbered date/in/out/remark textboxes of updatelogdiv. If no rows
    /// exist, it first tries to generate them and asks the user to run it again.
    /// </summary>
    protected void generatedate_Click(object sender, EventArgs e)
    {

        try
        {
            // RowId must be present and greater than 0; a missing one throws and the outer catch
            // ends the click quietly.
            int rowid = Convert.ToInt32(Request.QueryString["RowId"].ToString());
            if (rowid > 0)
            {
                int empidexl = Convert.ToInt32(Request.QueryString["RowId"].ToString());
                DateTime startDate;
                DateTime endDate;
                try
                {

                    // Builds yyyy-MM-dd from the positions of dd/MM/yyyy, so "05/03/yyyy" becomes
                    // "yyyy-03-05". A shorter or malformed value throws and shows the alert.
                    string sDate = fromdate.Value.Substring(6, 4) + "-" + fromdate.Value.Substring(3, 2) + "-" + fromdate.Value.Substring(0, 2);
                    DateTime parsedDate = DateTime.Parse(fromdate.Value.Substring(6, 4) + "-" + fromdate.Value.Substring(3, 2) + "-" + fromdate.Value.Substring(0, 2));

                }
                catch (Exception aa)
                {
                    string script = "<script> alert('Message: Please select date first')</script>";
                    Page.RegisterStartupScript("vv", script.ToString());
                    return;
                }

                try
                {

                    string sDate = todate.Value.Substring(6, 4) + "-" + todate.Value.Substring(3, 2) + "-" + todate.Value.Substring(0, 2);
                    DateTime parsedDate = DateTime.Parse(todate.Value.Substring(6, 4) + "-" + todate.Value.Substring(3, 2) + "-" + todate.Value.Substring(0, 2));

                }
                catch (Exception aa)
                {
                    string script = "<script> alert('Message: Please select date first')</script>";
                    Page.RegisterStartupScript("vv", script.ToString());
                    return;
                }




                DataTable dtempatt;

                empidexl = Convert.ToInt32(Request.QueryString["RowId"].ToString());
                startDate = DateTime.Parse(fromdate.Value.Substring(6, 4) + "-" + fromdate.Value.Substring(3, 2) + "-" + fromdate.Value.Substring(0, 2));
                endDate = DateTime.Parse(todate.Value.Substring(6, 4) + "-" + todate.Value.Substring(3, 2) + "-" + todate.Value.Substring(0, 2));

                // The end date is inclusive. 01 to 31 of a month gives 30 and passes, covering 31
                // days; 01 to 32 days later is rejected.
                int days = endDate.Subtract(startDate).Days;

                if (days > 30)
                {
                    string rangeScript = "<script> alert('Message: cant select more then 31 Days')</script>";
                    Page.RegisterStartupScript("vv", rangeScript.ToString());
                    return;
                }

                dtempatt = null;
              

                // Convert style 112 makes yyyyMMdd strings, so the BETWEEN string comparison
                // follows date order. Style 103 gives dd/mm/yyyy for the date box, and style 108
                // cut to 5 characters gives HH:mm for the time boxes.
                dtempatt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "select convert(char(10), dateoffice,103) as Att_Date ,  convert(char(5), in1,108)  as In_time , convert(char(5), out2,108)  as Out_time ,remark as remark  from tran_attendance where empid =" + empidexl + " and convert(char(10), dateoffice,112) between '" + startDate.ToString("yyyyMMdd") + "' and '" + endDate.ToString("yyyyMMdd") + "' order  by dateoffice");



                if (dtempatt.Rows.Count == 0)
                {

                    try
                    {
                        // Generation errors are ignored. Either way the user is told to generate
                        // shifts, and the boxes stay hidden until the button is pressed again.
                        Process_Data.GenerateDutyRegisterforMonthFast ((double) empidexl, startDate, endDate, HttpContext.Current.Session["con"].ToString(), 0);
                    }
                    catch
                    {


                    }
                        string script = "<script> alert('Message: Please Genrate shift for this month First')</script>";
                    Page.RegisterStartupScript("vv", script.ToString());
                    return;


                }
                updatelogdiv.Visible = true;

                // Row i goes into the controls numbered i+1, so the page needs date1..date31 and
                // the matching in, out and remark boxes. A missing control throws and the outer
                // catch stops filling.
                for (int i = 0; i <= dtempatt.Rows .Count-1; i++)
                {
                   

               

                if (i <= dtempatt.Rows.Count)
                {
                    TextBox dateBox = (TextBox)updatelogdiv.FindControl("date" + (i+1));

                    dateBox.Text = dtempatt.Rows [i]["Att_Date"].ToString();
                    dateBox.Visible = true;

                    TextBox inBox = (TextBox)updatelogdiv.FindControl("in" + (i + 1));
                    inBox.Text = dtempatt.Rows[i]["In_time"].ToString();
                    inBox.Visible = true;

                    TextBox outBox = (TextBox)updatelogdiv.FindControl("out" + (i + 1));
                    outBox.Text = dtempatt.Rows[i]["Out_time"].ToString();
                    outBox.Visible = true;

                    TextBox remarkBox = (TextBox)updatelogdiv.FindControl("remark" + (i + 1));

                    remarkBox.Text = dtempatt.Rows[i]["remark"].ToString();
                    remarkBox.Visible = true;
                }
                else
                {

                    TextBox dateBox = (TextBox)updatelogdiv.FindControl("date" + (i + 1));

                    TextBox inBox = (TextBox)updatelogdiv.FindControl("in" + (i + 1));


                    TextBox outBox = (TextBox)updatelogdiv.FindControl("out" + (i + 1));

                    TextBox remarkBox = (TextBox)updatelogdiv.FindControl("remark" + (i + 1));

                    dateBox.Visible = true;
                    inBox.Visible = true;
                    outBox.Visible = true;
                    remarkBox.Visible = true;
                }

              

             



                }

            }
            else
            {
                string script = "<script> alert('Message:please select employee first')</script>";
                Page.RegisterStartupScript("vv", script.ToString());
            }

        }
        catch(Exception ex)
        {

        }
    }

    /// <summary>
    /// Reads the numbered boxes filled by generatedate_Click and inserts a manual punch into
    /// Tran_MachineRawPunch for every in or out time. A time is skipped when a punch already exists
    /// for the same card at that exact second.
    /// </summary>
    protected void btnsavelog_Click(object sender, EventArgs e)
    {
        DateTime Fdate = DateTime.Now; ;
        DateTime Tdate = DateTime.Now;


        // A missing RowId throws here, because this handler has no surrounding try.
        if (Convert.ToInt32(Request.QueryString["RowId"].ToString()) > 0)
        {
            DataTable employeeRows = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "select empcode,cardno from mst_employee  where empid=" + Convert.ToInt32(Request.QueryString["RowId"].ToString()) + "");
            if(employeeRows.Rows .Count >0)
            {
                // The card number is the key for punches and is also stored as PayCode in every
                // row inserted below.
                string cardno = employeeRows.Rows[0]["cardno"].ToString();

                try
                {

                    string sDate = fromdate.Value.Substring(6, 4) + "-" + fromdate.Value.Substring(3, 2) + "-" + fromdate.Value.Substring(0, 2);
                    DateTime parsedDate = DateTime.Parse(fromdate.Value.Substring(6, 4) + "-" + fromdate.Value.Substring(3, 2) + "-" + fromdate.Value.Substring(0, 2));

                }
                catch (Exception aa)
                {
                    string script = "<script> alert('Message: Please select date first')</script>";
                    Page.RegisterStartupScript("vv", script.ToString());
                    return;
                }

                try
                {

                    string sDate = todate.Value.Substring(6, 4) + "-" + todate.Value.Substring(3, 2) + "-" + todate.Value.Substring(0, 2);
                    DateTime parsedDate = DateTime.Parse(todate.Value.Substring(6, 4) + "-" + todate.Value.Substring(3, 2) + "-" + todate.Value.Substring(0, 2));

                }
                catch (Exception aa)
                {
                    string script = "<script> alert('Message: Please select date first')</script>";
                    Page.RegisterStartupScript("vv", script.ToString());
                    return;
                }


                int empidexl = Convert.ToInt32(Request.QueryString["RowId"].ToString());
               
                Fdate = DateTime.Parse(fromdate.Value.Substring(6, 4) + "-" + fromdate.Value.Substring(3, 2) + "-" + fromdate.Value.Substring(0, 2));
                Tdate = DateTime.Parse(todate.Value.Substring(6, 4) + "-" + todate.Value.Substring(3, 2) + "-" + todate.Value.Substring(0, 2));

                

                bool saveFailed = false;
                // Loops over every day from Fdate to Tdate inclusive. For example, 01 to 05 gives
                // i = 0..4, so boxes 1 to 5 are read; boxes left empty by generatedate_Click fail
                // the length check and are skipped.
                for (int i=0;i <= Tdate.Subtract(Fdate).Days;i++)
                {
                    string remark = "";
                    remark = ((System.Web.UI.WebControls.TextBox)(updatelogdiv.FindControl("remark" + (i + 1) + ""))).Text;

                    TextBox dateBox = (TextBox)updatelogdiv.FindControl("date" + (i + 1));

                    // Only a full dd/MM/yyyy text, 10 characters, gets past this check; an empty
                    // or cleared date box skips the whole day.
                    if (dateBox.Text.Length > 8)

                    {

                        DateTime punchDate = DateTime.Parse(dateBox.Text.Substring(6, 4) + "-" + dateBox.Text.Substring(3, 2) + "-" + dateBox.Text.Substring(0, 2));

                        try
                        {
                            TextBox inBox = (TextBox)updatelogdiv.FindControl("in" + (i + 1));
                            // A time needs more than 3 characters, so "9:30" or "09:30" is used
                            // and "930" is ignored.
                            if (inBox.Text.Trim().Length > 3)
                            {
                                string inPunchText = punchDate.ToString("yyyy-MM-dd").Trim() + " " + inBox.Text.Trim() ;
                                string inPunchValue = DateTime.Parse(inPunchText).ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
                                // BETWEEN with the same value at both ends is an exact-second
                                // match; a hit skips the insert so pressing save twice does not
                                // duplicate punches.
                                if (Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "select   cardno  from Tran_MachineRawPunch where cardno ='" + cardno.Replace("'", "''") + "' and  punchdatetime between '" + DateTime.Parse(inPunchText).ToString("MMM dd yyyy HH:mm:ss") + "' and '" + DateTime.Parse(inPunchText).ToString("MMM dd yyyy HH:mm:ss") + "'  ").Rows.Count == 0)
                                {
                                    // Single quotes in the card number and remark are doubled so
                                    // each stays inside its SQL string literal. The row is marked
                                    // ISManual 'Y' with machineno 0.
                                    Database.ExecuteText(HttpContext.Current.Session["con"].ToString (), "INSERT INTO dbo.Tran_MachineRawPunch ([CardNo],[PunchDatetime],[P_Day],[ISManual],[PayCode],Remark, machineno ) VALUES('"+cardno.Replace("'", "''") +"'," +" '"+ inPunchValue+"','N','Y','"+cardno.Replace("'", "''") +"','"+remark.Replace("'", "''") +"', 0)");
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // A failed in-punch does not stop the out-punch or later days; it only
                            // changes the final message.
                            saveFailed = true;
                        }
                        try
                        {
                            TextBox outBox = (TextBox)updatelogdiv.FindControl("out" + (i + 1));
                            if (outBox.Text.Trim().Length > 3)
                            {
                                string outPunchText = punchDate.ToString("yyyy-MM-dd").Trim() + " " + outBox.Text.Trim();
                                string outPunchValue = DateTime.Parse(outPunchText).ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
                                if (Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "select  cardno from Tran_MachineRawPunch where cardno ='" + cardno.Replace("'", "''") + "' and  punchdatetime between '" + DateTime.Parse(outPunchText).ToString("MMM dd yyyy HH:mm:ss") + "' and '" + DateTime.Parse(outPunchText).ToString("MMM dd yyyy HH:mm:ss") + "'  ").Rows.Count == 0)
                                {

                                    Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "INSERT INTO dbo.Tran_MachineRawPunch ([CardNo],[PunchDatetime],[P_Day],[ISManual],[PayCode],Remark, machineno  )  VALUES('" + cardno.Replace("'", "''") + "', '" + outPunchValue + "','N','Y','" + cardno.Replace("'", "''") + "','" + remark.Replace("'", "''") + "', 0)");
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            saveFailed = true;
                        }


                    }
                }


                // One alert covers the whole save: the failure text appears when any in or out
                // punch threw.
                string resultScript = saveFailed ? "<script> alert('Message : Some punches could not be saved.')</script>" : "<script> alert('Message : Attendance Log Successfully Save.')</script>";
                Page.RegisterStartupScript("vv", resultScript.ToString());
                return;
            }      
        }

    }
}
