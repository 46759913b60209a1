using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Data;
using System.Globalization;
using System.Web.Services;
using TelreVo;
using System.Web.Script.Serialization;
using System.Web.Script.Services;
using System.Xml.Serialization;
using System.IO;
using System.Xml.Schema;

public partial class Android_New : System.Web.Services.WebService
{
#if LEFT_OUT // the same helper is built from Android_New.GpsMarking.cs
    private static string SqlText(string value)
    {
        return value == null ? "" : value.Replace("'", "''");
    }
#endif

    private static string SqlNumber(string value)
    {
        decimal number;
        if (value != null && decimal.TryParse(value.Trim(), NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out number))
        {
            return value.Trim();
        }
        return "NULL";
    }

    #region Shift Master

    [WebMethod]
    [ScriptMethod(UseHttpGet = true, ResponseFormat = ResponseFormat.Json)]
    public string Insert_Shift(string loginname, string username, string Shiftcode, string Starttime,
        string Endtime, string Duration, string IsNightShift, string FirstWeeklyOff, string SecondWeeklyOff,
        string SecondWOType, string HalfDayShift, string SecondWeekOffDays,
        string RemoveDuplicatePunch, string MaxEarlyHourAllow, string MaxOTAllow, string NoofPresentforWeeklyOff,
        string OTCalculation, string WorkingCalculation, string SinglePunchPolicy, string AAA, string LWOL)
    {

        string Result = "";

        decimal STart = Convert.ToDecimal(Starttime.ToString().Replace(':', '.'));
        decimal ENd = Convert.ToDecimal(Endtime.ToString().Replace(':', '.'));
        decimal Durat = Convert.ToDecimal(Duration.ToString().Replace(':', '.'));
        RemoveDuplicatePunch = RemoveDuplicatePunch.Replace(':', '.');
        MaxEarlyHourAllow = MaxEarlyHourAllow.Replace(':', '.');
        MaxOTAllow = MaxOTAllow.Replace(':', '.');
        NoofPresentforWeeklyOff = NoofPresentforWeeklyOff.Replace(':', '.');

        decimal Lunch1 = 0.0M;

        decimal Lunch2 = 0.0M;


        decimal Break1 = 0.0M;

        decimal Break2 = 0.0M;
        decimal OfL = 0.0M;
        decimal OfA = 0.0M;
        string Constr = "";
        if (loginname == "5550100100")
        {
            Constr = setcon();
        }
        else
        {
            Constr = setcon_Multiuser(loginname.Trim());
        }

        if (SinglePunchPolicy == "None")
        {
            SinglePunchPolicy = "0";
        }
        if (SinglePunchPolicy == "Absent On Single Punch")
        {
            SinglePunchPolicy = "1";
        }
        if (SinglePunchPolicy == "Half Day On Single Punch")
        {
            SinglePunchPolicy = "2";
        }


        int ShiftId = 0;

        if (ShiftId == 0)
        {
            try
            {
                if (Database.ExecuteTextDataTable(Constr, "select  ShiftCode  from Mst_Shift  where  ShiftCode='" + SqlText(Shiftcode.Trim()) + "'").Rows.Count > 0)
                {
                    Result = "This Shift Code Already Exist in Database";

                }
                else
                {
                    TelreVo.BusinessObject.InsertMst_Shift(Shiftcode, Shiftcode, STart, ENd, Durat, Lunch1, Break1,
                        Lunch2, Break2, OfL, OfA, 1, Constr);
                    DataTable NewID = Database.ExecuteTextDataTable(Constr, "Select Max(ShiftId) as ShiftId  from mst_shift");
                    if (NewID.Rows.Count > 0)
                    {
                        ShiftId = int.Parse(NewID.Rows[0]["ShiftId"].ToString());
                        Database.ExecuteText(Constr, @" Update  mst_shift  set shifttype=0, FirstOffDay='" + SqlText(FirstWeeklyOff.Trim()) +
                            "',SecondOffDaytype='" + SqlText(SecondWOType.Trim()) + "',SecondOffDay='" + SqlText(SecondWeeklyOff.Trim()) + "',HalfDayShiftID='" +
                            SqlText(HalfDayShift) + "',SecondWeekOffDays='" + SqlText(SecondWeekOffDays) + "'  where shiftid=" + ShiftId + "");
                        Database.ExecuteText(Constr, "Update  mst_shift  set DuplidatePunchMin=" + SqlNumber(RemoveDuplicatePunch) + ",MaxEarlyComming=" +
                                   SqlNumber(MaxEarlyHourAllow) + ",MaxLateGoing=" + SqlNumber(MaxOTAllow.Trim()) + ",MinPresentForWO=" + SqlNumber(NoofPresentforWeeklyOff.Trim()) + ", AWAasAAA=" + SqlNumber(AAA) +
                                   ", OTFormula= " + SqlNumber(OTCalculation) + ",WorkHrCalc=" + SqlNumber(WorkingCalculation) + ",ShowPayroll=" + 1 +
                                    ",absentonsinglePunch=" + SqlNumber(SinglePunchPolicy) + ",Awaaslal=" + SqlNumber(LWOL) + "  where shiftid=" + ShiftId + "");

                       
                        string TwoShiftADay = "0";
                        TwoShiftADay = "0";
                        Database.ExecuteText(Constr, @" Update  mst_shift  set  IsNIghtshift='" + SqlText(IsNightShift) +
                            "' ,twoshiftinaday=" + TwoShiftADay + " where shiftid=" + ShiftId + "");

                    }

                    Result = "New Shift Created";
                }

            }
            catch (Exception Ex)
            {
                Result = Ex.Message.ToString();
            }
        }

        return Result;

    }
    [WebMethod]
    [ScriptMethod(UseHttpGet = true, ResponseFormat = ResponseFormat.Json)]
    public string Update_Shift(string loginname, string username, string shiftID, string Shiftcode, string Starttime,
        string Endtime, string Duration, string IsNightShift, string FirstWeeklyOff, string SecondWeeklyOff,
        string SecondWOType, string HalfDayShift, string SecondWeekOffDays,
        string RemoveDuplicatePunch, string MaxEarlyHourAllow, string MaxOTAllow, string NoofPresentforWeeklyOff,
        string OTCalculation, string WorkingCalculation, string SinglePunchPolicy, string AAA, string LWOL)
    {
        string Result = "";

        decimal STart = Convert.ToDecimal(Starttime.ToString().Replace(':', '.'));
        decimal ENd = Convert.ToDecimal(Endtime.ToString().Replace(':', '.'));
        decimal Durat = Convert.ToDecimal(Duration.ToString().Replace(':', '.'));
        RemoveDuplicatePunch = RemoveDuplicatePunch.Replace(':', '.');
        MaxEarlyHourAllow = MaxEarlyHourAllow.Replace(':', '.');
        MaxOTAllow = MaxOTAllow.Replace(':', '.');
        NoofPresentforWeeklyOff = NoofPresentforWeeklyOff.Replace(':', '.');

        decimal Lunch1 = 0.0M;

        decimal Lunch2 = 0.0M;


        decimal Break1 = 0.0M;

        decimal Break2 = 0.0M;
        decimal OfL = 0.0M;
        decimal OfA = 0.0M;
        string Constr = "";
        if (loginname == "5550100100")
        {
            Constr = setcon();
        }
        else
        {
            Constr = setcon_Multiuser(loginname.Trim());
        }

        if (SinglePunchPolicy == "None")
        {
            SinglePunchPolicy = "0";
        }
        if (SinglePunchPolicy == "Absent On Single Punch")
        {
            SinglePunchPolicy = "1";
        }
        if (SinglePunchPolicy == "Half Day On Single Punch")
        {
            SinglePunchPolicy = "2";
        }


        int ShiftId = 0;

        if (ShiftId == 0)
        {
            try
            {
                if (Database.ExecuteTextDataTable(Constr, "select  ShiftCode  from Mst_Shift  where  ShiftCode='" + SqlText(Shiftcode.Trim()) + "' and ShiftId<>" + SqlNumber(shiftID)).Rows.Count > 0)
                {
                    Result = "This Shift Code Already Exist in Database";

                }
                else
                {

                    TelreVo.BusinessObject.UpdateMst_Shift(Shiftcode, Shiftcode, STart, ENd, Durat, Lunch1, Break1,
                        Lunch2, Break2, OfL, OfA, 1, int.Parse(shiftID), Constr);
                    ShiftId = int.Parse(shiftID);
                    Database.ExecuteText(Constr, @" Update  mst_shift  set shifttype=0, FirstOffDay='" + SqlText(FirstWeeklyOff.Trim()) +
                            "',SecondOffDaytype='" + SqlText(SecondWOType.Trim()) + "',SecondOffDay='" + SqlText(SecondWeeklyOff.Trim()) + "',HalfDayShiftID='" +
                            SqlText(HalfDayShift) + "',SecondWeekOffDays='" + SqlText(SecondWeekOffDays) + "'  where shiftid=" + ShiftId + "");
                    Database.ExecuteText(Constr, "Update  mst_shift  set DuplidatePunchMin=" + SqlNumber(RemoveDuplicatePunch) + ",MaxEarlyComming=" +
                               SqlNumber(MaxEarlyHourAllow) + ",MaxLateGoing=" + SqlNumber(MaxOTAllow.Trim()) + ",MinPresentForWO=" + SqlNumber(NoofPresentforWeeklyOff.Trim()) + ", AWAasAAA=" + SqlNumber(AAA) +
                               ", OTFormula= " + SqlNumber(OTCalculation) + ",WorkHrCalc=" + SqlNumber(WorkingCalculation) + ",ShowPayroll=" + 1 +
                               ",absentonsinglePunch=" + SqlNumber(SinglePunchPolicy) + ",Awaaslal=" + SqlNumber(LWOL) + "  where shiftid=" + ShiftId + "");
                    string TwoShiftADay = "0";
                    TwoShiftADay = "0";
                    Database.ExecuteText(Constr, @" Update  mst_shift  set  IsNIghtshift='" + SqlText(IsNightShift) +
                        "' ,twoshiftinaday=" + TwoShiftADay + " where shiftid=" + ShiftId + "");
                    Result = "Shift Updated";
                }

            }
            catch (Exception Ex)
            {
                Result = Ex.Message.ToString();
            }
        }


        return Result;
    }
    [WebMethod]
    [ScriptMethod(UseHttpGet = true, ResponseFormat = ResponseFormat.Json)]
    public string Select_All_shift_details(string loginname, string username)
    {
        string Constr = "";
        if (loginname == "5550100100")
        {
            Constr = setcon();
        }
        else
        {
            Constr = setcon_Multiuser(loginname.Trim());
        }
        DataTable shifts = null;
        try
        {
            shifts = Database.ExecuteTextDataTable(Constr, @"	select   ShiftId,ShiftCode,ShiftName,Starttime,  Endtime,ShiftDuration, FirstOffDay,SecondOffDaytype,SecondOffDay, HalfDayShiftID, SecondWeekOffDays, DuplidatePunchMin, MaxEarlyComming, MaxLateGoing, MinPresentForWO, CAST(AWAasAAA AS INT) as AWAasAAA,OTFormula, WorkHRCalc, absentonsinglePunch, IsNIghtshift, Awaaslal   from mst_shift ");
        }
        catch (Exception)
        {

        }

        return ConvertDataTabletoString(shifts);
    }
    [WebMethod]
    [ScriptMethod(UseHttpGet = true, ResponseFormat = ResponseFormat.Json)]
    public string Delete_Shift(string loginname, string username, string ShiftId)
    {
        string Result;
        string Constr = "";
        if (loginname == "5550100100")
        {
            Constr = setcon();
        }
        else
        {
            Constr = setcon_Multiuser(loginname.Trim());
        }
        try
        {
            Database.ExecuteText(Constr, @"Delete from       Mst_shift where ShiftId=" + SqlNumber(ShiftId) + "");
            Result = "Shift deleted ";
        }
        catch (Exception Ex)
        {
            Result = Ex.Message.ToString();
        }
        return Result;
    }
    #endregion Shift Master

    #region Office Timing

    [WebMethod]
    [ScriptMethod(UseHttpGet = true, ResponseFormat = ResponseFormat.Json)]
    public string Insert_OfficeTimePolicy(string loginname, string username, string OfficeTimePolicyName, string LateHour, string EarlyHour,
        string PresentDuration, string HalfDayWorkHour, string RequiredPunch, string SinglePunchValue, string LateSettingEnable, string NoOfLateInAMonth, string MarkifLate, string Latetime, string IgnoreOTSetting, string EnableShowLunchAsOt)
    {

        string DayMaxworkHour = "00.01";
        LateHour = LateHour.Replace(":", ".");
        EarlyHour = EarlyHour.Replace(":", ".");
        PresentDuration = PresentDuration.Replace(":", ".");
        HalfDayWorkHour = HalfDayWorkHour.Replace(":", ".");
        IgnoreOTSetting = IgnoreOTSetting.Replace(":", ".");
        string Result;
        string RoundClock = "00.01";
        string Constr = "";
        if (loginname == "5550100100")
        {
            Constr = setcon();
        }
        else
        {
            Constr = setcon_Multiuser(loginname.Trim());
        }
        try
        {
            string insertSql = "Insert into dbo.Mst_EmpOfficeTime(OfficeTimePolicyName,LateHour,EarlyHour,DayMaxworkHour,PresentDuration,HalfDayWorkHour,HalfDayAbsentHour,RoundClock,TimeLoss,HalfDay,ShortLeave,OverStay,OverTime,OTRate,RequiredPunch,SinglePunchValue,By_User,LateSettingEnable,NoOfLateInAMonth,MarkifLate,LateTime,EnableShowLunchAsOt,ShowLunchAsOtTime,LateArrival,Showforlate,EarlyDept,Showforealry,IgnoreOTSetting ) ";
            string valuesSql = " Values('" + SqlText(OfficeTimePolicyName) + "'," + SqlNumber(LateHour) + "," + SqlNumber(EarlyHour) + "," + DayMaxworkHour + "," + SqlNumber(PresentDuration) + "," + SqlNumber(HalfDayWorkHour) + "," + SqlNumber(HalfDayWorkHour) + "," + RoundClock + ",1,1,1,1,1,0," + SqlNumber(RequiredPunch) + "," + SqlNumber(SinglePunchValue) + ",1," + SqlNumber(LateSettingEnable) + ",'" + SqlText(NoOfLateInAMonth) + "','" + SqlText(MarkifLate) + "','" + SqlText(Latetime) + "', " + SqlNumber(EnableShowLunchAsOt) + ",'00:00','00:00',0,'00:00',0,'" + SqlText(IgnoreOTSetting) + "')";
            Database.ExecuteText(Constr, insertSql + valuesSql);
            Result = "Inserted";
        }
        catch (Exception ex)
        {
            Result = ex.Message.ToString();
        }
        return Result;
    }
    [WebMethod]
    [ScriptMethod(UseHttpGet = true, ResponseFormat = ResponseFormat.Json)]
    public string Update_OfficeTimePolicy(string loginname, string username, string OTimePoliceId, string OfficeTimePolicyName, string LateHour, string EarlyHour,
        string PresentDuration, string HalfDayWorkHour, string RequiredPunch, string SinglePunchValue, string LateSettingEnable, string NoOfLateInAMonth, string MarkifLate, string Latetime, string IgnoreOTSetting, string EnableShowLunchAsOt)
    {
        string DayMaxworkHour = "00.01";
        LateHour = LateHour.Replace(":", ".");
        EarlyHour = EarlyHour.Replace(":", ".");
        PresentDuration = PresentDuration.Replace(":", ".");
        HalfDayWorkHour = HalfDayWorkHour.Replace(":", ".");
        IgnoreOTSetting = IgnoreOTSetting.Replace(":", ".");

        string Result;
        string RoundClock = "00.01";
        string Constr = "";
        if (loginname == "5550100100")
        {
            Constr = setcon();
        }
        else
        {
            Constr = setcon_Multiuser(loginname.Trim());
        }
        try
        {
            string updateSql = "Update dbo.Mst_EmpOfficeTime set RequiredPunch=" + SqlNumber(RequiredPunch) + ", SinglePunchValue=" + SqlNumber(SinglePunchValue)
                + ",  IgnoreOTSetting ='" + SqlText(IgnoreOTSetting) + "', EnableShowLunchAsOt =" + SqlNumber(EnableShowLunchAsOt) + ", LateSettingEnable =" + SqlNumber(LateSettingEnable) + ", NoOfLateInAMonth ='" + SqlText(NoOfLateInAMonth) + "', OfficeTimePolicyName ='" + SqlText(OfficeTimePolicyName) + "',LateHour=" + SqlNumber(LateHour) + ",EarlyHour=" + SqlNumber(EarlyHour) + ",DayMaxworkHour=" + DayMaxworkHour + ",PresentDuration=" + SqlNumber(PresentDuration) + ",HalfDayWorkHour=" + SqlNumber(HalfDayWorkHour) + ",HalfDayAbsentHour=" + SqlNumber(HalfDayWorkHour) + " ,RoundClock=" + RoundClock + ",MarkifLate='" + SqlText(MarkifLate) + "',Latetime='" + SqlText(Latetime) + "'  where OTimePoliceId=" + SqlNumber(OTimePoliceId) + " ";
            Database.ExecuteText(Constr, updateSql);
            Result = "Updated";
        }
        catch (Exception ex)
        {
            Result = ex.Message.ToString();
        }
        return Result;
    }
    [WebMethod]
    [ScriptMethod(UseHttpGet = true, ResponseFormat = ResponseFormat.Json)]
    public string Delete_OfficeTimePolicy(string loginname, string username, string OTimePoliceId)
    {
        string Result;
        string Constr = "";
        if (loginname == "5550100100")
        {
            Constr = setcon();
        }
        else
        {
            Constr = setcon_Multiuser(loginname.Trim());
        }
        try
        {
            string deleteSql = "Delete from  dbo.Mst_EmpOfficeTime    where OTimePoliceId=" + SqlNumber(OTimePoliceId) + " ";
            Database.ExecuteText(Constr, deleteSql);
            Result = "Policy Deleted";
        }
        catch (Exception ex)
        {

            Result = ex.Message.ToString();
        }

        return Result;
    }
    [WebMethod]
    [ScriptMethod(UseHttpGet = true, ResponseFormat = ResponseFormat.Json)]
    public string Select_OfficeTimePolicy_details(string loginname, string username)
    {
        string Constr = "";
        if (loginname == "5550100100")
        {
            Constr = setcon();
        }
        else
        {
            Constr = setcon_Multiuser(loginname.Trim());
        }
        DataTable policies = Database.ExecuteTextDataTable(Constr, "select  case when RequiredPunch=5 then 'Multipunch' else  'No Punch'  end  as  RequiredPunch, case when SinglePunchValue=2 then 'Overwrite' else  'Fix Time Out'  end  as  SinglePunchValue,  OTimePoliceId, OfficeTimePolicyName, LateHour,EarlyHour ,PresentDuration,HalfDayWorkHour,cast( LateSettingEnable as int) as  LateSettingEnable,NoOfLateInAMonth,MarkifLate,Latetime,isnull(IgnoreOTSetting,0) as IgnoreOTSetting ,cast (EnableShowLunchAsOt as int) as  EnableShowLunchAsOt from   Mst_EmpOfficeTime");
        return ConvertDataTabletoString(policies);
    }


    #endregion Office Timing

    #region List
    [WebMethod]
    [ScriptMethod(UseHttpGet = true, ResponseFormat = ResponseFormat.Json)]
    public string Bind_Company_List(string loginname, string username)
    {
        string Constr = "";
        if (loginname == "5550100100")
        {
            Constr = setcon();
        }
        else
        {
            Constr = setcon_Multiuser(loginname.Trim());
        }
        string Companyid = "";
        DataTable userPermissions = Database.ExecuteTextDataTable(Constr, "Select Branch_per,Department_per,Company_per from Mst_User Where user_Login_Id='" + SqlText(username) + "'");
        if (userPermissions.Rows.Count > 0)
        {
            String ipstr = "";
            if (userPermissions.Rows[0]["Company_per"].ToString().Trim() != "")
            {
                Companyid = userPermissions.Rows[0]["Company_per"].ToString().Trim();
                if (ipstr.Length > 0 && Companyid.Length == 0)
                {
                    Companyid = "0";
                }
            }
            else
            {
                Companyid = "0";
            }

        }
        else
        {
            Companyid = "0";
        }

        DataTable companies = Database.ExecuteTextDataTable(Constr, "Select  CompanyID,CompanyName    from  Mst_Company  Where CompanyID in(" + Companyid + ") ");
        return ConvertDataTabletoString(companies);

    }

    [WebMethod]
    [ScriptMethod(UseHttpGet = true, ResponseFormat = ResponseFormat.Json)]
    public string Bind_Branch_List(string loginname, string username)
    {
        string Constr = "";
        if (loginname == "5550100100")
        {
            Constr = setcon();
        }
        else
        {
            Constr = setcon_Multiuser(loginname.Trim());
        }

        string Branchid = "";
        DataTable userPermissions = Database.ExecuteTextDataTable(Constr, "Select Branch_per  from Mst_User Where user_Login_Id='" + SqlText(username) + "'");
        if (userPermissions.Rows.Count > 0)
        {
            String ipstr = "";
            if (userPermissions.Rows[0]["Branch_per"].ToString().Trim() != "")
            {
                Branchid = userPermissions.Rows[0]["Branch_per"].ToString().Trim();
                if (ipstr.Length > 0 && Branchid.Length == 0)
                {
                    Branchid = "0";
                }
            }
            else
            {
                Branchid = "0";
            }

        }
        else
        {
            Branchid = "0";
        }

        DataTable branches = Database.ExecuteTextDataTable(Constr, "Select   BranchId ,Branch_Name,CompanyId     from  Mst_Branch where BranchId in (" + Branchid + ")");
        return ConvertDataTabletoString(branches);

    }


    [WebMethod]
    [ScriptMethod(UseHttpGet = true, ResponseFormat = ResponseFormat.Json)]
    public string Bind_Shift_List(string loginname, string username)
    {
        string Constr = "";
        if (loginname == "5550100100")
        {
            Constr = setcon();
        }
        else
        {
            Constr = setcon_Multiuser(loginname.Trim());
        }
        DataTable shifts = null;
        try
        {
            shifts = Database.ExecuteTextDataTable(Constr, @"	select   ShiftId,ShiftCode,ShiftName   from mst_shift");
        }
        catch (Exception)
        {

        }

        return ConvertDataTabletoString(shifts);
    }

    [WebMethod]
    [ScriptMethod(UseHttpGet = true, ResponseFormat = ResponseFormat.Json)]
    public string Bind_Department_List(string loginname, string username)
    {
        string Departmentid = "";
        DataTable departments = null;

        string Constr = "";
        if (loginname == "5550100100")
        {
            Constr = setcon();
        }
        else
        {
            Constr = setcon_Multiuser(loginname.Trim());
        }
        DataTable userPermissions = Database.ExecuteTextDataTable(Constr, "Select Branch_per,Department_per,Company_per from Mst_User Where user_Login_Id='" + SqlText(username) + "'");

        if (userPermissions.Rows.Count > 0)
        {

            if (userPermissions.Rows[0]["Department_per"].ToString().Trim() != "")
            {
                Departmentid = userPermissions.Rows[0]["Department_per"].ToString().Trim();
                if (Departmentid.Length == 0)
                {
                    Departmentid = "0";
                }
            }
            else
            {
                Departmentid = "0";
            }

        }
        else
        {
            Departmentid = "0";
        }

        departments = Database.ExecuteTextDataTable(Constr, "select DeptId,Dept_Name   from  Mst_Department    where  Deptid in(" + Departmentid + ")   order by Dept_Name ");
        return ConvertDataTabletoString(departments);

    }
    [WebMethod]
    [ScriptMethod(UseHttpGet = true, ResponseFormat = ResponseFormat.Json)]
    public string Bind_Designation_List(string loginname, string username)
    {
        DataTable designations = null;
        string Constr = "";
        if (loginname == "5550100100")
        {
            Constr = setcon();
        }
        else
        {
            Constr = setcon_Multiuser(loginname.Trim());
        }
        designations = Database.ExecuteTextDataTable(Constr, "select DesigId,Desig_Name from  Mst_Designation  order by Desig_Name");

        return ConvertDataTabletoString(designations);

    }

    [WebMethod]
    [ScriptMethod(UseHttpGet = true, ResponseFormat = ResponseFormat.Json)]
    public string Bind_OfficeTimePolicy_List(string loginname, string username)
    {
        string Constr = "";
        if (loginname == "5550100100")
        {
            Constr = setcon();
        }
        else
        {
            Constr = setcon_Multiuser(loginname.Trim());
        }
        DataTable policies = Database.ExecuteTextDataTable(Constr, "select  OTimePoliceId, OfficeTimePolicyName from   Mst_EmpOfficeTime");
        return ConvertDataTabletoString(policies);
    }

    [WebMethod]
    [ScriptMethod(UseHttpGet = true, ResponseFormat = ResponseFormat.Json)]
    public string Get_SHiftDetails_ByID(string loginname, string username, int shiftID)
    {
        string Constr = "";
        if (loginname == "5550100100")
        {
            Constr = setcon();
        }
        else
        {
            Constr = setcon_Multiuser(loginname.Trim());
        }

        DataTable shiftRows = Database.ExecuteTextDataTable(Constr, "select ShiftId,shiftcode,  FirstOffDay,SecondOffDaytype,SecondOffDay,HalfDayShiftID,SecondWeekOffDays from  Mst_Shift  where shiftid=" + shiftID + " ");
        return ConvertDataTabletoString(shiftRows);



    }

    [WebMethod]
    [ScriptMethod(UseHttpGet = true, ResponseFormat = ResponseFormat.Json)]
    public string EmployeeListwithdetails(string loginname, string username)
    {
        string Branchid = "";
        DataTable employees = null;
        string Departmentid = "";
        string Constr = "";
        if (loginname == "5550100100")
        {
            Constr = setcon();
        }
        else
        {
            Constr = setcon_Multiuser(loginname.Trim());
        }
        DataTable userPermissions = Database.ExecuteTextDataTable(Constr, "Select Branch_per,Department_per,Company_per from Mst_User Where user_Login_Id='" + SqlText(username) + "'");
        if (userPermissions.Rows.Count > 0)
        {
            String ipstr = "";
            if (userPermissions.Rows[0]["Branch_per"].ToString().Trim() != "")
            {
                Branchid = userPermissions.Rows[0]["Branch_per"].ToString().Trim();
                if (ipstr.Length > 0 && Branchid.Length == 0)
                {
                    Branchid = "0";
                }
            }
            else
            {
                Branchid = "0";
            }

            if (userPermissions.Rows[0]["Department_per"].ToString().Trim() != "")
            {
                Departmentid = userPermissions.Rows[0]["Department_per"].ToString().Trim();
                if (Departmentid.Length == 0)
                {
                    Departmentid = "0";
                }
            }
            else
            {
                Departmentid = "0";
            }
            string DbName = "";
            try
            {
                SqlConnectionStringBuilder Buildcon = new System.Data.SqlClient.SqlConnectionStringBuilder(Constr);
                string DatabaseName = Buildcon.InitialCatalog;
                string Folderpath = Server.MapPath("UserPhoto/" + DatabaseName);
                if (!System.IO.Directory.Exists(Folderpath))
                {
                    Directory.CreateDirectory(Folderpath);
                }
                DbName = "UserPhoto/" + DatabaseName + "/";
            }
            catch (Exception)
            {
            }
            try
            {

                employees = Database.ExecuteTextDataTable(Constr, "select empid,isnull( AttendanceMode,'GPS Attendance') as  AttendanceMode,EmpName,CardNo,EmpCode,c.CompanyName,e.companyid,b.Branch_Name,e.Branchid,e.DeptId,d.Dept_Name,e.DeptId,e.shiftid,e.shiftcode,de.Desig_Name,DateofJoin,ReginDate,Bsalary as BasicSalary,o.otimepoliceid,o.OfficeTimePolicyName,e.ProfilePic,e.adminnotification as allownotification,cast( ActiveGeo as Nvarchar) as ActiveGeo, e.PhoneNo,  '" + DbName + "'+cast(Empid as Nvarchar)+'.Jpg'   as Imagepath , convert(char(10),  Validitystart,103) as Validitystart   , convert(char(10), validityENd,103) as  validityENd   from  Mst_Employee e inner join Mst_Company c on e.companyid=c.companyid inner join Mst_Branch b on b.Branchid=e.branchid inner join Mst_Department d on d.DeptId=e.DeptId inner join Mst_EmpOfficeTime o on o.otimepoliceid=e.otimepoliceid left join  Mst_Designation de on de.DesigId=e.DesigId   where      e.Branchid in (" + Branchid + ")   and  e.Deptid in (" + Departmentid + ")    order by EmpName ");


            }
            catch (Exception ex)
            {
                if (ex.Message.ToString() == "Invalid column name 'AttendanceMode'.")
                {

                    try
                    {
                        Database.ExecuteText(Constr, "Alter Table Mst_employee  Add  AttendanceMode Nvarchar(50)");
                        Database.ExecuteText(Constr, "update  Mst_employee  set   AttendanceMode='GPS Attendance'");
                        employees = Database.ExecuteTextDataTable(Constr, "select empid,isnull( AttendanceMode,'GPS Attendance') as  AttendanceMode,EmpName,CardNo,EmpCode,c.CompanyName,e.companyid,b.Branch_Name,e.Branchid,e.DeptId,d.Dept_Name,e.DeptId,e.shiftid,e.shiftcode,de.Desig_Name,DateofJoin,ReginDate,Bsalary as BasicSalary,o.otimepoliceid,o.OfficeTimePolicyName,e.ProfilePic,e.adminnotification as allownotification,cast( ActiveGeo as Nvarchar) as ActiveGeo, e.PhoneNo,  '" + DbName + "'+cast(Empid as Nvarchar)+'.Jpg'   as Imagepath , convert(char(10),  Validitystart,103) as Validitystart   , convert(char(10), validityENd,103) as  validityENd   from  Mst_Employee e inner join Mst_Company c on e.companyid=c.companyid inner join Mst_Branch b on b.Branchid=e.branchid inner join Mst_Department d on d.DeptId=e.DeptId inner join Mst_EmpOfficeTime o on o.otimepoliceid=e.otimepoliceid left join  Mst_Designation de on de.DesigId=e.DesigId   where      e.Branchid in (" + Branchid + ")   and  e.Deptid in (" + Departmentid + ")    order by EmpName ");

                    }
                    catch (Exception)
                    {

                    }
                }
            }
        }

        return ConvertDataTabletoString(employees);




    }
    #endregion List
}
