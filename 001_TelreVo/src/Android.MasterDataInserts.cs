/*
 * Exposes JSON-over-GET web methods that an Android client calls to record manual attendance
 * punches, to create or update master data (departments, designations, companies, branches with
 * geo points, shifts, office-time policies, employees) and to store or read the SMS/SMTP settings
 * row. Each web method picks a connection string: one fixed loginname value goes to setcon(), and
 * any other goes to setcon_Multiuser with the trimmed loginname, so the caller's login decides
 * which database is touched. Most SQL runs through the private QueryTable and ExecuteCommand
 * helpers, which open a fresh connection per call and take SqlParameter arrays; the rest goes
 * through the Database and TelreVo.BusinessObject helpers. Company and branch inserts also append
 * the new id to the permission list of user_id 1. Attendance and employee inserts finish by
 * calling Process_Data.GenerateDutyRegisterforMonthFast for the affected day.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.Security;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using System.IO;
using System.Data.Sql;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Web.Services;
using System.Web.Configuration;
using System.Configuration;
using System.Data;
using System.Net.Mail;
using System.Net.Mime;

public partial class Android : System.Web.Services.WebService
{
    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public string[] MarkManualAttendance(string loginname, string username,  string Empname, string punchdate, string intime, string OutTime)

    {
        string[] s = new string[1];
        int i = 0;




        string[] sSplitDate = null;
        string[] sEmpname = null;
        // Only the part before the first ':' is used as the employee code, so an input of
        // "code:name" and a bare "code" both work.
        sEmpname = Empname.Split(':');

        sSplitDate = punchdate.Split('/');



        string[] inParts = null;
        inParts = intime.Split(':');

        // Values of three characters or fewer are left as they are and are then skipped by the
        // Length > 4 insert check below. Longer values are rebuilt from the first two colon parts
        // only, so any seconds part is dropped.
        if (intime.Length > 3)
        {
            intime = sReplicate(inParts[0].ToString(), 2) + ":" + sReplicate(inParts[1].ToString(), 2);

        }


        string[] outParts = null;
        outParts = OutTime.Split(':');

        // Same normalisation as for intime; an empty OutTime records only the in punch.
        if (OutTime.Length > 3)
        {
            OutTime = sReplicate(outParts[0].ToString(), 2) + ":" + sReplicate(outParts[1].ToString(), 2);

        }


        punchdate = sReplicate(sSplitDate[0].ToString(), 2) + "/" + sReplicate(sSplitDate[1].ToString(), 2) + "/" + sSplitDate[2].ToString();

        punchdate = punchdate.Substring(3, 2) + "/" + punchdate.Substring(0, 2) + "/" + punchdate.Substring(6, 4);


        string sdocSQLconnection = "";
        // The same connection selection appears in every web method below. One exact loginname
        // value uses the default connection, and any other value is resolved per tenant.
        if (loginname == "5550100100")
        {
            sdocSQLconnection = setcon();
        }
        else
        {
            sdocSQLconnection = setcon_Multiuser(loginname.Trim());
        }

        System.Data.DataTable dtempdetails = QueryTable(sdocSQLconnection, "Select CardNo,empcode,Empid from mst_employee Where empcode=@EmpCode",
            new SqlParameter("@EmpCode", sEmpname[0].ToString().Trim()));


        // With no matching employee, nothing is inserted or recalculated, but the method still
        // reports success.
        if (dtempdetails.Rows.Count > 0)
        {

            string sCardno = "", spaycode = "", sPunchDate = punchdate;

            // Row index i is 0, so if several employees shared a code, only the first returned row
            // would be used.
            sCardno = dtempdetails.Rows[i]["CardNo"].ToString();
            spaycode = dtempdetails.Rows[i]["empcode"].ToString();









            // The combined punch datetime is passed as a string, so SQL Server converts the
            // month-first text built above. 'N' and 'Y' are written as fixed P_Day and ISManual
            // values for every manual punch.
            if (intime.Length > 4)
            {
                string sIndate = sPunchDate + " " + intime.Trim();

                ExecuteCommand(sdocSQLconnection, "INSERT INTO dbo.Tran_MachineRawPunch ([CardNo],[PunchDatetime],[P_Day],[ISManual],[PayCode]) " +
                    " VALUES(@CardNo, @PunchDatetime,'N','Y',@PayCode)",
                    new SqlParameter("@CardNo", sCardno),
                    new SqlParameter("@PunchDatetime", sIndate),
                    new SqlParameter("@PayCode", spaycode));
            }

            if (OutTime.Length > 4)
            {
                string sOuttime = sPunchDate + " " + OutTime.Trim();

                ExecuteCommand(sdocSQLconnection, "INSERT INTO dbo.Tran_MachineRawPunch ([CardNo],[PunchDatetime],[P_Day],[ISManual],[PayCode]) " +
                          " VALUES(@CardNo, @PunchDatetime,'N','Y',@PayCode)",
                          new SqlParameter("@CardNo", sCardno),
                          new SqlParameter("@PunchDatetime", sOuttime),
                          new SqlParameter("@PayCode", spaycode));
            }
            // The start and end of the range are the same date, so both the duty register and the
            // attendance calculation cover only the punched day.
            DateTime currentDate = DateTime.Parse(sPunchDate);




            Process_Data.GenerateDutyRegisterforMonthFast(int.Parse(dtempdetails.Rows[i]["Empid"].ToString()), currentDate, currentDate, sdocSQLconnection, 0);


            // The SMS settings, every shift ordered by code and every office-time policy are
            // loaded in full and handed to CalculateAttendanceFast along with the employee id.
            System.Data.DataTable dtSMS = Database.ExecuteTextDataTable(sdocSQLconnection, "Select * from  Sms_Api");

            System.Data.DataTable shifts = Database.ExecuteTextDataTable(sdocSQLconnection, "Select * from mst_shift order by shiftcode");

            System.Data.DataTable dtOfficetime = Database.ExecuteTextDataTable(sdocSQLconnection, "Select * from Mst_EmpOfficeTime");


            AttendanceCalculation.CalculateAttendanceFast(int.Parse(dtempdetails.Rows[i]["Empid"].ToString()), currentDate, currentDate, sdocSQLconnection, shifts, dtSMS, 1, dtOfficetime);


        }




        s[0] = "Attendance Mark Successfully";

        return s;


    }
    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public string[] Insert_Department(string loginname, string username, string Department)
    {
        string[] s = new string[1];

        string sdocSQLconnection = "";
        if (loginname == "5550100100")
        {
            sdocSQLconnection = setcon();
        }
        else
        {
            sdocSQLconnection = setcon_Multiuser(loginname.Trim());
        }


        // The duplicate check uses the name as received, while the insert stores it trimmed.
        if ((QueryTable(sdocSQLconnection, "Select * from mst_department  Where  Dept_name=@DeptName", new SqlParameter("@DeptName", Department)).Rows.Count > 0))
        {

            s[0] = "This  Department Already Exist";
        }
        else
        {
            // The return value of ExecuteCommand is not inspected, so the success text is returned
            // whenever no exception occurs.
            ExecuteCommand(sdocSQLconnection, "Insert into mst_department (Dept_name) Values(@DeptName)", new SqlParameter("@DeptName", Department.ToString().Trim()));


            s[0] = "New Department Saved";

        }

        return s;
    }

    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public string Sms_Config(string loginname, string username, string S_API, string SenderID, string Uname, string pwd, string Active
      , string inSms, string OutSms, string AbsentSms, string instat, string OutStat, string AbsentStat, string andriodstate, string LateStat, string Latesms
     , string Smtp_Name, string Smtp_port, string Smtp_Email, string smtp_pwd)
    {
        // The string "1" is always replaced below. The outcome depends on i, the row count
        // returned by the replace statement, which stays 0 when the username is not found.
        string s = "1";
        int i = 0;
        string sdocSQLconnection = "";
        if (loginname == "5550100100")
        {
            sdocSQLconnection = setcon();
        }
        else
        {
            sdocSQLconnection = setcon_Multiuser(loginname.Trim());
        }


        // Settings are written only when username exists in mst_user; an unknown user gets "Try
        // again later".
        if ((QueryTable(sdocSQLconnection, "select user_login_id from mst_user   Where  user_login_id=@UserLoginId", new SqlParameter("@UserLoginId", username.Trim())).Rows.Count > 0))
        {
            // Every non-empty status flag must parse as an int, or int.Parse throws here, before
            // any delete runs, so malformed input leaves the existing settings row in place.
            foreach (string v in new[] { Active, instat, OutStat, AbsentStat, andriodstate, LateStat }) if (v != null && v.Trim() != "") int.Parse(v);
            // The table is emptied and refilled in a single batch. With XACT_ABORT ON, a runtime
            // error rolls back the whole transaction, so the delete never stands on its own and
            // SMS_API keeps at most the single row inserted here.
            string replaceSmsApi = "SET XACT_ABORT ON; BEGIN TRAN; Delete from  SMS_API; ";
            try
            {

                // SenderID, Uname and pwd are written as empty strings regardless of input.
                // ExecuteNonQuery returns the rows affected by the delete and the insert together,
                // which is why any positive value counts as success.
                i = ExecuteCommand(sdocSQLconnection, replaceSmsApi + "Insert INto SMS_API(S_API ,SenderID ,Uname ,pwd ,Active,inSms,OutSms,AbsentSms,instat,OutStat,AbsentStat,andriodstate,LateStat,Latesms, Smtp_Name,Smtp_port,Smtp_Email,smtp_pwd) Values (@S_API,'','','',@Active,@inSms,@OutSms,@AbsentSms,@instat,@OutStat,@AbsentStat,@andriodstate,@LateStat,@Latesms,@Smtp_Name,@Smtp_port,@Smtp_Email,@smtp_pwd); COMMIT",
                    new SqlParameter("@S_API", S_API.Trim()),
                    new SqlParameter("@Active", Active),
                    new SqlParameter("@inSms", inSms.Trim()),
                    new SqlParameter("@OutSms", OutSms.Trim()),
                    new SqlParameter("@AbsentSms", AbsentSms.Trim()),
                    new SqlParameter("@instat", instat),
                    new SqlParameter("@OutStat", OutStat),
                    new SqlParameter("@AbsentStat", AbsentStat),
                    new SqlParameter("@andriodstate", andriodstate),
                    new SqlParameter("@LateStat", LateStat),
                    new SqlParameter("@Latesms", Latesms.Trim()),
                    new SqlParameter("@Smtp_Name", Smtp_Name.Trim()),
                    new SqlParameter("@Smtp_port", Smtp_port.Trim()),
                    new SqlParameter("@Smtp_Email", Smtp_Email.Trim()),
                    new SqlParameter("@smtp_pwd", smtp_pwd.Trim()));
            }
            catch (Exception sq)
            {

                // If the full statement throws for any reason, the same replacement is retried
                // without the four Smtp columns. A failure here propagates to the caller.
                i = ExecuteCommand(sdocSQLconnection, replaceSmsApi + "Insert INto SMS_API(S_API ,SenderID ,Uname ,pwd ,Active,inSms,OutSms,AbsentSms,instat,OutStat,AbsentStat,andriodstate,LateStat,Latesms) Values(@S_API,'','','',@Active,@inSms,@OutSms,@AbsentSms,@instat,@OutStat,@AbsentStat,@andriodstate,@LateStat,@Latesms); COMMIT",
                    new SqlParameter("@S_API", S_API.Trim()),
                    new SqlParameter("@Active", Active),
                    new SqlParameter("@inSms", inSms.Trim()),
                    new SqlParameter("@OutSms", OutSms.Trim()),
                    new SqlParameter("@AbsentSms", AbsentSms.Trim()),
                    new SqlParameter("@instat", instat),
                    new SqlParameter("@OutStat", OutStat),
                    new SqlParameter("@AbsentStat", AbsentStat),
                    new SqlParameter("@andriodstate", andriodstate),
                    new SqlParameter("@LateStat", LateStat),
                    new SqlParameter("@Latesms", Latesms.Trim()));


            }
        }

        if (i > 0)
        {
            s = "Sms configure setting save successfully";
        }
        else
        {
            s = "Try again later";
        }

        return s;
    }


    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public string GetSms_Config(string loginname, string username)
    {
        // Returns the SMS_API table serialised as XML, not as a JSON object.
        string s = "";


        System.Data.DataTable dtalldetails = null;
        string sdocSQLconnection = "";
        if (loginname == "5550100100")
        {
            sdocSQLconnection = setcon();
        }
        else
        {
            sdocSQLconnection = setcon_Multiuser(loginname.Trim());
        }

        if ((QueryTable(sdocSQLconnection, "select user_login_id from mst_user   Where  user_login_id=@UserLoginId", new SqlParameter("@UserLoginId", username.Trim())).Rows.Count > 0))
        {
            // A failing select is swallowed, so an error and an unknown user both produce the
            // empty table below.
            try
            {
                dtalldetails = Database.ExecuteTextDataTable(sdocSQLconnection, "select * from SMS_API");

            }
            catch (Exception er)
            {

            }






        }

        if (dtalldetails == null)
        {
            dtalldetails = new System.Data.DataTable();
        }

        // WriteXml requires a table name, and this name becomes the element name for each row in
        // the output.
        dtalldetails.TableName = "SmsTable";


        using (System.IO.TextWriter streamWriter = new StringWriter())
        {

            // For an empty table without a schema, the output is just an empty root element.
            dtalldetails.WriteXml(streamWriter);
            s = streamWriter.ToString();
        }

        return s;




    }




    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public string[] Insert_Designation(string loginname, string username, string Designation)
    {
        string[] s = new string[1];
        string sdocSQLconnection = "";
        if (loginname == "5550100100")
        {
            sdocSQLconnection = setcon();
        }
        else
        {
            sdocSQLconnection = setcon_Multiuser(loginname.Trim());
        }


        // As with departments, the existence check uses the untrimmed name and the insert uses the
        // trimmed one.
        if ((QueryTable(sdocSQLconnection, "Select * from mst_designation  Where  Desig_name=@DesigName", new SqlParameter("@DesigName", Designation)).Rows.Count > 0))
        {

            s[0] = "This  Designation Already Exist";
        }
        else
        {
            ExecuteCommand(sdocSQLconnection, "Insert into mst_designation (Desig_name) Values(@DesigName)", new SqlParameter("@DesigName", Designation.ToString().Trim()));


            s[0] = "New Designation Saved";

        }

        return s;
    }

    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public string[] Insert_Company(string loginname, string username, string CompanyNAme, string addresss, string Phoneno)
    {
        string[] s = new string[1];

        DataTable dt = null;
        string sdocSQLconnection = "";
        if (loginname == "5550100100")
        {
            sdocSQLconnection = setcon();
        }
        else
        {
            sdocSQLconnection = setcon_Multiuser(loginname.Trim());
        }

        int iResult = 0;

        // The current maximum companyId is read before the insert, so a value of 0 means the table
        // held no companies and decides below whether a comma separator is needed.
        dt = Database.ExecuteTextDataTable(sdocSQLconnection, "select isnull(Max(companyId),0)as companyId from dbo.mst_company");

        QueryTable(sdocSQLconnection, "Select * from Mst_COmpany   Where CompanyName=@CompanyName", new SqlParameter("@CompanyName", CompanyNAme.Trim()));


        // This message is overwritten by the iResult branch further down.
        s[0] = "Message: This Record Alaready Exist";




        // Only name, address and phone come from the caller; every other column receives an empty
        // string or zero.
        TelreVo.BusinessObject.InsertMst_Company_Android(sdocSQLconnection
                 , CompanyNAme,
                    "",
                    addresss,
                    Phoneno,
                    "",
                    "", "", "", "", "", "",
                   decimal.Parse("0")
                   , decimal.Parse("0")
                   , decimal.Parse("0")
                  , ""
                 , ""
                 , ""
                 , ""

                   , ""
                   , ""
                 , ""
                 , ""
                   , ""
                 , ""
                 , ""
                 , ""
                   , ""
                 , ""
                   , ""
                 , ""
                 , ""
                 , ""
                 , ""
                 , ""
                , decimal.Parse("0"));



        if (dt.Rows.Count > 0)
        {

            // The first company is appended without a separator, and later ones with a leading
            // comma. For example, company_per "1,2" becomes "1,2,3" when the new maximum id is 3.
            // The id is read back through Max(companyId) after the insert.
            if (dt.Rows[0]["companyId"].ToString() == "0")
            {
                string companyPermissionSql = "Update dbo.mst_user set company_per=company_per+convert(varchar(2),(select Max(companyId) from dbo.mst_company)) where user_id=1";
                Database.ExecuteTextDataTable(sdocSQLconnection, companyPermissionSql);
            }
            else
            {
                string companyPermissionSql = "Update dbo.mst_user set company_per=company_per+','+convert(varchar(2),(select Max(companyId) from dbo.mst_company)) where user_id=1";
                Database.ExecuteTextDataTable(sdocSQLconnection, companyPermissionSql);
            }

        }
        // iResult is not reassigned in this method, so the final else sets the saved message.
        if (iResult == 1)
        {
            s[0] = "Message: This Record Alaready Exist";
        }
        else if (iResult == 9)
        {
            s[0] = "Message: Error In Executing Query";
        }
        else
        {
            s[0] = "Message: Your Record Successfully Saved";
        }


        return s;
    }

    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public string[] Select_All_Company(string loginname, string username)
    {
        // The returned array holds the count in s[0] followed by the names. For example, two
        // permitted companies give ["2", "A", "B"].
        string[] s;



        string sdocSQLconnection = "";
        if (loginname == "5550100100")
        {
            sdocSQLconnection = setcon();
        }
        else
        {
            sdocSQLconnection = setcon_Multiuser(loginname.Trim());
        }


        string sBranch_per = "";


        DataTable dtCompany;
        System.Data.DataTable dttemp = QueryTable(sdocSQLconnection, "Select Branch_per,Department_per,Company_per from Mst_User Where user_Login_Id=@UserLoginId", new SqlParameter("@UserLoginId", username));
        if (dttemp.Rows.Count > 0)
        {
            string sTRCID = "";
            // Company_per is a comma-separated id list, as built by Insert_Company and used
            // directly in the IN clause below. A missing user or an empty list falls back to "0".
            if (dttemp.Rows[0]["Company_per"].ToString().Trim() != "")
            {
                sBranch_per = dttemp.Rows[0]["Company_per"].ToString().Trim();
                string temptrcid = sTRCID.Length.ToString();
                if (sBranch_per.Length == 0)
                {
                    sBranch_per = "0";
                }
            }
            else
            {
                sBranch_per = "0";
            }

        }
        else
        {
            sBranch_per = "0";
        }

        // The permission string is spliced into the SQL text, so its contents must be a valid
        // comma-separated list of ids for the query to run.
        dtCompany = Database.ExecuteTextDataTable(sdocSQLconnection, "Select * from  Mst_Company  Where CompanyID in(" + sBranch_per + ") ");
        s = new string[dtCompany.Rows.Count + 1];
        s[0] = dtCompany.Rows.Count.ToString();
        for (int x = 0; x <= dtCompany.Rows.Count - 1; x++)
        {
            s[x + 1] = dtCompany.Rows[x]["Companyname"].ToString();

        }





        return s;
    }
    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public string[] Insert_Branch(string loginname, string username, string CompanyNAme, string BranchName, string BranchAddress, string lat, string log, string Arera, string chk1, string chk2, string chk3, string chk4, string chk5, string lat2, string log2, string lat3, string log3
    , string lat4, string log4, string lat5, string log5)
    {
        string[] s = new string[1];


        string sdocSQLconnection = "";
        if (loginname == "5550100100")
        {
            sdocSQLconnection = setcon();
        }
        else
        {
            sdocSQLconnection = setcon_Multiuser(loginname.Trim());
        }


        // A branch name that already exists stops the insert before the company is looked up.
        if ((QueryTable(sdocSQLconnection, "Select BranchId from Mst_branch  where Branch_Name=@BranchName", new SqlParameter("@BranchName", BranchName.Trim())).Rows.Count > 0))
        {
            s[0] = "this Branch Already Exist";
        }
        else
        {


            DataTable dtCompany = QueryTable(sdocSQLconnection, "Select CompanyId from mst_company  where companyname=@CompanyName", new SqlParameter("@CompanyName", CompanyNAme.Trim()));

            // The company must already exist by exact trimmed name; otherwise nothing is written
            // and "Create Company First" is returned.
            if (dtCompany.Rows.Count > 0)
            {
                // The maximum BranchId is read before the insert so that a value of 0 identifies
                // the first branch, which is appended to Branch_per without a comma.
                DataTable dt = Database.ExecuteTextDataTable(sdocSQLconnection, "select isnull(max(BranchId),0) as branchid from dbo.mst_Branch");
                // The company id is passed in two argument positions. iResult is not checked, and
                // the method returns "Inserted" once this call completes without throwing.
                int iResult = TelreVo.BusinessObject.InsertMst_Branchandroid(BranchName, BranchAddress, "", "", int.Parse(dtCompany.Rows[0]["CompanyId"].ToString()), int.Parse(dtCompany.Rows[0]["CompanyId"].ToString()), sdocSQLconnection);

                try
                {
                    // Geo points and check flags are written by a second update keyed on the
                    // untrimmed branch name. Any error here is swallowed, so the branch row can
                    // exist without these values.
                    ExecuteCommand(sdocSQLconnection, "update   mst_branch set   lat =@lat,log=@log,Arera=@Arera,chk1=@chk1, chk2=@chk2,chk3=@chk3,chk4=@chk4,chk5=@chk5,lat2=@lat2, log2=@log2, lat3=@lat3, log3=@log3, lat4=@lat4, log4 =@log4 ,lat5=@lat5, log5=@log5  where branch_name=@BranchName",
                        new SqlParameter("@lat", lat), new SqlParameter("@log", log), new SqlParameter("@Arera", Arera),
                        new SqlParameter("@chk1", chk1), new SqlParameter("@chk2", chk2), new SqlParameter("@chk3", chk3),
                        new SqlParameter("@chk4", chk4), new SqlParameter("@chk5", chk5),
                        new SqlParameter("@lat2", lat2), new SqlParameter("@log2", log2),
                        new SqlParameter("@lat3", lat3), new SqlParameter("@log3", log3),
                        new SqlParameter("@lat4", lat4), new SqlParameter("@log4", log4),
                        new SqlParameter("@lat5", lat5), new SqlParameter("@log5", log5),
                        new SqlParameter("@BranchName", BranchName));
                }
                catch (Exception et)
                {

                }

                if (dt.Rows.Count > 0)
                {
                    // Appends the new branch id to the Branch_per list of user_id 1, using the
                    // same comma rule as company permissions.
                    if (dt.Rows[0]["BranchId"].ToString() == "0")
                    {
                        string branchPermissionSql = "Update dbo.mst_user set Branch_per=Branch_per+convert(varchar(2),(select Max(BranchId) from dbo.Mst_Branch)) where user_id=1";
                        Database.ExecuteText(sdocSQLconnection, branchPermissionSql);
                    }
                    else
                    {

                        string branchPermissionSql = "Update dbo.mst_user set Branch_per=Branch_per+','+convert(varchar(2),(select Max(BranchId) from dbo.Mst_Branch)) where user_id=1";
                        Database.ExecuteText(sdocSQLconnection, branchPermissionSql);
                    }
                }
                s[0] = "Inserted";
            }
            else
            {
                s[0] = "Create Company First";
            }

        }


        return s;
    }
    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public string[] update_Branch(string loginname, string username, string BranchName, string BranchAddress, string lat, string log, string Arera, string chk1, string chk2, string chk3, string chk4, string chk5, string lat2, string log2, string lat3, string log3
  , string lat4, string log4, string lat5, string log5)
    {
        string[] s = new string[1];


        BranchAddress = BranchAddress.Replace(",", " ");

        string sdocSQLconnection = "";
        if (loginname == "5550100100")
        {
            sdocSQLconnection = setcon();
        }
        else
        {
            sdocSQLconnection = setcon_Multiuser(loginname.Trim());
        }


        // Normalises a degrees-minutes-seconds string into digits and dots. For example, 12° 58'
        // 10" loses its apostrophes, then its spaces becoming 12°5810", the degree sign turns into
        // a dot, and the trailing-quote step leaves 12.5810.
        lat = lat.Replace("'", "");
        lat = lat.Replace(" ", "");
        lat = lat.Replace("°", ".");

        // Only lat has doubled double quotes removed; log goes straight to the single-quote check.
        lat = lat.Replace("\"\"", "");


        try
        { 
        // When a double quote is present anywhere, the last character is dropped, whatever it is.
        // This relies on the quote being the final character, as in seconds notation.
        if (lat.Contains('"'))
        {
            lat = lat.Remove(lat.Length - 1);
        }
        }
        catch (Exception er)
        {
        }



        // Same clean-up as lat. The other four coordinate pairs are stored exactly as sent.
        log = log.Replace("'", "");
        log = log.Replace(" ", "");
        log = log.Replace("°", ".");

        try
        {
            if (log.Contains('"'))
            {
                log = log.Remove(log.Length - 1);
            }
        }
        catch(Exception fg)
        {
           
        }
        try
        {
            // The row is matched on the trimmed branch name. "updated" is returned even when no
            // row matches, because the affected-row count is ignored.
            ExecuteCommand(sdocSQLconnection, "update   Mst_branch  set   lat=@lat,log=@log,Arera=@Arera,chk1=@chk1, chk2=@chk2,chk3=@chk3,chk4=@chk4,chk5=@chk5,lat2=@lat2, log2=@log2, lat3=@lat3, log3=@log3, lat4=@lat4, log4 =@log4 ,lat5=@lat5, log5=@log5 where Branch_name=@BranchName ",
                new SqlParameter("@lat", lat), new SqlParameter("@log", log), new SqlParameter("@Arera", Arera),
                new SqlParameter("@chk1", chk1), new SqlParameter("@chk2", chk2), new SqlParameter("@chk3", chk3),
                new SqlParameter("@chk4", chk4), new SqlParameter("@chk5", chk5),
                new SqlParameter("@lat2", lat2), new SqlParameter("@log2", log2),
                new SqlParameter("@lat3", lat3), new SqlParameter("@log3", log3),
                new SqlParameter("@lat4", lat4), new SqlParameter("@log4", log4),
                new SqlParameter("@lat5", lat5), new SqlParameter("@log5", log5),
                new SqlParameter("@BranchName", BranchName.Trim()));
            s[0] = "updated";
        }
        catch (Exception er)
        {
            s[0] = "Error Try Again";
        }

        return s;
    }


    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public string[] Insert_Shift(string loginname, string username, string Shiftcode, string Starttime, string Endtime, string Duration)
    {
        string[] s = new string[1];
        // Times are turned into decimals by replacing ':' with '.', so "09:30" becomes 9.30.
        decimal sStartTime = System.Convert.ToDecimal(Starttime.ToString().Replace(':', '.'));
        decimal _Endtime = System.Convert.ToDecimal(Endtime.ToString().Replace(':', '.'));
        // The duration is a plain decimal difference, not a minute count. For example, 18:00 minus
        // 09:30 gives 8.70, and a shift crossing midnight such as 22:00 to 06:00 gives -16.00.
        decimal sShiftDuration = _Endtime - sStartTime;


        decimal BreakL1 = new decimal(0.0);
        decimal BreakL2 = new decimal(0.0);
        decimal BreakL3 = new decimal(0.0);
        decimal BreakL4 = new decimal(0.0);
        decimal LunchLoss = new decimal(0.0);
        decimal Punch_Value = new decimal(0.0);

        string sdocSQLconnection = "";
        if (loginname == "5550100100")
        {
            sdocSQLconnection = setcon();
        }
        else
        {
            sdocSQLconnection = setcon_Multiuser(loginname.Trim());
        }



        // Shiftcode fills two argument positions. All break, lunch-loss and punch values are zero,
        // and the literal 1 is passed alongside them.
        TelreVo.BusinessObject.InsertMst_Shift(Shiftcode, Shiftcode, sStartTime,
         _Endtime, sShiftDuration,
         BreakL1, BreakL2, BreakL3, BreakL4, LunchLoss, Punch_Value, 1, sdocSQLconnection);

        DataTable dtShiftId = Database.ExecuteTextDataTable(sdocSQLconnection, "Select Max(ShiftId) as ShiftId  from mst_shift");



        s[0] = "Inserted";




        return s;
    }

    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public string[] Insert_OfficeTimePolicy(string loginname, string username, string PolicyName, string LateArrival, string EarlyDept, string MaxworkingHrs, string PresentHRs, string HalfDayhrs, string ShortDayHrs)
    {
        // Colons become dots, so "00:15" is stored as "00.15", matching the decimal style used for
        // shift times.
        LateArrival = LateArrival.Replace(":", ".");
        EarlyDept = EarlyDept.Replace(":", ".");
        MaxworkingHrs = MaxworkingHrs.Replace(":", ".");
        PresentHRs = PresentHRs.Replace(":", ".");
        HalfDayhrs = HalfDayhrs.Replace(":", ".");
        ShortDayHrs = ShortDayHrs.Replace(":", ".");


        string[] s = new string[1];

        string sdocSQLconnection = "";
        if (loginname == "5550100100")
        {
            sdocSQLconnection = setcon();
        }
        else
        {
            sdocSQLconnection = setcon_Multiuser(loginname.Trim());
        }

        string sClientFieldCaption = "Insert into dbo.Mst_EmpOfficeTime(OfficeTimePolicyName,LateHour,EarlyHour,DayMaxworkHour,PresentDuration,HalfDayWorkHour,HalfDayAbsentHour,RoundClock,TimeLoss,HalfDay,ShortLeave,OverStay,OverTime,OTRate,RequiredPunch,SinglePunchValue,By_User,LateSettingEnable,NoOfLateInAMonth,MarkifLate,LateTime,EnableShowLunchAsOt,ShowLunchAsOtTime,LateArrival,Showforlate,EarlyDept,Showforealry ) ";
        // Values bind to the columns listed on the line above strictly by position. The first
        // eight come from the caller, with HalfDayhrs used twice, and the remaining 19 are fixed
        // defaults. Adding a column therefore means adding a value at the same index.
        string sClientFieldCaptions = " Values(@PolicyName,@LateArrival,@EarlyDept,@MaxworkingHrs,@PresentHRs,@HalfDayhrs,@HalfDayhrs,@ShortDayHrs,1,1,1,1,1,0,5,2,1,0,0,'P/2','CutDays', 0,'00:00','00:00',0,'00:00',0)";



        ExecuteCommand(sdocSQLconnection, sClientFieldCaption + sClientFieldCaptions,
            new SqlParameter("@PolicyName", PolicyName),
            new SqlParameter("@LateArrival", LateArrival),
            new SqlParameter("@EarlyDept", EarlyDept),
            new SqlParameter("@MaxworkingHrs", MaxworkingHrs),
            new SqlParameter("@PresentHRs", PresentHRs),
            new SqlParameter("@HalfDayhrs", HalfDayhrs),
            new SqlParameter("@ShortDayHrs", ShortDayHrs));







        s[0] = "Inserted";




        return s;





    }

    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public string[] Insert_Employee(string loginname, string username, string Empcode, string Cardno, string Employeename, string Company, string Branch, string Department, string Designation, string Shift, string OfficeTimePolicy, string allownotification, int ActiveGeo,string branch_access)
    {

        int iDeptid = 0, iDesigid = 0, iBranchid = 0, COmpanyid = 0, OtimePolicid = 0;
        string[] s = new string[1];
        s[0] = "insert";

        string sdocSQLconnection = "";
        if (loginname == "5550100100")
        {
            sdocSQLconnection = setcon();
        }
        else
        {
            sdocSQLconnection = setcon_Multiuser(loginname.Trim());

            // The limit applies only to non-default logins, and only when the showpricelist entry
            // is "1". It is looked up in the separate SqlConnFkWeb database by Domain = loginname.
            if (ConfigurationManager.ConnectionStrings["showpricelist"].ConnectionString.Trim() == "1")
            {
                DataTable dtDateT = QueryTable(ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString, "Select convert(char(10),On_Date,101) as OnDate,Account_type,users from User_Info where  Domain=@Domain", new SqlParameter("@Domain", loginname));
                if (dtDateT.Rows.Count > 0)
                {
                    // The count includes every employee row. For example, a limit of 10 with 10
                    // existing rows refuses the eleventh employee.
                    if (int.Parse(dtDateT.Rows[0]["users"].ToString()) <= Database.ExecuteTextDataTable(sdocSQLconnection, "Select Empid as totalEmployee from dbo.mst_employee").Rows.Count)
                    {
                        s[0] = "Sorry you cant add More employee need to upgrade your Account";
                        return s;
                    }
                }
            }
        }

        // A duplicate on either the employee code or the card number stops the insert. The card
        // number is compared after sReplicate(Cardno, 8), the same form that is stored.
        if (QueryTable(sdocSQLconnection, "select 1 from dbo.mst_employee  Where (empcode=@EmpCode or  cardno=@CardNo) ",
            new SqlParameter("@EmpCode", Empcode),
            new SqlParameter("@CardNo", sReplicate(Cardno, 8))).Rows.Count > 0)
        {
            s[0] = "Already exists";

            return s;
        }




        // This connection is shared by the reader lookups and by the insert below, and is closed
        // after the insert block.
        SqlConnection conn = new SqlConnection(sdocSQLconnection);

        conn.Open();

        SqlCommand deptCommand = new SqlCommand("Select * from dbo.Mst_Department where Dept_Name=@DeptName", conn);
        deptCommand.Parameters.AddWithValue("@DeptName", Department.Trim());
        SqlDataReader deptReader;
        deptReader = null;
        deptReader = deptCommand.ExecuteReader();
        // A department name that is not found leaves the id at 0; designation and branch lookups
        // below behave the same way.
        if (deptReader.Read())
        {
            iDeptid = System.Convert.ToInt32(deptReader["Deptid"].ToString());
        }

        SqlCommand desigCommand = new SqlCommand("Select * from dbo.Mst_Designation where Desig_name=@DesigName", conn);
        desigCommand.Parameters.AddWithValue("@DesigName", Designation.Trim());
        SqlDataReader desigReader;
        desigReader = null;
        desigReader = desigCommand.ExecuteReader();
        if (desigReader.Read())
        {
            iDesigid = System.Convert.ToInt32(desigReader["Desigid"].ToString());
        }


        // branch_access arrives as a comma list of names, optionally single-quoted, and is
        // replaced by the matching branch ids. For example, 'North','South' becomes parameters
        // @Branch0 and @Branch1, which might resolve to ids "3,5".
        List<string> branchNames = SplitNameList(branch_access);
        List<SqlParameter> branchParameters = new List<SqlParameter>();
        for (int b = 0; b < branchNames.Count; b++)
        {
            branchParameters.Add(new SqlParameter("@Branch" + b, branchNames[b]));
        }
        // With no names, the clause becomes in(NULL), which matches no rows, so branch_access
        // falls back to "0".
        string branchList = branchParameters.Count > 0 ? string.Join(",", branchParameters.Select(p => p.ParameterName)) : "NULL";
        DataTable dtBranchAccess = QueryTable(sdocSQLconnection, "select branchid from  mst_branch where  branch_name in(" + branchList + ")", branchParameters.ToArray());
        string strBranchAccess = "";
        if (dtBranchAccess.Rows.Count > 0)
        {
            for (int i = 0; i <= dtBranchAccess.Rows.Count - 1; ++i)
            {
                strBranchAccess = strBranchAccess + dtBranchAccess.Rows[i]["branchid"].ToString() + ",";
            }

            if (strBranchAccess.Length > 0)
            {
                branch_access = strBranchAccess.Remove(strBranchAccess.Length - 1);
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









        SqlCommand branchCommand = new SqlCommand("select Branchid from dbo.mst_Branch where Branch_name=@BranchName", conn);
        branchCommand.Parameters.AddWithValue("@BranchName", Branch.Trim());
        SqlDataReader branchReader;
        branchReader = null;
        branchReader = branchCommand.ExecuteReader();
        if (branchReader.Read())
        {
            iBranchid = System.Convert.ToInt32(branchReader["Branchid"].ToString());
        }

        SqlCommand companyCommand = new SqlCommand("select CompanyID from dbo.mst_company where Companyname=@CompanyName", conn);
        companyCommand.Parameters.AddWithValue("@CompanyName", Company.Trim());
        SqlDataReader companyReader;
        companyReader = null;
        companyReader = companyCommand.ExecuteReader();
        // An unknown company falls back to id 1, and an unknown office-time policy also falls back
        // to 1, unlike the department, designation and branch ids.
        if (companyReader.Read())
        {
            COmpanyid = System.Convert.ToInt32(companyReader["CompanyID"].ToString());
        }
        else
        {
            COmpanyid = 1;
        }

        SqlCommand policyCommand = new SqlCommand("select OTimePoliceId from dbo.Mst_EmpOfficeTime where OfficeTimePolicyName=@PolicyName", conn);
        policyCommand.Parameters.AddWithValue("@PolicyName", OfficeTimePolicy.Trim());
        SqlDataReader policyReader;
        policyReader = null;
        policyReader = policyCommand.ExecuteReader();
        if (policyReader.Read())
        {
            OtimePolicid = System.Convert.ToInt32(policyReader["OTimePoliceId"].ToString());
        }
        else
        {
            OtimePolicid = 1;
        }

        try
        {

            DataTable dtShiftId = QueryTable(sdocSQLconnection, "select ShiftId,ShiftCode from dbo.mst_shift Where ShiftCode=@ShiftCode", new SqlParameter("@ShiftCode", Shift.Trim()));

            string sShiftId = "0";
            // An unknown shift code leaves ShiftId "0", while the shift code text is still stored
            // as sent.
            if (dtShiftId.Rows.Count > 0)
            {
                sShiftId = dtShiftId.Rows[0]["ShiftId"].ToString();
            }


            try
            {

                // The numeric ids are concatenated into the SQL text and the strings are
                // parameters. ShiftStartDate and DateOfJoin are January 1 of the current year,
                // because "01/01/yyyy" keeps the digits as literals and substitutes only the year
                // and the culture's date separator. The password column receives the employee
                // code.
                string sClientFieldCaption = "Insert into dbo.mst_employee(branch_access,empname,Fathername,empcode,cardno,Companyid,deptid,desigid,Branchid,OTimePoliceId,Shiftid,shiftcode,ShiftStartDate,DateOfJoin,ReginDate,pwd,firstoffday,isautoshift,PhoneNo,DateofBirth,EmailAddress,cardno1,ActiveGeo,minuts) values("
                    + "@BranchAccess, "
                    + "@EmpName,"
                    + "''"
                    + ",@EmpCode"
                    + ",@CardNo"
                    + "," + COmpanyid
                    + "," + iDeptid
                    + "," + iDesigid
                    + "," + iBranchid
                    + "," + OtimePolicid
                    + "," + sShiftId.Replace("&nbsp;", "")
                    + ","
                    + "@ShiftCode"
                    + ",'"
                    + System.DateTime.Now.ToString("01/01/yyyy")
                    + "','"
                    + System.DateTime.Now.ToString("01/01/yyyy")
                    + "','"
                    + ""
                    + "',"
                    + "@Pwd"
                    + ","
                    + "'Sunday',0,"
                    + "'','','','',"+ ActiveGeo + ",60)";




                SqlCommand cmd = new SqlCommand(sClientFieldCaption, conn);
                cmd.Parameters.AddWithValue("@BranchAccess", branch_access);
                cmd.Parameters.AddWithValue("@EmpName", Employeename ?? "");
                cmd.Parameters.AddWithValue("@EmpCode", Empcode ?? "");
                cmd.Parameters.AddWithValue("@CardNo", (object)sReplicate(Cardno, 8) ?? "");
                cmd.Parameters.AddWithValue("@ShiftCode", Shift);
                cmd.Parameters.AddWithValue("@Pwd", Empcode ?? "");
                SqlDataReader dr;
                dr = cmd.ExecuteReader();



                string sFfdayValue = "";



                // Mst_Shift is read without ORDER BY, so the half-day shift code is whichever row
                // comes first, or "001" if there are no shifts.
                DataTable dtshift = Database.ExecuteTextDataTable(sdocSQLconnection, "select ShiftCode from  dbo.Mst_Shift");
                if (dtshift.Rows.Count > 0)
                {
                    sFfdayValue = dtshift.Rows[0]["ShiftCode"].ToString().Trim();
                }
                else
                {
                    sFfdayValue = "001";
                }


                // A second statement, keyed on empcode, sets the scheduling and notification
                // defaults. This is why employee codes must be unique, which the earlier duplicate
                // check ensures.
                ExecuteCommand(sdocSQLconnection, "update dbo.mst_employee set superiourname=1,adminnotification=@AdminNotification,  shifttype='Fixed',shiftpatternid='',isautoshift=0,auto_shifts='',secondoffdaytype='None' ,secondoffday='None',  halfdayshiftid=1,secondweekoffdays='',shiftremaindays=0,cdays=7,halfdayshiftcode=@HalfDayShiftCode    ,imagepath='',  by_user =1,bsalary=0,active=1 where empcode=@EmpCode",
                    new SqlParameter("@AdminNotification", allownotification),
                    new SqlParameter("@HalfDayShiftCode", sFfdayValue),
                    new SqlParameter("@EmpCode", Empcode));

            }
            catch (Exception ex)
            {
                // An insert failure is reported through s[0], but execution continues, so the duty
                // register step below can still run against the highest existing EmpId.
                s[0] = ex.ToString();
            }


            deptReader = null;
            desigReader = null;
            branchReader = null;
            companyReader = null;
            policyReader = null;
            conn.Close();


            // The newest employee is taken to be the one with the highest EmpId. Its duty register
            // is generated for today only, and any error there is ignored.
            DataTable dtempid = Database.ExecuteTextDataTable(sdocSQLconnection, "Select isnull(Max(EMpid),0) as empid from dbo.mst_employee");
            if (dtempid.Rows.Count > 0)
            {
                try
                {
                    DateTime currentDate = DateTime.Parse(System.DateTime.Now.ToShortDateString());



                    Process_Data.GenerateDutyRegisterforMonthFast(double.Parse(dtempid.Rows[0]["Empid"].ToString()), currentDate, currentDate, sdocSQLconnection, 0);


                }
                catch (Exception wes)
                {

                }

            }
        }
        catch (Exception el)
        {
            s[0] = el.ToString();
        }

        return s;
    }

    /// <summary>
    /// Runs a parameterised query and returns the results as a new DataTable; no rows gives an
    /// empty table, not null. Fill opens and closes the connection itself. Because a SqlParameter
    /// can belong to only one command's collection, every caller builds fresh parameter objects for
    /// each call.
    /// </summary>
    private static DataTable QueryTable(string connectionString, string sql, params SqlParameter[] parameters)
    {
        using (SqlConnection connection = new SqlConnection(connectionString))
        using (SqlCommand command = new SqlCommand(sql, connection))
        {
            command.Parameters.AddRange(parameters);
            DataTable table = new DataTable();
            using (SqlDataAdapter adapter = new SqlDataAdapter(command))
            {
                adapter.Fill(table);
            }
            return table;
        }
    }

    /// <summary>
    /// Opens its own connection, which ExecuteNonQuery requires, and returns the rows-affected
    /// count. For a multi-statement batch, that count is the total across the statements, which
    /// Sms_Config relies on.
    /// </summary>
    private static int ExecuteCommand(string connectionString, string sql, params SqlParameter[] parameters)
    {
        using (SqlConnection connection = new SqlConnection(connectionString))
        using (SqlCommand command = new SqlCommand(sql, connection))
        {
            command.Parameters.AddRange(parameters);
            connection.Open();
            return command.ExecuteNonQuery();
        }
    }

    /// <summary>
    /// Splits a comma list into names, trims each one and removes one pair of surrounding single
    /// quotes, turning doubled quotes back into single ones. Blank entries are dropped, so "
    /// 'O''Hara', Main ,," yields "O'Hara" and "Main". Null or empty input returns an empty list,
    /// and a name cannot itself contain a comma.
    /// </summary>
    private static List<string> SplitNameList(string list)
    {
        List<string> names = new List<string>();
        if (string.IsNullOrEmpty(list))
        {
            return names;
        }
        foreach (string part in list.Split(','))
        {
            string name = part.Trim();
            if (name.Length >= 2 && name.StartsWith("'") && name.EndsWith("'"))
            {
                name = name.Substring(1, name.Length - 2).Replace("''", "'");
            }
            if (name.Length > 0)
            {
                names.Add(name);
            }
        }
        return names;
    }
}
