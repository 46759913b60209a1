/*
 * Builds and handles the leave application form for a logged-in employee. On first load it picks
 * the page layout class and sets the label texts for the session language, and it sends visitors
 * with no user id to Default.aspx. It then fills the leave type list, sets both dates to today,
 * shows this year's leave balances and fills in the employee's details from the session employee
 * id. Entering an employee code switches the form to another employee by replacing the stored
 * employee id and superior id. Saving checks the chosen leave type's balance against the requested
 * days, emails the branch and department from a template when SMTP credentials exist, and inserts
 * an unapproved application naming the superior as approver.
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
using System.Web.UI.WebControls.Expressions;
using System.Net.Mail;
using System.IO;
using System.Runtime.CompilerServices;

public partial class Emp_LeaveApplication : System.Web.UI.Page
{
    /// <summary>
    /// Kept in ViewState so it survives postbacks, and reads 0 until set. It is filled from the
    /// employee's SuperiourName column and written as ApprovedBy when the application is saved.
    /// </summary>
    public int Superiorid
    {
        get { return ViewState["Superiorid"] == null ? 0 : (int)ViewState["Superiorid"]; }
        set { ViewState["Superiorid"] = value; }
    }
    /// <summary>
    /// Static, so one value is shared by every request in the application. cmdsave_Click does not
    /// read it: it declares a local of the same name taken from ViewState["empid"].
    /// </summary>
    public static double empid;
    protected void Page_Load(object sender, EventArgs e)
    {
        // No-cache makes the browser fetch the form again rather than replay a stored copy.
        Response.Cache.SetCacheability(HttpCacheability.NoCache);
        if (!IsPostBack)
        {

            // Database.menutype "H" gives a full-width fluid container; any other value gives a
            // fixed-width one.
            if (Database.menutype == "H")
            {
                empleaveapplication.Attributes.Add("class", "container-fluid");
            }
            else
            {
                empleaveapplication.Attributes.Add("class", "container");
            }
            // Each branch sets every caption for one session language. When no branch matches, the
            // captions keep the text from the markup.
            if (Session["language"] == "English")
            {
                lblLeaveApplication.Text = "Leave Application";
                Label22.Text = "Employee Code";
                Label21.Text = "Date From";
                Label4.Text = "To From";
                Label12.Text = "Employee Name";
                Label13.Text = "Father/Husband Name";
                Label5.Text = "Cardno";
                Label8.Text = "Department";
                lblLeaveDetails.Text = "Leave Details";
                Label1.Text = "Leave Name";
                Label2.Text = "Reason";
                lblLeaveDuration.Text = "Leave Duration";
                lblQuarter.Text = "Quarter";
                lblHalfDay.Text = "Half Day";
                lblhreeFourth.Text = "Three Fourth";
                lblFullDay.Text = "Full Day";
                cmdsave.Text = "Save";
                cmdcancel.Text = "Cancel";
            }
            else if (Session["language"] == "Thai")
            {
                lblLeaveApplication.Text = "แบบฟอร์มการลางาน";
                Label22.Text = "รหัสพนักงาน";
                Label21.Text = "เริ่มจากวันที่";
                Label4.Text = "ถึงวันที่";
                Label12.Text = "ชื่อ";
                Label13.Text = "นามสกุล";
                Label5.Text = "หมายเลขบัตร";
                Label8.Text = "แผนก";
                lblLeaveDetails.Text = "รายละเอียดการลางาน";
                Label1.Text = "ประเภทการลา";
                Label2.Text = "เหตุผลที่ขอลา";
                lblLeaveDuration.Text = "จำนวนชั่วโมงที่ขอลางาน";
                lblQuarter.Text = "ย่าน";
                lblHalfDay.Text = "ครึ่งวัน";
                lblhreeFourth.Text = "สามสี่";
                lblFullDay.Text = "เต็มวัน";
                cmdsave.Text = "บันทึก";
                cmdcancel.Text = "ยกเลิก";

            }
            else if (Session["language"] == "Persian")
            {
                lblLeaveApplication.Text = "لیست خروج";
                Label22.Text = "کد کارمندی";
                Label21.Text = "از تاریخ";
                Label4.Text = "تا تاریخ";
                Label12.Text = "نام کارمند";
                Label13.Text = "نام پدر";
                Label5.Text = "شماره کارت";
                Label8.Text = "گروه";
                lblLeaveDetails.Text = "جزئیات خروج";
                Label1.Text = "عنوان خروج";
                Label2.Text = "دلیل";
                lblLeaveDuration.Text = "مدت زمان خروج";
                lblQuarter.Text = "یک چهارم";
                lblHalfDay.Text = "نیم روز";
                lblhreeFourth.Text = "سه چهارم";
                lblFullDay.Text = "روز کامل";
                cmdsave.Text = "ذخیره";
                cmdcancel.Text = "انصراف";
            }
            else if (Session["language"] == "Arabic")
            {
                lblLeaveApplication.Text = "تطبيق المغادرة  ";
                Label22.Text = "الرمز(الكود) الخاص بالموظف";
                Label21.Text = "من تاريخ";
                Label4.Text = "إلى تاريخ";
                Label12.Text = "اسم الموظف";
                Label13.Text = "اسم الأب-الزوجة";
                Label5.Text = "رقم البطاقة ";
                Label8.Text = "قسم ";
                lblLeaveDetails.Text = "تفاصيل المغادرة ";
                Label1.Text = "ترك اسم";
                Label2.Text = "السبب";
                lblLeaveDuration.Text = "ترك المدة";
                lblQuarter.Text = "ربع";
                lblHalfDay.Text = "نصف يوم ";
                lblhreeFourth.Text = "ثلاثة ارباع";
                lblFullDay.Text = "يوم كامل";
                cmdsave.Text = "حفظ";
                cmdcancel.Text = "إلغاء";

            }
            else if (Session["language"] == "Turkish")
            {

                lblLeaveApplication.Text = "Ayrilma basvuru";
                Label22.Text = "Calisan kodu";
                Label21.Text = "Tarihten";
                Label4.Text = "Tarihe";
                Label12.Text = "Çalışan Adı";
                Label13.Text = "Baba / Kocası Adı";
                Label5.Text = "Kart No";
                Label8.Text = "Departman";
                lblLeaveDetails.Text = "Detay bırak";
                Label1.Text = "Ayrilma ismi";
                Label2.Text = "sebep";
                lblLeaveDuration.Text = "Ayrilma süre";
                lblQuarter.Text = "çeyrek";
                lblHalfDay.Text = "Yarım gün";
                lblFullDay.Text = "Tam gün";
                cmdsave.Text = "Kayıt etmek";
                cmdcancel.Text = "İptal etmek";
            }

            // The title is set before the session check, so it is in place even on the path that
            // redirects.
            Title = "Realtime-Employee List For Leave";
            // With no user id in the session the visitor is sent to Default.aspx. The return skips
            // the remaining setup queries, which need Session["empid"] and Session["con"].
            if (Session["uid"] == null)
            {

                Response.Redirect("Default.aspx");
                return;
            }

            // The dd/MM/yyyy layout matters because later code cuts the year, month and day out by
            // fixed character positions.
            txtfromdate.Text = DateTime.Today.ToString("dd/MM/yyyy");
            // The list value is LeaveTypeId (column 0), which the insert stores. The shown text is
            // LTypeCode (column 1), which the balance check matches against the grid's Leave
            // column.
            System.Data.DataTable leaveTypes = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), @" SELECT [LeaveTypeId],[LTypeCode] FROM [Mst_LeaveType]  Order by [LTypeCode]  ");
            cboleavename.DataSource = leaveTypes;
            cboleavename.DataValueField = leaveTypes.Columns[0].ToString();
            cboleavename.DataTextField = leaveTypes.Columns[1].ToString();
            cboleavename.DataBind();
            txtdateto.Text = DateTime.Today.ToString("dd/MM/yyyy");

            // Session["empid"] must hold an integer string. A missing value throws at ToString and
            // a non-numeric one throws at Convert.
            empid = Convert.ToInt32(Session["empid"].ToString());
            ViewState["empid"] = Convert.ToInt32(Session["empid"].ToString());
            // Characters 6 to 9 of the dd/MM/yyyy text are the four-digit year, so the balances
            // shown are for today's calendar year.
            string year = txtfromdate.Text.Substring(6, 4).ToString();
            // Gives one row per leave type code for this employee and year. Opening sums
            // Mst_LeaveOpening.Opening, and Consume sums TRan_Attendance.LeaveAmount for that code
            // and year. Balance subtracts the sum of LeaveValue, not LeaveAmount, from Opening,
            // with isnull turning no attendance into 0. For example, opening 10 with LeaveValue
            // totalling 3 gives Balance 7.
            DataTable leaveBalances = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select sum(m.Opening) as Opening,(select isnull(sum(LeaveAmount),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + empid + " and year(DateOffice)=" + year + ") as Consume,sum(m.Opening)-(select isnull(sum(LeaveValue),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + empid + " and year(DateOffice)=" + year + ") as Balance, m.LTypeCode as Leave from  Mst_LeaveOpening m  where Empid=" + empid + " and YearNo=" + year + "  Group BY m.LTypeCode");
            GridView1.EmptyDataText = "No Data Found";
            GridView1.DataSource = leaveBalances;
            GridView1.DataBind();
            System.Data.DataTable employeeRows = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "SELECT [EmpId],[EmpName],[SuperiourName],[FatherName],Mst_Department.Dept_name as Dept_Name, [EmpCode],[CardNo],[CompanyId],[Mst_Employee].[DeptId],[DesigId],[BranchId],[OTimePoliceId],convert(char(10),[DateofJoin],103) as  [DateofJoin],[ShiftId],[ShiftType],[ShiftPatternId],[IsAutoShift],[Auto_Shifts],[FirstOffDay],[SecondOffDayType],[SecondOffDay],[HalfDayShiftId],[SecondWeekOffDays],[ShiftRemaindays],[CDays],convert(char(10),[ShiftStartDate],103) as [ShiftStartDate] ,[ShiftCode],[HalfDayShiftCode] FROM [Mst_Employee] ,Mst_Department  WHERE Mst_Department.Deptid=[Mst_Employee].DEPTID and   [EMpid] = " + empid + " ");
            // When the employee id matches no row, for example because the department join finds
            // nothing, the detail boxes stay empty and Superiorid stays 0.
            if (employeeRows.Rows.Count > 0)
            {
                txtcardno.Text = employeeRows.Rows[0]["CardNo"].ToString();
                txtpaycode.Text = employeeRows.Rows[0]["Empcode"].ToString();
                txtName.Text = employeeRows.Rows[0]["empname"].ToString();
                txtfarther.Text = employeeRows.Rows[0]["Fathername"].ToString();
                // SuperiourName holds a numeric id that is parsed into Superiorid. An empty value
                // falls back to 1, and non-numeric text throws.
                Superiorid = employeeRows.Rows[0]["SuperiourName"].ToString() != "" ? int.Parse(employeeRows.Rows[0]["SuperiourName"].ToString()) : 1;
                txtdepartment.Text = employeeRows.Rows[0]["Dept_Name"].ToString();
            }

        }
    }
    /// <summary>
    /// Reads the user's "per" string as comma-separated page ids and redirects to welcome.aspx
    /// unless id 8 is among them. Only an id followed by a comma is compared: "3,8," grants access
    /// and "3,8" does not. An empty token, as in "3,,8,", makes Convert.ToInt32 throw. When no
    /// Mst_user row matches, nothing happens.
    /// </summary>
    private void CheckRights()
    {
        // To Check Right
        DataTable dtM = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select * from  Mst_user Where  User_Id=" + Session["uid"].ToString().Trim());
        if (dtM.Rows.Count > 0)
        {
            string currentId = "";
            int pageId = 8;

            bool hasRight = false;

            string rights = dtM.Rows[0]["per"].ToString();

            for (int i = 0; i < rights.Length; i++)
            {
                char ch = rights[i];
                if (ch.ToString() == ",")
                {
                    if (pageId == Convert.ToInt32(currentId))
                    {
                        hasRight = true;
                    }
                    currentId = "";
                }
                else
                {
                    currentId = currentId + ch.ToString().Trim();
                }
            }

            if (hasRight == false)
            {
                Response.Redirect("welcome.aspx");
            }
        }

    }
    /// <summary>
    /// Checking three-fourth shows the two hour inputs and their labels, and unchecking hides them.
    /// The inputs' values are still written as StartTime and EndTime on save whether or not they
    /// are visible.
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

    protected void cmdsave_Click(object sender, EventArgs e)
    {
        // This local shadows the static field. The id comes from ViewState, falling back to 0, so
        // a save uses the employee last set by Page_Load or by txtpaycode_TextChanged.
        double empid = ViewState["empid"] == null ? 0 : Convert.ToDouble(ViewState["empid"]);
        // Any date shorter than 10 characters cannot be cut as dd/MM/yyyy. The save stops here,
        // before the Substring calls below would throw.
        if (txtfromdate.Text.Length < 10 || txtdateto.Text.Length < 10)
        {
            string script = "<script> alert('Message: Specify From Date and To Date')</script>";
            this.Page.RegisterStartupScript("vv", script.ToString());
            return;
        }

        // Reorders dd/MM/yyyy into yyyy/MM/dd. The year comes from characters 6 to 9, the month
        // from 3 to 4 and the day from 0 to 1. This string is parsed below and also inserted as
        // Fromdate.
        string strfromdate = txtfromdate.Text.ToString().Substring(6, 4) + "/" + txtfromdate.Text.ToString().Substring(3, 2) + "/" + txtfromdate.Text.ToString().Substring(0, 2);


        string strtodate = txtdateto.Text.Substring(6, 4) + "/" + txtdateto.Text.Substring(3, 2) + "/" + txtdateto.Text.Substring(0, 2);
        System.DateTime now = System.DateTime.Now;
        string today = now.ToShortDateString();
        System.DateTime startDate = System.DateTime.Parse(strfromdate);
        System.DateTime dtT1 = System.DateTime.Now;
        // totdays works as a flag, where 1 blocks the save after the loop. total is the number of
        // requested days above the balance.
        int total = 0;
        int totdays = 0;
        //***********Default check whether balance leave avaliable
        System.DateTime fromDate = System.DateTime.Parse(txtfromdate.Text.ToString().Substring(6, 4) + "/" + txtfromdate.Text.ToString().Substring(3, 2) + "/" + txtfromdate.Text.ToString().Substring(0, 2));
        System.DateTime toDate = System.DateTime.Parse(txtdateto.Text.Substring(6, 4) + "/" + txtdateto.Text.Substring(3, 2) + "/" + txtdateto.Text.Substring(0, 2));
        // The count includes both ends: the same from and to date give 1, and a to date one day
        // later gives 2. A to date before the from date gives 0 or less, which always passes the
        // balance check.
        int leaveDays = (int)(toDate - fromDate).TotalDays + 1;
        // The balance is taken only for the year of the from date, even when the range crosses
        // into the next year.
        string year = int.Parse(txtfromdate.Text.Substring(6, 4)).ToString();
        DataTable leaveBalances = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select sum(m.Opening) as Opening,(select isnull(sum(LeaveAmount),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + empid + " and year(DateOffice)=" + year + ") as Consume,sum(m.Opening)-(select isnull(sum(LeaveValue),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + empid + " and year(DateOffice)=" + year + ") as Balance, m.LTypeCode as Leave from  Mst_LeaveOpening m  where Empid=" + empid + " and YearNo=" + year + "  Group BY m.LTypeCode");
        // Only the row whose Leave text equals the selected leave code decides the result, and it
        // ends the loop. Each row for another code sets totdays to 1 on the way. So with rows A, B
        // and C and B selected, A sets 1 and B then decides. When no row matches, the save is
        // blocked. When the employee has no rows at all for the year, totdays stays 0 and the save
        // goes ahead.
        for (int i = 0; i < leaveBalances.Rows.Count; i++)
        {
            if (leaveBalances.Rows[i]["Leave"].ToString() == cboleavename.SelectedItem.Text)
            {
                // A half-day request passes when the balance text reads exactly "0.50", which the
                // whole-day comparison below would reject or round.
                if (cbohalfday.Checked && leaveBalances.Rows[i]["Balance"].ToString() == "0.50")
                {
                    totdays = 0;
                    break;
                }
                else
                {

                    // Convert.ToInt32 rounds the balance to an integer before the comparison. For
                    // example, 5 requested days against a balance of 3 give total 2, an alert, and
                    // a blocked save through totdays.
                    if (leaveDays > Convert.ToInt32(leaveBalances.Rows[i]["Balance"]))
                    {
                        total = leaveDays - Convert.ToInt32(leaveBalances.Rows[i]["Balance"]);
                        string script = "<script> alert('Message: You Dont have enough Leave Balance. please contact your Hr Manager or Administrator.')</script>";
                        // The alert registered after the loop uses the same key "vv", and ASP.NET
                        // registers only the first script for a key, so the message appears once.
                        this.Page.RegisterStartupScript("vv", script.ToString());

                        strtodate = startDate.AddDays(total - 1).ToString();
                        totdays = 1;
                        break;
                    }
                    else
                    {
                        totdays = 0;
                        break;

                    }
                }
            }
            else
            {
                totdays = 1;
            }
           

        }

        if (totdays == 1)
        {
            string script = "<script> alert('Message: You Dont have enough Leave Balance. please contact your Hr Manager or Administrator.')</script>";
            this.Page.RegisterStartupScript("vv", script.ToString());
            return;

        }




        // Looks up the employee by the card number in the form. The branch address comes from
        // Mst_Branch.emailid, and the department address is stored in
        // Mst_Department.Dept_description.
        DataTable branchEmails = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select   emailid as Email from  Mst_Branch   Where BranchId=(Select BranchId  from  Mst_employee  Where   cardno='" + txtcardno.Text.Trim().Replace("'", "''") + "')");
        DataTable departmentEmails = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select Dept_description as Email from  Mst_Department  Where DeptId=(Select DeptId from  Mst_employee  Where   cardno='" + txtcardno.Text.Trim().Replace("'", "''") + "')");


        // Mail is attempted only when the department lookup returns a row. Each failure in this
        // block is caught, so the application is still saved when mailing fails.
        if (departmentEmails.Rows.Count > 0)
        {
            try
            {
                // The HTML summary of dates, code, name, department, leave and reason goes into
                // the mail template.
                string details = "<b>Dear Sir please Approve this Application:</b><br><br><br><b>Leave Application from:</b> " + txtfromdate.Text + " to " + txtdateto.Text + "</b><br><br><br><b>Employee Code:</b> </br> " + txtpaycode.Text + "<br><br><b>Employee Name: </b>" + txtName.Text + "<br><br><b>Department:</b>" + txtdepartment.Text + "<br>Leave Name " + cboleavename.Text + " <br>Reason " + txtreason.Text + "<br><br><br>Thanks.<br><br>Regard <br>" + txtName.Text + "";
                // The template comes from App_Data/Leaveapplication.txt. If the file is missing,
                // the outer catch skips all mail.
                string body = File.ReadAllText(System.Web.HttpContext.Current.Server.MapPath("~/App_Data/Leaveapplication.txt"));
                string profileQuery = "SELECT [EmpId],[EmpName],[SuperiourName],[FatherName],Mst_Department.Dept_name as Dept_Name, [EmpCode],[CardNo],e.[CompanyId],e.[DeptId],[DesigId],[BranchId],[OTimePoliceId],convert(char(10),[DateofJoin],103) as  [DateofJoin],[ShiftId],c.companyName ,[ShiftType],[ShiftPatternId],[IsAutoShift],[Auto_Shifts],[FirstOffDay],[SecondOffDayType],[SecondOffDay],[HalfDayShiftId],[SecondWeekOffDays],[ShiftRemaindays],[CDays],convert(char(10),[ShiftStartDate],103) as [ShiftStartDate] ,[ShiftCode],[HalfDayShiftCode] FROM dbo.mst_employee e ,Mst_Department,Mst_Company c  WHERE c.companyId=e.companyId and Mst_Department.Deptid=e.DEPTID and   e.[Empcode] ='" + txtpaycode.Text.Replace("'", "''") + "' ORDER BY [EmpId]  ";
                DataTable profile = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), profileQuery);
                if (profile.Rows.Count > 0)
                {
                    // The company name placeholder in the template is replaced with the employee's
                    // company, found by employee code through Mst_Company.
                    body = body.Replace("The Realtime Biometric Co.Limited", profile.Rows[0]["CompanyName"].ToString());
                }

                // The "Codehere" marker in the template is replaced by the application summary.
                body = body.Replace("Codehere", details);




                try
                {

                    // SMTP settings are read from the SMS_API table. Mail goes out only when both
                    // the sender address and the password are longer than one character.
                    DataTable smtpSettings = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select Smtp_Name,Smtp_port,Smtp_Email,smtp_pwd  from SMS_API ");
                    if (smtpSettings.Rows.Count > 0)
                    {

                        if (smtpSettings.Rows[0]["Smtp_Email"].ToString().Length > 1 && smtpSettings.Rows[0]["smtp_pwd"].ToString().Length > 1)
                        {

                            SendEmail mailer = new SendEmail();

                            // Each send has its own try block, so a failed branch mail, or a
                            // missing branch row, still lets the department mail go out.
                            try
                            {
                                mailer.sendmailUser(branchEmails.Rows[0]["Email"].ToString(), body, "Leave Application Request of " + txtName.Text, HttpContext.Current.Session["con"].ToString());
                            }
                            catch (Exception)
                            {


                            }
                            try
                            {
                                // The department address must be longer than two characters to be
                                // used.
                                if (departmentEmails.Rows[0]["Email"].ToString().Length > 2)
                                {
                                    mailer.sendmailUser(departmentEmails.Rows[0]["Email"].ToString(), body, "Leave Application Request of " + txtName.Text, HttpContext.Current.Session["con"].ToString());

                                }
                            }
                            catch (Exception)
                            {

                            }



                            // Dispose runs only when both sends above completed inside their own
                            // try blocks.
                            mailer.Dispose();
                        }
                    }

                }
                catch (Exception)
                {

                }
            }
            catch (Exception)
            {

            }
        }



        // Each duration checkbox maps to fixed English text stored in Dur1 to Dur4, or an empty
        // string when unchecked. More than one box can be stored as checked.
        string quarterDay;
        string halfDay;
        string threeFourthDay;
        string fullDay;

        if (cboquarter.Checked)
        {
            quarterDay = "Quarter";
        }
        else
        {
            quarterDay = "";
        }

        if (cbohalfday.Checked)
        {
            halfDay = "Half Day";
        }
        else
        {
            halfDay = "";
        }

        if (cbothreefourth.Checked)
        {
            threeFourthDay = "Three Fourth";
        }
        else
        {
            threeFourthDay = "";
        }

        if (cbofullday.Checked)
        {
            fullDay = "Full Day";
        }
        else
        {
            fullDay = "";
        }

        try
        {
            string strinsert = "";
            string strvalue = "";
            // The new row starts as 'UnApproved' with ApprovedBy set to Superiorid and
            // ApplicationDate set by the server's getdate(). LeaveId is the selected LeaveTypeId.
            strinsert = "INSERT INTO Mst_LeaveApplication (EmpId,Fromdate,Todate,Reason,Leaveid,Dur1, Dur2, Dur3, Dur4, ApprovedStatus, ApprovedBy, ApplicationDate,StartTime,EndTime)  ";
            strvalue = " VALUES  (" + empid + ",'" + strfromdate.Replace("'", "''") + "','" + strtodate.Replace("'", "''") + "','" + txtreason.Text.ToString().Replace("'", "''") + "'," + int.Parse(cboleavename.SelectedValue) + ",'" + quarterDay + "', '" + halfDay + "', '" + threeFourthDay + "', '" + fullDay + "','UnApproved', " + Superiorid + ", getdate(), '" + TxtHours.Value.Replace("'", "''") + "','" + TxttoHours.Value.Replace("'", "''") + "')";

            string insertQuery = strinsert + strvalue;
            try
            {
                Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), insertQuery);
            }
            catch (Exception ex)
            {
                // When the table lacks StartTime, the code adds StartTime and EndTime as
                // nvarchar(7), sets every existing row to '00:00' and retries the insert once. Any
                // other error is rethrown to the outer catch, which shows the "check your input"
                // alert.
                if (ex.Message.ToString().Contains("Invalid column name 'StartTime'."))
                {
                    Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "alter  Table  mst_LeaveApplication Add StartTime Nvarchar(7),EndTime Nvarchar(7)");
                    Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "update  mst_LeaveApplication set StartTime='00:00',EndTime='00:00'");
                    Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), insertQuery);
                }
                else
                {
                    throw;
                }
            }

            string script = "<script> alert('Message: Leave Application Send Successfully')</script>";
            this.Page.RegisterStartupScript("vv", script.ToString());

            // Clearing the dates means the next save fails the length check until both dates are
            // entered again.
            txtfromdate.Text = "";
            txtdateto.Text = "";
            txtreason.Text = "";
        }
        catch (Exception)
        {
            string script = "<script> alert('Message: Please check your input')</script>";
            this.Page.RegisterStartupScript("vv", script.ToString());
        }

    }


    /// <summary>
    /// Switches the form to the employee with the typed code, using the rows returned by
    /// Select_mst_employee_manualPunch. It updates both the static empid and ViewState["empid"],
    /// and only the ViewState copy is used on save.
    /// </summary>
    protected void txtpaycode_TextChanged(object sender, EventArgs e)
    {
        var emp = TelreVo.BusinessObject.Select_mst_employee_manualPunch(txtpaycode.Text);

        if (emp.Rows.Count > 0)
        {
            txtcardno.Text = emp.Rows[0]["CardNo"].ToString();
            empid = Convert.ToDouble(emp.Rows[0]["Empid"].ToString());
            ViewState["empid"] = Convert.ToDouble(emp.Rows[0]["Empid"].ToString());
            txtName.Text = emp.Rows[0]["empname"].ToString();
            txtfarther.Text = emp.Rows[0]["Fathername"].ToString();
            // Superiorid follows the same rule as on page load: empty becomes 1 and numeric text
            // is parsed.
            Superiorid = emp.Rows[0]["SuperiourName"].ToString() != "" ? int.Parse(emp.Rows[0]["SuperiourName"].ToString()) : 1;
            txtdepartment.Text = emp.Rows[0]["Dept_Name"].ToString();
        }
        else
        {
            // With no match, the details are cleared and both ids are reset to 0, so a following
            // save targets employee id 0 with superior 0.
            txtcardno.Text = "";
            txtName.Text = "";
            txtfarther.Text = "";
            empid = 0;
            ViewState["empid"] = 0d;
            Superiorid = 0;
            txtdepartment.Text = "";
            string script = "<script> alert('Message: No Employee Found')</script>";
            this.Page.RegisterStartupScript("vv", script.ToString());

        }
    }
    protected void SearchEmployee_Click(object sender, EventArgs e)
    {

    }
    protected void cmdcancel_Click(object sender, EventArgs e)
    {
        // Cancel leaves without saving by going to EmployeeProfile.aspx.
        Response.Redirect("EmployeeProfile.aspx");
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
}
