using System;
using System.Web;
using System.Web.Services;
using System.Web.Script.Services;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using Newtonsoft.Json.Linq;

public partial class Android : System.Web.Services.WebService
{
    [WebMethod]
    [ScriptMethod(UseHttpGet = true, ResponseFormat = ResponseFormat.Json)]
    public string[] MarkGpsAttendance1(string loginname, string username, string pwd , string lan , string log , string Address , string imei)
    {
        string emcode = "";
        String empname;
        string[] stringArray = new string[1];
        string tran_string = "";
        if (loginname.ToUpper() == "5550123456")
        {
            tran_string = setcon();
        }
        else
        {
            tran_string = setcon_Multiuser(loginname.Trim());
        }
        string locationName = Address;

        if (log.Length > 1 && lan.Length > 1 && locationName.Length > 1)
        {
            DataTable employeeRows;
            employeeRows = Database.ExecuteTextDataTable(tran_string, "select cardno,empcode,empid,EmpName From mst_employee  where Empcode='" + SqlText(username.Trim()) + "'");
            if (employeeRows.Rows.Count>0)
            {
                emcode =employeeRows.Rows[0]["empcode"].ToString();
                empname = employeeRows.Rows[0]["EmpName"].ToString();

                try
                {
                    DateTime punchTime =DateTime.Parse(pwd);
                    Database.ExecuteTextDataTable(tran_string, "Insert into Tran_ManualPunch_loc(Cardno,PunchDatetime,lan,long,location,ImeiNO) values('" + employeeRows.Rows[0]["cardno"].ToString() + "','" + SqlText(pwd) + "','" + SqlText(lan) + "','" + SqlText(log) + "','" + SqlText(locationName) + "','"+SqlText(imei)+"')");

                }
                catch (Exception ex)
                {
                    Database.ExecuteTextDataTable(tran_string, "Insert into Tran_ManualPunch_loc(Cardno,PunchDatetime,lan,long,location,ImeiNO) values('" + employeeRows.Rows[0]["cardno"].ToString() + "','" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm") + "','" + SqlText(lan) + "','" + SqlText(log) + "','"+SqlText(locationName)+"','"+SqlText(imei)+"')");
                }

                try
                {
                    string insertPunchSql = "Insert into  Tran_MachineRawPunch(cardno,Punchdatetime,p_Day,IsManual,MachineNo) VAlues('" + employeeRows.Rows[0]["cardno"].ToString() + "','" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm") + "','N','G','1')";
                    Database.ExecuteTextDataTable(tran_string, insertPunchSql);

                    Process_Data.GenerateDutyRegisterforMonthFast(Convert.ToInt32( employeeRows.Rows[0]["empid"].ToString())
                        ,DateTime.Today, DateTime.Today, tran_string, 0);
                    DataTable Dtsms =Database.ExecuteTextDataTable(tran_string, "Select * from  Sms_Api");
                    DataTable shifts = Database.ExecuteTextDataTable(tran_string, "Select * from mst_shift order by shiftcode");
                    DataTable dtOffice = Database.ExecuteTextDataTable(tran_string, "Select * from Mst_EmpOfficeTime");

                    AttendanceCalculation.CalculateAttendanceFast(Convert.ToInt32( employeeRows.Rows[0]["empid"].ToString())
                        , DateTime.Today, DateTime.Today, tran_string, shifts, Dtsms, 0, dtOffice);
                }
                catch (Exception er)
                {
                    stringArray[0] = er.ToString();
                    return stringArray;
                }
                stringArray[0] = locationName;
                JObject json = new JObject();
                json.Add("Empcode", emcode.ToString());
                json.Add("EmpName", empname);
                json.Add("Localtion", locationName);
                json.Add("AttendanceStatus", "Attendnace Mark Success");
                json.ToString(Newtonsoft.Json.Formatting.None, new Newtonsoft.Json.JsonConverter[0]);

                string jsonText = Newtonsoft.Json.JsonConvert.SerializeObject(json);
                stringArray[0] = jsonText;
            }
        }
        else
        {
            try
            {
                DataTable employeeRows;
                employeeRows = Database.ExecuteTextDataTable(tran_string, "select  cardno,empcode,empid,EmpName   From mst_employee  where Empcode='" + SqlText(username.Trim()) + "'");
                if (employeeRows.Rows.Count > 0)
                {
                    emcode = employeeRows.Rows[0]["empcode"].ToString();
                    empname = employeeRows.Rows[0]["EmpName"].ToString();
                    string insertPunchSql = "Insert into  Tran_MachineRawPunch(cardno,Punchdatetime,p_Day,IsManual,MachineNo) VAlues('" + employeeRows.Rows[0]["cardno"].ToString() + "','" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm") + "','N','G','1')";
                    Database.ExecuteTextDataTable(tran_string, insertPunchSql);

                     Process_Data.GenerateDutyRegisterforMonthFast(Convert.ToInt32(employeeRows.Rows[0]["empid"].ToString())
                         , DateTime.Today, DateTime.Today, tran_string, 0);
                    DataTable Dtsms = Database.ExecuteTextDataTable(tran_string, "Select * from  Sms_Api");
                    DataTable shifts = Database.ExecuteTextDataTable(tran_string, "Select * from mst_shift order by shiftcode");
                    DataTable dtOffice = Database.ExecuteTextDataTable(tran_string, "Select * from Mst_EmpOfficeTime");

                    AttendanceCalculation.CalculateAttendanceFast(Convert.ToInt32(employeeRows.Rows[0]["empid"].ToString())
                        , DateTime.Today, DateTime.Today, tran_string, shifts, Dtsms, 0, dtOffice);



                    JObject json = new JObject();
                    json.Add("Empcode", emcode.ToString());
                    json.Add("EmpName", empname);
                    json.Add("Localtion", locationName);
                    json.Add("AttendanceStatus", "Attendnace Mark Success");
                    json.ToString(Newtonsoft.Json.Formatting.None, new Newtonsoft.Json.JsonConverter[0]);

                    string jsonText = Newtonsoft.Json.JsonConvert.SerializeObject(json);
                    stringArray[0] = jsonText;
                }
            }
            catch (Exception ee)
            {
                stringArray[0] = ee.ToString();
            }
        }


        return stringArray;
    }

    [WebMethod]
    [ScriptMethod(UseHttpGet = true, ResponseFormat = ResponseFormat.Json)]
    public string[] MarkGpsAttendance1new(string loginname, string username, string pwd ,string date  ,string lan , string log , string Address, string imei)
    {
        string[] stringArray = new string[1];

        string tran_string = "";
        if (loginname.ToUpper() == "5550123456")
        {
            tran_string = setcon();
        }
        else
        {
            tran_string = setcon_Multiuser(loginname.Trim());
        }
        string locationName = Address;

        if (log.Length > 1 && lan.Length > 1 && locationName.Length > 1)
        {
            DataTable employeeRows;
            employeeRows = Database.ExecuteTextDataTable(tran_string, "select cardno,empid From mst_employee  where Empcode='" + SqlText(username.Trim()) + "'");
            if (employeeRows.Rows.Count>0)
            {
                try
                {
                    DateTime punchTime = DateTime.Parse(pwd);
                    Database.ExecuteTextDataTable(tran_string, "Insert into Tran_ManualPunch_loc(Cardno,PunchDatetime,lan,long,location,ImeiNO) values('" + employeeRows.Rows[0]["cardno"].ToString() + "','" + SqlText(date) + "','" + SqlText(lan) + "','" + SqlText(log) + "','" + SqlText(locationName) + "','" + SqlText(imei) + "')");
                }
                catch (Exception ex)
                {
                    Database.ExecuteTextDataTable(tran_string, "Insert into Tran_ManualPunch_loc(Cardno,PunchDatetime,lan,long,location,ImeiNO) values('" + employeeRows.Rows[0]["cardno"].ToString() + "','" + SqlText(date) + "','" + SqlText(lan) + "','" + SqlText(log) + "','" + SqlText(locationName) + "','" + SqlText(imei) + "')");
                }


                try
                {
                    string insertPunchSql = "Insert into  Tran_MachineRawPunch(cardno,Punchdatetime,p_Day,IsManual,MachineNo) VAlues('" + employeeRows.Rows[0]["cardno"].ToString() + "','" + SqlText(date) + "','N','G','1')";
                    Database.ExecuteTextDataTable(tran_string, insertPunchSql)


                        ;

                     Process_Data.GenerateDutyRegisterforMonthFast(Convert.ToInt32(employeeRows.Rows[0]["empid"].ToString())
                         , DateTime.Parse(date), DateTime.Parse(date), tran_string, 0)

                        ;
                    DataTable Dtsms = Database.ExecuteTextDataTable(tran_string, "Select * from  Sms_Api");
                    DataTable shifts = Database.ExecuteTextDataTable(tran_string, "Select * from mst_shift order by shiftcode");
                    DataTable dtOffice = Database.ExecuteTextDataTable(tran_string, "Select * from Mst_EmpOfficeTime");

                    AttendanceCalculation.CalculateAttendanceFast(Convert.ToInt32(employeeRows.Rows[0]["empid"].ToString())
                        , DateTime.Parse(date), DateTime.Parse(date), tran_string, shifts, Dtsms, 0, dtOffice);




                }
                catch (Exception er)
                {
                    stringArray[0] = er.ToString();
                    return stringArray;
                }
            }
            stringArray[0] = locationName;
        }
        else
        {
            try
            {
                DataTable employeeRows;
                employeeRows = Database.ExecuteTextDataTable(tran_string, "select cardno,empid From mst_employee  where Empcode='" + SqlText(username.Trim()) + "'");
                if (employeeRows.Rows.Count > 0)
                {
                    string insertPunchSql = "Insert into  Tran_MachineRawPunch(cardno,Punchdatetime,p_Day,IsManual,MachineNo) VAlues('" + employeeRows.Rows[0]["cardno"].ToString() + "','" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm") + "','N','G','1')";
                    Database.ExecuteTextDataTable(tran_string, insertPunchSql);

                     Process_Data.GenerateDutyRegisterforMonthFast(Convert.ToInt32(employeeRows.Rows[0]["empid"].ToString())
                         , DateTime.Today, DateTime.Today, tran_string, 0);
                    DataTable Dtsms = Database.ExecuteTextDataTable(tran_string, "Select * from  Sms_Api");
                    DataTable shifts = Database.ExecuteTextDataTable(tran_string, "Select * from mst_shift order by shiftcode");
                    DataTable dtOffice = Database.ExecuteTextDataTable(tran_string, "Select * from Mst_EmpOfficeTime");

                    AttendanceCalculation.CalculateAttendanceFast(Convert.ToInt32(employeeRows.Rows[0]["empid"].ToString())
                        , DateTime.Today, DateTime.Today, tran_string, shifts, Dtsms, 0, dtOffice);

                }
            }
            catch (Exception ee)
            {
                stringArray[0] = ee.ToString();
                return stringArray;
            }
            stringArray[0] = "Attendance Mark Done";
        }
       
        return stringArray;
    }

    [WebMethod]
    [ScriptMethod(UseHttpGet = true, ResponseFormat = ResponseFormat.Json)]
    public string[] MarkGpsAttendance(string loginname, string username, string pwd , string lan , string log , string Address)
    {
        string[] stringArray = new string[1];

        string tran_string = "";
        if (loginname.ToUpper() == "5550123456")
        {
            tran_string = setcon();
        }
        else
        {
            tran_string = setcon_Multiuser(loginname.Trim());
        }
        string locationName =Address;

        if (log.Length>1 && lan.Length>1 && locationName.Length>1)
        {
            DataTable employeeRows;
            employeeRows = Database.ExecuteTextDataTable(tran_string, "select cardno From mst_employee  where Empcode='" + SqlText(username.Trim()) + "'");
            if ( employeeRows.Rows.Count>0)
            {

                try
                {
                    DateTime punchTime = DateTime.Parse(pwd);
                    Database.ExecuteTextDataTable(tran_string, "Insert into Tran_ManualPunch_loc(Cardno,PunchDatetime,lan,long,location) values('" + employeeRows.Rows[0]["cardno"].ToString() + "','" + SqlText(pwd) + "','" + SqlText(lan) + "','" + SqlText(log) + "',N'" + SqlText(locationName) + "')");
                }
                catch (Exception ex)
                {
                    Database.ExecuteTextDataTable(tran_string, "Insert into Tran_ManualPunch_loc(Cardno,PunchDatetime,lan,long,location) values('" + employeeRows.Rows[0]["cardno"].ToString() + "','" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm") + "','" + SqlText(lan) + "','" + SqlText(log) + "',N'"+SqlText(locationName)+"')");
                }

            }
            stringArray[0] = locationName;
        }
        else
        {
            stringArray[0] = "0";
        }


        return stringArray;
    }



    public static byte[] ImageToByte2(System.Drawing.Image img)
    {
        byte[] byteArray = new byte[0];
        using (MemoryStream stream = new MemoryStream())
        {
            img.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
            stream.Close();

            byteArray = stream.ToArray();
        }
        return byteArray;
    }

    public static string GetBase64StringForImage(string imgPath)
    {
        byte[] imageBytes = System.IO.File.ReadAllBytes(imgPath);
        string base64String = Convert.ToBase64String(imageBytes);
        return base64String;
    }

    [WebMethod]
    [ScriptMethod(UseHttpGet = true, ResponseFormat = ResponseFormat.Json)]
    public string[] GetEmpPhoto(string loginname, string Empcode)
    {
        string[] stringArray = new string[5];
        string tran_string = "";


        if (loginname.ToUpper() == "5550123456")
        {
            tran_string = setcon();
        }
        else
        {
            tran_string = setcon_Multiuser(loginname.Trim());
        }

        try
        {
            SqlConnectionStringBuilder connectionBuilder = new SqlConnectionStringBuilder(tran_string);

            string databaseName = connectionBuilder.InitialCatalog;

            /* create folder   if not exit*/
            string userPhotoFolder;
            userPhotoFolder = Server.MapPath("~/UserPhoto/" + databaseName + "");
            if (!System.IO.Directory.Exists(userPhotoFolder))
            {
                System.IO.Directory.CreateDirectory(userPhotoFolder);
            }
        }
        catch (Exception we)
        { }

        try
        {
            SqlConnectionStringBuilder connectionBuilder = new SqlConnectionStringBuilder(tran_string);

            string databaseName = connectionBuilder.InitialCatalog;

            /* create folder   if not exit*/
            string gpsPunchFolder;
            gpsPunchFolder = Server.MapPath("~/GPSPUNCH/" + databaseName + "");
            if (!System.IO.Directory.Exists(gpsPunchFolder))
            {
                System.IO.Directory.CreateDirectory(gpsPunchFolder);
            }
        }
        catch (Exception we)
        { }


       DataTable employeeGeo =  Database.ExecuteTextDataTable(tran_string, " Select ProfilePic, isnull(minuts,60) as minuts , isnull(lat,0) as lat , isnull(log,0) as log , isnull(Arera,0) as Arera from Mst_employee e ,mst_branch b Where e.branchid=b.branchid and  EmpCode='" + SqlText(Empcode) + "'");
        if (employeeGeo.Rows.Count > 0)
        {
            try
            {
                Byte[] photoBytes = (Byte[])employeeGeo.Rows[0]["ProfilePic"];
                if (photoBytes.Length != 0)
                {
                    string photoBase64 = Convert.ToBase64String(photoBytes, 0, photoBytes.Length);
                    SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(HttpContext.Current.Session["con"].ToString());
                    string fname = builder.InitialCatalog;

                    File.WriteAllBytes(UserPhotoPath(fname, Empcode.Trim() + ".Jpg"), photoBytes);

                    try
                    {
                        Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "update mst_employee  set  ProfilePic=null where  EmpCode='" + SqlText(Empcode) + "'");
                    }
                    catch (Exception e)
                    { }

                    stringArray[0] = photoBase64;
                }
                else
                {
                    stringArray[0] = "";

                }
            }
            catch (Exception er)
            {
                stringArray[0] = "";
            }


            SqlConnectionStringBuilder connectionBuilder = new SqlConnectionStringBuilder(tran_string);
            string databaseName = connectionBuilder.InitialCatalog;
           
            try
            {
                stringArray[0] = GetBase64StringForImage(UserPhotoPath(databaseName, Empcode.Trim() + ".jpg"));
            }
            catch (Exception se)
            {
                stringArray[0] = "";
            }
            stringArray[1] = employeeGeo.Rows[0]["minuts"].ToString();
            stringArray[2] = employeeGeo.Rows[0]["lat"].ToString();
            stringArray[3] = employeeGeo.Rows[0]["log"].ToString();
            stringArray[4] = employeeGeo.Rows[0]["Arera"].ToString();

            return stringArray;
        }
        else
        {
            stringArray[0] = Empcode;
            stringArray[1] = Empcode;
            return stringArray;
        }
    }

    [WebMethod]
    [ScriptMethod(UseHttpGet = true, ResponseFormat = ResponseFormat.Json)]
    public string[] GetEmpPhoto_User(string loginname, string Empcode)
    {
       

        string[] stringArray = new string[19];
        string tran_string = "";


        if (loginname.ToUpper() == "5550123456")
        {
            tran_string = setcon();
        }
        else
        {
            tran_string = setcon_Multiuser(loginname.Trim());
        }

        try
        {
            SqlConnectionStringBuilder connectionBuilder = new SqlConnectionStringBuilder(tran_string);

            string databaseName = connectionBuilder.InitialCatalog;

            /* create folder   if not exit*/
            string userPhotoFolder;
            userPhotoFolder = Server.MapPath("~/UserPhoto/" + databaseName + "");
            if (!System.IO.Directory.Exists(userPhotoFolder))
            {
                System.IO.Directory.CreateDirectory(userPhotoFolder);
            }
        }
        catch (Exception we)
        { }

        try
        {
            SqlConnectionStringBuilder connectionBuilder = new SqlConnectionStringBuilder(tran_string);

            string databaseName = connectionBuilder.InitialCatalog;

            /* create folder   if not exit*/
            string gpsPunchFolder;
            gpsPunchFolder = Server.MapPath("~/GPSPUNCH/" + databaseName + "");
            if (!System.IO.Directory.Exists(gpsPunchFolder))
            {
                System.IO.Directory.CreateDirectory(gpsPunchFolder);
            }
        }
        catch (Exception we)
        { }


       DataTable employeeGeo =  Database.ExecuteTextDataTable(tran_string, " Select  isnull( branch_access,0) as branch_access , ProfilePic,minuts,lat,log,Arera,chk1,chk2,chk3,chk4,chk5,lat2,log2,lat3,log3,lat4,log4,lat5,log5,e.Branchid from Mst_employee e ,mst_branch b Where e.branchid=b.branchid and  EmpCode='" + SqlText(Empcode) + "'");
        if (employeeGeo.Rows.Count > 0)
        {
            SqlConnectionStringBuilder connectionBuilder = new SqlConnectionStringBuilder(tran_string);
            string databaseName = connectionBuilder.InitialCatalog;

            try
            {
                stringArray[0] = GetBase64StringForImage(UserPhotoPath(databaseName, Empcode.Trim() + "_1.Jpg"));
            }
            catch (Exception se)
            {
                try
                {
                    stringArray[0] = GetBase64StringForImage(Server.MapPath("~/Image/NOimage.png"));
                }
                catch (Exception se1)
                {
                    stringArray[0] = "No image";
                
                }
            }

            stringArray[1] = employeeGeo.Rows[0]["minuts"].ToString();
            stringArray[2] = employeeGeo.Rows[0]["lat"].ToString();
            stringArray[3] = employeeGeo.Rows[0]["log"].ToString();
            stringArray[4] = employeeGeo.Rows[0]["Arera"].ToString();
            stringArray[5] = employeeGeo.Rows[0]["chk1"].ToString();

            DataTable areaRows = Database.ExecuteTextDataTable(tran_string, "select isnull(Arera,0) as Arera, isnull(lat,0) as lat ,isnull( log,0) as log , isnull (chk1,0) as  chk1 from Mst_Branch  where Branchid in(" + employeeGeo.Rows[0]["branch_access"].ToString() + ")   ");

            stringArray[6] = "0";
            stringArray[7] = "0";
            stringArray[8] = "0";
            stringArray[9] = "0";

            stringArray[10] = "0";
            stringArray[11] = "0";
            stringArray[12] = "0";
            stringArray[13] = "0";
            stringArray[14] = "0";
            stringArray[15] = "0";
            stringArray[16] = "0";
            stringArray[17] = "0";

            if (areaRows.Rows.Count>0)
            {
                for (int i = 0; i <= areaRows.Rows.Count - 1; i++)
                {
                    try
                    {
                        if (i == 0)
                        {
                            stringArray[6] = areaRows.Rows[i]["Arera"].ToString();
                            stringArray[10] = areaRows.Rows[i]["lat"].ToString();
                            stringArray[11] = areaRows.Rows[i]["log"].ToString();
                        }
                        if (i == 1)
                        {
                            stringArray[7] = areaRows.Rows[i]["Arera"].ToString();
                            stringArray[12] = areaRows.Rows[i]["lat"].ToString();
                            stringArray[13] = areaRows.Rows[i]["log"].ToString();
                        }
                        if (i == 2)
                        {
                            stringArray[8] = areaRows.Rows[i]["Arera"].ToString();
                            stringArray[14] = areaRows.Rows[i]["lat"].ToString();
                            stringArray[15] = areaRows.Rows[i]["log"].ToString();
                        }
                        if (i == 3)
                        {
                            stringArray[9] = areaRows.Rows[i]["Arera"].ToString();
                            stringArray[16] = areaRows.Rows[i]["lat"].ToString();
                            stringArray[17] = areaRows.Rows[i]["log"].ToString();
                        }

                    }
                    catch (Exception rt) { }

                }
            }
            return stringArray;
        }
        else
        {
            stringArray[0] = Empcode;
            stringArray[1] = Empcode;
            return stringArray;
        }
    }

    [WebMethod]
    [ScriptMethod(UseHttpGet = true, ResponseFormat = ResponseFormat.Json)]
    public string[] UpdateEmployeeWithPhoto(string loginname, string Empcode, string FatherName, string Dob, string Mobile, string Email, string Photo)
    {
        string[] stringArray = new string[1];
        string tran_string = "";

        if (loginname.ToUpper() == "5550123456")
        {
            tran_string = setcon();
        }
        else
        {
            tran_string = setcon_Multiuser(loginname.Trim());
        }

        try
        {
            string photoBase64 = Photo.ToString();
            if (photoBase64.Length > 10)
            {
                SqlConnectionStringBuilder connectionBuilder = new SqlConnectionStringBuilder(tran_string);
                byte[] bytes = Convert.FromBase64String(photoBase64);
                string databaseName = connectionBuilder.InitialCatalog;
                File.WriteAllBytes(UserPhotoPath(databaseName, Empcode.Trim() + ".Jpg"), bytes);


                try
                {
                    Database.ExecuteText(tran_string, "update mst_employee  set  ProfilePic=null  Where Empcode='" + SqlText(Empcode) + "'");
                }
                catch (Exception er)
                { }


            }
        }
        catch (Exception es)
        { }

        SqlConnection con;
        con = new SqlConnection(tran_string);
        try
        {
            SqlCommand cmd = new SqlCommand();
            if (Dob.Length > 6)
            {
                cmd.CommandText = "Update Mst_employee  set FatherName=@FatherName  ,ShiftStartDate=@Dob,Phoneno=@Mobile,Emailaddress=@Email  Where Empcode=@Empcode";
                cmd.Parameters.AddWithValue("@Dob", Dob);
            }
            else
            {
                cmd.CommandText = "Update Mst_employee  set FatherName=@FatherName  ,Phoneno=@Mobile,Emailaddress=@Email  Where Empcode=@Empcode";
            }
            cmd.Parameters.AddWithValue("@FatherName", FatherName ?? "");
            cmd.Parameters.AddWithValue("@Mobile", Mobile ?? "");
            cmd.Parameters.AddWithValue("@Email", Email ?? "");
            cmd.Parameters.AddWithValue("@Empcode", Empcode ?? "");
            cmd.Connection = con;
            con.Open();
            cmd.ExecuteNonQuery();
            con.Close();
            stringArray[0] = "Record Updated";
        }
        catch (Exception ex)
        {
            stringArray[0] = ex.ToString();
            con.Close();

        }
        return stringArray;
    }



    [WebMethod]
    [ScriptMethod(UseHttpGet = true, ResponseFormat = ResponseFormat.Json)]
    public string Daily_Temp_Report(string loginname, string username, string Date1)
    {
        string xmlString = "";
        string Branch_per = "";
        string Department_per = "";
        DataTable Dt = new DataTable();
        string[] da = null;
        da = Date1.Split('/');
        Date1 = sReplicate(da[0].ToString(), 2) + "/" + sReplicate(da[1].ToString(), 2) + "/" + da[2].ToString();

        string tran_string = "";
        if (loginname.ToUpper() == "5550123456")
        {
            tran_string = setcon();
        }
        else
        {
            tran_string = setcon_Multiuser(loginname.Trim());
        }
        DataTable userPermissions = Database.ExecuteTextDataTable(tran_string, "Select Branch_per,Department_per,Company_per from Mst_User Where user_Login_Id='" + SqlText(username) + "'");

        if (userPermissions.Rows.Count>0)
        {
            if (userPermissions.Rows[0]["Branch_per"].ToString().Trim() != "")
            {
                Branch_per = userPermissions.Rows[0]["Branch_per"].ToString().Trim();

                if (Branch_per.Length == 0)
                {
                    Branch_per = "0";
                }
            }
            else
            {
                Branch_per = "0";
            }
            if (userPermissions.Rows[0]["Department_per"].ToString().Trim() != "")
            {
                Department_per = userPermissions.Rows[0]["Department_per"].ToString().Trim();
                if (Department_per.Length == 0)
                {
                    Department_per = "0";
                }
            }
            else
            {
                Department_per = "0";
            }
            String compactDate = Date1;
            compactDate = Date1.Substring(6, 4) + Date1.Substring(3, 2) + Date1.Substring(0, 2);
            string reportQuery = "select   EmpName as 'Emp Name', EmpCode as 'Emp Code', Dept_Names as Department, convert(char(10),PunchDatetime,103) as Punch_Date,convert(char(8),PunchDatetime,108) as Punch_Time,(cast( REPLACE(temp, 'C','') as float  )*9)/5+32 as Temp_In_Celsius, '' as 'Temp_In_Fahrenheit',Tran_MachineRawPunchid,ImageData  from  Tran_MachineRawPunch a inner join Mst_Employee b on a.CardNo=b.CardNo inner join Temprature_data c on a.Tran_MachineRawPunchid=c.Tran_MachineRawPunch and  len(temp)>1  and convert(char(10),a.punchdatetime,112)='" + SqlText(compactDate) + "' and  b.Branchid in(" + Branch_per + ")   and  b.Deptid in(" + Department_per + ")    order by  PunchDatetime desc ";
            Dt = Database.ExecuteTextDataTable(tran_string, reportQuery);
        }
        Dt.TableName = "tabledata";
        Dt.TableName = "tabledata";
        string str33 = string.Empty;

        using (TextWriter writer = new StringWriter())
        {
            Dt.WriteXml(writer);
            xmlString = writer.ToString();
        }
       
  
        return xmlString;

    }



    [WebMethod]
    [ScriptMethod(UseHttpGet = true, ResponseFormat = ResponseFormat.Json)]
    public string DailyAttendance(string loginname, string username, string Date1)
    {
        string xmlString = "";
        string Branch_per = "";
        string Department_per = "";
        DataTable Dt = null;
        string[] da = null;
        da = Date1.Split('/');
        Date1 = sReplicate(da[0].ToString(), 2) + "/" + sReplicate(da[1].ToString(), 2) + "/" + da[2].ToString();

        string tran_string = "";
        if (loginname.ToUpper() == "5550123456")
        {
            tran_string = setcon();
        }
        else
        {
            tran_string = setcon_Multiuser(loginname.Trim());
        }
        DataTable userPermissions = Database.ExecuteTextDataTable(tran_string, "Select Branch_per,Department_per,Company_per from Mst_User Where user_Login_Id='" + SqlText(username) + "'");

        if (userPermissions.Rows.Count > 0)
        {
            if (userPermissions.Rows[0]["Branch_per"].ToString().Trim() != "")
            {
                Branch_per = userPermissions.Rows[0]["Branch_per"].ToString().Trim();

                if (Branch_per.Length == 0)
                {
                    Branch_per = "0";
                }
            }
            else
            {
                Branch_per = "0";
            }
            if (userPermissions.Rows[0]["Department_per"].ToString().Trim() != "")
            {
                Department_per = userPermissions.Rows[0]["Department_per"].ToString().Trim();
                if (Department_per.Length == 0)
                {
                    Department_per = "0";
                }
            }
            else
            {
                Department_per = "0";
            }

            String compactDate = Date1;
            compactDate = compactDate.Substring(3, 2) + "/" + compactDate.Substring(0, 2) + "/" + compactDate.Substring(6, 4);


            Dt = Database.ExecuteTextDataTable(tran_string, "SELECT  me.EmpCode,  me.EmpName AS [EmployeeName] ,CONVERT(VARCHAR(5),Ta.IN1,108) as In1, CASE WHEN OUT2 IS NULL THEN '00:00' ELSE CONVERT(VARCHAR(5),Ta.OUT2,108) END   AS Out1  , Ta.STATUS AS Status,CASE WHEN dbo.convertTime(Ta.HOURSWORKED) ='' THEN '00:00' ELSE dbo.convertTime(Ta.HOURSWORKED) END   AS HoursWorks FROM dbo.Tran_Attendance AS Ta ,dbo.Mst_Employee AS me ,mst_department d where  me.EmpId = Ta.EmpId And me.deptid=d.deptid  and  me.Branchid in(" + Branch_per + ")   and  me.Deptid in(" + Department_per + ") And convert(char(10),dateoffice,101)='" + SqlText(compactDate) + "' and me.active=1  order by Empcode");
        }
        else
        {
                Dt = DailyAttendanceForEmployee(loginname, username, Date1);

        }
        
        Dt.TableName = "tabledata";
        Dt.TableName = "tabledata";
        string str33 = string.Empty;

        using (TextWriter writer = new StringWriter())
        {
            Dt.WriteXml(writer);
            xmlString = writer.ToString();
        }


        return xmlString;

    }



    [WebMethod]
    [ScriptMethod(UseHttpGet = true, ResponseFormat = ResponseFormat.Json)]
    public string gpsmapReport(string loginname, string Empcode, string Date1)
    {
        string xmlString = "";
        DataTable Dt = null;
        string[] da = null;
        da = Date1.Split('/');
        Date1 = sReplicate(da[0].ToString(), 2) + "/" + sReplicate(da[1].ToString(), 2) + "/" + da[2].ToString();

        string tran_string = "";
        if (loginname.ToUpper() == "5550123456")
        {
            tran_string = setcon();
        }
        else
        {
            tran_string = setcon_Multiuser(loginname.Trim());
        }
        Dt = Database.ExecuteTextDataTable(tran_string, "select empcode,empname, lan,long ,CONVERT(char(10),punchdatetime,103) as Date1 ,CONVERT(char(5),punchdatetime,108) as time from Tran_ManualPunch_loc t, Mst_employee  e where convert(char(10),punchdatetime,103)='" + SqlText(Date1) + "' and e.cardno=t.cardno and empcode='" + SqlText(Empcode) + "'");

       
        
        Dt.TableName = "tabledata";
        Dt.TableName = "tabledata";
        string str33 = string.Empty;

        using (TextWriter writer = new StringWriter())
        {
            Dt.WriteXml(writer);
            xmlString = writer.ToString();
        }
        return xmlString;

    }





    [WebMethod]
    [ScriptMethod(UseHttpGet = true, ResponseFormat = ResponseFormat.Json)]
    public string gpsmap1Report(string loginname, string Empcode, string Date1, string type)
    {
        string xmlString = "";
        string Branch_per = "";
        DataTable Dt = null;
        string[] da = null;
        da = Date1.Split('/');
        Date1 = sReplicate(da[0].ToString(), 2) + "/" + sReplicate(da[1].ToString(), 2) + "/" + da[2].ToString();

        string tran_string = "";
        if (loginname.ToUpper() == "5550123456")
        {
            tran_string = setcon();
        }
        else
        {
            tran_string = setcon_Multiuser(loginname.Trim());
        }

        if (type.Trim() == "ALL")
        {
            string Department_per1 = "";
            Dt = Database.ExecuteTextDataTable(tran_string, "select  location, empcode,empname, lan,long ,CONVERT(char(10),punchdatetime,103) as Date1 ,CONVERT(char(5),punchdatetime,108) as time from Tran_ManualPunch_loc t, Mst_employee  e where convert(char(10),punchdatetime,103)='" + SqlText(Date1) + "' and e.cardno=t.cardno  and t.punchdatetime=(select max(punchdatetime) from  Tran_ManualPunch_loc  where convert(char(10),punchdatetime,103)='" + SqlText(Date1) + "'  and cardno=e.cardno)    and  eBranchid in(" + Branch_per + ")   and e.Deptid in(" + Department_per1 + ")   order  by Empname");
        }
        else
        {
            Dt = Database.ExecuteTextDataTable(tran_string, "select top 1 location,empcode,empname, lan,long ,CONVERT(char(10),punchdatetime,103) as Date1 ,CONVERT(char(5),punchdatetime,108) as time from Tran_ManualPunch_loc t, Mst_employee  e where convert(char(10),punchdatetime,103)='" + SqlText(Date1) + "' and e.cardno=t.cardno and empcode='" + SqlText(Empcode) + "'");
        }

        Dt.TableName = "tabledata";
        Dt.TableName = "tabledata";
        string str33 = string.Empty;

        using (TextWriter writer = new StringWriter())
        {
            Dt.WriteXml(writer);
            xmlString = writer.ToString();
        }
        return xmlString;

    }

    private string UserPhotoPath(string folder, string fileName)
    {
        string baseDir = Path.GetFullPath(Server.MapPath("~/UserPhoto/" + folder)).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
        string fullPath = Path.GetFullPath(Path.Combine(baseDir, fileName));
        if (!fullPath.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase))
        {
            throw new ArgumentException("Invalid employee code.");
        }
        return fullPath;
    }

#if LEFT_OUT // the same helper is built from Android.asmx.cs
    private static string SqlText(string value)
    {
        return value == null ? "" : value.Replace("'", "''");
    }
#endif
}
