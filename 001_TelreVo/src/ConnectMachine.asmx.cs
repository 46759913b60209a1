/*
 * Exposes SOAP web methods that store and read machine punch records in a SQL Server attendance
 * database. Most methods take a connection string from the caller and swap a fixed server address
 * in it for a configured or named server. Punch uploads insert into Tran_MachineRawPunch only when
 * no row with the same card number and punch time exists. Other methods build their connection
 * string from the configured server and password, using the login name as the database, or pass
 * attendance work to AttendanceCalculation. Database access goes through QueryTable and
 * ExecuteCommand, which open and dispose their own connection on each call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Services;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Data;

[WebService(Namespace = "http://tempuri.org/")]
[WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
public class ConnectMachine : System.Web.Services.WebService
{
    public ConnectMachine()
    {
    }

    // The database server the fixed addresses stood for: a setting that points at this machine.
    private static readonly string DbServer = System.Configuration.ConfigurationManager.ConnectionStrings["DbServer"].ConnectionString;
    /// <summary>
    /// Read once when the type is first used, like DbServer; if either entry is missing from the
    /// connectionStrings section, reading ConnectionString on the null entry throws, and the type
    /// cannot initialise.
    /// </summary>
    private static readonly string DbPassword = System.Configuration.ConfigurationManager.ConnectionStrings["DbPassword"].ConnectionString;

    /// <summary>
    /// Used by the methods that take a login name: the caller picks the database, while the server,
    /// the fixed user id and the password come from here; the builder quotes each value, so a
    /// database name holding a semicolon stays one value.
    /// </summary>
    private static string BuildConnectionString(string server, string database)
    {
        SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder();
        builder.DataSource = server;
        builder.InitialCatalog = database;
        builder.UserID = "sa";
        builder.Password = DbPassword;
        return builder.ConnectionString;
    }

    /// <summary>
    /// No explicit Open is needed: SqlDataAdapter.Fill opens a closed connection and closes it
    /// again. A SqlParameter can belong to only one command, so callers build new parameters for
    /// every call.
    /// </summary>
    private static System.Data.DataTable QueryTable(string con, string sql, params SqlParameter[] parameters)
    {
        using (SqlConnection connection = new SqlConnection(con))
        using (SqlCommand command = new SqlCommand(sql, connection))
        {
            command.Parameters.AddRange(parameters);
            System.Data.DataTable table = new System.Data.DataTable();
            using (SqlDataAdapter adapter = new SqlDataAdapter(command))
            {
                adapter.Fill(table);
            }
            return table;
        }
    }

    /// <summary>
    /// The connection must be opened by hand here because ExecuteNonQuery requires an open one; the
    /// affected-row count is discarded.
    /// </summary>
    private static void ExecuteCommand(string con, string sql, params SqlParameter[] parameters)
    {
        using (SqlConnection connection = new SqlConnection(con))
        using (SqlCommand command = new SqlCommand(sql, connection))
        {
            command.Parameters.AddRange(parameters);
            connection.Open();
            command.ExecuteNonQuery();
        }
    }

    [WebMethod]
    public System.Data.DataTable Select_AllEmployeeId(string con)
    {
        // Replace is ordinal and case-sensitive, so only an exact match of the fixed address is
        // rewritten; any other server in the string is kept.
        con = con.Replace("203.0.113.20", DbServer);
        System.Data.DataTable result = new System.Data.DataTable("Employee");
        
        result.Columns.Add("Empid", typeof(string));
        
        System.Data.DataTable employeeIds = AttendanceCalculation.Select_AllEmployeeId1(con);
        for (int ix = 0; ix < employeeIds.Rows.Count; ix++)
        {
            System.Data.DataRow row = result.NewRow();
            row["Empid"] = employeeIds.Rows[ix][0].ToString();

            result.Rows.Add(row);
        }
        return result;
    }
    [WebMethod]
    public string MarkAttendance(System.Data.DataTable dt, int mno, string con)
    {
        con = con.Replace("203.0.113.20", DbServer);
        SqlConnection myconn = new SqlConnection(con);
        string CardNo;
        string punchDateTime;
        string machineNo = "0";
        string previousCardNo = "";
        myconn.Open();
        for (int count = 0; count <= dt.Rows.Count - 1; count++)
        {
            // The first row is compared with itself, so when it is stored it always gets mno.
            if (count == 0)
            {
                previousCardNo = dt.Rows[count]["CardNo"].ToString();
            }
            else
            {
                previousCardNo = dt.Rows[count - 1]["CardNo"].ToString();
            }
            CardNo = dt.Rows[count]["CardNo"].ToString();
            // Date and time are joined with a space and sent as text, and the database converts
            // that text to a date and time.
            punchDateTime = dt.Rows[count]["PunchDate"].ToString() + " " + dt.Rows[count]["Punchtime"].ToString();
            // Inside the branch below this value is always replaced, so the row's Machineno column
            // never reaches the database.
            machineNo = dt.Rows[count]["Machineno"].ToString();
            if (CardNo.ToString()  !="00009901" && CardNo.ToString() != "00009902" && CardNo.ToString() != "00009903")
            { 
            
                if (previousCardNo.ToString() == "00009901")
                {
                    machineNo = "-1";
                }
                else if (previousCardNo.ToString() == "00009902" )
                {
                    machineNo = "-2";
                }
                else if (previousCardNo.ToString() == "00009903" )
                {
                    machineNo = "-3";
                }
                else
                {
                    machineNo = mno.ToString();
                }

                // Both values are trimmed for the existence check. A new row is flagged ISManual
                // 'N'.
                if (QueryTable(con, "Select * from  Tran_MachineRawPunch Where cardno=@cardno and punchdatetime= @punchdatetime", new SqlParameter("@cardno", CardNo.Trim()), new SqlParameter("@punchdatetime", punchDateTime.Trim())).Rows.Count <= 0)
                {
                    ExecuteCommand(con, "insert into Tran_MachineRawPunch(cardno,PunchDateTime,machineno,ISManual) values(@cardno,@punchdatetime,@machineno,'N')", new SqlParameter("@cardno", CardNo.Trim()), new SqlParameter("@punchdatetime", punchDateTime), new SqlParameter("@machineno", machineNo));
                }
                CardNo = "";
                punchDateTime = "";
            }
        }
        myconn.Close();
        // Returns "yes" whenever the loop completes; a failing query throws instead and returns
        // nothing.
        return "yes";
    } 
    [WebMethod]
    public string SetData1(string cardno, string pudatetime, string machineno, string constr)
    {
        // Unlike the methods that use DbServer, both fixed addresses are mapped to one named
        // server written into the code.
        constr = constr.Replace("203.0.113.10", "dbhost01.example\\ATTENDANCE");
        constr = constr.Replace("203.0.113.20", "dbhost01.example\\ATTENDANCE");
        
        string msg = "";
      
            if (QueryTable(constr, "Select * from  Tran_MachineRawPunch t, Mst_Employee e Where t.cardno=@cardno and t.punchdatetime= @punchdatetime  and e.cardno=@cardno", new SqlParameter("@cardno", cardno.Trim()), new SqlParameter("@punchdatetime", pudatetime.Trim())).Rows.Count > 0)
            {
                msg = "Attendance Already Marked that Day";
            }
            else
            {
                ExecuteCommand(constr, "insert into Tran_MachineRawPunch(cardno,PunchDateTime,machineno,ISManual) values(@cardno,@punchdatetime,@machineno,'N')", new SqlParameter("@cardno", cardno.Trim()), new SqlParameter("@punchdatetime", pudatetime), new SqlParameter("@machineno", machineno));
            }
        
        return msg;
    } 
    [WebMethod]
    public int SetData(System.Data.DataTable dt, int mno, string con)
    {
        con = con.Replace("203.0.113.10", "dbhost01.example\\ATTENDANCE");
        con = con.Replace("203.0.113.20", "dbhost01.example\\ATTENDANCE");
        
        string CardNo;
        string punchDateTime;
        string machineNo = "0";
        for (int count = 0; count <= dt.Rows.Count - 1; count++)
        {
            CardNo = dt.Rows[count]["CardNo"].ToString();
            punchDateTime = dt.Rows[count]["PunchDate"].ToString() + " " + dt.Rows[count]["Punchtime"].ToString();
            machineNo = dt.Rows[count]["Machineno"].ToString();

            if (QueryTable(con, "Select * from  Tran_MachineRawPunch   Where cardno=@cardno and punchdatetime= @punchdatetime", new SqlParameter("@cardno", CardNo.Trim()), new SqlParameter("@punchdatetime", punchDateTime.Trim())).Rows.Count <= 0)
            {
                ExecuteCommand(con, "insert into Tran_MachineRawPunch(cardno,PunchDateTime,machineno,ISManual) values(@cardno,@punchdatetime,@machineno,'N')", new SqlParameter("@cardno", CardNo.Trim()), new SqlParameter("@punchdatetime", punchDateTime), new SqlParameter("@machineno", machineNo));
            }
            machineNo = "0";
            CardNo = "";
            punchDateTime = "";
        }


       

        return 1;
    } 
    [WebMethod]
    public int SetDatasms(System.Data.DataTable dt, int mno, string con)
    {
        con = con.Replace("203.0.113.10", "dbhost01.example\\ATTENDANCE");
        con = con.Replace("203.0.113.20", "dbhost01.example\\ATTENDANCE");

        string CardNo;
        string punchDateTime;
        string machineNo = "0";
        for (int count = 0; count <= dt.Rows.Count - 1; count++)
        {
            CardNo = dt.Rows[count]["CardNo"].ToString();
            punchDateTime = dt.Rows[count]["PunchDate"].ToString() + " " + dt.Rows[count]["Punchtime"].ToString();
            machineNo = dt.Rows[count]["Machineno"].ToString();

            if (QueryTable(con, "Select * from  Tran_MachineRawPunch   Where cardno=@cardno and punchdatetime= @punchdatetime", new SqlParameter("@cardno", CardNo.Trim()), new SqlParameter("@punchdatetime", punchDateTime.Trim())).Rows.Count <= 0)
            {
                ExecuteCommand(con, "insert into Tran_MachineRawPunch(cardno,PunchDateTime,machineno,ISManual) values(@cardno,@punchdatetime,@machineno,'N')", new SqlParameter("@cardno", CardNo.Trim()), new SqlParameter("@punchdatetime", punchDateTime), new SqlParameter("@machineno", machineNo));
                
                                // These lookup tables are reloaded for every inserted row rather
                                // than once per batch.
                                System.Data.DataTable OfficeTime =
                    Database.ExecuteTextDataTable(con, "Select * from Mst_EmpOfficeTime ");


                                System.Data.DataTable smsapi =
                    Database.ExecuteTextDataTable(con, "Select * from  Sms_Api");


                System.Data.DataTable shift =
                    Database.ExecuteTextDataTable(con, "Select * from mst_shift order by shiftcode");
                System.Data.DataTable employeeRows =
                    QueryTable(con, "Select  * from  Dbo.Mst_Employee where  cardno=@cardno", new SqlParameter("@cardno", CardNo.Trim()));

                // A card with no employee row gets its punch stored but no recalculation.
                if (employeeRows.Rows.Count > 0)
                {
                    // Parsed with the server's current culture and outside any try, so punch text
                    // that does not parse ends the whole batch, leaving later rows unprocessed;
                    // rows already inserted stay.
                    DateTime punchDate = DateTime.Parse(punchDateTime);
                    try
                    {
                        // The duty register and the attendance are both computed for the punch day
                        // alone, so the start and end dates are equal. A failure in either call,
                        // including a non-numeric Empid, is swallowed, so the row stays inserted
                        // and the loop moves on.
                        AttendanceCalculation.GenerateDutyRegisterforMonthFast(int.Parse(employeeRows.Rows[0]["Empid"].ToString()), punchDate, punchDate, con);
                    }
                    catch (Exception)
                    {


                    }
                    try
                    {
                        AttendanceCalculation.CalculateAttendanceFast(int.Parse(employeeRows.Rows[0]["Empid"].ToString()), punchDate, punchDate, con, shift, smsapi, 0, OfficeTime);
                    }
                    catch (Exception)
                    {
                        
                        
                    }
                    string message = "Attendance  Marked Successfully : Employee Name :" + employeeRows.Rows[0]["Empname"].ToString();
                   
                
                
                    
                }

                
            }
            machineNo = "0";
            CardNo = "";
            punchDateTime = "";
        }




        return 1;
    }
    
    [WebMethod]
    public System.Data.DataTable GetAttendance(string fromDate, string toDate,  string loginname,string Machineno)
    {
        string Connstr = BuildConnectionString(DbServer, loginname.Trim());
        System.Data.DataTable Dt = new System.Data.DataTable();
        System.Data.DataTable dtAll = QueryTable(Connstr, "select * from tran_MAchinerawpunch Where punchdatetime >= convert(datetime,@fromDate,101) and punchdatetime < dateadd(day,1,convert(datetime,@toDate,101))  and machineno=@machineno", new SqlParameter("@fromDate", fromDate), new SqlParameter("@toDate", toDate.Trim()), new SqlParameter("@machineno", Machineno));

        dtAll.TableName = "ss";

        return dtAll;



    }
    [WebMethod]
    public System.Data.DataTable GetAttendanceB(string Empcode, string Date, string loginname)
    {
        string Connstr = BuildConnectionString(DbServer, loginname.Trim());
        System.Data.DataTable Dt = new System.Data.DataTable();
        
        // Date is read as dd/mm/yyyy by position (day at 0-1, month at 3-4, year at 6-9) and
        // rearranged to mm/dd/yyyy; a string shorter than ten characters makes Substring throw.
        string punchDate = Date.Substring(3, 2) + "/" + Date.Substring(0, 2) + "/" + Date.Substring(6, 4);
        // Each punch time is turned into mm/dd/yyyy text and compared with the same value as both
        // bounds, so only that one day matches, for the employee whose card matches Empcode.
        System.Data.DataTable dtAll = QueryTable(Connstr, "select Empcode,convert(char(10),punchdatetime,103) as Date,min(convert(char(5),punchdatetime,108)) as InTime,max(convert(char(10),punchdatetime,108)) as OutTime from tran_MAchinerawpunch t, Mst_EMployee E Where convert(char(10),punchdatetime,101) Between @fromDate and @toDate And t.cardno=e.cardno  and e.empcode=@empcode", new SqlParameter("@fromDate", punchDate), new SqlParameter("@toDate", punchDate.Trim()), new SqlParameter("@empcode", Empcode.Trim()));

        dtAll.TableName = "ss";

        return dtAll;
    }

    [WebMethod]
    public int InsertAttendance(string Empcode, string Date, string In, string Out, string loginname)
    {
        string Connstr = BuildConnectionString(DbServer, loginname.Trim());



        System.Data.DataTable dt = QueryTable(Connstr, "Select Empid, CardNo,empcode from  dbo.Mst_EMployee where  Empcode=@empcode", new SqlParameter("@empcode", Empcode));


        if (dt.Rows.Count > 0)
        {
            for (int i = 0; i <= dt.Rows.Count - 1; i++)
            {


                string CardNO = "";
                string paycode = "";

                // The dd/mm/yyyy input is rearranged to yyyy/mm/dd, the text form that style 111
                // produces in the delete below, so the string comparison matches.
                string punchDate = Date.Substring(6, 4) + "/" + Date.Substring(3, 2) + "/" + Date.Substring(0, 2);

                CardNO = dt.Rows[i]["CardNo"].ToString();
                
                paycode = dt.Rows[i]["empcode"].ToString();


                // Deleting first means the day ends up holding only the In and Out punches sent
                // here, or none if neither is given.
                ExecuteCommand(Connstr, "Delete from  dbo.Tran_MachineRawPunch Where  convert(char(10),punchdatetime,111)=@punchdate And cardno=@cardno", new SqlParameter("@punchdate", punchDate), new SqlParameter("@cardno", dt.Rows[i]["Cardno"].ToString()));



                // A time must be longer than four characters to be stored, so "09:30" is kept and
                // "930" or an empty string is not. Inserted rows get P_Day 'N' and ISManual 'P'.
                if (In.Length > 4)
                {

                    var inPunch = punchDate + " " + In.Trim();


                    ExecuteCommand(Connstr, "INSERT INTO dbo.Tran_MachineRawPunch ([CardNo],[PunchDatetime],[P_Day],[ISManual],[PayCode])  VALUES(@cardno, @punchdatetime,'N','P',@paycode)", new SqlParameter("@cardno", CardNO), new SqlParameter("@punchdatetime", inPunch), new SqlParameter("@paycode", paycode));

                }
                if (Out.Length > 4)
                {
                    var outPunch = punchDate + " " + Out.Trim();
                    ExecuteCommand(Connstr, "INSERT INTO dbo.Tran_MachineRawPunch ([CardNo],[PunchDatetime],[P_Day],[ISManual],[PayCode])  VALUES(@cardno, @punchdatetime,'N','P',@paycode)", new SqlParameter("@cardno", CardNO), new SqlParameter("@punchdatetime", outPunch), new SqlParameter("@paycode", paycode));


                }




                DateTime dt1 = DateTime.Parse(punchDate);

            }
        }

        return 1;
    }


    [WebMethod]
    public System.Data.DataTable GetDataTable(string query, string con)
    {
        con = con.Replace("203.0.113.20", DbServer);
        System.Data.DataTable dt1 = new System.Data.DataTable();
        System.Data.DataTable dtAll = Database.ExecuteTextDataTable(con, query);

        dtAll.TableName = "ss";

        return dtAll;


    }


    [WebMethod]
    public void InsertData(string query, string con)
    {
        con = con.Replace("203.0.113.20", DbServer);
        
        
        Database.ExecuteText(con, query);

    }
    [WebMethod]
    public void InsertDatawithparametrers(string query, string con,object ob1)
    {
        con = con.Replace("203.0.113.20", DbServer);

        SqlConnection myconn = new SqlConnection(con);
        myconn.Open();
        SqlCommand aCmd = new SqlCommand(query, myconn);
        aCmd.Parameters.Add(new SqlParameter("@FPData1", ob1));
        System.Data.IDataReader reader = aCmd.ExecuteReader();
        myconn.Close();
    
        
    }

    
    [WebMethod]
    public void CalculateAttendance1(DateTime mNDate, DateTime MxDate, string conn)
    {
        conn = conn.Replace("203.0.113.20", DbServer);
        DataTable employeeIds = AttendanceCalculation.Select_AllEmployeeId1(conn);
        
        AttendanceCalculation.RemoveDuplicatePunch(mNDate, MxDate, conn);
    }
    [WebMethod]
    public void CalculateAttendance2(double eEmpId, DateTime mNDate, DateTime MxDate, string con)
    {
    }

    [WebMethod]
    public void RemoveDuplicate(DateTime d1, DateTime d2, string con)
    {
        con = con.Replace("203.0.113.20", DbServer);
        AttendanceCalculation.RemoveDuplicatePunch(d1, d2, con);

    }

}
