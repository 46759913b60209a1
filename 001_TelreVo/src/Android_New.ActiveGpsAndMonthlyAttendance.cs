/*
 * Serves GPS-activation and attendance data to web callers, returning JSON-formatted strings or
 * XML text built from SQL query results. Every web method first chooses a connection string:
 * setcon when loginname equals one fixed value, otherwise setcon_Multiuser with the trimmed
 * loginname. The list and monthly-summary methods then read the caller's Branch_per and
 * Department_per from Mst_User, default each to "0" when blank, and splice them into IN(...)
 * filters on employee queries. The monthly methods name the result table Records and serialize it
 * with WriteXml. NUmtoWord spells an integer in English words using thousand, lakh and crore
 * groups.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.Services;
using System.Web.Script.Services;
using System.IO;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Windows.Forms;
using System.Drawing.Imaging;

    public partial class Android_New : System.Web.Services.WebService
    {

        /// <summary>
        /// Returns employees in the user's permitted branches and departments with their GPS flag
        /// and a photo path. When username has no Mst_User row, employees stays null and an empty
        /// DataTable is converted instead.
        /// </summary>
        [WebMethod]
        [ScriptMethod(UseHttpGet = true, ResponseFormat = ResponseFormat.Json)]
        public string ActiveGpsList(string loginname,string username)
        {
            // Branch and Department hold comma-separated id lists that go straight into the
            // IN(...) clauses of the employee query.
            string Branch = "";
            string Department = "";

            DataTable employees = null;
            string strcon="";
            if (loginname == "5550100000")
            {
                 strcon = setcon();
            }
            else
            {
                 strcon = setcon_Multiuser(loginname.Trim());
            }
     
                // Doubling single quotes keeps an apostrophe in the user name inside the SQL
                // string literal; a null username is matched as an empty string.
                DataTable userPermissions = Database.ExecuteTextDataTable(strcon, "Select Branch_per,Department_per,Company_per from Mst_User Where user_Login_Id='" + (username ?? "").Replace("'", "''") + "'");

            if (userPermissions.Rows.Count > 0)
            {
                string Company = "";
                // A blank Branch_per becomes "0", so the query filters on Branchid in(0) instead
                // of failing on an empty IN list.
                if (userPermissions.Rows[0]["Branch_per"].ToString().Trim() != "")
                {
                    Branch = userPermissions.Rows[0]["Branch_per"].ToString().Trim();
                    if (Company.Length != 0)
                        Company += ",";
                    if (Branch.Length == 0) { Branch = "0"; }
                }
                else
                { Branch = "0"; }

                // Department_per follows the same rule as Branch_per, with "0" as the fallback.
                if (userPermissions.Rows[0]["Department_per"].ToString().Trim() != "")
                {
                    Department = userPermissions.Rows[0]["Department_per"].ToString().Trim();
                    if (Department.Length == 0) { Department = "0"; }
                }
                else
                { Department = "0"; }
                string photoPath = ""; ;
                try
                {

                    // The photo folder is named after the InitialCatalog in strcon, so each
                    // database gets its own UserPhoto subfolder, created under the application
                    // root if it is missing; for a catalog "HR" the relative path becomes
                    // "UserPhoto/HR/".
                    SqlConnectionStringBuilder connBuilder = new SqlConnectionStringBuilder(strcon);
                    string dbName = connBuilder.InitialCatalog;
                    string photoFolder = Server.MapPath("UserPhoto/" + dbName);

                    if (!System.IO.Directory.Exists(photoFolder))
                    {
                        System.IO.Directory.CreateDirectory(photoFolder);
                    }
                    photoPath = "UserPhoto/" + dbName + "/";
                }
                catch (Exception) { }

                // Imagepath is built inside SQL by prefixing photoPath to Empid, so Empid 42 in
                // catalog "HR" yields "UserPhoto/HR/42.Jpg"; rows are ordered by EmpName.
                employees = Database.ExecuteTextDataTable(strcon, "select Branch_Names,CompanyNames,dept_Names,desig_Names , Empcode,EmpName,GpsActive, '" + photoPath + "'+ cast(Empid as Nvarchar)+'.Jpg'   as Imagepath  from  Mst_employee where   Branchid in(" + Branch + ")   and  Deptid in(" + Department + ")  order BY Empname");
            }

            return ConvertDataTabletoString(employees ?? new DataTable());
        }


        /// <summary>
        /// Returns the GpsActive value of the first employee row with that code, or 0 when none
        /// matches. int.Parse throws if the stored value is empty or not an integer.
        /// </summary>
        [WebMethod]
        [ScriptMethod(UseHttpGet = true, ResponseFormat = ResponseFormat.Json)]
        public int EmpActiveGpsStatus(string loginname, string Empcode)
        {
            DataTable employeeRows = null;
            string strcon="";
            if (loginname == "5550100000")
            {
                 strcon = setcon();
            }
            else
            {
                 strcon = setcon_Multiuser(loginname.Trim());
            }
         
                   employeeRows = Database.ExecuteTextDataTable(strcon, "select Empcode,EmpName,GpsActive from  Mst_employee  where Empcode='" + (Empcode ?? "").Replace("'", "''") + "'");
          
            if (employeeRows.Rows.Count > 0)
            {
                return int.Parse(employeeRows.Rows[0]["GpsActive"].ToString());
            }
            return 0;
        }

        /// <summary>
        /// Writes status and minuts to every mst_employee row with that Empcode; both are ints, so
        /// they are concatenated as bare numbers. username is not used, and the fixed reply is
        /// returned whatever the row count.
        /// </summary>
        [WebMethod]
        [ScriptMethod(UseHttpGet = true, ResponseFormat = ResponseFormat.Json)]
        public string UpdateActiveGps(string loginname, string username,string empcode, int status,int minuts)
        {
            string strcon="";
            if (loginname == "5550100000")
            {
                 strcon = setcon();
            }
            else
            {
                 strcon = setcon_Multiuser(loginname.Trim());
            }
         
            Database.ExecuteText(strcon, "update mst_employee Set GPSActive="+status+",minuts="+minuts+" where Empcode='" + (empcode ?? "").Replace("'", "''") + "'");
         
            return "Update Done";
        }

        /// <summary>
        /// Here username is matched against the employee code, not the login id. Date1 goes through
        /// DateTime.Parse with the server culture; the rows cover its year and month up to and
        /// including that day, newest first. A Date1 on the 15th of a month returns days 1 through
        /// 15.
        /// </summary>
        [WebMethod]
        [ScriptMethod(UseHttpGet = true, ResponseFormat = ResponseFormat.Json)]
        public string Employee_MonthlyAttendance(string loginname, string username, string Date1)
        {
            string records = "";
            DataTable attendance = null;
            string strcon="";
            if (loginname == "5550100000")
            {
                 strcon = setcon();
            }
            else
            {
                 strcon = setcon_Multiuser(loginname.Trim());
            }
           
                 // Style 103 gives dd/mm/yyyy dates and style 108 gives hh:mm times, with '00:00'
                 // for missing punches or blank convertTime output. The upper bound compares
                 // style-112 yyyymmdd strings, whose text order matches date order.
                 attendance = Database.ExecuteTextDataTable(strcon, " select convert(char(10), DateOFFICE,103) as DateOFFICE , isnull(convert(char(5), in1, 108),'00:00') as intime, isnull( convert(char(5), Out2, 108),'00:00') as Outtime, case when  dbo.convertTime(HoursWorked) = '' then '00:00' else     dbo.convertTime(HoursWorked) end as HoursWorked,status from Tran_Attendance t, Mst_employee e where t.EmpId = e.empid  and e.empcode = '" + (username ?? "").Replace("'", "''") + "'  and year(Dateoffice)=  " + DateTime.Parse(Date1).Year + " and month(Dateoffice)=  " + DateTime.Parse(Date1).Month + "  and convert(char(10), Dateoffice, 112) <= '" + DateTime.Parse(Date1).ToString("yyyyMMdd") + "' order by  Dateoffice desc ");
            

            // WriteXml needs a table name and uses it as the element name for each row.
            attendance.TableName = "Records";

            attendance.TableName = "Records";
            using (TextWriter stringWriter = new StringWriter())
            {
                attendance.WriteXml(stringWriter);
                records = stringWriter.ToString();
            }
            return records;
        }

        /// <summary>
        /// Builds per-employee totals for the month of Date1, limited to active employees in the
        /// permitted branches and departments. When username has no Mst_User row,
        /// MonthlyAttendanceForEmployee supplies the table instead.
        /// </summary>
        [WebMethod]
        [ScriptMethod(UseHttpGet = true, ResponseFormat = ResponseFormat.Json)]
        public string MonthlyAttendance(string loginname, string username, string Date1)
        {

            string records = "";
            string Branch = "";
            string Department = "";

            DataTable attendance = null;
            string strcon="";
            if (loginname == "5550100000")
            {
                 strcon = setcon();
            }
            else
            {
                 strcon = setcon_Multiuser(loginname.Trim());
            }
          
                DataTable userPermissions = Database.ExecuteTextDataTable(strcon, "Select Branch_per,Department_per,Company_per from Mst_User Where user_Login_Id='" + (username ?? "").Replace("'", "''") + "'");

            if (userPermissions.Rows.Count > 0)
            {
                string Company = "";
                if (userPermissions.Rows[0]["Branch_per"].ToString().Trim() != "")
                {
                    Branch = userPermissions.Rows[0]["Branch_per"].ToString().Trim();
                    if (Company.Length != 0)
                        Company += ",";
                    if (Branch.Length == 0) { Branch = "0"; }
                }
                else
                { Branch = "0"; }

                if (userPermissions.Rows[0]["Department_per"].ToString().Trim() != "")
                {
                    Department = userPermissions.Rows[0]["Department_per"].ToString().Trim();
                    if (Department.Length == 0) { Department = "0"; }
                }
                else
                { Department = "0"; }


                // The columns reuse attendance names. In1 is the rounded present total and Out1
                // the rounded absent total. Status is "leave-weekoff-holiday" and HoursWorks is
                // leave+weekoff+present+holiday, so 20 present, 2 leave, 4 weekly off and 1
                // holiday give Status "2-4-1" and HoursWorks 27. The inner join to mst_department
                // drops employees whose deptid has no department row.
                attendance = Database.ExecuteTextDataTable(strcon, "Select e.EmpCode,(Select   Empname  from mst_employee  Where Empcode=e.empcode ) as EmployeeName ,ROUND(sum(PRESENTVALUE),1) as In1,ROUND(SUM(absentvalue),1) as Out1,convert(varchar,sum(LEAVEVALUE))+'-'+convert(varchar,Sum(WO_VALUE))+'-'+convert(varchar,sum(Holiday_value)) as Status ,sum(LEAVEVALUE)+SUm(WO_VALUE)+sum(PRESENTVALUE)+sum(Holiday_value) as HoursWorks from Tran_Attendance t,Mst_Employee e,mst_department d Where t.EmpId=e.Empid and e.deptid=d.deptid and year(DateOFFICE)=" + DateTime.Parse(Date1).Year + " and MONTH(dateoffice)=" + DateTime.Parse(Date1).Month + " and  e.Branchid in(" + Branch + ")   and  e.Deptid in(" + Department + ") And e.Active=1  group by  EmpCode  ");
            }
            else
            {
                attendance = MonthlyAttendanceForEmployee(loginname, username, Date1);
            }
            // Setting the name after the if/else covers the table from either path.
            attendance.TableName = "Records";

            attendance.TableName = "Records";
            using (TextWriter stringWriter = new StringWriter())
            {
                attendance.WriteXml(stringWriter);
                records = stringWriter.ToString();
            }
            return records;
        }
        /// <summary>
        /// Same summary as MonthlyAttendance, but it filters by the fromdate–todate range instead
        /// of Date1's month. Date1 is normalized here and passed on only in the fallback to
        /// MonthlyAttendanceForEmployee.
        /// </summary>
        [WebMethod]
        [ScriptMethod(UseHttpGet = true, ResponseFormat = ResponseFormat.Json)]
        public string MonthlyAttendance1(string loginname, string username, string Date1, string fromdate, string todate)
        {

            string records = "";
            string Branch = "";
            string Department = "";

            DataTable attendance = null;

            string[] array = null;
            // Date1 must hold at least two slashes, or array[2] throws. It is rebuilt as three
            // slash-separated parts, with the first two passed through sReplicate with 2.
            array = Date1.Split('/');
            Date1 = sReplicate(array[0].ToString(), 2) + "/" + sReplicate(array[1].ToString(), 2) + "/" + array[2].ToString();
            string strcon="";
            if (loginname == "5550100000")
            {
                 strcon = setcon();
            }
            else
            {
                 strcon = setcon_Multiuser(loginname.Trim());
            }
      
                DataTable userPermissions = Database.ExecuteTextDataTable(strcon, "Select Branch_per,Department_per,Company_per from Mst_User Where user_Login_Id='" + (username ?? "").Replace("'", "''") + "'");

            if (userPermissions.Rows.Count > 0)
            {
                string Company = "";
                if (userPermissions.Rows[0]["Branch_per"].ToString().Trim() != "")
                {
                    Branch = userPermissions.Rows[0]["Branch_per"].ToString().Trim();
                    if (Company.Length != 0)
                        Company += ",";
                    if (Branch.Length == 0) { Branch = "0"; }
                }
                else
                { Branch = "0"; }

                if (userPermissions.Rows[0]["Department_per"].ToString().Trim() != "")
                {
                    Department = userPermissions.Rows[0]["Department_per"].ToString().Trim();
                    if (Department.Length == 0) { Department = "0"; }
                }
                else
                { Department = "0"; }
                string s = Date1;
                s = s.Substring(3, 2) + "/" + s.Substring(0, 2) + "/" + s.Substring(6, 4);
                // dateoffice is reduced to its date by converting it to style 101 text and back.
                // It is compared inclusively with fromdate and todate, which are also read as
                // style 101 (mm/dd/yyyy). A null fromdate throws on Trim, while a null todate is
                // treated as an empty string.
                attendance = Database.ExecuteTextDataTable(strcon, "Select e.EmpCode,(Select   Empname  from mst_employee  Where Empcode=e.empcode ) as EmployeeName ,ROUND(sum(PRESENTVALUE),1) as In1,ROUND(SUM(absentvalue),1) as Out1,convert(varchar,sum(LEAVEVALUE))+'-'+convert(varchar,SUm(WO_VALUE))+'-'+convert(varchar,sum(Holiday_value)) as Status ,sum(LEAVEVALUE)+SUm(WO_VALUE)+sum(PRESENTVALUE)+sum(Holiday_value) as HoursWorks from Tran_Attendance t,Mst_Employee e,mst_department d Where t.EmpId=e.Empid and e.deptid=d.deptid and convert(datetime,convert(char(10),dateoffice,101),101)  between  convert(datetime,'" + fromdate.Trim().Replace("'", "''") + "',101) and convert(datetime,'" + (todate ?? "").Replace("'", "''") + "',101) and  e.Branchid in(" + Branch + ")   and  e.Deptid in(" + Department + ")  And e.Active=1  group by  EmpCode  ");
            }
            else
            {
                attendance = MonthlyAttendanceForEmployee(loginname, username, Date1);
            }
            attendance.TableName = "Records";

            attendance.TableName = "Records";
            using (TextWriter stringWriter = new StringWriter())
            {
                attendance.WriteXml(stringWriter);
                records = stringWriter.ToString();
            }
            return records;
        }

        /// <summary>
        /// Splits the value into Indian place groups: d[0] holds the last three digits, d[1]
        /// thousands (0–99), d[2] lakhs (0–99) and d[3] crores. For 12345678 that gives 678, 45, 23
        /// and 1, producing "One Crore Twenty Three Lakh Forty Five Thousand Six Hundred and
        /// Seventy Eight".
        /// </summary>
        private string NUmtoWord(int amt)
        {
            int amount;
            int ctr;
            int length = 0;
            int unit;
            int onesDigit;
            int hund;
            int tensDigit;
            int[] d;
            d = new int[4];

            amount = amt;
            // Zero returns early because the group loop emits nothing for an all-zero value.
            if (amount == 0)
            {
                return "Zero";
            }
            System.Text.StringBuilder result = new System.Text.StringBuilder();

            // A negative amount is prefixed with "Minus " and then spelled by its absolute value.
            if (amount < 0)
            {
                result.Append("Minus ");
                amount = -amount;
            }
            string[] units = new string[] { "", "One ", "Two ", "Three ", "Four ", "Five ", "Six ", "Seven ", "Eight ", "Nine " };
            string[] teens = new string[] { "Ten ", "Eleven ", "Twelve ", "Thirteen ", "Fourteen ", "Fifteen ", "Sixteen ", "Seventeen ", "Eighteen ", "Nineteen " };
            string[] tens = new string[] { "Twenty ", "Thirty ", "Forty ", "Fifty ", "Sixty ", "Seventy ", "Eighty ", "Ninety " };
            string[] thou = new string[] { "Thousand ", "Lakh ", "Crore " };
            d[0] = amount % 1000;
            d[1] = amount / 1000;
            d[2] = amount / 100000;
            d[1] = d[1] - 100 * d[2];
            d[3] = amount / 10000000; //compensate for large numbers
            d[2] = d[2] - 100 * d[3];
            // Finds the highest non-zero group to start from; length stays 0 when only the last
            // three digits are non-zero.
            for (ctr = 3; ctr > 0; ctr--)
            {
                if (d[ctr] != 0) //test for zero
                {
                    length = ctr;
                    break;
                }
            }
            for (ctr = length; ctr >= 0; ctr--)
            {
                if (d[ctr] != 0)
                {
                    // Each group is split into hundreds, tens and ones digits; for 678 that gives
                    // hund 6, tensDigit 7 and onesDigit 8.
                    onesDigit = d[ctr] % 10;
                    tensDigit = d[ctr] / 10;
                    hund = d[ctr] / 100;
                    tensDigit = tensDigit - 10 * hund;
                    if (hund > 0) result.Append(units[hund] + "Hundred ");
                    if (onesDigit > 0 || tensDigit > 0)
                    {
                        // "and" comes after a hundreds word, or before the tens and ones of the
                        // last group, so 1005 reads "One Thousand and Five".
                        if ((hund > 0) || (ctr == 0)) result.Append("and ");
                        if (tensDigit == 0)
                            result.Append(units[onesDigit]);
                        else
                        {
                            // The teens array is indexed by the ones digit for 10–19. The tens
                            // array starts at Twenty, hence tensDigit - 2.
                            if (tensDigit == 1)
                                result.Append(teens[onesDigit]);
                            else
                                result.Append(tens[tensDigit - 2] + units[onesDigit]);
                        }
                    }
                    // A group word follows only a non-zero group, so 100000 reads "One Lakh" with
                    // no empty thousand group.
                    if (ctr != 0)
                        result.Append(thou[ctr - 1]);
                }
            }
            // Every word carries a trailing space, which TrimEnd removes from the end.
            return result.ToString().TrimEnd();
        }

    }
