/*
 * Serves an ASP.NET page that lists employees from the SQL database named by the session
 * connection string, filtered by the branch and department id lists kept in session. On first
 * load, Page_Load adds missing columns and a helper procedure, checks access rights and builds the
 * grid, photo list and device list. Binddata chooses a query from the radio buttons or the
 * searchemp query string, and BindGrid turns the result into an HTML table inside PlaceHolder1.
 * Later postbacks delete the checked employees, export a CSV file, or push name profiles to the
 * selected devices. HiddenField1 carries the checked employee ids between the browser and these
 * handlers as a comma list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Data;
using System.Text;
using System.Web.SessionState;
using System.Xml;
using System.Data.OleDb;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using FKWeb;
using Zaltezo._7;
using System.Threading;
using System.Drawing;
using System.Drawing.Imaging;
public partial class EmployeeList : System.Web.UI.Page
{

    /// <summary>
    /// Returns the Base64 text of the UTF-8 bytes, so "ab" (0x61 0x62) becomes "YWI="; Decryptdata
    /// reverses it.
    /// </summary>
    private string Encryptdata(string password)
    {
        string encoded = string.Empty;
        byte[] encode = new byte[password.Length];
        encoded = Convert.ToBase64String(System.Text.ASCIIEncoding.UTF8.GetBytes(password));
        return encoded;
    }

    /// <summary>
    /// Decodes the Base64 text back to bytes, asks the UTF-8 decoder for the exact character count,
    /// then fills an array of that size, so "YWI=" returns "ab". Text that is not valid Base64
    /// makes Convert.FromBase64String throw.
    /// </summary>
    private string Decryptdata(string encryptpwd)
    {
        string decryptpwd = string.Empty;
        UTF8Encoding encoding = new UTF8Encoding();
        Decoder decoder = encoding.GetDecoder();
        byte[] todecode_byte = Convert.FromBase64String(encryptpwd);
        int charCount = decoder.GetCharCount(todecode_byte, 0, todecode_byte.Length);
        char[] decoded_char = new char[charCount];
        decoder.GetChars(todecode_byte, 0, todecode_byte.Length, decoded_char, 0);
        decryptpwd = new String(decoded_char);
        return decryptpwd;
    }
    protected void btnassinebatchshift_Click(object sender, EventArgs e)
    {

        Response.Redirect("AssineBatchShift.aspx");
    }
    /// <summary>
    /// Adds optional columns to Mst_employee and Mst_User, using each try block so an error is
    /// ignored when a column already exists.
    /// </summary>
    private void updateDB()
    {
                   try
            {
                Database.ExecuteText(Session["con"].ToString(), " Alter Table Mst_employee  Add EAddress varchar(400)");
            }
            catch (Exception ex)
            {

            }

        // The four ALTER statements share one try block, so the first statement that throws skips
        // those after it.
        try
        {
            Database.ExecuteText(Session["con"].ToString(), " Alter Table Dbo.Mst_Employee Add TeleGramapi Nvarchar(225)");
            Database.ExecuteText(Session["con"].ToString(), " Alter Table Mst_employee Add chatid Nvarchar(50)");
            Database.ExecuteText(Session["con"].ToString(), " Alter Table Dbo.Mst_User Add TeleGramapi Nvarchar(155)");
            Database.ExecuteText(Session["con"].ToString(), " Alter Table dbo.Mst_User Add chatid Nvarchar(50)");
        }
        catch (Exception ex)
        {

        }

        try
        {
            Database.ExecuteText(Session["con"].ToString(), " Alter Table Mst_employee  Add bankName Nvarchar(400),BankAc_number Nvarchar(100),Bank_Ifsc_Code Nvarchar(100)");

        }
        catch (Exception ex)
        {

        }

    }
    protected void Page_Load(object sender, EventArgs e)
    {

        // NoCache makes the browser ask for the list again instead of showing a stored copy after
        // edits or deletes.
        Response.Cache.SetCacheability(HttpCacheability.NoCache);

        if (!IsPostBack)
        {
            // Reading Session["con"] throws when the session has no connection string, and the
            // catch then sends the user to the login page.
            try
            {
                string con = Session["con"].ToString();
            }
            catch (Exception ex)
            {
                Response.Redirect("Default.aspx");
            }


            // Runs the stored procedure that copies department, designation, company and branch
            // names into Mst_employee. If the call fails, for example because the procedure does
            // not exist, the catch creates it, and it is first executed on a later load.
            try
            {
                Database.ExecuteText(Session["con"].ToString(), "Exec updateallemp ");
            }
            catch (Exception ex)
            {
                try
                {
                    string createProc = "create Proc updateallemp as begin Update Mst_employee  set Dept_Names = dept.Dept_Name  from Mst_employee emp  INNER JOIN Mst_department dept on emp.deptid = dept.deptid; Update Mst_employee  set desig_names = dept.desig_name  from Mst_employee emp  INNER JOIN Mst_designation dept on emp.desigid = dept.desigid; Update Mst_employee  set CompanyNames = dept.CompanyName  from Mst_employee emp  INNER JOIN mst_company dept on emp.companyid = dept.companyid; Update Mst_employee  set Branch_Names = dept.Branch_Name  from Mst_employee emp  INNER JOIN mst_branch dept on emp.Branchid = dept.Branchid;  end";
                    Database.ExecuteText(Session["con"].ToString(), createProc);


                }
                catch (Exception ex1)
                {

                }



            }

            // Each schema or data change sits in its own try block, so a column that already
            // exists only skips that one statement.
            try
            {
                Database.ExecuteText(Session["con"].ToString(), "Alter Table   Mst_Employee Add  Nationality Nvarchar(255) ");
            }
            catch (Exception e2)
            {
            }


            try
            {
                Database.ExecuteText(Session["con"].ToString(), "Alter Table   Mst_Employee Add  Gender Nvarchar(20) ");
            }
            catch (Exception e2)
            {
            }


            // Gives every employee with no attendance mode the default value "GPS Attendance".
            try
            {
                Database.ExecuteText(Session["con"].ToString(), "update  Mst_Employee set AttendanceMode='GPS Attendance'  where AttendanceMode is null ");
            }
            catch (Exception e2)
            {
            }


            try
            {
                Database.ExecuteText(Session["con"].ToString(), "Alter Table   Mst_Employee Add  Nationality Nvarchar(255) ");
            }
            catch (Exception e2)
            {
            }
            // The client-side confirm functions return false to cancel the postback when the user
            // declines.
            BtnDel.Attributes.Add("onclick", "javascript:return DeleteConfirm()");
            Btn_uploadName.Attributes.Add("onclick", "javascript:return uploadConfirm()");
            try {
                try
                {
                    // The database name (InitialCatalog) names the per-company folder, so every
                    // company gets its own GPSPUNCH directory.
                    SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(Session["con"].ToString());
                    
                    string company = builder.InitialCatalog;


                    string serverPath = Server.MapPath("~/GPSPUNCH/" + company);
                    if (!Directory.Exists(serverPath))
                    { Directory.CreateDirectory(serverPath); }
                }
                catch (Exception ex) { }
            }
            catch (Exception ex)
            { 
            }
               

            CheckRights_Paysetup();
            // Database.menutype "H" gives the full-width container; otherwise the content area
            // uses the fixed-width container.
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


                string selectLanguage = Session["language"].ToString().Trim();
                // Only the English language file is read. Its EmployeeList table, first row,
                // supplies the captions. A missing table or column throws here.
                if (selectLanguage == "English")
                {
                    XmlTextReader textreader = new XmlTextReader(Server.MapPath("~/App_Data/" + selectLanguage + ".xml"));


                    DataSet ds = new DataSet();
                    ds.ReadXml(textreader);
                    textreader.Close();

                    if (ds.Tables.Count != 0)
                    {
                        lblListofAllEmployee.Text = ds.Tables["EmployeeList"].Rows[0]["lblListofAllEmployee"].ToString();
                        CheckBox1.Text = ds.Tables["EmployeeList"].Rows[0]["SelectAllUn-SelectALL"].ToString();

                        BtnAdd.Text = ds.Tables["EmployeeList"].Rows[0]["cmdadd"].ToString();
                        BtnDel.Text = ds.Tables["EmployeeList"].Rows[0]["cmddelete"].ToString();
                        BtnImportFromExcel.Text = ds.Tables["EmployeeList"].Rows[0]["ImportfromExcel"].ToString();
                        Button1.Text = ds.Tables["EmployeeList"].Rows[0]["cmdclose"].ToString();
                        Button2.Text = ds.Tables["EmployeeList"].Rows[0]["cmdexportexcel"].ToString();

                    }

                }
            }




            Title = "Realtime-Employee List";
            // The login id check comes after the language captions but before any query that uses
            // Session["uid"].
            if (Session["uid"] == null)
            {
                Response.Redirect("Default.aspx");
                return;
            }

            // Photo re-encoding runs only when the current year equals the constant in the
            // condition.
            if (DateTime.Now.Year == 2025)
            {
                chnageEmpprofilephoto();
            }
           

            // The grid is built first. CheckRights can then redirect away, and BindDevice fills
            // the device list last.
            Binddata();
            CheckRights();

            BindDevice();


        }
    }

    /// <summary>
    /// Redirects to welcome.aspx unless the user's per column lists page id 8. "per" is read as
    /// comma-ended tokens, so "3,8,12," matches on the second token. A final token with no trailing
    /// comma is never compared, and an empty token such as in ",," makes Convert.ToInt32 throw.
    /// </summary>
    private void CheckRights()
    {
        DataTable dt = Database.ExecuteTextDataTable(Session["con"].ToString(), "Select * from  Mst_user Where  User_Id=" + Session["uid"].ToString().Trim() + "");
        if (dt.Rows.Count > 0)
        {
            string currentId = ""; int pageId = 8;
            bool blnuser = false;
            string rights;
            rights = dt.Rows[0]["per"].ToString();


            for (int k = 0; k < rights.Length; k++)
            {
                Object ch;
                ch = rights[k];
                if (ch.ToString() == ",")
                {
                    if (pageId == Convert.ToInt32(currentId))
                    {

                        blnuser = true;
                    }
                    currentId = "";
                }
                else
                {
                    currentId = currentId + ch.ToString().Trim();
                }

            }


            if (blnuser == false)
            {
                Response.Redirect("welcome.aspx");

            }



        }
        else
        {
            Response.Redirect("welcome.aspx");
        }
    }
    /// <summary>
    /// Opens its own connection and fills a DataSet table named "ss". If the first fill fails, it
    /// removes the exact ORDER BY text that casts cardno to decimal and runs the query once more.
    /// That cast fails when a cardno is not numeric. An error on the second try is not caught here.
    /// </summary>
    public DataTable ExecuteTextDataTable_DirectCommand(string connectionString,
                                          string commandtext)
    {

        SqlCommand cmd = new SqlCommand();
        DataTable dt = new DataTable();
        SqlConnection con = new SqlConnection(connectionString);
        con.Open();
        DataSet ds = new DataSet();

        try
        {
            SqlDataAdapter sda = new SqlDataAdapter(commandtext, con);
            sda.Fill(ds, "ss");
        }
        catch (Exception ex)
        {
            commandtext = commandtext.Replace("Order by   cast( cardno as decimal )", " ");
            SqlDataAdapter sda = new SqlDataAdapter(commandtext, con);
            sda.Fill(ds, "ss");
        }

        con.Close();
        return ds.Tables["ss"];
    }

    /// <summary>
    /// Keeps only the comma-separated parts that parse as 64-bit integers and rewrites them in
    /// canonical form, so " 12, x,007" becomes "12,7". Empty input returns "".
    /// </summary>
    private static string ToIdList(string ids)
    {
        List<string> list = new List<string>();
        foreach (string part in ids.Split(','))
        {
            long id;
            if (long.TryParse(part.Trim(), out id))
            {
                list.Add(id.ToString());
            }
        }
        return string.Join(",", list);
    }

    public void Binddata()
    {

        // A missing or empty permission list becomes "0". This keeps the SQL IN clause valid and
        // matches only id 0. Binddata also writes that default back to the session.
        string branchIds = "";
        if (Session["Branch_per"] != null)
        {
            branchIds = Session["Branch_per"].ToString();
            if (branchIds.Length == 0)
            {
                branchIds = "0";
            }
        }
        else
        {
            Session["Branch_per"] = "0";
            branchIds = "0";
        }
        string departmentIds = "";
        if (Session["Department_per"] != null)
        {
            departmentIds = Session["Department_per"].ToString();
            if (departmentIds.Length == 0)
            {
                departmentIds = "0";
            }
        }
        else
        {
            Session["Department_per"] = "0";
            departmentIds = "0";
        }
        string search = "";
        // A searchemp query string takes priority over the radio buttons. Quotes are doubled for
        // the LIKE literal, and matches are sorted by branch then employee code.
        if (Request.QueryString["searchemp"] != null)
        {
            search = Request.QueryString["searchemp"].ToString().Replace("'", "''");
            string searchQuery = "SELECT [EmpId],[EmpName] as EmpName ,[Cardno],[EmpCode],[Dept_Name],[Desig_Name],pwd   ,d.Branch_Name as Branch  FROM dbo.mst_employee a,dbo.[mst_DEpartment] b, dbo.[mst_designation] c,dbo.mst_branch d    where a.[DeptId]=b.[DeptId] and a.branchId=d.branchId and a.DesigId=c.DesigId and a.branchId in(" + branchIds + ") and   a.DeptId in(" + departmentIds + ")  and empname like '%" + search + "%'  Order by Branch_NAme,Empcode";
            DataTable matches = ExecuteTextDataTable_DirectCommand(Session["con"].ToString(), searchQuery);
            if (matches.Rows.Count > 0)
            {
                BindGrid(matches);
            }
            // The total label is set even when nothing matches, and BindGrid is skipped for an
            // empty result.
            totalemp.Text = "Total Employee :" + matches.Rows.Count.ToString();
            int rowCount = matches.Rows.Count;
            return;
        }


        string query = "";
        // RadioButton3 lists all employees, RadioButton1 lists Active=1 and RadioButton2 lists
        // Active=0. If more than one is checked, the last matching test wins.
        if (RadioButton3.Checked == true)
        {
            query = "SELECT [EmpId],[EmpName]  as EmpName,[Cardno],[EmpCode],[Dept_Name],[Desig_Name],pwd   ,d.Branch_Name as Branch  FROM dbo.mst_employee a,dbo.[mst_DEpartment] b, dbo.[mst_designation] c,dbo.mst_branch d    where a.[DeptId]=b.[DeptId] and a.branchId=d.branchId and a.DesigId=c.DesigId and a.branchId in(" + branchIds + ")  and a.DeptId in(" + departmentIds + ")   Order by   cast( cardno as decimal ) ";
        }
        if (RadioButton1.Checked == true)
        {
            query = "SELECT [EmpId],[EmpName] as  EmpName,[Cardno],[EmpCode],[Dept_Name],[Desig_Name],pwd   ,d.Branch_Name as Branch   FROM dbo.mst_employee a,dbo.[mst_DEpartment] b, dbo.[mst_designation] c,dbo.mst_branch d    where a.[DeptId]=b.[DeptId] and a.branchId=d.branchId and a.DesigId=c.DesigId and a.branchId in(" + branchIds + ") and a.DeptId in(" + departmentIds + ") and  a.Active=1  Order by   cast( cardno as decimal )";
        }
        if (RadioButton2.Checked == true)
        {
            query = "SELECT [EmpId],[EmpName] as EmpName,[Cardno],[EmpCode],[Dept_Name],[Desig_Name],pwd  ,d.Branch_Name as Branch    FROM dbo.mst_employee a,dbo.[mst_DEpartment] b, dbo.[mst_designation] c,dbo.mst_branch d    where a.[DeptId]=b.[DeptId] and a.branchId=d.branchId and a.DesigId=c.DesigId and a.branchId in(" + branchIds + ") and a.DeptId in(" + departmentIds + ") and  a.active=0    Order by   cast( cardno as decimal ) ";

        }


        DataTable employees = null;

        try
        {
            employees = ExecuteTextDataTable_DirectCommand(Session["con"].ToString(), query);
        }
        catch (Exception ex)
        {
            query = query.Replace(" Order by cast( cardno as decimal )", " ");
            employees = ExecuteTextDataTable_DirectCommand(Session["con"].ToString(), query);
        }
        // With no rows, BindGrid is not called, so PlaceHolder1 gets no table.
        if (employees.Rows.Count > 0)
        {
            BindGrid(employees);
        }


        totalemp.Text = "Total Employee :" + employees.Rows.Count.ToString();



        if (employees.Rows.Count <= 0)
        {
            employees = null;
            return;
        }
    }


    /// <summary>
    /// For each employee whose UserPhoto file exists, loads the image and saves it again as JPEG
    /// bytes at the same path.
    /// </summary>
    private void chnageEmpprofilephoto()
    {
        DataTable employees = Database.ExecuteTextDataTable(Session["con"].ToString(), " select Empid ,empcode from Mst_employee  ");
        if (employees.Rows.Count > 0)
        {
            for (int k = 0; k <= employees.Rows.Count - 1; k++)
            {
                try
                {
                    SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(Session["con"].ToString());


                    string company = builder.InitialCatalog;


                    string serverPath = Server.MapPath("~/UserPhoto/" + company + "/" + employees.Rows[k]["Empid"].ToString().Trim() + ".Jpg");
                    if (File.Exists(serverPath))
                    { 
                    
                        try
                        {
                            SqlConnectionStringBuilder targetBuilder = new SqlConnectionStringBuilder(Session["con"].ToString());


                            string targetCompany = targetBuilder.InitialCatalog;


                            string targetPath = Server.MapPath("~/UserPhoto/" + targetCompany + "/" + employees.Rows[k]["Empid"].ToString().Trim() + ".Jpg");


                            byte[] jpegbytes;
                            // The image and stream are disposed before WriteAllBytes.
                            // Image.FromFile keeps the file open until disposal, so writing back
                            // to the same path inside the using block would fail.
                            using (System.Drawing.Image img = System.Drawing.Image.FromFile(serverPath))
                            using (MemoryStream memoryStream = new MemoryStream())
                            {
                                img.Save(memoryStream, ImageFormat.Jpeg);
                                jpegbytes = memoryStream.ToArray();
                            }
                            System.IO.File.WriteAllBytes(targetPath, jpegbytes);
                        }
                        catch (Exception ex) { }
 
                    }


                }
                catch (Exception ex) { }
            }
        
        
        
        }
    
    
    }
    /// <summary>
    /// Uses the same per-token parsing as CheckRights, but checks page id 34 and returns the result
    /// instead of redirecting. BindGrid uses it to decide whether salary links are shown.
    /// </summary>
    private bool CheckRights_Paysetup()
    {
        DataTable dt = Database.ExecuteTextDataTable(Session["con"].ToString(), "Select * from  Mst_user Where  User_Id=" + Session["uid"].ToString().Trim() + "");
        bool blnuser = false;
        if (dt.Rows.Count > 0)
        {
            string currentId = ""; int pageId = 34;
            string rights = dt.Rows[0]["per"].ToString();


            for (int k = 0; k < rights.Length; k++)
            {
                Object ch = rights[k];
                if (ch.ToString() == ",")
                {
                    if (pageId == Convert.ToInt32(currentId))
                    {

                        blnuser = true;
                    }
                    currentId = "";
                }
                else
                {
                    currentId = currentId + ch.ToString().Trim();
                }

            }



            if (blnuser == false)
            {
                blnuser = false;
            }



        }
        return blnuser;
    }
    /// <summary>
    /// Builds the grid as raw HTML. The first result column (EmpId) is replaced by a checkbox and a
    /// photo cell, each other column becomes a link to Employee.aspx for that row, and a salary
    /// cell closes each row.
    /// </summary>
    private void BindGrid(DataTable dt)
    {
        bool Rights_SalaryPaysetup = CheckRights_Paysetup();
        StringBuilder html = new StringBuilder();
        html.Append("<table id='grid2' cellspacing='0' rules='all' class='table table - bordered table - hover table - striped' border='1'   style='border - collapse:collapse;'> ");
        html.Append("<thead>");
        html.Append("<tr>");
        int j = 0;
        foreach (DataColumn dc in dt.Columns)
        {
            // Only the first column header changes: it becomes the select-all checkbox and a
            // "Photo" header, so the header count matches the body cells.
            if (j == 0)
            {
                html.Append("<th>");
                html.Append("<input id='chkallop' type='checkbox' name='chkallop'>");
                html.Append("</th>");
                html.Append("<th>");
                html.Append("Photo");
                html.Append("</th>");
            }
            else
            {
                html.Append("<th>");
                html.Append(dc.ColumnName);
                html.Append("</th>");
            }
            j++;
        }
        html.Append("<th>");
        html.Append(" Salary Setup ");
        html.Append("</th>");

        html.Append("</tr>");
        html.Append("</thead>");
        html.Append("<tbody>");
        foreach (DataRow dr in dt.Rows)
        {
            html.Append("<tr>");
            int h = 0;
            foreach (DataColumn dc in dt.Columns)
            {

                if (h == 0)
                {
                    html.Append("<td>");
                    // Each row checkbox shares the name chk1 and carries the employee id as its
                    // value.
                    html.Append("<input type='checkbox' id='chk1' name='chk1' value=" + dr["empid"].ToString() + " />");
                    html.Append("</td>");

                    // Falls back to the default icon when the photo file is missing or the path
                    // lookup throws.
                    string photoUrl = "images/profile-icon.png";

                    try
                    {
                        SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(Session["con"].ToString());


                        string empId = dr["Empid"].ToString();
                        string company = builder.InitialCatalog;

                        string serverrelpath = "UserPhoto/" + company + "/" + empId.Trim() + ".Jpg";
                        if (!File.Exists(Server.MapPath("~/UserPhoto/" + company + "/" + empId.Trim() + ".Jpg")))
                        {
                            photoUrl = "images/profile-icon.png";
                        }
                        else
                        {
                            photoUrl = serverrelpath;
                        }
                    }
                    catch (Exception ex)
                    { photoUrl = "images/profile-icon.png"; }
                    html.Append("<td>");

                    
                 html.Append("<img src='" + photoUrl + "' style ='width:40px;border-radius:100px; cursor:pointer;'class='img-thumbnail' onclick='loadempimg(this)' />");
                          
                             html.Append("</td>");
                          
                }
                else
                {
                    html.Append("<td>");
                    // Every data cell links to Employee.aspx with the first column value as RowId.
                    // The URL part is URL-encoded and the shown text is HTML-encoded.
                    html.Append("<a href=Employee.aspx?RowId=" + HttpUtility.UrlEncode(dr[0].ToString()) + "> " + HttpUtility.HtmlEncode(dr[dc.ColumnName].ToString()) + "</a>");
                    html.Append("</td>");
                }
                h++;
            }



            // The salary cell needs the pay-setup right. Below 5000 rows, one query per employee
            // adds Addition1 to Addition10 from Mst_SalaryDetail. In SQL, a NULL in any of them
            // makes the sum NULL, which prints as an empty total.
            if (Rights_SalaryPaysetup == true)
            {
                if (dt.Rows.Count < 5000)
                {
                    DataTable salaryTotals = Database.ExecuteTextDataTable(Session["con"].ToString(), " select(Addition1 + Addition2 + Addition3 + Addition4 + Addition5 + Addition6 + Addition7 + Addition8 + Addition9 + Addition10) as total   from[Mst_SalaryDetail]  where EmpId = " + dr[0].ToString() + "");
                    if (salaryTotals.Rows.Count > 0)
                    {
                        html.Append("<td class='btn btn-round mt-15 btn-success ml-5 text-light' style='color:White;'>");
                        html.Append("<a href='Paysetup_new.aspx?RowId=" + dr[0].ToString() + "' style='color:#00b8e6;'>( " + salaryTotals.Rows[0]["total"].ToString() + ") Manage Salary</a> ");
                        html.Append("</td>");

                    }
                    else
                    {
                        html.Append("<td class='btn btn-round mt-15 btn-secondary ml-5 text-light' style='color:White;'>");
                        html.Append("<a href='Paysetup_new.aspx?RowId=" + dr[0].ToString() + "' style='color:#009933;'>( NA ) Manage Salary</a> ");
                        html.Append("</td>");
                    }

                }
                else
                {
                    html.Append("<td class='btn btn-round mt-15 btn-secondary ml-5 text-light' style='color:White;'>");
                    html.Append("<a href='Paysetup_new.aspx?RowId=" + dr[0].ToString() + "' style='color:#009933;'>(₹ NA ) Manage Salary</a> ");
                    html.Append("</td>");

                }

            }
            else
            {

                // Without the right, the same per-row query still runs, but only empty cells are
                // written. The extra cell keeps the column count equal to the header.
                if (dt.Rows.Count < 5000)
                {
                    DataTable salaryTotals = Database.ExecuteTextDataTable(Session["con"].ToString(), " select(Addition1 + Addition2 + Addition3 + Addition4 + Addition5 + Addition6 + Addition7 + Addition8 + Addition9 + Addition10) as total   from[Mst_SalaryDetail]  where EmpId = " + dr[0].ToString() + "");
                    if (salaryTotals.Rows.Count > 0)
                    {
                        html.Append("<td class='btn btn-round mt-15 btn-success ml-5 text-light' style='color:White;'>");

                        html.Append("</td>");

                    }
                    else
                    {
                        html.Append("<td class='btn btn-round mt-15 btn-secondary ml-5 text-light' style='color:White;'>");
                        html.Append("</td>");
                    }

                }
                else
                {
                    html.Append("<td class='btn btn-round mt-15 btn-secondary ml-5 text-light' style='color:White;'>");
                    html.Append("</td>");

                }
            }
            html.Append("</tr>");
        }
        html.Append("</tbody>");
        html.Append("</table>");



        // The table is added as a Literal, so the grid exists only for the request that calls
        // BindGrid. Handlers that change data call Binddata again.
        PlaceHolder1.Controls.Add(new Literal { Text = html.ToString() });

    }
    protected void BtnDel_Click(object sender, EventArgs e)
    {
        string employeeCount = "";
        // HiddenField1 holds the checked ids, such as "4,9,". An empty value makes the index
        // throw, and the catch skips the trim.
        string strEmpIds = HiddenField1.Value.ToString();
        try
        {
            if (strEmpIds[strEmpIds.Length - 1].ToString() == ",")
            {
                strEmpIds = strEmpIds.Remove(strEmpIds.Length - 1);
            }
        }
        catch (Exception ex) { }
        strEmpIds = ToIdList(strEmpIds);

        if (strEmpIds.ToString().Length > 0)
        {
            try
            {
                // The row count is read before the delete, so the log entry reports how many
                // matched ids existed.
                employeeCount = Database.ExecuteTextDataTable(Session["con"].ToString(), "select Empid from  Mst_employee where  empid in (" + strEmpIds + ")").Rows.Count.ToString();
            }
            catch (Exception ex) { }

            try
            {

                // Deletes paid-salary rows before the employee rows inside one transaction.
                // XACT_ABORT rolls back both deletes if either fails.
                Database.ExecuteText(Session["con"].ToString(), "SET XACT_ABORT ON; BEGIN TRAN; delete from  Tran_PaidSalaryDetail where  empid in (" + strEmpIds + "); delete from  Mst_employee where  empid in (" + strEmpIds + "); COMMIT TRAN;");
            }
            catch (Exception e1)
            {
                Binddata();
                this.Page.RegisterStartupScript("vv", "<script> alert('Message: Employee could not be deleted')</script>");
                return;
            }
        }
        // The log entry is written even when no id survived ToIdList; the count text is then
        // empty.
        ERPtable.insert_Erp_Log("Employee Delete", "Total :" + employeeCount + " Employee Delete by :" + Session["DisplayName"].ToString(), Session["con"].ToString());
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
    protected void CheckBox1_CheckedChanged(object sender, EventArgs e)
    {

    }
    /// <summary>
    /// Exports the employees chosen by the radio buttons as comma-separated text, using the same
    /// session branch and department defaults as Binddata. Commas inside values become semicolons
    /// so they don't add columns. The header string ends with a comma, so the header line ends with
    /// an extra empty field.
    /// </summary>
    protected void Button2_Click(object sender, EventArgs e)
    {
        string csv = string.Empty;
        string branchIds = "";
        if (Session["Branch_per"] != null)
        {
            branchIds = Session["Branch_per"].ToString();
            if (branchIds.Length == 0)
            {
                branchIds = "0";
            }
        }
        else
        {
            Session["Branch_per"] = "0";
            branchIds = "0";
        }
        string departmentIds = "";
        if (Session["Department_per"] != null)
        {
            departmentIds = Session["Department_per"].ToString();
            if (departmentIds.Length == 0)
            {
                departmentIds = "0";
            }
        }
        else
        {
            Session["Department_per"] = "0";
            departmentIds = "0";
        }


        string exportQuery = "";
        // The resigned (Active=0) export adds the ReginDate column, has its own header list and
        // file name, and ends the response before the other branches run.
        if (RadioButton2.Checked == true)
        {


            // The inner join with Mst_EmpOfficeTime leaves out employees whose OTimePoliceId has
            // no matching office-time row.
            exportQuery = " SELECT [EmpName],FatherName,[EmpCode],cardno , [cardno1] as ProximityCardNo,EmailAddress AS EmailID,a.PhoneNo,Dept_Names as Department,Desig_Names AS Designation, d.Branch_Name as BranchName,Ep.OfficeTimePolicyName as OfficeTimePolicy,CONVERT(char(10), DateofBirth, 103) as DateOfBirth,  CONVERT(char(10), DateofJoin, 103) as DateOfJoin, CONVERT(char(10), ShiftStartDate, 103) as ShiftStartDate, CONVERT(char(10), ReginDate, 103)  as ReginDate, ShiftCode,FirstOffDay as WeeklyOff,CompanyNames as CompanyName FROM dbo.mst_employee a, dbo.[mst_DEpartment] b, dbo.[mst_designation] c, dbo.mst_branch d, Mst_EmpOfficeTime Ep  where a.[DeptId]=b.[DeptId] and a.branchId=d.branchId and a.DesigId=c.DesigId and Ep.OTimePoliceId=a.OTimePoliceId  and a.branchId in(" + branchIds + ") and a.DeptId in(" + departmentIds + ") and a.active=0  Order by Branch_NAme, Empcode";
            DataTable dtexport = Database.ExecuteTextDataTable(Session["con"].ToString(), exportQuery);

            string strcolms = " EmpName,FatherName,EmpCode,CardNo,ProximityCardNo,EmailID,PhoneNo,Department,Designation,BranchName,OfficeTimePolicy,DateOfBirth,DateOfJoin,ShiftStartDate,ReginDate,ShiftCode,WeeklyOff,CompanyName,";
            foreach (var item in strcolms.Split(','))
            {
                csv = csv + item + ",";
            }
            csv = csv + "\r\n";
            if (dtexport.Rows.Count > 0)
            {

                foreach (DataRow item in dtexport.Rows)
                {
                    foreach (DataColumn dc in dtexport.Columns)
                    {
                        csv = csv + item[dc.ColumnName].ToString().Replace(",", ";") + ",";

                    }
                    csv = csv + "\r\n";

                }


            }
            // Clear, write, Flush and End send only the CSV body as an attachment. Response.End
            // stops the page so no page markup follows.
            Response.Clear();
            Response.Buffer = true;
            Response.AddHeader("content-disposition", "attachment;filename=Resigned_iol.Staff.csv");
            Response.Charset = "";
            Response.ContentType = "application/text";


            Response.Output.Write(csv);
            Response.Flush();
            Response.End();

            return;



        }


        if (RadioButton3.Checked == true)
        {
            exportQuery = " SELECT [EmpName],FatherName,[EmpCode],cardno , [cardno1] as ProximityCardNo,EmailAddress AS EmailID,a.PhoneNo,Dept_Names as Department,Desig_Names AS Designation, d.Branch_Name as BranchName,Ep.OfficeTimePolicyName as OfficeTimePolicy,CONVERT(char(10), DateofBirth, 103) as DateOfBirth,  CONVERT(char(10), DateofJoin, 103) as DateOfJoin, CONVERT(char(10), ShiftStartDate, 103) as ShiftStartDate,ShiftCode,FirstOffDay as WeeklyOff,CompanyNames as CompanyName FROM dbo.mst_employee a, dbo.[mst_DEpartment] b, dbo.[mst_designation] c, dbo.mst_branch d, Mst_EmpOfficeTime Ep  where a.[DeptId]=b.[DeptId] and a.branchId=d.branchId and a.DesigId=c.DesigId and Ep.OTimePoliceId=a.OTimePoliceId  and a.branchId in(" + branchIds + ") and a.DeptId in(" + departmentIds + ") Order by Branch_NAme, Empcode";
        }
        if (RadioButton1.Checked == true)
        {
            exportQuery = " SELECT [EmpName],FatherName,[EmpCode],cardno , [cardno1] as ProximityCardNo,EmailAddress AS EmailID,a.PhoneNo,Dept_Names as Department,Desig_Names AS Designation, d.Branch_Name as BranchName,Ep.OfficeTimePolicyName as OfficeTimePolicy,CONVERT(char(10), DateofBirth, 103) as DateOfBirth,  CONVERT(char(10), DateofJoin, 103) as DateOfJoin, CONVERT(char(10), ShiftStartDate, 103) as ShiftStartDate,ShiftCode,FirstOffDay as WeeklyOff,CompanyNames as CompanyName FROM dbo.mst_employee a, dbo.[mst_DEpartment] b, dbo.[mst_designation] c, dbo.mst_branch d, Mst_EmpOfficeTime Ep  where a.[DeptId]=b.[DeptId] and a.branchId=d.branchId and a.DesigId=c.DesigId and Ep.OTimePoliceId=a.OTimePoliceId  and a.branchId in(" + branchIds + ") and a.DeptId in(" + departmentIds + ") and  a.active=1 Order by Branch_NAme, Empcode";
        }

        DataTable dt = Database.ExecuteTextDataTable(Session["con"].ToString(), exportQuery);

        string strcolm = " EmpName,FatherName,EmpCode,CardNo,ProximityCardNo,EmailID,PhoneNo,Department,Designation,BranchName,OfficeTimePolicy,DateOfBirth,DateOfJoin,ShiftStartDate,ShiftCode,WeeklyOff,CompanyName,";
        foreach (var item in strcolm.Split(','))
        {
            csv = csv + item + ",";
        }
        csv = csv + "\r\n";
        if (dt.Rows.Count > 0)
        {

            foreach (DataRow item in dt.Rows)
            {
                foreach (DataColumn dc in dt.Columns)
                {
                    csv = csv + item[dc.ColumnName].ToString().Replace(",", ";") + ",";

                }
                csv = csv + "\r\n";

            }


        }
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
    /// Each radio button change rebuilds the grid with the filter now selected.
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

    public void devicestatus(string Devicesrno)
    {
        WebSocketLoader.devicestatus(Devicesrno);

    }
    /// <summary>
    /// Fills lstBoxTest with the devices in the user's branches whose MachineType is in
    /// WebSocketLoader.M60devicelist. Each device text ends in " - Online" or " - Offline", based
    /// on tbl_fkdevice_status in the _WF_APPLICATION database.
    /// </summary>
    private void BindDevice()
    {
        try
        {
            DataTable dtdevice = Database.ExecuteTextDataTable(Session["con"].ToString().Trim(), "  Select  cast( Machineno as Nvarchar)  +'-'+ MachineIp  +' / '+ pwd  as  Machineno , MachineIp from dbo.mst_machineType1 m , dbo.mst_branch b where m.branchid=b.branchId " + "  and b.BranchId in(" + Session["Branch_per"].ToString() + ")  and MachineType in (" + WebSocketLoader.M60devicelist + ") order by MachineNo ");
            if (dtdevice.Rows.Count > 0)
            {
                for (int j = 0; j <= dtdevice.Rows.Count - 1; j++)
                {
                    DataTable dt = Database.ExecuteTextDataTable(Database._WF_APPLICATION, "select  device_id,last_update_time  from  tbl_fkdevice_status where device_id='" + dtdevice.Rows[j]["MachineIp"].ToString() + "'");
                    if (dt.Rows.Count > 0 && dt.Rows.Count > 0)
                    {
                        DateTime now = DateTime.Now;
                        DateTime lastUpdate = DateTime.Parse(dt.Rows[0]["last_update_time"].ToString());
                        // A tick is 100 ns, so 1800000000 ticks is 180 seconds. A device whose
                        // last update is under three minutes old counts as online.
                        if ((now.Ticks - lastUpdate.Ticks) < 1800000000)
                        {
                            dtdevice.Rows[j]["Machineno"] = dtdevice.Rows[j]["Machineno"].ToString() + " - Online";
                        }
                        else
                        {
                            dtdevice.Rows[j]["Machineno"] = dtdevice.Rows[j]["Machineno"].ToString() + " - Offline";
                        }


                    }
                    else
                    {
                        dtdevice.Rows[j]["Machineno"] = dtdevice.Rows[j]["Machineno"].ToString() + " - Offline";
                    }
                }
            }
            // The list value is the device IP, and that IP is what Btn_uploadName_Click sends
            // commands to. The status suffix in the text is read there to choose the targets.
            lstBoxTest.DataSource = dtdevice;
            lstBoxTest.DataValueField = "MachineIp";
            lstBoxTest.DataTextField = "Machineno";
            lstBoxTest.DataBind();

            lstBoxTest.Width = 400;
        }
        catch (Exception ex)
        {
            // When the status table does not exist yet, it is created, so the next load can read
            // it. On this load the list stays unbound.
            if (ex.Message.ToString().ToString().Contains("Invalid object name 'tbl_fkdevice_status'."))
            {
                Database.ExecuteText(Database._WF_APPLICATION, "CREATE TABLE [dbo].[tbl_fkdevice_status]([device_id][varchar](24) NOT NULL,  [device_name][varchar](24) NOT NULL, [connected][int] NOT NULL,  [last_update_time][datetime] NOT NULL, [last_update_fk_time][datetime] NULL,  [device_info][varchar](max) NULL, [FK_URL][nvarchar](max) NULL,   [SQL_constr][nvarchar](2000) NULL,CONSTRAINT[PK_tbl_fkdevice_status] PRIMARY KEY NONCLUSTERED([device_id] ASC )WITH(PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON, OPTIMIZE_FOR_SEQUENTIAL_KEY = OFF) ON[PRIMARY]");
            }

        }
    }
    /// <summary>
    /// Sends each checked employee's card number, name and department as a SET_USER_PROFILE command
    /// to every selected device whose list text says online.
    /// </summary>
    protected void Btn_uploadName_Click(object sender, EventArgs e)
    {

        int deviceSelected = 0;
        foreach (ListItem item in lstBoxTest.Items)
        { if (item.Selected) { deviceSelected = 1; } }

        if (deviceSelected == 1)
        {
            // devicestatus is called for each selected device before any profile is built.
            foreach (ListItem item in lstBoxTest.Items)
            {
                if (item.Selected)
                {
                    devicestatus(item.Value.ToString());

                }
            }
        }
        // With no device selected, the page rebuilds the grid, shows an alert and sends nothing.
        if (deviceSelected == 0)
        {
            Binddata();
            String script = "<script> alert('Message: Please select Device from Device List')</script>";
            this.Page.RegisterStartupScript("vv", script.ToString());
            return;
        }




        // Uses the same trailing-comma trim and ToIdList filter as the delete handler.
        string empIds = HiddenField1.Value.ToString();
        try
        {
            if (empIds[empIds.Length - 1].ToString() == ",")
            {
                empIds = empIds.Remove(empIds.Length - 1);
            }
        }
        catch (Exception ex) { }
        empIds = ToIdList(empIds);

        if (empIds.ToString().Length > 0)
        {
            try
            {
                DataTable employees = Database.ExecuteTextDataTable(Session["con"].ToString(), "  Select cardno,EMpname,Dept_Names from      Mst_employee where  empid in (" + empIds + ")");

                if (employees.Rows.Count > 0)
                {
                    for (int k = 0; k <= employees.Rows.Count - 1; k++)
                    {


                        try
                        {

                            // Session["operation"] is set to the command name before each
                            // employee's profile is sent.
                            Session["operation"] = ("SET_USER_PROFILE");

                            string userId = employees.Rows[k]["cardno"].ToString();
                            FKWebCmdTrans fkcmdObj = new FKWebCmdTrans();
                            // The card number becomes user_id. Every user is sent as an enabled
                            // USER with a fixed from and to date range.
                            string userProfileJson = new JObject
                            {    { "user_id",userId},
                    { "user_name", employees.Rows[k]["EMpname"].ToString() },
                    { "user_privilege", "USER" },
                 { "user_depart_id",employees.Rows[k]["Dept_Names"].ToString() },
                    { "user_enabled", "1"},
                     { "User_Date_Range","Use" },
                     { "From_Date" , "2020-01-01" } ,
                             { "To_Date" , "2030-01-01" }

                }.ToString(Newtonsoft.Json.Formatting.None);
                            for (; userProfileJson.Contains("\r\n "); )
                            {
                                userProfileJson.Replace("\r\n ", "\r\n");
                            }
                            userProfileJson.Replace("\r\n", "");






                            byte[] reqData = new byte[0];

                            // Converts the JSON text into the byte buffer that MakeCmd2024 sends.
                            fkcmdObj.CreateBSCommBufferFromString(userProfileJson, ref reqData);

                            foreach (ListItem item in lstBoxTest.Items)
                            {
                                // The Online test uses the status text from when the list was
                                // bound, not a fresh check.
                                if (item.Selected && item.Text.Contains("- Online")) {

                                    FKWebTools.MakeCmd2024(Database._WF_APPLICATION, "SET_USER_PROFILE", item.Value.ToString(), reqData);
                                
                                }
                            }
                              // Pauses five seconds after each employee, so uploading n employees
                              // blocks the request for about 5·n seconds.
                              Thread.Sleep(5000);
                        }
                        catch (Exception ex) { }

                    }

                }
                // The grid is rebuilt and the completion alert shown after all employees are sent,
                // even if some sends were swallowed by the inner catch.
                Binddata();
                String script = "<script> alert('Message: User Name upload Complete')</script>";
                this.Page.RegisterStartupScript("vv", script.ToString());
            }
            catch (Exception e1) { }
        }




    }




}
