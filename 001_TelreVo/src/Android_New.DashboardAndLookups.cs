using System;
using System.Linq;
using System.Web;
using System.Web.Services;
using System.Data;
using System.IO;
using System.Data.SqlClient;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using System.Configuration;
using System.Net.Mail;
using FirebaseAdmin;
using Google.Apis.Auth.OAuth2;
using FirebaseAdmin.Messaging;



/// <summary>
/// Summary description for Android
/// </summary>
public partial class Android_New : System.Web.Services.WebService
{

#if LEFT_OUT // the same helper is built from Android_New.ProfileAndDailyReports.cs
    private static string EscapeSqlText(string value)
    {
        return value == null ? null : value.Replace("'", "''");
    }
#endif

    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public String[] liveTracking_Attendance(string loginname, string username, string pwd, string lan, string log, string Photo, string Imei, string temp1, string temp2, string remark1, string remark2, string remark3)
    {
        string[] Attendance = new string[1];
        Attendance[0] = "OK";
        return Attendance;

    }

    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public String DailyPresentForEmployee(string loginname, string Empcode, string Date1)
    {
        string returnValue = "";
        DataTable ds = null;
        string COnstr = "";
        Double TotaldayinMonth = 0;
        if (loginname == "5550100100")
        {
            COnstr = setcon();
        }
        else
        {
            COnstr = setcon_Multiuser(loginname.Trim());
        }

        String[] dateParts;
        dateParts = Date1.Split('/');
        Date1 = sReplicate(dateParts[0].ToString(), 2) + "/" + sReplicate(dateParts[1].ToString(), 2) + "/" + dateParts[2].ToString();
        string usDate = Date1;
        usDate = usDate.Substring(3, 2) + "/" + usDate.Substring(0, 2) + "/" + usDate.Substring(6, 4);

        string Sql = "SELECT  '  '+me.EmpCode as EmpCode,  me.EmpName AS [EmployeeName] ,isnull(Right(CONVERT(VARCHAR(5),Ta.IN1,108),7),'')  as in1,isnull(Right(CONVERT(VARCHAR(5),Ta.OUT2,108),7),'')  AS Out1  , dbo.convertTime(Ta.HOURSWORKED) AS HoursWorks ," + TotaldayinMonth + " as Daysremaining   FROM dbo.Tran_Attendance AS Ta ,dbo.Mst_Employee AS me ,Mst_department d where  me.EmpId = Ta.EmpId  and me.EmpCode='" + EscapeSqlText(Empcode) + "'  And convert(char(10),dateoffice,101)='" + EscapeSqlText(usDate) + "'  and Presentvalue>0 and me.active=1 and me.deptid=d.deptid";
        ds = Database.ExecuteTextDataTable(COnstr, Sql);
        ds.TableName = "jordan";
        using (StringWriter sw = new StringWriter())
        {
            ds.WriteXml(sw);

            returnValue = sw.ToString();

        }
        return returnValue;
    }

    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public String DailyAbsent(string loginname, string username, string Date1)
    {
        string returnValue = "";
        string Branchid = "";
        string Deptid = "";
        string Sql;

        string COnstr = "";
        DataTable ds = null;
        if (loginname == "5550100100")
        {
            COnstr = setcon();
        }
        else
        {
            COnstr = setcon_Multiuser(loginname.Trim());
        }
        DataTable dtuser = new DataTable();
        dtuser = Database.ExecuteTextDataTable(COnstr, "Select Branch_per,Department_per,Company_per from Mst_User Where user_Login_Id='" + EscapeSqlText(username) + "'");
        if (dtuser.Rows.Count > 0)
        {
            String branchlist = "";
            if (dtuser.Rows[0]["Branch_per"].ToString().Trim() != "")
            {
                Branchid = dtuser.Rows[0]["Branch_per"].ToString().Trim();
                if (Branchid.Length == 0)
                {
                    Branchid = "0";
                }
            }
            else
            {
                Branchid = "0";
            }
            if (dtuser.Rows[0]["Department_per"].ToString().Trim() != "")
            {
                Deptid = dtuser.Rows[0]["Department_per"].ToString().Trim();
                if (Deptid.Length == 0)
                {
                    Deptid = "0";
                }
            }
            else
            {
                Deptid = "0";
            }


            Sql = "";
            branchlist = Branchid;
            string Year = DateTime.Parse(Date1).ToString("yyyyMMdd");
            Sql = "SELECT  '  '+me.EmpCode as EmpCode,  me.EmpName AS [EmployeeName] ,isnull(Right(CONVERT(VARCHAR(5),Ta.IN1,108),7),'')  as in1,isnull(Right(CONVERT(VARCHAR(5),Ta.OUT2,108),7),'')  AS Out1  , dbo.convertTime(Ta.HOURSWORKED) AS HoursWorks  FROM dbo.Tran_Attendance AS Ta ,dbo.Mst_Employee AS me ,Mst_department d where  me.EmpId = Ta.EmpId  and  me.Branchid in(" + Branchid + ")   and  me.Deptid in(" + Deptid + ")  And convert(char(10),dateoffice,112)='" + Year + "'  and  Ta.IN1 is null   and me.active=1 and me.deptid=d.deptid ";
            ds = Database.ExecuteTextDataTable(COnstr, Sql);


        }
        else
        {
            ds = DailyAbsentForEmployee(loginname, username, Date1);
        }
        ds.TableName = "jordan";
        using (StringWriter sw = new StringWriter())
        {
            ds.WriteXml(sw);

            returnValue = sw.ToString();

        }
        return returnValue;
    }

    public static string GetEmpid(string Empcode, string COnstr)
    {
        string empid = "0";
        DataTable dtemp = Database.ExecuteTextDataTable(COnstr, "Select Empid from Mst_Employee Where Empcode='" + EscapeSqlText(Empcode) + "'");
        if (dtemp.Rows.Count > 0)
        {
            empid = dtemp.Rows[0]["Empid"].ToString();
        }
        return empid;



    }

    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public string[] UpdateEmpPhoto(string loginname, string EmpCode, string Photo)
    {


        string[] att = new string[1];
        string COnstr = "";

        if (loginname == "5550100100")
        {
            COnstr = setcon();
        }
        else
        {
            COnstr = setcon_Multiuser(loginname.Trim());
        }

        try
        {
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(COnstr);
            string DatabaseName = (string)builder.InitialCatalog;
            string folderPath = Server.MapPath("~/UserPhoto/" + DatabaseName);
            if (!Directory.Exists(folderPath))
            {
                Directory.CreateDirectory(folderPath);

            }

        }
        catch (Exception ex1)
        {

        }

        try
        {
            string str = Photo.ToString();
            if (str.Length > 10)
            {
                SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(COnstr);
                string DatabaseName = (string)builder.InitialCatalog;
                byte[] bytes = Convert.FromBase64String(str);
                System.IO.File.WriteAllBytes(Server.MapPath("~/UserPhoto/" + DatabaseName + "/" + GetEmpid(EmpCode.Trim(), COnstr).Trim() + ".Jpg"), bytes);
                att[0] = "Profile Photo Update Successfully";

            }
        }
        catch (Exception ex)
        {
            att[0] = ex.Message.ToString();

        }
        return att;
    }

    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public string[] UpdateEmpPhoto_user(string loginname, string username, string Photo)
    {

        string[] att = new string[1];
        string COnstr = "";

        if (loginname == "5550100100")
        {
            COnstr = setcon();
        }
        else
        {
            COnstr = setcon_Multiuser(loginname.Trim());
        }



        try
        {
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(COnstr);
            string DatabaseName = (string)builder.InitialCatalog;
            string folderPath = Server.MapPath("~/UserPhoto/" + DatabaseName);
            if (!Directory.Exists(folderPath))
            {
                Directory.CreateDirectory(folderPath);

            }

        }
        catch (Exception ex1)
        {

        }


        try
        {
            string str = Photo.ToString();
            if (str.Length > 10)
            {
                SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(COnstr);
                string DatabaseName = (string)builder.InitialCatalog;
                byte[] bytes = Convert.FromBase64String(str);
                System.IO.File.WriteAllBytes(Server.MapPath("~/UserPhoto/" + DatabaseName + "/" + Path.GetFileName(username.Trim()) + "_1.Jpg"), bytes);
                att[0] = "Profile Photo Update Successfully";
                try
                {
                    Database.ExecuteText(COnstr, "update mst_employee  set  ProfilePic=null  Where Empcode='" + EscapeSqlText(username.Trim()) + "'");

                }
                catch (Exception ex)
                {


                }
            }
        }
        catch (Exception ex)
        {

        }
        return att;
    }

    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public DataTable DailyAbsentForEmployee(string loginname, string Empcode, string Date1)
    {
        string Sql;

        string COnstr = "";

        if (loginname == "5550100100")
        {
            COnstr = setcon();
        }
        else
        {
            COnstr = setcon_Multiuser(loginname.Trim());
        }



        Sql = "";
        Sql = "SELECT  '  '+me.EmpCode as EmpCode,  me.EmpName AS [EmployeeName] ,isnull(Right(CONVERT(VARCHAR(5),Ta.IN1,108),7),'')  as in1,isnull(Right(CONVERT(VARCHAR(5),Ta.OUT2,108),7),'')  AS Out1  , dbo.convertTime(Ta.HOURSWORKED) AS HoursWorks  FROM dbo.Tran_Attendance AS Ta ,dbo.Mst_Employee AS me ,Mst_department d where  me.EmpId = Ta.EmpId  and me.EmpCode='" + EscapeSqlText(Empcode) + "' And convert(char(10),dateoffice,112)='" + DateTime.Parse(Date1).ToString("yyyyMMdd") + "'  and Absentvalue=1 and me.active=1 and me.deptid=d.deptid ";

        return Database.ExecuteTextDataTable(COnstr, Sql);



    }

    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public string[] AttendanceCount(string loginname, string username, string DeviceToken = null)
    {
        string[] days = new string[7];
        string Branchid = "";
        string Deptid = "";
        string COnstr = "";

        if (loginname == "5550100100")
        {
            COnstr = setcon();
        }
        else
        {
            COnstr = setcon_Multiuser(loginname.Trim());
        }


        DataTable dtuser = new DataTable();
        dtuser = Database.ExecuteTextDataTable(COnstr, "Select Branch_per,Department_per,Company_per from Mst_User Where user_Login_Id='" + EscapeSqlText(username) + "'");
        if (dtuser.Rows.Count > 0)
        {
            String branchlist = "";
            if (dtuser.Rows[0]["Branch_per"].ToString().Trim() != "")
            {
                Branchid = dtuser.Rows[0]["Branch_per"].ToString().Trim();
                if (Branchid.Length == 0)
                {
                    Branchid = "0";
                }
            }
            else
            {
                Branchid = "0";
            }
            branchlist = Branchid;
            if (dtuser.Rows[0]["Department_per"].ToString().Trim() != "")
            {
                Deptid = dtuser.Rows[0]["Department_per"].ToString().Trim();
                if (Deptid.Length == 0)
                {
                    Deptid = "0";
                }
            }
            else
            {
                Deptid = "0";
            }

            try
            {

                DataTable dtday = Database.ExecuteTextDataTable(COnstr, "Select  (Select COUNT(*) from Mst_Employee Where active=1 and  Branchid in(" + Branchid + ")   and  Deptid in(" + Deptid + ")) as TotalEMployee , Count(*) as TotalPresent    FROM Tran_Attendance t,Mst_Employee e  wHERE LEN(IN1)>10  and   convert(char(10),DateOffice,112)='" + System.DateTime.Now.ToString("yyyyMMdd") + "' and  e.Branchid in(" + Branchid + ")   and  e.Deptid in(" + Deptid + ") and  e.EmpId=t.EmpId and  e.active=1");
                    
                if (dtday.Rows.Count > 0)
                {
                    days[0] = dtday.Rows[0]["TotalPresent"].ToString();

                }


            }
            catch (Exception ex)
            {

            }

            try
            {
                days[4] = Liccheckdays(loginname).ToString();
            }
            catch (Exception ex)
            {
                days[4] = "1";
            }

            days[6] = "0";
            try
            {
                if (loginname == "5550100100")
                {
                    days[6] = "0";
                }
                else
                {
                    days[6] = "1";
                    Database._WF_APPLICATION = System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
                    DataTable dt1 = Database.ExecuteTextDataTable(Database._WF_APPLICATION, "Select  paymentmode   from User_Info where  Domain='" + EscapeSqlText(loginname.Trim()) + "'");
                    if (dt1.Rows[0]["paymentmode"].ToString() == "1")
                    {
                        days[6] = "1";
                    }
                }
            }
            catch (Exception ex)
            {

            }


            days[5] = "0";
            try
            {

                DataTable dtdevice = Database.ExecuteTextDataTable(COnstr, " select isnull( DeviceToken,'') as DeviceToken   from mst_user where User_Login_Id='" + EscapeSqlText(username.Trim()) + "' ");
                if (dtdevice.Rows.Count > 0)
                {
                    if (dtdevice.Rows[0]["DeviceToken"].ToString().Trim() == DeviceToken.Trim())
                    {
                        days[5] = "1";
                    }
                    else
                    {
                        days[5] = "0";
                    }
                }
                else
                {
                    days[5] = "0";
                }

            }
            catch (Exception ex)
            {
                days[5] = "0";
            }



            try
            {


                DataTable dtlate = Database.ExecuteTextDataTable(COnstr, "Select  (Select COUNT(*) from Mst_Employee Where active=1 and  Branchid in(" + Branchid + ")   and  Deptid in(" + Deptid + ")) as TotalEMployee , Count(*) as Latetotal    FROM Tran_Attendance t,Mst_Employee e  wHERE    convert(char(10),DateOffice,112)='" + System.DateTime.Now.ToString("yyyyMMdd") + "' And e.Branchid in(" + Branchid + ")   and  e.Deptid in(" + Deptid + ") and  e.EmpId=t.EmpId  And lateArrival>0 and e.active=1 ");


                if (dtlate.Rows.Count > 0)
                {
                    days[3] = dtlate.Rows[0]["Latetotal"].ToString();

                }


            }
            catch (Exception ex)
            {

            }

            try
            {

                DataTable dttotalemp = Database.ExecuteTextDataTable(COnstr, "Select COUNT(Empid) as Empid from Mst_Employee Where active=1 And      Branchid in(" + Branchid + ")   and  Deptid in(" + Deptid + ") ");
                if (dttotalemp.Rows.Count > 0)
                {
                    days[2] = dttotalemp.Rows[0]["Empid"].ToString();

                }
            }
            catch (Exception ex)
            {

            }
            try
            {

                DataTable dtabsent = Database.ExecuteTextDataTable(COnstr, "Select  (Select COUNT(*) from Mst_Employee Where active=1 and  Branchid in(" + Branchid + ")   and  Deptid in(" + Deptid + ")) as TotalEMployee , Count(*) as TOtalAbsent    FROM Tran_Attendance t,Mst_Employee e  wHERE    convert(char(10),DateOffice,112)='" + System.DateTime.Now.ToString("yyyyMMdd") + "' And  e.Branchid in(" + Branchid + ")   and  e.Deptid in(" + Deptid + ") and  e.EmpId=t.EmpId  And IN1 is NULL and e.active=1 ");
                if (dtabsent.Rows.Count > 0)
                {
                    days[1] = (Int32.Parse(days[2]) - Int32.Parse(days[0])).ToString();
                }
            }
            catch (Exception ex)
            {

            }

        }
        return days;

    }

    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public string[] AttendanceCount_new(string loginname, string username, string DeviceToken)
    {
        string[] days = new string[7];
        string Branchid = "";
        string Deptid = "";
        string COnstr = "";

        if (loginname == "5550100100")
        {
            COnstr = setcon();
        }
        else
        {
            COnstr = setcon_Multiuser(loginname.Trim());
        }
        if (COnstr.Length > 0)
        {


            DataTable dtuser = new DataTable();
            dtuser = Database.ExecuteTextDataTable(COnstr, "Select Branch_per,Department_per,Company_per from Mst_User Where user_Login_Id='" + EscapeSqlText(username) + "'");
            if (dtuser.Rows.Count > 0)
            {
                String branchlist = "";
                if (dtuser.Rows[0]["Branch_per"].ToString().Trim() != "")
                {
                    Branchid = dtuser.Rows[0]["Branch_per"].ToString().Trim();
                    if (Branchid.Length == 0)
                    {
                        Branchid = "0";
                    }
                }
                else
                {
                    Branchid = "0";
                }
                branchlist = Branchid;
                if (dtuser.Rows[0]["Department_per"].ToString().Trim() != "")
                {
                    Deptid = dtuser.Rows[0]["Department_per"].ToString().Trim();
                    if (Deptid.Length == 0)
                    {
                        Deptid = "0";
                    }
                }
                else
                {
                    Deptid = "0";
                }
                int[] att = null;

                att = TelreVo.BusinessObject.Select_Daily_Attendance_Count(COnstr, System.DateTime.Now.ToString("yyyyMMdd"), branchlist, Deptid);


                days[2] = att[0].ToString();
                days[0] = att[1].ToString();
                days[1] = att[2].ToString();
                days[3] = att[3].ToString();

                try
                {
                    days[4] = Liccheckdays(loginname).ToString();
                }
                catch (Exception ex)
                {
                    days[4] = "1";
                }

                days[6] = "0";
                try
                {
                    if (loginname == "5550100100")
                    {
                        days[6] = "0";
                    }
                    else
                    {
                        if (DateTime.Now.Day > 10)
                        {
                            days[6] = "0";
                            Database._WF_APPLICATION = System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
                            DataTable dt1 = Database.ExecuteTextDataTable(Database._WF_APPLICATION, "Select  paymentmode   from User_Info where  Domain='" + EscapeSqlText(loginname.Trim()) + "'");
                            if (dt1.Rows[0]["paymentmode"].ToString() == "1")
                            {
                                days[6] = "1";
                            }
                        }



                    }
                }
                catch (Exception ex)
                {

                }

                try
                {

                    days[5] = "1";

                }
                catch (Exception ex)
                {
                    days[5] = "0";
                }
            }
        }
        else
        {
            days[0] = "0";
            days[1] = "0";
            days[2] = "0";
            days[3] = "0";
            days[4] = "0";
            days[5] = "0";
            days[6] = "0";

        }
        return days;

    }

    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public string[] ChangePassword(string loginname, string username, string oldpwd, string newpwd, string logintype)
    {
        string COnstr = "";

        if (loginname == "5550100100")
        {
            COnstr = setcon();
        }
        else
        {
            COnstr = setcon_Multiuser(loginname.Trim());
        }


        string[] days = new string[1];

        if (logintype.Trim() == "admin" || logintype.Trim() == "Admin")
        {
            DataTable dtchk = Database.ExecuteTextDataTable(COnstr, "Select user_login_id from mst_user where user_login_id ='" + EscapeSqlText(username.Trim()) + "' and user_password='" + EscapeSqlText(oldpwd) + "'  ");
            if (dtchk.Rows.Count > 0)
            {
                Database.ExecuteTextDataTable(COnstr, "Update  mst_user Set user_password='" + EscapeSqlText(newpwd) + "' where user_login_id ='" + EscapeSqlText(username.Trim()) + "'  ");
                days[0] = "Your Password Successfully Changed";
            }
            else
            {
                days[0] = "Old Password is incorrect";
            }
        }
        else
        {
            try
            {
                DataTable dtchk = Database.ExecuteTextDataTable(COnstr, "Select empcode from mst_employee where empcode ='" + EscapeSqlText(username.Trim()) + "' and pwd='" + EscapeSqlText(oldpwd) + "'  ");
                if (dtchk.Rows.Count > 0)
                {
                    Database.ExecuteTextDataTable(COnstr, "Update  mst_employee Set pwd='" + EscapeSqlText(newpwd) + "' where empcode ='" + EscapeSqlText(username.Trim()) + "'  ");
                    days[0] = "Your Password Successfully Changed";
                }
                else
                {
                    days[0] = "Old Password is incorrect";
                }


            }
            catch (Exception ex)
            {

            }
        }
        return days;

    }



    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public int VTPIMEICheck(string IMEINo)
    {

        int days = 2;
        string COnstr = "";

        COnstr = System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;


        try
        {

            DataTable dtplan = Database.ExecuteTextDataTable(COnstr, "select imei from  VtpData Where  imei='" + EscapeSqlText(IMEINo.Trim()) + "'");
            if (dtplan.Rows.Count > 0)
            {
                days = 1;
            }
            else
            {
                days = 0;
            }


        }
        catch (Exception ex)
        {
            DataTable dtplan = Database.ExecuteTextDataTable(COnstr, "select imei from  VtpData Where  imei='" + EscapeSqlText(IMEINo.Trim()) + "'");
            if (dtplan.Rows.Count > 0)
            {
                days = 1;
            }
            else
            {
                days = 0;
            }

        }
        return days;
    }



    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public string[] ProcessData(string loginname, string username, string Date1)
    {
        string[] msg = new string[2];
        string Branchid = "";
        string Deptid = "";
        string Sql;
        DataTable ds = null;
        string COnstr = "";

        String[] dateParts;
        dateParts = Date1.Split('/');
        Date1 = sReplicate(dateParts[0].ToString(), 2) + '/' + sReplicate(dateParts[1].ToString(), 2) + '/' + dateParts[2].ToString();


        if (loginname == "5550100100")
        {
            COnstr = setcon();
        }
        else
        {
            COnstr = setcon_Multiuser(loginname.Trim());
        }


        DataTable dtuser = new DataTable();
        dtuser = Database.ExecuteTextDataTable(COnstr, "Select Branch_per,Department_per,Company_per from Mst_User Where user_Login_Id='" + EscapeSqlText(username) + "'");
        if (dtuser.Rows.Count > 0)
        {
            String branchlist = "";
            if (dtuser.Rows[0]["Branch_per"].ToString().Trim() != "")
            {
                Branchid = dtuser.Rows[0]["Branch_per"].ToString().Trim();

                if (Branchid.Length == 0)
                {
                    Branchid = "0";
                }


            }
            else
            {
                Branchid = "0";
            }
            branchlist = Branchid;
            if (dtuser.Rows[0]["Department_per"].ToString().Trim() != "")
            {
                Deptid = dtuser.Rows[0]["Department_per"].ToString().Trim();
                if (Deptid.Length == 0)
                {
                    Deptid = "0";
                }
            }
            else
            {
                Deptid = "0";
            }


            Sql = "";
            Sql = "SELECT t.EmpId as Empid ,Empcode +':'+ Empname as Empname   FROM Mst_Employee t ";
            Sql = Sql + " Where     t.Branchid in(" + Branchid + ") and  t.Deptid in(" + Deptid + ")   ";
            ds = Database.ExecuteTextDataTable(COnstr, Sql);






            string usDate = Date1.Substring(3, 2) + "/" + Date1.Substring(0, 2) + "/" + Date1.Substring(6, 4);
            string usEndDate = usDate;




            for (int ck = 0; ck <= ds.Rows.Count - 1; ck++)
            {
                try
                {

                    Process_Data.CalculateAttendanceFast_New(Int32.Parse(ds.Rows[ck]["Empid"].ToString()), DateTime.Parse(usDate), DateTime.Parse(usEndDate), COnstr,0);

                    msg[0] = "1";
                    msg[1] = ck.ToString() + ": Record  Procesed";


                }
                catch (Exception ex)
                {

                    msg[0] = "0";
                    msg[1] = "error occurred During Process : " + ds.Rows[ck]["Empname"].ToString();

                }



            }




        }
        return msg;

    }

    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public string[] GetleaveCode(string loginname, string username)
    {
        string[] days;
        string COnstr = "";

        if (loginname == "5550100100")
        {
            COnstr = setcon();
        }
        else
        {
            COnstr = setcon_Multiuser(loginname.Trim());
        }
        DataTable dttmp = Database.ExecuteTextDataTable(COnstr, "Select LTypeCode from Mst_LeaveType Order by  LTypeCode ");
        days = new string[dttmp.Rows.Count + 1];
        days[0] = dttmp.Rows.Count.ToString();
        for (int i = 0; i <= dttmp.Rows.Count - 1; i++)
        {
            days[i + 1] = dttmp.Rows[i]["LTypeCode"].ToString();
        }

        return days;


    }
    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public string[] GetEmployeeName(string loginname, string username)
    {


        string[] days;
        string Branchid = "";
        string Deptid = "";
        string COnstr = "";

        if (loginname == "5550100100")
        {
            COnstr = setcon();
        }
        else
        {
            COnstr = setcon_Multiuser(loginname.Trim());
        }


        DataTable dtuser = new DataTable();
        dtuser = Database.ExecuteTextDataTable(COnstr, "Select Branch_per,Department_per,Company_per from Mst_User Where user_Login_Id='" + EscapeSqlText(username) + "'");
        if (dtuser.Rows.Count > 0)
        {
            if (dtuser.Rows[0]["Branch_per"].ToString().Trim() != "")
            {
                Branchid = dtuser.Rows[0]["Branch_per"].ToString().Trim();

                if (Branchid.Length == 0)
                {
                    Branchid = "0";
                }


            }
            else
            {
                Branchid = "0";
            }

            if (dtuser.Rows[0]["Department_per"].ToString().Trim() != "")
            {
                Deptid = dtuser.Rows[0]["Department_per"].ToString().Trim();
                if (Deptid.Length == 0)
                {
                    Deptid = "0";
                }
            }
            else
            {
                Deptid = "0";
            }



            DataTable dttmp = Database.ExecuteTextDataTable(COnstr, "Select Empcode +' : ' +Empname as EmployeeName from Mst_employee where      Branchid in(" + Branchid + ")   and  Deptid in(" + Deptid + ")   Order by empcode  ");
            days = new string[dttmp.Rows.Count + 1];
            days[0] = dttmp.Rows.Count.ToString();
            for (int i = 0; i <= dttmp.Rows.Count - 1; i++)
            {
                days[i + 1] = dttmp.Rows[i]["EmployeeName"].ToString();
            }
        }
        else
        {
            DataTable dttmp = Database.ExecuteTextDataTable(COnstr, "Select Empcode +' : ' +Empname as EmployeeName from Mst_employee where empcode='" + EscapeSqlText(username) + "' Order by empcode  ");
            days = new string[dttmp.Rows.Count + 1];
            days[0] = dttmp.Rows.Count.ToString();
            for (int i = 0; i <= dttmp.Rows.Count - 1; i++)
            {
                days[i + 1] = dttmp.Rows[i]["EmployeeName"].ToString();
            }



        }
        return days;

    }

    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public string[] GetEmployeeNamenew(string loginname, string username)
    {


        string[] days;

        string COnstr = "";
        if (loginname == "5550100100")
        {
            COnstr = setcon();
        }
        else
        {
            COnstr = setcon_Multiuser(loginname.Trim());
        }






        DataTable dttmp = Database.ExecuteTextDataTable(COnstr, "Select Empcode +' : ' +Empname as EmployeeName from Mst_employee    Order by empcode  ");
        days = new string[dttmp.Rows.Count + 1];
        days[0] = dttmp.Rows.Count.ToString();
        for (int i = 0; i <= dttmp.Rows.Count - 1; i++)
        {
            days[i + 1] = dttmp.Rows[i]["EmployeeName"].ToString();
        }

        return days;

    }

    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public string[] GetEmployeeNamenew_getbycode(string loginname, string username)
    {
        string[] days;

        string COnstr = "";

        if (loginname == "5550100100")
        {
            COnstr = setcon();
        }
        else
        {
            COnstr = setcon_Multiuser(loginname.Trim());
        }

        DataTable dttmp = Database.ExecuteTextDataTable(COnstr, "Select Empcode +' : ' +Empname as EmployeeName from Mst_employee where empcode='" + EscapeSqlText(username) + "' Order by empcode  ");
        days = new string[dttmp.Rows.Count + 1];
        days[0] = dttmp.Rows.Count.ToString();
        for (int i = 0; i <= dttmp.Rows.Count - 1; i++)
        {
            days[i + 1] = dttmp.Rows[i]["EmployeeName"].ToString();
        }



        return days;

    }



}
