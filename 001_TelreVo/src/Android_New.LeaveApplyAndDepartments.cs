using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using System.Security.Cryptography;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Web.Services;
using System.Web.Script.Serialization;
using System.Web.Script.Services;
using System.Net.Mail;
using System.Data.SqlClient;
using System.IO;


public partial class Android_New : System.Web.Services.WebService {

    #region Leave Apply
    [WebMethod]
    [ScriptMethod(UseHttpGet = true, ResponseFormat = ResponseFormat.Json)]
    public string[] LeaveApplyforEmployee(string loginname, string username, string leavecode, string fromdate, string todate, string reason)
    {
        string SessionCompanyfullday;
        string SessionCompaniQuarter;
        string SessionCompanyHalf;
        string SessionCompanyThreeFourth;
        SessionCompanyfullday = "";
        SessionCompaniQuarter = "";
        SessionCompanyHalf = "";
        SessionCompanyThreeFourth = "Full Day";
        string[] Result = new string[1];
        DateTime Valuetomydate = default(DateTime);
        DateTime Valuefrommydate = default(DateTime);
        Valuetomydate = System.DateTime.Parse(todate);
        Valuefrommydate = System.DateTime.Parse(fromdate);
        string strDataBaseConnection = "";
        if (loginname == "5550100000")
        {
            strDataBaseConnection = setcon();
        }
        else
        {
            strDataBaseConnection = setcon_Multiuser(loginname.Trim());
        }
        
            DataTable dtloadLeave = Database.ExecuteTextDataTable(strDataBaseConnection, "Select LEAVETYPEID  from Mst_LeaveType Where   LTypeCode='" + EscapeSqlText(leavecode) + "'");
            DataTable dtemployeeid = Database.ExecuteTextDataTable(strDataBaseConnection, "Select Empid,EmpCode,Empname,BranchId,Dept_Names from mst_employee Where Empcode='" + EscapeSqlText(username) + "'");
            int excessDays = 0;
            int CheckLeaveBalance = 0;
            try
            {

                int noofleave = Convert.ToInt32(((Valuetomydate - Valuefrommydate).TotalDays) + 1);
                string getyear = Valuetomydate.Year.ToString();
                DataTable dtleavebalance = Database.ExecuteTextDataTable(strDataBaseConnection, "Select m.Opening,(select isnull(sum(LeaveValue),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + Convert.ToString(dtemployeeid.Rows[0]["Empid"]) + " and year(DateOffice)=" + getyear + ") as Consume,m.Opening-(select isnull(sum(LeaveValue),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + Convert.ToString(dtemployeeid.Rows[0]["Empid"]) + " and year(DateOffice)=" + getyear + ") as Balance, m.LTypeCode as Leave from  Mst_LeaveOpening m  where Empid=" + Convert.ToString(dtemployeeid.Rows[0]["Empid"]) + " and YearNo=" + getyear + " union all select isnull((select sum(cast(ISNULL(FLAG,0) as decimal(18,1))) from Tran_Attendance where  Empid=" + dtemployeeid.Rows[0]["Empid"] + " and  year(DateOffice)= " + getyear + "),0) as Opening,Isnull((select sum(cast(ISNULL(ReasonCode,0) as decimal(18,1))) from Tran_Attendance where  Empid=" + dtemployeeid.Rows[0]["Empid"] + " and   year(DateOffice)= " + getyear + "),0) as TotalConsume,ISNULL((select sum(cast(ISNULL(FLAG,0) as decimal(18,1))) from Tran_Attendance where  Empid=" + dtemployeeid.Rows[0]["Empid"] + " and  year(DateOffice)= " + getyear + "),0)-Isnull((select sum(cast(ISNULL(ReasonCode,0) as decimal(18,1))) from Tran_Attendance where  Empid=" + dtemployeeid.Rows[0]["Empid"] + " and   year(DateOffice)= " + getyear + "),0)as Balance,'cof' as Leave");


                for (int i = 0; i < dtleavebalance.Rows.Count; i++)
                {
                    if (Convert.ToString(dtleavebalance.Rows[i]["Leave"]).ToString().ToUpper() == leavecode.ToUpper())
                    {
                        if (noofleave > Convert.ToInt32(dtleavebalance.Rows[i]["Balance"]))
                        {
                            excessDays = noofleave - Convert.ToInt32(dtleavebalance.Rows[i]["Balance"]);
                            todate = Valuefrommydate.AddDays(excessDays - 1).ToString();
                            CheckLeaveBalance = 1;
                            CheckLeaveBalance = 1;
                            break;
                        }
                        else
                        {
                            CheckLeaveBalance = 0;
                            break;
                        }
                    }
                    else
                    {
                        CheckLeaveBalance = 1;
                    }
                }
                if (CheckLeaveBalance == 1)
                {
                    Result[0] = "Message: You Dont have enough Leave Balance. please contact your Hr Manager or Administrator.";
                    return Result;
                }
                else
                {

                    string SqlString;
                    string valuesSql;
                    string TotalSqlString;
                    SqlString = " INSERT INTO Mst_LeaveApplication (EmpId,Fromdate,Todate,Reason,Leaveid,Dur1, Dur2, Dur3, Dur4, ApprovedStatus, ApprovedBy, ApplicationDate)  ";
                    valuesSql = " VALUES  (" + dtemployeeid.Rows[0]["Empid"] + ",'" + EscapeSqlText(fromdate) + "','" + EscapeSqlText(todate) + "','" + EscapeSqlText(reason) + "'," + int.Parse(dtloadLeave.Rows[0]["LEAVETYPEID"].ToString()) + ",'" + SessionCompanyfullday + "', '" + (SessionCompaniQuarter) + "', '" + (SessionCompanyHalf) + "', '" + (SessionCompanyThreeFourth) + "','UnApproved', 1, getdate())";
                    TotalSqlString = SqlString + valuesSql;
                    Database.ExecuteText(strDataBaseConnection, TotalSqlString);

                    DataTable dtmail = Database.ExecuteTextDataTable(strDataBaseConnection, "Select   emailid as Email from  Mst_Branch   Where BranchId=(Select BranchId  from  Mst_employee  Where   empcode='" + EscapeSqlText(username) + "')");
                    DataTable deptMail = Database.ExecuteTextDataTable(strDataBaseConnection, "Select Dept_description as Email from  Mst_Department  Where DeptId=(Select DeptId from  Mst_employee  Where   empcode='" + EscapeSqlText(username) + "')");
                    if (deptMail.Rows.Count > 0)
                    {
                        try
                        {
                            string message = "<b>Dear Sir please Approve this Application:</b><br><br><br>" + "<b>Leave Application from:</b> " + Valuefrommydate.ToString("dd-MM-yyyy") + " to " + Valuetomydate.ToString("dd-MM-yyyy") + "</b><br><br>" + "<br><b>Employee Code:</b> </br> " + username + "" + "<br><br><b>Employee Name: </b>" + dtemployeeid.Rows[0]["Empname"].ToString() + "<br><br><b>Department:</b>" + dtemployeeid.Rows[0]["Dept_Names"].ToString() + "<br>Leave Name " + leavecode + " <br>Reason " + reason + "" + "<br><br><br>Thanks.<br><br>Regard <br>" + dtemployeeid.Rows[0]["Empname"].ToString() + "";

                            string mailBody = System.IO.File.ReadAllText(HttpContext.Current.Server.MapPath("~/App_Data/Leaveapplication.txt"));
                            string companyQuery = "SELECT [EmpId],[EmpName],[SuperiourName],[FatherName],Mst_Department.Dept_name as Dept_Name, [EmpCode],[CardNo],e.[CompanyId],e.[DeptId],[DesigId],[BranchId],[OTimePoliceId],convert(char(10),[DateofJoin],103) as  [DateofJoin],[ShiftId],c.companyName ,[ShiftType],[ShiftPatternId],[IsAutoShift],[Auto_Shifts],[FirstOffDay],[SecondOffDayType],[SecondOffDay],[HalfDayShiftId],[SecondWeekOffDays],[ShiftRemaindays],[CDays],convert(char(10),[ShiftStartDate],103) as [ShiftStartDate] ,[ShiftCode],[HalfDayShiftCode] FROM dbo.mst_employee e ,Mst_Department,Mst_Company c  WHERE c.companyId=e.companyId and Mst_Department.Deptid=e.DEPTID and   e.[Empcode] ='" + EscapeSqlText(username) + "' ORDER BY [EmpId]  ";
                            DataTable companyRows = Database.ExecuteTextDataTable(strDataBaseConnection, companyQuery);
                            if (companyRows.Rows.Count > 0)
                            {
                                mailBody = mailBody.Replace("The Realtime Biometric Co.Limited", companyRows.Rows[0]["CompanyName"].ToString());
                            }

                            mailBody = mailBody.Replace("Codehere", message);

                            try
                            {

                                DataTable dt = Database.ExecuteTextDataTable(strDataBaseConnection, "Select Smtp_Name,Smtp_port,Smtp_Email,smtp_pwd  from SMS_API ");
                                if (dt.Rows.Count > 0)
                                {
                                    if (dt.Rows[0]["Smtp_Email"].ToString().Length > 1 && dt.Rows[0]["smtp_pwd"].ToString().Length > 1)
                                    {
                                        SendEmail sendEmail = new SendEmail();
                                        try
                                        {
                                            sendEmail.sendmailUser(dtmail.Rows[0]["Email"].ToString(), mailBody, "Leave Application Request of ", strDataBaseConnection);
                                        }
                                        catch (Exception EX) { }

                                        try
                                        {
                                            if (deptMail.Rows[0]["Email"].ToString().Length > 2)
                                            {
                                                sendEmail.sendmailUser(deptMail.Rows[0]["Email"].ToString(), mailBody, "Leave Application Request of ", strDataBaseConnection);
                                            }

                                        }
                                        catch (Exception EX) { }

                                        sendEmail.Dispose();
                                    }
                                }
                            }
                            catch (Exception)
                            { }

                        }
                        catch (Exception EX) { Result[0] = EX.ToString(); goto line1; }
                    }

                }

            }
            catch (Exception EX) { Result[0] = EX.ToString(); goto line1; }


            DataTable adminRows = Database.ExecuteTextDataTable(strDataBaseConnection, "select  item,DeviceToken,type,adminnotification from mst_user cross apply [dbo].[SplitString](Branch_per,',') where item=" + dtemployeeid.Rows[0]["Branchid"] + "  and len(DeviceToken)>10");
            if (adminRows.Rows.Count > 0)
            {
                for (int i = 0; i <= adminRows.Rows.Count - 1; i++)
                {
                    string notice = "Leave Application Request of " + dtemployeeid.Rows[0]["Empname"].ToString() + " From: " + fromdate + " To: " + todate + "";

                    if (adminRows.Rows[i]["adminnotification"].ToString() == "1")
                    {
                        if (adminRows.Rows[i]["type"].ToString() == "1")
                        {
                            CommonFunctions commonFunctions = new CommonFunctions();
                            commonFunctions.SendNotificationFromFirebaseCloud_NewMobileapp(HttpUtility.HtmlDecode(notice), adminRows.Rows[i]["DeviceToken"].ToString(), "Leave Application", 1, "");
                        }

                        if (adminRows.Rows[i]["type"].ToString() == "2")
                        {
                            CommonFunctions commonFunctions = new CommonFunctions();
                            commonFunctions.SendNotificationFromFirebaseCloud_NewMobileapp(HttpUtility.HtmlDecode(notice), adminRows.Rows[i]["DeviceToken"].ToString(), "Leave Application", 1, "");
                        }

                    }
                }
            }

            Result[0] = "Leave Apply Successfully....!";
            line1:
            return Result;

    }

    [WebMethod]
    [ScriptMethod(UseHttpGet = true, ResponseFormat = ResponseFormat.Json)]
    public string[] LeaveApplyforEmployee_New(string loginname, string username, string leavecode, string fromdate, string todate, string reason,string Days)
    {
        string[] Result = new string[1];
        string SessionCompanyfullday;
        string SessionCompaniQuarter;
        string SessionCompanyHalf;
        string SessionCompanyThreeFourth;
        SessionCompanyfullday = "";
        SessionCompaniQuarter = "";
        SessionCompanyHalf = "";
        SessionCompanyThreeFourth = "";
        DateTime Valuetomydate = default(DateTime);
        DateTime Valuefrommydate = default(DateTime);
        Valuetomydate = System.DateTime.Parse(todate);
        Valuefrommydate = System.DateTime.Parse(fromdate);

        if (Days == null)
            Days = "Full Day";

        if (Days == "Full Day")
            SessionCompanyfullday = "Full Day";

        if (Days == "Quarter")
            SessionCompaniQuarter = "Quarter";

        if (Days == "Half Day")
            SessionCompanyHalf = "Half Day";

        if (Days == "Three Fourth")
            SessionCompanyThreeFourth = "Three Fourth";


        Valuetomydate = System.DateTime.Parse(todate);
        Valuefrommydate = System.DateTime.Parse(fromdate);
        string strDataBaseConnection = "";
        if (loginname == "5550100000")
        {
            strDataBaseConnection = setcon();
        }
        else
        {
            strDataBaseConnection = setcon_Multiuser(loginname.Trim());
        }

        DataTable dtloadLeave = Database.ExecuteTextDataTable(strDataBaseConnection, "Select LEAVETYPEID  from Mst_LeaveType Where   LTypeCode='" + EscapeSqlText(leavecode) + "'");
            DataTable dtemployeeid = Database.ExecuteTextDataTable(strDataBaseConnection, "Select Empid,EmpCode,Empname,BranchId,Dept_Names from mst_employee Where Empcode='" + EscapeSqlText(username) + "'");
            int excessDays = 0;
            int CheckLeaveBalance = 0;
            try
            {

                int noofleave = Convert.ToInt32(((Valuetomydate - Valuefrommydate).TotalDays) + 1);
                string getyear = Valuetomydate.Year.ToString();
                DataTable dtleavebalance = Database.ExecuteTextDataTable(strDataBaseConnection, "Select m.Opening,(select isnull(sum(LeaveValue),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + Convert.ToString(dtemployeeid.Rows[0]["Empid"]) + " and year(DateOffice)=" + getyear + ") as Consume,m.Opening-(select isnull(sum(LeaveValue),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + Convert.ToString(dtemployeeid.Rows[0]["Empid"]) + " and year(DateOffice)=" + getyear + ") as Balance, m.LTypeCode as Leave from  Mst_LeaveOpening m  where Empid=" + Convert.ToString(dtemployeeid.Rows[0]["Empid"]) + " and YearNo=" + getyear + " union all select isnull((select sum(cast(ISNULL(FLAG,0) as decimal(18,1))) from Tran_Attendance where  Empid=" + dtemployeeid.Rows[0]["Empid"] + " and  year(DateOffice)= " + getyear + "),0) as Opening,Isnull((select sum(cast(ISNULL(ReasonCode,0) as decimal(18,1))) from Tran_Attendance where  Empid=" + dtemployeeid.Rows[0]["Empid"] + " and   year(DateOffice)= " + getyear + "),0) as TotalConsume,ISNULL((select sum(cast(ISNULL(FLAG,0) as decimal(18,1))) from Tran_Attendance where  Empid=" + dtemployeeid.Rows[0]["Empid"] + " and  year(DateOffice)= " + getyear + "),0)-Isnull((select sum(cast(ISNULL(ReasonCode,0) as decimal(18,1))) from Tran_Attendance where  Empid=" + dtemployeeid.Rows[0]["Empid"] + " and   year(DateOffice)= " + getyear + "),0)as Balance,'cof' as Leave");


                for (int i = 0; i < dtleavebalance.Rows.Count; i++)
                {
                    if (Convert.ToString(dtleavebalance.Rows[i]["Leave"]).ToString().ToUpper() == leavecode.ToUpper())
                    {
                        if (noofleave > Convert.ToInt32(dtleavebalance.Rows[i]["Balance"]))
                        {
                            excessDays = noofleave - Convert.ToInt32(dtleavebalance.Rows[i]["Balance"]);
                            todate = Valuefrommydate.AddDays(excessDays - 1).ToString();
                            CheckLeaveBalance = 1;
                            CheckLeaveBalance = 1;
                            break;
                        }
                        else
                        {
                            CheckLeaveBalance = 0;
                            break;
                        }
                    }
                    else
                    {
                        CheckLeaveBalance = 1;
                    }
                }
                if (CheckLeaveBalance == 1)
                {
                    Result[0] = "Message: You Dont have enough Leave Balance. please contact your Hr Manager or Administrator.";
                    return Result;
                }
                else
                {

                    string SqlString;
                    string valuesSql;
                    string TotalSqlString;
                    SqlString = " INSERT INTO Mst_LeaveApplication (EmpId,Fromdate,Todate,Reason,Leaveid,Dur1, Dur2, Dur3, Dur4, ApprovedStatus, ApprovedBy, ApplicationDate)  ";
                    valuesSql = " VALUES  (" + dtemployeeid.Rows[0]["Empid"] + ",'" + EscapeSqlText(fromdate) + "','" + EscapeSqlText(todate) + "','" + EscapeSqlText(reason) + "'," + int.Parse(dtloadLeave.Rows[0]["LEAVETYPEID"].ToString()) + ",'" + SessionCompaniQuarter + "', '" + (SessionCompanyHalf) + "', '" + (SessionCompanyThreeFourth) + "', '" + (SessionCompanyfullday) + "','UnApproved', 1, getdate())";
                    TotalSqlString = SqlString + valuesSql;
                    Database.ExecuteText(strDataBaseConnection, TotalSqlString);

                    Result[0] = "Leave Apply Successfully.! Duration " + Days.ToString();

                    DataTable dtmail = Database.ExecuteTextDataTable(strDataBaseConnection, "Select   emailid as Email from  Mst_Branch   Where BranchId=(Select BranchId  from  Mst_employee  Where   empcode='" + EscapeSqlText(username) + "')");
                    DataTable deptMail = Database.ExecuteTextDataTable(strDataBaseConnection, "Select Dept_description as Email from  Mst_Department  Where DeptId=(Select DeptId from  Mst_employee  Where   empcode='" + EscapeSqlText(username) + "')");
                    if (deptMail.Rows.Count > 0)
                    {
                        try
                        {
                            string message = "<b>Dear Sir please Approve this Application:</b><br><br><br>" + "<b>Leave Application from:</b> " + Valuefrommydate.ToString("dd-MM-yyyy") + " to " + Valuetomydate.ToString("dd-MM-yyyy") + "</b><br><br>" + "<br><b>Employee Code:</b> </br> " + username + "" + "<br><br><b>Employee Name: </b>" + dtemployeeid.Rows[0]["Empname"].ToString() + "<br><br><b>Department:</b>" + dtemployeeid.Rows[0]["Dept_Names"].ToString() + "<br>Leave Name " + leavecode + " <br>Reason " + reason + "" + "<br><br><br>Thanks.<br><br>Regard <br>" + dtemployeeid.Rows[0]["Empname"].ToString() + "";

                            string mailBody = System.IO.File.ReadAllText(HttpContext.Current.Server.MapPath("~/App_Data/Leaveapplication.txt"));
                            string companyQuery = "SELECT [EmpId],[EmpName],[SuperiourName],[FatherName],Mst_Department.Dept_name as Dept_Name, [EmpCode],[CardNo],e.[CompanyId],e.[DeptId],[DesigId],[BranchId],[OTimePoliceId],convert(char(10),[DateofJoin],103) as  [DateofJoin],[ShiftId],c.companyName ,[ShiftType],[ShiftPatternId],[IsAutoShift],[Auto_Shifts],[FirstOffDay],[SecondOffDayType],[SecondOffDay],[HalfDayShiftId],[SecondWeekOffDays],[ShiftRemaindays],[CDays],convert(char(10),[ShiftStartDate],103) as [ShiftStartDate] ,[ShiftCode],[HalfDayShiftCode] FROM dbo.mst_employee e ,Mst_Department,Mst_Company c  WHERE c.companyId=e.companyId and Mst_Department.Deptid=e.DEPTID and   e.[Empcode] ='" + EscapeSqlText(username) + "' ORDER BY [EmpId]  ";
                            DataTable companyRows = Database.ExecuteTextDataTable(strDataBaseConnection, companyQuery);
                            if (companyRows.Rows.Count > 0)
                            {
                                mailBody = mailBody.Replace("The Realtime Biometric Co.Limited", companyRows.Rows[0]["CompanyName"].ToString());
                            }

                            mailBody = mailBody.Replace("Codehere", message);

                            try
                            {

                                DataTable dt = Database.ExecuteTextDataTable(strDataBaseConnection, "Select Smtp_Name,Smtp_port,Smtp_Email,smtp_pwd  from SMS_API ");
                                if (dt.Rows.Count > 0)
                                {
                                    if (dt.Rows[0]["Smtp_Email"].ToString().Length > 1 && dt.Rows[0]["smtp_pwd"].ToString().Length > 1)
                                    {
                                        SendEmail sendEmail = new SendEmail();
                                        try
                                        {
                                            sendEmail.sendmailUser(dtmail.Rows[0]["Email"].ToString(), mailBody, "Leave Application Request of ", strDataBaseConnection);
                                        }
                                        catch (Exception EX) { }

                                        try
                                        {
                                            if (deptMail.Rows[0]["Email"].ToString().Length > 2)
                                            {
                                                sendEmail.sendmailUser(deptMail.Rows[0]["Email"].ToString(), mailBody, "Leave Application Request of ", strDataBaseConnection);
                                            }

                                        }
                                        catch (Exception EX) { }

                                        sendEmail.Dispose();
                                    }
                                }
                            }
                            catch (Exception)
                            { }

                        }
                        catch (Exception EX) { Result[0] = EX.ToString(); goto line1; }
                    }

                }

            }
            catch (Exception EX) { Result[0] = EX.ToString(); goto line1; }


            DataTable adminRows = Database.ExecuteTextDataTable(strDataBaseConnection, "select  item,DeviceToken,type,adminnotification from mst_user cross apply [dbo].[SplitString](Branch_per,',') where item=" + dtemployeeid.Rows[0]["Branchid"] + "  and len(DeviceToken)>10");
            if (adminRows.Rows.Count > 0)
            {
                for (int i = 0; i <= adminRows.Rows.Count - 1; i++)
                {
                    string notice = "Leave Application Request of " + dtemployeeid.Rows[0]["Empname"].ToString() + " From: " + fromdate + " To: " + todate + "";

                    if (adminRows.Rows[i]["adminnotification"].ToString() == "1")
                    {
                        if (adminRows.Rows[i]["type"].ToString() == "1")
                        {
                            CommonFunctions commonFunctions = new CommonFunctions();
                            commonFunctions.SendNotificationFromFirebaseCloud_NewMobileapp(HttpUtility.HtmlDecode(notice), adminRows.Rows[i]["DeviceToken"].ToString(), "Leave Application", 1, "");
                        }

                        if (adminRows.Rows[i]["type"].ToString() == "2")
                        {
                            CommonFunctions commonFunctions = new CommonFunctions();
                            commonFunctions.SendNotificationFromFirebaseCloud_NewMobileapp(HttpUtility.HtmlDecode(notice), adminRows.Rows[i]["DeviceToken"].ToString(), "Leave Application", 1, "");
                        }

                    }
                }
            }
            line1:
            return Result;

    }


    [WebMethod]
    [ScriptMethod(UseHttpGet = true, ResponseFormat = ResponseFormat.Json)]
    public string[] LeaveApplyforadmin(string loginname, string employeename, string leavecode, string fromdate, string todate, string reason)
    {
        string[] Result = new string[1];
        #region Date
        string[] fromParts = null;
        string[] nameParts = null;
        string[] toParts = null;

        fromParts = fromdate.Split('/');
        nameParts = employeename.Split(':');
        fromdate = sReplicate((fromParts[0].ToString()), 2) + ("/") + sReplicate((fromParts[1].ToString()), 2) + "/" + fromParts[2].ToString();
        toParts = todate.Split('/');
        todate = sReplicate((toParts[0].ToString()), 2) + ("/") + sReplicate((toParts[1].ToString()), 2) + "/" + toParts[2].ToString();

        fromdate = fromdate.ToString().Substring(6, 4) + "/" + fromdate.ToString().Substring(3, 2) + "/" + fromdate.ToString().Substring(0, 2);
        todate = todate.Substring(6, 4) + "/" + todate.Substring(3, 2) + "/" + todate.Substring(0, 2);
        #endregion
        string strDataBaseConnection = "";
        if (loginname == "5550100000")
        {
            strDataBaseConnection = setcon();
        }
        else
        {
            strDataBaseConnection = setcon_Multiuser(loginname.Trim());
        }

        DataTable dtloadLeave = Database.ExecuteTextDataTable(strDataBaseConnection, "Select LEAVETYPEID  from Mst_LeaveType Where   LTypeCode='" + EscapeSqlText(leavecode) + "'");
        DataTable dtemployeeid = Database.ExecuteTextDataTable(strDataBaseConnection, "Select Empid from mst_employee Where Empcode='" + EscapeSqlText(nameParts[0].ToString().ToString().ToString()) + "'");
        string SessionCompanyfullday;
        string SessionCompaniQuarter;
        string SessionCompanyHalf;
        string SessionCompanyThreeFourth;
        SessionCompanyfullday = "";
        SessionCompaniQuarter = "";
        SessionCompanyHalf = "";
        SessionCompanyThreeFourth = "Full Day";

        string SqlString;
        string valuesSql;
        string TotalSqlString;
        SqlString = " INSERT INTO Mst_LeaveApplication (EmpId,Fromdate,Todate,Reason,Leaveid,Dur1, Dur2, Dur3, Dur4, ApprovedStatus, ApprovedBy, ApplicationDate)  ";
        valuesSql = " VALUES  (" + dtemployeeid.Rows[0]["Empid"] + ",'" + EscapeSqlText(fromdate) + "','" + EscapeSqlText(todate) + "','" + EscapeSqlText(reason) + "'," + int.Parse(dtloadLeave.Rows[0]["LEAVETYPEID"].ToString()) + ",'" + SessionCompanyfullday + "', '" + (SessionCompaniQuarter) + "', '" + (SessionCompanyHalf) + "', '" + (SessionCompanyThreeFourth) + "','UnApproved', 1, getdate())";
        TotalSqlString = SqlString + valuesSql;
        Database.ExecuteText(strDataBaseConnection, TotalSqlString);

        Result[0] = "Leave Apply Successfully";
        return Result;

    }
    #endregion
    #region Attendance Machine
    [WebMethod]
    [ScriptMethod(UseHttpGet = true, ResponseFormat = ResponseFormat.Json)]
    public string MarkManualAttendance(string loginname, string username, int Empid, string punchdate, string intime, string OutTime)
    {
        #region Self Local Declaration
        int i = 0;
        #endregion

        #region Date
        String[] inParts = null;

        inParts = intime.Split(':');

        if (intime.Length > 3)
        {
            intime = sReplicate((inParts[0].ToString()), 2) + (":") + sReplicate((inParts[1].ToString()), 2);
        }

        String[] outParts = null;

        outParts = OutTime.Split(':');

        if (OutTime.Length > 3)
        {
            OutTime = sReplicate((outParts[0].ToString()), 2) + (":") + sReplicate((outParts[1].ToString()), 2);
        }


        #endregion

        string strDataBaseConnection = "";
        if (loginname == "5550100000")
        {
            strDataBaseConnection = setcon();
        }
        else
        {
            strDataBaseConnection = setcon_Multiuser(loginname.Trim());
        }
        DataTable dt = Database.ExecuteTextDataTable(strDataBaseConnection, "Select CardNo,empcode from mst_employee Where Empid=" + Empid + "" + "");
        if (dt.Rows.Count > 0)
        {
            string cardnum = "";
            string paycode = "";
            string punchDayText = punchdate;
            cardnum= dt.Rows[i]["CardNo"].ToString();
            paycode = dt.Rows[i]["empcode"].ToString();
            if (intime.Length >4)
            {
                string punchDateTime = punchDayText + " " + intime.Trim();
                Database.ExecuteText(strDataBaseConnection, "INSERT INTO dbo.Tran_MachineRawPunch ([CardNo],[PunchDatetime],[P_Day],[ISManual],[PayCode])  " + "VALUES('" + EscapeSqlText(cardnum) + "', '" + EscapeSqlText(punchDateTime) + "','N','Y','" + EscapeSqlText(paycode) + "')");
            }

            if (OutTime.Length > 4)
            {
                string punchDateTime = punchDayText + " " + OutTime.Trim();
                Database.ExecuteText(strDataBaseConnection, "INSERT INTO dbo.Tran_MachineRawPunch ([CardNo],[PunchDatetime],[P_Day],[ISManual],[PayCode])  " + "VALUES('" + EscapeSqlText(cardnum) + "', '" + EscapeSqlText(punchDateTime) + "','N','Y','" + EscapeSqlText(paycode) + "')");
            }

            DateTime punchDay = DateTime.Parse(punchDayText);
            Process_Data.GenerateDutyRegisterforMonthFast(Empid, punchDay, punchDay, strDataBaseConnection, 0);


            DataTable SMSAPI = Database.ExecuteTextDataTable(strDataBaseConnection, "Select * from  Sms_Api");
            DataTable dt1 = Database.ExecuteTextDataTable(strDataBaseConnection, "Select * from mst_shift order by shiftcode");
            DataTable dtofftime = Database.ExecuteTextDataTable(strDataBaseConnection, "Select * from Mst_EmpOfficeTime");
            AttendanceCalculation.CalculateAttendanceFast(Empid, punchDay, punchDay, strDataBaseConnection, dt1, SMSAPI, 1, dtofftime);
        }

        return "Attendance Mark Successfully";

    }
    #endregion
    #region Department And Designation
    [WebMethod]
    [ScriptMethod(UseHttpGet = true, ResponseFormat = ResponseFormat.Json)]
    public string Insert_Department(string loginname, string username, string DepartmentName, string dept_Description)
    {
        string retu;
        string strDataBaseConnection = "";
        if (loginname == "5550100000")
        {
            strDataBaseConnection = setcon();
        }
        else
        {
            strDataBaseConnection = setcon_Multiuser(loginname.Trim());
        }
        try
        {
            if (Database.ExecuteTextDataTable(strDataBaseConnection, "Select Dept_name from mst_department  Where  Dept_name='" + EscapeSqlText(DepartmentName) + "'" + "").Rows.Count > 0)
            {
                retu = "This  Department Already Exist";
            }
            else
            {
                Database.ExecuteText(strDataBaseConnection, "Insert into mst_department (Dept_name,dept_Description) Values('" + EscapeSqlText(DepartmentName.ToString().Trim()) + "','" + EscapeSqlText(dept_Description) + "')" + "");

                DataTable chkre = Database.ExecuteTextDataTable(strDataBaseConnection, "select isnull(max(deptid),0) as user_dept_per from dbo.mst_department");
                if (chkre.Rows.Count > 0)
                {
                    if (chkre.Rows[0]["user_dept_per"].ToString() == "0")
                    {
                        string adminPermissionSql = "Update dbo.mst_user set Department_per=Department_per+','+convert(varchar(10),(select  isnull(max(deptid),0) from dbo.mst_department)) where user_id=1";
                        Database.ExecuteText(strDataBaseConnection, adminPermissionSql);
                        string userPermissionSql = "Update dbo.mst_user set Department_per=Department_per+','+convert(varchar(10),(select  isnull(max(deptid),0) from dbo.mst_department)) where user_login_id='" + EscapeSqlText(username) + "'";
                        Database.ExecuteText(strDataBaseConnection, userPermissionSql);

                    }

                    else
                    {

                        string adminPermissionSql = "Update dbo.mst_user set Department_per=Department_per+','+convert(varchar(10),(select Max(deptid) from dbo.mst_department)) where Parent_user_id=1";
                        Database.ExecuteText(strDataBaseConnection, adminPermissionSql);
                        string userPermissionSql = "Update dbo.mst_user set Department_per=Department_per+','+convert(varchar(10),(select Max(deptid) from dbo.mst_department)) where user_login_id='" + EscapeSqlText(username) + "'";
                        Database.ExecuteText(strDataBaseConnection, userPermissionSql);
                    }

                }
                retu = "New Department Saved";
            }
        }
        catch (Exception ex)
        {
            retu = ex.Message.ToString();
        }
        return retu;

    }

    [WebMethod]
    [ScriptMethod(UseHttpGet = true, ResponseFormat = ResponseFormat.Json)]
    public string Update_Department(string loginname, string username, string deptid, string DepartmentName, string Dept_Description)
    {
        string retu;
        string strDataBaseConnection = "";
        if (loginname == "5550100000")
        {
            strDataBaseConnection = setcon();
        }
        else
        {
            strDataBaseConnection = setcon_Multiuser(loginname.Trim());
        }
        try
        {

            Database.ExecuteText(strDataBaseConnection, "update  mst_department set Dept_name='" + EscapeSqlText(DepartmentName.ToString().Trim()) + "' , Dept_Description='" + EscapeSqlText(Dept_Description) + "' where deptid=" + ToSqlNumber(deptid) + "" + "");
            retu = " Department Successfully Update";
        }
        catch (Exception ex)
        {
            retu = ex.Message.ToString();
        }
        return retu;

    }

    [WebMethod]
    [ScriptMethod(UseHttpGet = true, ResponseFormat = ResponseFormat.Json)]
    public string Delete_Department(string loginname, string username, string deptid)
    {
        string retu;
        string strDataBaseConnection = "";
        if (loginname == "5550100000")
        {
            strDataBaseConnection = setcon();
        }
        else
        {
            strDataBaseConnection = setcon_Multiuser(loginname.Trim());
        }
        try
        {
            Database.ExecuteText(strDataBaseConnection, "delete from   mst_department    where deptid=" + ToSqlNumber(deptid) + "" + "");
            retu = " Department Delete Successfully";
        }
        catch (Exception ex)
        {
            retu = ex.Message.ToString();
        }
        return retu;

    }


    [WebMethod]
    [ScriptMethod(UseHttpGet = true, ResponseFormat = ResponseFormat.Json)]
    public string Delete_Designation(string loginname, string username, string DesigId)
    {
        string retu;
        string strDataBaseConnection = "";
        if (loginname == "5550100000")
        {
            strDataBaseConnection = setcon();
        }
        else
        {
            strDataBaseConnection = setcon_Multiuser(loginname.Trim());
        }
        try
        {
            Database.ExecuteText(strDataBaseConnection, "delete from   Mst_Designation    where DesigId=" + ToSqlNumber(DesigId) + "" + "");
            retu = " Designation Delete Successfully";
        }
        catch (Exception ex)
        {
            retu = ex.Message.ToString();
        }
        return retu;

    }

    [WebMethod]
    [ScriptMethod(UseHttpGet = true, ResponseFormat = ResponseFormat.Json)]
    public string Sms_Config(string loginname, string username, string S_API, string SenderID, string Uname, string pwd, string Active, string inSms, string OutSms, string AbsentSms, string instat, string OutStat, string AbsentStat, string andriodstate, string LateStat, string Latesms, string Smtp_Name, string Smtp_port, string Smtp_Email, string smtp_pwd)
    {
        string retu = "1";
        int ret = 0;
        string strDataBaseConnection = "";
        if (loginname == "5550100000")
        {
            strDataBaseConnection = setcon();
        }
        else
        {
            strDataBaseConnection = setcon_Multiuser(loginname.Trim());
        }
        DataTable dt = Database.ExecuteTextDataTable(strDataBaseConnection, "select user_login_id from mst_user   Where  user_login_id='" + EscapeSqlText(username.Trim()) + "'");
        if (dt.Rows.Count > 0)
        {
            ToSqlNumber(Active); ToSqlNumber(instat); ToSqlNumber(OutStat); ToSqlNumber(AbsentStat); ToSqlNumber(andriodstate); ToSqlNumber(LateStat);
            string replaceSmsApi = "SET XACT_ABORT ON; BEGIN TRAN; Delete from  SMS_API; ";
            try
            {
                ret = Database.ExecuteText(strDataBaseConnection, replaceSmsApi + "Insert INto SMS_API(S_API ,SenderID ,Uname ,pwd ,Active,inSms,OutSms,AbsentSms,instat,OutStat,AbsentStat,andriodstate,LateStat,Latesms, Smtp_Name,Smtp_port,Smtp_Email,smtp_pwd) Values ('" + EscapeSqlText(S_API.Trim()) + "','','',''," + ToSqlNumber(Active) + ",'" + EscapeSqlText(inSms.Trim()) + "','" + EscapeSqlText(OutSms.Trim()) + "','" + EscapeSqlText(AbsentSms.Trim()) + "'," + ToSqlNumber(instat) + "," + ToSqlNumber(OutStat) + "," + ToSqlNumber(AbsentStat) + "," + ToSqlNumber(andriodstate) + "," + ToSqlNumber(LateStat) + ",'" + EscapeSqlText(Latesms.Trim()) + "','" + EscapeSqlText(Smtp_Name.Trim()) + "','" + EscapeSqlText(Smtp_port.Trim()) + "','" + EscapeSqlText(Smtp_Email.Trim()) + "','" + EscapeSqlText(smtp_pwd.Trim()) + "'); COMMIT");

            }
            catch (Exception EX)
            {
                ret = Database.ExecuteText(strDataBaseConnection, replaceSmsApi + "Insert INto SMS_API(S_API ,SenderID ,Uname ,pwd ,Active,inSms,OutSms,AbsentSms,instat,OutStat,AbsentStat,andriodstate,LateStat,Latesms) Values('" + EscapeSqlText(S_API.Trim()) + "','','',''," + ToSqlNumber(Active) + ",'" + EscapeSqlText(inSms.Trim()) + "','" + EscapeSqlText(OutSms.Trim()) + "','" + EscapeSqlText(AbsentSms.Trim()) + "'," + ToSqlNumber(instat) + "," + ToSqlNumber(OutStat) + "," + ToSqlNumber(AbsentStat) + "," + ToSqlNumber(andriodstate) + "," + ToSqlNumber(LateStat) + ",'" + EscapeSqlText(Latesms.Trim()) + "'); COMMIT");
            }

        }
        if (ret > 0)
        {
            retu = "Sms configure setting save successfully";
        }
        else
        {
            retu = "Try again later";

        }
        return retu;
    }
    #endregion

#if LEFT_OUT // the same helper is built from Android_New.ProfileAndDailyReports.cs
    private static string EscapeSqlText(string value)
    {
        return value == null ? "" : value.Replace("'", "''");
    }
#endif

    private static string ToSqlNumber(string value)
    {
        decimal number;
        if (!decimal.TryParse(value, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out number))
        {
            throw new FormatException("Invalid numeric value.");
        }
        return number.ToString(System.Globalization.CultureInfo.InvariantCulture);
    }
}
