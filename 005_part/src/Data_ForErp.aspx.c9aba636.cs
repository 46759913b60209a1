/*
 * Lists raw machine punches from tran_machinerawpunch and copies the punches in a chosen date
 * range into the store picked in cb_CompanyName. The targets are an Oracle table, or the SQL
 * Server tables KEKA_ERP, Attendance, AttenInfo and Ascent_HRMS. On the first load the page sets a
 * container class from Database.menutype and shows punches whose Machineno is -500; CheckRights
 * then sends users without permission 102 back to welcome.aspx. cmdsave_Click and Button1_Click1
 * both turn dd/mm/yyyy text into yyyymmdd, rebind the grid for that range and loop over the
 * punches in time order, skipping ones already stored and, for most targets, setting in or out
 * from the parity of the card's rows that day. Oracle failures are written to App_Data/Error.txt,
 * while the other targets report through a JavaScript alert.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Text.RegularExpressions;

using System.IO;
using Oracle.ManagedDataAccess.Client;
using System.Configuration;

public class Data_ForErp : System.Web.UI.Page
{
    const string Cardno = "CardNo";
    const string Date_Time = "DateTime";
    /// <summary>
    /// Public table field; Page_Load, CheckRights, cmdsave_Click and Button1_Click1 each declare a
    /// local named dt, so inside those methods dt means the local and not this field.
    /// </summary>
    public DataTable dt;

    protected Label lblUploadFromUSB;
    protected Label msg;
    protected Label lblfolderpath;
    protected Label lblSelectModel;
    /// <summary>
    /// Its trimmed text picks the transfer target: ORACLE, KEKA_ERP, greytHR, Spine_HRMS or
    /// Ascent_HRMS. With any other text, and with ORACLE in Button1_Click1, a handler only rebinds
    /// Grid1 for the range.
    /// </summary>
    protected DropDownList cb_CompanyName;
    protected Label lblFromDate;
    protected Heidarpour.WebControlUI.DatePicker txtfromData1;
    protected Panel Panel53;
    /// <summary>
    /// Read as dd/mm/yyyy text: the handlers take characters 6 to 9 as the year, 3 to 4 as the
    /// month and 0 to 1 as the day, so the text must be at least ten characters long or Substring
    /// throws.
    /// </summary>
    protected TextBox txtfromData;
    protected Label lblToDate;
    protected Heidarpour.WebControlUI.DatePicker txttoDate1;
    protected Panel Panel1;
    /// <summary>
    /// End of the range, read the same way as txtfromData; both ends count, because the queries
    /// compare whole-day yyyymmdd strings with BETWEEN.
    /// </summary>
    protected TextBox txttoDate;
    /// <summary>
    /// Shows Srno, Cardno and PunchDateTime; bound on the first load and rebound by each transfer
    /// handler before it writes anything.
    /// </summary>
    protected GridView Grid1;
    protected Button cmdsave;
    protected Button Button1;
    protected Button cmdcancel;
    /// <summary>
    /// Receives its class attribute once, on the first load, from Database.menutype.
    /// </summary>
    protected HtmlGenericControl uploadfromusb;

    /// <summary>
    /// The work here runs only on the first request; postbacks skip it, so the grid keeps whatever
    /// the last handler bound and the rights check is not repeated.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        
       
        if (!IsPostBack)
        {

            // Menu type "H" gives the element the container-fluid class; any other value, null
            // included, gives container.
            if (Database.menutype == "H")
            {
                uploadfromusb.Attributes.Add("class", "container-fluid");
            }
            else
            {
                uploadfromusb.Attributes.Add("class", "container");
            }

            DataTable dt;
            // The first view lists only punches whose Machineno is -500. Srno numbers them by full
            // punch time, PunchDateTime is shown as SQL Server style 109 text (month name, day,
            // year, then time with milliseconds and AM/PM), and rows sort by the style 101
            // mm/dd/yyyy text, which orders by month, then day, then year.
            dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(),
                @"Select ROW_NUMBER() OVER (ORDER BY PunchDateTime) AS Srno,t1.Cardno,CONVERT(VARCHAR(26), PunchDateTime, 109) as PunchDateTime from  dbo.tran_machinerawpunch t1 where     Machineno=-500    order by  convert(char(10),PunchDateTime,101)");

            Grid1.DataSource = dt;
            // "No Data Found" is overwritten two lines down with an empty string, so an empty
            // first view shows only the header row that ShowHeaderWhenEmpty keeps.
            Grid1.EmptyDataText = "No Data Found";
            Grid1.ShowHeaderWhenEmpty = true;
            Grid1.EmptyDataText = "";
            Grid1.DataBind();


            // Runs after the grid is bound; when it redirects, the user lands on welcome.aspx
            // instead of seeing this page.
            CheckRights();
        }

    }

    /// <summary>
    /// Loads the Mst_user row whose User_Id equals Session["uid"] and redirects to welcome.aspx
    /// unless its per column lists 102. per is read as comma-separated numbers: "5,102," yields 5
    /// and then 102, so access is kept. A number is tested only when a comma follows it, so in
    /// "5,102" the final 102 is never compared and the user is redirected. Session["con"] and
    /// Session["uid"] must both be set, or ToString on null throws.
    /// </summary>
    private void CheckRights()
    {

        DataTable dt;
        dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(),
            @"Select * from  Mst_user Where  User_Id=" + Session["uid"].ToString().Trim() + "");
        // When no user row matches, the method returns without redirecting.
        if (dt.Rows.Count > 0)
        {
            string permissionNumber = "";
            int requiredPermission = 102;
            bool flag = false;
            // A DBNull per becomes an empty string, so the loop never runs, flag stays false and
            // the user is redirected.
            string permissions = dt.Rows[0]["per"].ToString();

            for (int i = 0; i < permissions.Length; i++)
            {
                object chr = permissions[i];

                if (chr.ToString() == ",")
                {
                    // Convert.ToInt32 sees the digits gathered since the last comma; a leading
                    // comma or two commas in a row hand it an empty string, which throws
                    // FormatException and stops the page.
                    if (requiredPermission == Convert.ToInt32(permissionNumber))
                    {
                        flag = true;
                    }
                    permissionNumber = "";
                }
                else
                {
                    // Each character is trimmed before it is added, so a space becomes empty and
                    // "5, 102," still yields 102.
                    permissionNumber += chr.ToString().Trim();
                }
            }
            if (!flag)
            {
                Response.Redirect("welcome.aspx");

            }
        }
    }

    /// <summary>
    /// Left-pads sVal with zeros to a width read from the DigitforEnrollData connection-string
    /// entry, parsed as an int; whatever maxlength the caller passes is replaced by that width.
    /// With width 8, "123" gets five zeros and becomes "00000123". A value already at or over the
    /// width gets no zeros, because the loop runs zero times when zeroCount is zero or negative.
    /// </summary>
    private string sReplicate(string sVal, int maxlength)
    {
        string padding;
        maxlength = int.Parse(ConfigurationManager.ConnectionStrings["DigitforEnrollData"].ConnectionString);
        int zeroCount;
        padding = string.Empty;
        // The zero count uses the untrimmed length while the returned value is trimmed: with width
        // 4, " 12" has length 3, so one zero goes before "12", giving "012".
        zeroCount = maxlength - sVal.ToString().Length;
        for (int i = 0; i < zeroCount; i++)
        {
            //Writing zerows

            padding = padding + "0";
        }
        return padding + sVal.ToString().Trim();
    }

    protected void Gridview1_SelectedIndexChanged(object sender, EventArgs e)
    {

    }

    /// <summary>
    /// Returns field number no, counted from zero, of a tab-separated line. For "a\tbc\td" and no
    /// 1, the character before the first tab belongs to field 0 and is skipped, "bc" is collected,
    /// and the second tab raises fieldIndex to 2, which returns "bc" at once. A field past the last
    /// tab gives an empty string, and so does a negative no.
    /// </summary>
    private string fsplit(string line, int no)
    {
        int lineLength;
        string field;
        lineLength = line.Length;
        field = "";
        int fieldIndex = 0;
        for (int i = 0; i < lineLength; i++)
        {
            if (line.Substring(i, 1) != "\t")
            {
                if (fieldIndex == no)
                {
                    field = field + line.Substring(i, 1);
                }
            }
            else
            {
                fieldIndex++;
            }

            // Returning as soon as the index passes no means the rest of the line is never
            // scanned.
            if (fieldIndex > no)
                return field;
        }
        return field;

    }
    /// <summary>
    /// Goes back to welcome.aspx without touching any data.
    /// </summary>
    protected void cmdcancel_Click1(object sender, EventArgs e)
    {
        Response.Redirect("welcome.aspx");
    }
    /// <summary>
    /// Sends one punch to the Oracle table named by the OracleTableName connection-string entry. It
    /// first maps the card to an Empcode in Mst_Employee. It then looks up the mst_machineType1 row
    /// whose Machineip equals DeviceSrno and takes its In_out, which replaces the INOUT argument.
    /// If either lookup finds nothing, the method returns without inserting or logging. The caller
    /// owns oracleCon and disposes it; this method only opens it when it is closed.
    /// </summary>
    private static void Save_Data_inOracle(int CARDNO, DateTime OFFICEPUNCH, string INOUT, string DeviceSrno, OracleConnection oracleCon)
    {
        string pday = "", ismanual = "N", OracleTableName;

        OracleTableName = ConfigurationManager.ConnectionStrings["OracleTableName"].ConnectionString;




        // Database._WF_APPLICATION is assigned through the type name, so it is shared state: after
        // the first call, every later reader of that member sees the SqlConnFkWeb entry.
        Database._WF_APPLICATION = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
        DataTable dt = Database.ExecuteTextDataTable(Database._WF_APPLICATION,
        @"Select Empcode from Mst_Employee where cardno='" + Database.sReplicate1(CARDNO.ToString(), 8) + "'");
        if (dt.Rows.Count > 0)
        {

            string EMPCODE = dt.Rows[0]["Empcode"].ToString();
            DataTable deviceRows = Database.ExecuteTextDataTable(ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString,
        @"select In_out  from  mst_machineType1   where  Machineip='" + DeviceSrno.Trim().Replace("'", "''") + "'");
            if (deviceRows.Rows.Count > 0)
            {
                INOUT = deviceRows.Rows[0]["In_out"].ToString().Trim();

                try
                {
                    string oracleConnstr = ConfigurationManager.ConnectionStrings["Oracle_Con"].ConnectionString;

                    // Opening here covers the case where the caller's own Open failed; if it fails
                    // again, the catch below logs it.
                    if (oracleCon.State == ConnectionState.Closed)
                        oracleCon.Open();
                    // The table name comes from configuration and is joined into the text because
                    // Oracle cannot bind identifiers; the values travel as named parameters.
                    // OFFICEPUNCH is sent as dd/MM/yyyy text and turned into a DATE by to_date,
                    // whose mm means month in Oracle. Its time of day goes separately, as 24-hour
                    // HH:mm:ss text, into TIME.
                    using (OracleCommand cmd = new OracleCommand("insert into " + OracleTableName + " (CARDNO,OFFICEPUNCH,TIME,INOUT,MC_NO,P_DAY,ISMANUAL) values(:cardno, to_date(:officepunch,'dd/mm/yyyy'),:ptime,:inout,:mcno,:pday,:ismanual)", oracleCon))
                    {
                    // Without BindByName, ODP.NET binds parameters by position, and the Add order
                    // would have to match the placeholders.
                    cmd.BindByName = true;
                    cmd.Parameters.Add("cardno", EMPCODE);
                    cmd.Parameters.Add("officepunch", OFFICEPUNCH.ToString("dd/MM/yyyy"));
                    cmd.Parameters.Add("ptime", OFFICEPUNCH.ToString("HH:mm:ss"));
                    cmd.Parameters.Add("inout", INOUT);
                    cmd.Parameters.Add("mcno", DeviceSrno);
                    // P_DAY always receives an empty string and ISMANUAL "N".
                    cmd.Parameters.Add("pday", pday);
                    cmd.Parameters.Add("ismanual", ismanual);
                    // ExecuteReader runs the insert; the empty using block only disposes the
                    // reader.
                    using (OracleDataReader reader = cmd.ExecuteReader())
                    {
                    }
                    }
                }
                catch (Exception ex)
                {
                    // The log file is opened with append set to false, so each failure overwrites
                    // it and only the latest message and statement remain.
                    string strPath = System.Web.HttpContext.Current.Server.MapPath("~/App_Data/Error.txt");
                    using (StreamWriter writer = new StreamWriter(strPath, false))
                    {
                        writer.WriteLine(ex.Message.ToString());
                        // After the message, writes the same insert with every value inlined as
                        // text, so the log shows exactly which punch failed.
                        string strRAW = "insert into " + OracleTableName + " (CARDNO,OFFICEPUNCH,TIME,INOUT,MC_NO,P_DAY,ISMANUAL) values('" + EMPCODE + "', to_date('" + OFFICEPUNCH.ToString("dd/MM/yyyy") + "','dd/mm/yyyy'),'" + OFFICEPUNCH.ToString("HH:mm:ss") + "',' " + INOUT + "','" + DeviceSrno + "','" + pday + "','" + ismanual + "')";
                        writer.WriteLine(strRAW.ToString());
                    }
                }
            }
        }
    }

    /// <summary>
    /// Handler for cmdsave. It turns the two dd/mm/yyyy boxes into yyyymmdd strings, rebinds Grid1
    /// to every punch in that inclusive range, then copies the same range into the target picked in
    /// cb_CompanyName. Each SQL Server target skips a punch already stored for that card and
    /// moment. KEKA_ERP, Spine_HRMS and Ascent_HRMS set in or out from the parity of the card's
    /// stored rows for that day, while greytHR stores no direction.
    /// </summary>
    protected void cmdsave_Click(object sender, EventArgs e)
    {

        string connstr = "";
        try
        {
            // Both the try and the catch read the same member. Later branches use this copy for
            // lookups and inserts and Database._WF_APPLICATION for most source queries; the two
            // hold the same connection unless the member is reassigned in between.
            connstr = Database._WF_APPLICATION;
        }
        catch (Exception)
        {
            connstr = Database._WF_APPLICATION;

        }

        // A blank from or to date ends the handler quietly, leaving the grid as it was and
        // transferring nothing.
        if (txtfromData.Text.Trim() == "")
        {
            return;
        }
        if (txttoDate.Text.Trim() == "")
        {
            return;
        }

        // The pieces are reordered into yyyymmdd, the same shape SQL Server style 112 produces, so
        // a plain string BETWEEN selects whole days from the first date through the last. Only
        // positions are read, so the separator characters can be anything.
        string fdate = txtfromData.Text.Substring(6, 4) + txtfromData.Text.Substring(3, 2) + txtfromData.Text.Substring(0, 2);
        string tdate = txttoDate.Text.Substring(6, 4) + txttoDate.Text.Substring(3, 2) + txttoDate.Text.Substring(0, 2);

        // The two converted dates together must be exactly 16 digits; anything else, such as
        // letters in the year, ends the handler without a message before any date text reaches a
        // query.
        if (!Regex.IsMatch(fdate + tdate, "^[0-9]{16}$"))
        {
            return;
        }



        DataTable dt;
        // Same columns and ordering as the first-load query, but filtered by the date range
        // instead of by Machineno.
        dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(),
            @"Select ROW_NUMBER() OVER (ORDER BY PunchDateTime) AS Srno,t1.Cardno,CONVERT(VARCHAR(26), PunchDateTime, 109) as PunchDateTime from  dbo.tran_machinerawpunch t1 where    convert(char(10),PunchDateTime,112)  between '" + fdate.Trim() + "' and '" + tdate.Trim() + "'       order by  convert(char(10),PunchDateTime,101)");

        Grid1.DataSource = dt;
        Grid1.EmptyDataText = "No Data Found";
        Grid1.DataBind();

        // Exactly one target runs per click; the else chain compares the trimmed dropdown text
        // against each name in turn.
        if (cb_CompanyName.Text.Trim() == "ORACLE")


        {

            DataTable punches;

            // One connection serves the whole loop and is disposed in the finally below. If
            // opening fails here, the error is logged and the loop still runs, and each
            // Save_Data_inOracle call tries to open the connection again.
            OracleConnection oracleCon = new OracleConnection(ConfigurationManager.ConnectionStrings["Oracle_Con"].ConnectionString);
            try
            {
                if (oracleCon.State == ConnectionState.Closed)
                    oracleCon.Open();
            }
            catch (Exception ex)
            {
                string strPath = System.Web.HttpContext.Current.Server.MapPath("~/App_Data/Error.txt");
                using (StreamWriter writer = new StreamWriter(strPath, false))
                {
                    writer.WriteLine(ex.Message.ToString());
                }

            }



            try
            {
            // All columns are read because the loop needs cardno, inout, DeviceIp_SRNo and
            // punchdatetime. No catch surrounds this loop, so a row whose cardno or punchdatetime
            // fails to parse ends the request after the finally disposes the connection.
            punches = Database.ExecuteTextDataTable(Database._WF_APPLICATION,
                                       @"select   *  from Tran_MachineRawPunch where      convert(varchar, punchdatetime,112)   Between   '" + fdate + "'  and   '" + tdate + "' order by  punchdatetime ");


            for (int j = 0; j < punches.Rows.Count; j++)
            {
                int Cardno_ = int.Parse(punches.Rows[j]["cardno"].ToString());
                string INOUT = punches.Rows[j]["inout"].ToString();

                string Srno = punches.Rows[j]["DeviceIp_SRNo"].ToString();
                DateTime punchTime = DateTime.Parse(punches.Rows[j]["punchdatetime"].ToString());
                // This path makes no existence check, so clicking again for the same range
                // attempts to insert each punch again.
                Save_Data_inOracle(Cardno_, punchTime, INOUT, Srno, oracleCon);
            }
            }
            finally
            {
                oracleCon.Dispose();
            }






        }
        else
        {

            if (cb_CompanyName.Text.Trim() == "KEKA_ERP")
            {

                try
                {
                    // The create statement is tried on every click; once the table exists it
                    // throws and the empty catch swallows that, so the first click creates the
                    // table and later clicks carry on.
                    Database.ExecuteText(connstr,
             @"create Table KEKA_ERP(LogIndex Bigint identity(1,1),DeviceNumber int,UserID int, LogDate datetime, Direction int)");
                }
                catch (Exception)
                {


                }
                try
                {

                    DataTable punches;
                    // Source punches come back in time order, which matters because each punch's
                    // direction depends on how many rows the card already has that day.
                    punches = Database.ExecuteTextDataTable(Database._WF_APPLICATION,
                                               @"select   punchdatetime ,cardno,Machineno   from Tran_MachineRawPunch where      convert(varchar, punchdatetime,112)   Between   '" + fdate + "'  and   '" + tdate + "'  order by  punchdatetime ");

                    for (int j = 0; j < punches.Rows.Count; j++)
                    {
                        // A non-numeric card or date value throws here and lands in the catch,
                        // which shows the failure alert for the whole run.
                        int Cardno_ = int.Parse(punches.Rows[j]["cardno"].ToString());
                        string Machineno = punches.Rows[j]["Machineno"].ToString();
                        DateTime punchTime = DateTime.Parse(punches.Rows[j]["punchdatetime"].ToString());
                       
                        // An exact match on card and second marks the punch as already sent. The
                        // LogDate text uses MMM, the current culture's month abbreviation, and SQL
                        // Server converts that string back into a datetime for the comparison.
                        DataTable existingRows = Database.ExecuteTextDataTable(connstr,
                       @"Select UserID from  KEKA_ERP  Where UserID=" + Cardno_ + " and LogDate= '" + punchTime.ToString("MMM dd yyyy HH:mm:ss") + "'");
                        if (existingRows.Rows.Count <= 0)
                        {

                          // Counts the card's rows stored for the punch's calendar day by matching
                          // style 112 yyyymmdd text.
                          DataTable sameDayRows =  Database.ExecuteTextDataTable(connstr,
                       @"Select UserID from  KEKA_ERP Where UserID=" + Cardno_ + " and convert(char(10), LogDate,112)= '" + punchTime.ToString("yyyyMMdd") + "'");
                            // The cases give Direction = count % 2: 0 rows yields 0, 1 yields 1,
                            // and above that even counts yield 0 and odd counts 1, so a card with
                            // three rows already that day gets 1. The first two tests are separate
                            // ifs, but their counts exclude each other, so one insert runs per
                            // punch.
                            if (sameDayRows.Rows.Count == 0)
                            {

                                // Machineno goes in unquoted into the int DeviceNumber column, the
                                // card number is quoted and converted by SQL Server, and LogDate
                                // is written as MM/dd/yyyy HH:mm:ss text.
                                Database.ExecuteText(connstr,
                                      @"insert into KEKA_ERP(UserID,DeviceNumber,LogDate,Direction) values('" + Cardno_ + "'," + Machineno + ",'" + punchTime.ToString("MM/dd/yyyy HH:mm:ss") + "',0)");
                            }

                            if (sameDayRows.Rows.Count == 1)
                            {

                                Database.ExecuteText(connstr,
                                      @"insert into KEKA_ERP(UserID,DeviceNumber,LogDate,Direction) values('" + Cardno_ + "'," + Machineno + ",'" + punchTime.ToString("MM/dd/yyyy HH:mm:ss") + "',1)");
                            }
                            else if (sameDayRows.Rows.Count > 1)
                            {
                                if (sameDayRows.Rows.Count % 2 == 0)
                                {
                                    Database.ExecuteText(connstr,
                                    @"insert into KEKA_ERP(UserID,DeviceNumber,LogDate,Direction) values('" + Cardno_ + "'," + Machineno + ",'" + punchTime.ToString("MM/dd/yyyy HH:mm:ss") + "',0)");

                                }
                                else
                                {
                                    Database.ExecuteText(connstr,
                                     @"insert into KEKA_ERP(UserID,DeviceNumber,LogDate,Direction) values('" + Cardno_ + "'," + Machineno + ",'" + punchTime.ToString("MM/dd/yyyy HH:mm:ss") + "',1)");

                                }
                            }
                        }

                    }

                    // The alert is registered only when the whole loop finishes. Any failure on
                    // one row stops the remaining rows, and a failure message is shown.
                    string script = "<script> alert('Message: Data Transfer Complete')</script>";
                    // Both alerts use the key "vv", so the page registers at most one of them.
                    Page.RegisterStartupScript("vv", script.ToString());
                }
                catch (Exception)
                {
                    Page.RegisterStartupScript("vv", "<script> alert('Message: Data Transfer Failed')</script>");

                }



            }
            else
            {
                // Writes into an Attendance table and creates it on first use, in the same way as
                // KEKA_ERP.
                if (cb_CompanyName.Text.Trim() == "greytHR")
                {
                    try
                    {
                        Database.ExecuteText(connstr,
                   @"CREATE TABLE [dbo].[Attendance]([id][int] NULL,[EmployeeNumber][nvarchar](10) NULL,[EmployeeName][nvarchar](200) NULL,[AccessCardNumber][nvarchar](20) NULL,[AttDateandTime][datetime] NULL,[DoorName][nvarchar](50) NULL) ON[PRIMARY]");
                    }
                    catch (Exception)
                    {


                    }
                    try
                    {


                        DataTable punches;
                        // Unlike the other targets, this source query runs on connstr and joins
                        // mst_employee on cardno. Punches whose card has no employee row are left
                        // out, and a card matched by several employee rows comes back once per
                        // match.
                        punches = Database.ExecuteTextDataTable(connstr,
 @"select   punchdatetime ,t.cardno,machineno ,empname  from Tran_MachineRawPunch t,mst_employee e where  e.cardno=t.cardno  and       convert(varchar, punchdatetime,112)   Between       '" + fdate + "'  and   '" + tdate + "'  order by  punchdatetime ");



                        for (int j = 0; j < punches.Rows.Count; j++)
                        {
                            int Cardno_ = int.Parse(punches.Rows[j]["cardno"].ToString());
                            // Doubling single quotes keeps a quote in the name from ending the SQL
                            // literal.
                            string empname = punches.Rows[j]["empname"].ToString().Replace("'", "''");
                            string Machineno = punches.Rows[j]["machineno"].ToString();
                            DateTime punchTime = DateTime.Parse(punches.Rows[j]["punchdatetime"].ToString());
                       
                            // The duplicate check works to the minute: of two punches by one card
                            // at 10 and 50 seconds past the same minute, only the first is stored.
                            DataTable existingRows = Database.ExecuteTextDataTable(connstr,
                           @"Select EmployeeNumber from  Attendance Where EmployeeNumber=" + Cardno_ + " and AttDateandTime= '" + punchTime.ToString("MMM dd yyyy HH:mm") + "'");
                            if (existingRows.Rows.Count <= 0)
                            {
                                // Each new punch becomes one row with no in or out value: the card
                                // number fills both EmployeeNumber and AccessCardNumber, DoorName
                                // holds the machine number, and id stays null.
                                Database.ExecuteText(connstr,
                                      @"insert into Attendance(EmployeeNumber,EmployeeName,AccessCardNumber,AttDateandTime,DoorName) Values('" + Cardno_ + "','" + empname + "','" + Cardno_ + "','" + punchTime.ToString("MM/dd/yyyy HH:mm") + "','" + Machineno + "')");
                            }








                        }

                        string script = "<script> alert('Message: Data Transfer Complete')</script>";
                        Page.RegisterStartupScript("vv", script.ToString());
                    }
                    catch (Exception)
                    {
                        Page.RegisterStartupScript("vv", "<script> alert('Message: Data Transfer Failed')</script>");
                    }



                }
                else
                {

                    // Writes into AttenInfo, which this code never creates, so that table must
                    // exist before the first run; otherwise the first query throws and the failure
                    // alert shows.
                    if (cb_CompanyName.Text.Trim() == "Spine_HRMS")
                    {
                        try
                        {
                            DataTable punches;
                            punches = Database.ExecuteTextDataTable(Database._WF_APPLICATION,
@"select   punchdatetime ,cardno   from Tran_MachineRawPunch where      convert(varchar, punchdatetime,112)   Between   '" + fdate + "'  and   '" + tdate + "' order by  punchdatetime ");
                            for (int j = 0; j < punches.Rows.Count; j++)
                            {
                                int Cardno_ = int.Parse(punches.Rows[j]["cardno"].ToString());

                                DateTime punchTime = DateTime.Parse(punches.Rows[j]["punchdatetime"].ToString());
                                DataTable existingRows = Database.ExecuteTextDataTable(connstr,
                           @"Select TicketNo from  AttenInfo Where TicketNo=" + Cardno_ + " and EntryDate= '" + punchTime.ToString("MMM dd yyyy HH:mm:ss") + "'");
                                if (existingRows.Rows.Count <= 0)
                                {
                                    // Like the other targets, this count covers only the ticket's
                                    // rows on the punch's day, so the I/O flag starts again each
                                    // day.
                                    int totalcount = int.Parse(Database.ExecuteTextDataTable(connstr,
                      @"Select  isnull( count(TicketNo),0) as total from  AttenInfo Where TicketNo=" + Cardno_ + " and convert(char(10), EntryDate,112)= '" + punchTime.ToString("yyyyMMdd") + "'").Rows[0]["total"].ToString());



                                    // With an even total the punch is 'I', and with an odd total
                                    // it is 'O'. For example, a ticket that already has five rows
                                    // on that day gets 'O'.
                                    if (totalcount == 0)
                                    {
                                        // EmpCode receives the card as quoted text and TicketNo as
                                        // a bare number; EntryDate and EntryTime both receive the
                                        // full MM/dd/yyyy HH:mm:ss timestamp.
                                        Database.ExecuteText(connstr,
                                            @"insert into AttenInfo(EmpCode,TicketNo,EntryDate,EntryTime,InOutFlag) values('" + Cardno_ + "'," + Cardno_ + ",'" + punchTime.ToString("MM/dd/yyyy HH:mm:ss") + "','" + punchTime.ToString("MM/dd/yyyy HH:mm:ss") + "','I')");
                                    }

                                    if (totalcount == 1)
                                    {
                                        Database.ExecuteText(connstr,
                                            @"insert into AttenInfo(EmpCode,TicketNo,EntryDate,EntryTime,InOutFlag) values('" + Cardno_ + "'," + Cardno_ + ",'" + punchTime.ToString("MM/dd/yyyy HH:mm:ss") + "','" + punchTime.ToString("MM/dd/yyyy HH:mm:ss") + "','O')");
                                    }
                                    else if (totalcount > 1)
                                    {
                                        if (totalcount % 2 == 0)
                                        {
                                            Database.ExecuteText(connstr,
                                            @"insert into AttenInfo(EmpCode,TicketNo,EntryDate,EntryTime,InOutFlag) values('" + Cardno_ + "'," + Cardno_ + ",'" + punchTime.ToString("MM/dd/yyyy HH:mm:ss") + "','" + punchTime.ToString("MM/dd/yyyy HH:mm:ss") + "','I')");

                                        }
                                        else
                                        {
                                            Database.ExecuteText(connstr,
                                             @"insert into AttenInfo(EmpCode,TicketNo,EntryDate,EntryTime,InOutFlag) values('" + Cardno_ + "'," + Cardno_ + ",'" + punchTime.ToString("MM/dd/yyyy HH:mm:ss") + "','" + punchTime.ToString("MM/dd/yyyy HH:mm:ss") + "','O')");

                                        }
                                    }
                                }
                            }
                            // Reached only when every punch in the range was handled without an
                            // exception.
                            string script = "<script> alert('Message: Data Transfer Complete')</script>";
                            Page.RegisterStartupScript("vv", script.ToString());
                        }
                        catch (Exception)
                        {
                            Page.RegisterStartupScript("vv", "<script> alert('Message: Data Transfer Failed')</script>");
                        }

                    }
                    else
                    {
                        // Creates its own table on first use, like KEKA_ERP, and marks each new
                        // punch 'I' or 'O' by the parity of the card's rows that day.
                        if (cb_CompanyName.Text.Trim() == "Ascent_HRMS")
                        {
                            // This target always uses the connection held in _WF_APPLICATION,
                            // whatever connstr held before.
                            connstr = Database._WF_APPLICATION;
                            try
                            {
                                Database.ExecuteText(Database._WF_APPLICATION,
                              @"Create table Ascent_HRMS(ID Bigint Identity(1, 1), EmpNo Varchar(50), UserID Varchar(50), PunchTime datetime, Mode varchar(1), IP varchar(25), BattchID  Varchar(50), IsProcessed bit)");
                            }
                            catch (Exception)
                            {


                            }
                            try
                            {
                                DataTable punches;
                                punches = Database.ExecuteTextDataTable(Database._WF_APPLICATION,
                                                           @"select   punchdatetime ,cardno,Machineno   from Tran_MachineRawPunch where      convert(varchar, punchdatetime,112)  Between   '" + fdate + "'  and   '" + tdate + "'  order by  punchdatetime ");

                                for (int j = 0; j < punches.Rows.Count; j++)
                                {
                                    int Cardno_ = int.Parse(punches.Rows[j]["cardno"].ToString());
                                    // Here the machine number is parsed as an int, so a
                                    // non-numeric value throws and the run ends with the failure
                                    // alert.
                                    int Machineno = int.Parse(punches.Rows[j]["Machineno"].ToString());
                                    DateTime punchTime = DateTime.Parse(punches.Rows[j]["punchdatetime"].ToString());

                                    // A bare number is compared against the varchar UserID column,
                                    // so the match relies on SQL Server's implicit conversion.
                                    DataTable existingRows = Database.ExecuteTextDataTable(connstr,
                               @"Select * from  Ascent_HRMS Where UserID=" + Cardno_ + " and PunchTime= '" + punchTime.ToString("MMM dd yyyy HH:mm:ss") + "'");
                                    if (existingRows.Rows.Count <= 0)
                                    {
                                        DataTable sameDayRows = Database.ExecuteTextDataTable(connstr,
                               @"Select * from  Ascent_HRMS Where UserID=" + Cardno_ + " and convert(char(10), PunchTime,112)= '" + punchTime.ToString("yyyyMMdd") + "'");
                                        if (sameDayRows.Rows.Count == 0)
                                        {
                                            // EmpNo is quoted text, UserID is a bare number, IP
                                            // stores the machine number, BattchID stays null and
                                            // IsProcessed starts at 0. Mode follows the same
                                            // parity as KEKA_ERP's Direction: 0 stored rows give
                                            // 'I', 1 gives 'O', 2 gives 'I'.
                                            Database.ExecuteText(connstr,
                                                @"insert into Ascent_HRMS(EmpNo,UserID,PunchTime,Mode,IP,IsProcessed) values('" + Cardno_ + "'," + Cardno_ + ",'" + punchTime.ToString("MM/dd/yyyy HH:mm:ss") + "','I','" + Machineno + "',0)");
                                        }

                                        if (sameDayRows.Rows.Count == 1)
                                        {
                                            Database.ExecuteText(connstr,
                                                @"insert into Ascent_HRMS(EmpNo,UserID,PunchTime,Mode,IP,IsProcessed) values('" + Cardno_ + "'," + Cardno_ + " ,'" + punchTime.ToString("MM/dd/yyyy HH:mm:ss") + "','O','" + Machineno + "',0)");
                                        }
                                        else if (sameDayRows.Rows.Count > 1)
                                        {
                                            if (sameDayRows.Rows.Count % 2 == 0)
                                            {
                                                Database.ExecuteText(connstr,
                                                @"insert into Ascent_HRMS(EmpNo,UserID,PunchTime,Mode,IP,IsProcessed) values('" + Cardno_ + "'," + Cardno_ + ",'" + punchTime.ToString("MM/dd/yyyy HH:mm:ss") + "','I','" + Machineno + "',0)");

                                            }
                                            else
                                            {
                                                Database.ExecuteText(connstr,
                                                 @"insert into Ascent_HRMS(EmpNo,UserID,PunchTime,Mode,IP,IsProcessed) values('" + Cardno_ + "'," + Cardno_ + ",'" + punchTime.ToString("MM/dd/yyyy HH:mm:ss") + "','O','" + Machineno + "',0)");

                                            }
                                        }
                                    }

                                }

                                string script = "<script> alert('Message: Data Transfer Complete')</script>";
                                // Registered only after the loop has handled every punch.
                                Page.RegisterStartupScript("vv", script.ToString());
                            }
                            catch (Exception)
                            {
                                Page.RegisterStartupScript("vv", "<script> alert('Message: Data Transfer Failed')</script>");
                            }
                        }
                    }
                }

            }



        }
    }

    /// <summary>
    /// Only copies Database._WF_APPLICATION into a local and returns; no query, binding or output
    /// follows.
    /// </summary>
    protected void Button1_Click(object sender, EventArgs e)
    {

        string connstr = "";
        try
        {
            connstr = Database._WF_APPLICATION;
        }
        catch (Exception)
        {
            connstr = Database._WF_APPLICATION;

        }


    }
    /// <summary>
    /// Repeats cmdsave_Click's date parsing, grid rebind and the KEKA_ERP, greytHR, Spine_HRMS and
    /// Ascent_HRMS transfers, with no Oracle target. Its KEKA_ERP branch differs: after the loop it
    /// answers with a Data.txt download instead of an alert, and its catch is empty, so a failure
    /// there shows nothing.
    /// </summary>
    protected void Button1_Click1(object sender, EventArgs e)
    {

        string connstr = "";
        try
        {
            connstr = Database._WF_APPLICATION;
        }
        catch (Exception)
        {
            connstr = Database._WF_APPLICATION;
        }

        // Same silent exits as cmdsave_Click: blank dates here, then a result that is not all
        // digits below.
        if (txtfromData.Text.Trim() == "")
        {
            return;
        }
        if (txttoDate.Text.Trim() == "")
        {
            return;
        }

        // Characters 6 to 9, 3 to 4 and 0 to 1 become year, month and day; text shorter than ten
        // characters throws before any query runs.
        string fdate = txtfromData.Text.Substring(6, 4) + txtfromData.Text.Substring(3, 2) + txtfromData.Text.Substring(0, 2);
        string tdate = txttoDate.Text.Substring(6, 4) + txttoDate.Text.Substring(3, 2) + txttoDate.Text.Substring(0, 2);

        if (!Regex.IsMatch(fdate + tdate, "^[0-9]{16}$"))
        {
            return;
        }


        DataTable dt;
        // The grid is rebound for the range before the transfer, so it reflects the source rows
        // even when the transfer later fails.
        dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(),
            @"Select ROW_NUMBER() OVER (ORDER BY PunchDateTime) AS Srno,t1.Cardno,CONVERT(VARCHAR(26), PunchDateTime, 109) as PunchDateTime from  dbo.tran_machinerawpunch t1 where    convert(char(10),PunchDateTime,112)  between '" + fdate.Trim() + "' and '" + tdate.Trim() + "'       order by  convert(char(10),PunchDateTime,101)");

        Grid1.DataSource = dt;
        Grid1.EmptyDataText = "No Data Found";
        Grid1.DataBind();

        if (cb_CompanyName.Text.Trim() == "KEKA_ERP")


        {
            // Nothing in this branch adds to toprow, so the Data.txt written below contains no
            // text.
            string toprow = "";

            try
            {
                // As in cmdsave_Click, the create is tried on every click and its error is
                // swallowed once the table exists.
                Database.ExecuteText(connstr,
         @"create Table KEKA_ERP(LogIndex Bigint identity(1,1),DeviceNumber int,UserID int, LogDate datetime, Direction int)");
            }
            catch (Exception)
            {


            }
            try
            {

                DataTable punches;
                punches = Database.ExecuteTextDataTable(Database._WF_APPLICATION,
                                           @"select   punchdatetime ,cardno,Machineno   from Tran_MachineRawPunch where      convert(varchar, punchdatetime,112)   Between   '" + fdate + "'  and   '" + tdate + "'  order by  punchdatetime ");

                // Each punch is skipped when the card already has a row at that exact second;
                // otherwise it is inserted with a direction set by parity.
                for (int j = 0; j < punches.Rows.Count; j++)
                {
                    int Cardno_ = int.Parse(punches.Rows[j]["cardno"].ToString());
                    string Machineno = punches.Rows[j]["Machineno"].ToString();
                    DateTime punchTime = DateTime.Parse(punches.Rows[j]["punchdatetime"].ToString());

                    DataTable existingRows = Database.ExecuteTextDataTable(connstr,
                   @"Select UserID from  KEKA_ERP  Where UserID=" + Cardno_ + " and LogDate= '" + punchTime.ToString("MMM dd yyyy HH:mm:ss") + "'");
                    if (existingRows.Rows.Count <= 0)
                    {

                        DataTable sameDayRows = Database.ExecuteTextDataTable(connstr,
                       @"Select UserID from  KEKA_ERP Where UserID=" + Cardno_ + " and convert(char(10), LogDate,112)= '" + punchTime.ToString("yyyyMMdd") + "'");
                        if (sameDayRows.Rows.Count == 0)
                        {
                            Database.ExecuteText(connstr,
                                  @"insert into KEKA_ERP(UserID,DeviceNumber,LogDate,Direction) values('" + Cardno_ + "'," + Machineno + ",'" + punchTime.ToString("MM/dd/yyyy HH:mm:ss") + "',0)");
                        }

                        // Same even/odd rule as cmdsave_Click: Direction equals the day's existing
                        // row count modulo 2.
                        if (sameDayRows.Rows.Count == 1)
                        {
                            Database.ExecuteText(connstr,
                                  @"insert into KEKA_ERP(UserID,DeviceNumber,LogDate,Direction) values('" + Cardno_ + "'," + Machineno + ",'" + punchTime.ToString("MM/dd/yyyy HH:mm:ss") + "',1)");
                        }
                        else if (sameDayRows.Rows.Count > 1)
                        {
                            if (sameDayRows.Rows.Count % 2 == 0)
                            {
                                Database.ExecuteText(connstr,
                                @"insert into KEKA_ERP(UserID,DeviceNumber,LogDate,Direction) values('" + Cardno_ + "'," + Machineno + ",'" + punchTime.ToString("MM/dd/yyyy HH:mm:ss") + "',0)");
                            }
                            else
                            {
                                Database.ExecuteText(connstr,
                                 @"insert into KEKA_ERP(UserID,DeviceNumber,LogDate,Direction) values('" + Cardno_ + "'," + Machineno + ",'" + punchTime.ToString("MM/dd/yyyy HH:mm:ss") + "',1)");
                            }
                        }
                    }
                }

                // Clears buffered output and answers with a download named Data.txt of type
                // application/text. Response.End stops the page by raising ThreadAbortException,
                // which the catch below cannot keep from ending the request, so the alert after it
                // is not registered and the browser receives only the file.
                Response.Clear();
                Response.Buffer = true;

                Response.AddHeader("content-disposition", "attachment;filename=Data.txt");
                Response.Charset = "";
                Response.ContentType = "application/text";
                Response.Output.Write(toprow);
                Response.Flush();
                Response.End();



                string script = "<script> alert('Message: Data Transfer Complete')</script>";
                Page.RegisterStartupScript("vv", script.ToString());
            }
            catch (Exception)
            {

            }



        }
        else
        {

            // Same Attendance transfer as in cmdsave_Click: the table is created on first use and
            // no direction is stored.
            if (cb_CompanyName.Text.Trim() == "greytHR")
            {
                try
                {
                    Database.ExecuteText(connstr,
               @"CREATE TABLE [dbo].[Attendance]([id][int] NULL,[EmployeeNumber][nvarchar](10) NULL,[EmployeeName][nvarchar](200) NULL,[AccessCardNumber][nvarchar](20) NULL,[AttDateandTime][datetime] NULL,[DoorName][nvarchar](50) NULL) ON[PRIMARY]");
                }
                catch (Exception)
                {


                }
                try
                {


                    DataTable punches;
                    // The join with mst_employee drops punches whose card has no employee row, and
                    // this query runs on connstr rather than on Database._WF_APPLICATION.
                    punches = Database.ExecuteTextDataTable(connstr,
 @"select   punchdatetime ,t.cardno,machineno ,empname  from Tran_MachineRawPunch t,mst_employee e where  e.cardno=t.cardno  and       convert(varchar, punchdatetime,112)   Between       '" + fdate + "'  and   '" + tdate + "'  order by  punchdatetime ");



                    for (int j = 0; j < punches.Rows.Count; j++)
                    {
                        int Cardno_ = int.Parse(punches.Rows[j]["cardno"].ToString());
                        string empname = punches.Rows[j]["empname"].ToString().Replace("'", "''");
                        string Machineno = punches.Rows[j]["machineno"].ToString();
                        DateTime punchTime = DateTime.Parse(punches.Rows[j]["punchdatetime"].ToString());
                       
                        // The duplicate check compares to the minute, as the insert below keeps
                        // only minutes.
                        DataTable existingRows = Database.ExecuteTextDataTable(connstr,
                       @"Select EmployeeNumber from  Attendance Where EmployeeNumber=" + Cardno_ + " and AttDateandTime= '" + punchTime.ToString("MMM dd yyyy HH:mm") + "'");
                        if (existingRows.Rows.Count <= 0)
                        {
                            // The card number fills both EmployeeNumber and AccessCardNumber, and
                            // DoorName receives the machine number.
                            Database.ExecuteText(connstr,
                                  @"insert into Attendance(EmployeeNumber,EmployeeName,AccessCardNumber,AttDateandTime,DoorName) Values('" + Cardno_ + "','" + empname + "','" + Cardno_ + "','" + punchTime.ToString("MM/dd/yyyy HH:mm") + "','" + Machineno + "')");
                        }








                    }

                    string script = "<script> alert('Message: Data Transfer Complete')</script>";
                    Page.RegisterStartupScript("vv", script.ToString());
                }
                catch (Exception)
                {
                    Page.RegisterStartupScript("vv", "<script> alert('Message: Data Transfer Failed')</script>");
                }



            }
            else
            {

                // Writes into AttenInfo, which must already exist because this branch never
                // creates it.
                if (cb_CompanyName.Text.Trim() == "Spine_HRMS")
                {
                    try
                    {
                        DataTable punches;
                        punches = Database.ExecuteTextDataTable(Database._WF_APPLICATION,
@"select   punchdatetime ,cardno   from Tran_MachineRawPunch where      convert(varchar, punchdatetime,112)   Between   '" + fdate + "'  and   '" + tdate + "' order by  punchdatetime ");
                        for (int j = 0; j < punches.Rows.Count; j++)
                        {
                            int Cardno_ = int.Parse(punches.Rows[j]["cardno"].ToString());

                            DateTime punchTime = DateTime.Parse(punches.Rows[j]["punchdatetime"].ToString());
                            DataTable existingRows = Database.ExecuteTextDataTable(connstr,
                       @"Select TicketNo from  AttenInfo Where TicketNo=" + Cardno_ + " and EntryDate= '" + punchTime.ToString("MMM dd yyyy HH:mm:ss") + "'");
                            if (existingRows.Rows.Count <= 0)
                            {
                                // This count covers only the ticket's rows on the punch's day.
                                int totalcount = int.Parse(Database.ExecuteTextDataTable(connstr,
                  @"Select  isnull( count(TicketNo),0) as total from  AttenInfo Where TicketNo=" + Cardno_ + " and convert(char(10), EntryDate,112)= '" + punchTime.ToString("yyyyMMdd") + "'").Rows[0]["total"].ToString());



                                // Even day totals give 'I' and odd ones 'O', so the day's first
                                // punch is 'I', the second 'O' and the third 'I' again.
                                if (totalcount == 0)
                                {
                                    Database.ExecuteText(connstr,
                                        @"insert into AttenInfo(EmpCode,TicketNo,EntryDate,EntryTime,InOutFlag) values('" + Cardno_ + "'," + Cardno_ + ",'" + punchTime.ToString("MM/dd/yyyy HH:mm:ss") + "','" + punchTime.ToString("MM/dd/yyyy HH:mm:ss") + "','I')");
                                }

                                if (totalcount == 1)
                                {
                                    Database.ExecuteText(connstr,
                                        @"insert into AttenInfo(EmpCode,TicketNo,EntryDate,EntryTime,InOutFlag) values('" + Cardno_ + "'," + Cardno_ + ",'" + punchTime.ToString("MM/dd/yyyy HH:mm:ss") + "','" + punchTime.ToString("MM/dd/yyyy HH:mm:ss") + "','O')");
                                }
                                else if (totalcount > 1)
                                {
                                    if (totalcount % 2 == 0)
                                    {
                                        Database.ExecuteText(connstr,
                                        @"insert into AttenInfo(EmpCode,TicketNo,EntryDate,EntryTime,InOutFlag) values('" + Cardno_ + "'," + Cardno_ + ",'" + punchTime.ToString("MM/dd/yyyy HH:mm:ss") + "','" + punchTime.ToString("MM/dd/yyyy HH:mm:ss") + "','I')");

                                    }
                                    else
                                    {
                                        Database.ExecuteText(connstr,
                                         @"insert into AttenInfo(EmpCode,TicketNo,EntryDate,EntryTime,InOutFlag) values('" + Cardno_ + "'," + Cardno_ + ",'" + punchTime.ToString("MM/dd/yyyy HH:mm:ss") + "','" + punchTime.ToString("MM/dd/yyyy HH:mm:ss") + "','O')");

                                    }
                                }
                            }
                        }
                        string script = "<script> alert('Message: Data Transfer Complete')</script>";
                        Page.RegisterStartupScript("vv", script.ToString());
                    }
                    catch (Exception)
                    {
                        Page.RegisterStartupScript("vv", "<script> alert('Message: Data Transfer Failed')</script>");
                    }

                }
                else
                {
                    if (cb_CompanyName.Text.Trim() == "Ascent_HRMS")
                    {
                        // Like the cmdsave_Click branch, lookups and inserts here use
                        // _WF_APPLICATION regardless of what connstr held.
                        connstr = Database._WF_APPLICATION;
                        try
                        {
                            Database.ExecuteText(Database._WF_APPLICATION,
                          @"Create table Ascent_HRMS(ID Bigint Identity(1, 1), EmpNo Varchar(50), UserID Varchar(50), PunchTime datetime, Mode varchar(1), IP varchar(25), BattchID  Varchar(50), IsProcessed bit)");
                        }
                        catch (Exception)
                        {


                        }
                        try
                        {
                            DataTable punches;
                            punches = Database.ExecuteTextDataTable(Database._WF_APPLICATION,
                                                       @"select   punchdatetime ,cardno,Machineno   from Tran_MachineRawPunch where      convert(varchar, punchdatetime,112)  Between   '" + fdate + "'  and   '" + tdate + "'  order by  punchdatetime ");

                            for (int j = 0; j < punches.Rows.Count; j++)
                            {
                                int Cardno_ = int.Parse(punches.Rows[j]["cardno"].ToString());
                                // A non-numeric machine number throws here and ends the run with
                                // the failure alert.
                                int Machineno = int.Parse(punches.Rows[j]["Machineno"].ToString());
                                DateTime punchTime = DateTime.Parse(punches.Rows[j]["punchdatetime"].ToString());

                                DataTable existingRows = Database.ExecuteTextDataTable(connstr,
                           @"Select * from  Ascent_HRMS Where UserID=" + Cardno_ + " and PunchTime= '" + punchTime.ToString("MMM dd yyyy HH:mm:ss") + "'");
                                if (existingRows.Rows.Count <= 0)
                                {
                                    DataTable sameDayRows = Database.ExecuteTextDataTable(connstr,
                           @"Select * from  Ascent_HRMS Where UserID=" + Cardno_ + " and convert(char(10), PunchTime,112)= '" + punchTime.ToString("yyyyMMdd") + "'");
                                    // Mode is 'I' for an even count of the card's rows that day
                                    // and 'O' for an odd count; the machine number goes into IP.
                                    if (sameDayRows.Rows.Count == 0)
                                    {
                                        Database.ExecuteText(connstr,
                                            @"insert into Ascent_HRMS(EmpNo,UserID,PunchTime,Mode,IP,IsProcessed) values('" + Cardno_ + "'," + Cardno_ + ",'" + punchTime.ToString("MM/dd/yyyy HH:mm:ss") + "','I','" + Machineno + "',0)");
                                    }

                                    if (sameDayRows.Rows.Count == 1)
                                    {
                                        Database.ExecuteText(connstr,
                                            @"insert into Ascent_HRMS(EmpNo,UserID,PunchTime,Mode,IP,IsProcessed) values('" + Cardno_ + "'," + Cardno_ + " ,'" + punchTime.ToString("MM/dd/yyyy HH:mm:ss") + "','O','" + Machineno + "',0)");
                                    }
                                    else if (sameDayRows.Rows.Count > 1)
                                    {
                                        if (sameDayRows.Rows.Count % 2 == 0)
                                        {
                                            Database.ExecuteText(connstr,
                                            @"insert into Ascent_HRMS(EmpNo,UserID,PunchTime,Mode,IP,IsProcessed) values('" + Cardno_ + "'," + Cardno_ + ",'" + punchTime.ToString("MM/dd/yyyy HH:mm:ss") + "','I','" + Machineno + "',0)");

                                        }
                                        else
                                        {
                                            Database.ExecuteText(connstr,
                                             @"insert into Ascent_HRMS(EmpNo,UserID,PunchTime,Mode,IP,IsProcessed) values('" + Cardno_ + "'," + Cardno_ + ",'" + punchTime.ToString("MM/dd/yyyy HH:mm:ss") + "','O','" + Machineno + "',0)");

                                        }
                                    }
                                }

                            }

                            string script = "<script> alert('Message: Data Transfer Complete')</script>";
                            Page.RegisterStartupScript("vv", script.ToString());
                        }
                        catch (Exception)
                        {
                            Page.RegisterStartupScript("vv", "<script> alert('Message: Data Transfer Failed')</script>");
                        }
                    }
                }
            }


  
        }

    }
    /// <summary>
    /// Goes back to welcome.aspx without touching any data.
    /// </summary>
    protected void cmdcancel_Click(object sender, EventArgs e)
    {

       
        Response.Redirect("welcome.aspx");

    }
}
