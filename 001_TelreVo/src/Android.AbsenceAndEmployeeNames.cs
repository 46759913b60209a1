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
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Web.Services;
using System.Web.Script.Services;
using System.IO;
using Microsoft.VisualBasic;

public partial class Android : System.Web.Services.WebService
{
#if LEFT_OUT // the same helper is built from Android.AttendanceReports.cs
    private static string EscapeSqlText(string value)
    {
        return value == null ? null : value.Replace("'", "''");
    }
#endif

    [WebMethod]
    [ScriptMethod(UseHttpGet = true, ResponseFormat = ResponseFormat.Json)]
    public string[] MarkGpsAttendancewithPhotonew_old2023(string loginname, string username, string pwd, string lan, string log, string Photo, string Imei, string temp1, string temp2, string remark1, string remark2, string remark3)
    {
        if (temp2.Length > 14)
        {
            if (DateTime.Parse(temp2).Year >= 2030)
            {
                temp2 = DateTime.Now.ToString("MM/dd/yyyy HH:mm");
            }
        }
        else
        {
            temp2 = DateTime.Now.ToString("MM/dd/yyyy HH:mm");
        }

        string[] retdata = new string[1];
        int i = 0;
        string locationName = "N/A";
        string connstr = "";
        if (loginname == "5550001234")
        {
            connstr = this.setcon();
        }
        else
        {
            connstr = this.setcon_Multiuser(loginname.Trim());
        }
        try
        {
            SqlConnectionStringBuilder connectionBuilder = new SqlConnectionStringBuilder(connstr);
            string DatabaseName1 = connectionBuilder.InitialCatalog;
            string gpsPunchFolder = Server.MapPath("~/GPSPUNCH/" + DatabaseName1);
            if (!System.IO.Directory.Exists(gpsPunchFolder))
            {
                System.IO.Directory.CreateDirectory(gpsPunchFolder);
            }
        }
        catch (Exception ex)
        {
        }
        locationName = temp1;
        try
        {
            locationName = locationName.Replace("'", "");
            locationName = locationName.Replace("(", "");
            locationName = locationName.Replace(")", "");
            locationName = locationName.Replace("&", "");
            locationName = locationName.Replace(",", "");
        }
        catch (Exception ex)
        {
        }

        retdata[0] = locationName;
        if (log.Length > 1 && lan.Length > 1 && locationName.Length > 0)
        {
            DataTable dtemp = Database.ExecuteTextDataTable(connstr, "select cardno,empname,Branchid,ActiveFlag,Empid,DeviceToken,type ,adminnotification From mst_employee  where Empcode='" + EscapeSqlText(username.Trim()) + "'");
            if (dtemp.Rows.Count > 0)
            {
                try
                {
                    if (dtemp.Rows.Count > 0)
                    {
                        if (dtemp.Rows[0]["adminnotification"].ToString() == "1")
                        {
                            string notice = "";
                            notice = " Gps Attendance Mark From :" + locationName.ToString() + ", Remark : " + remark1;
                            if (dtemp.Rows[0]["type"].ToString() == "1")
                            {
                                CommonFunctions commonFunctions = new CommonFunctions();
                                commonFunctions.SendNotificationFromFirebaseCloud(notice, dtemp.Rows[0]["DeviceToken"].ToString(), "GPS Attendance :" + dtemp.Rows[i]["Empname"].ToString(), 0, Photo);
                            }
                            if (dtemp.Rows[0]["type"].ToString() == "2")
                            {
                                CommonFunctions commonFunctions = new CommonFunctions();
                                commonFunctions.SendNotificationFromFirebaseCloud(notice, dtemp.Rows[0]["DeviceToken"].ToString(), "GPS Attendance :" + dtemp.Rows[i]["Empname"].ToString(), 0, Photo);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                } try
                {
                    DataTable adminRows = Database.ExecuteTextDataTable(connstr, "select  item,DeviceToken,type,adminnotification from mst_user cross apply [dbo].[SplitString](Branch_per,',') where item=" + dtemp.Rows[i]["Branchid"].ToString() + "  and len(DeviceToken)>10");
                    if (adminRows.Rows.Count > 0)
                    {
                        for (int j = 0; j <= adminRows.Rows.Count - 1; j++)
                        {
                            if (adminRows.Rows[j]["adminnotification"].ToString() == "1")
                            {
                                string notice = "";
                                notice = "Gps Attendance Mark From :" + locationName.ToString() + ", Remark : " + remark1;
                                if (adminRows.Rows[j]["type"].ToString() == "1")
                                {
                                    CommonFunctions commonFunctions = new CommonFunctions();
                                    commonFunctions.SendNotificationFromFirebaseCloud(notice, adminRows.Rows[j]["DeviceToken"].ToString(), "GPS Attendance :" + dtemp.Rows[i]["Empname"].ToString(), 1, Photo);
                                }
                                if (adminRows.Rows[j]["type"].ToString() == "2")
                                {
                                    CommonFunctions commonFunctions = new CommonFunctions();
                                    commonFunctions.SendNotificationFromFirebaseCloud(notice, adminRows.Rows[j]["DeviceToken"].ToString(), "GPS Attendance :" + dtemp.Rows[i]["Empname"].ToString(), 1, Photo);
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                }

                try
                {
                    string DatabaseName = "";
                    try
                    {
                        SqlConnectionStringBuilder connectionBuilder = new SqlConnectionStringBuilder(connstr);
                        DatabaseName = connectionBuilder.InitialCatalog;
                        string gpsPunchFolder = Server.MapPath("~/GPSPUNCH/" + DatabaseName);
                        if (!System.IO.Directory.Exists(gpsPunchFolder))
                        {
                            System.IO.Directory.CreateDirectory(gpsPunchFolder);
                        }
                    }
                    catch (Exception ex)
                    {
                    }

                    string gpsPunchVirtualPath = "~/GPSPUNCH/" + DatabaseName + "/";
                    int maxid = 0;

                    if (Photo.Length > 100)
                    {
                        if (maxid > 0)
                        {
                            SqlConnectionStringBuilder connectionBuilder = new SqlConnectionStringBuilder(connstr);
                            byte[] imageBytes = Convert.FromBase64String(Photo);
                            imageBytes = CreateThumbnail(imageBytes, 50);
                            string DatabaseName1 = connectionBuilder.InitialCatalog;
                            System.IO.File.WriteAllBytes(Server.MapPath("~/GPSPUNCH/" + DatabaseName1 + "/" + maxid.ToString() + ".Jpg"), imageBytes);
                        }
                    }
                    try
                    {
                        if (dtemp.Rows[0]["ActiveFlag"].ToString() == "1")
                        {

                            double EmpId = double.Parse(dtemp.Rows[0]["empid"].ToString());
                            try
                            {
                                DataTable dsAPI = Database.ExecuteTextDataTable(connstr, "Select * from  Sms_Api");
                                DataTable dssft = Database.ExecuteTextDataTable(connstr, "Select * from mst_shift order by shiftcode");

                                try
                                {
                                    Process_Data.GenerateDutyRegisterforMonthFast(EmpId, DateTime.Parse(temp2), DateTime.Parse(temp2), connstr, 0);
                                }
                                catch (Exception ex)
                                {
                                }
                                try
                                {
                                     Database.ExecuteText(connstr, "Insert into  Tran_MachineRawPunch(cardno,Punchdatetime,p_Day,IsManual,MachineNo) VAlues('" + dtemp.Rows[0]["cardno"].ToString() + "','" + DateTime.Parse(temp2.ToString()).ToString("yyyy-MM-dd HH:mm:ss") + "','N','G','1')");
 
                                    Database.ExecuteText(connstr, " Update Tran_ManualPunch_loc Set temp2=1  Where id=" + maxid + "");
                                }
                                catch (Exception ex)
                                {
                                    retdata[0] = ex.ToString();
                                    return retdata;
                                }
                                Process_Data.CalculateAttendanceFast(EmpId, DateTime.Parse(temp2), DateTime.Parse(temp2), connstr, dsAPI, dssft, 0, 0);
                            }
                            catch (Exception ex)
                            {
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                    }
                }
                catch (Exception ex)
                {
                    retdata[0] = ex.ToString();
                }
            }


        }
        else
        {
            retdata[0] = "Some Issue Find";
        }
        return retdata;
    }

    [WebMethod]
    [ScriptMethod(UseHttpGet = true, ResponseFormat = ResponseFormat.Json)]
    public string DailyPresentForEmployee(string loginname, string Empcode, string Date1)
    {
        string str = "";
        System.Data.DataTable dt1 = null;
        string connstr = "";
        double d1 = 0;
        if (loginname == "5550001234")
        {
            connstr = setcon();
        }
        else
        {
            connstr = setcon_Multiuser(loginname.Trim());
            d1 = Liccheckdays(loginname.Trim());
        }
        string[] dates = null;
        dates = Date1.Split(new char[] { '/' });
        Date1 = sReplicate(dates[0].ToString(), 2) + "/" + sReplicate(dates[1].ToString(), 2) + "/" + dates[2].ToString();
        string usDate = Date1;
        usDate = usDate.Substring(3, 2) + "/" + usDate.Substring(0, 2) + "/" + usDate.Substring(6, 4);
        dt1 = Database.ExecuteTextDataTable(connstr, "SELECT  '  '+me.EmpCode as EmpCode,  me.EmpName AS [EmployeeName] ,isnull(Right(CONVERT(VARCHAR(5),Ta.IN1,108),7),'')  as in1,isnull(Right(CONVERT(VARCHAR(5),Ta.OUT2,108),7),'')  AS Out1  , dbo.convertTime(Ta.HOURSWORKED) AS HoursWorks ," + d1 + " as Daysremaining   FROM dbo.Tran_Attendance AS Ta ," +
            "dbo.Mst_Employee " +
            "AS me ,Mst_department d where  me.EmpId = Ta.EmpId  and me.EmpCode='" + EscapeSqlText(Empcode) + "'  And convert(char(10),dateoffice,101)='" + EscapeSqlText(usDate) + "'  and Presentvalue>0 and me.active=1 and me.deptid=d.deptid");
        dt1.TableName = "records";

        dt1.TableName = "records";
        string sXML = string.Empty;

        using (TextWriter writer = new StringWriter())
        {
            dt1.WriteXml(writer);
            str = writer.ToString();
        }
        return str;
    }

    [WebMethod]
    [ScriptMethod(UseHttpGet = true, ResponseFormat = ResponseFormat.Json)]
    public string DailyAbsent(string loginname, string username, string Date1)
    {
        string str = "";
        string[] dates = null;
        dates = Date1.Split(new char[] { '/' });
        Date1 = sReplicate(dates[0].ToString(), 2) + "/" + sReplicate(dates[1].ToString(), 2) + "/" + dates[2].ToString();
        string Branchid = "";
        string Departmentid = "";
        System.Data.DataTable dt1 = null;
        string connstr = "";
        if (loginname == "5550001234")
        {
            connstr = setcon();
        }
        else
        {
            connstr = setcon_Multiuser(loginname.Trim());
        }
        DataTable dtper = Database.ExecuteTextDataTable(connstr, "Select Branch_per,Department_per,Company_per from Mst_User Where user_Login_Id='" + EscapeSqlText(username) + "'");
        if (dtper.Rows.Count > 0)
        {
            string BranchList = "";
            if (dtper.Rows[0]["Branch_per"].ToString().Trim() != "")
            {
                Branchid = dtper.Rows[0]["Branch_per"].ToString().Trim();
                BranchList = BranchList.Length.ToString();
                if (Branchid.Length == 0)
                {
                    Branchid = "0";
                }
            }
            else
            {
                Branchid = "0";
            }

            if (dtper.Rows[0]["Department_per"].ToString().Trim() != "")
            {
                Departmentid = dtper.Rows[0]["Department_per"].ToString().Trim();
                if (Departmentid.Length == 0)
                {
                    Departmentid = "0";
                }
            }
            else
            {
                Departmentid = "0";
            }
            string usDate = Date1;


            usDate = usDate.Substring(3, 2) + "/" + usDate.Substring(0, 2) + "/" + usDate.Substring(6, 4);
            BranchList = Branchid;
            dt1 = Database.ExecuteTextDataTable(connstr, "SELECT  '  '+me.EmpCode as EmpCode,  me.EmpName AS [EmployeeName] ,isnull(Right(CONVERT(VARCHAR(5),Ta.IN1,108),7),'')  as in1,isnull(Right(CONVERT(VARCHAR(5),Ta.OUT2,108),7),'')  AS Out1  , dbo.convertTime(Ta.HOURSWORKED) AS HoursWorks  FROM dbo.Tran_Attendance AS Ta ,dbo.Mst_Employee AS me ,Mst_department d where  me.EmpId = Ta.EmpId  and  me.Branchid in(" + Branchid + ") " +
    "    and  me.Deptid in(" + Departmentid + ")  And convert(char(10),dateoffice,101)='" + EscapeSqlText(usDate) + "'  " +
    " and  Ta.IN1 is null  " +
    " and me.active=1 and me.deptid=d.deptid ");
        }
        else
        {
            dt1 = DailyAbsentForEmployee(loginname, username, Date1);
        }
        dt1.TableName = "records";

        string sXML = string.Empty;

        using (TextWriter writer = new StringWriter())
        {
            dt1.WriteXml(writer);
            str = writer.ToString();
        }
        return str;
    }

    [WebMethod]
    [ScriptMethod(UseHttpGet = true, ResponseFormat = ResponseFormat.Json)]
    public string[] UpdateEmpPhoto(string loginname, string EmpCode, string Photo)
    {
        string[] retdata = new string[1];
        string connstr = "";
        if (loginname == "5550001234")
        {
            connstr = this.setcon();
        }
        else
        {
            connstr = this.setcon_Multiuser(loginname.Trim());
        }
        try
        {
            SqlConnectionStringBuilder connectionBuilder = new SqlConnectionStringBuilder(connstr);
            string DatabaseName1 = connectionBuilder.InitialCatalog;
            string userPhotoFolder = Server.MapPath("~/UserPhoto/" + DatabaseName1);
            if (!System.IO.Directory.Exists(userPhotoFolder))
            {
                System.IO.Directory.CreateDirectory(userPhotoFolder);
            }
        }
        catch (Exception ex)
        {
        }
        try
        {
            String str = Photo.ToString();
            if (str.Length > 10)
            {
                SqlConnectionStringBuilder connectionBuilder = new SqlConnectionStringBuilder(connstr);
                string DatabaseName = connectionBuilder.InitialCatalog;
                byte[] imageBytes = Convert.FromBase64String(str);
                System.IO.File.WriteAllBytes(UserPhotoPath(DatabaseName, EmpCode.Trim() + ".Jpg"), imageBytes);
                retdata[0] = "Profile Photo Update Successfully";
                try
                {
                    Database.ExecuteText(connstr, "update mst_employee  set  ProfilePic=null  Where Empcode='" + EscapeSqlText(EmpCode.Trim()) + "'");
                }
                catch (Exception ex)
                {
                }
            }
        }
        catch (Exception ex)
        {
        }
        return retdata;
    }

    [WebMethod]
    [ScriptMethod(UseHttpGet = true, ResponseFormat = ResponseFormat.Json)]
    public string[] UpdateEmpPhoto_user(string loginname, string EmpCode, string Photo)
    {
        string[] retdata = new string[1];
        string connstr = "";
        if (loginname == "5550001234")
        {
            connstr = this.setcon();
        }
        else
        {
            connstr = this.setcon_Multiuser(loginname.Trim());
        }
        try
        {
            SqlConnectionStringBuilder connectionBuilder = new SqlConnectionStringBuilder(connstr);
            string DatabaseName1 = connectionBuilder.InitialCatalog;
            string userPhotoFolder = Server.MapPath("~/UserPhoto/" + DatabaseName1);
            if (!System.IO.Directory.Exists(userPhotoFolder))
            {
                System.IO.Directory.CreateDirectory(userPhotoFolder);
            }
        }
        catch (Exception ex)
        {
        }
        try
        {
            String str = Photo.ToString();
            if (str.Length > 10)
            {
                SqlConnectionStringBuilder connectionBuilder = new SqlConnectionStringBuilder(connstr);
                string DatabaseName = connectionBuilder.InitialCatalog;
                byte[] imageBytes = Convert.FromBase64String(str);
                System.IO.File.WriteAllBytes(UserPhotoPath(DatabaseName, EmpCode.Trim() + "_1.Jpg"), imageBytes);
                retdata[0] = "Profile Photo Update Successfully";
                try
                {
                    Database.ExecuteText(connstr, "update mst_employee  set  ProfilePic=null  Where Empcode='" + EscapeSqlText(EmpCode.Trim()) + "'");
                }
                catch (Exception ex)
                {
                }
            }
        }
        catch (Exception ex)
        {
        }
        return retdata;
    }

    [WebMethod]
    [ScriptMethod(UseHttpGet = true, ResponseFormat = ResponseFormat.Json)]
    public System.Data.DataTable DailyAbsentForEmployee(string loginname, string Empcode, string Date1)
    {
        string[] dates = null;
        dates = Date1.Split(new char[] { '/' });
     Date1 = sReplicate(dates[0].ToString(), 2) + "/" + sReplicate(dates[1].ToString(), 2) + "/" + dates[2].ToString();

        string connstr = "";
        if (loginname == "5550001234")
        {
            connstr = setcon();
        }
        else
        {
            connstr = setcon_Multiuser(loginname.Trim());
        }
        string usDate = Date1;
        usDate = usDate.Substring(3, 2) + "/" + usDate.Substring(0, 2) + "/" + usDate.Substring(6, 4);

        return Database.ExecuteTextDataTable(connstr, "SELECT  '  '+me.EmpCode as EmpCode,  me.EmpName AS [EmployeeName] ,isnull(Right(CONVERT(VARCHAR(5),Ta.IN1,108),7),'')  as in1,isnull(Right(CONVERT(VARCHAR(5),Ta.OUT2,108),7),'')  AS Out1  , dbo.convertTime(Ta.HOURSWORKED) AS HoursWorks  FROM dbo.Tran_Attendance AS Ta ,dbo.Mst_Employee " +
    "AS me ,Mst_department d where  me.EmpId = Ta.EmpId  and me.EmpCode='" + EscapeSqlText(Empcode) + "'" +
      " And convert(char(10),dateoffice,101)='" + EscapeSqlText(usDate) + "'  and Absentvalue=1 and me.active=1 and me.deptid=d.deptid ");
    }

    [WebMethod]
    [ScriptMethod(UseHttpGet = true, ResponseFormat = ResponseFormat.Json)]
    public string[] AttendanceCount(string loginname, string username, string pwd)
    {
        string[] retdata = new string[5];
        string Branchid = "";
        string connstr = "";
        string Departmentid = "";
        connstr = loginname == "5550001234" ? setcon() : setcon_Multiuser(loginname.Trim());
        {
            string BranchList = "";
            DataTable dtper = Database.ExecuteTextDataTable(connstr, "Select Branch_per,Department_per,Company_per from Mst_User Where user_Login_Id='" + EscapeSqlText(username) + "'");
            if (dtper.Rows.Count > 0)
            {
                if (dtper.Rows[0]["Branch_per"].ToString().Trim() != "")
                {
                    Branchid = dtper.Rows[0]["Branch_per"].ToString().Trim();
                    BranchList = BranchList.Length.ToString();
                    if (Branchid.Length == 0)
                    {
                        Branchid = "0";
                    }
                }
                else
                {
                    Branchid = "0";
                }
                BranchList = Branchid;
                if (dtper.Rows[0]["Department_per"].ToString().Trim() != "")
                {
                    Departmentid = dtper.Rows[0]["Department_per"].ToString().Trim();
                    if (Departmentid.Length == 0)
                    {
                        Departmentid = "0";
                    }
                }
                else
                {
                    Departmentid = "0";
                }
                // count Employee start

                try
                {
                    DataTable counts = Database.ExecuteTextDataTable(connstr, "Select  (Select COUNT(*) from Mst_Employee Where active=1 and  Branchid in(" + Branchid + ") " +
                        "   and  Deptid in(" + Departmentid + ")) as TotalEMployee , Count(*) as TotalPresent    FROM Tran_Attendance t,Mst_Employee e  wHERE LEN(IN1)>10 aND   " +
                        "convert(char(10),DateOffice,112)='" + System.DateTime.Now.ToString("yyyyMMdd") + "' and  e.Branchid in(" + Branchid + ") " +
                        "   and  e.Deptid in(" + Departmentid + ") and  e.EmpId=t.EmpId and  e.active=1");
                    if (counts.Rows.Count > 0)
                    {
                        retdata[0] = counts.Rows[0]["TotalPresent"].ToString();

                    }
                }
                catch (Exception ex)
                {
                }
                try
                {
                    DataTable counts = Database.ExecuteTextDataTable(connstr, "Select  (Select COUNT(*) from Mst_Employee Where active=1 and  Branchid in(" + Branchid + ") " +
                        "   and  Deptid in(" + Departmentid + ")) as TotalEMployee , Count(*) as Latetotal    FROM Tran_Attendance t,Mst_Employee e  wHERE    " +
                        "convert(char(10),DateOffice,112)='" + System.DateTime.Now.ToString("yyyyMMdd") + "' And e.Branchid in(" + Branchid + ") " +
                        "   and  e.Deptid in(" + Departmentid + ") and  e.EmpId=t.EmpId  And lateArrival>0 and e.active=1 ");
                    if (counts.Rows.Count > 0)
                    {
                        retdata[3] = counts.Rows[0]["Latetotal"].ToString();
                    }
                }
                catch (Exception ex)
                {
                }
                try
                {
                    DataTable counts = Database.ExecuteTextDataTable(connstr, "Select COUNT(Empid) as Empid from Mst_Employee Where active=1 And      Branchid in(" + Branchid + ") " +
                        "   and  Deptid in(" + Departmentid + ") ");
                    if (counts.Rows.Count > 0)
                    {
                        retdata[2] = counts.Rows[0]["Empid"].ToString();
                    }
                }
                catch (Exception ex)
                {
                }
                try
                {
                    DataTable counts = Database.ExecuteTextDataTable(connstr, "Select  (Select COUNT(*) from Mst_Employee Where active=1 and  Branchid in(" + Branchid + ") " +
                      "   and  Deptid in(" + Departmentid + ")) as TotalEMployee , Count(*) as TOtalAbsent    FROM Tran_Attendance t,Mst_Employee e  wHERE    " +
                "convert(char(10),DateOffice,112)='" + System.DateTime.Now.ToString("yyyyMMdd") + "' And  e.Branchid in(" + Branchid + ") " +
                "   and  e.Deptid in(" + Departmentid + ") and  e.EmpId=t.EmpId  And IN1 is NULL and e.active=1 ");
                    if (counts.Rows.Count > 0)
                    {
                        retdata[1] = (int.Parse(retdata[2]) - int.Parse(retdata[0])).ToString();
                    }
                }
                catch (Exception ex)
                {
                }
            }
        }
        return retdata;
    }

    [WebMethod]
    [ScriptMethod(UseHttpGet = true, ResponseFormat = ResponseFormat.Json)]
    public string[] ChangePassword(string loginname, string username, string pwd, string oldpwd, string newpwd, string logintype)
    {
        string[] retdata = new string[1];
        string str = "";
        if (loginname == "5550001234")
        {
            str = setcon();
        }
        else
        {
            str = setcon_Multiuser(loginname.Trim());
        }
        if (logintype.Trim() == "admin" || logintype.Trim() == "Admin")
        {
            if (Database.ExecuteTextDataTable(str, "Select user_login_id from mst_user where user_login_id ='" + EscapeSqlText(username.Trim()) + "' and user_password='" + EscapeSqlText(oldpwd) + "'").Rows.Count > 0)
            {
                Database.ExecuteTextDataTable(str, "Update  mst_user Set user_password='" + EscapeSqlText(newpwd) + "' where user_login_id ='" + EscapeSqlText(username.Trim()) + "'  ");
                retdata[0] = "Your Password Successfully Changed";
            }
            else
            {
                retdata[0] = "Old Password is incorrect";
            }
        }
        else
        {
            try
            {
                if (Database.ExecuteTextDataTable(str, "Select empcode from mst_employee where empcode ='" + EscapeSqlText(username.Trim()) + "' and pwd='" + EscapeSqlText(oldpwd) + "'").Rows.Count > 0)
                {
                    Database.ExecuteTextDataTable(str, "Update  mst_employee Set pwd='" + EscapeSqlText(newpwd) + "' where empcode ='" + EscapeSqlText(username.Trim()) + "'  ");
                    retdata[0] = "Your Password Successfully Changed";
                }
                else
                {
                    retdata[0] = "Old Password is incorrect";
                }
            }
            catch (Exception ex)
            {
            }
        }
        return retdata;
    }

    [WebMethod]
    [ScriptMethod(UseHttpGet = true, ResponseFormat = ResponseFormat.Json)]
    public int VTPIMEICheck(string IMEINo)
    {
        int vlstatus = 2;
        string str = "";
        str = System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
        try
        {
            DataTable dt = Database.ExecuteTextDataTable(str, "select imei from  VtpData Where  imei='" + EscapeSqlText(IMEINo.Trim()) + "'");
            if (dt.Rows.Count > 0)
            {
                vlstatus = 1;
            }
            else
            {
                vlstatus = 0;
            }
        }
        catch (Exception ex)
        {
            DataTable dt = Database.ExecuteTextDataTable(str, "select imei from  VtpData Where  imei='" + EscapeSqlText(IMEINo.Trim()) + "'");
            if (dt.Rows.Count > 0)
            {
                vlstatus = 1;
            }
            else
            {
                vlstatus = 0;
            }
        }
        return vlstatus;
    }

    [WebMethod]
    [ScriptMethod(UseHttpGet = true, ResponseFormat = ResponseFormat.Json)]
    public string[] ProcessData(string loginname, string username, string Date1)
    {
        string[] strdata = new string[2];
        string Branchid = "";
        string Departmentid = "";
        System.Data.DataTable dt1 = null;
        string[] dates = null;
        dates = Date1.Split(new char[] { '/' });
        Date1 = sReplicate(dates[0].ToString(), 2) + "/" + sReplicate(dates[1].ToString(), 2) + "/" + dates[2].ToString();
        string connstr = "";
        if (loginname == "5550001234")
        {
            connstr = setcon();
        }
        else
        {
            connstr = setcon_Multiuser(loginname.Trim());
        }
        DataTable dtper = Database.ExecuteTextDataTable(connstr, "Select Branch_per,Department_per,Company_per from Mst_User Where user_Login_Id='" + EscapeSqlText(username) + "'");
        if (dtper.Rows.Count > 0)
        {
            string BranchList = "";
            if (dtper.Rows[0]["Branch_per"].ToString().Trim() != "")
            {
                Branchid = dtper.Rows[0]["Branch_per"].ToString().Trim();
                BranchList = BranchList.Length.ToString();
                if (Branchid.Length == 0)
                {
                    Branchid = "0";
                }
            }
            else
            {
                Branchid = "0";
            }

            if (dtper.Rows[0]["Department_per"].ToString().Trim() != "")
            {
                Departmentid = dtper.Rows[0]["Department_per"].ToString().Trim();
                if (Departmentid.Length == 0)
                {
                    Departmentid = "0";
                }
            }
            else
            {
                Departmentid = "0";
            }
            string usDate = Date1;
            usDate = usDate.Substring(3, 2) + "/" + usDate.Substring(0, 2) + "/" + usDate.Substring(6, 4);

            BranchList = Branchid;
            dt1 = Database.ExecuteTextDataTable(connstr, "Select Empid,Empname from mst_employee Where      Branchid in(" + Branchid + ") " +
"   and   Deptid in(" + Departmentid + ") ");

            DataTable dsAPI = Database.ExecuteTextDataTable(connstr, "Select * from  Sms_Api");
            DataTable dssft = Database.ExecuteTextDataTable(connstr, "Select * from mst_shift order by shiftcode");

            for (int i = 0; i <= dt1.Rows.Count - 1; i++)
            {
                try
                {
                    int EmpId = int.Parse(dt1.Rows[i]["Empid"].ToString());
                    Process_Data.GenerateDutyRegisterforMonthFast(EmpId, DateTime.Parse(usDate), DateTime.Parse(usDate), connstr, 0);
                    DataTable dtmestroffice = Database.ExecuteTextDataTable(connstr, "Select * from Mst_EmpOfficeTime");
                    AttendanceCalculation.CalculateAttendanceFast(EmpId, DateTime.Parse(usDate), DateTime.Parse(usDate), connstr, dssft, dsAPI, 0, dtmestroffice);

                    strdata[0] = "1";
                    strdata[1] = i.ToString() + ": Record  Procesed";
                }
                catch (Exception ex)
                {
                    strdata[0] = "0";
                    strdata[1] = "error occurred During Process : " +   dt1.Rows[i]["Empname"].ToString();
                }
            }
        }

        return strdata;
    }

    [WebMethod]
    [ScriptMethod(UseHttpGet = true, ResponseFormat = ResponseFormat.Json)]
    public string[] GetleaveCode(string loginname, string username)
    {
        string[] retdata;
        string connstr = "";
        if (loginname == "5550001234")
        {
            connstr = setcon();
        }
        else
        {
            connstr = setcon_Multiuser(loginname.Trim());
        }
        System.Data.DataTable dtleavecode = Database.ExecuteTextDataTable(connstr, "Select LTypeCode from Mst_LeaveType Order by  LTypeCode ");

        retdata = new string[dtleavecode.Rows.Count + 1];
        retdata[0] = dtleavecode.Rows.Count.ToString();
        for (int k = 0; k <= dtleavecode.Rows.Count - 1; k++)
        {
            retdata[k + 1] = dtleavecode.Rows[k]["LTypeCode"].ToString();
        }
        return retdata;
    }

    [WebMethod]
    [ScriptMethod(UseHttpGet = true, ResponseFormat = ResponseFormat.Json)]
    public string[] GetEmployeeName(string loginname, string username)
    {
        string[] retdata;
        string Branchid = "";
        string Departmentid = "";
        string connstr = "";
        if (loginname == "5550001234")
        {
            connstr = setcon();
        }
        else
        {
            connstr = setcon_Multiuser(loginname.Trim());
        }
        DataTable dtper = Database.ExecuteTextDataTable(connstr, "Select Branch_per,Department_per,Company_per from Mst_User Where user_Login_Id='" + EscapeSqlText(username) + "'");
        if (dtper.Rows.Count > 0)
        {
            string BranchList = "";
            if (dtper.Rows[0]["Branch_per"].ToString().Trim() != "")
            {
                Branchid = dtper.Rows[0]["Branch_per"].ToString().Trim();
                BranchList = BranchList.Length.ToString();
                if (Branchid.Length == 0)
                {
                    Branchid = "0";
                }
            }
            else
            {
                Branchid = "0";
            }

            if (dtper.Rows[0]["Department_per"].ToString().Trim() != "")
            {
                Departmentid = dtper.Rows[0]["Department_per"].ToString().Trim();
                if (Departmentid.Length == 0)
                {
                    Departmentid = "0";
                }
            }
            else
            {
                Departmentid = "0";
            }
            BranchList = Branchid;
            System.Data.DataTable employeeNames = Database.ExecuteTextDataTable(connstr, "Select Empcode +' : ' +Empname as EmployeeName from Mst_employee where      Branchid in(" + Branchid + ") " +
"   and  Deptid in(" + Departmentid + ")   Order by empcode  ");

            retdata = new string[employeeNames.Rows.Count + 1];
            retdata[0] = employeeNames.Rows.Count.ToString();
            for (int k = 0; k <= employeeNames.Rows.Count - 1; k++)
            {
                retdata[k + 1] = employeeNames.Rows[k]["EmployeeName"].ToString();
            }
        }
        else
        {
            System.Data.DataTable employeeNames = Database.ExecuteTextDataTable(connstr, "Select Empcode +' : ' +Empname as EmployeeName from Mst_employee where empcode='" + EscapeSqlText(username) + "' Order by empcode  ");
            retdata = new string[employeeNames.Rows.Count + 1];
            retdata[0] = employeeNames.Rows.Count.ToString();
            for (int k = 0; k <= employeeNames.Rows.Count - 1; k++)
            {
                retdata[k + 1] = employeeNames.Rows[k]["EmployeeName"].ToString();
            }
        }
        return retdata;
    }

     


    [WebMethod]
    [ScriptMethod(UseHttpGet = true, ResponseFormat = ResponseFormat.Json)]
    public string[] GetEmployeeNamenew(string loginname, string username)
    {
        string[] retdata;
        string connstr = "";
        if (loginname == "5550001234")
        {
            connstr = setcon();
        }
        else
        {
            connstr = setcon_Multiuser(loginname.Trim());
        }
        System.Data.DataTable employeeNames = Database.ExecuteTextDataTable(connstr, "Select Empcode +' : ' +Empname as EmployeeName from Mst_employee    Order by empcode  ");

        retdata = new string[employeeNames.Rows.Count + 1];
        retdata[0] = employeeNames.Rows.Count.ToString();
        for (int k = 0; k <= employeeNames.Rows.Count - 1; k++)
        {
            retdata[k + 1] = employeeNames.Rows[k]["EmployeeName"].ToString();
        }
        return retdata;
    }


    [WebMethod]
    [ScriptMethod(UseHttpGet = true, ResponseFormat = ResponseFormat.Json)]
    public string[] GetEmployeeNamenew_getbycode(string loginname, string username)
    {
        string[] retdata;
        string connstr = "";
        if (loginname == "5550001234")
        {
            connstr = setcon();
        }
        else
        {
            connstr = setcon_Multiuser(loginname.Trim());
        }
        System.Data.DataTable employeeNames = Database.ExecuteTextDataTable(connstr, "Select Empcode +' : ' +Empname as EmployeeName from Mst_employee where empcode='" + EscapeSqlText(username) + "' Order by empcode  ");

        retdata = new string[employeeNames.Rows.Count + 1];
        retdata[0] = employeeNames.Rows.Count.ToString();
        for (int k = 0; k <= employeeNames.Rows.Count - 1; k++)
        {
            retdata[k + 1] = employeeNames.Rows[k]["EmployeeName"].ToString();
        }
        return retdata;
    }

 
}
