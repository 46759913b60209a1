/*
 * Web service methods that let a client create and edit employee rows and read master lists
 * (branches, departments, designations, shifts, office time policies, companies, employees) from a
 * per-login database. Each web method first picks a connection string: a login equal to one fixed
 * value uses setcon(), and any other login uses setcon_Multiuser with the trimmed login. The
 * insert and update methods check for a duplicate employee code or card number, turn the submitted
 * branch, department, designation, company, policy and shift names into ids, and then write
 * mst_employee. BranchIdsByName converts a comma-separated list of branch names into the ids
 * stored in branch_access. The list methods read the caller's permission lists from Mst_User and
 * return either a count-prefixed string array or a DataTable serialized as XML, and SqlQuote
 * doubles single quotes for values placed directly in SQL text.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.Services;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.IO;

using Google.Apis.Auth;

public partial class Android : System.Web.Services.WebService
{
    #region "Master/Setup Window"

    #region Update_Employee
    //Insert_EmployeeNew
    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public string Update_Employee(string loginname, string empid, string username, string Empcode, string Cardno, string Employeename, string Company, string Branch, string Department, string Designation, string Shift, string OfficeTimePolicy, string allownotification, int ActiveGeo, string branch_access)
    {
        // Updates the mst_employee row whose empid matches, after turning the submitted names into
        // ids. Returns "Update" on success, "Already exists" when another employee already holds
        // the code or card, or the exception text when a step inside the try fails. Department,
        // designation and branch names that match nothing stay 0; company and office time policy
        // fall back to 1.
        int companyid = 0;
        int deptid = 0;
        int desgid = 0;
        int branchid = 0;
        int otimepoliceId = 0;

        SqlDataReader deptReader;
        SqlDataReader desigReader;
        SqlDataReader branchReader;
        SqlDataReader companyReader;
        SqlDataReader policyReader;
        // Result string; it stays "Update" unless a duplicate is found or a caught exception
        // replaces it with its full text.
        string Dboperation = "Update";
        string constr = "";
        // A login equal to this fixed value uses setcon(); any other login uses setcon_Multiuser
        // with surrounding spaces removed, so the same method serves every login's database.
        if (loginname == "5550100000")
            constr = setcon();
        else
            constr = setcon_Multiuser(loginname.Trim());

        // Turns the submitted branch names into branch ids. Example: "'North','South'" matching
        // ids 3 and 7 gives branch_access "3,7", and no matches (or no names) gives "0". The
        // resolved value replaces the parameter and is what gets saved.
        DataTable dt = BranchIdsByName(constr, branch_access);
        string branch_access_ids = "";

        if (dt.Rows.Count > 0)
        {
            for (int i = 0; i <= dt.Rows.Count - 1; i++)
            {
                // Each id is appended with a trailing comma; the comma after the last id is
                // removed just below, so "3,7," becomes "3,7".
                branch_access_ids = branch_access_ids + dt.Rows[i]["branchid"].ToString() + ",";

            }
            if (branch_access_ids.Length > 0)
            { branch_access = branch_access_ids.Remove(branch_access_ids.Length - 1); }
            else
            {
                branch_access = "0";
            }
        }
        else
        {
            branch_access = "0";
        }

        // Duplicate check: any other employee (empid differs) that already has this employee code,
        // or this card number in the form produced by sReplicate(Cardno, 8), blocks the update.
        // The save uses the same sReplicate call, so the check compares against the stored form.
        DataTable dtt = Database.ExecuteTextDataTable(constr, "select 1 from dbo.mst_employee  Where (empcode='" + SqlQuote(Empcode) + "' or  cardno='" + SqlQuote(sReplicate(Cardno, 8)) + "') and empid !='" + SqlQuote(empid) + "'");

        if (dtt.Rows.Count > 0)
        {
            Dboperation = "Already exists";
            return Dboperation;
        }
        // One connection serves all five name lookups and the final update; it is closed only
        // after the update attempt.
        SqlConnection conn = new SqlConnection(constr);
        conn.Open();
        // Lookups match the trimmed name through a parameter; when several rows share a name, only
        // the first row read is used.
        SqlCommand deptCommand = new SqlCommand("Select * from dbo.Mst_Department where Dept_Name=@name", conn);
        deptCommand.Parameters.AddWithValue("@name", Department.Trim());
        deptReader = null;//SqlDataReader
        deptReader = deptCommand.ExecuteReader();
        // No matching department leaves deptid at 0.
        if (deptReader.Read() == true)
        {
            deptid = Convert.ToInt32(deptReader["Deptid"].ToString());
        }

        SqlCommand desigCommand = new SqlCommand("Select * from dbo.Mst_Designation where Desig_name=@name", conn);
        desigCommand.Parameters.AddWithValue("@name", Designation.Trim());
        desigReader = null;
        desigReader = desigCommand.ExecuteReader();
        // No matching designation leaves desgid at 0.
        if (desigReader.Read() == true)
        {
            desgid = Convert.ToInt32(desigReader["Desigid"].ToString());
        }

        SqlCommand branchCommand = new SqlCommand("select Branchid from dbo.mst_Branch where Branch_name=@name", conn);
        branchCommand.Parameters.AddWithValue("@name", Branch.Trim());
        branchReader = null;
        branchReader = branchCommand.ExecuteReader();
        // No matching branch leaves branchid at 0.
        if (branchReader.Read() == true)
        {
            branchid = Convert.ToInt32(branchReader["Branchid"].ToString());
        }

        SqlCommand companyCommand = new SqlCommand("select CompanyID from dbo.mst_company where Companyname=@name", conn);
        companyCommand.Parameters.AddWithValue("@name", Company.Trim());
        companyReader = null;
        companyReader = companyCommand.ExecuteReader();
        // An unknown company name falls back to CompanyID 1 rather than 0.
        if (companyReader.Read() == true)
        {
            companyid = Convert.ToInt32(companyReader["CompanyID"].ToString());
        }
        else
        { companyid = 1; }
        SqlCommand policyCommand = new SqlCommand("select OTimePoliceId from dbo.Mst_EmpOfficeTime where OfficeTimePolicyName=@name", conn);
        policyCommand.Parameters.AddWithValue("@name", OfficeTimePolicy.Trim());
        policyReader = null;
        policyReader = policyCommand.ExecuteReader();
        // An unknown office time policy name falls back to id 1.
        if (policyReader.Read() == true)
        {
            otimepoliceId = Convert.ToInt32(policyReader["OTimePoliceId"].ToString());
        }
        else
        {
            otimepoliceId = 1;
        }

        try
        {


            // The shift is matched by ShiftCode, the same values Select_All_Shift returns; an
            // unknown code leaves shiftId "0".
            DataTable shiftRows = Database.ExecuteTextDataTable(constr, "select ShiftId from dbo.mst_shift Where ShiftCode='" + SqlQuote(Shift.Trim()) + "'");

            string shiftId = "0";

            if (shiftRows.Rows.Count > 0)
            {
                shiftId = shiftRows.Rows[0]["ShiftId"].ToString();
            }


            try
            {
                // Numeric ids and ActiveGeo are written into the SQL text, while text values go
                // through parameters. ShiftStartDate and DateOfJoin both become "01/01/" followed
                // by the current four-digit year (in a custom format, '/' is the current culture's
                // date separator), so each update sets them to January 1 of this year. pwd is set
                // to the employee code, minuts to 60, and any "&nbsp;" text is stripped from the
                // shift id.
                SqlCommand saveCommand = new SqlCommand("update dbo.mst_employee set  branch_access=@branch_access, minuts =60, empname=@empname,Fathername='',empcode=@empcode,cardno=@cardno,Companyid=" + companyid + ",deptid=" + deptid + ",desigid=" + desgid + ",Branchid=" + branchid + ",OTimePoliceId=" + otimepoliceId + ",Shiftid=" + shiftId.Replace("&nbsp;", "") + ",shiftcode=@shiftcode,ShiftStartDate='" + (DateTime.Now).ToString("01/01/yyyy") + "',DateOfJoin='" + (DateTime.Now).ToString("01/01/yyyy") + "',ReginDate='',pwd=@empcode,adminnotification=@adminnotification ,ActiveGeo=" + ActiveGeo + " where empid=@empid", conn);
                saveCommand.Parameters.AddWithValue("@branch_access", branch_access ?? "");
                saveCommand.Parameters.AddWithValue("@empname", Employeename ?? "");
                saveCommand.Parameters.AddWithValue("@empcode", Empcode ?? "");
                // The stored card number uses the same sReplicate(Cardno, 8) form as the duplicate
                // check above.
                saveCommand.Parameters.AddWithValue("@cardno", sReplicate(Cardno, 8) ?? "");
                saveCommand.Parameters.AddWithValue("@shiftcode", Shift ?? "");
                saveCommand.Parameters.AddWithValue("@adminnotification", allownotification ?? "");
                saveCommand.Parameters.AddWithValue("@empid", empid ?? "");
                saveCommand.ExecuteReader();
            }
            catch (Exception ex)
            {
                // A failed update reports the exception text instead of "Update"; the connection
                // is still closed below.
                Dboperation = ex.ToString();
            }

            // The reader variables are cleared and the connection closed after the update attempt,
            // whether or not it succeeded.
            deptReader = null;//SqlDataReader
            desigReader = null;
            branchReader = null;
            companyReader = null;
            policyReader = null;
            conn.Close();



        }
        catch (Exception ex)
        {
            Dboperation = ex.ToString();
        }



        return Dboperation;
    }
    /// <summary>
    /// Adds a new mst_employee row and then fills in default shift and status columns. Returns a
    /// one-element array holding "insert" on success, "Already exists", a limit message, or
    /// exception text. Department, designation and branch names that match nothing store 0; company
    /// and office time policy fall back to 1.
    /// </summary>
    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public string[] Insert_EmployeeNew(string loginname, string username, string Empcode, string Cardno, string Employeename, string Company, string Branch, string Department, string Designation, string Shift, string OfficeTimePolicy, string allownotification, int ActiveGeo, string branch_access, string Phoneno, string temp1)
    {
        int companyid = 0;
        int deptid = 0;
        int desgid = 0;
        int branchid = 0;
        int otimepoliceId = 0;
        string[] Dboperation = new string[1];

        Dboperation[0] = "insert";

        SqlConnection conn;
        SqlDataReader deptReader;
        SqlDataReader desigReader;
        SqlDataReader branchReader;
        SqlDataReader companyReader;
        SqlDataReader policyReader;
        string constr = "";
        if (loginname == "5550100000")
            constr = setcon();
        else
        {
            constr = setcon_Multiuser(loginname.Trim());
            // When the showpricelist connection string entry holds "1", a non-fixed login is
            // limited to the users count in its User_Info row (Domain equal to the login).
            // Example: users 10 with 10 existing mst_employee rows returns the limit message,
            // while 9 rows lets the insert go ahead. Without a User_Info row, no limit applies.
            if (System.Configuration.ConfigurationManager.ConnectionStrings["showpricelist"].ConnectionString.Trim() == "1")
            {
                DataTable d = Database.ExecuteTextDataTable(ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString, "Select convert(char(10),On_Date,101) as OnDate,Account_type,users from User_Info where  Domain='" + SqlQuote(loginname) + "'");

                if (d.Rows.Count > 0)
                {

                    int userall = int.Parse(d.Rows[0]["users"].ToString());

                    // Fetches every Empid only to count rows; the row count is compared, not any
                    // column value.
                    DataTable dtss = Database.ExecuteTextDataTable(constr, "Select Empid as totalEmployee from dbo.mst_employee");
                    if (dtss.Rows.Count >= userall)
                    {
                        Dboperation[0] = "Sorry you cant add More employee need to upgrade your Account";
                        return Dboperation;
                    }
                }
            }
        }

        // The duplicate check runs over all employees because there is no existing empid to
        // exclude. A matching employee code or sReplicate(Cardno, 8) card number stops the insert
        // before any connection is opened.
        DataTable dtt = Database.ExecuteTextDataTable(constr, "select 1 from dbo.mst_employee  Where (empcode='" + SqlQuote(Empcode) + "' or  cardno='" + SqlQuote(sReplicate(Cardno, 8)) + "') ");
        if (dtt.Rows.Count > 0)
        {
            Dboperation[0] = "Already exists";
            return Dboperation;
        }
        // This connection carries the lookups and the insert; the later steps that go through
        // Database use constr directly.
        conn = new SqlConnection(constr);
        conn.Open();
        SqlCommand deptCommand = new SqlCommand("Select * from dbo.Mst_Department where Dept_Name=@name", conn);
        deptCommand.Parameters.AddWithValue("@name", Department.Trim());
        deptReader = null;//SqlDataReader
        deptReader = deptCommand.ExecuteReader();
        if (deptReader.Read() == true)
        {
            deptid = Convert.ToInt32(deptReader["Deptid"].ToString());
        }
        SqlCommand desigCommand = new SqlCommand("Select * from dbo.Mst_Designation where Desig_name=@name", conn);
        desigCommand.Parameters.AddWithValue("@name", Designation.Trim());
        desigReader = null;
        desigReader = desigCommand.ExecuteReader();
        if (desigReader.Read() == true)
        {
            desgid = Convert.ToInt32(desigReader["Desigid"].ToString());
        }

        // Branch access is resolved as in the update methods: matched ids joined with commas, or
        // "0" when nothing matches.
        DataTable accessBranchRows = BranchIdsByName(constr, branch_access);

        string branch_access_ids = "";

        if (accessBranchRows.Rows.Count > 0)
        {
            for (int i = 0; i <= accessBranchRows.Rows.Count - 1; i++)
            {
                branch_access_ids = branch_access_ids + accessBranchRows.Rows[i]["branchid"].ToString() + ",";

            }
            if (branch_access_ids.Length > 0)
            { branch_access = branch_access_ids.Remove(branch_access_ids.Length - 1); }
            else
            {
                branch_access = "0";
            }
        }
        else
        {
            branch_access = "0";
        }



        SqlCommand branchCommand = new SqlCommand("select Branchid from dbo.mst_Branch where Branch_name=@name", conn);
        branchCommand.Parameters.AddWithValue("@name", Branch.Trim());
        branchReader = null;
        branchReader = branchCommand.ExecuteReader();
        if (branchReader.Read() == true)
        {
            branchid = Convert.ToInt32(branchReader["Branchid"].ToString());
        }

        SqlCommand companyCommand = new SqlCommand("select CompanyID from dbo.mst_company where Companyname=@name", conn);
        companyCommand.Parameters.AddWithValue("@name", Company.Trim());
        companyReader = null;
        companyReader = companyCommand.ExecuteReader();
        if (companyReader.Read() == true)
        {
            companyid = Convert.ToInt32(companyReader["CompanyID"].ToString());
        }
        else
        { companyid = 1; }
        SqlCommand policyCommand = new SqlCommand("select OTimePoliceId from dbo.Mst_EmpOfficeTime where OfficeTimePolicyName=@name", conn);
        policyCommand.Parameters.AddWithValue("@name", OfficeTimePolicy.Trim());
        policyReader = null;
        policyReader = policyCommand.ExecuteReader();
        if (policyReader.Read() == true)
        {
            otimepoliceId = Convert.ToInt32(policyReader["OTimePoliceId"].ToString());
        }
        else
        {
            otimepoliceId = 1;
        }

        try
        {

            // An unknown shift code leaves shiftId "0", which is written as the Shiftid column.
            DataTable dt = Database.ExecuteTextDataTable(constr, "select ShiftId from dbo.mst_shift Where ShiftCode='" + SqlQuote(Shift.Trim()) + "'");

            string shiftId = "0";

            if (dt.Rows.Count > 0)
            {
                shiftId = dt.Rows[0]["ShiftId"].ToString();
            }
            try
            {
                // Inserts the row with fixed defaults: empty Fathername, ReginDate, DateofBirth,
                // EmailAddress and cardno1, firstoffday Sunday, isautoshift 0, minuts 60, and pwd
                // equal to the employee code. ShiftStartDate and DateOfJoin become "01/01/" plus
                // the current year. Ids and ActiveGeo are placed in the SQL text; strings go
                // through parameters.
                SqlCommand saveCommand = new SqlCommand("Insert into dbo.mst_employee(branch_access,empname,Fathername,empcode,cardno,Companyid,deptid,desigid,Branchid,OTimePoliceId,Shiftid,shiftcode,ShiftStartDate,DateOfJoin,ReginDate,pwd,firstoffday,isautoshift,PhoneNo,DateofBirth,EmailAddress,cardno1,ActiveGeo,minuts) values(@branch_access, @empname,'',@empcode,@cardno," + companyid + "," + deptid + "," + desgid + "," + branchid + "," + otimepoliceId + "," + shiftId.Replace("&nbsp;", "") + ",@shiftcode,'" + (DateTime.Now).ToString("01/01/yyyy") + "','" + (DateTime.Now).ToString("01/01/yyyy") + "','',@empcode,'Sunday',0,@phoneno,'','',''," + ActiveGeo + ",60)", conn);
                saveCommand.Parameters.AddWithValue("@branch_access", branch_access ?? "");
                saveCommand.Parameters.AddWithValue("@empname", Employeename ?? "");
                saveCommand.Parameters.AddWithValue("@empcode", Empcode ?? "");
                saveCommand.Parameters.AddWithValue("@cardno", sReplicate(Cardno, 8) ?? "");
                saveCommand.Parameters.AddWithValue("@shiftcode", Shift ?? "");
                saveCommand.Parameters.AddWithValue("@phoneno", Phoneno ?? "");
                saveCommand.ExecuteReader();

                // Takes the first ShiftCode returned from Mst_Shift for halfdayshiftcode, or "001"
                // when the table is empty; with no ORDER BY, the database decides which row comes
                // first.
                string shiftcode = "";
                DataTable dtShiftCodes = Database.ExecuteTextDataTable(constr, "select ShiftCode from  dbo.Mst_Shift");

                if (dtShiftCodes.Rows.Count > 0)
                {
                    shiftcode = dtShiftCodes.Rows[0]["ShiftCode"].ToString().Trim();
                }
                else
                {
                    shiftcode = "001";
                }
                // This follow-up update finds the new row by employee code, which the duplicate
                // check keeps unique at insert time. It sets adminnotification from
                // allownotification, plus fixed defaults: Fixed shift type, no second off day,
                // cdays 7, halfdayshiftid 1 and active 1.
                Database.ExecuteText(constr, "update dbo.mst_employee set superiourname=1,adminnotification='" + SqlQuote(allownotification) + "',  shifttype='Fixed',shiftpatternid='',isautoshift=0,auto_shifts='',secondoffdaytype='None' ,secondoffday='None',  halfdayshiftid=1,secondweekoffdays='',shiftremaindays=0,cdays=7,halfdayshiftcode='" + SqlQuote(shiftcode) + "'    ,imagepath='',  by_user =1,bsalary=0,active=1 where empcode='" + SqlQuote(Empcode) + "'");
            }
            catch (Exception ex)
            {
                // A failure in the insert or the follow-up update replaces the result with the
                // exception text; the code below still runs.
                Dboperation[0]= ex.ToString();
            }

            deptReader = null;//SqlDataReader
            desigReader = null;
            branchReader = null;
            companyReader = null;
            policyReader = null;
            conn.Close();
            // Takes the largest Empid as the id of the row just inserted, with isnull giving 0 on
            // an empty table. This query runs after conn is closed, through Database.
            DataTable chkemps = Database.ExecuteTextDataTable(constr, "Select isnull(Max(EMpid),0) as empid from dbo.mst_employee");

            if (chkemps.Rows.Count > 0)
            {
                try
                {
                    // Passes that id, and today's date at midnight (the short date string parsed
                    // back) as both date arguments, to GenerateDutyRegisterforMonthFast. Any
                    // exception from it is ignored, so the returned result never depends on this
                    // call.
                    Process_Data.GenerateDutyRegisterforMonthFast(Convert.ToDouble(chkemps.Rows[0]["Empid"].ToString()), Convert.ToDateTime(DateTime.Now.ToShortDateString()), Convert.ToDateTime(DateTime.Now.ToShortDateString()), constr, 0);
                }
                catch (Exception)
                {

                }
            }


        }
        catch (Exception ex)
        {
            // Covers the shift query and everything after the inner try; its text replaces the
            // result.
            Dboperation[0] = ex.ToString();
        }

        return Dboperation;
    }
    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public string Update_EmployeeNew(string loginname, string empid, string username, string Empcode, string Cardno, string Employeename, string Company, string Branch, string Department, string Designation, string Shift, string OfficeTimePolicy, string allownotification, int ActiveGeo, string branch_access, string Phoneno, string temp1)
    {
        // Same flow as Update_Employee, with different handling of branch access and errors, noted
        // below.
        int companyid = 0;
        int deptid = 0;
        int desgid = 0;
        int branchid = 0;
        int otimepoliceId = 0;

        SqlDataReader deptReader;
        SqlDataReader desigReader;
        SqlDataReader branchReader;
        SqlDataReader companyReader;
        SqlDataReader policyReader;
        string Dboperation = "Update";
        string constr = "";
        if (loginname == "5550100000")
            constr = setcon();
        else
            constr = setcon_Multiuser(loginname.Trim());

        // An empty branch_access skips name resolution and is saved as the empty string rather
        // than "0".
        if (branch_access .Length>0)
        {
            
            
            try
            {
                DataTable dt = BranchIdsByName(constr, branch_access);
                string branch_access_ids = "";

                if (dt.Rows.Count > 0)
                {
                    for (int i = 0; i <= dt.Rows.Count - 1; i++)
                    {
                        branch_access_ids = branch_access_ids + dt.Rows[i]["branchid"].ToString() + ",";

                    }
                    if (branch_access_ids.Length > 0)
                    { branch_access = branch_access_ids.Remove(branch_access_ids.Length - 1); }
                    else
                    {
                        branch_access = "0";
                    }
                }
                else
                {
                    branch_access = "0";
                }



            }
            catch (Exception)
            {
                // Any exception while resolving branch names, such as a database error, falls back
                // to "0".
                branch_access = "0";
            }
        }

        DataTable dtt = Database.ExecuteTextDataTable(constr, "select 1 from dbo.mst_employee  Where (empcode='" + SqlQuote(Empcode) + "' or  cardno='" + SqlQuote(sReplicate(Cardno, 8)) + "') and empid !='" + SqlQuote(empid) + "'");

        if (dtt.Rows.Count > 0)
        {
            Dboperation = "Already exists";
            return Dboperation;
        }
        SqlConnection conn = new SqlConnection(constr);
        conn.Open();
        SqlCommand deptCommand = new SqlCommand("Select * from dbo.Mst_Department where Dept_Name=@name", conn);
        deptCommand.Parameters.AddWithValue("@name", Department.Trim());
        deptReader = null;//SqlDataReader
        deptReader = deptCommand.ExecuteReader();
        if (deptReader.Read() == true)
        {
            deptid = Convert.ToInt32(deptReader["Deptid"].ToString());
        }

        SqlCommand desigCommand = new SqlCommand("Select * from dbo.Mst_Designation where Desig_name=@name", conn);
        desigCommand.Parameters.AddWithValue("@name", Designation.Trim());
        desigReader = null;
        desigReader = desigCommand.ExecuteReader();
        if (desigReader.Read() == true)
        {
            desgid = Convert.ToInt32(desigReader["Desigid"].ToString());
        }

        SqlCommand branchCommand = new SqlCommand("select Branchid from dbo.mst_Branch where Branch_name=@name", conn);
        branchCommand.Parameters.AddWithValue("@name", Branch.Trim());
        branchReader = null;
        branchReader = branchCommand.ExecuteReader();
        if (branchReader.Read() == true)
        {
            branchid = Convert.ToInt32(branchReader["Branchid"].ToString());
        }

        SqlCommand companyCommand = new SqlCommand("select CompanyID from dbo.mst_company where Companyname=@name", conn);
        companyCommand.Parameters.AddWithValue("@name", Company.Trim());
        companyReader = null;
        companyReader = companyCommand.ExecuteReader();
        if (companyReader.Read() == true)
        {
            companyid = Convert.ToInt32(companyReader["CompanyID"].ToString());
        }
        else
        { companyid = 1; }
        SqlCommand policyCommand = new SqlCommand("select OTimePoliceId from dbo.Mst_EmpOfficeTime where OfficeTimePolicyName=@name", conn);
        policyCommand.Parameters.AddWithValue("@name", OfficeTimePolicy.Trim());
        policyReader = null;
        policyReader = policyCommand.ExecuteReader();
        if (policyReader.Read() == true)
        {
            otimepoliceId = Convert.ToInt32(policyReader["OTimePoliceId"].ToString());
        }
        else
        {
            otimepoliceId = 1;
        }

        try
        {


            DataTable dt = Database.ExecuteTextDataTable(constr, "select ShiftId,ShiftCode from dbo.mst_shift Where ShiftCode='" + SqlQuote(Shift.Trim()) + "'");

            string shiftId = "0";

            if (dt.Rows.Count > 0)
            {
                shiftId = dt.Rows[0]["ShiftId"].ToString();
            }


            try
            {
                SqlCommand saveCommand = new SqlCommand("update dbo.mst_employee set  branch_access=@branch_access, minuts =60, empname=@empname,Fathername='',empcode=@empcode,cardno=@cardno,Companyid=" + companyid + ",deptid=" + deptid + ",desigid=" + desgid + ",Branchid=" + branchid + ",OTimePoliceId=" + otimepoliceId + ",Shiftid=" + shiftId.Replace("&nbsp;", "") + ",shiftcode=@shiftcode,ShiftStartDate='" + (DateTime.Now).ToString("01/01/yyyy") + "',DateOfJoin='" + (DateTime.Now).ToString("01/01/yyyy") + "',ReginDate='',pwd=@empcode,adminnotification=@adminnotification ,ActiveGeo=" + ActiveGeo + " where empid=@empid", conn);
                saveCommand.Parameters.AddWithValue("@branch_access", branch_access ?? "");
                saveCommand.Parameters.AddWithValue("@empname", Employeename ?? "");
                saveCommand.Parameters.AddWithValue("@empcode", Empcode ?? "");
                saveCommand.Parameters.AddWithValue("@cardno", sReplicate(Cardno, 8) ?? "");
                saveCommand.Parameters.AddWithValue("@shiftcode", Shift ?? "");
                saveCommand.Parameters.AddWithValue("@adminnotification", allownotification ?? "");
                saveCommand.Parameters.AddWithValue("@empid", empid ?? "");
                saveCommand.ExecuteReader();
            }
            catch (Exception)
            {
                // When the update fails, the result is the update statement with every value
                // written inline, rather than the exception text. The unmatched and fallback ids
                // appear in it as plain numbers.
                Dboperation = ("update dbo.mst_employee set  branch_access='" + branch_access + "', minuts =60, empname='" + Employeename + "',Fathername='',empcode='" + Empcode + "',cardno='" + sReplicate(Cardno, 8) + "',Companyid=" + companyid + ",deptid=" + deptid + ",desigid=" + desgid + ",Branchid=" + branchid + ",OTimePoliceId=" + otimepoliceId + ",Shiftid=" + shiftId.Replace("&nbsp;", "") + ",shiftcode='" + Shift + "',ShiftStartDate='" + (DateTime.Now).ToString("01/01/yyyy") + "',DateOfJoin='" + (DateTime.Now).ToString("01/01/yyyy") + "',ReginDate='',pwd='" + Empcode + "',adminnotification=" + allownotification + " ,ActiveGeo=" + ActiveGeo + " where empid=" + empid + "" + "").ToString();
            }

            deptReader = null;//SqlDataReader
            desigReader = null;
            branchReader = null;
            companyReader = null;
            policyReader = null;
            conn.Close();

        }
        catch (Exception)
        {

        }



        // An exception from the shift query or from closing the connection is swallowed by the
        // empty catch above, so the caller still receives "Update".
        return Dboperation;
    }
    #endregion

    #region Select_All
    //Select_All_Branch
    //Select_All_Department
    //Select_All_Designation
    //Select_All_Shift
    //Select_All_OfficeTimePolicy
    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public string[] Select_All_Branch(string loginname, string username)
    {
        // Returns every branch name in Mst_Branch, with no permission filter, as a count-prefixed
        // array: index 0 holds the row count and indexes 1..n hold the names. Example: branches
        // North and South give ["2","North","South"], and an empty table gives ["0"]. These names
        // are what the insert and update methods match against Branch_name.
        string[] Br;
        string constr = "";
        if (loginname == "5550100000")
            constr = setcon();
        else
            constr = setcon_Multiuser(loginname.Trim());
        DataTable d = Database.ExecuteTextDataTable(constr, "Select Branch_name " +
               "from  Mst_Branch");
        Br = new string[d.Rows.Count + 1];
        Br[0] = d.Rows.Count.ToString();

        for (int i = 0; i <= d.Rows.Count - 1; i++)
        {
            // ItemArray[0] is the single selected column, Branch_name.
            Br[i + 1] = d.Rows[i].ItemArray[0].ToString();
        }

        return Br;
    }
    /// <summary>
    /// Returns a one-element array holding the names of the branches in one employee's
    /// branch_access list, joined with ", ". An unknown employee code yields "".
    /// </summary>
    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public string[] Getemp_branch_per(string loginname, string empcode)
    {
        string constr = "";
        if (loginname == "5550100000")
            constr = setcon();
        else
            constr = setcon_Multiuser(loginname.Trim());

        string branchAccess = "";
        string[] Br;
        Br = new string[1];

        DataTable d = Database.ExecuteTextDataTable(constr, "select branch_access from  mst_employee where  empcode='" + SqlQuote(empcode) + "'");
        if (d.Rows.Count > 0)
        {
            branchAccess = d.Rows[0]["branch_access"].ToString();

            // branch_access goes as-is into the IN list, so it must hold comma-separated numeric
            // ids like those the insert and update methods store. FOR XML PATH('') concatenates ",
            // name" for each branch, and STUFF removes the first two characters: ids "3,7" for
            // North and South give "North, South". With no matching branch, the subquery yields
            // NULL, which becomes "" through ToString.
            DataTable dtBranchNames = Database.ExecuteTextDataTable(constr, " SELECT (STUFF(( SELECT ', ' + branch_name FROM mst_branch where  branchid in( " + branchAccess + ") FOR XML PATH('')), 1, 2, '') ) AS mst_branchs ");

            if (dtBranchNames.Rows.Count > 0)
            {
                Br[0] = dtBranchNames.Rows[0]["mst_branchs"].ToString();

            }
            else
            {
                Br[0] = "";
            }

        }
        else
        {
            Br[0] = "";
        }

        return Br;
    }
    /// <summary>
    /// Returns the departments listed in the user's Department_per, count-prefixed like
    /// Select_All_Branch. Department_per comes from the Mst_User row whose user_Login_Id equals
    /// username, and a blank value becomes "0".
    /// </summary>
    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public string[] Select_All_Department(string loginname, string username)
    {
        string Branch_per = "", Department_per = "", Company_per = "";
        string[] Dp;

        string constr = "";
        if (loginname == "5550100000")
            constr = setcon();
        else
            constr = setcon_Multiuser(loginname.Trim());
        DataTable userPermissions = Database.ExecuteTextDataTable(constr, "Select Branch_per,Department_per,Company_per from Mst_User Where user_Login_Id='" + SqlQuote(username) + "'");
        if (userPermissions.Rows.Count > 0)
        {
            if (userPermissions.Rows[0]["Department_per"].ToString().Trim() != "")
            {
                Department_per = userPermissions.Rows[0]["Department_per"].ToString().Trim();
                if (Department_per.Length == 0)
                { Department_per = "0"; }
            }
            else
            { Department_per = "0"; }
        }
        // Department_per is placed directly inside IN(...), so it has to be a comma-separated list
        // of numeric ids such as "2,5".
        DataTable d = Database.ExecuteTextDataTable(constr, "Select * " +
               "from  Mst_department where   Deptid in(" + Department_per + ")");
        Dp = new string[d.Rows.Count + 1];
        Dp[0] = d.Rows.Count.ToString();

        for (int i = 0; i <= d.Rows.Count - 1; i++)
        {
            // Dept_name is the value the insert and update methods match their Department
            // parameter against.
            Dp[i + 1] = d.Rows[i]["Dept_name"].ToString();
        }

        return Dp;
    }
    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public string[] Select_All_Designation(string loginname, string username)
    {
        string[] Ds;

        string constr = "";
        if (loginname == "5550100000")
            constr = setcon();
        else
            constr = setcon_Multiuser(loginname.Trim());
        // All designations are returned without a permission filter, count-prefixed as in
        // Select_All_Branch.
        DataTable d = Database.ExecuteTextDataTable(constr, "Select Desig_name " +
               "from  Mst_Designation");
        Ds = new string[d.Rows.Count + 1];
        Ds[0] = d.Rows.Count.ToString();

        for (int i = 0; i <= d.Rows.Count - 1; i++)
        {
            Ds[i + 1] = d.Rows[i].ItemArray[0].ToString();
        }

        return Ds;
    }
    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public string[] Select_All_Shift(string loginname, string username)
    {
        string[] Dc;


        string constr = "";
        if (loginname == "5550100000")
            constr = setcon();
        else
            constr = setcon_Multiuser(loginname.Trim());
        // Returns every ShiftCode, count-prefixed. The insert and update methods match their Shift
        // parameter against this same column.
        DataTable d = Database.ExecuteTextDataTable(constr, "Select * " +
               "from  Mst_shift");
        Dc = new string[d.Rows.Count + 1];
        Dc[0] = d.Rows.Count.ToString();

        for (int i = 0; i <= d.Rows.Count - 1; i++)
        {
            Dc[i + 1] = d.Rows[i]["ShiftCode"].ToString();
        }

        return Dc;
    }
    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public string[] Select_All_OfficeTimePolicy(string loginname, string username)
    {
        string[] Ap;


        string constr = "";
        if (loginname == "5550100000")
            constr = setcon();
        else
            constr = setcon_Multiuser(loginname.Trim());
        // Returns every OfficeTimePolicyName, count-prefixed. The insert and update methods match
        // their OfficeTimePolicy parameter against this column and fall back to id 1 when nothing
        // matches.
        DataTable d = Database.ExecuteTextDataTable(constr, "Select * " +
               "from  Mst_EmpOfficeTime");
        Ap = new string[d.Rows.Count + 1];
        Ap[0] = d.Rows.Count.ToString();

        for (int i = 0; i <= d.Rows.Count - 1; i++)
        {
            Ap[i + 1] = d.Rows[i]["OfficeTimePolicyName"].ToString();
        }

        return Ap;
    }
    #endregion

    #region "DataList"

    #region Company
    //CompanyList
    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public string CompanyList(string loginname, string username)
    {
        // Returns the companies listed in the user's Company_per, with name and address ordered by
        // name, as XML text. A blank Company_per becomes "0".
        string xml1 = "";
        string Company_per = "";
        DataTable ds1 = null;
        string Branch_per = "", Department_per = "";
        string constr = "";
        if (loginname == "5550100000")
            constr = setcon();
        else
            constr = setcon_Multiuser(loginname.Trim());
        DataTable dt = Database.ExecuteTextDataTable(constr, "Select Branch_per,Department_per,Company_per from Mst_User Where user_Login_Id='" + SqlQuote(username) + "'");
        if (dt.Rows.Count > 0)
        {
            if (dt.Rows[0]["Company_per"].ToString().Trim() != "")
            {
                Company_per = dt.Rows[0]["Company_per"].ToString().Trim();
                if (Company_per.Length == 0)
                { Company_per = "0"; }
            }
            else
            { Company_per = "0"; }

            // Company_per goes straight into IN(...), so it must be a comma-separated id list.
            ds1 = Database.ExecuteTextDataTable(constr, "Select CompanyName,Address from mst_company  where companyId in(" + Company_per + ") order by CompanyName");
        }
        // DataTable.WriteXml refuses a table without a name; "records" also becomes the element
        // name of each row in the output.
        ds1.TableName = "records";

        ds1.TableName = "records";
        // The XML is written into a StringWriter and returned as one string, so the JSON response
        // carries the whole XML document as a single string value.
        using (System.IO.TextWriter writer = new System.IO.StringWriter())
        {
            ds1.WriteXml(writer);
            xml1 = writer.ToString();
        }

        return xml1;
    }

    #endregion

    #region Branch
    //BranchList
    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public string BranchList(string loginname, string username)
    {
        // Returns the branches in the user's Branch_per, each with its company name, as XML built
        // the same way as CompanyList. The columns include Lat, log, chk1 and Area, which is
        // aliased from Arera.
        string xml1 = "";
        string Branch_per = "";
        DataTable ds1 = null;
        string Department_per = "", Company_per = "";
        string constr = "";
        if (loginname == "5550100000")
            constr = setcon();
        else
            constr = setcon_Multiuser(loginname.Trim());
        DataTable dt = Database.ExecuteTextDataTable(constr, "Select Branch_per,Department_per,Company_per from Mst_User Where user_Login_Id='" + SqlQuote(username) + "'");
        if (dt.Rows.Count > 0)
        {
            if (dt.Rows[0]["Branch_per"].ToString().Trim() != "")
            {
                Branch_per = dt.Rows[0]["Branch_per"].ToString().Trim();
                if (Branch_per.Length == 0)
                { Branch_per = "0"; }
            }
            else
            { Branch_per = "0"; }

            // The join condition m.companyid=b.companyid drops branches whose company id has no
            // row in mst_company.
            ds1 = Database.ExecuteTextDataTable(constr, "select b.Branch_Name,b.Address, b.Lat,b.log,b.Arera as  Area ,CompanyName ,b.chk1 from  mst_branch b,mst_company m where m.companyid=b.companyid  and  b.Branchid   in(" + Branch_per + ") order by b.Branch_Name");
        }
        ds1.TableName = "records";

        ds1.TableName = "records";
        using (System.IO.TextWriter writer = new System.IO.StringWriter())
        {
            ds1.WriteXml(writer);
            xml1 = writer.ToString();
        }

        return xml1;
    }
    #endregion
    #region "Employee"
    //EmployeeList
    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public string EmployeeList(string loginname, string username)
    {
        // Returns name, card number and code for employees whose branch is in the user's
        // Branch_per and whose department is in Department_per, ordered by name, as XML. Each list
        // becomes "0" when blank.
        string xml1 = "", Department_per = "", Branch_per = "";
        DataTable ds1 = null;
        string Company_per = "";
        string constr = "";
        if (loginname == "5550100000")
            constr = setcon();
        else
            constr = setcon_Multiuser(loginname.Trim());

        DataTable dt = Database.ExecuteTextDataTable(constr, "Select Branch_per,Department_per,Company_per from Mst_User Where user_Login_Id='" + SqlQuote(username) + "'");
        if (dt.Rows.Count > 0)
        {
            if (dt.Rows[0]["Branch_per"].ToString().Trim() != "")
            {
                Branch_per = dt.Rows[0]["Branch_per"].ToString().Trim();
                if (Branch_per.Length == 0)
                { Branch_per = "0"; }
            }
            else
            { Branch_per = "0"; }

            if (dt.Rows[0]["Department_per"].ToString().Trim() != "")
            {
                Department_per = dt.Rows[0]["Department_per"].ToString().Trim();
                if (Department_per.Length == 0)
                { Department_per = "0"; }
            }
            else
            { Department_per = "0"; }

            // Both conditions must hold: an employee appears only with an allowed branch and an
            // allowed department.
            ds1 = Database.ExecuteTextDataTable(constr, "select EmpName,CardNo,EmpCode  from  Mst_Employee  where     Branchid in(" + Branch_per + ")   and  Deptid in(" + Department_per + ")    order by EmpName");


        }


        ds1.TableName = "records";

        ds1.TableName = "records";
        using (System.IO.TextWriter writer = new System.IO.StringWriter())
        {
            ds1.WriteXml(writer);
            xml1 = writer.ToString();
        }

        return xml1;
    }

    /// <summary>
    /// Returns the full employee details the edit screens need, serialized as XML like EmployeeList
    /// and filtered by the same Branch_per and Department_per lists.
    /// </summary>
    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public string EmployeeListwithdetails(string loginname, string username)
    {
        string xml1 = "";
        DataTable ds1 = null;
        string Company_per = "", Branch_per = "", Department_per = "";
        string constr = "";
        if (loginname == "5550100000")
            constr = setcon();
        else
            constr = setcon_Multiuser(loginname.Trim());
        DataTable dt = Database.ExecuteTextDataTable(constr, "Select Branch_per,Department_per,Company_per from Mst_User Where user_Login_Id='" + SqlQuote(username) + "'");
        if (dt.Rows.Count > 0)
        {
            if (dt.Rows[0]["Branch_per"].ToString().Trim() != "")
            {
                Branch_per = dt.Rows[0]["Branch_per"].ToString().Trim();
                if (Branch_per.Length == 0)
                { Branch_per = "0"; }
            }
            else
            { Branch_per = "0"; }

            if (dt.Rows[0]["Department_per"].ToString().Trim() != "")
            {
                Department_per = dt.Rows[0]["Department_per"].ToString().Trim();
                if (Department_per.Length == 0)
                { Department_per = "0"; }
            }
            else
            { Department_per = "0"; }


            // The inner joins to company, branch, department and office time policy drop any
            // employee whose id in one of these has no matching row. For example, an employee
            // saved with deptid 0 after an unknown department name is dropped unless a department
            // with id 0 exists. The left join keeps employees without a matching designation.
            // adminnotification is returned as allownotification and ActiveGeo is cast to text.
            ds1 = Database.ExecuteTextDataTable(constr, "select empid,EmpName,CardNo,EmpCode,c.CompanyName,e.companyid,b.Branch_Name,e.Branchid,e.DeptId,d.Dept_Name,e.DeptId,e.shiftid,e.shiftcode,de.Desig_Name,o.otimepoliceid,o.OfficeTimePolicyName,e.ProfilePic,e.adminnotification as allownotification,cast( ActiveGeo as Nvarchar) as ActiveGeo, e.PhoneNo  from  Mst_Employee e inner join Mst_Company c on e.companyid=c.companyid inner join Mst_Branch b on b.Branchid=e.branchid inner join Mst_Department d on d.DeptId=e.DeptId inner join Mst_EmpOfficeTime o on o.otimepoliceid=e.otimepoliceid left join  Mst_Designation de on de.DesigId=e.DesigId   where      e.Branchid in (" + Branch_per + ")   and  e.Deptid in (" + Department_per + ")    order by EmpName");


        }
        ds1.TableName = "records";

        ds1.TableName = "records";
        using (System.IO.TextWriter writer = new System.IO.StringWriter())
        {
            ds1.WriteXml(writer);
            xml1 = writer.ToString();
        }

        return xml1;
    }
    #endregion

    #endregion

    /// <summary>
    /// Doubles each single quote so a value can sit inside a quoted SQL literal: O'Neil becomes
    /// O''Neil, and null becomes the empty string.
    /// </summary>
    private static string SqlQuote(string value)
    {
        return value == null ? "" : value.Replace("'", "''");
    }

    /// <summary>
    /// Splits a comma-separated list of branch names and returns a DataTable with the branchid of
    /// every branch whose name matches. Names may be wrapped in single quotes; inside quotes,
    /// characters are kept as written and a doubled quote stands for one quote.
    /// </summary>
    private static DataTable BranchIdsByName(string constr, string branchNames)
    {
        List<string> names = new List<string>();
        System.Text.StringBuilder cur = new System.Text.StringBuilder();
        string list = branchNames ?? "";
        bool quoted = false, sawQuote = false;
        // Example: "'North', South Zone ,'O''Neil',''" gives North, SouthZone (whitespace outside
        // quotes is dropped), O'Neil, and an empty name. A segment with no characters and no
        // quotes, as in "A,,B", is skipped.
        for (int i = 0; i < list.Length; i++)
        {
            char c = list[i];
            if (quoted)
            {
                if (c == '\'')
                {
                    // A doubled quote inside a quoted name adds one quote and skips the second
                    // one. A lone quote ends the quoted part, and any text after it before the
                    // next comma is still appended to the same name.
                    if (i + 1 < list.Length && list[i + 1] == '\'') { cur.Append('\''); i++; }
                    else quoted = false;
                }
                else cur.Append(c);
            }
            else if (c == '\'') { quoted = true; sawQuote = true; }
            else if (c == ',')
            {
                // sawQuote lets an empty quoted name '' count as a name even though cur is empty.
                if (cur.Length > 0 || sawQuote) names.Add(cur.ToString());
                cur.Clear();
                sawQuote = false;
            }
            else if (!char.IsWhiteSpace(c)) cur.Append(c);
        }
        // The last name has no trailing comma, so it is added after the loop.
        if (cur.Length > 0 || sawQuote) names.Add(cur.ToString());

        DataTable result = new DataTable();
        // With no names, a table with no columns and no rows is returned without touching the
        // database; callers then see zero rows and store "0".
        if (names.Count == 0)
            return result;

        using (SqlConnection conn = new SqlConnection(constr))
        using (SqlCommand cmd = new SqlCommand())
        {
            List<string> markers = new List<string>();
            for (int i = 0; i < names.Count; i++)
            {
                // Each name gets its own parameter (@b0, @b1, ...), so the IN list text holds only
                // markers. A name given twice still returns its branch row once, but two branches
                // that share a name both come back.
                markers.Add("@b" + i);
                cmd.Parameters.AddWithValue("@b" + i, names[i]);
            }
            cmd.Connection = conn;
            cmd.CommandText = "select branchid from  mst_branch where  branch_name in(" + string.Join(",", markers) + ")";
            using (SqlDataAdapter da = new SqlDataAdapter(cmd))
            {
                // SqlDataAdapter.Fill opens the connection when it is closed and closes it again
                // afterwards, so no explicit Open is needed.
                da.Fill(result);
            }
        }
        return result;
    }

    #endregion
}
