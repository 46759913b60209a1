using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Services;
using System.Data;
using System.Data.SqlClient;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;
using System.Configuration;
using Microsoft;
using Microsoft.VisualBasic;
using System.Net.NetworkInformation;
using System.Net.Mail; 
using System.Security.Cryptography;
using System.Net.Sockets;
using FirebaseAdmin; 
using FirebaseAdmin.Messaging;
using Google.Apis.Auth.OAuth2;
using System.Data.OleDb;
using System.IO.Compression;
using RestSharp; 

public partial class Android : System.Web.Services.WebService
{
#if LEFT_OUT // the same helper is built from Android.asmx.cs
    private static string SqlText(string value)
    {
        return value == null ? null : value.Replace("'", "''");
    }
#endif

    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public string EmployeeListwith_Attendancestatus(string loginname,string username,string Date1)
    {
        
        string json="";
        string branch = "";
        DataTable dt1 = null;
        string Constr = "";
        string Dept = "";
        string[] dateParts = null;
        dateParts = Date1.Split('/');
        Date1 = dateParts[2].ToString() + sReplicate(dateParts[1].ToString(), 2) + sReplicate(dateParts[0].ToString(), 2);

        if (loginname == "9000000000")
        {
            Constr = setcon();
        }
        else
        {
            Constr = setcon_Multiuser(loginname.Trim());
        }
        DataTable dt = Database.ExecuteTextDataTable(Constr, "Select Branch_per,Department_per,Company_per from Mst_User Where user_Login_Id='" + SqlText(username) + "'");


        if (dt.Rows.Count > 0)
        {
            if (dt.Rows[0]["Branch_per"].ToString().Trim() != "")
            {
                branch = dt.Rows[0]["Branch_per"].ToString().Trim();
                if (branch.Length == 0)
                {
                    branch = "0";
                }
            }
            else
            {
                branch = "0";
            }

           

            if (dt.Rows[0]["Department_per"].ToString().Trim() != "")
            {
                Dept = dt.Rows[0]["Department_per"].ToString().Trim();
                if (Dept.Length == 0)
                {
                    Dept = "0";
                }
            }
            else
            {
                Dept = "0";
            }



            dt1 = Database.ExecuteTextDataTable(Constr, "select empname,empcode,dept_names ,isnull(convert(char(5),in1,108),'0') as Present, isnull(latearrival,'0') as late "+
" from   Tran_Attendance t,mst_employee e "+ 
  "  where  e.Branchid in (" + branch + ")" +
  "   and  e.Deptid in (" + Dept + ")" +
  " and  convert(char(10), dateoffice,112)='" + SqlText(Date1) + "' and  e.empid=t.empid order by empcode ");

        }


        dt1.TableName = "records";
        
        using (var sw = new StringWriter())
        {
            dt1.WriteXml(sw);
            json = sw.ToString();
        }
        return json;

    }

    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public string DepartmentList(string loginname, string username)
    {
        string json = "";
        string Dept = "";
        DataTable dt1 = null;
        string Constr = "";
        if (loginname == "9000000000")
        {
            Constr = setcon();
        }
        else
        {
            Constr = setcon_Multiuser(loginname.Trim());
        }

        DataTable dt = Database.ExecuteTextDataTable(Constr, "Select Branch_per,Department_per,Company_per from Mst_User Where user_Login_Id='" + SqlText(username) + "'");

        if (dt.Rows.Count > 0)
        {

            if (dt.Rows[0]["Department_per"].ToString().Trim() != "")
            {
                Dept = dt.Rows[0]["Department_per"].ToString().Trim();
                if (Dept.Length == 0)
                {
                    Dept = "0";
                }
            }
            else
            {
                Dept = "0";
            }

        }
        dt1 = Database.ExecuteTextDataTable(Constr, "select Dept_Name  from  Mst_Department    where  Deptid in(" + Dept +")   order by Dept_Name ");


        dt1.TableName = "records";

        using (var sw = new StringWriter())
        {
            dt1.WriteXml(sw);
            json = sw.ToString();
        }
        return json;

    }

    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public string DesignationList(string loginname,string username)
    {

        string json = "";
        DataTable dt1 = null;
        string Constr = "";
        if (loginname == "9000000000")
        {
            Constr = setcon();
        }
        else
        {
            Constr = setcon_Multiuser(loginname.Trim());
        }
        dt1 = Database.ExecuteTextDataTable(Constr, "select Desig_Name from  Mst_Designation  order by Desig_Name");

        dt1.TableName = "records";

        using (var sw = new StringWriter())
        {
            dt1.WriteXml(sw);
            json = sw.ToString();
        }
        return json;
    }

    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public string shiftList(string loginname, string username)
    {

        string json = "";
        DataTable dt1 = null;
        string Constr = "";
        if (loginname == "9000000000")
        {
            Constr = setcon();
        }
        else
        {
            Constr = setcon_Multiuser(loginname.Trim());
        }
        dt1 = Database.ExecuteTextDataTable(Constr, "select ShiftCode,StartTime,EndTime  from  Mst_Shift  order by ShiftCode");

        dt1.TableName = "records";

        using (var sw = new StringWriter())
        {
            dt1.WriteXml(sw);
            json = sw.ToString();
        }
        return json;
    }

    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public string OfficeTimePolicyNameList(string loginname, string username)
    {

        string json = "";
        DataTable dt1 = null;
        string Constr = "";
        if (loginname == "9000000000")
        {
            Constr = setcon();
        }
        else
        {
            Constr = setcon_Multiuser(loginname.Trim());
        }
        dt1 = Database.ExecuteTextDataTable(Constr, "Select OfficeTimePolicyName,LateHour,EarlyHour,PresentDuration from Mst_EmpOfficeTime order by OfficeTimePolicyName");

        dt1.TableName = "records";

        using (var sw = new StringWriter())
        {
            dt1.WriteXml(sw);
            json = sw.ToString();
        }
        return json;
    }

    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public string LeaveTypeList(string loginname, string username)
    {
        string json = "";
        DataTable dt1 = null;
        string Constr = "";
        if (loginname == "9000000000")
        {
            Constr = setcon();
        }
        else
        {
            Constr = setcon_Multiuser(loginname.Trim());
        }
        dt1 = Database.ExecuteTextDataTable(Constr, "Select LTypeCode,LTypeName from  Mst_LeaveType");
        dt1.TableName = "records";

        using (var sw = new StringWriter())
        {
            dt1.WriteXml(sw);
            json = sw.ToString();
        }
        return json;
    }

    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public string HolidayList(string loginname, string username)
    {
        string json = "";
        DataTable dt1 = null;
        string Constr = "";
        if (loginname == "9000000000")
        {
            Constr = setcon();
        }
        else
        {
            Constr = setcon_Multiuser(loginname.Trim());
        }
        dt1 = Database.ExecuteTextDataTable(Constr, "Select HolidayName,convert(char(10),HolidayDate,103) as HolidayDate  from  Mst_Holiday  order by HolidayDate  asc ");
        dt1.TableName = "records";

        using (var sw = new StringWriter())
        {
            dt1.WriteXml(sw);
            json = sw.ToString();
        }
        return json;
    }

    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public string GetLastDeviceid(string loginname, string username)
    {
        string json = "";

        if (loginname == "9000000000")
        {
            DataTable dt = Database.ExecuteTextDataTable(setcon(), " Select  isnull(Max(MachineNo),1) as DeviceId  from mst_machineType1");

            if (dt.Rows.Count > 0)
            {
                json = (int.Parse(dt.Rows[0]["DeviceId"].ToString().Trim()) + 1).ToString();
            }
        }
        else
        {

            DataTable dt = Database.ExecuteTextDataTable(setcon_Multiuser(loginname.Trim()), " Select  isnull(Max(MachineNo),1) as DeviceId  from mst_machineType1");

            if (dt.Rows.Count > 0)
            {
                json = (int.Parse(dt.Rows[0]["DeviceId"].ToString().Trim()) + 1).ToString();
            }
        }

        return json;
    }

    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public string AddDevice(string loginname,string username,string Deviceno,string srno,string ip,string machinetype,string branch)
    {
        string json = "";


        string Constr = "";


        if (loginname == "9000000000")
        {
            Constr = setcon();
            string branchid = "0";
            branchid = Database.ExecuteTextDataTable(Constr, "Select Branchid from  Mst_Branch where Branch_name='" + SqlText(branch.Trim()) + "' ").Rows[0]["Branchid"].ToString();

            Database.ExecuteText(Constr, "Insert into dbo.mst_machineType1(MachineNo,MachineType,MachineIp,Port,pwd,BranchId,UserId,IsDyndns,In_out) Values('"
                                        + SqlText(Deviceno)+"','"+SqlText(machinetype.Trim())+ "','"+SqlText(ip)+"','','0',"+ branchid + ",0,'"+ SqlText(Deviceno) + "','')");

            json = "Device Add Successfully";

        }
        else {
            Constr = System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
            string branchid = "0";



            Database.ExecuteText(Constr, "Insert Into MachineDetails(Domain,srno) Values('"+ SqlText(Constr.Replace("selmeliowebuser", loginname.Trim())) + "','"+ SqlText(Deviceno)+"')");

            Constr = setcon_Multiuser(loginname.Trim());
            branchid = Database.ExecuteTextDataTable(Constr, "Select Branchid from  Mst_Branch where Branch_name='" + SqlText(branch.Trim()) + "' ").Rows[0]["Branchid"].ToString();

            Database.ExecuteText(Constr, "Insert into dbo.mst_machineType1(MachineNo,MachineType,MachineIp,Port,pwd,BranchId,UserId,IsDyndns,In_out) Values('"
                                        + SqlText(Deviceno) + "','" + SqlText(machinetype.Trim()) + "','" + SqlText(ip) + "','','0'," + branchid + ",0,'" + SqlText(Deviceno) + "','')");

            json = "Device Add Successfully";
        
        }

        return json;
    }

    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public string getDeviceList(string loginname,string username)
    {
        string json = "";
        DataTable dt1 = null;
        string Constr = "";
        if (loginname == "9000000000")
        {
            Constr = setcon();
        }
        else
        {
            Constr = setcon_Multiuser(loginname.Trim());
        }
        dt1 = Database.ExecuteTextDataTable(Constr, "Select MachineId,MachineNo,MachineType,MachineIp,Port,Branch_Name from dbo.mst_machineType1 m , dbo.mst_branch b where m.branchid=b.branchId order BY MachineNo ");

        dt1.TableName = "records";

        using (var sw = new StringWriter())
        {
            dt1.WriteXml(sw);
            json = sw.ToString();
        }
        return json;
    }

    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public string[] Insert_Leave(string loginname,string username,string leavecode,string leavename)
    {
        string[] jsonout = new string[1];
        string Constr = "";
    
        if (loginname == "9000000000")
        {
               Constr = setcon();
        }
        else
        {
             Constr = setcon_Multiuser(loginname.Trim());
        }
        TelreVo.BusinessObject.InsertMst_LeaveTypeandroid(leavecode, leavename, false, false, 
            false, "",0.0M, 0.0M, 0.0M, 0.0M, 0.0M, 
            false, 1,Constr);

        jsonout[0] = "Inserted";

        return jsonout;

    }

    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public DataTable Gps_Punchlist(string loginname,string username,string Entrydate)
    {

        DataTable json = null;

        string dep = "";
        string Constr = "";
        if (loginname == "9000000000")
        {
            Constr = setcon();
        }
        else
        {
            Constr = setcon_Multiuser(loginname.Trim());
        }

        DataTable dt = Database.ExecuteTextDataTable(Constr, "Select * from  Mst_user Where  User_Login_Id='" + SqlText(username.Trim()) + "'");
        if (dt.Rows.Count > 0)
        {
            string branch = dt.Rows[0]["Branch_per"].ToString();
            if (branch.Trim().Length == 0)
            {
                branch = "0";
            }
            if (branch[branch.Length - 1].ToString() == ",")
            {
                branch = branch.Remove(branch.Length - 1);
            }

            if (dt.Rows[0]["Department_per"].ToString().Trim() != "")
            {
                dep = dt.Rows[0]["Department_per"].ToString().Trim();
                if (dep.Length == 0)
                {
                    dep = "0";
                }
            }
            else
            {
                dep = "0";
            }

            json = Database.ExecuteTextDataTable(Constr, " Select t.id, e.empname,e.Empcode,COnvert(Char(10),t.Punchdatetime,103) as PunchDate,convert(char(5),t.PunchDatetime,108) as Time1,location,Remark1"
    +" from Tran_ManualPunch_loc  T,Mst_Employee E Where t.cardno = e.cardNo  and  e.Branchid in(" + branch + ")   and  e.Deptid in(" + dep + ")" +
    "   And  Temp2 is NUll and  COnvert(Char(10), t.Punchdatetime, 112) = '" + SqlText(Entrydate)+ "'" +
    "     and AttendanceType is null  Order By  Punchdatetime  Desc  ");
            json.TableName = "ss";
        }

        return (json);
    }

    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public string Approved_Gps(string loginname,string username,int punchid,int status)
    {
        string json = "";

        string Constr = "";
        if (loginname == "9000000000")
        {
            Constr = setcon();
        }
        else
        {
            Constr = setcon_Multiuser(loginname.Trim());
        }
        int empid = Convert.ToInt32(punchid);
        if (status == 1)
        {
            DataTable dt = Database.ExecuteTextDataTable(Constr, " Select *  from Tran_ManualPunch_loc Where id=" + empid + "");
            if (dt.Rows.Count > 0)
            {
                try
                {
                    Database.ExecuteText(Constr, "Insert into  Tran_MachineRawPunch(cardno,Punchdatetime,p_Day,IsManual,MachineNo) VAlues('"
                        + SqlText(dt.Rows[0]["Cardno"].ToString()) + "','" + SqlText(dt.Rows[0]["PunchDatetime"].ToString()) + "','N','G','1')");

                    DataTable emp = Database.ExecuteTextDataTable(Constr, "Select  Empid from  Dbo.Mst_Employee where  cardno='" + SqlText(dt.Rows[0]["Cardno"].ToString()) + "'");

                    if (emp.Rows.Count > 0)
                    {
                        try
                        {
                            DateTime PunchDatetime = DateTime.Parse(dt.Rows[0]["PunchDatetime"].ToString());
                            Process_Data.GenerateDutyRegisterforMonthFast(int.Parse(emp.Rows[0]["Empid"].ToString()), PunchDatetime, PunchDatetime, Constr, 0);

                            DataTable dtsmsapi = Database.ExecuteTextDataTable(Constr, "Select * from  Sms_Api");
                            DataTable dtshift = Database.ExecuteTextDataTable(Constr, "Select * from mst_shift order by shiftcode");
                            DataTable dtOfficetiming = Database.ExecuteTextDataTable(Constr, "Select * from Mst_EmpOfficeTime");               
                            AttendanceCalculation.CalculateAttendanceFast(int.Parse(emp.Rows[0]["Empid"].ToString()), PunchDatetime, PunchDatetime, Constr, dtshift, dtsmsapi, 0, dtOfficetiming);

                        }
                        catch (Exception ewa)
                        {

                        }
                    }

                    Database.ExecuteText(Constr, " Update Tran_ManualPunch_loc Set temp2=1  Where id=" + empid + "");
                }
                catch (Exception ewa)
                {

                }
            }

            json = "Gps Punch Approved";

        }

        if (status == 0)
        {
            Database.ExecuteText(Constr, " Delete from Tran_ManualPunch_loc Where id=" + empid + "");
            json = "Gps Punch Deleted";

        }


        return json;


    }

    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public DataTable leaveApplicationlist(string loginname,string username)
    {

        string json = "";

        DataTable dt1 = null;
        string Constr = "";
        if (loginname == "9000000000")
        {
            Constr = setcon();
        }
        else
        {
            Constr = setcon_Multiuser(loginname.Trim());
        }

        DataTable dt = Database.ExecuteTextDataTable(Constr, "Select * from  Mst_user Where  User_Login_Id='" + SqlText(username.Trim()) + "'");
        if (dt.Rows.Count > 0)
        {
            string branch = dt.Rows[0]["Branch_per"].ToString();
            if (branch.Trim().Length == 0)
            {
                branch = "0";
            }
            if (branch[branch.Length - 1].ToString() == ",")
            {
                branch = branch.Remove(branch.Length - 1);
            }

            if (dt.Rows[0]["Department_per"].ToString().Trim() != "")
            {
                json = dt.Rows[0]["Department_per"].ToString().Trim();
                if (json.Length == 0)
                {
                    json = "0";
                }
            }
            else
            {
                json = "0";
            }



        

            dt1 = Database.ExecuteTextDataTable(Constr, "select Rwid,e.EmpName,l.Fromdate,convert(char(10),l.todate,103) as todate ,convert(char(10),l.Fromdate,103) as ApplicationDate ,l.ApprovedStatus,    (select Dept_name "+
    " from  Mst_Department where Mst_Department.deptid=e.deptid)as Dept_name,"+
    "    l.Todate,l.Reason,c.LTypeName,l.Dur1,l.Dur2,l.Dur3,l.Dur4,l.ApprovedStatus,l.ApprovedBy"+
    "   from  Mst_LeaveApplication l,mst_Employee e ,Mst_LeaveType c where l.Empid=e.empid " +
    " and c.LeaveTypeiD=l.leaveid   "+
    "  and  ApprovedStatus='UnApproved' And e.Branchid in (" + branch + ") and  e.Deptid in(" + json +")"+
    " order BY Fromdate     Desc ");
            dt1.TableName = "ss";
        }

        return (dt1);


    }

    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public string ApprovedLeave(string loginname,string username,int leaveid, int status)
    {
        string json = "";

        string Constr = "";
        if (loginname == "9000000000")
        {
            Constr = setcon();
        }
        else
        {
            Constr = setcon_Multiuser(loginname.Trim());
        }
        try
        { 

        Database.ExecuteTextDataTable(Constr, "Alter table Mst_LeaveApplication Alter column  ApprovedBy Nvarchar(100)");
        }
        catch (Exception ee)
        {
        }

        string statusText = "Approved";

        if (status == 1)
        {
            statusText = "Approved";
            json= "Approved";
            Database.ExecuteText(Constr, "update  Mst_LeaveApplication set     [ApprovedStatus]='" + statusText +
                                                  "', [ApprovedDate]=GetDate() ,ApprovedBy='"+SqlText(username)+ "'  where [RwId] =" + leaveid + " ");

            DataTable dtnotification = Database.ExecuteTextDataTable(Constr, " select Fromdate,Todate,EmpCode,DeviceToken,a.empid,Leaveid,type from mst_employee a inner join " +
                                                                            " Mst_LeaveApplication b on a.empid=b.empid where b.rwid=" + leaveid + "");
            if (dtnotification.Rows.Count > 0)
            {

                DataTable dtleave = Database.ExecuteTextDataTable(Constr, " select  LTypeCode from Mst_LeaveType  where   Leavetypeid=" + dtnotification.Rows[0]["Leaveid"].ToString() + "");
                if (dtleave.Rows.Count > 0)
                {
                    Database.ExecuteText(Constr, "Update Tran_Attendance Set   LeaveCode='" + SqlText(dtleave.Rows[0]["LTypeCode"].ToString()) + "',LEAVEAMOUNT=1,LeaveValue=1,Status='" +
                                                SqlText(dtleave.Rows[0]["LTypeCode"].ToString()) + "'  Where EmpId=" + dtnotification.Rows[0]["empid"].ToString() + " And convert(char(10), DateOffice,112) between '" +
                        DateTime.Parse(dtnotification.Rows[0]["Fromdate"].ToString()).ToString("yyyyMMdd") + "' and '" +
                        DateTime.Parse(dtnotification.Rows[0]["Todate"].ToString()).ToString("yyyyMMdd") + "'  ");
                }

                string message = "Your Leave is  Approved from: " + DateTime.Parse(dtnotification.Rows[0]["Fromdate"].ToString()).ToShortDateString() + " To: " + DateTime.Parse(dtnotification.Rows[0]["Todate"].ToString()).ToShortDateString();

                if (dtnotification.Rows[0]["type"].ToString() == "1")
                {
                    CommonFunctions commonfunctions = new CommonFunctions();
                    commonfunctions.SendNotificationFromFirebaseCloud(message, dtnotification.Rows[0]["DeviceToken"].ToString(), "Leave Approved", 0, "");
                }

                if (dtnotification.Rows[0]["type"].ToString() == "2")
                {
                    CommonFunctions commonfunctions = new CommonFunctions();
                    commonfunctions.SendNotificationFromFirebaseCloud(message, dtnotification.Rows[0]["DeviceToken"].ToString(), "Leave Approved", 0, "");
                }

            }

        }

        if (status == 0)
        {
            statusText = "UnApproved";
            json = "UnApproved";
            DataTable dtnotification = Database.ExecuteTextDataTable(Constr, " select * from mst_employee a inner join " +
                                                                            " Mst_LeaveApplication b on a.empid=b.empid where b.rwid=" + leaveid + "");

            Database.ExecuteText(Constr, "update  Mst_LeaveApplication set     [ApprovedStatus]='" + statusText +
                                                  "', [ApprovedDate]=GetDate(),ApprovedBy='" + SqlText(username) + "'   where [RwId] =" + leaveid + "");
            Database.ExecuteText(Constr, "Delete  from   Mst_LeaveApplication    where [RwId] =" + leaveid + "");
            if (dtnotification.Rows[0]["adminnotification"].ToString() == "1")
            {
                string message = "Your Leave is  Unapproved from: " + DateTime.Parse(dtnotification.Rows[0]["Fromdate"].ToString()).ToShortDateString() +
                                                                    " To: " + DateTime.Parse(dtnotification.Rows[0]["Todate"].ToString()).ToShortDateString();

                if (dtnotification.Rows[0]["type"].ToString() == "1")
                {
                    CommonFunctions commonfunctions = new CommonFunctions();
                    commonfunctions.SendNotificationFromFirebaseCloud(message, dtnotification.Rows[0]["DeviceToken"].ToString(), "Leave Unapproved", 0, "");

                }


                if (dtnotification.Rows[0]["type"].ToString() == "2")
                {

                    CommonFunctions commonfunctions = new CommonFunctions();
                    commonfunctions.SendNotificationFromFirebaseCloud(message, dtnotification.Rows[0]["DeviceToken"].ToString(), "Leave Unapproved", 0, "");
                }
            }
        }

        if (status == 2)
        {
            statusText = "Delete";
            json = "Delete";
            Database.ExecuteText(Constr, "Delete  from   Mst_LeaveApplication    where [RwId] =" + leaveid + "");
        }

        return json;
    }
}
