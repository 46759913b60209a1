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

    private string Encryptdata(string password)
    {
        string strmsg = string.Empty;
        byte[] encode = new byte[password.Length];
        strmsg = Convert.ToBase64String(System.Text.ASCIIEncoding.UTF8.GetBytes(password));
        return strmsg;
    }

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
    protected void btnassinebatchshift_Click(object sender, EventArgs e)
    {

        Response.Redirect("AssineBatchShift.aspx");
    }
    private void updateDB()
    {
                   try
            {
                Database.ExecuteText(Session["con"].ToString(), " Alter Table Mst_employee  Add EAddress varchar(400)");
            }
            catch (Exception ex)
            {

            }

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

        Response.Cache.SetCacheability(HttpCacheability.NoCache);

        if (!IsPostBack)
        {
            try
            {
                string con = Session["con"].ToString();
            }
            catch (Exception ex)
            {
                Response.Redirect("Default.aspx");
            }


            try
            {
                Database.ExecuteText(Session["con"].ToString(), "Exec updateallemp ");
            }
            catch (Exception ex)
            {
                try
                {
                    string st1 = "create Proc updateallemp as begin Update Mst_employee  set Dept_Names = dept.Dept_Name  from Mst_employee emp  INNER JOIN Mst_department dept on emp.deptid = dept.deptid; Update Mst_employee  set desig_names = dept.desig_name  from Mst_employee emp  INNER JOIN Mst_designation dept on emp.desigid = dept.desigid; Update Mst_employee  set CompanyNames = dept.CompanyName  from Mst_employee emp  INNER JOIN mst_company dept on emp.companyid = dept.companyid; Update Mst_employee  set Branch_Names = dept.Branch_Name  from Mst_employee emp  INNER JOIN mst_branch dept on emp.Branchid = dept.Branchid;  end";
                    Database.ExecuteText(Session["con"].ToString(), st1);


                }
                catch (Exception ex1)
                {

                }



            }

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
            BtnDel.Attributes.Add("onclick", "javascript:return DeleteConfirm()");
            Btn_uploadName.Attributes.Add("onclick", "javascript:return uploadConfirm()");
            try {
                try
                {
                    SqlConnectionStringBuilder ini = new SqlConnectionStringBuilder(Session["con"].ToString());
                    
                    string company = ini.InitialCatalog;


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
            if (Session["uid"] == null)
            {
                Response.Redirect("Default.aspx");
                return;
            }

            if (DateTime.Now.Year == 2025)
            {
                chnageEmpprofilephoto();
            }
           

            Binddata();
            CheckRights();

            BindDevice();


        }
    }

    private void CheckRights()
    {
        DataTable dt = Database.ExecuteTextDataTable(Session["con"].ToString(), "Select * from  Mst_user Where  User_Id=" + Session["uid"].ToString().Trim() + "");
        if (dt.Rows.Count > 0)
        {
            string str = ""; int intper = 8;
            bool blnuser = false;
            string strper;
            strper = dt.Rows[0]["per"].ToString();


            for (int k = 0; k < strper.Length; k++)
            {
                Object objectper;
                objectper = strper[k];
                if (objectper.ToString() == ",")
                {
                    if (intper == Convert.ToInt32(str))
                    {

                        blnuser = true;
                    }
                    str = "";
                }
                else
                {
                    str = str + objectper.ToString().Trim();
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

        string strbo = "";
        if (Session["Branch_per"] != null)
        {
            strbo = Session["Branch_per"].ToString();
            if (strbo.Length == 0)
            {
                strbo = "0";
            }
        }
        else
        {
            Session["Branch_per"] = "0";
            strbo = "0";
        }
        string strdept = "";
        if (Session["Department_per"] != null)
        {
            strdept = Session["Department_per"].ToString();
            if (strdept.Length == 0)
            {
                strdept = "0";
            }
        }
        else
        {
            Session["Department_per"] = "0";
            strdept = "0";
        }
        string strsearch = "";
        if (Request.QueryString["searchemp"] != null)
        {
            strsearch = Request.QueryString["searchemp"].ToString().Replace("'", "''");
            string sqltxtq = "SELECT [EmpId],[EmpName] as EmpName ,[Cardno],[EmpCode],[Dept_Name],[Desig_Name],pwd   ,d.Branch_Name as Branch  FROM dbo.mst_employee a,dbo.[mst_DEpartment] b, dbo.[mst_designation] c,dbo.mst_branch d    where a.[DeptId]=b.[DeptId] and a.branchId=d.branchId and a.DesigId=c.DesigId and a.branchId in(" + strbo + ") and   a.DeptId in(" + strdept + ")  and empname like '%" + strsearch + "%'  Order by Branch_NAme,Empcode";
            DataTable dtq = ExecuteTextDataTable_DirectCommand(Session["con"].ToString(), sqltxtq);
            if (dtq.Rows.Count > 0)
            {
                BindGrid(dtq);
            }
            totalemp.Text = "Total Employee :" + dtq.Rows.Count.ToString();
            int r = dtq.Rows.Count;
            return;
        }


        string sqltxt = "";
        if (RadioButton3.Checked == true)
        {
            sqltxt = "SELECT [EmpId],[EmpName]  as EmpName,[Cardno],[EmpCode],[Dept_Name],[Desig_Name],pwd   ,d.Branch_Name as Branch  FROM dbo.mst_employee a,dbo.[mst_DEpartment] b, dbo.[mst_designation] c,dbo.mst_branch d    where a.[DeptId]=b.[DeptId] and a.branchId=d.branchId and a.DesigId=c.DesigId and a.branchId in(" + strbo + ")  and a.DeptId in(" + strdept + ")   Order by   cast( cardno as decimal ) ";
        }
        if (RadioButton1.Checked == true)
        {
            sqltxt = "SELECT [EmpId],[EmpName] as  EmpName,[Cardno],[EmpCode],[Dept_Name],[Desig_Name],pwd   ,d.Branch_Name as Branch   FROM dbo.mst_employee a,dbo.[mst_DEpartment] b, dbo.[mst_designation] c,dbo.mst_branch d    where a.[DeptId]=b.[DeptId] and a.branchId=d.branchId and a.DesigId=c.DesigId and a.branchId in(" + strbo + ") and a.DeptId in(" + strdept + ") and  a.Active=1  Order by   cast( cardno as decimal )";
        }
        if (RadioButton2.Checked == true)
        {
            sqltxt = "SELECT [EmpId],[EmpName] as EmpName,[Cardno],[EmpCode],[Dept_Name],[Desig_Name],pwd  ,d.Branch_Name as Branch    FROM dbo.mst_employee a,dbo.[mst_DEpartment] b, dbo.[mst_designation] c,dbo.mst_branch d    where a.[DeptId]=b.[DeptId] and a.branchId=d.branchId and a.DesigId=c.DesigId and a.branchId in(" + strbo + ") and a.DeptId in(" + strdept + ") and  a.active=0    Order by   cast( cardno as decimal ) ";

        }


        DataTable Ds = null;

        try
        {
            Ds = ExecuteTextDataTable_DirectCommand(Session["con"].ToString(), sqltxt);
        }
        catch (Exception ex)
        {
            sqltxt = sqltxt.Replace(" Order by cast( cardno as decimal )", " ");
            Ds = ExecuteTextDataTable_DirectCommand(Session["con"].ToString(), sqltxt);
        }
        if (Ds.Rows.Count > 0)
        {
            BindGrid(Ds);
        }


        totalemp.Text = "Total Employee :" + Ds.Rows.Count.ToString();



        if (Ds.Rows.Count <= 0)
        {
            Ds = null;
            return;
        }
    }


    private void chnageEmpprofilephoto()
    {
        DataTable DTemp = Database.ExecuteTextDataTable(Session["con"].ToString(), " select Empid ,empcode from Mst_employee  ");
        if (DTemp.Rows.Count > 0)
        {
            for (int k = 0; k <= DTemp.Rows.Count - 1; k++)
            {
                try
                {
                    SqlConnectionStringBuilder ini = new SqlConnectionStringBuilder(Session["con"].ToString());


                    string company = ini.InitialCatalog;


                    string serverPath = Server.MapPath("~/UserPhoto/" + company + "/" + DTemp.Rows[k]["Empid"].ToString().Trim() + ".Jpg");
                    if (File.Exists(serverPath))
                    { 
                    
                        try
                        {
                            SqlConnectionStringBuilder ini1 = new SqlConnectionStringBuilder(Session["con"].ToString());


                            string company1 = ini1.InitialCatalog;


                            string serverPath1 = Server.MapPath("~/UserPhoto/" + company1 + "/" + DTemp.Rows[k]["Empid"].ToString().Trim() + ".Jpg");


                            byte[] jpegbytes;
                            using (System.Drawing.Image img = System.Drawing.Image.FromFile(serverPath))
                            using (MemoryStream memoryStream = new MemoryStream())
                            {
                                img.Save(memoryStream, ImageFormat.Jpeg);
                                jpegbytes = memoryStream.ToArray();
                            }
                            System.IO.File.WriteAllBytes(serverPath1, jpegbytes);
                        }
                        catch (Exception ex) { }
 
                    }


                }
                catch (Exception ex) { }
            }
        
        
        
        }
    
    
    }
    private bool CheckRights_Paysetup()
    {
        DataTable dt = Database.ExecuteTextDataTable(Session["con"].ToString(), "Select * from  Mst_user Where  User_Id=" + Session["uid"].ToString().Trim() + "");
        bool blnuser = false;
        if (dt.Rows.Count > 0)
        {
            string str = ""; int intper = 34;
            string strper = dt.Rows[0]["per"].ToString();


            for (int k = 0; k < strper.Length; k++)
            {
                Object objectper = strper[k];
                if (objectper.ToString() == ",")
                {
                    if (intper == Convert.ToInt32(str))
                    {

                        blnuser = true;
                    }
                    str = "";
                }
                else
                {
                    str = str + objectper.ToString().Trim();
                }

            }



            if (blnuser == false)
            {
                blnuser = false;
            }



        }
        return blnuser;
    }
    private void BindGrid(DataTable dt)
    {
        bool Rights_SalaryPaysetup = CheckRights_Paysetup();
        StringBuilder strcheckbox = new StringBuilder();
        strcheckbox.Append("<table id='grid2' cellspacing='0' rules='all' class='table table - bordered table - hover table - striped' border='1'   style='border - collapse:collapse;'> ");
        strcheckbox.Append("<thead>");
        strcheckbox.Append("<tr>");
        int j = 0;
        foreach (DataColumn dc in dt.Columns)
        {
            if (j == 0)
            {
                strcheckbox.Append("<th>");
                strcheckbox.Append("<input id='chkallop' type='checkbox' name='chkallop'>");
                strcheckbox.Append("</th>");
                strcheckbox.Append("<th>");
                strcheckbox.Append("Photo");
                strcheckbox.Append("</th>");
            }
            else
            {
                strcheckbox.Append("<th>");
                strcheckbox.Append(dc.ColumnName);
                strcheckbox.Append("</th>");
            }
            j++;
        }
        strcheckbox.Append("<th>");
        strcheckbox.Append(" Salary Setup ");
        strcheckbox.Append("</th>");

        strcheckbox.Append("</tr>");
        strcheckbox.Append("</thead>");
        strcheckbox.Append("<tbody>");
        foreach (DataRow dr in dt.Rows)
        {
            strcheckbox.Append("<tr>");
            int h = 0;
            foreach (DataColumn dc in dt.Columns)
            {

                if (h == 0)
                {
                    strcheckbox.Append("<td>");
                    strcheckbox.Append("<input type='checkbox' id='chk1' name='chk1' value=" + dr["empid"].ToString() + " />");
                    strcheckbox.Append("</td>");

                    string strphotourl = "images/profile-icon.png";

                    try
                    {
                        SqlConnectionStringBuilder ini = new SqlConnectionStringBuilder(Session["con"].ToString());


                        string sempid = dr["Empid"].ToString();
                        string company = ini.InitialCatalog;

                        string serverrelpath = "UserPhoto/" + company + "/" + sempid.Trim() + ".Jpg";
                        if (!File.Exists(Server.MapPath("~/UserPhoto/" + company + "/" + sempid.Trim() + ".Jpg")))
                        {
                            strphotourl = "images/profile-icon.png";
                        }
                        else
                        {
                            strphotourl = serverrelpath;
                        }
                    }
                    catch (Exception ex)
                    { strphotourl = "images/profile-icon.png"; }
                    strcheckbox.Append("<td>");

                    
                 strcheckbox.Append("<img src='" + strphotourl + "' style ='width:40px;border-radius:100px; cursor:pointer;'class='img-thumbnail' onclick='loadempimg(this)' />");
                          
                             strcheckbox.Append("</td>");
                          
                }
                else
                {
                    strcheckbox.Append("<td>");
                    strcheckbox.Append("<a href=Employee.aspx?RowId=" + HttpUtility.UrlEncode(dr[0].ToString()) + "> " + HttpUtility.HtmlEncode(dr[dc.ColumnName].ToString()) + "</a>");
                    strcheckbox.Append("</td>");
                }
                h++;
            }



            if (Rights_SalaryPaysetup == true)
            {
                if (dt.Rows.Count < 5000)
                {
                    DataTable Dt = Database.ExecuteTextDataTable(Session["con"].ToString(), " select(Addition1 + Addition2 + Addition3 + Addition4 + Addition5 + Addition6 + Addition7 + Addition8 + Addition9 + Addition10) as total   from[Mst_SalaryDetail]  where EmpId = " + dr[0].ToString() + "");
                    if (Dt.Rows.Count > 0)
                    {
                        strcheckbox.Append("<td class='btn btn-round mt-15 btn-success ml-5 text-light' style='color:White;'>");
                        strcheckbox.Append("<a href='Paysetup_new.aspx?RowId=" + dr[0].ToString() + "' style='color:#00b8e6;'>( " + Dt.Rows[0]["total"].ToString() + ") Manage Salary</a> ");
                        strcheckbox.Append("</td>");

                    }
                    else
                    {
                        strcheckbox.Append("<td class='btn btn-round mt-15 btn-secondary ml-5 text-light' style='color:White;'>");
                        strcheckbox.Append("<a href='Paysetup_new.aspx?RowId=" + dr[0].ToString() + "' style='color:#009933;'>( NA ) Manage Salary</a> ");
                        strcheckbox.Append("</td>");
                    }

                }
                else
                {
                    strcheckbox.Append("<td class='btn btn-round mt-15 btn-secondary ml-5 text-light' style='color:White;'>");
                    strcheckbox.Append("<a href='Paysetup_new.aspx?RowId=" + dr[0].ToString() + "' style='color:#009933;'>(₹ NA ) Manage Salary</a> ");
                    strcheckbox.Append("</td>");

                }

            }
            else
            {

                if (dt.Rows.Count < 5000)
                {
                    DataTable Dt = Database.ExecuteTextDataTable(Session["con"].ToString(), " select(Addition1 + Addition2 + Addition3 + Addition4 + Addition5 + Addition6 + Addition7 + Addition8 + Addition9 + Addition10) as total   from[Mst_SalaryDetail]  where EmpId = " + dr[0].ToString() + "");
                    if (Dt.Rows.Count > 0)
                    {
                        strcheckbox.Append("<td class='btn btn-round mt-15 btn-success ml-5 text-light' style='color:White;'>");

                        strcheckbox.Append("</td>");

                    }
                    else
                    {
                        strcheckbox.Append("<td class='btn btn-round mt-15 btn-secondary ml-5 text-light' style='color:White;'>");
                        strcheckbox.Append("</td>");
                    }

                }
                else
                {
                    strcheckbox.Append("<td class='btn btn-round mt-15 btn-secondary ml-5 text-light' style='color:White;'>");
                    strcheckbox.Append("</td>");

                }
            }
            strcheckbox.Append("</tr>");
        }
        strcheckbox.Append("</tbody>");
        strcheckbox.Append("</table>");



        PlaceHolder1.Controls.Add(new Literal { Text = strcheckbox.ToString() });

    }
    protected void BtnDel_Click(object sender, EventArgs e)
    {
        string strNames = "";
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
                strNames = Database.ExecuteTextDataTable(Session["con"].ToString(), "select Empid from  Mst_employee where  empid in (" + strEmpIds + ")").Rows.Count.ToString();
            }
            catch (Exception ex) { }

            try
            {

                Database.ExecuteText(Session["con"].ToString(), "SET XACT_ABORT ON; BEGIN TRAN; delete from  Tran_PaidSalaryDetail where  empid in (" + strEmpIds + "); delete from  Mst_employee where  empid in (" + strEmpIds + "); COMMIT TRAN;");
            }
            catch (Exception e1)
            {
                Binddata();
                this.Page.RegisterStartupScript("vv", "<script> alert('Message: Employee could not be deleted')</script>");
                return;
            }
        }
        ERPtable.insert_Erp_Log("Employee Delete", "Total :" + strNames + " Employee Delete by :" + Session["DisplayName"].ToString(), Session["con"].ToString());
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
    protected void Button2_Click(object sender, EventArgs e)
    {
        string strline = string.Empty;
        string strbo = "";
        if (Session["Branch_per"] != null)
        {
            strbo = Session["Branch_per"].ToString();
            if (strbo.Length == 0)
            {
                strbo = "0";
            }
        }
        else
        {
            Session["Branch_per"] = "0";
            strbo = "0";
        }
        string strdept = "";
        if (Session["Department_per"] != null)
        {
            strdept = Session["Department_per"].ToString();
            if (strdept.Length == 0)
            {
                strdept = "0";
            }
        }
        else
        {
            Session["Department_per"] = "0";
            strdept = "0";
        }


        string strsqlexportq = "";
        if (RadioButton2.Checked == true)
        {


            strsqlexportq = " SELECT [EmpName],FatherName,[EmpCode],cardno , [cardno1] as ProximityCardNo,EmailAddress AS EmailID,a.PhoneNo,Dept_Names as Department,Desig_Names AS Designation, d.Branch_Name as BranchName,Ep.OfficeTimePolicyName as OfficeTimePolicy,CONVERT(char(10), DateofBirth, 103) as DateOfBirth,  CONVERT(char(10), DateofJoin, 103) as DateOfJoin, CONVERT(char(10), ShiftStartDate, 103) as ShiftStartDate, CONVERT(char(10), ReginDate, 103)  as ReginDate, ShiftCode,FirstOffDay as WeeklyOff,CompanyNames as CompanyName FROM dbo.mst_employee a, dbo.[mst_DEpartment] b, dbo.[mst_designation] c, dbo.mst_branch d, Mst_EmpOfficeTime Ep  where a.[DeptId]=b.[DeptId] and a.branchId=d.branchId and a.DesigId=c.DesigId and Ep.OTimePoliceId=a.OTimePoliceId  and a.branchId in(" + strbo + ") and a.DeptId in(" + strdept + ") and a.active=0  Order by Branch_NAme, Empcode";
            DataTable dtexport = Database.ExecuteTextDataTable(Session["con"].ToString(), strsqlexportq);

            string strcolms = " EmpName,FatherName,EmpCode,CardNo,ProximityCardNo,EmailID,PhoneNo,Department,Designation,BranchName,OfficeTimePolicy,DateOfBirth,DateOfJoin,ShiftStartDate,ReginDate,ShiftCode,WeeklyOff,CompanyName,";
            foreach (var item in strcolms.Split(','))
            {
                strline = strline + item + ",";
            }
            strline = strline + "\r\n";
            if (dtexport.Rows.Count > 0)
            {

                foreach (DataRow item in dtexport.Rows)
                {
                    foreach (DataColumn dc in dtexport.Columns)
                    {
                        strline = strline + item[dc.ColumnName].ToString().Replace(",", ";") + ",";

                    }
                    strline = strline + "\r\n";

                }


            }
            Response.Clear();
            Response.Buffer = true;
            Response.AddHeader("content-disposition", "attachment;filename=Resigned_iol.Staff.csv");
            Response.Charset = "";
            Response.ContentType = "application/text";


            Response.Output.Write(strline);
            Response.Flush();
            Response.End();

            return;



        }


        if (RadioButton3.Checked == true)
        {
            strsqlexportq = " SELECT [EmpName],FatherName,[EmpCode],cardno , [cardno1] as ProximityCardNo,EmailAddress AS EmailID,a.PhoneNo,Dept_Names as Department,Desig_Names AS Designation, d.Branch_Name as BranchName,Ep.OfficeTimePolicyName as OfficeTimePolicy,CONVERT(char(10), DateofBirth, 103) as DateOfBirth,  CONVERT(char(10), DateofJoin, 103) as DateOfJoin, CONVERT(char(10), ShiftStartDate, 103) as ShiftStartDate,ShiftCode,FirstOffDay as WeeklyOff,CompanyNames as CompanyName FROM dbo.mst_employee a, dbo.[mst_DEpartment] b, dbo.[mst_designation] c, dbo.mst_branch d, Mst_EmpOfficeTime Ep  where a.[DeptId]=b.[DeptId] and a.branchId=d.branchId and a.DesigId=c.DesigId and Ep.OTimePoliceId=a.OTimePoliceId  and a.branchId in(" + strbo + ") and a.DeptId in(" + strdept + ") Order by Branch_NAme, Empcode";
        }
        if (RadioButton1.Checked == true)
        {
            strsqlexportq = " SELECT [EmpName],FatherName,[EmpCode],cardno , [cardno1] as ProximityCardNo,EmailAddress AS EmailID,a.PhoneNo,Dept_Names as Department,Desig_Names AS Designation, d.Branch_Name as BranchName,Ep.OfficeTimePolicyName as OfficeTimePolicy,CONVERT(char(10), DateofBirth, 103) as DateOfBirth,  CONVERT(char(10), DateofJoin, 103) as DateOfJoin, CONVERT(char(10), ShiftStartDate, 103) as ShiftStartDate,ShiftCode,FirstOffDay as WeeklyOff,CompanyNames as CompanyName FROM dbo.mst_employee a, dbo.[mst_DEpartment] b, dbo.[mst_designation] c, dbo.mst_branch d, Mst_EmpOfficeTime Ep  where a.[DeptId]=b.[DeptId] and a.branchId=d.branchId and a.DesigId=c.DesigId and Ep.OTimePoliceId=a.OTimePoliceId  and a.branchId in(" + strbo + ") and a.DeptId in(" + strdept + ") and  a.active=1 Order by Branch_NAme, Empcode";
        }

        DataTable dt = Database.ExecuteTextDataTable(Session["con"].ToString(), strsqlexportq);

        string strcolm = " EmpName,FatherName,EmpCode,CardNo,ProximityCardNo,EmailID,PhoneNo,Department,Designation,BranchName,OfficeTimePolicy,DateOfBirth,DateOfJoin,ShiftStartDate,ShiftCode,WeeklyOff,CompanyName,";
        foreach (var item in strcolm.Split(','))
        {
            strline = strline + item + ",";
        }
        strline = strline + "\r\n";
        if (dt.Rows.Count > 0)
        {

            foreach (DataRow item in dt.Rows)
            {
                foreach (DataColumn dc in dt.Columns)
                {
                    strline = strline + item[dc.ColumnName].ToString().Replace(",", ";") + ",";

                }
                strline = strline + "\r\n";

            }


        }
        Response.Clear();
        Response.Buffer = true;
        Response.AddHeader("content-disposition", "attachment;filename=TotalEmployee.csv");
        Response.Charset = "";
        Response.ContentType = "application/text";


        Response.Output.Write(strline);
        Response.Flush();
        Response.End();
    }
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
                        DateTime tmnow = DateTime.Now;
                        DateTime tlstupdate = DateTime.Parse(dt.Rows[0]["last_update_time"].ToString());
                        if ((tmnow.Ticks - tlstupdate.Ticks) < 1800000000)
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
            lstBoxTest.DataSource = dtdevice;
            lstBoxTest.DataValueField = "MachineIp";
            lstBoxTest.DataTextField = "Machineno";
            lstBoxTest.DataBind();

            lstBoxTest.Width = 400;
        }
        catch (Exception mx)
        {
            if (mx.Message.ToString().ToString().Contains("Invalid object name 'tbl_fkdevice_status'."))
            {
                Database.ExecuteText(Database._WF_APPLICATION, "CREATE TABLE [dbo].[tbl_fkdevice_status]([device_id][varchar](24) NOT NULL,  [device_name][varchar](24) NOT NULL, [connected][int] NOT NULL,  [last_update_time][datetime] NOT NULL, [last_update_fk_time][datetime] NULL,  [device_info][varchar](max) NULL, [FK_URL][nvarchar](max) NULL,   [SQL_constr][nvarchar](2000) NULL,CONSTRAINT[PK_tbl_fkdevice_status] PRIMARY KEY NONCLUSTERED([device_id] ASC )WITH(PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON, OPTIMIZE_FOR_SEQUENTIAL_KEY = OFF) ON[PRIMARY]");
            }

        }
    }
    protected void Btn_uploadName_Click(object sender, EventArgs e)
    {

        int selvlue = 0;
        foreach (ListItem item in lstBoxTest.Items)
        { if (item.Selected) { selvlue = 1; } }

        if (selvlue == 1)
        {
            foreach (ListItem item in lstBoxTest.Items)
            {
                if (item.Selected)
                {
                    devicestatus(item.Value.ToString());

                }
            }
        }
        if (selvlue == 0)
        {
            Binddata();
            String msgalert1 = "<script> alert('Message: Please select Device from Device List')</script>";
            this.Page.RegisterStartupScript("vv", msgalert1.ToString());
            return;
        }




        string strEmpIds1 = HiddenField1.Value.ToString();
        try
        {
            if (strEmpIds1[strEmpIds1.Length - 1].ToString() == ",")
            {
                strEmpIds1 = strEmpIds1.Remove(strEmpIds1.Length - 1);
            }
        }
        catch (Exception ex) { }
        strEmpIds1 = ToIdList(strEmpIds1);

        if (strEmpIds1.ToString().Length > 0)
        {
            try
            {
                DataTable dtnenamesENAME = Database.ExecuteTextDataTable(Session["con"].ToString(), "  Select cardno,EMpname,Dept_Names from      Mst_employee where  empid in (" + strEmpIds1 + ")");

                if (dtnenamesENAME.Rows.Count > 0)
                {
                    for (int k = 0; k <= dtnenamesENAME.Rows.Count - 1; k++)
                    {


                        try
                        {

                            Session["operation"] = ("SET_USER_PROFILE");

                            string strUSerid = dtnenamesENAME.Rows[k]["cardno"].ToString();
                            FKWebCmdTrans fkcmdObj = new FKWebCmdTrans();
                            string cardnoexist = new JObject
                            {    { "user_id",strUSerid},
                    { "user_name", dtnenamesENAME.Rows[k]["EMpname"].ToString() },
                    { "user_privilege", "USER" },
                 { "user_depart_id",dtnenamesENAME.Rows[k]["Dept_Names"].ToString() },
                    { "user_enabled", "1"},
                     { "User_Date_Range","Use" },
                     { "From_Date" , "2020-01-01" } ,
                             { "To_Date" , "2030-01-01" }

                }.ToString(Newtonsoft.Json.Formatting.None);
                            for (; cardnoexist.Contains("\r\n "); )
                            {
                                cardnoexist.Replace("\r\n ", "\r\n");
                            }
                            cardnoexist.Replace("\r\n", "");






                            byte[] reqData = new byte[0];

                            fkcmdObj.CreateBSCommBufferFromString(cardnoexist, ref reqData);

                            foreach (ListItem item in lstBoxTest.Items)
                            {
                                if (item.Selected && item.Text.Contains("- Online")) {

                                    FKWebTools.MakeCmd2024(Database._WF_APPLICATION, "SET_USER_PROFILE", item.Value.ToString(), reqData);
                                
                                }
                            }
                              Thread.Sleep(5000);
                        }
                        catch (Exception ex) { }

                    }

                }
                Binddata();
                String msgalert3 = "<script> alert('Message: User Name upload Complete')</script>";
                this.Page.RegisterStartupScript("vv", msgalert3.ToString());
            }
            catch (Exception e1) { }
        }




    }




}
