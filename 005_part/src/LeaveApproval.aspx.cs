/*
 * Shows one leave application, picked by the RowId query value, so a reviewer can approve or
 * reject it, then saves the decision and refreshes attendance. On the first request only,
 * Page_Load loads captions from an XML file named by the session language, fills the leave-type
 * list, and reads the application joined with the employee's company, department and designation
 * into the form. cmdsave_Click may email the applicant, updates the application row, and stamps
 * leave amounts on attendance rows when the leave is approved. It then starts the attendance
 * recalculation and returns to the list page. The employee id is carried between requests in
 * ViewState, and every query uses the connection string stored in the session under con.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.SessionState;
using System.Xml;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Data.Odbc;
using System.IO;
using System.Net.Mail;
public partial class LeaveApproval : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{

    /// <summary>
    /// Static, so one value is held for the whole application rather than per page instance.
    /// cmdsave_Click reads its own copy from ViewState instead.
    /// </summary>
    public static double empid = 0;
    /// <summary>
    /// Set from the loaded application's email column. The mail step in cmdsave_Click sends to the
    /// text box value, not to this field.
    /// </summary>
    public static string emailaddress;
    /// <summary>
    /// Company name of the loaded employee, also kept in ViewState["cname"], which is the copy the
    /// email signature reads.
    /// </summary>
    public static string cname;

    /// <summary>
    /// Doubles every single quote so the value can sit inside a quoted SQL string literal, and
    /// turns null into an empty string. For example, O'Neil becomes O''Neil.
    /// </summary>
    private static string SqlText(string value)
    {
        return value == null ? "" : value.Replace("'", "''");
    }

    /// <summary>
    /// Everything except the no-cache header runs only on the first GET. Postbacks keep the form's
    /// values through view state and control state.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Tells browsers not to cache the page, so going back after a save reloads current data
        // instead of a stale form.
        Response.Cache.SetCacheability(HttpCacheability.NoCache);

        if (!IsPostBack)
        {
            // The employee identity fields are marked readonly in the browser. The reviewer edits
            // only the leave details, status and remark.
            txtpaycode.Attributes.Add("readonly", "readonly");
            txtName.Attributes.Add("readonly", "readonly");
            txtdesignation.Attributes.Add("readonly", "readonly");
            txtcompnay.Attributes.Add("readonly", "readonly");
            txtcardno.Attributes.Add("readonly", "readonly");
            txtdepartment.Attributes.Add("readonly", "readonly");
            TxtEmail.Attributes.Add("readonly", "readonly");
            // A menutype of H gives the full-width container class. Any other value gives the
            // fixed-width one.
            if (Database.menutype == "H")
            {
                LeaveApproval12.Attributes.Add("class", "container-fluid");

            }
            else
            {
                LeaveApproval12.Attributes.Add("class", "container");
            }
            if (Session["language"] != null)
            {
                // The session value is used as a file name under App_Data. For example, a value of
                // Persian reads Persian.xml.
                string xmlLanguagefilePath = Session["language"].ToString().Trim();


                XmlTextReader xmlreader = new XmlTextReader(Server.MapPath("~/App_Data/" + xmlLanguagefilePath + ".xml"));
                DataSet ds = new DataSet();
                ds.ReadXml(xmlreader);
                xmlreader.Close();

                // Each caption comes from row 0 of the LeaveApproval table in the XML. The two
                // button captions come from the LeaveApplication table, so the language file must
                // contain both tables.
                if ((ds.Tables.Count != 0))
                {
                    lblAddEditLeaveApplication.Text = ds.Tables["LeaveApproval"].Rows[0]["lblAddEditLeaveApplication"].ToString();
                    lblEmployeeDetails.Text = ds.Tables["LeaveApproval"].Rows[0]["lblEmployeeDetails"].ToString();
                    Label22.Text = ds.Tables["LeaveApproval"].Rows[0]["label22"].ToString();
                    Label21.Text = ds.Tables["LeaveApproval"].Rows[0]["label21"].ToString();
                    Label24.Text = ds.Tables["LeaveApproval"].Rows[0]["label24"].ToString();
                    // Label4 shows the same label24 caption as Label24.
                    Label4.Text = ds.Tables["LeaveApproval"].Rows[0]["label24"].ToString();
                    Label12.Text = ds.Tables["LeaveApproval"].Rows[0]["label12"].ToString();
                    Label13.Text = ds.Tables["LeaveApproval"].Rows[0]["label13"].ToString();
                    Label5.Text = ds.Tables["LeaveApproval"].Rows[0]["label5"].ToString();
                    Label6.Text = ds.Tables["LeaveApproval"].Rows[0]["label6"].ToString();
                    Label7.Text = ds.Tables["LeaveApproval"].Rows[0]["label7"].ToString();
                    Label8.Text = ds.Tables["LeaveApproval"].Rows[0]["label8"].ToString();
                    Label25.Text = ds.Tables["LeaveApproval"].Rows[0]["label25"].ToString();
                    lblLeaveDetails.Text = ds.Tables["LeaveApproval"].Rows[0]["lblLeaveDetails"].ToString();
                    Label1.Text = ds.Tables["LeaveApproval"].Rows[0]["label1"].ToString();
                    Label2.Text = ds.Tables["LeaveApproval"].Rows[0]["label2"].ToString();
                    Label3.Text = ds.Tables["LeaveApproval"].Rows[0]["label3"].ToString();
                    lblLeaveDuration.Text = ds.Tables["LeaveApproval"].Rows[0]["lblLeaveDuration"].ToString();
                    lblQuarter.Text = ds.Tables["LeaveApproval"].Rows[0]["lblQuarter"].ToString();
                    lblHalfDay.Text = ds.Tables["LeaveApproval"].Rows[0]["lblHalfDay"].ToString();
                    lblFullDay.Text = ds.Tables["LeaveApproval"].Rows[0]["lblFullDay"].ToString();
                    cmdsave.Text = ds.Tables["LeaveApplication"].Rows[0]["cmdsave"].ToString();
                    cmdcancel.Text = ds.Tables["LeaveApplication"].Rows[0]["cmdcancel"].ToString();
                 
                }

            }
            // Persian users get panels in place of the plain date text boxes. The converted dates
            // go into txtfromdate1 and txtdateto1, which the save step reads for this language.
            if (Session["language"] == "Persian")
            {

                txtfromdate.Visible = false;
                Panel6.Visible = true;
                txtdateto.Visible = false;
                Panel1.Visible = true;
            }

            // Without a logged-in user id the request goes to the login page. The language
            // captions above have already been loaded by this point.
            if (Session["uid"] == null)
            {
                Response.Redirect("Default.aspx");
                return;
            }

            // The list's values are LeaveTypeId and its text is the type code, aliased as
            // LTypeName. The application's LeaveId can then be selected by value further down.
            DataTable leaveTypes = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "   SELECT [LeaveTypeId],LTypeCode  as [LTypeName] FROM [Mst_LeaveType]  Order by [LTypeName]  ");

            cboleavename.DataSource = leaveTypes;
            cboleavename.DataValueField = leaveTypes.Columns[0].ToString();
            cboleavename.DataTextField = leaveTypes.Columns[1].ToString();
            cboleavename.DataBind();
            // RowId must be present and numeric. Otherwise this line throws before any application
            // data is loaded.
            int RowId = Convert.ToInt32(Request.QueryString["RowId"].ToString());
            DataTable leaveRows = null;
            try
            {


                // An implicit inner join: a row comes back only if the employee, department, leave
                // type, company and designation all match. Both dates are formatted with style
                // 103, which is dd/mm/yyyy.
                leaveRows = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "SELECT StartTime,EndTime, Leave.RwId,emp.EmailAddress,CONVERT(varchar(10), FromDate,103) as fromDate, Reason,Remark, CONVERT(varchar(10), ToDate,103) as ToDate,Leave.Leaveid,Dur1,Dur2,Dur3,Dur4,ApprovedStatus,emp.empid,emp.empcode,Emp.Empname,emp.FatherName,com.CompanyName,desig.Desig_Name,emp.companyid,emp.CardNo,Dept.Dept_name ,leavetype.LTypeName,Leave.ApplicationDate " +
                               "FROM mst_LeaveApplication Leave,mst_Employee emp,Mst_LeaveType leavetype,mst_department Dept,Mst_Company com ,Mst_Designation desig " +
                               " WHERE Leave.empid=emp.empid and emp.deptid=dept.deptid and Leave.leaveid=leavetype.leaveTypeid and com.Companyid=emp.companyid and desig.desigId=emp.desigId and rwid =" + RowId + "");

            }
            catch (Exception ex)
            {
                // Only the error for a missing StartTime column is handled. It adds StartTime and
                // EndTime columns of up to seven characters, sets every existing row to 00:00, and
                // runs the same query again.
                if (ex.Message.ToString().Contains("Invalid column name 'StartTime'."))
                {

                    Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "alter  Table  mst_LeaveApplication Add StartTime Nvarchar(7),EndTime Nvarchar(7)");

                    Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "update  mst_LeaveApplication set StartTime='00:00',EndTime='00:00'");
                    
                    leaveRows = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "SELECT StartTime,EndTime, Leave.RwId,emp.EmailAddress,CONVERT(varchar(10), FromDate,103) as fromDate, Reason,Remark, CONVERT(varchar(10), ToDate,103) as ToDate,Leave.Leaveid,Dur1,Dur2,Dur3,Dur4,ApprovedStatus,emp.empid,emp.empcode,Emp.Empname,emp.FatherName,com.CompanyName,desig.Desig_Name,emp.companyid,emp.CardNo,Dept.Dept_name ,leavetype.LTypeName,Leave.ApplicationDate " +
                              "FROM mst_LeaveApplication Leave,mst_Employee emp,Mst_LeaveType leavetype,mst_department Dept,Mst_Company com ,Mst_Designation desig " +
                              " WHERE Leave.empid=emp.empid and emp.deptid=dept.deptid and Leave.leaveid=leavetype.leaveTypeid and com.Companyid=emp.companyid and desig.desigId=emp.desigId and rwid =" + RowId + "");

                }
            }
            if (leaveRows.Rows.Count > 0)
            {



                // ViewState["empid"] is the copy that cmdsave_Click relies on. The static field is
                // shared across the application.
                empid = Convert.ToInt32(leaveRows.Rows[0]["Empid"].ToString());
                ViewState["empid"] = Convert.ToDouble(leaveRows.Rows[0]["Empid"].ToString());
                TxtHours.Value = leaveRows.Rows[0]["StartTime"].ToString();
                TxttoHours.Value = leaveRows.Rows[0]["EndTime"].ToString();


                txtcardno.Text = leaveRows.Rows[0]["CardNo"].ToString();
                // Each of the four duration columns holds its label or an empty string. The checks
                // run in order and each one clears the other boxes, so a later match wins. If
                // several columns are set, Full Day ends up checked.
                if (leaveRows.Rows[0]["dur1"].ToString() == "Quarter")
                {
                    cboquarter.Checked = true;
                    cbothreefourth.Checked = false;
                    cbohalfday.Checked = false;
                    cbofullday.Checked = false;
                }

                if (leaveRows.Rows[0]["dur2"].ToString() == "Half Day")
                {
                    cboquarter.Checked = false;
                    cbothreefourth.Checked = false;
                    cbohalfday.Checked = true;
                    cbofullday.Checked = false;
                }
                // Three Fourth is the hourly option, so the from-time and to-time inputs and their
                // labels are shown as well.
                if (leaveRows.Rows[0]["dur3"].ToString() == "Three Fourth")
                {
                    Label9.Visible = true;
                    Label6.Visible = true;
                    TxtHours.Visible = true;
                    TxttoHours.Visible = true;
                    cboquarter.Checked = false;
                    cbothreefourth.Checked = true;
                    cbohalfday.Checked = false;
                    cbofullday.Checked = false;
                }
                if (leaveRows.Rows[0]["dur4"].ToString() == "Full Day")
                {
                    cbofullday.Checked = true;
                    cbothreefourth.Checked = false;
                    cbohalfday.Checked = false;
                    cboquarter.Checked = false;
                }
                if (leaveRows.Rows[0]["dur4"].ToString() == "Full Day")
                {
                    cboquarter.Checked = false;
                    cbothreefourth.Checked = false;
                    cbohalfday.Checked = false;
                    cbofullday.Checked = true;
                }



                txtpaycode.Text = leaveRows.Rows[0]["empcode"].ToString();
                txtName.Text = leaveRows.Rows[0]["empname"].ToString();
                // The stored LeaveId must be one of the values bound from Mst_LeaveType a few
                // lines above.
                cboleavename.SelectedValue = leaveRows.Rows[0]["LeaveId"].ToString();

                txtName.Text = leaveRows.Rows[0]["empname"].ToString();
                txtfarther.Text = leaveRows.Rows[0]["Fathername"].ToString();
                TxtEmail.Text = leaveRows.Rows[0]["EmailAddress"].ToString();
                txtdesignation.Text = leaveRows.Rows[0]["Desig_Name"].ToString();

                txtcompnay.Text = leaveRows.Rows[0]["companyname"].ToString();
                txtdepartment.Text = leaveRows.Rows[0]["Dept_Name"].ToString();
                txtfromdate.Text = leaveRows.Rows[0]["FromDate"].ToString();
                // Converts the dd/mm/yyyy text into mm/dd/yyyy order before parsing, then shows it
                // as a Persian date. Any parse or conversion failure is ignored, which leaves the
                // Persian field empty.
                if (Session["language"] == "Persian")
                {
                    try
                    {
                        DateTime dtpersian = DateTime.Parse(txtfromdate.Text.Substring(3, 2) + "/" + txtfromdate.Text.Substring(0, 2) + "/" + txtfromdate.Text.Substring(6, 4));
                       txtfromdate1.Text = Database.getPersianDate(dtpersian);
                    }
                    catch (Exception) { }
                }
                txtdateto.Text = leaveRows.Rows[0]["ToDate"].ToString();
                if (Session["language"] == "Persian")
                {
                    try
                    {
                        DateTime dtpersian = DateTime.Parse(txtdateto.Text.Substring(3, 2) + "/" + txtdateto.Text.Substring(0, 2) + "/" + txtdateto.Text.Substring(6, 4));
                        txtdateto1.Text = Database.getPersianDate(dtpersian);
                    }
                    catch (Exception) { }
                }

                txtreason.Text = leaveRows.Rows[0]["Reason"].ToString();
                Txtremark.Text = leaveRows.Rows[0]["Remark"].ToString();

                emailaddress = leaveRows.Rows[0]["EmailAddress"].ToString();
                // Selects the status item whose value matches the stored ApprovedStatus.
                cboStatus.Text = leaveRows.Rows[0]["ApprovedStatus"].ToString();
                cname = leaveRows.Rows[0]["Companyname"].ToString();
                ViewState["cname"] = leaveRows.Rows[0]["Companyname"].ToString();

            }


        }
    }
    /// <summary>
    /// Checks the input, optionally emails the applicant, then updates the application row, the
    /// attendance rows and the computed attendance. The mail step runs before the database update,
    /// so mail goes out even if the save later fails.
    /// </summary>
    protected void cmdsave_Click(object sender, EventArgs e)
    {

        // Any of =, < or > in a checked field clears that field and stops the save, with no
        // message shown. Only the first offending field is cleared.
        char[] arrCharInput = { '=', '<', '>' };
        // A local that hides the static field. It reads the id stored in ViewState by Page_Load or
        // txtpaycode_TextChanged, and defaults to 0 if none is stored.
        double empid = ViewState["empid"] == null ? 0 : Convert.ToDouble(ViewState["empid"]);

        if (TxtEmail.Text.IndexOfAny(arrCharInput) >= 0)
        {
            TxtEmail.Text = "";
            return;
        }
        if (txtreason.Text.IndexOfAny(arrCharInput) >= 0)
        {
            txtreason.Text = "";
            return;
        }
        if (Txtremark.Text.IndexOfAny(arrCharInput) >= 0)
        {
            Txtremark.Text = "";
            return;
        }

        if (txtfromdate.Text.IndexOfAny(arrCharInput) >= 0)
        {
            txtfromdate.Text = "";
            return;
        }
        if (txtfromdate1.Text.IndexOfAny(arrCharInput) >= 0)
        {
            txtfromdate1.Text = "";
            return;
        }
        if (txtfarther.Text.IndexOfAny(arrCharInput) >= 0)
        {
            txtfarther.Text = "";
            return;
        }

        if (txtpaycode.Text.IndexOfAny(arrCharInput) >= 0)
        {
            txtpaycode.Text = "";
            return;
        }
        if (cbothreefourth.Checked == true)
        {
            // Hourly leave needs both times changed from 00:00, the default the schema upgrade
            // writes. If either one is still 00:00, an alert is shown and nothing is saved.
            if (TxtHours.Value == "00:00" || TxttoHours.Value == "00:00")
            {
                                            string script1 = "<script> alert('Message: Specify From Time and To Time to define hourly leave duration')</script>";
                                            Page.RegisterStartupScript("vv", script1.ToString());
                return;
            }
        }
        // Mail is tried only when an address is shown. Failures in this block are swallowed, so
        // the save below still runs.
        if (TxtEmail.Text.Length > 0)
        {
            try
            {
                string toAddress = TxtEmail.Text.Trim();

                // The template is read from App_Data. It holds a company-name placeholder and a
                // marker where the leave details are inserted.
                string mailBody = File.ReadAllText(MapPath("~/App_Data/Leaveapplication.txt"));

                string companysql = "SELECT [EmpId],[EmpName],[SuperiourName],[FatherName],Mst_Department.Dept_name as Dept_Name, [EmpCode],[CardNo],e.[CompanyId],e.[DeptId],[DesigId],[BranchId],[OTimePoliceId],convert(char(10),[DateofJoin],103) as  [DateofJoin],[ShiftId],c.companyName ,[ShiftType],[ShiftPatternId],[IsAutoShift],[Auto_Shifts],[FirstOffDay],[SecondOffDayType],[SecondOffDay],[HalfDayShiftId],[SecondWeekOffDays],[ShiftRemaindays],[CDays],convert(char(10),[ShiftStartDate],103) as [ShiftStartDate] ,[ShiftCode],[HalfDayShiftCode] FROM [Mst_Employee] e ,Mst_Department,Mst_Company c  WHERE c.companyId=e.companyId and Mst_Department.Deptid=e.DEPTID and   e.[Empcode] ='" + SqlText(txtpaycode.Text) + "' ORDER BY [EmpId] ";
                DataTable dtCompany = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), companysql);
                // When an employee with this code exists, the placeholder becomes that employee's
                // company name. Otherwise the next Replace removes the placeholder.
                if (dtCompany.Rows.Count > 0)
                {
                    mailBody = mailBody.Replace("The PriroTix Co.Limited", dtCompany.Rows[0]["CompanyName"].ToString());
                }
                // The status written into the mail is the status list's current value. The
                // signature is the company name saved in ViewState.
                string leaveDetails = "<b>Leave Application Status:</b><br><br><b>Leave Application from </b>" + txtfromdate.Text + " to " + txtdateto.Text + "<br><br><b>Employee Code:</b> </br> " + txtpaycode.Text + "<br><br><b>Employee Name: </b>" + txtName.Text + "<br><br><b>Department:</b> " + txtdepartment.Text + "<br><br><b>Leave Name:</b> " + cboleavename.SelectedItem.Text.ToString() + "<br>Status :" + cboStatus.Text + " <br><br><b>Remark:</b> " + Txtremark.Text + "<br><br><br><br><br><b>Thanks,</b><br><br><br>" + Convert.ToString(ViewState["cname"]);
                mailBody = mailBody.Replace("The PriroTix Co.Limited", "");
                mailBody = mailBody.Replace("Codehere", leaveDetails);

                try
                {
                    DataTable dtsmtp = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select Smtp_Name,Smtp_port,Smtp_Email,smtp_pwd  from SMS_API ");
                    // Sends only if an SMTP sender email and password longer than one character
                    // are configured in the first SMS_API row. Otherwise the mail is skipped
                    // without a message.
                    if (dtsmtp.Rows.Count > 0 && dtsmtp.Rows[0]["Smtp_Email"].ToString().Length > 1 && dtsmtp.Rows[0]["smtp_pwd"].ToString().Length > 1)
                    {
                        SendEmail email = new SendEmail();
                        email.sendmailUser(toAddress, mailBody, "Leave Application Status of " + txtName.Text, HttpContext.Current.Session["con"].ToString());
                        email.Dispose();
                    }
                }
                catch (Exception ex)
                {

                }
            }
            catch (Exception ex)
            {

            }

        }



        string apprstatus = "";
        int RowId = Convert.ToInt32(Request.QueryString["RowId"].ToString());
        // Any status other than Approved is stored as UnApproved.
        if (cboStatus.SelectedValue.ToString() == "Approved")
        {
            apprstatus = "Approved";
        }
        else { apprstatus = "UnApproved"; }

        // The four duration values use the same literals that Page_Load compares against. Each
        // unchecked option stores an empty string.
        string dur1 = "";
        if (cboquarter.Checked == true)
        {
            dur1 = "Quarter";
        }
        else
        {
            dur1 = "";
        }
        string dur2 = "";
        if (cbohalfday.Checked == true)
        {
            dur2 = "Half Day";
        }
        else
        {
            dur2 = "";
        }
        string dur3 = "";
        if (cbothreefourth.Checked == true)
        {
            dur3 = "Three Fourth";
        }
        else
        {
            dur3 = "";
        }
        string dur4 = "";
        if (cbofullday.Checked == true)
        {
            dur4 = "Full Day";
        }

        else
        {
            dur4 = "";
        }


        // A RowId of 0 or less skips the whole save. Only the mail step above can have run.
        if (RowId > 0)
        {
            try
            {
                String StartDate = "";
                String EndDate = "";
                // The Persian dates are read as yyyy/MM/dd text. Their year, month and day
                // substrings at positions 0, 5 and 8 are passed with the format MM/dd/yyyy.
                if (Session["language"] == "Persian")
                {
                    StartDate = Database.getEnglishDate(txtfromdate1.Text.Substring(0, 4), txtfromdate1.Text.Substring(5, 2), txtfromdate1.Text.Substring(8, 2), "MM/dd/yyyy");
                    EndDate = Database.getEnglishDate(txtdateto1.Text.Substring(0, 4), txtdateto1.Text.Substring(5, 2), txtdateto1.Text.Substring(8, 2), "MM/dd/yyyy");

                }
                else
                {
                    // Rearranges dd/MM/yyyy text into yyyy/MM/dd by taking the substrings at
                    // positions 6, 3 and 0.
                    StartDate = txtfromdate.Text.ToString().Substring(6, 4) + "/" + txtfromdate.Text.ToString().Substring(3, 2) + "/" + txtfromdate.Text.ToString().Substring(0, 2);
                    EndDate = txtdateto.Text.Substring(6, 4) + "/" + txtdateto.Text.Substring(3, 2) + "/" + txtdateto.Text.Substring(0, 2);
                }
                try
                {
                    // Widens ApprovedBy to 100 characters on each save. Any error from this change
                    // is ignored.
                    Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Alter table Mst_LeaveApplication Alter column  ApprovedBy Nvarchar(100)");
                }
                catch (Exception ex)
                { }
                // ApprovedBy comes from the session display name, so a missing name sends the user
                // to the login page instead of saving.
                if (Session["DisplayName"] == null)
                {
                    Response.Redirect("default.aspx");

                }
               
                // ApprovedDate uses the database server's clock through GetDate(). StartTime and
                // EndTime are saved whatever duration is chosen.
                Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "update  Mst_LeaveApplication set  [Fromdate]='" + SqlText(StartDate) + "',[Todate]='" + SqlText(EndDate) + "', [ApprovedStatus]='" + apprstatus + "', [ApprovedDate]=GetDate(),[Remark]='" + SqlText(Txtremark.Text) + "',ApprovedBy='" + SqlText(Session["DisplayName"].ToString()) + "',Dur1='" + dur1 + "', Dur2='" + dur2 + "', Dur3='" + dur3 + "', Dur4='" + dur4 + "' ,StartTime='" + SqlText(TxtHours.Value) + "',EndTime='" + SqlText(TxttoHours.Value) + "' where [RwId] =" + RowId + "");
                // Only approvals touch attendance. The options are tested in this order: half day
                // sets 0.5 and quarter sets 0.25. Three fourth sets only the leave code. Anything
                // else, including full day or no box checked, sets 1. BETWEEN includes both the
                // start and end dates.
                if (apprstatus == "Approved")
                {
                    if (cbohalfday.Checked == true)
                    {
                        Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "Update Tran_Attendance Set  LeaveCode='" + cboleavename.SelectedItem.Text.ToString().Trim() + " ',LEAVEAMOUNT=.5,LeaveValue=.5  Where EmpId=" + empid + " And DateOffice between '" + SqlText(StartDate) + "' and '" + SqlText(EndDate) + "'  ");
                    }
                    else if (cboquarter.Checked == true)
                    {
                        Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "Update Tran_Attendance Set  LeaveCode='" + cboleavename.SelectedItem.Text.ToString().Trim() + " ',LEAVEAMOUNT=.25,LeaveValue=.25  Where EmpId=" + empid + " And DateOffice between '" + SqlText(StartDate) + "' and '" + SqlText(EndDate) + "'  ");
                    }
                    else if (cbothreefourth.Checked == true)
                    {
                        Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "Update Tran_Attendance Set  LeaveCode='" + cboleavename.SelectedItem.Text.ToString().Trim() + " '   Where EmpId=" + empid + " And DateOffice between '" + SqlText(StartDate) + "' and '" + SqlText(EndDate) + "'  ");
                    }
                    else
                    {
                        Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "Update Tran_Attendance Set   LeaveCode='" + cboleavename.SelectedItem.Text.ToString().Trim() + " ',LEAVEAMOUNT=1,LeaveValue=1  Where EmpId=" + empid + " And DateOffice between '" + SqlText(StartDate) + "' and '" + SqlText(EndDate) + "'  ");
                    }
                }
                try
                {
                    // These dates always come from the plain date text boxes in dd/MM/yyyy form,
                    // whatever the language.
                    string Wfromdate = txtfromdate.Text.ToString().Substring(6, 4) + "/" + txtfromdate.Text.ToString().Substring(3, 2) + "/" + txtfromdate.Text.ToString().Substring(0, 2);
                    string todate = txtdateto.Text.Substring(6, 4) + "/" + txtdateto.Text.Substring(3, 2) + "/" + txtdateto.Text.Substring(0, 2);

                  // The holiday query matches on yyyyMMdd strings because style 112 renders
                  // holidaydate in that form.
                  int  cntholiday = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "SELECT holidaydate,empid  from Mst_Holiday where    convert(char(10) ,holidaydate,112)  between  '" + DateTime.Parse(Wfromdate).ToString("yyyyMMdd") + "' and  '" + DateTime.Parse(todate).ToString("yyyyMMdd") + "'").Rows.Count;
                    DataTable dtApi = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select * from  Sms_Api");
                    DataTable shiftt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select * from mst_shift order by shiftcode");
                    
                    try
                    {

                    

                        HttpContext.Current.Session["con"] = HttpContext.Current.Session["con"].ToString();
                        // Builds the duty register, passing the end date as both date arguments.
                        // The attendance calculation then runs across the full from-to range using
                        // the shift table loaded above, and errors from either step are swallowed.
                        AttendanceCalculation.GenerateDutyRegisterforMonthFast(empid,  DateTime.Parse(todate), DateTime.Parse(todate), HttpContext.Current.Session["con"].ToString());
                        DateTime fromdate = DateTime.Parse(Wfromdate);
                        DateTime ToDate = DateTime.Parse(todate);
                        try
                        {
                            Process_Data.CalculateAttendanceFast_New2025(empid, fromdate, ToDate, HttpContext.Current.Session["con"].ToString(), 0, shiftt);

                        }
                        catch (Exception ex)
                        {

                        }


                    }
                    catch (Exception ex)
                    {
                    }

                }
                catch (Exception ex)
                {

                }





                // Returns to the application list once the update has run.
                Response.Redirect("LeaveApplicationList.aspx");

            }
            catch (Exception ex)
            {
                 // Any failure in date parsing or the main update shows a generic alert and keeps
                 // the reviewer on the page.
                 string script = "<script> alert('Message: Please check your input')</script>";
                            Page.RegisterStartupScript("vv", script.ToString());
            }
        }
    }
    protected void cmdcancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("Welcome.aspx");
    }


    /// <summary>
    /// Looks up the typed employee code and fills the identity fields. The employee id goes into
    /// both the static field and ViewState, and the save step reads it from ViewState.
    /// </summary>
    protected void txtpaycode_TextChanged(object sender, EventArgs e)
    {
        DataTable employeeRows = Database.ExecuteTextDataTable(
                                HttpContext.Current.Session["con"].ToString(), "SELECT [EmpId],[EmpName],[SuperiourName],[FatherName],Mst_Department.Dept_name as Dept_Name, [EmpCode],[CardNo],[CompanyId],dbo.[Mst_Employee].[DeptId],[DesigId],[BranchId],[OTimePoliceId],convert(char(10),[DateofJoin],103) as  [DateofJoin],[ShiftId],[ShiftType],[ShiftPatternId],[IsAutoShift],[Auto_Shifts],[FirstOffDay],[SecondOffDayType],[SecondOffDay],[HalfDayShiftId],[SecondWeekOffDays],[ShiftRemaindays],[CDays],convert(char(10),[ShiftStartDate],103) as [ShiftStartDate] ,[ShiftCode],[HalfDayShiftCode] FROM dbo.[Mst_Employee] ,dbo.Mst_Department  WHERE Mst_Department.Deptid=dbo.[Mst_Employee].DEPTID and   [Empcode] = '" + SqlText(txtpaycode.Text.Trim()) + "' ORDER BY [EmpId]  ");
        if (employeeRows.Rows.Count > 0)
        {

            txtcardno.Text = employeeRows.Rows[0]["CardNo"].ToString();
            empid = Convert.ToDouble(employeeRows.Rows[0]["Empid"].ToString());
            ViewState["empid"] = Convert.ToDouble(employeeRows.Rows[0]["Empid"].ToString());
            txtName.Text = employeeRows.Rows[0]["empname"].ToString();
            txtfarther.Text = employeeRows.Rows[0]["Fathername"].ToString();
            txtdepartment.Text = employeeRows.Rows[0]["Dept_Name"].ToString();
        }
        else
        {
            txtcardno.Text = "";
            txtName.Text = "";
            txtfarther.Text = "";
            empid = 0;
            ViewState["empid"] = 0d;
        }
       
    }
    protected void SearchEmployee_Click(object sender, EventArgs e)
    {

    }
    protected void Button1_Click(object sender, EventArgs e)
    {
    }
   
    /// <summary>
    /// Shows the time labels and inputs only while the hourly three-fourth option is checked,
    /// matching what Page_Load does for a saved Three Fourth leave.
    /// </summary>
    protected void cbothreefourth_CheckedChanged(object sender, EventArgs e)
    {
        if (cbothreefourth.Checked == true)
        {
            Label9.Visible = true;
            Label6.Visible = true;
            TxtHours.Visible = true;
            TxttoHours.Visible = true;

        }
        else
        {
            Label9.Visible = false;
            Label6.Visible = false;
            TxtHours.Visible = false;
            TxttoHours.Visible = false;
        }

    }
}
