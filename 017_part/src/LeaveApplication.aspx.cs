/*
 * Lets a signed-in user with page permission 28 file a leave request for the employee whose id
 * comes in the "Empid" query string. On first load, Page_Load sets label text from a language XML
 * file, checks rights, fills the leave-type list, shows this year's balance for each leave code
 * and fills the employee fields. cmdsave_Click reads the id and balances again, refuses a request
 * longer than the chosen leave's balance, emails an HTML notice to department and branch addresses
 * when SMTP settings exist, and then inserts an 'UnApproved' row into Mst_LeaveApplication. Every
 * query goes through Database with the connection string held in Session["con"]. Dates move
 * between dd/MM/yyyy in the text boxes and yyyy/MM/dd, built by cutting substrings.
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
using System.Xml;
using TelreVo;
using System.IO;
using System.Net.Mail;

public partial class LeaveApplication : System.Web.UI.Page
{
  /// <summary>
  /// Superior employee id, taken from the SuperiourName column, or 1 when that is empty. A new page
  /// object is built for each request, so this value does not reach a later postback, and
  /// cmdsave_Click queries the superior again.
  /// </summary>
  public int Superiorid;
  /// <summary>
  /// Employee id set from the query string or from a pay-code lookup; like Superiorid it lasts only
  /// for the current request.
  /// </summary>
  public double empid = 0;
  protected void Page_Load(object sender, EventArgs e)
    {

        // Stops the browser from keeping a cached copy, so going back re-requests the form.
        Response.Cache.SetCacheability(HttpCacheability.NoCache);
        if (!IsPostBack)
        {
            txtpaycode.Attributes.Add("readonly", "readonly");
            txtName.Attributes.Add("readonly", "readonly");
            txtcardno.Attributes.Add("readonly", "readonly");
            // The menu type "H" gives a full-width layout; any other value gives the fixed-width
            // container.
            if (Database.menutype == "H")
            {
                Leaveapplication.Attributes.Add("class", "container-fluid");
            }
            else
            {
                Leaveapplication.Attributes.Add("class", "container");
            }
            //start of switching text depend upon the language xml file readding and assgning
            if (Session["language"] != null)
            {
                String selected_text = Session["language"].ToString().Trim();
                // Reads App_Data/<language>.xml; the file is expected to hold a LeaveApplication
                // table whose first row has a column for each label below.
                XmlTextReader reader = new XmlTextReader(Server.MapPath("~/App_Data/" + selected_text + ".xml"));
                DataSet ds = new DataSet();
                ds.ReadXml(reader);
                reader.Close();
                // When the file yields no tables the labels keep their markup text.
                if (ds.Tables.Count != 0)
                {
                    lblLeaveApplication.Text = ds.Tables["LeaveApplication"].Rows[0]["lblLeaveApplication"].ToString();
                    Label22.Text = ds.Tables["LeaveApplication"].Rows[0]["label22"].ToString();
                    Label21.Text = ds.Tables["LeaveApplication"].Rows[0]["label21"].ToString();
                    Label4.Text = ds.Tables["LeaveApplication"].Rows[0]["label4"].ToString();
                    Label12.Text = ds.Tables["LeaveApplication"].Rows[0]["label12"].ToString();
                    Label13.Text = ds.Tables["LeaveApplication"].Rows[0]["label13"].ToString();
                    Label5.Text = ds.Tables["LeaveApplication"].Rows[0]["label15"].ToString();
                    Label8.Text = ds.Tables["LeaveApplication"].Rows[0]["label8"].ToString();
                    lblLeaveDetails.Text = ds.Tables["LeaveApplication"].Rows[0]["lblLeaveDetails"].ToString();
                    Label1.Text = ds.Tables["LeaveApplication"].Rows[0]["label1"].ToString();
                    Label2.Text = ds.Tables["LeaveApplication"].Rows[0]["label2"].ToString();
                    lblLeaveDuration.Text = ds.Tables["LeaveApplication"].Rows[0]["lblLeaveDuration"].ToString();
                    lblQuarter.Text = ds.Tables["LeaveApplication"].Rows[0]["lblQuarter"].ToString();
                    lblHalfDay.Text = ds.Tables["LeaveApplication"].Rows[0]["lblHalfDay"].ToString();
                    lblFullDay.Text = ds.Tables["LeaveApplication"].Rows[0]["lblFullDay"].ToString();
                    cmdsave.Text = ds.Tables["LeaveApplication"].Rows[0]["cmdsave"].ToString();
                    cmdcancel.Text = ds.Tables["LeaveApplication"].Rows[0]["cmdcancel"].ToString();
                }
            }
            //end of switching text depend upon the language xml file readding and assgning
            if ((Session["language"] == "Persian"))
            {
                txtdateto.Visible = false;
                txtfromdate.Visible = false;
            }
            Title = "Realtime-Employee List For Leave";
            // Without a logged-in user id, the user is sent to the login page and the rest of the
            // setup is skipped.
            if (Session["uid"] == null)
            {
                Response.Redirect("Default.aspx");
                return;
            }
            // May redirect to welcome.aspx when the user lacks permission 28.
            CheckRights();

            // The from date starts as today in dd/MM/yyyy; later code takes characters 6 to 9 of
            // this value as the four-digit year.
            this.txtfromdate.Value = DateTime.Today.ToString("dd/MM/yyyy");
            DataTable dt;
            // Leave types sorted by code: the list value is LeaveTypeId and the text is LTypeCode,
            // and cmdsave_Click matches that text against the Leave column of the balance query.
            dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), " SELECT [LeaveTypeId],[LTypeCode] FROM [Mst_LeaveType]  Order by [LTypeCode]  ");
            cboleavename.DataSource = dt;
            cboleavename.DataValueField = dt.Columns[0].ToString();
            cboleavename.DataTextField = dt.Columns[1].ToString();
            cboleavename.DataBind();

            txtdateto.Value = DateTime.Today.ToString("dd/MM/yyyy");

            // The Empid query value must be present and must be an integer; otherwise this
            // conversion throws.
            empid = Convert.ToInt32(Request.QueryString["Empid"].ToString());
            string sYear = txtfromdate.Value.Substring(6, 4).ToString();
            DataTable leaveBalances = new DataTable();
            // Gives one row per leave code held in Mst_LeaveOpening for the employee and year:
            // Opening sums the opening amounts, Consume sums LeaveAmount from attendance, and
            // Balance subtracts the sum of LeaveValue. Example: openings of 10 and a LeaveValue
            // total of 3 give Balance 7.
            leaveBalances = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select sum(m.Opening) as Opening,(select isnull(sum(LeaveAmount),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + empid + " and year(DateOffice)=" + sYear + ") as Consume,sum(m.Opening)-(select isnull(sum(LeaveValue),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + empid + " and year(DateOffice)=" + sYear + ") as Balance, m.LTypeCode as Leave from  Mst_LeaveOpening m  where Empid=" + empid + " and YearNo=" + sYear + " Group by m.LTypeCode ");

            GridView1.EmptyDataText = "No Data Found";
            GridView1.DataSource = leaveBalances;

            GridView1.DataBind();


            DataTable employeeRows = new DataTable();
            // Loads the employee with the department name; date columns use SQL style 103
            // (dd/mm/yyyy).
            employeeRows = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), @"SELECT [EmpId],[EmpName],[SuperiourName],[FatherName],Mst_Department.Dept_name as Dept_Name, [EmpCode],[CardNo],[CompanyId],[Mst_Employee].[DeptId],[DesigId],[BranchId],[OTimePoliceId],convert(char(10),[DateofJoin],103) as  [DateofJoin],[ShiftId],[ShiftType],[ShiftPatternId],[IsAutoShift],[Auto_Shifts],[FirstOffDay],[SecondOffDayType],[SecondOffDay],[HalfDayShiftId],[SecondWeekOffDays],[ShiftRemaindays],[CDays],convert(char(10),[ShiftStartDate],103) as [ShiftStartDate] ,[ShiftCode],[HalfDayShiftCode] FROM [Mst_Employee] ,Mst_Department  WHERE Mst_Department.Deptid=[Mst_Employee].DEPTID and   [EMpid] = " + empid + " ");
            if ((employeeRows.Rows.Count > 0))
            {
                this.txtcardno.Text = employeeRows.Rows[0]["CardNo"].ToString();
                this.txtpaycode.Text = employeeRows.Rows[0]["Empcode"].ToString();
                this.txtName.Text = employeeRows.Rows[0]["empname"].ToString();
                this.txtfarther.Text = employeeRows.Rows[0]["Fathername"].ToString();
                // SuperiourName holds a numeric employee id; an empty value falls back to 1, and a
                // value that is not numeric makes int.Parse throw.
                if (employeeRows.Rows[0]["SuperiourName"].ToString() != "")
                {
                    Superiorid = int.Parse(employeeRows.Rows[0]["SuperiourName"].ToString());
                }
                else
                {
                    Superiorid = 1;
                }
                this.txtdepartment.Text = employeeRows.Rows[0]["Dept_Name"].ToString();
            }
        }

    }

    private void CheckRights()
    {
        // Reads the user's row; its "per" column lists permission numbers separated by commas.
        DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select * from  Mst_user Where  User_Id=" + Session["uid"].ToString().Trim());
        if (dt.Rows.Count > 0)
        {
            String permissionNumber = "";
            // Permission number needed to open this page.
            int requiredPermission = (int)28;
            bool Found = false;
            String User_Pages = dt.Rows[0]["per"].ToString();

            // Builds digits up to each comma and tests the number only when a comma is reached, so
            // a number counts only if a comma follows it. Example: "3,28," grants access but
            // "3,28" does not; two commas in a row make Convert.ToInt32("") throw.
            for (int i = 0; i < User_Pages.Length; i++)
            {
                Object chr = User_Pages[i];
                if (chr.ToString() == ",")
                {
                    if (requiredPermission == Convert.ToInt32(permissionNumber))
                    {
                        Found = true;
                    }

                    permissionNumber = "";
                    //Split the values based on the Comma...
                }
                else
                {
                    permissionNumber = permissionNumber + chr.ToString().Trim();
                }
            }

            if (!(Found))
            {
                // Users without the permission go to the welcome page.
                Response.Redirect("welcome.aspx");
            }
        }
    }

    protected void BtnAdd_Click(object sender, EventArgs e)
    {

    }

    protected void BtnDel_Click(object sender, EventArgs e)
    {

    }

    protected void Button1_Click(object sender, EventArgs e)
    {

    }

    protected void Grid1_SelectedIndexChanged(object sender, EventArgs e)
    {

    }

    protected void Grid1_DataBound(object sender, EventArgs e)
    {

    }
    /// <summary>
    /// Checks the input, checks the balance, sends the notification mails and then inserts the
    /// application; each failed check shows an alert and returns before anything is written.
    /// </summary>
    protected void cmdsave_Click(object sender, EventArgs e)
    {
        try
        {

            string leaveName = "";

            // SelectedItem is null when the leave-type list is empty, so the exception here means
            // no leave types exist.
            leaveName = cboleavename.SelectedItem.Text.ToString();
        }
        catch (Exception ex)
        {

            string script = "<script> alert('Message: Please Create Leave Master First')</script>";

            // Every alert on this page uses the key "vv"; a startup script with a key that is
            // already registered is not added again, so only the first alert of a request is
            // shown.
            Page.RegisterStartupScript("vv", script.ToString());
            return;
        }

        // A date, father name or reason that contains '=', '<' or '>' is cleared and the save
        // stops without a message.
        char[] invalidChars = { '=', '<', '>' };
        if (this.txtfromdate.Value.IndexOfAny(invalidChars) >= 0)
        {
            this.txtfromdate.Value = "";
            return;
        }
        if (this.txtdateto.Value.IndexOfAny(invalidChars) >= 0)
        {
            this.txtdateto.Value = "";
            return;
        }
        if (this.txtfarther.Text.IndexOfAny(invalidChars) >= 0)
        {
            this.txtfarther.Text = "";
            return;
        }
        if (this.txtreason.Text.IndexOfAny(invalidChars) >= 0)
        {
            this.txtreason.Text = "";
            return;
        }

        // The three-fourth option means an hourly leave, so a from time and a to time other than
        // "00:00" are both required.
        if ((cbothreefourth.Checked == true))
        {
            if (TxtHours.Value == "00:00" || TxttoHours.Value == "00:00")
            {
                string script = "<script> alert('Message: Specify From Time and To Time to define hourly leave duration')</script>";

                Page.RegisterStartupScript("vv", script.ToString());
                return;

            }
        }
        string Fromdate;
        string Todate;
        string Languages;
        try
        {
            Languages = (Session["language"]).ToString();
        }
        catch (Exception ex)
        {
            
        }

        int Day = 0;

        // Both dates need at least 10 characters before the substring cuts below, which would
        // otherwise go out of range.
        if (this.txtfromdate.Value.Length < 10 || this.txtdateto.Value.Length < 10)
        {
            string script = "<script> alert('Message: Specify From Date and To Date')</script>";
            Page.RegisterStartupScript("vv", script.ToString());
            return;
        }


        // Rebuilds dd/MM/yyyy as yyyy/MM/dd: characters 6 to 9 are the year, 3 to 4 the month and
        // 0 to 1 the day.
        Fromdate = this.txtfromdate.Value.ToString().Substring(6, 4) + "/" + this.txtfromdate.Value.ToString().Substring(3, 2) + "/" + this.txtfromdate.Value.ToString().Substring(0, 2);
        Todate = this.txtdateto.Value.Substring(6, 4) + "/" + this.txtdateto.Value.Substring(3, 2) + "/" + this.txtdateto.Value.Substring(0, 2);

        int insufficientBalance = 0;
        DateTime dtFrom = DateTime.Parse(this.txtfromdate.Value.ToString().Substring(6, 4) + "/" + this.txtfromdate.Value.ToString().Substring(3, 2) + "/" + this.txtfromdate.Value.ToString().Substring(0, 2));
        // Inclusive day count: the same from and to date gives 1 and three days in a row give 3; a
        // to date before the from date gives zero or less.
        int totalDays = (int)(DateTime.Parse(this.txtdateto.Value.Substring(6, 4) + "/" + this.txtdateto.Value.Substring(3, 2) + "/" + this.txtdateto.Value.Substring(0, 2)) - dtFrom).TotalDays + 1;

        string sYear = this.txtfromdate.Value.Substring(6, 4).ToString();
        // Read again from the query string because the value set in Page_Load is gone on postback.
        empid = Convert.ToInt32(Request.QueryString["Empid"].ToString());
        DataTable leaveBalances = new DataTable();
        leaveBalances = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select sum(m.Opening) as Opening,(select isnull(sum(LeaveAmount),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + empid + " and year(DateOffice)=" + sYear + ") as Consume,sum(m.Opening)-(select isnull(sum(LeaveValue),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + empid + " and year(DateOffice)=" + sYear + ") as Balance, m.LTypeCode as Leave from  Mst_LeaveOpening m  where Empid=" + empid + " and YearNo=" + sYear + " Group by m.LTypeCode ");

        // Rows for other leave codes set the flag to 1 and the loop goes on; the row matching the
        // chosen leave sets the final value and stops the loop. If no row matches, the flag stays
        // 1; if there are no balance rows at all, it stays 0.
        for (int j = 0; j < leaveBalances.Rows.Count; j++)
        {

            if (leaveBalances.Rows[j]["Leave"].ToString() == cboleavename.SelectedItem.Text)
            {
                // A half-day request passes when the balance, compared as text, is exactly "0.50".
                if (cbohalfday.Checked == true && leaveBalances.Rows[j]["Balance"].ToString() == "0.50")
                {
                    insufficientBalance = 0;
                    break;
                }
                else
                {

                    // Convert.ToInt32 rounds the balance to the nearest whole number, with ties
                    // going to the even one, so 2.5 becomes 2. Example: 5 requested days against a
                    // balance of 3 fail, with Day set to 2.
                    if (totalDays > Convert.ToInt32(leaveBalances.Rows[j]["Balance"]))
                    {

                        Day = totalDays - Convert.ToInt32(leaveBalances.Rows[j]["Balance"]);

                        string script = "<script> alert('Message: You Dont have enough Leave Balance. please contact your Hr Manager or Administrator.')</script>";
                        // The same text is registered again below under the same key, so the user
                        // sees it once.
                        Page.RegisterStartupScript("vv", script.ToString());
                        DateTime lastAllowedDate = dtFrom.AddDays(Day - 1);

                        Todate = lastAllowedDate.ToString();


                        insufficientBalance = 1;
                        break;
                    }

                    insufficientBalance = 0;
                    break;


                }

            }
            else
            {
                insufficientBalance = 1;

            }

        }

        // An insufficient or missing balance ends the save before any mail or database write.
        if (insufficientBalance == 1)
        {

            string script = "<script> alert('Message: You Dont have enough Leave Balance. please contact your Hr Manager or Administrator.')</script>";
            Page.RegisterStartupScript("vv", script.ToString());


            return;
        }


        DataTable dtEmail = new DataTable();
        // The department's Dept_description column holds the address for approval mail; the
        // department is found through the employee's card number.
        dtEmail = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select Dept_description as Email from  Mst_Department  Where DeptId=(Select Distinct DeptId from  Mst_employee  Where   cardno='" + txtcardno.Text.Trim().Replace("'", "''") + "')");

        if (dtEmail.Rows.Count > 0)
        {


            //start mail settings
            string html = "";
            // HTML body that describes the request; it is put into the template in place of
            // "Codehere".
            string wrap = "<b>Dear Sir please Approve this Application:</b><br><br>" +
                "<br>" +
                "<b>Leave Application from:</b> " + txtfromdate.Value + " to " + txtdateto.Value +
                "</b><br><br>" +
                "<br>" +
                "<b>Employee Code:</b> </br> " + txtpaycode.Text +
                 "<br><br><b>Employee Name: </b>" + txtName.Text + "<br><br><b>Department:</b>" + txtdepartment.Text +
                 "<br>Leave Name " + cboleavename.SelectedItem.Text.ToString() +
                 " <br>Reason " + txtreason.Text +
               "<br><br><br>Thanks.<br><br>Regard <br>" + txtName.Text;

            // The template comes from App_Data/Leaveapplication.txt; a fixed company name in it is
            // replaced with the employee's own company name when the lookup below finds the
            // employee.
            html = File.ReadAllText(MapPath(@"~/App_Data/Leaveapplication.txt"));

            string sql = "SELECT [EmpId],[EmpName],[SuperiourName],[FatherName],Mst_Department.Dept_name as Dept_Name, [EmpCode],[CardNo],e.[CompanyId],e.[DeptId],[DesigId],[BranchId],[OTimePoliceId],convert(char(10),[DateofJoin],103) as  [DateofJoin],[ShiftId],c.companyName ,[ShiftType],[ShiftPatternId],[IsAutoShift],[Auto_Shifts],[FirstOffDay],[SecondOffDayType],[SecondOffDay],[HalfDayShiftId],[SecondWeekOffDays],[ShiftRemaindays],[CDays],convert(char(10),[ShiftStartDate],103) as [ShiftStartDate] ,[ShiftCode],[HalfDayShiftCode] FROM dbo.mst_employee e ,Mst_Department,Mst_Company c  WHERE c.companyId=e.companyId and Mst_Department.Deptid=e.DEPTID and   e.[Empcode] ='" + txtpaycode.Text.Replace("'", "''") + "' ORDER BY [EmpId]  ";

            DataTable employeeRows = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), sql);
            if ((employeeRows.Rows.Count > 0))
            {
                html = html.Replace("The Realtime Biometric Co.Limited", employeeRows.Rows[0]["CompanyName"].ToString());
            }
            html = html.Replace("Codehere", wrap);

            // Mail is sent only when SMS_API has at least one row; only the connection string is
            // passed to SendEmail here.
            DataTable smtpSettings = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select Smtp_Name,Smtp_port,Smtp_Email,smtp_pwd  from SMS_API ");
            if (smtpSettings.Rows.Count > 0)
            {
                SendEmail email = new SendEmail();

                try
                {
                    // An address must be longer than one character; send errors are swallowed so
                    // the application is still saved.
                    if (dtEmail.Rows[0]["Email"].ToString().Length > 1)
                    {
                        email.sendmailUser(dtEmail.Rows[0]["Email"].ToString().Trim(), html, "Leave Application Request of " + txtName.Text, HttpContext.Current.Session["con"].ToString());
                    }
                }
                catch (Exception ex)
                {

                }

                // A second copy goes to the email address of the employee's branch, also found by
                // card number.
                DataTable dtCompanyEmail = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select EmailId as Email from  mst_branch  Where BranchID=(Select Distinct  BranchID from  Mst_employee  Where   cardno='" + txtcardno.Text.Trim().Replace("'", "''") + "')");
                if (dtCompanyEmail.Rows.Count > 0)
                {
                    try
                    {
                        email.sendmailUser(dtCompanyEmail.Rows[0]["Email"].ToString().Trim(), html, "Leave Application Request of " + txtName.Text, HttpContext.Current.Session["con"].ToString());

                    }
                    catch (Exception ex)
                    {

                    }
                }
                // Disposed once both sends have been tried.
                email.Dispose();
            }
        }


        // Each duration option fills its own column (Dur1 to Dur4) with a label or an empty
        // string; several options may be checked at once.
        string Quarter; string Halfday; string Threeday; string Fullday;
        if ((cboquarter.Checked))
        {
            Quarter = "Quarter";
        }
        else
        {
            Quarter = "";
        }
        if ((cbohalfday.Checked))
        {
            Halfday = "Half Day";
        }
        else
        {          
            Halfday = "";
        }
        if ((cbothreefourth.Checked))
        {
            Threeday = "Three Fourth";
        }
        else
        {            
            Threeday = "";
        }

        if ((cbofullday.Checked))
        {   
            Fullday = "Full Day";
        }
        else
        {           
            Fullday = "";
        }
       
        try
        {
            int Empid = Convert.ToInt32(Request.QueryString["Empid"].ToString());
            int superior = 1;
            // The superior is looked up again from the database and defaults to 1 when empty, as
            // in Page_Load.
            DataTable dtSuperior = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select SuperiourName from Mst_Employee Where EmpId=" + Empid);
            if (dtSuperior.Rows.Count > 0 && dtSuperior.Rows[0]["SuperiourName"].ToString() != "")
            {
                superior = int.Parse(dtSuperior.Rows[0]["SuperiourName"].ToString());
            }
            string insertClause = "";
            string valuesClause = "";
            insertClause = "INSERT INTO Mst_LeaveApplication (EmpId,Fromdate,Todate,Reason,Leaveid,Dur1, Dur2, Dur3, Dur4, ApprovedStatus, ApprovedBy, ApplicationDate,StartTime,EndTime)  ";
            // New rows start as 'UnApproved', with ApprovedBy set to the superior's id and the
            // application time taken from the database server's getdate().
            valuesClause = " VALUES  (" + Empid + ",'" + Fromdate.Replace("'", "''") + "','" + Todate.Replace("'", "''") + "','" + txtreason.Text.ToString().Replace("'", "''") + "'," + int.Parse(cboleavename.SelectedValue) + ",'" + Quarter + "', '" + Halfday + "', '" + Threeday + "', '" + Fullday + "','UnApproved', " + superior + ", getdate(), '" + TxtHours.Value.Replace("'", "''") + "','" + TxttoHours.Value.Replace("'", "''") + "')";
            string query = insertClause + valuesClause;
            try
            {
                Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), query);
            }
            catch (Exception ex)
            {
                // If the table has no StartTime column, both time columns are added, every
                // existing row gets '00:00', and the insert is run once more; any other error goes
                // to the outer catch.
                if (ex.Message.ToString().Contains("Invalid column name 'StartTime'."))
                {
                    Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "alter  Table  mst_LeaveApplication Add StartTime Nvarchar(7),EndTime Nvarchar(7)");
                    Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "update  mst_LeaveApplication set StartTime='00:00',EndTime='00:00'");
                    Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), query);
                }
                else
                {
                    throw;
                }
            }

            // The dates and reason are cleared only after a successful insert, so a failed save
            // leaves them for another try.
            this.txtfromdate.Value = "";
            this.txtdateto.Value = "";
            this.txtreason.Text = "";

            string script = "<script> alert('Message: Leave Application Send Successfully')</script>";
            Page.RegisterStartupScript("vv", script.ToString());

        }
        catch (Exception ex)
        {
            // Any error in the superior lookup or the insert leads to this one generic message.
            string script = "<script> alert('Message: Leave Application could not be saved')</script>";
            Page.RegisterStartupScript("vv", script.ToString());
        }
    }
    /// <summary>
    /// Fills the employee fields from a pay code typed by the user; when nothing is found the
    /// fields are cleared, empid and Superiorid are set to 0, and an alert is shown.
    /// </summary>
    protected void txtpaycode_TextChanged(object sender, EventArgs e)
    {
        DataTable employeeRows = new DataTable();
        employeeRows = TelreVo.BusinessObject.Select_mst_employee_manualPunch(txtpaycode.Text);
        if (employeeRows.Rows.Count > 0)
        {
            this.txtcardno.Text = employeeRows.Rows[0]["CardNo"].ToString();
            empid = Convert.ToDouble(employeeRows.Rows[0]["Empid"].ToString());
            this.txtName.Text = employeeRows.Rows[0]["empname"].ToString();
            this.txtfarther.Text = employeeRows.Rows[0]["Fathername"].ToString();
            // The same empty-to-1 rule for the superior as in Page_Load.
            Superiorid = employeeRows.Rows[0]["SuperiourName"].ToString() != "" ? int.Parse(employeeRows.Rows[0]["SuperiourName"].ToString()) : 1;
            this.txtdepartment.Text = employeeRows.Rows[0]["Dept_Name"].ToString();
        }
        else
        {
            this.txtcardno.Text = "";
            this.txtName.Text = "";
            this.txtfarther.Text = "";
            empid = 0;
            Superiorid = 0;
            this.txtdepartment.Text = "";
            string script = "<script> alert('Message: No Employee Found')</script>";

            Page.RegisterStartupScript("vv", script.ToString());
        }

    }

    protected void SearchEmployee_Click(object sender, EventArgs e)
    {

    }
    /// <summary>
    /// Shows the from-time and to-time inputs with their labels only while hourly leave is chosen.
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
    protected void cmdcancel_Click(object sender, EventArgs e)
    {
        // Leaves the form without saving.
        Response.Redirect("welcome.aspx");
    }
    protected void cboquarter_CheckedChanged(object sender, EventArgs e)
    {

    }
    protected void cbohalfday_CheckedChanged(object sender, EventArgs e)
    {

    }
    protected void cbofullday_CheckedChanged(object sender, EventArgs e)
    {

    }
    protected void Search_Click(object sender, EventArgs e)
    {

    }
    protected void txtName_TextChanged(object sender, EventArgs e)
    {

    }
    protected void txtfromdate_TextChanged(object sender, EventArgs e)
    {

    }
    protected void GridView1_SelectedIndexChanged(object sender, EventArgs e)
    {

    }
    protected void GridView2_SelectedIndexChanged(object sender, EventArgs e)
    {

    }

    
}
