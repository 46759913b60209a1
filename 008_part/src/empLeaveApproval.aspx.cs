/*
 * Code-behind for a page where an approver reviews one leave application, picked by the RowId
 * query-string value, and records a decision. On first load it checks the session, fills the
 * leave-type list and copies the joined application, employee, company, department and designation
 * fields into the form. It also keeps the employee id, email and company name in view state. On
 * save it may email the applicant an HTML status notice, then writes the status, dates and remark
 * back to the application row and goes back to the application list. A pay-code change looks the
 * employee up again and refills the identity fields.
 */
using System;
using System.IO;
using System.Web;


public partial class empLeaveApproval : System.Web.UI.Page
{
    /// <summary>
    /// Employee id held in view state so it survives postbacks; reads as 0 until a value is set,
    /// and is stored as a double even when an int is assigned.
    /// </summary>
    public double empid
    {
        get { return ViewState["empid"] == null ? 0 : (double)ViewState["empid"]; }
        set { ViewState["empid"] = value; }
    }
    public string emailaddress
    {
        get { return (string)ViewState["emailaddress"]; }
        set { ViewState["emailaddress"] = value; }
    }
    /// <summary>
    /// Company name kept across postbacks; save uses it to sign the email body.
    /// </summary>
    public string cname
    {
        get { return (string)ViewState["cname"]; }
        set { ViewState["cname"] = value; }
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        // Turns off response caching so the browser does not reshow a stale copy of the form.
        Response.Cache.SetCacheability(HttpCacheability.NoCache);
        // Everything below runs only on the first request, so postbacks keep whatever the user has
        // edited.
        if (!IsPostBack)
        {
            // Without a user id in the session, the page sends the user to the login page and does
            // nothing else.
            if ((Session["uid"] == null))
            {
                Response.Redirect("Default.aspx");
                return;
            }

            System.Data.DataTable leave = TelreVo.BusinessObject.SelectMst_LeaveTypeList();
            cboleavename.DataSource = leave;
            // The first column of the leave-type table supplies the item values and the second
            // supplies the shown text.
            cboleavename.DataValueField = leave.Columns[0].ToString();
            cboleavename.DataTextField = leave.Columns[1].ToString();
            cboleavename.DataBind();

            // A missing RowId throws a NullReferenceException here, and a non-numeric one throws a
            // FormatException.
            int RowId = Convert.ToInt32(Request.QueryString["RowId"].ToString());
            // Style 103 in CONVERT turns both dates into dd/mm/yyyy text, which is the layout the
            // save handler later slices apart.
            System.Data.DataTable applicationRows = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(),
                "SELECT Leave.RwId,emp.EmailAddress,CONVERT(varchar(10), FromDate,103) as fromDate, Reason,Remark, " +
                "CONVERT(varchar(10), ToDate,103) as ToDate,Leave.Leaveid,Dur1,Dur2,Dur3,Dur4,ApprovedStatus,emp.empid,emp.empcode,Emp.Empname," +
                "emp.FatherName,com.CompanyName,desig.Desig_Name,emp.companyid,emp.CardNo,Dept.Dept_name ,leavetype.LTypeName,Leave.ApplicationDate " +
                "FROM mst_LeaveApplication Leave,mst_Employee emp,Mst_LeaveType leavetype,mst_department Dept,Mst_Company com ,Mst_Designation desig " +
                " WHERE Leave.empid=emp.empid and emp.deptid=dept.deptid and Leave.leaveid=leavetype.leaveTypeid and com.Companyid=emp.companyid and desig.desigId=emp.desigId and rwid =" + RowId + "");
            // If no row matches, the form stays empty apart from the leave-type list.
            if ((applicationRows.Rows.Count > 0))
            {
                empid = Convert.ToInt32(applicationRows.Rows[0]["Empid"].ToString());
                txtcardno.Text = applicationRows.Rows[0]["CardNo"].ToString();
                // Each duration box is ticked only when its column's text is longer than two
                // characters, so null, empty or very short values leave it unticked.
                if (applicationRows.Rows[0]["dur1"].ToString().Length > 2)
                    cboquarter.Checked = true;
                if (applicationRows.Rows[0]["dur2"].ToString().Length > 2)
                    cbohalfday.Checked = true;
                if (applicationRows.Rows[0]["dur3"].ToString().Length > 2)
                    cbothreefourth.Checked = true;
                if (applicationRows.Rows[0]["dur4"].ToString().Length > 2)
                    cbofullday.Checked = true;
                txtpaycode.Text = applicationRows.Rows[0]["empcode"].ToString();
                txtName.Text = applicationRows.Rows[0]["empname"].ToString();
                cboleavename.SelectedValue = applicationRows.Rows[0]["LeaveId"].ToString();
                txtName.Text = applicationRows.Rows[0]["empname"].ToString();
                txtfarther.Text = applicationRows.Rows[0]["Fathername"].ToString();
                TxtEmail.Text = applicationRows.Rows[0]["EmailAddress"].ToString(); 
                txtdesignation.Text = applicationRows.Rows[0]["Desig_Name"].ToString();
                txtcompnay.Text = applicationRows.Rows[0]["companyname"].ToString();
                txtdepartment.Text = applicationRows.Rows[0]["Dept_Name"].ToString();
                txtfromdate.Text = applicationRows.Rows[0]["FromDate"].ToString();
                txtdateto.Text = applicationRows.Rows[0]["ToDate"].ToString();
                txtreason.Text = applicationRows.Rows[0]["Reason"].ToString();
                Txtremark.Text = applicationRows.Rows[0]["Remark"].ToString();
                emailaddress=  applicationRows.Rows[0]["EmailAddress"].ToString();
                // Setting Text on the status list picks the item whose value matches the stored
                // status.
                cboStatus.Text = applicationRows.Rows[0]["ApprovedStatus"].ToString();
                cname = applicationRows.Rows[0]["Companyname"].ToString();
            }
        }
    }

    /// <summary>
    /// An email is attempted first when an address is present, and the database update runs after
    /// it whether or not the mail step succeeded.
    /// </summary>
    protected void cmdsave_Click(object sender, EventArgs e)
    {
        if (TxtEmail.Text.Length > 0)
        {
            try
            {
                string email = TxtEmail.Text.Trim();
                // The template file must hold a marker that the built message replaces, plus a
                // fixed company-name text that is swapped out.
                string mailBody = System.IO.File.ReadAllText(MapPath("~/App_Data/Leaveapplication.txt"));
                string employeeQuery = "SELECT [EmpId],[EmpName],[SuperiourName],[FatherName],Mst_Department.Dept_name as Dept_Name, [EmpCode],[CardNo],e.[CompanyId],e.[DeptId],[DesigId],[BranchId],[OTimePoliceId],convert(char(10),[DateofJoin],103) as  [DateofJoin],[ShiftId],c.companyName ,[ShiftType],[ShiftPatternId],[IsAutoShift],[Auto_Shifts],[FirstOffDay],[SecondOffDayType],[SecondOffDay],[HalfDayShiftId],[SecondWeekOffDays],[ShiftRemaindays],[CDays],convert(char(10),[ShiftStartDate],103) as [ShiftStartDate] ,[ShiftCode],[HalfDayShiftCode] FROM [Mst_Employee] e ,Mst_Department,Mst_Company c  WHERE c.companyId=e.companyId and Mst_Department.Deptid=e.DEPTID and   e.[Empcode] ='" + txtpaycode.Text.ToString().Replace("'", "''") + "' ORDER BY [EmpId] ";
                System.Data.DataTable employeeRows = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(),
               employeeQuery);
                if (employeeRows.Rows.Count > 0)
                {
                    // When the pay code matches an employee, the template's fixed company text
                    // becomes that employee's HTML-encoded company name.
                    mailBody = mailBody.Replace("The Realtime Biometric Co.Limited", HttpUtility.HtmlEncode(employeeRows.Rows[0]["CompanyName"].ToString()));
                }

                // Every user-supplied value is HTML-encoded before it goes into the HTML body.
                string message = "<b>Leave Application Status:</b><br><br><b>Leave Application from </b>" + HttpUtility.HtmlEncode(txtfromdate.Text) + " to " + HttpUtility.HtmlEncode(txtdateto.Text) + "<br><br><b>Employee Code:</b> </br> " + HttpUtility.HtmlEncode(txtpaycode.Text) + "<br><br><b>Employee Name: </b>" + HttpUtility.HtmlEncode(txtName.Text) + "<br><br><b>Department:</b> " + HttpUtility.HtmlEncode(txtdepartment.Text) + "<br><br><b>Leave Name:</b> " + HttpUtility.HtmlEncode(cboleavename.SelectedItem.Text.ToString()) + "<br>Status :" + HttpUtility.HtmlEncode(cboStatus.Text) +" <br><br><b>Remark:</b> "+ HttpUtility.HtmlEncode(Txtremark.Text) +"<br><br><br><br><br><b>Thanks,</b><br><br><br>" + HttpUtility.HtmlEncode(cname) + "";
                // This clears any copy of the fixed company text still left, which happens when no
                // employee matched above.
                mailBody = mailBody.Replace("The Realtime Biometric Co.Limited", "");
                mailBody = mailBody.Replace("Codehere", message);
                try
                {
                    System.Data.DataTable smtpRows = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(),
                 "Select Smtp_Name,Smtp_port,Smtp_Email,smtp_pwd  from SMS_API ");
                    if (smtpRows.Rows.Count > 0)
                    {
                        // Mail is sent only when the stored SMTP email and password are each
                        // longer than one character.
                        if (smtpRows.Rows[0]["Smtp_Email"].ToString().Length > 1 && smtpRows.Rows[0]["smtp_pwd"].ToString().Length > 1)
                        {
                            SendEmail mailer = new SendEmail();
                            mailer.sendmailUser(email, mailBody, " Leave Application Status of " + txtName.Text + "",HttpContext.Current.Session["con"].ToString());
                            mailer.Dispose();
                        }
                    }
                }
                catch (Exception EX)
                {
                }
            }
            catch (Exception EX)
            {
            }
        }
        string Status = "";
        int RowId = Convert.ToInt32(Request.QueryString["RowId"].ToString());
        // Any choice other than Approved is stored as UnApproved.
        if (cboStatus.SelectedValue.ToString() == "Approved")
        {
            Status = "Approved";
        }
        else
        {
            Status = "UnApproved";
        }
        if ((RowId > 0))
        {
            try
            {
                // The dd/mm/yyyy text becomes yyyy/mm/dd by taking the year from positions 6–9,
                // the month from 3–4 and the day from 0–1. Text shorter than ten characters throws
                // here and lands in the catch below.
                string fromdate = txtfromdate.Text.ToString().Substring(6, 4) + "/" + txtfromdate.Text.ToString().Substring(3, 2) + "/" + txtfromdate.Text.ToString().Substring(0, 2);
                string todate = txtdateto.Text.Substring(6, 4) + "/" + txtdateto.Text.Substring(3, 2) + "/" + txtdateto.Text.Substring(0, 2);


                Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "update  Mst_LeaveApplication set  " +
                  "[Fromdate]='" + fromdate.Replace("'", "''") + "',[Todate]='" + todate.Replace("'", "''") + "', [ApprovedStatus]='" + Status + "', [ApprovedDate]=GetDate(),[Remark]='" + Txtremark.Text.Replace("'", "''") + "'  where [RwId] =" + RowId + "");

                Response.Redirect("empLeaveApplicationList.aspx");
            }
            catch (Exception exp)
            {
                // An update or date-slicing failure leaves the user on the page and shows a
                // generic input alert.
                string PopUpMesg = "<script> alert('Message: Please check your input')</script>";
                this.Page.RegisterStartupScript("vv", PopUpMesg.ToString());
                return;
            }
        }
    }
    protected void cmdcancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("EmployeeProfile.aspx");
    }

    protected void txtpaycode_TextChanged(object sender, EventArgs e)
            {
        // The employee is matched on the trimmed pay code, with single quotes doubled inside the
        // literal; if several rows match, the one with the lowest EmpId is used.
        System.Data.DataTable employeeRows = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(),
            "SELECT [EmpId],[EmpName],[SuperiourName],[FatherName],Mst_Department.Dept_name as Dept_Name, [EmpCode],[CardNo],[CompanyId],dbo.[Mst_Employee].[DeptId],[DesigId],[BranchId],[OTimePoliceId],convert(char(10),[DateofJoin],103) as  [DateofJoin],[ShiftId],[ShiftType],[ShiftPatternId],[IsAutoShift],[Auto_Shifts], " +
            "[FirstOffDay],[SecondOffDayType],[SecondOffDay],[HalfDayShiftId],[SecondWeekOffDays],[ShiftRemaindays],[CDays],convert(char(10),[ShiftStartDate],103) as [ShiftStartDate] ,[ShiftCode],[HalfDayShiftCode] FROM dbo.[Mst_Employee] ,dbo.Mst_Department  WHERE Mst_Department.Deptid=dbo.[Mst_Employee].DEPTID and   [Empcode] = '" + txtpaycode.Text.Trim().Replace("'", "''") +
            "' ORDER BY [EmpId]  ");

        if ((employeeRows.Rows.Count > 0))
        {
            txtcardno.Text = employeeRows.Rows[0]["CardNo"].ToString();
            empid = Convert.ToDouble(employeeRows.Rows[0]["Empid"].ToString());
            txtName.Text = employeeRows.Rows[0]["empname"].ToString();
            txtfarther.Text = employeeRows.Rows[0]["Fathername"].ToString();
            txtdepartment.Text = employeeRows.Rows[0]["Dept_Name"].ToString();

        }
        else
        {
            // When no employee matches, the identity fields and stored id are cleared, so an old
            // employee's details do not stay on the form.
            txtcardno.Text = "";
            txtName.Text = "";
            txtfarther.Text = "";
             empid = 0;
        }

    }

    protected void SearchEmployee_Click(object sender, EventArgs e)
    {

    }

    protected void Button1_Click(object sender, EventArgs e)
    {
    }
}
