using RestSharp;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Script.Serialization;
using System.Web.Script.Services;
using System.Web.Services;
using System.Web.UI;
using System.Web.UI.WebControls;


public partial class Android_New : System.Web.Services.WebService
{
#if LEFT_OUT // the same helper is built from Android_New.ProfileAndDailyReports.cs
    private static string EscapeSqlText(string value)
    {
        return value == null ? null : value.Replace("'", "''");
    }
#endif

    private static string KeepIdListChars(string value)
    {
        if (value == null)
        {
            return null;
        }
        return new string(value.Where(ch => (ch >= '0' && ch <= '9') || ch == ',').ToArray());
    }

    [WebMethod]
    [ScriptMethod(UseHttpGet = true, ResponseFormat = ResponseFormat.Json)]
    public string Insert_Employee(string loginname, string username, string Empcode, string Cardno, string Employeename, int CompanyID, int Branchid, int deptid, int degig_id, int shiftId, string shiftcode, string FirstOffDay, string SecondOffDaytype, string SecondOffDay, int HalfDayShiftID, string SecondWeekOffDays, int PolicyId, string allownotification, int ActiveGeo, string branch_access, string Phoneno, string temp1, int BasicSalary)
    {
        string str_a = "insert";
        string constring = "";
        if (loginname == "5550100000")
        {
            constring = setcon();
        }
        else
        {
            constring = setcon_Multiuser(loginname.Trim());
            if (System.Configuration.ConfigurationManager.ConnectionStrings["showpricelist"].ConnectionString.Trim() == "1")
            {
                DataTable dt = Database.ExecuteTextDataTable(System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString, "Select convert(char(10),On_Date,101) as OnDate,Account_type,users from User_Info where  Domain='" + EscapeSqlText(loginname) + "'");

                if (dt.Rows.Count > 0)
                {
                    int users = Int32.Parse(dt.Rows[0]["users"].ToString());

                    DataTable dt1 = Database.ExecuteTextDataTable(constring, "Select Empid as totalEmployee from dbo.mst_employee");
                    if (dt1.Rows.Count >= users)
                    {
                        str_a = "Sorry you cant add More employee need to upgrade your Account" + "";
                        return str_a;
                    }
                }
            }
        }

        DataTable dtshift = Database.ExecuteTextDataTable(constring, "select  ShiftCode  from Mst_Shift where ShiftName='" + EscapeSqlText(shiftcode) + "' ");
        if (dtshift.Rows.Count > 0)
        {
            shiftcode = dtshift.Rows[0]["ShiftCode"].ToString();
        }


        if (Database.ExecuteTextDataTable(constring, "select 1 from dbo.mst_employee  Where (empcode='" + EscapeSqlText(Empcode) + "' or  cardno='" + EscapeSqlText(sReplicate(Cardno, 8)) + "') ").Rows.Count > 0)
        {
            str_a = "Already exists";
            return str_a;

        }
        DataTable branches = Database.ExecuteTextDataTable(constring, "select branchid from  mst_branch where  branchid in(" + (string.IsNullOrEmpty(KeepIdListChars(branch_access)) ? "0" : KeepIdListChars(branch_access)) + ")");
        string allpermited = "";
        if (branches.Rows.Count > 0)

        {
            for (int k = 0; k <= branches.Rows.Count - 1; k++)
            {

                allpermited = allpermited + branches.Rows[k]["branchid"].ToString() + ",";
            }
            if (allpermited.Length > 0)
            {

                branch_access = allpermited.Remove(allpermited.Length - 1);
            }
            else
            {
                branch_access = "0";
            }
        }
        else
        {
            branch_access = "0";

        }

        try
        {
            try
            {
                Database.ExecuteText(constring, "Insert into dbo.mst_employee(branch_access,empname,Fathername,empcode,cardno,Companyid,deptid,desigid,Branchid,OTimePoliceId,Shiftid,shiftcode,ShiftStartDate,DateOfJoin,ReginDate,pwd,firstoffday,isautoshift,PhoneNo,DateofBirth,EmailAddress,cardno1,ActiveGeo,minuts,SecondOffDaytype,SecondOffDay,HalfDayShiftID,SecondWeekOffDays) " +
                                                                        "values('" + branch_access + "', '" + EscapeSqlText(Employeename) + "','','" + EscapeSqlText(Empcode) + "','" + EscapeSqlText(sReplicate(Cardno, 8)) + "'," + CompanyID + "," + deptid + "," + degig_id + "," + Branchid + "," + PolicyId + "," + shiftId + ",'" + EscapeSqlText(shiftcode) + "','" + System.DateTime.Now.ToString("01/01/yyyy") + "','" + System.DateTime.Now.ToString("01/01/yyyy") + "','','" + EscapeSqlText(Empcode) + "','" + EscapeSqlText(FirstOffDay) + "',0,'" + EscapeSqlText(Phoneno) + "','','',''," + ActiveGeo + ",60,'" + EscapeSqlText(SecondOffDaytype) + "','" + EscapeSqlText(SecondOffDay) + "'," + HalfDayShiftID + ",'" + EscapeSqlText(SecondWeekOffDays) + "')");

                Database.ExecuteText(constring, "update dbo.mst_employee set AttendanceMode= '" + EscapeSqlText(temp1) + "', superiourname=1,adminnotification='" + EscapeSqlText(allownotification) + "',  shifttype='Fixed',shiftpatternid='',isautoshift=0,auto_shifts='',shiftremaindays=0,cdays=7  ,imagepath='',  by_user =1,bsalary='" + BasicSalary + "', active=1 where empcode='" + EscapeSqlText(Empcode) + "' ");


                str_a = "New Employee Inserted";

            }
            catch (Exception ex)
            {
                str_a = ex.ToString();
            }
            DataTable BussnessObject = Database.ExecuteTextDataTable(constring, "Select  empid from dbo.mst_employee where  empcode='" + EscapeSqlText(Empcode) + "' ");
            if (BussnessObject.Rows.Count > 0)
            {
                try
                {
                    Process_Data.GenerateDutyRegisterforMonthFast(Double.Parse(BussnessObject.Rows[0]["Empid"].ToString()), DateTime.Parse(System.DateTime.Now.ToShortDateString()), DateTime.Parse(System.DateTime.Now.ToShortDateString()), constring, 0);


                }
                catch (System.Exception)
                {
                }
            }
        }
        catch (Exception ex)
        {
            str_a = ex.ToString();
        }
        return str_a;


    }

    [WebMethod]
    [ScriptMethod(UseHttpGet = true, ResponseFormat = ResponseFormat.Json)]
    public string Update_Employee(string loginname, string username, int Empid, string Empcode, string Cardno, string Employeename, int CompanyID, int Branchid, int deptid, int degig_id, int shiftId, string shiftcode, string FirstOffDay, string SecondOffDaytype, string SecondOffDay, int HalfDayShiftID, string SecondWeekOffDays, int PolicyId, string allownotification, int ActiveGeo, string branch_access, string Phoneno, string temp1, int BasicSalary)
    {
        string str_a = "insert";
        string constring = "";
        if (loginname == "5550100000")
        {
            constring = setcon();
        }
        else
        {
            constring = setcon_Multiuser(loginname.Trim());

            if (System.Configuration.ConfigurationManager.ConnectionStrings["showpricelist"].ConnectionString.Trim() == "1")
            {
                DataTable dt = Database.ExecuteTextDataTable(System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString, "Select convert(char(10),On_Date,101) as OnDate,Account_type,users from User_Info where  Domain='" + EscapeSqlText(loginname) + "'");
                if (dt.Rows.Count > 0)
                {
                    int users = Int32.Parse(dt.Rows[0]["users"].ToString());

                    DataTable dt1 = Database.ExecuteTextDataTable(constring, "Select Empid as totalEmployee from dbo.mst_employee");
                    if (dt1.Rows.Count >= users)
                    {
                        str_a = "Sorry you cant add More employee need to upgrade your Account" + "";
                        return str_a;
                    }
                }
            }

        }
        DataTable dtshift = Database.ExecuteTextDataTable(constring, "select  ShiftCode  from Mst_Shift where ShiftName='" + EscapeSqlText(shiftcode) + "' ");
        if (dtshift.Rows.Count > 0)
        {
            shiftcode = dtshift.Rows[0]["ShiftCode"].ToString();
        }


        DataTable branches = Database.ExecuteTextDataTable(constring, "select branchid from  mst_branch where  branchid in(" + (string.IsNullOrEmpty(KeepIdListChars(branch_access)) ? "0" : KeepIdListChars(branch_access)) + ")");
        string allpermited = "";
        if (branches.Rows.Count > 0)

        {
            for (int k = 0; k <= branches.Rows.Count - 1; k++)
            {

                allpermited = allpermited + branches.Rows[k]["branchid"].ToString() + ",";
            }
            if (allpermited.Length > 0)
            {

                branch_access = allpermited.Remove(allpermited.Length - 1);
            }
            else
            {
                branch_access = "0";
            }
        }
        else
        {
            branch_access = "0";

        }

        try
        {
            try
            {
                Database.ExecuteText(constring, "update dbo.mst_employee set AttendanceMode= '" + EscapeSqlText(temp1) + "', branch_access='" + branch_access + "',empname='" + EscapeSqlText(Employeename) + "',Fathername='',empcode='" + EscapeSqlText(Empcode) + "',cardno='" + EscapeSqlText(sReplicate(Cardno, 8)) + "',Companyid=" + CompanyID + ",deptid=" + deptid + ",desigid=" + degig_id + ",Branchid=" + Branchid + ",OTimePoliceId=" + PolicyId + ",Shiftid=" + shiftId + ",shiftcode='" + EscapeSqlText(shiftcode) + "' ,ReginDate=null,pwd='" + EscapeSqlText(Empcode) + "',firstoffday='" + EscapeSqlText(FirstOffDay) + "',isautoshift=0,PhoneNo='" + EscapeSqlText(Phoneno) + "',DateofBirth =null,cardno1='',ActiveGeo='" + ActiveGeo + "',SecondOffDaytype='" + EscapeSqlText(SecondOffDaytype) + "', SecondOffDay='" + EscapeSqlText(SecondOffDay) + "', HalfDayShiftID=" + HalfDayShiftID + ", SecondWeekOffDays='" + EscapeSqlText(SecondWeekOffDays) + "' where Empid=" + Empid + "" ?? "");

                str_a = "Employee Update ( if you have changes shift Or Change weekOff then Need to Genrate shift & Process Data Once"+")";
            }
            catch (Exception ex)
            {
                str_a = ex.ToString();
            }
        }
        catch (Exception ex)
        {
            str_a = ex.ToString();
        }
        return str_a;
    }
    [WebMethod]
    [ScriptMethod(UseHttpGet = true, ResponseFormat = ResponseFormat.Json)]
    public string Select_Employee_ByID(string loginname, string username, int Empid)
    {
        string constring = "";
        if (loginname == "5550100000")
        {
            constring = setcon();
        }
        else
        {
            constring = setcon_Multiuser(loginname.Trim());
        }
        DataTable dt = Database.ExecuteTextDataTable(constring, "select  branch_access,empname,Fathername,empcode,cardno,Companyid,deptid,desigid,Branchid,OTimePoliceId,Shiftid,shiftcode,ShiftStartDate,DateOfJoin,ReginDate,pwd,firstoffday,isautoshift,PhoneNo,DateofBirth,EmailAddress,cardno1,ActiveGeo,minuts,SecondOffDaytype,SecondOffDay,HalfDayShiftID,SecondWeekOffDays from mst_employee where empid=" + Empid + "" ?? "");


        return ConvertDataTabletoString(dt);
    }
    [WebMethod]
    [ScriptMethod(UseHttpGet = true, ResponseFormat = ResponseFormat.Json)]
    public string Delete_Employee(string loginname, string username, int Empid)
    {
        string str_a = "insert";
        string constring = "";
        if (loginname == "5550100000")
        {
            constring = setcon();
        }
        else
        {
            constring = setcon_Multiuser(loginname.Trim());
        }



        try
        {
            Database.ExecuteText(constring, "delete from dbo.mst_employee where Empid=" + Empid + "" ?? "");

            str_a = "Employee Deleted";
        }
        catch (Exception ex)
        {
            str_a = ex.ToString();
        }
        return str_a;
    }

    [WebMethod]
    [ScriptMethod(UseHttpGet = true, ResponseFormat = ResponseFormat.Json)]
    public string[] Getemp_branch_per(string loginname, string empcode)
    {
        string[] strsectiono = new string[1];
        string constring = "";

        if (loginname == "5550100000")
        {
            constring = setcon();
        }
        else
        {
            constring = setcon_Multiuser(loginname.Trim());
        }



        string alloowd = "";
        DataTable dr = Database.ExecuteTextDataTable(constring, "select branch_access from  mst_employee where  empcode='" + EscapeSqlText(empcode) + "'");
        if (dr.Rows.Count > 0)
        {
            alloowd = dr.Rows[0]["branch_access"].ToString();

            DataTable dtbrn = Database.ExecuteTextDataTable(constring, " SELECT (STUFF(( SELECT ', ' + branch_name FROM mst_branch where  branchid in( " + alloowd + ") FOR XML PATH('')), 1, 2, '') ) AS mst_branchs ");
            if (dtbrn.Rows.Count > 0)
            {
                strsectiono[0] = dtbrn.Rows[0]["mst_branchs"].ToString();

            }
            else
            {
                strsectiono[0] = "";
            }
        }
        else
        {
            strsectiono[0] = "";

        }

        return strsectiono;
    }
    [WebMethod]
    [ScriptMethod(UseHttpGet = true, ResponseFormat = ResponseFormat.Json)]
    public string Select_All_Department(string loginname, string username)
    {

        string Deptper = "";
        string constring = "";
        if (loginname == "5550100000")
        {
            constring = setcon();
        }
        else
        {
            constring = setcon_Multiuser(loginname.Trim());
        }
       


        DataTable dtper = Database.ExecuteTextDataTable(constring, "Select Branch_per,Department_per,Company_per from Mst_User Where user_Login_Id='" + EscapeSqlText(username) + "'");
        if (dtper.Rows.Count > 0)
        {

            if (dtper.Rows[0]["Department_per"].ToString().Trim() != "")
            {
                Deptper = dtper.Rows[0]["Department_per"].ToString().Trim();

                if (Deptper.Length == 0)
                {
                    Deptper = "0";
                }

            }
            else
            {
                Deptper = "0";
            }
        }

        DataTable dt = Database.ExecuteTextDataTable(constring, "Select  DeptId,Dept_Name,Dept_Description  from  Mst_department where   Deptid in(" + Deptper + ")");

        return ConvertDataTabletoString(dt);
    }

    [WebMethod]
    [ScriptMethod(UseHttpGet = true, ResponseFormat = ResponseFormat.Json)]
    public string Select_All_Designation(string loginname, string username)
    {
        DataTable dt = new DataTable();
        string constring = "";
		if (loginname == "5550100000")
        {
            constring = setcon();
        }
        else
        {
            constring = setcon_Multiuser(loginname.Trim());
        }
        dt = Database.ExecuteTextDataTable(constring, "Select DesigId,Desig_Name,Desig_Description  from  Mst_Designation");
        return ConvertDataTabletoString(dt);
    }

    [WebMethod]
    [ScriptMethod(UseHttpGet = true, ResponseFormat = ResponseFormat.Json)]
    public string[] Select_All_OfficeTimePolicy(string loginname, string username)
    {
        string[] strsectiono;
        string constring = "";
        if (loginname == "5550100000")
        {
            constring = setcon();
        }
        else
        {
            constring = setcon_Multiuser(loginname.Trim());
        }

        DataTable dt = Database.ExecuteTextDataTable(constring, "Select * from  Mst_EmpOfficeTime");


        strsectiono = new string[dt.Rows.Count + 1];
        strsectiono[0] = dt.Rows.Count.ToString();
        for (int i = 0; i <= dt.Rows.Count - 1; i++)
        {
            strsectiono[i + 1] = dt.Rows[i]["OfficeTimePolicyName"].ToString();

        }



        return strsectiono;


    }


    [WebMethod]
    [ScriptMethod(UseHttpGet = true, ResponseFormat = ResponseFormat.Json)]
    public string CompanyList(string loginname, string username)
    {
        string xmldata = "";
        string Com_per = "";
        DataTable dtyc = null;
        string constring = "";
        if (loginname == "5550100000")
        {
            constring = setcon();
        }
        else
        {
            constring = setcon_Multiuser(loginname.Trim());
        }

        DataTable dtpercom = Database.ExecuteTextDataTable(constring, "Select Branch_per,Department_per,Company_per from Mst_User Where user_Login_Id='" + EscapeSqlText(username) + "'");
        if (dtpercom.Rows.Count > 0)
        {

            if (dtpercom.Rows[0]["Company_per"].ToString().Trim() != "")
            {
                Com_per = dtpercom.Rows[0]["Company_per"].ToString().Trim();

                if (Com_per.Length == 0)
                {
                    Com_per = "0";
                }

            }

            else
            {
                Com_per = "0";
            }
            dtyc = Database.ExecuteTextDataTable(constring, "Select CompanyName,Address from mst_company  where companyId in(" + Com_per + ") order by CompanyName");
        }

        dtyc.TableName = "rowset";
        dtyc.TableName = "rowset";
        using (StringWriter writer = new StringWriter())
        {
            dtyc.WriteXml(writer);
            xmldata = writer.ToString();
        }

        return xmldata;
    }

    [WebMethod]
    [ScriptMethod(UseHttpGet = true, ResponseFormat = ResponseFormat.Json)]
    public string BranchList(string loginname, string username)
    {
        string xmldata = "";
        string Branch_per = "";
        DataTable dtyc = null;
        string constring = "";
        if (loginname == "5550100000")
        {
            constring = setcon();
        }
        else
        {
            constring = setcon_Multiuser(loginname.Trim());
        }

        DataTable dtper = Database.ExecuteTextDataTable(constring, "Select Branch_per,Department_per,Company_per from Mst_User Where user_Login_Id='" + EscapeSqlText(username) + "'");
        if (dtper.Rows.Count > 0)
        {

            if (dtper.Rows[0]["Branch_per"].ToString().Trim() != "")
            {
                Branch_per = dtper.Rows[0]["Branch_per"].ToString().Trim();

                if (Branch_per.Length == 0)
                {
                    Branch_per = "0";
                }

            }

            else
            {
                Branch_per = "0";
            }
            dtyc = Database.ExecuteTextDataTable(constring, "select b.Branch_Name,b.Address, b.Lat,b.log,b.Arera as  Area ,CompanyName ,b.chk1 from  mst_branch b,mst_company m where m.companyid=b.companyid  and  b.Branchid   in(" + Branch_per + ") order by b.Branch_Name");

        }

        dtyc.TableName = "rowset";
        dtyc.TableName = "rowset";
        using (StringWriter writer = new StringWriter())
        {
            dtyc.WriteXml(writer);
            xmldata = writer.ToString();
        }

        return xmldata;
    }



    [WebMethod]
    [ScriptMethod(UseHttpGet = true, ResponseFormat = ResponseFormat.Json)]
    public string EmployeeList(string loginname, string username)
    {
        string Dep_per = "";
        string Branch_per = "";

        DataTable dtyc = null;
        string constring = "";
        if (loginname == "5550100000")
        {
            constring = setcon();
        }
        else
        {
            constring = setcon_Multiuser(loginname.Trim());
        }

        DataTable dtper = Database.ExecuteTextDataTable(constring, "Select Branch_per,Department_per,Company_per from Mst_User Where user_Login_Id='" + EscapeSqlText(username) + "'");
        if (dtper.Rows.Count > 0)
        {

            if (dtper.Rows[0]["Branch_per"].ToString().Trim() != "")
            {
                Branch_per = dtper.Rows[0]["Branch_per"].ToString().Trim();

                if (Branch_per.Length == 0)
                {
                    Branch_per = "0";
                }

            }

            else
            {
                Branch_per = "0";
            }

            if (dtper.Rows[0]["Department_per"].ToString().Trim() != "")
            {
                Dep_per = dtper.Rows[0]["Department_per"].ToString().Trim();

                if (Dep_per.Length == 0)
                {
                    Dep_per = "0";
                }

            }

            else
            {
                Dep_per = "0";
            }


            dtyc = Database.ExecuteTextDataTable(constring, "select EmpName,CardNo,EmpCode  from  Mst_Employee  where     Branchid in(" + Branch_per + ")   and  Deptid in(" + Dep_per + ")    order by EmpName");

        }
        return ConvertDataTabletoString(dtyc);
    }
    [WebMethod]
    [ScriptMethod(UseHttpGet = true, ResponseFormat = ResponseFormat.Json)]
    public string EmployeeListwith_Attendancestatus(string loginname, string username, string Date1)
    {

        string xmldata = "";
        string Dep_per = "";
        string Branch_per = "";

        DataTable dtyc = null;
        string[] stdate = null;
        string constring = "";


        stdate = Date1.Split('/');
        Date1 = stdate[2].ToString() + sReplicate(stdate[1].ToString(), 2) + sReplicate(stdate[0].ToString(), 2);

		if (loginname == "5550100000")
        {
            constring = setcon();
        }
        else
        {
            constring = setcon_Multiuser(loginname.Trim());
        }

        DataTable dtper = Database.ExecuteTextDataTable(constring, "Select Branch_per,Department_per,Company_per from Mst_User Where user_Login_Id='" + EscapeSqlText(username) + "'");
        if (dtper.Rows.Count > 0)
        {

            if (dtper.Rows[0]["Branch_per"].ToString().Trim() != "")
            {
                Branch_per = dtper.Rows[0]["Branch_per"].ToString().Trim();

                if (Branch_per.Length == 0)
                {
                    Branch_per = "0";
                }

            }

            else
            {
                Branch_per = "0";
            }

            if (dtper.Rows[0]["Department_per"].ToString().Trim() != "")
            {
                Dep_per = dtper.Rows[0]["Department_per"].ToString().Trim();

                if (Dep_per.Length == 0)
                {
                    Dep_per = "0";
                }

            }

            else
            {
                Dep_per = "0";
            }


            dtyc = Database.ExecuteTextDataTable(constring, "select empname,empcode,dept_names ,isnull(convert(char(5),in1,108),'0') as Present, isnull(latearrival,'0') as late  from   Tran_Attendance t,mst_employee e   where  e.Branchid in (" + Branch_per + ")   and  e.Deptid in (" + Dep_per + ") and  convert(char(10), dateoffice,112)='" + EscapeSqlText(Date1) + "' and  e.empid=t.empid order by empcode ");

        }
        dtyc.TableName = "rowset";
        dtyc.TableName = "rowset";
        using (StringWriter writer = new StringWriter())
        {
            dtyc.WriteXml(writer);
            xmldata = writer.ToString();
        }
        return xmldata;

    }

    [WebMethod]
    [ScriptMethod(UseHttpGet = true, ResponseFormat = ResponseFormat.Json)]
    public string DepartmentList(string loginname, string username)
    {
        string Dep_per = "";
        DataTable dtyc = null;
        string constring = "";
        if (loginname == "5550100000")
        {
            constring = setcon();
        }
        else
        {
            constring = setcon_Multiuser(loginname.Trim());
        }



        DataTable dtper = Database.ExecuteTextDataTable(constring, "Select Branch_per,Department_per,Company_per from Mst_User Where user_Login_Id='" + EscapeSqlText(username) + "'");
        if (dtper.Rows.Count > 0)
        {


            if (dtper.Rows[0]["Department_per"].ToString().Trim() != "")
            {
                Dep_per = dtper.Rows[0]["Department_per"].ToString().Trim();

                if (Dep_per.Length == 0)
                {
                    Dep_per = "0";
                }

            }

            else
            {
                Dep_per = "0";
            }

        }

        dtyc = Database.ExecuteTextDataTable(constring, "select DeptId,Dept_Name,Dept_Description   from  Mst_Department    where  Deptid in(" + Dep_per + ")   order by Dept_Name ");


        return ConvertDataTabletoString(dtyc);
    }
    [WebMethod]
    [ScriptMethod(UseHttpGet = true, ResponseFormat = ResponseFormat.Json)]
    public string DesignationList(string loginname, string username)
    {

        DataTable designations = null;
        string constring = "";

        if (loginname == "5550100000")
        {
            constring = setcon();
        }
        else
        {
            constring = setcon_Multiuser(loginname.Trim());
        }

        designations = Database.ExecuteTextDataTable(constring, "select DesigId,Desig_Name,Desig_Description from  Mst_Designation  order by Desig_Name");



        return ConvertDataTabletoString(designations);
    }


    [WebMethod]
    [ScriptMethod(UseHttpGet = true, ResponseFormat = ResponseFormat.Json)]
    public string shiftList(string loginname, string username)
    {
        string xmldata = "";
        DataTable dtyc = null;
        string constring = "";
        if (loginname == "5550100000")
        {
            constring = setcon();
        }
        else
        {
            constring = setcon_Multiuser(loginname.Trim());
        }

        dtyc = Database.ExecuteTextDataTable(constring, "select ShiftCode,StartTime,EndTime  from  Mst_Shift  order by ShiftCode");

        dtyc.TableName = "rowset";
        dtyc.TableName = "rowset";
        using (StringWriter writer = new StringWriter())
        {
            dtyc.WriteXml(writer);
            xmldata = writer.ToString();
        }

        return xmldata;
    }

    [WebMethod]
    [ScriptMethod(UseHttpGet = true, ResponseFormat = ResponseFormat.Json)]
    public string OfficeTimePolicyNameList(string loginname, string username)
    {
        string xmldata = "";
        DataTable dtyc = null;
        string constring = "";
        if (loginname == "5550100000")
        {
            constring = setcon();
        }
        else
        {
            constring = setcon_Multiuser(loginname.Trim());
        }

        dtyc = Database.ExecuteTextDataTable(constring, "Select OfficeTimePolicyName,LateHour,EarlyHour,PresentDuration from Mst_EmpOfficeTime order by OfficeTimePolicyName");

        dtyc.TableName = "rowset";
        dtyc.TableName = "rowset";
        using (StringWriter writer = new StringWriter())
        {
            dtyc.WriteXml(writer);
            xmldata = writer.ToString();
        }

        return xmldata;
    }

    [WebMethod]
    [ScriptMethod(UseHttpGet = true, ResponseFormat = ResponseFormat.Json)]
    public string LeaveTypeList(string loginname, string username)
    {
        DataTable leaveTypes = null;
        string constring = "";

        if (loginname == "5550100000")
        {
            constring = setcon();
        }
        else
        {
            constring = setcon_Multiuser(loginname.Trim());
        }


        leaveTypes = Database.ExecuteTextDataTable(constring, "select  LeaveTypeID,LtypeCode,LTypeName,WeekOFF, Holiday,isAccrual,AccrualType,Paid from Mst_LeaveType");



        return ConvertDataTabletoString(leaveTypes);
    }

    public bool Convert_Bool(String vall)
    {
        bool blvall = false;
        if (vall == "1")
        { blvall = true; }
        else
        { blvall = false; }
        return blvall;
    }


    [WebMethod]
    [ScriptMethod(UseHttpGet = true, ResponseFormat = ResponseFormat.Json)]
    public string Insert_Leave(string loginname, string username, string LtypeCode, string LTypeName, string WeekOFF, string Holiday, string isAccrual, string AccrualType, string Paid)
    {
        string str_a = "";
        decimal acuumltvalue = 0.0M;

        string constring = "";
        if (loginname == "5550100000")
        {
            constring = setcon();
        }
        else
        {
            constring = setcon_Multiuser(loginname.Trim());


        }



        try
        {
            TelreVo.BusinessObject.InsertMst_LeaveType(LtypeCode.ToString().Trim(), LTypeName, Convert_Bool(WeekOFF), Convert_Bool(Holiday), Convert_Bool(isAccrual), AccrualType, 0.0M, 0.0M, 0.0M, acuumltvalue, 0.0M, Convert_Bool(Paid), 1, constring);
            str_a = "New Leave Created " + "";
        }
        catch (Exception ex)
        {
            str_a = ex.Message.ToString();
        }

        return str_a;
    }

    [WebMethod]
    [ScriptMethod(UseHttpGet = true, ResponseFormat = ResponseFormat.Json)]
    public string Update_Leave(string loginname, string username, string LeaveTypeID, string LtypeCode, string LTypeName, string WeekOFF, string Holiday, string isAccrual, string AccrualType, string Paid)
    {
        string str_a = "";
        decimal acuumltvalue = 0.0M;
        string constring = "";

        if (loginname == "5550100000")
        {
            constring = setcon();
        }
        else
        {
            constring = setcon_Multiuser(loginname.Trim());
        }
        try
        {
            TelreVo.BusinessObject.UpdateMst_LeaveType(LtypeCode.ToString().Trim(), LTypeName, Convert_Bool(WeekOFF), Convert_Bool(Holiday), Convert_Bool(isAccrual), AccrualType, 0.0M, 0.0M, 0.0M, acuumltvalue, 0.0M, Convert_Bool(Paid), 1, Int32.Parse(LeaveTypeID), constring);
            str_a = " Leave Updated " + "";
        }
        catch (Exception ex)
        {
            str_a = ex.Message.ToString();
        }

        return str_a;
    }


    [WebMethod]
    [ScriptMethod(UseHttpGet = true, ResponseFormat = ResponseFormat.Json)]
    public string Delete_Leave(string loginname, string username, string LeaveTypeID)
    {
        string str_a = "";
        string constring = "";

        if (loginname == "5550100000")
        {
            constring = setcon();
        }
        else
        {
            constring = setcon_Multiuser(loginname.Trim());
        }

        try
        {
            TelreVo.BusinessObject.DeleteMst_LeaveType(Int32.Parse(LeaveTypeID), constring);
            str_a = " Leave Deleted " + "";
        }
        catch (Exception ex)
        {
            str_a = ex.Message.ToString();
        }

        return str_a;
    }


    [WebMethod]
    [ScriptMethod(UseHttpGet = true, ResponseFormat = ResponseFormat.Json)]
    public string HolidayList(string loginname, string username)
    {
        DataTable dt = null;
        string constring = "";
        if (loginname == "5550100000")
        {
            constring = setcon();
        }
        else
        {
            constring = setcon_Multiuser(loginname.Trim());
        }

        dt = Database.ExecuteTextDataTable(constring, "Select HolidayID, HolidayName,convert(char(10),HolidayDate,103) as HolidayDate ,empid  from  Mst_Holiday  order by HolidayDate  asc ");


        return ConvertDataTabletoString(dt);
    }

    [WebMethod]
    [ScriptMethod(UseHttpGet = true, ResponseFormat = ResponseFormat.Json)]
    public string Employee_List_For_HolidayList(string loginname, string username)
    {
        DataTable dt = null;
        string constring = "";

        if (loginname == "5550100000")
        {
            constring = setcon();
        }
        else
        {
            constring = setcon_Multiuser(loginname.Trim());
        }

        dt = Database.ExecuteTextDataTable(constring, " select EmpId,empname,EmpCode,Dept_Names,Desig_Names from  Mst_Employee ");


        return ConvertDataTabletoString(dt);
    }
    [WebMethod]
    [ScriptMethod(UseHttpGet = true, ResponseFormat = ResponseFormat.Json)]
    public string Insert_Holiday(string loginname, string username, string Empid, string holidayname, string HolidayDate, string holidaydesc)
    {
        string str_a = "";
        string constring = "";

        if (loginname == "5550100000")
        {
            constring = setcon();
        }
        else
        {
            constring = setcon_Multiuser(loginname.Trim());
        }
        try
        {
            Database.ExecuteText(constring, " INSERT INTO [Mst_Holiday]([HolidayName],[HolidayDate],[CompId],[Description],[IsAdjustment],[AdjustmentDate],[By_User],Empid) VALUES (N'" + EscapeSqlText(holidayname.ToString().Trim()) + "','" + EscapeSqlText(HolidayDate) + "',1,'" + EscapeSqlText(holidaydesc.ToString()) + "',0,'1900-01-01 00:00:00',1,'" + EscapeSqlText(Empid) + "')");
            Database.ExecuteText(constring, "Update  TRan_Attendance set Status='HLD',Holiday_value=1,absentvalue=0,presentvalue=0,leavevalue=0  WHere convert(char(10), DateOffice,112)='" + DateTime.Parse(HolidayDate).ToString("yyyyMMdd") + "' And Empid in(" + KeepIdListChars(Empid) + ")");



            str_a = "New Holiday Inserted";
        }
        catch (Exception ex)
        {
            str_a = ex.Message.ToString();
        }
        return str_a;
    }

    [WebMethod]
    [ScriptMethod(UseHttpGet = true, ResponseFormat = ResponseFormat.Json)]
    public string Update_Holiday(string loginname, string username, string HolidayID, string Empid, string holidayname, string HolidayDate, string holidaydesc)
    {
        string str_a = "";
        string constring = "";
        if (loginname == "5550100000")
        {
            constring = setcon();
        }
        else
        {
            constring = setcon_Multiuser(loginname.Trim());
        }
        try
        {
            Database.ExecuteText(constring, "Update dbo.Mst_Holiday Set Empid='" + EscapeSqlText(Empid) + "' ,HolidayName='" + EscapeSqlText(holidayname) + "', HolidayDate='" + EscapeSqlText(HolidayDate) + "' Where HolidayId=" + KeepIdListChars(HolidayID) + "" ?? "");
            Database.ExecuteText(constring, "Update  TRan_Attendance set Status='HLD',Holiday_value=1,absentvalue=0,presentvalue=0,leavevalue=0  WHere convert(char(10), DateOffice,112)='" + DateTime.Parse(HolidayDate).ToString("yyyyMMdd") + "' And Empid in(" + KeepIdListChars(Empid) + ")");

            str_a = " Holiday Updated";
        }
        catch (Exception ex)
        {
            str_a = ex.Message.ToString();
        }

        return str_a;
    }

    
}
