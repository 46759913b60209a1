using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Threading;
using System.IO;
using System.Collections.Generic;
using System.Configuration;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using FKWeb;
using TelreVo;
using System.Net;

public partial class Employee : System.Web.UI.Page
{
    private string selshiftids = "";
    /// <summary>
    /// Static, so one value is shared by every user and request in the application rather than kept
    /// per page. Page_Load sets it to the trimmed shift start date text of the employee it loaded
    /// last.
    /// </summary>
    public static string shiftsdate = "";
    public static Byte[] bytes1 = null;
    /// <summary>
    /// Static like shiftsdate: holds the trimmed phone number of the employee loaded most recently
    /// by any request, taken before the "&amp;nbsp" text is stripped from the text box.
    /// </summary>
    public static string Oldphoneno = "";
    public static string chk1;
    /// <summary>
    /// Static and shared across requests; its current value is passed unchanged as the image path
    /// argument to both the insert and the update call in cmdsave_Click.
    /// </summary>
    public static string imgpath;


    /// <summary>
    /// On the first request this checks that the user is logged in, fills every dropdown and
    /// checklist, and either loads an existing employee or presets defaults for a new one.
    /// Postbacks skip all of it, so control values then come from view state and the user's edits.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // The response is marked non-cacheable so that the browser asks for the page again instead
        // of showing a stored copy of an earlier form state.
        Response.Cache.SetCacheability(HttpCacheability.NoCache);
        if (!IsPostBack)
        {

            // Adds the Nationality column when the table lacks it. When the column already exists
            // SQL Server raises an error, and the empty catch swallows it, so the statement can
            // run on every first load without harm to the data.
            try
            {
                Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "Alter Table   Mst_Employee Add  Nationality Nvarchar(255) ");

            }
            catch (Exception ex)
            {

            }

            // Same pattern as the Nationality step: tries to add Gender, and when the column
            // exists the error is ignored.
            try
            {
                Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "Alter Table   Mst_Employee Add  Gender Nvarchar(20) ");

            }
            catch (Exception ex)
            {

            }



            // photo name
            string databaseName;
            // Each database gets its own photo folder, named after the Initial Catalog of the
            // session connection string. The folder is created here if missing, because the save
            // and delete handlers write into it and the upload would fail without it. A missing
            // session value or a bad connection string throws, and the catch swallows the error.
            string uploadPath;
            try
            {
                SqlConnectionStringBuilder connectionStringBuilder = new SqlConnectionStringBuilder(HttpContext.Current.Session["con"].ToString());
                databaseName = connectionStringBuilder.InitialCatalog;
                uploadPath = Server.MapPath("~/UserPhoto/" + databaseName);
                if (!System.IO.Directory.Exists(uploadPath))
                {
                    System.IO.Directory.CreateDirectory(uploadPath);
                }
            }
            catch (Exception ex)
            {

            }
            try
            {
                // panel4 is shown only when the session value is exactly "1" after trimming. When
                // the AllowAccess key is missing, ToString throws and the catch leaves the panel
                // as the markup declares it.
                if (Session["AllowAccess"].ToString().Trim() == "1")
                {
                    panel4.Visible = true;
                }
                else
                {
                    panel4.Visible = false;
                }
            }
            catch (Exception ex)
            {

            }

            // The upload button appears only when the shared WebSocketLoader.devicemodel flag
            // equals 1.
            if (WebSocketLoader.devicemodel == 1)
            {
                btnupload.Visible = true;
            }
            else
            {
                btnupload.Visible = false;
            }





            // Menu type "H" switches the outer container to the full-width "container-fluid"
            // class. Both branches give the card header the same classes.
            if (Database.menutype == "H")
            {
                Employee123.Attributes.Add("class", "container-fluid");

                cardheadergreen.Attributes.Add("class", "card-header card-header-warning card-header-green");
            }
            else
            {
                Employee123.Attributes.Add("class", "container");
                cardheadergreen.Attributes.Add("class", "card-header card-header-warning card-header-green");
            }



            // The cardlength value is read only to see whether it exists. Both the normal path and
            // the catch path set MaxLength to 9, so the card number box is capped at 9 characters
            // either way.
            try
            {
                Session["cardlength"].ToString();
                Txtcardno.MaxLength = 9;
            }
            catch (Exception ex1)
            {
                Txtcardno.MaxLength = 9;
            }
            // set language start

            if (Session["language"] != null)
            {

                // English keeps the labels from the markup. Any other language name is used as a
                // file name, ~/App_Data/<language>.xml, so the session value must match an
                // existing file.
                string language = Session["language"].ToString().Trim();
                if (language != "English")
                {
                    System.Xml.XmlTextReader reader = new System.Xml.XmlTextReader(Server.MapPath("~/App_Data/" + language + ".xml"));
                    // With the resolver cleared, the reader does not fetch external resources
                    // named in the XML while the DataSet reads it.
                    reader.XmlResolver = null;
                    DataSet MyDataSet = new DataSet();
                    MyDataSet.ReadXml(reader);
                    reader.Close();
                    // Each label takes its text from the column of the same name in the first row
                    // of the "Employee" table. A missing table, row or column throws, and nothing
                    // in Page_Load catches that error.
                    if (MyDataSet.Tables.Count != 0)
                    {

                        lblAddEditEmployeeDetails.Text = MyDataSet.Tables["Employee"].Rows[0]["lblAddEditEmployeeDetails"].ToString();
                        lblEmployeeName.Text = MyDataSet.Tables["Employee"].Rows[0]["lblEmployeeName"].ToString();
                        lblFatherHusbandName.Text = MyDataSet.Tables["Employee"].Rows[0]["lblFatherHusbandName"].ToString();
                        lblEmployeeCode.Text = MyDataSet.Tables["Employee"].Rows[0]["lblEmployeeCode"].ToString();
                        lblCardNo.Text = MyDataSet.Tables["Employee"].Rows[0]["lblCardNo"].ToString();
                        lblEmailAddress.Text = MyDataSet.Tables["Employee"].Rows[0]["lblEmailAddress"].ToString();
                        lblMobileNo.Text = MyDataSet.Tables["Employee"].Rows[0]["lblMobileNo"].ToString();
                        lblCompanyName.Text = MyDataSet.Tables["Employee"].Rows[0]["lblCompanyName"].ToString();
                        lblDeptName.Text = MyDataSet.Tables["Employee"].Rows[0]["lblDeptName"].ToString();
                        lblDesignation.Text = MyDataSet.Tables["Employee"].Rows[0]["lblDesignation"].ToString();
                        lblBranchName.Text = MyDataSet.Tables["Employee"].Rows[0]["lblBranchName"].ToString();
                        lblDateofBirth.Text = MyDataSet.Tables["Employee"].Rows[0]["lblDateofBirth"].ToString();
                        lblResignationDate.Text = MyDataSet.Tables["Employee"].Rows[0]["lblResignationDate"].ToString();
                        lblShiftStartDate.Text = MyDataSet.Tables["Employee"].Rows[0]["lblShiftStartDate"].ToString();
                        lblShiftDetails.Text = MyDataSet.Tables["Employee"].Rows[0]["lblShiftDetails"].ToString();
                        lblOfficeTimePolicy.Text = MyDataSet.Tables["Employee"].Rows[0]["lblOfficeTimePolicy"].ToString();
                        lblShiftType.Text = MyDataSet.Tables["Employee"].Rows[0]["lblShiftType"].ToString();
                        lblShiftName.Text = MyDataSet.Tables["Employee"].Rows[0]["lblShiftName"].ToString();
                        lblDateOfJoining.Text = MyDataSet.Tables["Employee"].Rows[0]["lblDateOfJoining"].ToString();
                        Label27.Text = MyDataSet.Tables["Employee"].Rows[0]["Label27"].ToString();
                        // Label3 is an exception to the naming rule: it reads the column
                        // "proximityCardNo.", trailing dot included.
                        Label3.Text = MyDataSet.Tables["Employee"].Rows[0]["proximityCardNo."].ToString();
                        lblIsAutoShift.Text = MyDataSet.Tables["Employee"].Rows[0]["lblIsAutoShift"].ToString();
                        lblSecondWeeklyOffDays.Text = MyDataSet.Tables["Employee"].Rows[0]["lblSecondWeeklyOffDays"].ToString();
                        lblFirstWeeklyOff.Text = MyDataSet.Tables["Employee"].Rows[0]["lblFirstWeeklyOff"].ToString();
                        lblSecondWeeklyOff.Text = MyDataSet.Tables["Employee"].Rows[0]["lblSecondWeeklyOff"].ToString();
                        lblSecondWOType.Text = MyDataSet.Tables["Employee"].Rows[0]["lblSecondWOType"].ToString();
                        Label25.Text = MyDataSet.Tables["Employee"].Rows[0]["Label25"].ToString();
                        cmdsave.Text = MyDataSet.Tables["Employee"].Rows[0]["cmdsave"].ToString();
                        cmdcancel.Text = MyDataSet.Tables["Employee"].Rows[0]["cmdcancel"].ToString();

                        Label4.Text = MyDataSet.Tables["Employee"].Rows[0]["Label4"].ToString();
                        Label5.Text = MyDataSet.Tables["Employee"].Rows[0]["Label5"].ToString();
                        Label6.Text = MyDataSet.Tables["Employee"].Rows[0]["Label6"].ToString();
                        Label7.Text = MyDataSet.Tables["Employee"].Rows[0]["Label7"].ToString();


                    }
                }
            }
            // For Persian, the Gregorian date boxes are hidden and Panel8 and Panel9 are shown.
            // cmdsave_Click and the device handlers read the Txtvaliditystart1 and Txtvalidityend1
            // boxes in that mode and convert them with Database.getEnglishDate.
            if (Session["language"] == "Persian")
            {
                Txtvalidityend.Visible = false;
                Panel9.Visible = true;

                Txtvaliditystart.Visible = false;
                Panel8.Visible = true;
                TxtDOJ.Visible = false;
                txtDateofBirth.Visible = false;
                txtreginnationdate.Visible = false;
                txtshiftstartdate.Visible = false;

            }

            // set language end
            if (Session["uid"] == null)
            {
                // Without a logged-in user id the page sends the browser back to Default.aspx.
                // Response.Redirect with one argument ends the request, so none of the list
                // loading below runs.
                Response.Redirect("Default.aspx");
            }
            else
            {
                // The first row is a fixed "Select Device" entry with value '0'. The other rows
                // show "MachineIp / pwd" and carry the IP as their value. Only devices whose
                // branch is in the session's Branch_per list appear, and that list is spliced into
                // IN(...) as text, so an empty value produces "IN ()", which SQL Server rejects.
                DataTable dtmachinetype = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), " select '0' as Machineno, 'Select Device' as MachineIp  union all  Select  MachineIp +' / '+ pwd  as  Machineno , MachineIp from dbo.mst_machineType1 m , dbo.mst_branch b where m.branchid=b.branchId  and b.BranchId in(" + Session["Branch_per"].ToString() + ")   order by MachineNo ");
                Device_List.DataSource = dtmachinetype;
                Device_List.DataValueField = "MachineIp";
                Device_List.DataTextField = "Machineno";
                Device_List.DataBind();

                // New employees default both the joining date and the shift start date to "01/01/"
                // plus the current year. The dd/MM/yyyy layout matters, because cmdsave_Click
                // slices these strings by fixed positions.
                TxtDOJ.Text = "01/01/" + System.DateTime.Now.Year.ToString();
                txtshiftstartdate.Text = "01/01/" + System.DateTime.Now.Year.ToString();
                // One shift table feeds both roster combos. Column 0 is the value and column 1 the
                // text, and btnadd_Click and btnremove_Click use only the text, the shift code,
                // when they edit lblshiftorder.
                DataTable dtShiftPattern = BusinessObject.SelectMst_ShiftList();
                cboAddpatern.DataSource = dtShiftPattern;
                cboAddpatern.DataValueField = dtShiftPattern.Columns[0].ToString();
                cboAddpatern.DataTextField = dtShiftPattern.Columns[1].ToString();
                cboAddpatern.DataBind();

                cboRemovepat.DataSource = dtShiftPattern;
                cboRemovepat.DataValueField = dtShiftPattern.Columns[0].ToString();
                cboRemovepat.DataTextField = dtShiftPattern.Columns[1].ToString();
                cboRemovepat.DataBind();
                DataTable dtCompanyCode;
                string comid = "";
                // Companies load only when Company_per is non-empty. If it is empty the combo
                // stays empty, and cmdsave_Click then refuses to save with "Create Company First".
                if (Session["Company_per"].ToString().Length > 0)
                {
                    comid = Session["Company_per"].ToString();
                    dtCompanyCode = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), " SELECT CompanyId,CompanyName  FROM [Mst_Company]  where companyId in(" + comid + ") Order by [CompanyId] ");
                    cbocompnayname.DataSource = dtCompanyCode;
                    cbocompnayname.DataValueField = dtCompanyCode.Columns[0].ToString();
                    cbocompnayname.DataTextField = dtCompanyCode.Columns[1].ToString();
                    cbocompnayname.DataBind();
                }
                // depid starts as "0" and an empty session value is also turned into "0", so the
                // IN list below is never empty. With "0" the list matches only a department whose
                // id is 0. When the key is missing, "0" is also written back to the session for
                // later pages.
                string depid = "0";


                if (Session["Department_per"] != null)
                {
                    depid = Session["Department_per"].ToString();
                    if (depid.Length >= 0)
                    {
                        if (depid.Length == 0)
                        {
                            depid = "0";
                        }
                    }
                }
                else
                {
                    Session["Department_per"] = "0";
                }

                DataTable dtDept = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "SELECT [DeptId],[Dept_Name],[Dept_Description]  FROM [Mst_Department]  where deptid in(" + depid + ") Order by [Dept_Name]");
                cbodeptname.DataSource = dtDept;
                cbodeptname.DataValueField = dtDept.Columns[0].ToString();
                cbodeptname.DataTextField = dtDept.Columns[1].ToString();
                cbodeptname.DataBind();
                DataTable dtDesignation = BusinessObject.SelectMst_DesignationList();
                cbodesignation.DataSource = dtDesignation;
                cbodesignation.DataValueField = dtDesignation.Columns[0].ToString();
                cbodesignation.DataTextField = dtDesignation.Columns[1].ToString();
                cbodesignation.DataBind();


               
                // The same permission-filtered branch table binds both the branch-access checklist
                // and the home-branch combo, so each can only offer branches in Branch_per.
                DataTable dtBranch = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select Distinct Branchid,Branch_Name from Mst_Branch where BranchId in(" + Session["Branch_per"].ToString() + ") order By Branchid ");
                chkbranchccess.DataSource = dtBranch;
                chkbranchccess.DataValueField = dtBranch.Columns[0].ToString();
                chkbranchccess.DataTextField = dtBranch.Columns[1].ToString();
                chkbranchccess.DataBind();
                cbobranchname.DataSource = dtBranch;
                cbobranchname.DataValueField = dtBranch.Columns[0].ToString();
                cbobranchname.DataTextField = dtBranch.Columns[1].ToString();
                cbobranchname.DataBind();
                DataTable dtOffTimings = BusinessObject.SelectMst_EmpOfficeTimeList();
                cboofficetimepolicy.DataSource = dtOffTimings;
                cboofficetimepolicy.DataValueField = dtOffTimings.Columns[0].ToString();
                cboofficetimepolicy.DataTextField = dtOffTimings.Columns[1].ToString();
                cboofficetimepolicy.DataBind();
                DataTable dtShift = BusinessObject.SelectMst_ShiftList();
                cboshiftname.DataSource = dtShift;
                cboshiftname.DataValueField = dtShift.Columns[0].ToString();
                cboshiftname.DataTextField = dtShift.Columns[1].ToString();
                cboshiftname.DataBind();

                DataTable dthalfday;
                // The half-day shift list starts with a 'None' row of id 0, so an employee whose
                // HalfDayShiftId is 0 still finds a matching value when it is selected below.
                dthalfday = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "  select 0 as ShiftId, 'None' as ShiftCode  union all   SELECT  [ShiftId],[ShiftCode]  FROM [Mst_Shift]  Order by ShiftId   ");
                cbohalfdayshift.DataSource = dthalfday;
                cbohalfdayshift.DataValueField = dthalfday.Columns[0].ToString();
                cbohalfdayshift.DataTextField = dthalfday.Columns[1].ToString();
                cbohalfdayshift.DataBind();

                DataTable dtWOType = BusinessObject.Select_IIWOtypeList();
                cboSWOtype.DataSource = dtWOType;
                cboSWOtype.DataValueField = dtWOType.Columns[0].ToString();
                cboSWOtype.DataTextField = dtWOType.Columns[1].ToString();
                cboSWOtype.DataBind();

                // The day ids run Sunday=1 to Saturday=7, with 8 for 'None'. The 'None' row comes
                // from "top 1 ... from Mst_user", so it exists only when Mst_user has at least one
                // row. Later code maps stored day names onto these numeric values, so the
                // numbering must stay as it is.
                DataTable dtWOff = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select 1 as DayId, 'Sunday' as DayName union all select 2 as DayId, 'Monday' as DayName union all select 3 as DayId, 'Tuesday' as DayName union all select 4 as DayId, 'Wednesday' as DayName union all select 5 as DayId, 'Thursday' as DayName union all select 6 as DayId, 'Friday' as DayName union all select 7 as DayId, 'Saturday' as DayName union all select top 1  8 as DayId, 'None' as DayName from Mst_user ");
                cboFWOff.DataSource = dtWOff;
                cboFWOff.DataValueField = dtWOff.Columns[0].ToString();
                cboFWOff.DataTextField = dtWOff.Columns[1].ToString();
                cboFWOff.DataBind();

                // The second weekly-off list uses the same 1-to-8 numbering as the first. The load
                // code and cboshiftname_SelectedIndexChanged set its value as "1" to "8", or by
                // index 6 for Saturday.
                DataTable dtSWOff = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select 1 as DayId, 'Sunday' as DayName union all select 2 as DayId, 'Monday' as DayName union all select 3 as DayId, 'Tuesday' as DayName union all select 4 as DayId, 'Wednesday' as DayName union all select 5 as DayId, 'Thursday' as DayName union all select 6 as DayId, 'Friday' as DayName union all select 7 as DayId, 'Saturday' as DayName union all select  top 1 8 as DayId, 'None' as DayName from Mst_user ");
                cboSWOff.DataSource = dtSWOff;
                cboSWOff.DataValueField = dtSWOff.Columns[0].ToString();
                cboSWOff.DataTextField = dtSWOff.Columns[1].ToString();
                cboSWOff.DataBind();

                // The auto-shift checklist uses shift ids as values. Stored Auto_Shifts lists are
                // matched against these values, and cmdsave_Click builds its list from them.
                DataTable dtshiftlist = BusinessObject.SelectMst_ShiftList();
                ChkAutoshift1.DataSource = dtshiftlist;
                ChkAutoshift1.DataTextField = dtshiftlist.Columns[1].ToString();
                ChkAutoshift1.DataValueField = dtshiftlist.Columns[0].ToString();
                ChkAutoshift1.DataBind();
                // A pending Session["empid"] is moved into the query string through a redirect.
                // The session key is cleared first, so the reloaded page does not redirect again.
                if (Session["empid"] != null)
                {
                    string empId = Session["empid"].ToString();
                    Session["empid"] = null;
                    Response.Redirect("Employee.aspx?RowId=" + empId);
                }
                else
                {
                    // The page expects RowId in the query string on every first load. A missing
                    // RowId makes ToString throw, which nothing here catches. 0 means a new
                    // employee, and any positive value is the EmpId to load.
                    if (Convert.ToInt32(Request.QueryString["RowId"].ToString()) > 0)
                    {
                        SqlConnectionStringBuilder cs = new SqlConnectionStringBuilder(System.Web.HttpContext.Current.Session["con"].ToString());

                        // Attachment 1 is the file named <RowId>_1 with any extension in the
                        // database's photo folder, which is the name cmdsave_Click gives the CV
                        // upload. When no file matches, files[0] throws and the catch keeps the
                        // link hidden. Otherwise the link points to the first match's extension.
                        lnkbtnattach1.Visible = false;
                        var name = cs.InitialCatalog;
                        try
                        {
                            Server.MapPath("~/UserPhoto/" + name + "/" + Request.QueryString["RowId"].ToString().Trim() + "_1");
                            var dirPath = Server.MapPath("~/UserPhoto/" + name);
                            string pattern = Request.QueryString["RowId"].ToString().Trim() + "_1" + ".*";
                            var files = Directory.GetFiles(dirPath, pattern);
                            var fileName = Path.GetFileName(files[0]);
                            string extension = System.IO.Path.GetExtension(Directory.GetFiles(dirPath, pattern)[0].ToString());
                            lnkbtnattach1.NavigateUrl = "~/UserPhoto/" + name.Trim() + "/" + Request.QueryString["RowId"].ToString().Trim() + "_1" + extension;
                            lnkbtnattach1.Visible = true;
                        }
                        catch (Exception ex)
                        { lnkbtnattach1.Visible = false; }

                        // Attachment 2 is found the same way with the suffix _2, the name used for
                        // the verification document upload.
                        lnkbtnattach2.Visible = false;
                        try
                        {
                            Server.MapPath("~/UserPhoto/" + name + "/" + Request.QueryString["RowId"].ToString().Trim() + "_1");
                            var dirPath = Server.MapPath("~/UserPhoto/" + name);
                            string pattern = Request.QueryString["RowId"].ToString().Trim() + "_2" + ".*";
                            var files = Directory.GetFiles(dirPath, pattern);
                            var fileName = Path.GetFileName(files[0]);
                            string extension = System.IO.Path.GetExtension(Directory.GetFiles(dirPath, pattern)[0].ToString());
                            lnkbtnattach2.NavigateUrl = "~/UserPhoto/" + name.Trim() + "/" + Request.QueryString["RowId"].ToString().Trim() + "_2" + extension;
                            lnkbtnattach2.Visible = true;
                        }
                        catch (Exception ex)
                        {
                            lnkbtnattach2.Visible = false;
                        }


                        // dtEmp stays null unless one of the two queries below succeeds.
                        DataTable dtEmp = null;

                        // Query DB
                        try
                        {
                            // Dates come back as char(10) with style 103, which is dd/mm/yyyy.
                            // That is the layout the save handler later slices by character
                            // position. WeekTimeZone5 is wrapped in isnull so that a missing value
                            // reads as 0 and not as an empty string.
                            dtEmp = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "" +
                                "   SELECT Gender,Nationality, AttendanceMode,  " +
                                " TeleGramapi,chatid " +
                                ",bankName,BankAc_number,Bank_Ifsc_Code" +
                                ",ActiveFlag" +
                                ", verifyno" +
                                ", branch_access" +
                                ", isnull( WeekTimeZone5,0) as WeekTimeZone5" +
                                ", TourAmt" +
                                ", adminnotification" +
                                ", EAddress" +
                                ",cardno1" +
                                ", WeekTimeZone" +
                                ",CONVERT(char(10),Validitystart,103) as Validitystart, CONVERT(char(10),Validityend,103) as Validityend" +
                                ", [EmpId],[pwd],convert(char(10),DateofBirth,103) as DateofBirth,[EmpName],[FatherName],[EmpCode],[CardNo]" +
                                ",[CompanyId],[DeptId],[DesigId],[BranchId],[OTimePoliceId],convert(char(10),[DateofJoin],103) as  [DateofJoin],[ShiftId],[ReginDate]" +
                                ",[SuperiourName],[ShiftType],[ShiftPatternId],[IsAutoShift],[Auto_Shifts],[FirstOffDay],[SecondOffDayType],[SecondOffDay],[HalfDayShiftId]" +
                                ",[SecondWeekOffDays]" +
                                ",[ShiftRemaindays],[CDays],convert(char(10),[ShiftStartDate],103) as [ShiftStartDate] ,[ShiftCode],[HalfDayShiftCode],[ImagePath],[EmailAddress]" +
                                ",[Bsalary],PhoneNo,ProfilePic FROM [Mst_Employee]  WHERE   [EmpId] = " + Convert.ToInt32(Request.QueryString["RowId"].ToString()) + "" ?? "");
                        }
                        catch (Exception ex)
                        {
                            // Only the exact "Invalid column name 'AttendanceMode'." message
                            // triggers the repair. The column is added, every existing employee is
                            // set to 'GPS Attendance', and the same query runs again. Any other
                            // failure leaves dtEmp null.
                            if (ex.Message.ToString() == "Invalid column name 'AttendanceMode'.")
                            {
                                try
                                {
                                    // The ALTER and the UPDATE run in this order because the
                                    // UPDATE needs the new column. Errors from either, or from the
                                    // retried query, are swallowed.
                                    Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "Alter Table Mst_employee  Add  AttendanceMode Nvarchar(50)");
                                    Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "update  Mst_employee  set   AttendanceMode='GPS Attendance'");

                                    dtEmp = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "" +
                                        "   SELECT Gender,Nationality, AttendanceMode, TeleGramapi,chatid " +
                                        ",bankName,BankAc_number,Bank_Ifsc_Code" +
                                        ",ActiveFlag" +
                                        ", verifyno" +
                                        ", branch_access" +
                                        ", isnull( WeekTimeZone5,0) as WeekTimeZone5" +
                                        ", TourAmt" +
                                        ", adminnotification" +
                                        ", EAddress" +
                                        ",cardno1" +
                                        ", WeekTimeZone" +
                                        ",CONVERT(char(10),Validitystart,103) as Validitystart, CONVERT(char(10),Validityend,103) as Validityend" +
                                        ", [EmpId],[pwd],convert(char(10),DateofBirth,103) as DateofBirth,[EmpName],[FatherName],[EmpCode],[CardNo]" +
                                        ",[CompanyId],[DeptId],[DesigId],[BranchId],[OTimePoliceId],convert(char(10),[DateofJoin],103) as  [DateofJoin],[ShiftId],[ReginDate]" +
                                        ",[SuperiourName],[ShiftType],[ShiftPatternId],[IsAutoShift],[Auto_Shifts],[FirstOffDay],[SecondOffDayType],[SecondOffDay],[HalfDayShiftId]" +
                                        ",[SecondWeekOffDays]" +
                                        ",[ShiftRemaindays],[CDays],convert(char(10),[ShiftStartDate],103) as [ShiftStartDate] ,[ShiftCode],[HalfDayShiftCode],[ImagePath],[EmailAddress]" +
                                        ",[Bsalary],PhoneNo,ProfilePic FROM [Mst_Employee]  WHERE   [EmpId] = " + Convert.ToInt32(Request.QueryString["RowId"].ToString()) + "" ?? "");
                                }
                                catch (Exception ex1)
                                {


                                }
                            }
                        }

                        // An EmpId with no row leaves every control at the defaults set above.
                        if (dtEmp.Rows.Count > 0)
                        {
                            CboGender.Text = dtEmp.Rows[0]["Gender"].ToString().Trim();
                            cboMobileAttendanceMode.Text = dtEmp.Rows[0]["AttendanceMode"].ToString().Trim();

                            txtNationality.Text = dtEmp.Rows[0]["Nationality"].ToString().Trim();
                            txtTelegramToken.Text = dtEmp.Rows[0]["TeleGramapi"].ToString().Trim();
                            TxtTelegramchat_id.Text = dtEmp.Rows[0]["chatid"].ToString().Trim();

                            Txtverifyno.Text = dtEmp.Rows[0]["verifyno"].ToString().Trim();

                            txtbankName.Text = dtEmp.Rows[0]["bankName"].ToString().Trim();
                            txtBankAc_number.Text = dtEmp.Rows[0]["BankAc_number"].ToString().Trim();
                            txtBank_Ifsc_Code.Text = dtEmp.Rows[0]["Bank_Ifsc_Code"].ToString().Trim();




                            // branch_access holds comma-separated branch ids, for example "2,5".
                            // Each id that equals the value of a checklist item ticks that item. A
                            // non-numeric entry makes int.Parse throw, and the catch then stops
                            // the marking of any later ids.
                            try
                            {
                                string[] bracesplit = null;

                                if (!dtEmp.Rows[0]["branch_access"].ToString().Trim().Equals(""))
                                {
                                    string[] branchIds = dtEmp.Rows[0]["branch_access"].ToString().Split(',');

                                    foreach (string branchId in branchIds)
                                    {
                                        int selectedBranchId = int.Parse(branchId.ToString());
                                        for (int i = 0; i < chkbranchccess.Items.Count; i++)
                                        {

                                            if (selectedBranchId == int.Parse(chkbranchccess.Items[i].Value))
                                            {
                                                chkbranchccess.Items[i].Selected = true;

                                            }
                                        }
                                    }
                                }
                            }
                            catch (Exception ex)
                            {

                            }

                            // Three flags are stored as numbers: only the text "1" after trimming
                            // counts as checked, so 0, NULL or any other value leaves the box
                            // unchecked.
                            try
                            {
                                chkactiveAccess.Checked = (dtEmp.Rows[0]["WeekTimeZone5"].ToString().Trim() == "1") ? true : false;
                            }
                            catch
                            {

                            }
                            try
                            {
                                Chknotification.Checked = (dtEmp.Rows[0]["adminnotification"].ToString().Trim() == "1") ? true : false;
                            }
                            catch
                            {

                            }
                            try
                            {
                                chkActiveFlag.Checked = (dtEmp.Rows[0]["ActiveFlag"].ToString().Trim() == "1") ? true : false;
                            }
                            catch
                            {

                            }

                            // Validity dates arrive already formatted dd/mm/yyyy by the query, or
                            // as empty text when NULL.
                            Txtvaliditystart.Text = dtEmp.Rows[0]["Validitystart"].ToString();
                            txtTourAmt.Text = dtEmp.Rows[0]["TourAmt"].ToString();

                            txtpcardno.Text = dtEmp.Rows[0]["cardno1"].ToString();

                            txtaddress.Text = dtEmp.Rows[0]["EAddress"].ToString();
                            Txtvalidityend.Text = dtEmp.Rows[0]["Validityend"].ToString();
                            Txtempname.Text = dtEmp.Rows[0]["EmpName"].ToString();
                            txtfartherhusname.Text = dtEmp.Rows[0]["FatherName"].ToString();
                            // The Replace removes the five characters "&nbsp". A stored "&nbsp;"
                            // would leave its semicolon behind.
                            txtfartherhusname.Text = txtfartherhusname.Text.Replace("&nbsp", "");
                            Txtpaycode.Text = dtEmp.Rows[0]["EmpCode"].ToString();
                            Txtcardno.Text = dtEmp.Rows[0]["CardNo"].ToString();
                            TxtDOJ.Text = dtEmp.Rows[0]["DateofJoin"].ToString();

                            // cdays is the rotation length in days. It selects one radio button: 1
                            // Daily, 7 Weekly, 15 BreakMonthly, 30 Monthly. cmdsave_Click and the
                            // RdX_CheckedChanged handlers use the same numbers. Any other value
                            // leaves the buttons as the markup sets them.
                            ShiftDays.Text = dtEmp.Rows[0]["cdays"].ToString();

                            try
                            {
                                Chknotification.Checked = (dtEmp.Rows[0]["adminnotification"].ToString().Trim() == "1") ? true : false;
                            }
                            catch
                            {

                            }
                            if (dtEmp.Rows[0]["cdays"].ToString() == "1")
                            {
                                RdDaily.Checked = true;
                            }

                            if (dtEmp.Rows[0]["cdays"].ToString() == "7")
                            {
                                RdWeekly.Checked = true;
                                RdDaily.Checked = false;
                            }

                            if (dtEmp.Rows[0]["cdays"].ToString() == "15")
                            {
                                RdBreakMonthly.Checked = true;
                                RdDaily.Checked = false;
                            }

                            if (dtEmp.Rows[0]["cdays"].ToString() == "30")
                            {
                                RdMonthly.Checked = true;
                                RdDaily.Checked = false;
                            }


                            if (Session["language"] == "Persian")
                            {
                                try
                                {
                                    DateTime parsedDate = DateTime.Parse(TxtDOJ.Text.Substring(3, 2) + "/" + TxtDOJ.Text.Substring(0, 2) + "/" + TxtDOJ.Text.Substring(6, 4));
                                }
                                catch (Exception ex)
                                {

                                }
                            }



                            txtshiftstartdate.Text = dtEmp.Rows[0]["ShiftStartDate"].ToString();
                            if (Session["language"] == "Persian")
                            {
                                try
                                {
                                    DateTime parsedDate = DateTime.Parse(txtshiftstartdate.Text.Substring(3, 2) + "/" + txtshiftstartdate.Text.Substring(0, 2) + "/" + txtshiftstartdate.Text.Substring(6, 4));
                                }
                                catch (Exception ex)
                                {

                                }
                            }

                            // The stored shift type text maps to combo values: "Fixed" gives 1,
                            // and "Rotational" gives 3 and shows the roster panel. cmdsave_Click
                            // checks for 3 when it requires a roster. Other stored texts leave the
                            // combo unchanged.
                            if (dtEmp.Rows[0]["ShiftType"].ToString().Trim() == "Fixed")
                            {
                                cboshifttype.SelectedValue = "1";
                            }

                            else if (dtEmp.Rows[0]["ShiftType"].ToString().Trim() == "Rotational")
                            {
                                cboshifttype.SelectedValue = "3";
                                Panel1.Visible = true;
                                Panel2.Visible = false;
                            }
                            TxtPhoneNo.Text = dtEmp.Rows[0]["PhoneNo"].ToString().Trim();
                            // The static copy is taken after trimming but before "&nbsp" is
                            // removed from the text box.
                            Oldphoneno = TxtPhoneNo.Text.Trim();
                            TxtPhoneNo.Text = TxtPhoneNo.Text.Replace("&nbsp", "");
                            // Setting SelectedValue to an id that is not in the bound list throws,
                            // and there is no catch here. The stored company must therefore be one
                            // the user has permission for.
                            cbocompnayname.SelectedValue = dtEmp.Rows[0]["CompanyId"].ToString();
                            txtDateofBirth.Value = dtEmp.Rows[0]["DateofBirth"].ToString();
                            if (Session["language"] == "Persian")
                            {
                                try
                                {
                                    DateTime parsedDate = DateTime.Parse(txtDateofBirth.Value.Substring(3, 2) + "/" + txtDateofBirth.Value.Substring(0, 2) + "/" + txtDateofBirth.Value.Substring(6, 4));
                                }
                                catch (Exception ex)
                                {

                                }
                            }
                            cbodeptname.SelectedValue = dtEmp.Rows[0]["DeptId"].ToString();
                            try
                            {
                                // ReginDate is parsed with the server's culture and shown as
                                // dd/MM/yyyy. An empty or unparsable value throws, and the catch
                                // leaves the box as it was.
                                txtreginnationdate.Text = DateTime.Parse(dtEmp.Rows[0]["ReginDate"].ToString()).ToString("dd/MM/yyyy");
                            }
                            catch (Exception ex)
                            {

                            }
                            if (Session["language"] == "Persian")
                            {
                                try
                                {
                                    DateTime parsedDate = DateTime.Parse(txtreginnationdate.Text.Substring(3, 2) + "/" + txtreginnationdate.Text.Substring(0, 2) + "/" + txtreginnationdate.Text.Substring(6, 4));
                                }
                                catch (Exception ex)
                                {

                                }
                            }

                            // Writes the shared static that every request sees.
                            shiftsdate = txtshiftstartdate.Text.Trim();

                            cbodesignation.SelectedValue = dtEmp.Rows[0]["DesigId"].ToString();
                            cbobranchname.SelectedValue = dtEmp.Rows[0]["BranchId"].ToString();
                            cboofficetimepolicy.SelectedValue = dtEmp.Rows[0]["OTimePoliceId"].ToString();

                            // An email address stored as "0" is treated as "no address" and shown
                            // blank.
                            if (dtEmp.Rows[0]["EmailAddress"].ToString() != "0")
                            {
                                TxtEmailAddress.Text = dtEmp.Rows[0]["EmailAddress"].ToString();
                            }
                            else
                            {
                                TxtEmailAddress.Text = "";
                            }



                            try
                            {
                                // The profile photo is expected at
                                // ~/UserPhoto/<database>/<RowId>.Jpg, the name the save handler
                                // writes. When the file is absent the generic profile icon is
                                // shown.
                                SqlConnectionStringBuilder photoCs = new SqlConnectionStringBuilder(HttpContext.Current.Session["con"].ToString());
                                var processname = photoCs.InitialCatalog;
                                output.Src = "~/UserPhoto/" + processname + "/" + Request.QueryString["RowId"].ToString().Trim() + ".Jpg";
                                if (!File.Exists(Server.MapPath("~/UserPhoto/" + processname + "/" + Request.QueryString["RowId"].ToString().Trim() + ".Jpg")))
                                {
                                    output.Src = "~/images/profile-icon.png";
                                }
                            }
                            catch (Exception ex)
                            {

                            }

                            // FindByText returns null when no item has the stored day name,
                            // IndexOf then gives -1, and SelectedIndex -1 clears the selection
                            // instead of throwing.
                            cboFWOff.SelectedIndex = cboFWOff.Items.IndexOf(cboFWOff.Items.FindByText(dtEmp.Rows[0]["FirstOffDay"].ToString().Trim()));
                            // The second weekly-off type text maps to combo values: None is 1,
                            // Half is 2, Full is 3. cboSWOtype_SelectedIndexChanged shows the
                            // half-day shift only for 2.
                            if (dtEmp.Rows[0]["SecondOffDayType"].ToString().Trim() == "None")
                            {
                                cboSWOtype.SelectedValue = "1";
                            }
                            if (dtEmp.Rows[0]["SecondOffDayType"].ToString().Trim() == "Half")
                            {
                                cboSWOtype.SelectedValue = "2";
                            }

                            if (dtEmp.Rows[0]["SecondOffDayType"].ToString().Trim() == "Full")
                            {
                                cboSWOtype.SelectedValue = "3";
                            }
                            cboshiftname.SelectedValue = dtEmp.Rows[0]["ShiftId"].ToString();
                            cboSWOff.SelectedValue = dtEmp.Rows[0]["SecondOffDay"].ToString();

                            cbohalfdayshift.SelectedValue = dtEmp.Rows[0]["HalfDayShiftId"].ToString();
                            // Day names are turned into the 1-to-8 values of the weekday table.
                            // Saturday is chosen by index 6, the seventh row, which is the row
                            // whose value is 7.
                            if (dtEmp.Rows[0]["SecondOffDay"].ToString().Trim() == "Sunday")
                                cboSWOff.SelectedValue = "1";
                            if (dtEmp.Rows[0]["SecondOffDay"].ToString().Trim() == "Monday")
                                cboSWOff.SelectedValue = "2";
                            if (dtEmp.Rows[0]["SecondOffDay"].ToString().Trim() == "Tuesday")
                                cboSWOff.SelectedValue = "3";
                            if (dtEmp.Rows[0]["SecondOffDay"].ToString().Trim() == "Wednesday")
                                cboSWOff.SelectedValue = "4";
                            if (dtEmp.Rows[0]["SecondOffDay"].ToString().Trim() == "Thursday")
                                cboSWOff.SelectedValue = "5";
                            if (dtEmp.Rows[0]["SecondOffDay"].ToString().Trim() == "Friday")
                                cboSWOff.SelectedValue = "6";
                            if (dtEmp.Rows[0]["SecondOffDay"].ToString().Trim() == "Saturday")
                                cboSWOff.SelectedIndex = 6;
                            if (dtEmp.Rows[0]["SecondOffDay"].ToString().Trim() == "None")
                                cboSWOff.SelectedValue = "8";


                            // IsAutoShift comes through as text, so it must read "True" or "False"
                            // for Convert.ToBoolean. A NULL reads as empty text and throws.
                            ChkAutoshift.Checked = Convert.ToBoolean(dtEmp.Rows[0]["IsAutoShift"].ToString());
                            // lblshiftorder shows the rotation roster as comma-terminated shift
                            // codes, the format btnadd_Click builds, for example "A,B,".
                            if (!dtEmp.Rows[0]["ShiftPatternId"].ToString().Trim().Equals(""))
                            {
                                lblshiftorder.Text = dtEmp.Rows[0]["ShiftPatternId"].ToString();
                            }

                        }

                        string[] split = null;

                        // SecondWeekOffDays is a comma list of week numbers 1 to 5, each of which
                        // ticks chksw1 to chksw5. For "2,4", chksw2 and chksw4 are checked.
                        // Non-numeric entries are skipped through the catch, and numbers outside 1
                        // to 5 match no case.
                        if (!dtEmp.Rows[0]["SecondWeekOffDays"].ToString().Trim().Equals(""))
                        {
                            split = dtEmp.Rows[0]["SecondWeekOffDays"].ToString().Trim().Trim().Split(',');
                            for (int s = 0; s <= split.Length - 1; s++)
                            {
                                try
                                {
                                    switch (int.Parse(split[s].ToString()))
                                    {
                                        case 1:
                                            chksw1.Checked = true;
                                            break;
                                        case 2:
                                            chksw2.Checked = true;
                                            break;
                                        case 3:
                                            chksw3.Checked = true;
                                            break;
                                        case 4:
                                            chksw4.Checked = true;
                                            break;
                                        case 5:
                                            chksw5.Checked = true;
                                            break;
                                    }
                                }
                                catch (Exception ex)
                                {

                                }
                            }
                        }

                        // The auto-shift checklist is restored only when IsAutoShift is true. Each
                        // stored id ticks the item with the same value.
                        if (Convert.ToBoolean(dtEmp.Rows[0]["IsAutoShift"]))
                        {
                            string[] autoshifts = null;

                            // The trimmed text is written back into the in-memory row before it is
                            // split. For "3,7", the items with values 3 and 7 become selected.
                            if (!dtEmp.Rows[0]["Auto_Shifts"].ToString().Trim().Equals(""))
                            {
                                dtEmp.Rows[0]["Auto_Shifts"] = dtEmp.Rows[0]["Auto_Shifts"].ToString().Trim();
                                autoshifts = dtEmp.Rows[0]["Auto_Shifts"].ToString().Split(',');
                                for (int s = 0; s < autoshifts.Length; s++)
                                {
                                    try
                                    {
                                        // A non-numeric entry throws in int.Parse and only that
                                        // entry is skipped. The inner loop compares it against
                                        // every item, so a duplicate id simply ticks the same item
                                        // again.
                                        int autoShiftId = int.Parse(autoshifts[s].ToString());
                                        for (int i = 0; i < ChkAutoshift1.Items.Count; i++)
                                        {

                                            if (autoShiftId == int.Parse(ChkAutoshift1.Items[i].Value))
                                            {
                                                ChkAutoshift1.Items[i].Selected = true;

                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {

                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // A new employee defaults to GPS attendance.
                        cboMobileAttendanceMode.Text = "GPS Attendance";
                        // Calling the shift handler directly copies the first listed shift's
                        // weekly-off settings into the form. The handler ignores its sender and
                        // event arguments, so null is acceptable for both.
                        cboshiftname_SelectedIndexChanged(null, null);
                    }
                }
            }
        }
    }

    protected void txtComEmail_TextChanged(object sender, EventArgs e)
    {

    }

    protected void txtpassword_TextChanged(object sender, EventArgs e)
    {

    }

    protected void cbodesignation_SelectedIndexChanged(object sender, EventArgs e)
    {

    }

    /// <summary>
    /// Re-encodes an image as GIF into a memory stream and returns the bytes.
    /// </summary>
    public Byte[] imageToByteArray(System.Drawing.Image imageIn)
    {

        MemoryStream ms = new MemoryStream();
        imageIn.Save(ms, System.Drawing.Imaging.ImageFormat.Gif);
        return ms.ToArray();
    }

    /// <summary>
    /// Runs in fixed stages: derive the rotation length, reject bad input, check that lookup lists
    /// exist, normalise dates, build the comma lists, then insert or update depending on RowId,
    /// write the two flag columns, and act on the returned status. A return at any stage leaves the
    /// form on screen as posted.
    /// </summary>
    protected void cmdsave_Click(object sender, EventArgs e)
    {
        // Starts at 0, then each checked radio button overwrites the value in the order 1, 7, 15,
        // 30, so if several were somehow checked the longest period wins. With only Weekly checked
        // the result is "7".
        ShiftDays.Text = "0";
        if (RdDaily.Checked)
        {
            ShiftDays.Text = "1";
        }

        if (RdWeekly.Checked)
        {
            ShiftDays.Text = "7";
        }

        if (RdBreakMonthly.Checked)
        {
            ShiftDays.Text = "15";
        }

        if (RdMonthly.Checked)
        {
            ShiftDays.Text = "30";
        }


        // The gender combo's placeholder item must be replaced by a real choice before anything is
        // saved.
        if (CboGender.Text.Trim() == "Select Gender")
        {
            string script = "<script> alert('Message:  Please select Gender of employee')</script>";
            Page.RegisterStartupScript("vv", script.ToString());
            return;
        }


        // Each listed field is checked in turn for '=', '<' or '>'. The first field that contains
        // one is cleared and the handler returns without any message, so the user sees only the
        // emptied box.
        char[] forbiddenChars = { '=', '<', '>' };
        if (txtaddress.Text.IndexOfAny(forbiddenChars) >= 0)
        {
            txtaddress.Text = "";
            return;
        }

        if (txtaddress.Text.IndexOfAny(forbiddenChars) >= 0)
        {
            txtaddress.Text = "";
            return;
        }
        if (txtDateofBirth.Value.IndexOfAny(forbiddenChars) >= 0)
        {
            txtDateofBirth.Value = "";
            return;
        }
        if (TxtDOJ.Text.IndexOfAny(forbiddenChars) >= 0)
        {
            TxtDOJ.Text = "";
            return;
        }
        if (TxtEmailAddress.Text.IndexOfAny(forbiddenChars) >= 0)
        {
            TxtEmailAddress.Text = "";
            return;
        }
        if (Txtempname.Text.IndexOfAny(forbiddenChars) >= 0)
        {
            Txtempname.Text = "";
            return;
        }
        if (txtfartherhusname.Text.IndexOfAny(forbiddenChars) >= 0)
        {
            txtfartherhusname.Text = "";
            return;
        }
        if (Txtpaycode.Text.IndexOfAny(forbiddenChars) >= 0)
        {
            Txtpaycode.Text = "";
            return;
        }
        if (txtpcardno.Text.IndexOfAny(forbiddenChars) >= 0)
        {
            txtpcardno.Text = "";
            return;
        }
        if (TxtPhoneNo.Text.IndexOfAny(forbiddenChars) >= 0)
        {
            TxtPhoneNo.Text = "";
            return;
        }
        if (txtreginnationdate.Text.IndexOfAny(forbiddenChars) >= 0)
        {
            txtreginnationdate.Text = "";
            return;
        }
        if (txtshiftstartdate.Text.IndexOfAny(forbiddenChars) >= 0)
        {
            txtshiftstartdate.Text = "";
            return;
        }
        if (txtTourAmt.Text.IndexOfAny(forbiddenChars) >= 0)
        {
            txtTourAmt.Text = "";
            return;
        }
        if (Txtvalidityend.Text.IndexOfAny(forbiddenChars) >= 0)
        {
            Txtvalidityend.Text = "";
            return;
        }
        if (Txtvalidityend1.Text.IndexOfAny(forbiddenChars) >= 0)
        {
            Txtvalidityend1.Text = "";
            return;
        }
        if (Txtvaliditystart.Text.IndexOfAny(forbiddenChars) >= 0)
        {
            Txtvaliditystart.Text = "";
            return;
        }
        if (Txtvaliditystart1.Text.IndexOfAny(forbiddenChars) >= 0)
        {
            Txtvaliditystart1.Text = "";
            return;
        }

        // Cleared at the start of every save attempt that passes validation, and again after the
        // insert path's uploads.
        Session["Imagename"] = null;
        chkactiveAccess.Visible = true;
        // zoneaccess is what the follow-up updates write into WeekTimeZone5.
        int zoneaccess = 1;
        if (chkactiveAccess.Checked)
        {
            zoneaccess = 1;
        }
        else
        {
            zoneaccess = 1;
        }

        // Saving needs at least one company, branch, shift and time policy in the combos, because
        // their selected values are parsed as integers for the insert and update calls. An empty
        // list would make SelectedValue parsing throw.
        if (cbocompnayname.Items.Count == 0)
        {
            string msg = "<script> alert('Message:  Create Company  First')</script>";
            Page.RegisterStartupScript("vv", msg.ToString());
            return;
        }

        if (cbobranchname.Items.Count == 0)
        {
            string msg = "<script> alert('Message:  Create Branch  First')</script>";
            Page.RegisterStartupScript("vv", msg.ToString());
            return;
        }

        if (cboshiftname.Items.Count == 0)
        {
            string msg = "<script> alert('Message:  Create Shift First')</script>";
            Page.RegisterStartupScript("vv", msg.ToString());
            return;
        }

        if (cboofficetimepolicy.Items.Count == 0)
        {
            string msg = "<script> alert('Message:  Create Employee Time Policy First')</script>";
            Page.RegisterStartupScript("vv", msg.ToString());
            return;
        }

        // status keeps the value of the insert or update call. The final block treats -1 as a
        // duplicate, 9 as a query error, and any other value as success, so it stays 0 when
        // neither call ran.
        int status = 0;
        string selpatid = "";
        string selshiftid = "";
        string secodetype = "";

        // The fallback joining date, in the yyyy/MM/dd order that the conversions below produce,
        // is used when the box is empty or its text cannot be sliced.
        string joinDate = "1900/01/01";
        // Rotational shift type (value 3) cannot be saved with an empty roster.
        if (cboshifttype.Text.Trim() == "3")
        {
            if (lblshiftorder.Text == "")
            {
                string msg = "<script> alert('Message: Please Create Roaster First')</script>";
                Page.RegisterStartupScript("vv", msg.ToString());
                return;
            }
        }

        // The default shift start is today as year/month/day without zero padding, so the third
        // day of the fifth month gives "<year>/5/3".
        string shiftStartDate = DateTime.Today.Year + "/" + DateTime.Today.Month + "/" + DateTime.Today.Day;
        // RowId again selects the branch: 0 inserts a new employee, and any other id updates that
        // EmpId.
        int empid = Convert.ToInt32(Request.QueryString["RowId"].ToString());
        if (selshiftid == "")
        {
            selshiftid = "";
        }
        else
        {
            selshiftid = lblshiftorder.Text.ToString().Remove(lblshiftorder.Text.Length - 1, 1);
        }

        // The join date conversion depends on the session language. Persian text is read as
        // yyyy/MM/dd and handed to Database.getEnglishDate. Other text is read as dd/MM/yyyy and
        // rearranged.
        if (!TxtDOJ.Text.ToString().Trim().Equals(""))
        {
            if (Session["language"] == "Persian")
            {
                try
                {
                    joinDate = Database.getEnglishDate(TxtDOJ.Text.Substring(0, 4), TxtDOJ.Text.Substring(5, 2), TxtDOJ.Text.Substring(8, 2), "MM/dd/yyyy");
                }
                catch (Exception ex)
                {

                }
            }
            else
            {
                try
                {
                    // Characters 6 to 9 are the year, 3 to 4 the month and 0 to 1 the day, so
                    // "dd/MM/yyyy" becomes "yyyy/MM/dd". Text shorter than 10 characters throws,
                    // and the catch keeps the fallback date.
                    joinDate = TxtDOJ.Text.Substring(6, 4) + "/" + TxtDOJ.Text.Substring(3, 2) + "/" + TxtDOJ.Text.Substring(0, 2);
                }
                catch (Exception ex)
                {

                }
            }
        }
        // Same conversion for the shift start date. An empty box keeps today's date from above.
        if (!txtshiftstartdate.Text.ToString().Trim().Equals(""))
        {
            if (Session["language"] == "Persian")
            {
                // Unlike the join date, this Persian conversion is not wrapped in a try, so text
                // shorter than 10 characters throws out of the handler.
                shiftStartDate = Database.getEnglishDate(txtshiftstartdate.Text.Substring(0, 4), txtshiftstartdate.Text.Substring(5, 2), txtshiftstartdate.Text.Substring(8, 2), "MM/dd/yyyy");
            }
            else
            {
                try
                {
                    shiftStartDate = txtshiftstartdate.Text.Substring(6, 4) + "/" + txtshiftstartdate.Text.Substring(3, 2) + "/" + txtshiftstartdate.Text.Substring(0, 2);
                }
                catch (Exception ex)
                {

                }
            }
        }


        // With auto shift on, the value of every selected item is appended with a trailing comma,
        // and the final comma is then removed. Items with values 2 and 5 selected give "2,5".
        if (ChkAutoshift.Checked)
        {
            for (int i = 0; i < ChkAutoshift1.Items.Count; i++)
            {
                if (ChkAutoshift1.Items[i].Selected)
                {
                    selshiftid = selshiftid + ChkAutoshift1.Items[i].Value.ToString() + ",";
                }
            }
            if (selshiftid.Length > 0)
            {
                selshiftid = selshiftid.Remove(selshiftid.Length - 1, 1);
            }
        }

        // Builds the list of ticked weeks for the second weekly off as "n," pieces. The trailing
        // comma is removed only inside the chksw5 branch, so weeks 1 and 3 give "1,3," while weeks
        // 1 and 5 give "1,5". Page_Load's split tolerates the trailing empty entry through its
        // catch.
        if (chksw1.Checked)
        {
            secodetype = "1,";
        }
        if (chksw2.Checked)
        {
            secodetype = secodetype + "2,";
        }
        if (chksw3.Checked)
        {
            secodetype = secodetype + "3,";
        }
        if (chksw4.Checked)
        {
            secodetype = secodetype + "4,";
        }
        if (chksw5.Checked)
        {
            secodetype = secodetype + "5,";
            secodetype = secodetype.Remove(secodetype.Length - 1, 1);
        }

        // Insert path: RowId 0 means no employee exists yet.
        if (empid == 0)
        {
            // The employee limit is enforced only when the shared Database.ismultiusers flag is
            // "1" and the "showpricelist" connection string entry is "1".
            if (Database.ismultiusers == "1" && ConfigurationManager.ConnectionStrings["showpricelist"].ConnectionString.Trim() == "1")
            {
                // The subscription row is read from the central application database, not from the
                // tenant connection, and is keyed by the session's DbName.
                DataTable dt4 = Database.ExecuteTextDataTable(Database._WF_APPLICATION, "Select convert(char(10),On_Date,101) as OnDate,Account_type,convert(char(10),CreateDate,101) as CreateDate ,freesub_month from User_Info where  Domain='" + Session["DbName"].ToString() + "'");
                // Employees whose ReginDate text is shorter than 6 characters, that is without a
                // resignation date, count toward the limit.
                DataTable dt2 = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select Empid as totalEmployee from dbo.mst_employee where len(ReginDate)<6");
                if (dt4.Rows.Count > 0)
                {
                    int ecount = 0;
                    if (dt2.Rows.Count > 0)
                    {
                        ecount = dt2.Rows.Count;
                    }
                    try
                    {
                        // When the on-date equals the creation date and the free subscription is
                        // two months, the limit becomes the configured freesub_employee value if
                        // more than 25 employees exist, or 25 otherwise. If this comparison
                        // throws, the catch keeps whatever Session["users"] already held.
                        if (dt4.Rows[0]["OnDate1"].ToString().Trim() == dt4.Rows[0]["CreateDate"].ToString().Trim() && (dt4.Rows[0]["freesub_month"].ToString().Trim() == "2"))
                        {
                            if (ecount > 25)
                            {
                                Session["users"] = ConfigurationManager.ConnectionStrings["freesub_employee"].ConnectionString.Trim();
                            }
                            else
                            {
                                Session["users"] = 25;
                            }
                        }
                    }
                    catch (Exception ex)
                    {

                    }
                    int userLimit = int.Parse(Session["users"].ToString());
                    // The limit is inclusive: with a limit of 25 and 25 counted employees, the
                    // 26th insert is refused before anything is written.
                    if (dt2.Rows.Count >= userLimit)
                    {
                        string script = "<script> alert('Message:  you Cant Add more then " + userLimit + " Users:')</script>";
                        Page.RegisterStartupScript("vv", script.ToString());
                        return;
                    }
                }
            }

            try
            {
                // An empty rotation length becomes 0 because it is converted with Convert.ToInt32
                // below. Email text shorter than 3 characters is stored as empty.
                if (ShiftDays.Text == "")
                {
                    ShiftDays.Text = "0";
                }
                if (TxtEmailAddress.Text.Length < 3)
                {
                    TxtEmailAddress.Text = "";
                }
                // The pay code is passed twice and the rotation length twice, once for each
                // parameter that takes it. All combo values must parse as integers, and a failure
                // lands in the catch that shows "Please check your input".
                status = BusinessObject.Insertmst_employee(Txtempname.Text.ToString().Trim(),
    txtfartherhusname.Text.ToString().Trim(),
    Txtpaycode.Text.ToString().Trim(),
    Txtpaycode.Text.ToString().Trim(),
    Txtcardno.Text.ToString().Trim(),
    int.Parse(cbocompnayname.SelectedValue.ToString().Trim()),
    int.Parse(cbodeptname.SelectedValue.ToString().Trim()),
    int.Parse(cbodesignation.SelectedValue.ToString().Trim()),
    int.Parse(cbobranchname.SelectedValue.ToString()),
    int.Parse(cboofficetimepolicy.SelectedValue.ToString()),
    joinDate.Trim(),
    int.Parse(cboshiftname.SelectedValue.ToString()),
    cboshifttype.SelectedItem.Text.ToString().Trim(),
    lblshiftorder.Text.Trim(),
    1,
    ChkAutoshift.Checked,
    selshiftid,
    cboFWOff.SelectedItem.Text.ToString().Trim(),
    cboSWOtype.SelectedItem.Text.Trim(),
    cboSWOff.SelectedItem.Text.Trim(),
    int.Parse(cbohalfdayshift.SelectedValue.ToString().Trim()),
    secodetype.Trim(),
    Convert.ToInt32(ShiftDays.Text),
    Convert.ToInt32(ShiftDays.Text),
    shiftStartDate.Trim(),
    cboshiftname.SelectedItem.Text.Trim(),
    cbohalfdayshift.SelectedItem.Text.Trim(),
    imgpath,
    Convert.ToInt32(Session["uid"].ToString()),
    TxtEmailAddress.Text.Trim(),
    TxtLeaveOpeningBalance.Text.Trim()
);
                // The new employee's id is taken as the highest EmpId in the table after the
                // insert. Every follow-up update and file name below depends on this value.
                DataTable dtLastEmp = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select isnull(Max(EMpid),0) as empid from dbo.mst_employee");

                // A photo must first pass the combined image-and-document extension list. Only the
                // image extensions are then stored, while other accepted types fall through to the
                // "unsupported format" alert.
                if (myfile.HasFile)
                {
                    try
                    {
                        HttpPostedFile postedFile = myfile.PostedFile;
                        string ext = System.IO.Path.GetExtension(System.IO.Path.GetFileName(myfile.PostedFile.FileName));
                        int photoSize = postedFile.ContentLength;

                        if (photoSize > 0)
                        {
                            // The comparison is case-sensitive and exact, so ".jpg" and ".JPG"
                            // pass but ".Jpg" or ".docx" do not.
                            if (ext == ".png" || ext == ".jpg" || ext == ".jpeg" || ext == ".PNG" || ext == ".JPG" || ext == ".JPEG" || ext == ".gif" || ext == ".GIF" || ext == ".jpg" || ext == ".pdf" || ext == ".jpg" || ext == ".doc" || ext == ".Docx")
                            {
                            }
                            else
                            {
                                string script = "<script> alert('Message: Invalid File format')</script>";
                                Page.RegisterStartupScript("vv", script.ToString());
                                return;
                            }
                        }
                        if (ext == ".png" || ext == ".jpg" || ext == ".jpeg" || ext == ".PNG" || ext == ".JPG" || ext == ".JPEG" || ext == ".gif" || ext == ".GIF" || ext == ".jpg")
                        {
                            // The limit is 80000 bytes of uploaded content, checked before the
                            // stream is read.
                            if (photoSize > 80000)
                            {
                                string script = "<script> alert('File Size to to Big (Size will be less then 40 KB)')</script>";
                                Page.RegisterStartupScript("vv", script.ToString());
                                return;
                            }

                            Stream stream = myfile.PostedFile.InputStream;
                            BinaryReader br = new BinaryReader(stream);
                            // The whole upload is read into memory. Its length comes from the
                            // request stream, so files larger than an Int32 could not be cast, but
                            // the size check above rejects far smaller ones.
                            Byte[] bytes = br.ReadBytes((Int32)stream.Length);

                            // Download pic
                            Database.Picdata = bytes;
                            // The same bytes are kept in the shared Database.Picdata and shown at
                            // once as a data URI preview, labelled image/jpeg whatever the real
                            // format is.
                            string base64String = Convert.ToBase64String(bytes, 0, bytes.Length);
                            output1.ImageUrl = "data:image/jpeg;base64," + base64String;
                            try
                            {
                                SqlConnectionStringBuilder cs = new SqlConnectionStringBuilder(HttpContext.Current.Session["con"].ToString());
                                var processname = cs.InitialCatalog;
                                // Stored as <new EmpId>.Jpg, the name Page_Load looks for when it
                                // shows the profile photo. Write errors are swallowed.
                                File.WriteAllBytes(Server.MapPath("~/UserPhoto/" + processname + "/" + dtLastEmp.Rows[0]["Empid"].ToString().Trim().Trim() + ".Jpg"), bytes);
                            }
                            catch (Exception ex)
                            {

                            }
                        }
                        else
                        {
                            Response.Write("<script>alert('unsupported format of photo file');</script>");
                        }
                    }
                    catch (Exception ex)
                    {
                        Response.Write("<script>alert('" + ex.Message + "');</script>");
                    }
                }

                // The CV upload becomes attachment 1: <new EmpId>_1 plus the original extension,
                // which matches Page_Load's "_1.*" search. It accepts up to 100000 bytes.
                if (empcvfile.HasFile)
                {
                    try
                    {

                        string ext = System.IO.Path.GetExtension(System.IO.Path.GetFileName(empcvfile.PostedFile.FileName));
                        int cvSize = empcvfile.PostedFile.ContentLength;


                        // A disallowed extension returns here without any message. Because of that
                        // return, the remaining uploads and all follow-up updates for the new
                        // employee are skipped, although the row is already inserted.
                        if (cvSize > 0)
                        {
                            if (ext == ".png" || ext == ".jpg" || ext == ".jpeg" || ext == ".PNG" || ext == ".JPG" || ext == ".JPEG" || ext == ".gif" || ext == ".GIF" || ext == ".jpg" || ext == ".pdf" || ext == ".jpg" || ext == ".doc" || ext == ".Docx")
                            {
                            }
                            else
                            {

                                return;
                            }
                        }
                        if (cvSize > 100000)
                        {
                            string script = "<script> alert('File Size to to Big (Size will be less then 100 KB)')</script>";
                            Page.RegisterStartupScript("vv", script.ToString());
                            return;
                        }

                        Stream stream = myfile.PostedFile.InputStream;
                        BinaryReader br = new BinaryReader(stream);
                        Byte[] bytes = br.ReadBytes((Int32)stream.Length);
                        try
                        {
                            SqlConnectionStringBuilder cs = new SqlConnectionStringBuilder(HttpContext.Current.Session["con"].ToString());
                            var name = cs.InitialCatalog;

                            string savePath = Server.MapPath("~/UserPhoto/" + name + "/" + dtLastEmp.Rows[0]["Empid"].ToString().Trim() + "_1" + ext);
                            empcvfile.SaveAs(savePath);
                        }
                        catch (Exception ex)
                        {

                        }
                    }
                    catch (Exception ex)
                    {
                        Response.Write("<script>alert('" + ex.Message + "');</script>");
                    }
                }

                // The verification document becomes attachment 2, <new EmpId>_2 plus extension,
                // with the same 100000-byte limit. Unlike the CV, a disallowed extension shows an
                // alert before returning.
                if (verifyfile.HasFile)
                {
                    try
                    {

                        string ext = System.IO.Path.GetExtension(System.IO.Path.GetFileName(verifyfile.PostedFile.FileName));
                        int verifySize = verifyfile.PostedFile.ContentLength;

                        if (verifySize > 0)
                        {
                            if (ext == ".png" || ext == ".jpg" || ext == ".jpeg" || ext == ".PNG" || ext == ".JPG" || ext == ".JPEG" || ext == ".gif" || ext == ".GIF" || ext == ".jpg" || ext == ".pdf" || ext == ".jpg" || ext == ".doc" || ext == ".Docx")
                            {
                            }
                            else
                            {
                                string script = "<script> alert('Message: Invalid File format')</script>";
                                Page.RegisterStartupScript("vv", script.ToString());
                                return;
                            }
                        }
                        if (verifySize > 100000)
                        {
                            string script = "<script> alert('File Size to to Big (Size will be less then 100 KB)')</script>";
                            Page.RegisterStartupScript("vv", script.ToString());
                            return;
                        }

                        Stream stream = myfile.PostedFile.InputStream;
                        BinaryReader br = new BinaryReader(stream);
                        Byte[] bytes = br.ReadBytes((Int32)stream.Length);
                        try
                        {
                            SqlConnectionStringBuilder cs = new SqlConnectionStringBuilder(HttpContext.Current.Session["con"].ToString());
                            var name = cs.InitialCatalog;

                            string savePath = Server.MapPath("~/UserPhoto/" + name + "/" + dtLastEmp.Rows[0]["Empid"].ToString().Trim() + "_2" + ext);
                            verifyfile.SaveAs(savePath);

                        }
                        catch (Exception ex)
                        {

                        }
                    }
                    catch (Exception ex)
                    {
                        Response.Write("<script>alert('" + ex.Message + "');</script>");
                    }
                }

                Session["Imagename"] = null;

                // These follow-up updates run only if the MAX(EmpId) query returned a row. They
                // write columns that the insert call does not take.
                if (dtLastEmp.Rows.Count > 0)
                {
                    try
                    {
                        // Notification and active flags are stored as 1 or 0 to match the "== 1"
                        // test in Page_Load.
                        if (Chknotification.Checked)
                        {
                            string query = "Update mst_employee set adminnotification=1  where empid=" + dtLastEmp.Rows[0]["Empid"].ToString() + "" ?? "";
                            Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), query);
                        }
                        else
                        {
                            string query = "Update dbo.mst_employee set adminnotification=0  where empid=" + dtLastEmp.Rows[0]["Empid"].ToString() + "" ?? "";
                            Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), query);
                        }
                    }
                    catch (Exception ex)
                    {

                    }

                    try
                    {
                        if (chkActiveFlag.Checked)
                        {
                            string query = "Update mst_employee set ActiveFlag=1  where empid=" + dtLastEmp.Rows[0]["Empid"].ToString() + "" ?? "";
                            Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), query);
                        }
                        else
                        {
                            string query = "Update dbo.mst_employee set ActiveFlag=0  where empid=" + dtLastEmp.Rows[0]["Empid"].ToString() + "" ?? "";
                            Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), query);
                        }
                    }
                    catch (Exception ex)
                    {

                    }


                    try
                    {
                        string newdate = "";


                        // dd/MM/yyyy becomes yyyy/MM/dd. An empty or short date of birth throws,
                        // and the catch leaves the column unset.
                        newdate = txtDateofBirth.Value.Substring(6, 4) + "/" + txtDateofBirth.Value.Substring(3, 2) + "/" + txtDateofBirth.Value.Substring(0, 2);

                        Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "Update Dbo.Mst_Employee  Set DateofBirth='" + SqlSafe(newdate) + "' WHere Empid=" + dtLastEmp.Rows[0]["Empid"].ToString() + "" ?? "");
                    }
                    catch (Exception ex)
                    {

                    }

                    // PhoneNo is written as an N'' literal so that non-Latin digits and text are
                    // kept. Every text value goes through SqlSafe, which doubles single quotes so
                    // it can sit inside the literal.
                    Database.ExecuteText(HttpContext.Current.Session["con"].ToString(),
    "Update Dbo.Mst_Employee  Set PhoneNo=N'" + SqlSafe(TxtPhoneNo.Text) + "',AttendanceMode='" + SqlSafe(cboMobileAttendanceMode.Text.Trim()) + "',Nationality='" + SqlSafe(txtNationality.Text.Trim()) + "' , Gender='" + SqlSafe(CboGender.Text.Trim()) + "'  WHere Empid=" + dtLastEmp.Rows[0]["Empid"].ToString() + "" ?? "");

                    // Zone time logic
                    if ((Txtvalidityend.Text != "" && Txtvaliditystart.Text != "") || (Txtvaliditystart1.Text != "" && Txtvalidityend1.Text != ""))
                    {
                        // Validity dates are saved when both Gregorian boxes are filled or both
                        // Persian boxes are filled. In Persian mode only the "1" boxes are
                        // converted, through Database.getEnglishDate.
                        string validityStart = "";
                        string validityEnd = "";
                        if (Session["language"] == "Persian")
                        {
                            validityStart = Database.getEnglishDate(Txtvaliditystart1.Text.Substring(0, 4), Txtvaliditystart1.Text.Substring(5, 2), Txtvaliditystart1.Text.Substring(8, 2), "MM/dd/yyyy");
                            validityEnd = Database.getEnglishDate(Txtvalidityend1.Text.Substring(0, 4), Txtvalidityend1.Text.Substring(5, 2), Txtvalidityend1.Text.Substring(8, 2), "MM/dd/yyyy");

                        }
                        else
                        {
                            // Same positional dd/MM/yyyy to yyyy/MM/dd rearrangement as the join
                            // date, and not wrapped, so short text throws into the outer catch.
                            validityStart = Txtvaliditystart.Text.Substring(6, 4) + "/" + Txtvaliditystart.Text.Substring(3, 2) + "/" + Txtvaliditystart.Text.Substring(0, 2);
                            validityEnd = Txtvalidityend.Text.Substring(6, 4) + "/" + Txtvalidityend.Text.Substring(3, 2) + "/" + Txtvalidityend.Text.Substring(0, 2);
                        }

                        try
                        {
                            // The four week-zone combo texts are spliced in unquoted, as numeric
                            // column values, so each combo's text must be a number for the
                            // statement to run.
                            Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "update   Mst_employee   set   weektimeZone=" + cboWeekZone.Text.Trim() + ",weektimeZone2=" + cboWeekZone2.Text.Trim() + ",weektimeZone3=" + cboWeekZone3.Text.Trim() + ",weektimeZone4=" + cboWeekZone4.Text.Trim() + "  ,Validitystart='" + SqlSafe(validityStart.Trim()) + "' , Validityend='" + SqlSafe(validityEnd.Trim()) + "' where empid=" + dtLastEmp.Rows[0]["Empid"].ToString() + "" ?? "");
                        }
                        catch (Exception ex)
                        {

                        }
                    }


                    try
                    {
                        // Writes the remaining contact, bank and access fields in one statement.
                        // zoneaccess goes into WeekTimeZone5, which Page_Load reads back into
                        // chkactiveAccess.
                        Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "update   Mst_employee   set  TeleGramapi='" + SqlSafe(txtTelegramToken.Text.Trim()) + "', chatid='" + SqlSafe(TxtTelegramchat_id.Text.Trim()) + "', verifyno ='" + SqlSafe(Txtverifyno.Text.Trim()) + "', EAddress ='" + SqlSafe(txtaddress.Text.Trim()) + "',cardno1='" + SqlSafe(txtpcardno.Text.Trim()) + "',TourAmt='" + SqlSafe(txtTourAmt.Text.Trim()) + "',WeekTimeZone5=" + zoneaccess + ",bankName='" + SqlSafe(txtbankName.Text.Trim()) + "', BankAc_number='" + SqlSafe(txtBankAc_number.Text.Trim()) + "', Bank_Ifsc_Code='" + SqlSafe(txtBank_Ifsc_Code.Text.Trim()) + "' where empid=" + dtLastEmp.Rows[0]["Empid"].ToString() + "" ?? "");

                    }
                    catch (Exception ex)
                    {

                    }

                    try
                    {
                        // Builds a comma list of the ticked branch ids, for example "1,4". With
                        // nothing ticked, Remove on an empty string throws, and the catch stores
                        // '0' instead.
                        string branchAccess = "";
                        for (int i = 0; i < chkbranchccess.Items.Count; i++)
                        {
                            if (chkbranchccess.Items[i].Selected)
                            {
                                branchAccess = branchAccess + chkbranchccess.Items[i].Value.ToString() + ",";
                            }
                        }
                        branchAccess = branchAccess.Remove(branchAccess.Length - 1, 1);
                        if (branchAccess.Length == 0)
                        {
                            branchAccess = "0";
                        }
                        Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "update   Mst_employee   set  branch_access='" + branchAccess + "' where empid=" + dtLastEmp.Rows[0]["Empid"].ToString() + "" ?? "");
                    }
                    catch (Exception ex)
                    {
                        Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "update   Mst_employee   set  branch_access='0' where empid=" + dtLastEmp.Rows[0]["Empid"].ToString() + "" ?? "");
                    }




                    SqlConnection conn = new SqlConnection(HttpContext.Current.Session["con"].ToString());
                    try
                    {
                        // A photo kept in Database.Picdata, whether from this save or from
                        // cmdUpLoad_Click, is also written as <pay code>.Jpg. Path.GetFileName
                        // keeps only the last path segment of the pay code.
                        if (Database.Picdata.Length != 0)
                        {
                            SqlConnectionStringBuilder cs = new SqlConnectionStringBuilder(HttpContext.Current.Session["con"].ToString());
                            var name = cs.InitialCatalog;
                            File.WriteAllBytes(Server.MapPath("~/UserPhoto/" + name + "/" + Path.GetFileName(Txtpaycode.Text.Trim()) + ".Jpg"), Database.Picdata);
                        }
                        // Picdata is static and shared, so it is cleared after use. When it is
                        // already null, reading Length throws and the catch clears it too.
                        Database.Picdata = null;
                    }
                    catch (Exception ex)
                    {
                        Database.Picdata = null;
                        Session["Imagename"] = null;
                    }

                    // Builds the duty register for the new employee for today only. Parsing
                    // ToShortDateString drops the time of day, so both bounds are today at
                    // midnight.
                    AttendanceCalculation.GenerateDutyRegisterforMonth(double.Parse(dtLastEmp.Rows[0]["Empid"].ToString()), DateTime.Parse(DateTime.Now.ToShortDateString()), DateTime.Parse(DateTime.Now.ToShortDateString()), HttpContext.Current.Session["con"].ToString());
                }
            }
            catch (Exception ex)
            {
                // Any failure in the insert path shows a single generic message. Control then
                // continues to the flag updates below, where empid is still 0.
                string script = "<script> alert('Message: Please check your input')</script>";
                Page.RegisterStartupScript("vv", script.ToString());
            }
        }
        else
        {
            // Update path: uploads are stored under the existing EmpId from the query string, with
            // the same rules and limits as the insert path.
            if (myfile.HasFile)
            {
                try
                {
                    HttpPostedFile postedFile = myfile.PostedFile;
                    string ext = System.IO.Path.GetExtension(System.IO.Path.GetFileName(myfile.PostedFile.FileName));
                    int photoSize = postedFile.ContentLength;

                    if (photoSize > 0)
                    {
                        if (ext == ".png" || ext == ".jpg" || ext == ".jpeg" || ext == ".PNG" || ext == ".JPG" || ext == ".JPEG" || ext == ".gif" || ext == ".GIF" || ext == ".jpg" || ext == ".pdf" || ext == ".jpg" || ext == ".doc" || ext == ".Docx")
                        {
                        }
                        else
                        {
                            string script = "<script> alert('Message: Invalid File format')</script>";
                            Page.RegisterStartupScript("vv", script.ToString());
                            return;
                        }
                    }
                    if (ext == ".png" || ext == ".jpg" || ext == ".jpeg" || ext == ".PNG" || ext == ".JPG" || ext == ".JPEG" || ext == ".gif" || ext == ".GIF" || ext == ".jpg")
                    {
                        if (photoSize > 80000)
                        {
                            string script = "<script> alert('File Size to to Big (Size will be less then 40 KB)')</script>";
                            Page.RegisterStartupScript("vv", script.ToString());
                            return;
                        }

                        Stream stream = myfile.PostedFile.InputStream;
                        BinaryReader br = new BinaryReader(stream);
                        Byte[] bytes = br.ReadBytes((Int32)stream.Length);

                        // Download pic
                        Database.Picdata = bytes;
                        string base64String = Convert.ToBase64String(bytes, 0, bytes.Length);
                        output1.ImageUrl = "data:image/jpeg;base64," + base64String;
                        try
                        {
                            SqlConnectionStringBuilder cs = new SqlConnectionStringBuilder(HttpContext.Current.Session["con"].ToString());
                            var processname = cs.InitialCatalog;
                            // Overwrites <EmpId>.Jpg, the file Page_Load shows as the profile
                            // photo.
                            File.WriteAllBytes(Server.MapPath("~/UserPhoto/" + processname + "/" + empid + ".Jpg"), bytes);
                        }
                        catch (Exception ex)
                        {

                        }
                    }
                    else
                    {
                        Response.Write("<script>alert('unsupported format of photo file');</script>");
                    }
                }
                catch (Exception ex)
                {
                    Response.Write("<script>alert('" + ex.Message + "');</script>");
                }
            }

            // CV upload for an existing employee, saved as <EmpId>_1 plus extension. Any earlier
            // attachment with a different extension stays in the folder, and Page_Load's "_1.*"
            // search then links the first match it finds.
            if (empcvfile.HasFile)
            {
                try
                {

                    string ext = System.IO.Path.GetExtension(System.IO.Path.GetFileName(empcvfile.PostedFile.FileName));
                    int cvSize = empcvfile.PostedFile.ContentLength;

                    if (cvSize > 0)
                    {
                        if (ext == ".png" || ext == ".jpg" || ext == ".jpeg" || ext == ".PNG" || ext == ".JPG" || ext == ".JPEG" || ext == ".gif" || ext == ".GIF" || ext == ".jpg" || ext == ".pdf" || ext == ".jpg" || ext == ".doc" || ext == ".Docx")
                        {
                        }
                        else
                        {
                            string script = "<script> alert('Message: Invalid File format')</script>";
                            Page.RegisterStartupScript("vv", script.ToString());
                            return;
                        }
                    }

                    if (cvSize > 100000)
                    {
                        string script = "<script> alert('File Size to to Big (Size will be less then 100 KB)')</script>";
                        Page.RegisterStartupScript("vv", script.ToString());
                        return;
                    }

                    Stream stream = myfile.PostedFile.InputStream;
                    BinaryReader br = new BinaryReader(stream);
                    Byte[] bytes = br.ReadBytes((Int32)stream.Length);
                    try
                    {
                        SqlConnectionStringBuilder cs = new SqlConnectionStringBuilder(HttpContext.Current.Session["con"].ToString());
                        var name = cs.InitialCatalog;

                        // The save path is rebuilt from the database name, EmpId and the posted
                        // extension.
                        string savePath = Server.MapPath("~/UserPhoto/" + name + "/" + empid.ToString().Trim() + "_1" + ext);
                        empcvfile.SaveAs(savePath);
                    }
                    catch (Exception ex)
                    {

                    }
                }
                catch (Exception ex)
                {
                    Response.Write("<script>alert('" + ex.Message + "');</script>");
                }
            }
            // Verification upload for an existing employee, saved as <EmpId>_2 plus extension.
            if (verifyfile.HasFile)
            {
                try
                {

                    string ext = System.IO.Path.GetExtension(System.IO.Path.GetFileName(verifyfile.PostedFile.FileName));
                    int verifySize = verifyfile.PostedFile.ContentLength;

                    if (verifySize > 0)
                    {
                        if (ext == ".png" || ext == ".jpg" || ext == ".jpeg" || ext == ".PNG" || ext == ".JPG" || ext == ".JPEG" || ext == ".gif" || ext == ".GIF" || ext == ".jpg" || ext == ".pdf" || ext == ".jpg" || ext == ".doc" || ext == ".Docx")
                        {
                        }
                        else
                        {
                            string script = "<script> alert('Message: Invalid File format')</script>";
                            Page.RegisterStartupScript("vv", script.ToString());
                            return;
                        }
                    }
                    if (verifySize > 100000)
                    {
                        string script = "<script> alert('File Size to to Big (Size will be less then 100 KB)')</script>";
                        Page.RegisterStartupScript("vv", script.ToString());
                        return;
                    }

                    Stream stream = myfile.PostedFile.InputStream;
                    BinaryReader br = new BinaryReader(stream);
                    Byte[] bytes = br.ReadBytes((Int32)stream.Length);
                    try
                    {
                        SqlConnectionStringBuilder cs = new SqlConnectionStringBuilder(HttpContext.Current.Session["con"].ToString());
                        var name = cs.InitialCatalog;

                        string savePath = Server.MapPath("~/UserPhoto/" + name + "/" + empid + "_2" + ext);
                        verifyfile.SaveAs(savePath);
                    }
                    catch (Exception ex)
                    {

                    }

                }
                catch (Exception ex)
                {
                    Response.Write("<script>alert('" + ex.Message + "');</script>");
                }
            }
            try
            {
                // Refuses the update when another employee, any EmpId other than this one, already
                // has the same card number or employee code. A match on either one is enough.
                DataTable duplicateRows = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "select  CardNo  from  mst_employee  Where (CardNo='" + SqlSafe(Txtcardno.Text.Trim()) + "'  or  empcode='" + SqlSafe(Txtpaycode.Text.Trim()) + "') and empid<>" + empid);
                if (duplicateRows.Rows.Count > 0)
                {
                    string script = "<script> alert('Message: This Cardno OR Empcode Already Used')</script>";
                    Page.RegisterStartupScript("vv", script.ToString());
                    return;
                }
                // The join date is passed in two argument positions. This update call receives the
                // existing EmpId where the insert call received the user id.
                status = BusinessObject.Updatemst_employee(Txtempname.Text.ToString().Trim(), txtfartherhusname.Text.ToString().Trim(), Txtpaycode.Text.ToString().Trim(), joinDate, Txtcardno.Text.ToString().Trim(), int.Parse(cbocompnayname.SelectedValue.ToString()), int.Parse(cbodeptname.SelectedValue.ToString()), int.Parse(cbodesignation.SelectedValue.ToString()), int.Parse(cbobranchname.SelectedValue.ToString()), int.Parse(cboofficetimepolicy.SelectedValue.ToString()), joinDate, int.Parse(cboshiftname.SelectedValue.ToString().Trim()), cboshifttype.SelectedItem.Text.ToString().Trim(), lblshiftorder.Text.Trim(), 1, ChkAutoshift.Checked, selshiftid.Trim(), cboFWOff.SelectedItem.Text.ToString().Trim(), cboSWOtype.SelectedItem.Text.Trim(), cboSWOff.SelectedItem.Text.Trim(), int.Parse(cbohalfdayshift.SelectedValue.ToString().Trim()), secodetype.Trim(), Convert.ToInt32(ShiftDays.Text), Convert.ToInt32(ShiftDays.Text.Trim()), shiftStartDate.Trim(), cboshiftname.SelectedItem.Text.Trim(), cbohalfdayshift.SelectedItem.Text.Trim(), imgpath, empid, TxtEmailAddress.Text.Trim(), TxtLeaveOpeningBalance.Text.Trim());

                SqlConnection conn = new SqlConnection(HttpContext.Current.Session["con"].ToString());

                // Rebuilds branch_access exactly as the insert path does, storing '0' when nothing
                // is ticked.
                try
                {
                    string branchAccess = "";
                    for (int i = 0; i < chkbranchccess.Items.Count; i++)
                    {
                        if (chkbranchccess.Items[i].Selected)
                        {
                            branchAccess = branchAccess + chkbranchccess.Items[i].Value.ToString() + ",";
                        }
                    }
                    branchAccess = branchAccess.Remove(branchAccess.Length - 1, 1);
                    if (branchAccess.Length == 0)
                    {
                        branchAccess = "0";
                    }
                    Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "update   Mst_employee   set  branch_access='" + branchAccess + "' where empid=" + empid + "" ?? "");
                }
                catch (Exception ex)
                {
                    Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "update   Mst_employee   set  branch_access='0' where empid=" + empid + "" ?? "");
                }


                // A resignation date longer than 6 characters is stored as yyyy-MM-dd and marks
                // the employee inactive (active=0). Otherwise ReginDate is blanked and active is
                // set back to 1.
                if (txtreginnationdate.Text.Length > 6)
                {
                    string resignDate = txtreginnationdate.Text.Substring(6, 4) + "-" + txtreginnationdate.Text.Substring(3, 2) + "-" + txtreginnationdate.Text.Substring(0, 2);

                    Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "update dbo.mst_employee  Set ReginDate='" + SqlSafe(resignDate.Trim()) + "' ,active=0 where  empid=" + empid + "" ?? "");
                }
                else
                    Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "update dbo.mst_employee  Set ReginDate=''  ,active=1 where  empid=" + empid + "" ?? "");

                try
                {
                    string newdate = "";


                    // Same dd/MM/yyyy to yyyy/MM/dd conversion as the insert path. A blank date of
                    // birth throws and leaves the stored value unchanged.
                    newdate = txtDateofBirth.Value.Substring(6, 4) + "/" + txtDateofBirth.Value.Substring(3, 2) + "/" + txtDateofBirth.Value.Substring(0, 2);

                    Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "Update Dbo.Mst_Employee  Set DateofBirth='" + SqlSafe(newdate) + "' WHere Empid=" + empid + "" ?? "");
                }
                catch (Exception ex)
                {

                }


                // This statement has no try of its own. An error here goes to the outer catch,
                // which redirects to the list page.
                Database.ExecuteText(HttpContext.Current.Session["con"].ToString(),
    "Update Dbo.Mst_Employee  Set TeleGramapi='" + SqlSafe(txtTelegramToken.Text.Trim()) + "', chatid='" + SqlSafe(TxtTelegramchat_id.Text.Trim()) + "', verifyno='" + SqlSafe(Txtverifyno.Text.Trim()) + "', PhoneNo=N'" + SqlSafe(TxtPhoneNo.Text) + "',TourAmt='" + SqlSafe(txtTourAmt.Text.Trim()) + "' ,AttendanceMode='" + SqlSafe(cboMobileAttendanceMode.Text.Trim()) + "',Gender='" + SqlSafe(CboGender.Text.Trim()) + "' WHere Empid=" + empid + "" ?? "");

                // Same validity-date rules as the insert path, applied to this EmpId.
                if ((Txtvalidityend.Text != "" && Txtvaliditystart.Text != "") || (Txtvaliditystart1.Text != "" && Txtvalidityend1.Text != ""))
                {
                    try
                    {
                        string validityStart = "";
                        string validityEnd = "";

                        if (Session["language"] == "Persian")
                        {
                            validityStart = Database.getEnglishDate(Txtvaliditystart1.Text.Substring(0, 4), Txtvaliditystart1.Text.Substring(5, 2), Txtvaliditystart1.Text.Substring(8, 2), "MM/dd/yyyy");
                            validityEnd = Database.getEnglishDate(Txtvalidityend1.Text.Substring(0, 4), Txtvalidityend1.Text.Substring(5, 2), Txtvalidityend1.Text.Substring(8, 2), "MM/dd/yyyy");

                        }
                        else
                        {
                            validityStart = Txtvaliditystart.Text.Substring(6, 4) + "/" + Txtvaliditystart.Text.Substring(3, 2) + "/" + Txtvaliditystart.Text.Substring(0, 2);
                            validityEnd = Txtvalidityend.Text.Substring(6, 4) + "/" + Txtvalidityend.Text.Substring(3, 2) + "/" + Txtvalidityend.Text.Substring(0, 2);
                        }
                        Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "update   Mst_employee   set  weektimeZone=" + cboWeekZone.Text.Trim() + ",weektimeZone2=" + cboWeekZone2.Text.Trim() + ",weektimeZone3=" + cboWeekZone3.Text.Trim() + ",weektimeZone4=" + cboWeekZone4.Text.Trim() + "  ,Validitystart='" + SqlSafe(validityStart.Trim()) + "' , Validityend='" + SqlSafe(validityEnd.Trim()) + "' where empid=" + empid + "" ?? "");
                    }
                    catch (Exception ex)
                    {

                    }
                }

                try
                {
                    // Both this statement and the next write EAddress, cardno1 and WeekTimeZone5.
                    // If the wider statement fails, the narrower one still saves those three
                    // columns.
                    Database.ExecuteText(HttpContext.Current.Session["con"].ToString(),
      "update   Mst_employee   set  EAddress='" + SqlSafe(txtaddress.Text.Trim()) + "',cardno1='" + SqlSafe(txtpcardno.Text.Trim()) + "',WeekTimeZone5=" + zoneaccess + ", bankName='" + SqlSafe(txtbankName.Text.Trim()) + "', BankAc_number='" + SqlSafe(txtBankAc_number.Text.Trim()) + "', Bank_Ifsc_Code='" + SqlSafe(txtBank_Ifsc_Code.Text.Trim()) + "', Nationality='" + SqlSafe(txtNationality.Text.Trim()) + "',Gender='" + SqlSafe(CboGender.Text.Trim()) + "' where empid=" + empid + "" ?? "");
                }
                catch (Exception ex)
                {

                }

                try
                {
                    Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "update   Mst_employee   set  EAddress='" + SqlSafe(txtaddress.Text.Trim()) + "',cardno1='" + SqlSafe(txtpcardno.Text.Trim()) + "',WeekTimeZone5=" + zoneaccess + " where empid=" + empid + "" ?? "");
                }
                catch (Exception ex)
                {

                }



                string yearEndDate = "12/31/" + txtshiftstartdate.Text.Substring(6, 4);
                string shiftStartText = txtshiftstartdate.Text.Substring(3, 2) + "/" + txtshiftstartdate.Text.Substring(0, 2) + "/" + txtshiftstartdate.Text.Substring(6, 4);

            }
            catch (Exception ex)
            {
                // Any error in the update path sends the user to the list page. The redirect ends
                // the request, so the flag updates and status messages below do not run.
                Response.Redirect("EmployeeList.aspx");
            }
        }

        // Runs for both paths. On the update path empid is the edited employee. On the insert path
        // it is 0, and the new row's flags were already written against the MAX(EmpId) id.
        try
        {
            if (Chknotification.Checked)
            {
                string query = "Update mst_employee set adminnotification=1  where empid=" + empid + "" ?? "";
                Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), query);
            }
            else
            {
                string query = "Update dbo.mst_employee set adminnotification=0  where empid=" + empid + "" ?? "";
                Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), query);
            }
        }
        catch (Exception ex)
        {

        }
        try
        {
            if (chkActiveFlag.Checked)
            {
                string query = "Update mst_employee set ActiveFlag=1  where empid=" + empid + "" ?? "";
                Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), query);
            }
            else
            {
                string query = "Update dbo.mst_employee set ActiveFlag=0  where empid=" + empid + "" ?? "";
                Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), query);
            }
        }
        catch (Exception ex)
        {

        }

        // A status of -1 or 9 stops here with a message and leaves the form as posted.
        if (status == -1)
        {
            string msg = "<script> alert('Message: This Record Allready Exist')</script>";
            Page.RegisterStartupScript("vv", msg.ToString());
            return;
        }
        else if (status == 9)
        {
            string msg = "<script> alert('Message: Error In Executing Query')</script>";
            Page.RegisterStartupScript("vv", msg.ToString());
            return;
        }
        else
        {

            // Clear ReginDate if needed
            try
            {
                // Blanks ReginDate for the row whose EmpId equals the returned status. Errors are
                // ignored.
                Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "UPDATE dbo.Mst_Employee SET ReginDate = '' WHERE EmpId = " + status);
            }
            catch { }

            // The alert is registered, but the redirect right after it ends the request and sends
            // the browser to the list page.
            string msg = "<script> alert('Message: Your Record Successfully Saved')</script>";
            Page.RegisterStartupScript("vv", msg.ToString());
            Response.Redirect("EmployeeList.aspx");
        }
    }

    /// <summary>
    /// Fills an empty shift start date with the joining date, then switches panels by type: Fixed
    /// shows Panel2, Rotational shows the roster Panel1, and Ignore hides both.
    /// </summary>
    protected void cboshifttype_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (txtshiftstartdate.Text.Length <= 0)
        {
            txtshiftstartdate.Text = TxtDOJ.Text;
        }
        if (cboshifttype.SelectedItem.Text == "Fixed")
        {
            Panel1.Visible = false;
            Panel2.Visible = true;
        }
        else if (cboshifttype.SelectedItem.Text == "Rotational")
        {
            Panel1.Visible = true;
            Panel2.Visible = false;
        }
        else if (cboshifttype.SelectedItem.Text == "Ignore")
        {
            Panel1.Visible = false;
            Panel2.Visible = false;
        }
    }

    /// <summary>
    /// Copies the selected shift's weekly-off defaults into the employee form. It is called on user
    /// change and once from Page_Load for a new employee.
    /// </summary>
    protected void cboshiftname_SelectedIndexChanged(object sender, EventArgs e)
    {
        try
        {
            // The shift is looked up by the combo's text (its code), not by its id value.
            DataTable dtshift = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select FirstOffDay,SecondOffDaytype,SecondOffDay,HalfDayShiftID,SecondWeekOffDays from Mst_shift where shiftcode='" + cboshiftname.SelectedItem.Text.Trim() + "' ");
            if (dtshift.Rows.Count > 0)
            {
                // A first-off day name that is not in the list clears the selection, because
                // IndexOf(null) returns -1.
                cboFWOff.SelectedIndex = cboFWOff.Items.IndexOf(cboFWOff.Items.FindByText(dtshift.Rows[0]["FirstOffDay"].ToString().Trim()));

                if (dtshift.Rows[0]["SecondOffDayType"].ToString().Trim() == "None")
                {
                    cboSWOtype.SelectedValue = "1";
                }
                if (dtshift.Rows[0]["SecondOffDayType"].ToString().Trim() == "Half")
                {
                    cboSWOtype.SelectedValue = "2";
                }

                if (dtshift.Rows[0]["SecondOffDayType"].ToString().Trim() == "Full")
                {
                    cboSWOtype.SelectedValue = "3";
                }
                // Setting a HalfDayShiftId that is missing from the half-day list throws, and the
                // outer catch then skips the remaining second-off settings.
                cbohalfdayshift.SelectedValue = dtshift.Rows[0]["HalfDayShiftId"].ToString();
                if (dtshift.Rows[0]["SecondOffDay"].ToString().Trim() == "Sunday")
                    cboSWOff.SelectedValue = "1";
                if (dtshift.Rows[0]["SecondOffDay"].ToString().Trim() == "Monday")
                    cboSWOff.SelectedValue = "2";
                if (dtshift.Rows[0]["SecondOffDay"].ToString().Trim() == "Tuesday")
                    cboSWOff.SelectedValue = "3";
                if (dtshift.Rows[0]["SecondOffDay"].ToString().Trim() == "Wednesday")
                    cboSWOff.SelectedValue = "4";
                if (dtshift.Rows[0]["SecondOffDay"].ToString().Trim() == "Thursday")
                    cboSWOff.SelectedValue = "5";
                if (dtshift.Rows[0]["SecondOffDay"].ToString().Trim() == "Friday")
                    cboSWOff.SelectedValue = "6";
                if (dtshift.Rows[0]["SecondOffDay"].ToString().Trim() == "Saturday")
                    cboSWOff.SelectedIndex = 6;
                if (dtshift.Rows[0]["SecondOffDay"].ToString().Trim() == "None")
                    cboSWOff.SelectedValue = "8";
            }

            string[] split = null;

            // Week numbers 1 to 5 tick chksw1 to chksw5 as in Page_Load. When the shift lookup
            // returned no rows, Rows[0] throws here and the outer catch ends the handler.
            if (!dtshift.Rows[0]["SecondWeekOffDays"].ToString().Trim().Equals(""))
            {
                split = dtshift.Rows[0]["SecondWeekOffDays"].ToString().Trim().Trim().Split(',');
                for (int s = 0; s <= split.Length - 1; s++)
                {
                    try
                    {
                        switch (int.Parse(split[s].ToString()))
                        {
                            case 1:
                                chksw1.Checked = true;
                                break;
                            case 2:
                                chksw2.Checked = true;
                                break;
                            case 3:
                                chksw3.Checked = true;
                                break;
                            case 4:
                                chksw4.Checked = true;
                                break;
                            case 5:
                                chksw5.Checked = true;
                                break;
                        }
                    }
                    catch (Exception ex)
                    {

                    }
                }
            }
        }
        catch (Exception ex)
        {

        }
    }

    /// <summary>
    /// Turning auto shift on enables the checklist and selects every shift. Turning it off disables
    /// the list and clears all selections, so cmdsave_Click then builds an empty list.
    /// </summary>
    protected void ChkAutoshift_CheckedChanged(object sender, EventArgs e)
    {
        if (ChkAutoshift.Checked)
        {
            ChkAutoshift1.Enabled = true;
            foreach (ListItem li in ChkAutoshift1.Items)
            {
                li.Selected = true;
            }
        }
        else
        {
            ChkAutoshift1.Enabled = false;
            foreach (ListItem li in ChkAutoshift1.Items)
            {
                li.Selected = false;
            }
        }
    }

    protected void Chkshiftlist_SelectedIndexChanged(object sender, EventArgs e)
    {

    }

    protected void chkReginnationdate_CheckedChanged(object sender, EventArgs e)
    {

    }

    protected void btnadd_Click(object sender, EventArgs e)
    {
        string MyPattern = "";

        // Appends the chosen shift code and a comma to the roster, so adding A and then B to an
        // empty roster gives "A,B,". The same code can be added more than once.
        MyPattern = lblshiftorder.Text.ToString() + cboAddpatern.SelectedItem.Text.ToString() + ",";
        lblshiftorder.Text = MyPattern;

    }

    protected void btnremove_Click(object sender, EventArgs e)
    {
        string MyPattern = cboRemovepat.SelectedItem.Text.ToString() + ",";
        // Removes every occurrence of "<code>,", including where the code is the end of a longer
        // code. Removing "A," from "BA,C," leaves "BC,".
        lblshiftorder.Text = lblshiftorder.Text.Replace(MyPattern, "");
    }

    /// <summary>
    /// Leaves without saving and clears the pending image name.
    /// </summary>
    protected void cmdcancel_Click(object sender, EventArgs e)
    {
        Session["Imagename"] = null;
        Response.Redirect("EmployeeList.aspx");
    }

    /// <summary>
    /// Always opens the employee with EmpId 2.
    /// </summary>
    protected void search_Click(object sender, EventArgs e)
    {
        Response.Redirect("Employee.aspx?RowId=2");
    }

    protected void ShiftDays_TextChanged(object sender, EventArgs e)
    {

    }

    protected void cboRemovepat_SelectedIndexChanged(object sender, EventArgs e)
    {

    }

    protected void cboSWOff_SelectedIndexChanged(object sender, EventArgs e)
    {

    }

    /// <summary>
    /// The half-day shift combo and its label are shown only for second-off type value 2, the Half
    /// type in Page_Load's mapping.
    /// </summary>
    protected void cboSWOtype_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (cboSWOtype.SelectedValue.ToString() == "2")
        {
            cbohalfdayshift.Visible = true;
            Label25.Visible = true;
        }
        else
        {
            cbohalfdayshift.Visible = false;
            Label25.Visible = false;
        }
    }
    protected void cboFWOff_SelectedIndexChanged(object sender, EventArgs e)
    {

    }



    protected void SearchEmployee_Click(object sender, EventArgs e)
    {
    }

    protected void cboAddpatern_SelectedIndexChanged(object sender, EventArgs e)
    {

    }
    protected void cboSWOtype_SelectedIndexChanged1(object sender, EventArgs e)
    {

    }

    /// <summary>
    /// Replaces the branch list with every branch of the selected company. This list is not limited
    /// by the Branch_per filter that Page_Load applied.
    /// </summary>
    protected void cbocompnayname_SelectedIndexChanged(object sender, EventArgs e)
    {
        DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select * from  Mst_Branch where CompanyId=" + cbocompnayname.SelectedValue + "" ?? "");
        cbobranchname.DataSource = dt;
        cbobranchname.DataTextField = dt.Columns["Branch_Name"].ToString();
        cbobranchname.DataValueField = dt.Columns["BranchId"].ToString();

        cbobranchname.DataBind();
    }



    protected void Btnwebcam_Click(object sender, EventArgs e)
    {

    }
    protected void cboSWOff_SelectedIndexChanged1(object sender, EventArgs e)
    {

    }
    protected void cboFWOff_SelectedIndexChanged1(object sender, EventArgs e)
    {
    }
    protected void ChkAutoshift1_SelectedIndexChanged(object sender, EventArgs e)
    {

    }
    protected void cbohalfdayshift_SelectedIndexChanged(object sender, EventArgs e)
    {

    }
    protected void cbodeptname_SelectedIndexChanged(object sender, EventArgs e)
    {

    }



    protected void cboofficetimepolicy_SelectedIndexChanged(object sender, EventArgs e)
    {

    }

    /// <summary>
    /// Preview-only upload: the image is shown and kept in the shared Database.Picdata. A later
    /// insert save writes it to disk as &lt;pay code&gt;.Jpg and then clears it.
    /// </summary>
    protected void cmdUpLoad_Click(object sender, EventArgs e)
    {
        if (myfile.HasFile)
        {
            try
            {
                string ext = System.IO.Path.GetExtension(System.IO.Path.GetFileName(myfile.PostedFile.FileName));


                // Only the image extensions are accepted here, with the same case-sensitive
                // comparison as the save handler.
                if (ext == ".png" || ext == ".jpg" || ext == ".jpeg" || ext == ".PNG" || ext == ".JPG" || ext == ".JPEG" || ext == ".gif" || ext == ".GIF" || ext == ".jpg")
                {
                    // The preview limit is 20000 bytes, stricter than the 80000 bytes allowed when
                    // the photo is uploaded during a save.
                    if (myfile.PostedFile.ContentLength > 20000)
                    {
                        string script = "<script> alert('File Size to to Big (Size will be less then 20 KB)')</script>";
                        Page.RegisterStartupScript("vv", script.ToString());
                        return;
                    }

                    Stream stream = myfile.PostedFile.InputStream;
                    BinaryReader br = new BinaryReader(stream);
                    Byte[] bytes = br.ReadBytes((Int32)stream.Length);
                    // Stored in a static, so the picture is visible to whichever request next
                    // reads Database.Picdata.
                    Database.Picdata = bytes;
                    string base64String = Convert.ToBase64String(bytes, 0, bytes.Length);
                    output1.ImageUrl = "data:image/jpeg;base64," + base64String;

                }
                else
                {
                    Response.Write("<script>alert('unsupported format of photo file');</script>");
                }
            }
            catch (Exception ex)
            {
                Response.Write("<script>alert('" + ex.Message + "');</script>");
            }
        }
    }

    protected void Txtempname_TextChanged(object sender, EventArgs e)
    {

    }

    /// <summary>
    /// Each radio handler sets ShiftDays straight away to its day count (1, 7, 15 or 30).
    /// cmdsave_Click recomputes the same value from the radio buttons anyway.
    /// </summary>
    protected void RdDaily_CheckedChanged(object sender, EventArgs e)
    {
        ShiftDays.Text = "1";
    }

    protected void RdWeekly_CheckedChanged(object sender, EventArgs e)
    {
        ShiftDays.Text = "7";
    }

    protected void RdBreakMonthly_CheckedChanged(object sender, EventArgs e)
    {
        ShiftDays.Text = "15";
    }

    protected void RdMonthly_CheckedChanged(object sender, EventArgs e)
    {
        ShiftDays.Text = "30";
    }

    /// <summary>
    /// Deletes the lower-case &lt;EmpId&gt;.jpg profile photo from the database's folder and shows
    /// the default icon. A missing RowId converts to 0.
    /// </summary>
    protected void deleteImg_Click(object sender, ImageClickEventArgs e)
    {
        try
        {
            // Empid from querystring
            int empId = Convert.ToInt32(Request.QueryString["RowId"]);

            SqlConnectionStringBuilder cs = new SqlConnectionStringBuilder(Session["con"].ToString());
            var name = cs.InitialCatalog;

            // Path.Combine joins the mapped folder and the file name. File.Delete runs only when
            // the file exists, so a second click has nothing to delete and still reports success.
            string filePath = System.IO.Path.Combine(Server.MapPath("~/UserPhoto/" + name + "/"), empId + ".jpg");

            if (System.IO.File.Exists(filePath))
                System.IO.File.Delete(filePath);

            // The changing tick-count query string gives the icon a new URL, so the browser
            // fetches it instead of showing the cached photo.
            output.Src = "~/images/profile-icon.png?v=" + DateTime.Now.Ticks;

            ScriptManager.RegisterStartupScript(this, GetType(), "msg",
                "alert('Image deleted successfully');", true);
        }
        catch (Exception ex)
        {
            // Apostrophes are removed from the exception text so that it cannot end the JavaScript
            // string literal early.
            ScriptManager.RegisterStartupScript(this, GetType(), "err",
                "alert('ERROR: " + ex.Message.Replace("'", "") + "');", true);
        }
    }

    protected void cmdsave_Command(object sender, CommandEventArgs e)
    {

    }

    #region DEVICE LIST SELECT
    /// <summary>
    /// Looks up the chosen device by IP in the tenant database. LDev_ID receives the MachineType,
    /// which is the model text every device button compares against, and LDev_Name receives the IP.
    /// </summary>
    protected void availdevices_SelectedIndexChanged(object sender, EventArgs e)
    {


        try
        {

            string o_devID = Device_List.SelectedValue.ToString();

            // The "Select Device" entry has value '0', matches no machine, and leaves both labels
            // unchanged.
            DataTable dtmachinetype = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), " select  MachineIP,MachineType,MachineNo  from dbo.mst_machineType1  where   MachineIP='" + o_devID + "'");
            if (dtmachinetype.Rows.Count > 0)
            {
                LDev_ID.Text = dtmachinetype.Rows[0]["MachineType"].ToString();
                LDev_Name.Text = dtmachinetype.Rows[0]["MachineIP"].ToString();


            }



        }
        catch (Exception ex)
        {

        }
    }

    /// <summary>
    /// Reads the device's status row from the central database named by the "SqlConnFkWeb"
    /// connection string and asks FKWebTools.CheckDeviceLives to update the status image and time
    /// label. It also stores that connection string in the shared Database._WF_APPLICATION, which
    /// the user command handlers then use.
    /// </summary>
    private void select_device(string Devicesno)
    {
        // Every later MakeCmd call in this class opens Database._WF_APPLICATION. The Disable,
        // Enable, Delete and Upload-name handlers do not set it themselves and depend on this
        // assignment or on Btnconnect_Click.
        Database._WF_APPLICATION = System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;

        SqlConnection conn = new SqlConnection(Database._WF_APPLICATION);
        conn.Open();
        string o_devID = Devicesno;


        LDev_Name.Text = Device_List.SelectedItem.Text + ":" + Device_List.SelectedItem.Value;
        int flag = 0;
        // The status table is keyed by device_id, which here is the machine IP taken from the
        // device dropdown.
        SqlCommand cmd = new SqlCommand("select * from tbl_fkdevice_status where device_id='" + o_devID + "'", conn);
        SqlDataReader dr = cmd.ExecuteReader();

        DateTime CurrTime = System.DateTime.Now;
        try
        {
            if (dr.HasRows)
            {
                if (dr.Read())
                {
                    flag = 1;
                    // The row is read by position: column 1 is the name shown, column 3 the last
                    // update time and column 5 a JSON text. JObject.Parse throws on text that is
                    // not JSON, and the catch then closes the reader.
                    LDev_Name.Text = dr.GetString(1);
                    JObject jo = JObject.Parse(dr.GetString(5));

                    DateTime last_update_time = dr.GetDateTime(3);
                    if (last_update_time != null)
                    {
                        // Ticks are 100-nanosecond units, so 7200000000 ticks is 720 seconds. A
                        // status older than that triggers the live check and an early return,
                        // after which the connection is closed.
                        long TimeDifference = CurrTime.Ticks - last_update_time.Ticks;
                        UpdateTimeTxt.Text = Convert.ToString(last_update_time);
                        if (TimeDifference > 7200000000)
                        {
                            dr.Close();
                            FKWeb.FKWebTools.CheckDeviceLives(conn, StatusImg, UpdateTimeTxt, o_devID);
                            conn.Close();
                            return;
                        }
                    }
                }
            }

            // With no status row, the labels fall back to the dropdown's own IP and text before
            // the live check runs.
            if (flag == 0)
            {
                LDev_ID.Text = o_devID;
                LDev_Name.Text = Device_List.SelectedItem.Text;
            }
            dr.Close();
            FKWeb.FKWebTools.CheckDeviceLives(conn, StatusImg, UpdateTimeTxt, o_devID);
        }
        catch (Exception ex)
        {
            dr.Close();
        }
        conn.Close();
    }
    #endregion
    #region BtnConnect
    /// <summary>
    /// Only models in the listed names go further. For them, the handler records the device in the
    /// session when the status table shows it connected.
    /// </summary>
    protected void Btnconnect_Click(object sender, EventArgs e)
    {
        // LDev_ID must match one of these model names exactly after trimming. Any other model
        // makes the click do nothing.
        if (LDev_ID.Text.Trim() == "PRO 1400" || LDev_ID.Text.Trim() == "PRO 1400T" || LDev_ID.Text.Trim() == "T52 F(Wifi)" || LDev_ID.Text.Trim() == "T52F +(Wifi)" || LDev_ID.Text.Trim() == "RS 9" ||
            LDev_ID.Text.Trim() == "RS 20 New(Wifi)" || LDev_ID.Text.Trim() == "T401F+ (Wifi)" || LDev_ID.Text.Trim() == "PRO 1100" || LDev_ID.Text.Trim() == "PRO 1700" || LDev_ID.Text.Trim() == "PRO 1800" ||
            LDev_ID.Text.Trim() == "T401F +" || LDev_ID.Text.Trim() == "T401F (New)" || LDev_ID.Text.Trim() == "RS20+" || LDev_ID.Text.Trim() == "C101(NRT) WIFI" || LDev_ID.Text.Trim() == "T61 F" ||
            LDev_ID.Text.Trim() == "T71F" || LDev_ID.Text.Trim() == "Pro1100+")

        {
            // Sets the shared central connection string that the user command handlers rely on,
            // before select_device runs.
            Database._WF_APPLICATION = System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;

            SqlConnection conn = new SqlConnection(Database._WF_APPLICATION);

            conn.Open();
            // Check Device status
            select_device(Device_List.SelectedValue.ToString());

            // Reads the connected flag and last update time straight after select_device has
            // refreshed the live status.
            SqlCommand cmd = new SqlCommand("select connected,last_update_time from tbl_fkdevice_status where device_id='" + Device_List.SelectedValue.ToString() + "'", conn);
            SqlDataReader dr = cmd.ExecuteReader();
            try
            {
                if (dr.HasRows && dr.Read())
                {
                    // A connected value of 1 stores the device IP in Session["dev_id"] and shows
                    // the green image. Any other value shows red. The return inside the try still
                    // runs the finally block, which closes the connection.
                    if (dr.GetInt32(0) == 1)
                    {
                        Session["dev_id"] = Device_List.SelectedValue.ToString();
                        StatusImg.ImageUrl = "~/images/greenon.png";

                        msgdevice.Text = "  Device Connected Successfully";

                        return;
                    }
                    else
                    {
                        msgdevice.Text = "  Device Not Connect";
                        StatusImg.ImageUrl = "~/images/redon.png";
                    }
                    return;
                }
                // Reached only when no status row exists, since both outcomes above return first.
                dr.Close();
            }
            catch
            {
                dr.Close();

            }
            finally
            {
                conn.Close();
            }
        }
    }
    #endregion
    #region BtnDisableUser
    /// <summary>
    /// For the first model list this queues an ENABLE_USER command with enable_flag "OFF" for the
    /// card number, then stores the validity window. For the second model list it only waits and
    /// stores the validity window.
    /// </summary>
    protected void BtnDisableUser_Click(object sender, EventArgs e)
    {
        if (LDev_ID.Text.Trim() == "PRO 1400" || LDev_ID.Text.Trim() == "PRO 1400T" || LDev_ID.Text.Trim() == "T52 F(Wifi)" || LDev_ID.Text.Trim() == "T52F +(Wifi)" || LDev_ID.Text.Trim() == "RS 9" ||
            LDev_ID.Text.Trim() == "RS 20 New(Wifi)" || LDev_ID.Text.Trim() == "T401F+ (Wifi)" || LDev_ID.Text.Trim() == "PRO 1100" || LDev_ID.Text.Trim() == "PRO 1700" || LDev_ID.Text.Trim() == "PRO 1800" ||
            LDev_ID.Text.Trim() == "T401F +" || LDev_ID.Text.Trim() == "T401F (New)" || LDev_ID.Text.Trim() == "RS20+" || LDev_ID.Text.Trim() == "C101(NRT) WIFI" || LDev_ID.Text.Trim() == "T61 F" ||
            LDev_ID.Text.Trim() == "T71F" || LDev_ID.Text.Trim() == "Pro1100+")
        {

            // The operation code 11 is stored in the session for other code to read. The same
            // value is used for both disable and enable.
            int opcode = 11;
            Database.tempconstr = HttpContext.Current.Session["con"].ToString();
            string selRow = Device_List.SelectedValue.ToString();
            try
            {
                //Disable =0 ,Enable=1 , Delete=3
                int chkreg = 0;
                Session["operation"] = opcode;
                SqlConnection conn;

                // The device user id is the card number parsed as an integer, so leading zeros are
                // dropped ("00123" becomes "123"). A non-numeric card number throws, and the catch
                // means no command is queued and no message appears.
                string userid = int.Parse(Txtcardno.Text.Trim()).ToString();




                // chkreg is fixed at 0 in this handler, so the flag sent is "OFF".
                // BtnEnableUser_Click sets it to 1 to send "ON".
                string enable_falg = "OFF";
                if (chkreg != 0)
                {
                    enable_falg = "ON";
                }
                FKWeb.FKWebCmdTrans fWebCmd = new FKWeb.FKWebCmdTrans();

                // Serialized without indentation, giving {"user_id":"…","enable_flag":"OFF"},
                // which CreateBSCommBufferFromString packs into the command buffer.
                JObject jo = new JObject()
                            {
                                {"user_id",userid  },
                                {"enable_flag",enable_falg },
                            };
                string tmp_msg = jo.ToString(Formatting.None);

                byte[] commandBuffer = new byte[0];
                fWebCmd.CreateBSCommBufferFromString(tmp_msg, ref commandBuffer);

                // The connection uses whatever Database._WF_APPLICATION currently holds, which is
                // set by select_device or Btnconnect_Click. Until then it is unset and Open throws
                // into the catch.
                conn = new SqlConnection(Database._WF_APPLICATION);
                if (conn.State == System.Data.ConnectionState.Open)
                {
                    conn.Close();
                }

                conn.Open();
                // Reset Conn
                conn = new SqlConnection(Database._WF_APPLICATION);
                if (conn.State == System.Data.ConnectionState.Open)
                {
                    conn.Close();
                }

                conn.Open();

                selRow = Device_List.SelectedValue.ToString();

                // Queues the command for the selected device IP through FKWebTools.MakeCmd.
                FKWeb.FKWebTools.MakeCmd(conn, "ENABLE_USER", selRow, commandBuffer);
                // Blocks the request thread for 5 seconds before the success text is set. The text
                // is shown without any check of the device's reply.
                Thread.Sleep(5000);
                msgdevice.Text = " User successfully  Disable ";


                // When a validity window is filled in, it is stored by card number together with
                // the week zones, and chkactiveAccess1 is set to 1. This uses the same date
                // conversion rules as cmdsave_Click.
                if ((this.Txtvalidityend.Text != "" && this.Txtvaliditystart.Text != "") || (this.Txtvaliditystart1.Text != "" && this.Txtvalidityend1.Text != ""))
                {
                    {
                        string validityStart = "";
                        string validityEnd = "";

                        if (Session["language"] == "Persian")
                        {
                            validityStart = Database.getEnglishDate(Txtvaliditystart1.Text.Substring(0, 4), Txtvaliditystart1.Text.Substring(5, 2), Txtvaliditystart1.Text.Substring(8, 2), "MM/dd/yyyy");
                            validityEnd = Database.getEnglishDate(Txtvalidityend1.Text.Substring(0, 4), Txtvalidityend1.Text.Substring(5, 2), Txtvalidityend1.Text.Substring(8, 2), "MM/dd/yyyy");

                        }
                        else
                        {
                            validityStart = Txtvaliditystart.Text.Substring(6, 4) + "/" + Txtvaliditystart.Text.Substring(3, 2) + "/" + Txtvaliditystart.Text.Substring(0, 2);
                            validityEnd = Txtvalidityend.Text.Substring(6, 4) + "/" + Txtvalidityend.Text.Substring(3, 2) + "/" + Txtvalidityend.Text.Substring(0, 2);
                        }

                        try
                        {
                            Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "update   Mst_employee   set   weektimeZone=" + cboWeekZone.Text.Trim() + ",weektimeZone2=" + cboWeekZone2.Text.Trim() + ",weektimeZone3=" + cboWeekZone3.Text.Trim() + ",weektimeZone4=" + cboWeekZone4.Text.Trim() + "  ,Validitystart='" + SqlSafe(validityStart.Trim()) + "' , Validityend='" + SqlSafe(validityEnd.Trim()) + "',chkactiveAccess1=1 where cardno= '" + SqlSafe(Txtcardno.Text.Trim()) + "'");
                        }
                        catch (Exception ex)
                        {

                        }


                    }
                }
            }
            catch (Exception ex)
            {

            }
        }
        // Models in this second list get no device command from this handler. It only waits,
        // reports success and saves the validity window. One condition here tests
        // DropDownList1.Text rather than LDev_ID.
        if (LDev_ID.Text.Trim() == "S04 Controler(T)" || LDev_ID.Text.Trim() == "S02 Controler(T)" || LDev_ID.Text.Trim() == "T60" || LDev_ID.Text.Trim() == "C101W" || DropDownList1.Text == "C121" || LDev_ID.Text.Trim() == "T61N" || LDev_ID.Text.Trim() == "RS10 Old" || LDev_ID.Text.Trim() == "RS70 Old" || LDev_ID.Text.Trim() == "T52" || LDev_ID.Text.Trim() == "T16" || LDev_ID.Text.Trim() == "T28-Old" || LDev_ID.Text.Trim() == "T62" || LDev_ID.Text.Trim() == "T61" || LDev_ID.Text.Trim() == "RS20 Old")
        {
            string selRow = Device_List.SelectedValue.ToString();
            // The same 5-second blocking wait as the first branch.
            Thread.Sleep(5000);
            msgdevice.Text = " User successfully  Disable ";

            if ((this.Txtvalidityend.Text != "" && this.Txtvaliditystart.Text != "") || (this.Txtvaliditystart1.Text != "" && this.Txtvalidityend1.Text != ""))
            {
                {
                    string validityStart = "";
                    string validityEnd = "";

                    if (Session["language"] == "Persian")
                    {
                        validityStart = Database.getEnglishDate(Txtvaliditystart1.Text.Substring(0, 4), Txtvaliditystart1.Text.Substring(5, 2), Txtvaliditystart1.Text.Substring(8, 2), "MM/dd/yyyy");
                        validityEnd = Database.getEnglishDate(Txtvalidityend1.Text.Substring(0, 4), Txtvalidityend1.Text.Substring(5, 2), Txtvalidityend1.Text.Substring(8, 2), "MM/dd/yyyy");

                    }
                    else
                    {
                        validityStart = Txtvaliditystart.Text.Substring(6, 4) + "/" + Txtvaliditystart.Text.Substring(3, 2) + "/" + Txtvaliditystart.Text.Substring(0, 2);
                        validityEnd = Txtvalidityend.Text.Substring(6, 4) + "/" + Txtvalidityend.Text.Substring(3, 2) + "/" + Txtvalidityend.Text.Substring(0, 2);
                    }
                    try
                    {
                        Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "update   Mst_employee   set   weektimeZone=" + cboWeekZone.Text.Trim() + ",weektimeZone2=" + cboWeekZone2.Text.Trim() + ",weektimeZone3=" + cboWeekZone3.Text.Trim() + ",weektimeZone4=" + cboWeekZone4.Text.Trim() + "  ,Validitystart='" + SqlSafe(validityStart.Trim()) + "' , Validityend='" + SqlSafe(validityEnd.Trim()) + "',chkactiveAccess1=1 where cardno= '" + SqlSafe(Txtcardno.Text.Trim()) + "'");
                    }
                    catch (Exception ex)
                    {

                    }

                    DataTable employeeZones = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select cardno,WeekTimeZone2,WeekTimeZone3,WeekTimeZone4, CONVERT(char(10),Validitystart,126) as Validitystart, CONVERT(char(10),Validityend,126) as Validityend,WeekTimeZone from  mst_employee  WHere len(Validitystart)>7 and len(Validityend)>7 and cardno= '" + SqlSafe(Txtcardno.Text.Trim()) + "'");

                }
            }
        }
    }
    #endregion
    #region BtnEnableUser
    /// <summary>
    /// Mirror of BtnDisableUser_Click with enable_flag "ON": it queues an ENABLE_USER command for
    /// the first model list and stores the validity window for either list.
    /// </summary>
    protected void BtnEnableUser_Click(object sender, EventArgs e)
    {
        if (LDev_ID.Text.Trim() == "PRO 1400" || LDev_ID.Text.Trim() == "PRO 1400T" || LDev_ID.Text.Trim() == "T52 F(Wifi)" || LDev_ID.Text.Trim() == "T52F +(Wifi)" || LDev_ID.Text.Trim() == "RS 9" ||
           LDev_ID.Text.Trim() == "RS 20 New(Wifi)" || LDev_ID.Text.Trim() == "T401F+ (Wifi)" || LDev_ID.Text.Trim() == "PRO 1100" || LDev_ID.Text.Trim() == "PRO 1700" || LDev_ID.Text.Trim() == "PRO 1800" ||
           LDev_ID.Text.Trim() == "T401F +" || LDev_ID.Text.Trim() == "T401F (New)" || LDev_ID.Text.Trim() == "RS20+" || LDev_ID.Text.Trim() == "C101(NRT) WIFI" || LDev_ID.Text.Trim() == "T61 F" ||
           LDev_ID.Text.Trim() == "T71F" || LDev_ID.Text.Trim() == "Pro1100+")
        {
            int opcode = 11;
            Database.tempconstr = HttpContext.Current.Session["con"].ToString();
            string selRow = Device_List.SelectedValue.ToString();
            try
            {
                //Disable =0 ,Enable=1 , Delete=3
                int chkreg = 1;
                Session["operation"] = opcode;
                SqlConnection conn;

                string userid = int.Parse(Txtcardno.Text.Trim()).ToString();




                // chkreg is 1 in this handler, so the flag becomes "ON".
                string enable_falg = "OFF";
                if (chkreg != 0)
                {
                    enable_falg = "ON";
                }
                FKWeb.FKWebCmdTrans fWebCmd = new FKWeb.FKWebCmdTrans();

                JObject jo = new JObject()
                            {
                                {"user_id",userid  },
                                {"enable_flag",enable_falg },
                            };
                string tmp_msg = jo.ToString(Formatting.None);

                byte[] commandBuffer = new byte[0];
                fWebCmd.CreateBSCommBufferFromString(tmp_msg, ref commandBuffer);

                conn = new SqlConnection(Database._WF_APPLICATION);
                if (conn.State == System.Data.ConnectionState.Open)
                {
                    conn.Close();
                }

                conn.Open();
                // Reset Conn
                conn = new SqlConnection(Database._WF_APPLICATION);
                if (conn.State == System.Data.ConnectionState.Open)
                {
                    conn.Close();
                }

                conn.Open();

                selRow = Device_List.SelectedValue.ToString();

                // The command name is ENABLE_USER for both enabling and disabling. Only the JSON
                // flag tells them apart.
                FKWeb.FKWebTools.MakeCmd(conn, "ENABLE_USER", selRow, commandBuffer);
                Thread.Sleep(5000);
                msgdevice.Text = " User successfully  Enable ";
                if ((this.Txtvalidityend.Text != "" && this.Txtvaliditystart.Text != "") || (this.Txtvaliditystart1.Text != "" && this.Txtvalidityend1.Text != ""))
                {
                    {
                        string validityStart = "";
                        string validityEnd = "";
                        if (Session["language"] == "Persian")
                        {
                            validityStart = Database.getEnglishDate(Txtvaliditystart1.Text.Substring(0, 4), Txtvaliditystart1.Text.Substring(5, 2), Txtvaliditystart1.Text.Substring(8, 2), "MM/dd/yyyy");
                            validityEnd = Database.getEnglishDate(Txtvalidityend1.Text.Substring(0, 4), Txtvalidityend1.Text.Substring(5, 2), Txtvalidityend1.Text.Substring(8, 2), "MM/dd/yyyy");

                        }
                        else
                        {
                            validityStart = Txtvaliditystart.Text.Substring(6, 4) + "/" + Txtvaliditystart.Text.Substring(3, 2) + "/" + Txtvaliditystart.Text.Substring(0, 2);
                            validityEnd = Txtvalidityend.Text.Substring(6, 4) + "/" + Txtvalidityend.Text.Substring(3, 2) + "/" + Txtvalidityend.Text.Substring(0, 2);
                        }

                        try
                        {
                            Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "update   Mst_employee   set   weektimeZone=" + cboWeekZone.Text.Trim() + ",weektimeZone2=" + cboWeekZone2.Text.Trim() + ",weektimeZone3=" + cboWeekZone3.Text.Trim() + ",weektimeZone4=" + cboWeekZone4.Text.Trim() + "  ,Validitystart='" + SqlSafe(validityStart.Trim()) + "' , Validityend='" + SqlSafe(validityEnd.Trim()) + "',chkactiveAccess1=1 where cardno= '" + SqlSafe(Txtcardno.Text.Trim()) + "'");
                        }
                        catch (Exception ex)
                        {

                        }
                    }
                }
            }
            catch (Exception ex)
            {

            }
        }
        // As in the disable handler, this list sends nothing to the device and only updates the
        // database.
        if (LDev_ID.Text.Trim() == "S04 Controler(T)" || LDev_ID.Text.Trim() == "S02 Controler(T)" || LDev_ID.Text.Trim() == "T60" || LDev_ID.Text.Trim() == "C101W" || DropDownList1.Text == "C121" || LDev_ID.Text.Trim() == "T61N" || LDev_ID.Text.Trim() == "RS10 Old" || LDev_ID.Text.Trim() == "RS70 Old" || LDev_ID.Text.Trim() == "T52" || LDev_ID.Text.Trim() == "T16" || LDev_ID.Text.Trim() == "T28-Old" || LDev_ID.Text.Trim() == "T62" || LDev_ID.Text.Trim() == "T61" || LDev_ID.Text.Trim() == "RS20 Old")
        {
            string selRow = Device_List.SelectedValue.ToString();
            Thread.Sleep(5000);
            msgdevice.Text = " User successfully  Enable ";
            if ((this.Txtvalidityend.Text != "" && this.Txtvaliditystart.Text != "") || (this.Txtvaliditystart1.Text != "" && this.Txtvalidityend1.Text != ""))
            {
                {
                    string validityStart = "";
                    string validityEnd = "";

                    if (Session["language"] == "Persian")
                    {
                        validityStart = Database.getEnglishDate(Txtvaliditystart1.Text.Substring(0, 4), Txtvaliditystart1.Text.Substring(5, 2), Txtvaliditystart1.Text.Substring(8, 2), "MM/dd/yyyy");
                        validityEnd = Database.getEnglishDate(Txtvalidityend1.Text.Substring(0, 4), Txtvalidityend1.Text.Substring(5, 2), Txtvalidityend1.Text.Substring(8, 2), "MM/dd/yyyy");

                    }
                    else
                    {
                        validityStart = Txtvaliditystart.Text.Substring(6, 4) + "/" + Txtvaliditystart.Text.Substring(3, 2) + "/" + Txtvaliditystart.Text.Substring(0, 2);
                        validityEnd = Txtvalidityend.Text.Substring(6, 4) + "/" + Txtvalidityend.Text.Substring(3, 2) + "/" + Txtvalidityend.Text.Substring(0, 2);
                    }
                    try
                    {
                        Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "update   Mst_employee   set   weektimeZone=" + cboWeekZone.Text.Trim() + ",weektimeZone2=" + cboWeekZone2.Text.Trim() + ",weektimeZone3=" + cboWeekZone3.Text.Trim() + ",weektimeZone4=" + cboWeekZone4.Text.Trim() + "  ,Validitystart='" + SqlSafe(validityStart.Trim()) + "' , Validityend='" + SqlSafe(validityEnd.Trim()) + "' ,chkactiveAccess1=1 where cardno= '" + SqlSafe(Txtcardno.Text.Trim()) + "'");
                    }
                    catch (Exception ex)
                    {

                    }

                    DataTable employeeZones = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select cardno,WeekTimeZone2,WeekTimeZone3,WeekTimeZone4, CONVERT(char(10),Validitystart,126) as Validitystart, CONVERT(char(10),Validityend,126) as Validityend,WeekTimeZone from  mst_employee  WHere len(Validitystart)>7 and len(Validityend)>7 and cardno= '" + SqlSafe(Txtcardno.Text.Trim()) + "'");


                }
            }
        }
    }

    #endregion
    #region DeleteUser
    /// <summary>
    /// For the first model list this queues DELETE_USER with only the user id. For the second list
    /// it only reports success.
    /// </summary>
    protected void BtnDeleteUser_Click(object sender, EventArgs e)
    {

        if (LDev_ID.Text.Trim() == "PRO 1400" || LDev_ID.Text.Trim() == "PRO 1400T" || LDev_ID.Text.Trim() == "T52 F(Wifi)" || LDev_ID.Text.Trim() == "T52F +(Wifi)" || LDev_ID.Text.Trim() == "RS 9" ||
            LDev_ID.Text.Trim() == "RS 20 New(Wifi)" || LDev_ID.Text.Trim() == "T401F+ (Wifi)" || LDev_ID.Text.Trim() == "PRO 1100" || LDev_ID.Text.Trim() == "PRO 1700" || LDev_ID.Text.Trim() == "PRO 1800" ||
            LDev_ID.Text.Trim() == "T401F +" || LDev_ID.Text.Trim() == "T401F (New)" || LDev_ID.Text.Trim() == "RS20+" || LDev_ID.Text.Trim() == "C101(NRT) WIFI" || LDev_ID.Text.Trim() == "T61 F" ||
            LDev_ID.Text.Trim() == "T71F" || LDev_ID.Text.Trim() == "Pro1100+")
        {
            // Operation code 3 is stored in the session, matching the "Delete=3" note in the other
            // handlers.
            int opcodecheck = 3;
            Database.tempconstr = HttpContext.Current.Session["con"].ToString();
            string selRow = Device_List.SelectedValue.ToString();
            try
            {
                SqlConnection conn;

                string userid = int.Parse(Txtcardno.Text.Trim()).ToString();
                Session["operation"] = opcodecheck;
                FKWeb.FKWebCmdTrans fWebCmd = new FKWeb.FKWebCmdTrans();
                // The delete payload carries just user_id, the card number without leading zeros.
                JObject jo = new JObject()
                                {
                                    {"user_id",userid  },

                                };
                string tmp_msg = jo.ToString(Formatting.None);

                byte[] commandBuffer = new byte[0];
                fWebCmd.CreateBSCommBufferFromString(tmp_msg, ref commandBuffer);

                conn = new SqlConnection(Database._WF_APPLICATION);

                if (conn.State == System.Data.ConnectionState.Open)
                {
                    conn.Close();
                }
                conn.Open();
                
                conn = new SqlConnection(Database._WF_APPLICATION);

                if (conn.State == System.Data.ConnectionState.Open)
                {

                    conn.Close();
                }
                conn.Open();
                selRow = Device_List.SelectedValue.ToString();

                // Queues DELETE_USER for the selected device IP, then blocks for 5 seconds.
                FKWeb.FKWebTools.MakeCmd(conn, "DELETE_USER", selRow, commandBuffer);

                Thread.Sleep(5000);
                msgdevice.Text = " User Deleted successfully  ";

            }
            catch (Exception ex)
            {

            }
        }
        // No command is built for these models, and the message is set after a 5-second wait.
        if (LDev_ID.Text.Trim() == "S04 Controler(T)" || LDev_ID.Text.Trim() == "S02 Controler(T)" || LDev_ID.Text.Trim() == "T60" || LDev_ID.Text.Trim() == "C101W" || DropDownList1.Text == "C121" || LDev_ID.Text.Trim() == "T61N" || LDev_ID.Text.Trim() == "RS10 Old" || LDev_ID.Text.Trim() == "RS70 Old" || LDev_ID.Text.Trim() == "T52" || LDev_ID.Text.Trim() == "T16" || LDev_ID.Text.Trim() == "T28-Old" || LDev_ID.Text.Trim() == "T62" || LDev_ID.Text.Trim() == "T61" || LDev_ID.Text.Trim() == "RS20 Old")
        {
            string selRow = Device_List.SelectedValue.ToString();
            Thread.Sleep(5000);
            msgdevice.Text = " User Deleted successfully  ";
        }
    }
    #endregion
    #region uploadname
    /// <summary>
    /// Sends the employee name to the selected device under the card-number user id with the
    /// SET_USER_NAME command. The second model list gets only the success message.
    /// </summary>
    protected void Btnuploadname_Click(object sender, EventArgs e)
    {
        if (LDev_ID.Text.Trim() == "PRO 1400" || LDev_ID.Text.Trim() == "PRO 1400T" || LDev_ID.Text.Trim() == "T52 F(Wifi)" || LDev_ID.Text.Trim() == "T52F +(Wifi)" || LDev_ID.Text.Trim() == "RS 9" ||
            LDev_ID.Text.Trim() == "RS 20 New(Wifi)" || LDev_ID.Text.Trim() == "T401F+ (Wifi)" || LDev_ID.Text.Trim() == "PRO 1100" || LDev_ID.Text.Trim() == "PRO 1700" || LDev_ID.Text.Trim() == "PRO 1800" ||
            LDev_ID.Text.Trim() == "T401F +" || LDev_ID.Text.Trim() == "T401F (New)" || LDev_ID.Text.Trim() == "RS20+" || LDev_ID.Text.Trim() == "C101(NRT) WIFI" || LDev_ID.Text.Trim() == "T61 F" ||
            LDev_ID.Text.Trim() == "T71F" || LDev_ID.Text.Trim() == "Pro1100+")
        {

            Database.tempconstr = HttpContext.Current.Session["con"].ToString();
            string selRow = Device_List.SelectedValue.ToString();
            try
            {
                SqlConnection conn;


                string userid = int.Parse(Txtcardno.Text.Trim()).ToString();

                FKWeb.FKWebCmdTrans fWebCmd = new FKWeb.FKWebCmdTrans();
                // The payload pairs user_id, the card number without leading zeros, with
                // user_name, the trimmed employee name.
                JObject jo = new JObject()
                                {
                                    {"user_id",userid  },
                                    {"user_name",Txtempname.Text.Trim()  },

                                };
                String tmp_msg = jo.ToString(Newtonsoft.Json.Formatting.None);
                while (tmp_msg.Contains("\r\n "))
                {
                    tmp_msg.Replace("\r\n ", "\r\n");
                }


                tmp_msg.Replace("\r\n", "");

                byte[] commandBuffer = new byte[0];
                fWebCmd.CreateBSCommBufferFromString(tmp_msg, ref commandBuffer);




                conn = new SqlConnection(Database._WF_APPLICATION);



                if (conn.State == System.Data.ConnectionState.Open)
                {

                    conn.Close();
                }


                conn.Open();
                // Reset Conn
                conn = new SqlConnection(Database._WF_APPLICATION);

                if (conn.State == System.Data.ConnectionState.Open)
                {

                    conn.Close();
                }

                conn.Open();



                selRow = Device_List.SelectedValue.ToString();

                // Uses the central connection string in Database._WF_APPLICATION, like the other
                // device commands.
                FKWeb.FKWebTools.MakeCmd(conn, "SET_USER_NAME", selRow, commandBuffer);

                Thread.Sleep(5000);
                msgdevice.Text = " User Name Upload successfully  ";
            }
            catch (Exception ex)
            {

            }
        }

        // For these models no command is sent and no wait happens, yet the same success text is
        // shown.
        if (LDev_ID.Text.Trim() == "S04 Controler(T)" || LDev_ID.Text.Trim() == "S02 Controler(T)" || LDev_ID.Text.Trim() == "T60" || LDev_ID.Text.Trim() == "C101W" || DropDownList1.Text == "C121" || LDev_ID.Text.Trim() == "T61N" || LDev_ID.Text.Trim() == "RS10 Old" || LDev_ID.Text.Trim() == "RS70 Old" || LDev_ID.Text.Trim() == "T52" || LDev_ID.Text.Trim() == "T16" || LDev_ID.Text.Trim() == "T28-Old" || LDev_ID.Text.Trim() == "T62" || LDev_ID.Text.Trim() == "T61" || LDev_ID.Text.Trim() == "RS20 Old")
        {
            msgdevice.Text = " User Name Upload successfully  ";
        }
    }
    #endregion

    /// <summary>
    /// Opens the pay setup page for the same RowId. A missing RowId makes ToString throw.
    /// </summary>
    protected void LinkButton1_Click(object sender, EventArgs e)
    {
        Response.Redirect("Paysetup_new.aspx?RowId=" + Request.QueryString["RowId"].ToString() + "");
    }

    /// <summary>
    /// Tokens of 5 characters or fewer are ignored. A returned id longer than 3 characters fills
    /// the chat id box, and anything shorter is reported as not verified.
    /// </summary>
    protected void btn_GetChatid_Click(object sender, EventArgs e)
    {
        if (txtTelegramToken.Text.Trim().Length > 5)
        {
            string telegmasg = Getchatid(txtTelegramToken.Text);
            if (telegmasg.Length > 3)
            {
                TxtTelegramchat_id.Text = telegmasg;
                lblmessage.Text = "Telegram Token verified ";
            }
            else
            {
                lblmessage.Text = "Telegram Token not verified try again";
            }
        }
    }

    /// <summary>
    /// Calls the Telegram Bot API getUpdates method for the token and returns an id taken from the
    /// first message whose "from" section is large enough. It returns an empty string on any
    /// failure.
    /// </summary>
    private string Getchatid(string Token)
    {
        string teletoken = "";
        // The token goes straight into the URL path after "bot", as the Bot API expects.
        string url = "https://api.telegram.org/bot" + Token + "/getUpdates";
        // Forces TLS 1.2 for outgoing requests. The setting is process-wide through
        // ServicePointManager, so it also affects other outgoing requests in the application.
        ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
        HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
        HttpWebResponse httpResponse;
        // A WebException, for example the error status the API returns for a bad token, returns
        // the empty result at once.
        try { httpResponse = (HttpWebResponse)request.GetResponse(); }
        catch (WebException) { return teletoken; }
        string responseStr;
        Stream resStream = httpResponse.GetResponseStream();
        StreamReader sr = new StreamReader(resStream);
        responseStr = sr.ReadToEnd();
        resStream.Close();
        sr.Close();
        // Responses of 100 characters or fewer, such as an empty result list, are not parsed and
        // give an empty id.
        if (responseStr.Length > 100)
        {
            try
            {
                JObject res = JObject.Parse(responseStr);
                // An update entry without a "message" object makes messageSection null, and
                // indexing it throws. The catch then turns the whole result into an empty string,
                // even if a later entry would have matched.
                foreach (var item in res["result"])
                {
                    var messageSection = item["message"];
                    var fromSection = messageSection["from"];

                    // Only a "from" section whose JSON text is longer than 100 characters is
                    // accepted. The first such section ends the loop and its "id" value is
                    // returned.
                    if (fromSection.ToString().Length > 100)
                    {
                        teletoken = fromSection.Value<string>("id");
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                teletoken = "";
            }
        }

        return teletoken;


    }

    /// <summary>
    /// Doubles every single quote so the value can be placed inside a '...' SQL literal: "it's"
    /// becomes "it''s". Null becomes an empty string.
    /// </summary>
    private static string SqlSafe(string value)
    {
        return value == null ? "" : value.Replace("'", "''");
    }

}
