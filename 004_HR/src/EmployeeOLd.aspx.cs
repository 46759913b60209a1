/*
 * Code-behind for an employee add/edit form that loads lookup lists, fills the form from an
 * existing Mst_Employee row, and saves it back as an insert or an update. Page_Load does all
 * first-request work: it sets label text from a per-language XML file, binds every dropdown, and,
 * when the RowId query value is positive, copies that employee's columns into the controls.
 * cmdsave_Click first calls cmdUpLoad_Click, which holds an uploaded photo in Database.Picdata. It
 * then checks the form and uses RowId to choose between inserting and updating. After the main
 * business-object call, it writes extra columns through ExecuteParameterized. Persian sessions use
 * separate date controls whose yyyy/MM/dd text is converted through Database.getEnglishDate before
 * saving.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using TelreVo;
using System.Data;
using System.Data.SqlClient;
using System.Xml;
using System.IO;
using System.Configuration;
using System.Drawing;
using System.Drawing.Imaging;
using AjaxControlToolkit;

public partial class EmployeeOLd : System.Web.UI.Page
{

    public static string chk1;
    private string selshiftids = "";

    public static string shiftsdate = "";

    public static string imgpath;

    /// <summary>
    /// Static, so one array is shared by every request in the application rather than held per page
    /// instance.
    /// </summary>
    public static Byte[] bytes1 = null;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Turns off response caching so the browser refetches the form each time and does not show
        // stale employee data after a save or redirect.
        Page.Response.Cache.SetCacheability(HttpCacheability.NoCache);
        if (!IsPostBack)
        {
            try
            {
                 // A missing AllowAccess session entry makes ToString throw; the empty catch then
                 // leaves panel4 at its markup default.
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
               
            // Only the container class differs between the two menu layouts; both branches give
            // the card header the same classes.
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
            if (Session["language"] != null)
            {
                string language = Session["language"].ToString().Trim();
                // Label text comes from App_Data/<language>.xml; the "Employee" table's first row
                // holds one column per label, named mostly after the control.
                XmlTextReader reader = new XmlTextReader(Server.MapPath("~/App_Data/" + language + ".xml"));

                DataSet ds = new DataSet();
                ds.ReadXml(reader);
                reader.Close();
                // If the XML yields no tables, the labels keep their markup text; a file with
                // tables but no "Employee" table or a missing column throws here, and this part of
                // Page_Load has no catch.
                if (ds.Tables.Count != 0)
                {
                    lblAddEditEmployeeDetails.Text = ds.Tables["Employee"].Rows[0]["lblAddEditEmployeeDetails"].ToString();
                    lblEmployeeName.Text = ds.Tables["Employee"].Rows[0]["lblEmployeeName"].ToString();
                    lblFatherHusbandName.Text = ds.Tables["Employee"].Rows[0]["lblFatherHusbandName"].ToString();
                    lblEmployeeCode.Text = ds.Tables["Employee"].Rows[0]["lblEmployeeCode"].ToString();
                    lblCardNo.Text = ds.Tables["Employee"].Rows[0]["lblCardNo"].ToString();
                    lblEmailAddress.Text = ds.Tables["Employee"].Rows[0]["lblEmailAddress"].ToString();
                    lblMobileNo.Text = ds.Tables["Employee"].Rows[0]["lblMobileNo"].ToString();
                    lblCompanyName.Text = ds.Tables["Employee"].Rows[0]["lblCompanyName"].ToString();
                    lblDeptName.Text = ds.Tables["Employee"].Rows[0]["lblDeptName"].ToString();
                    lblDesignation.Text = ds.Tables["Employee"].Rows[0]["lblDesignation"].ToString();
                    lblBranchName.Text = ds.Tables["Employee"].Rows[0]["lblBranchName"].ToString();
                    lblDateofBirth.Text = ds.Tables["Employee"].Rows[0]["lblDateofBirth"].ToString();
                    lblResignationDate.Text = ds.Tables["Employee"].Rows[0]["lblResignationDate"].ToString();
                    lblShiftStartDate.Text = ds.Tables["Employee"].Rows[0]["lblShiftStartDate"].ToString();
                    lblShiftDetails.Text = ds.Tables["Employee"].Rows[0]["lblShiftDetails"].ToString();
                    lblOfficeTimePolicy.Text = ds.Tables["Employee"].Rows[0]["lblOfficeTimePolicy"].ToString();
                    lblShiftType.Text = ds.Tables["Employee"].Rows[0]["lblShiftType"].ToString();
                    lblShiftName.Text = ds.Tables["Employee"].Rows[0]["lblShiftName"].ToString();
                    lblDateOfJoining.Text = ds.Tables["Employee"].Rows[0]["lblDateOfJoining"].ToString();
                    Label27.Text = ds.Tables["Employee"].Rows[0]["Label27"].ToString();
                    // The column key for Label3 is "proximityCardNo.", not the control name, so
                    // the XML must use that exact key, trailing dot included.
                    Label3.Text = ds.Tables["Employee"].Rows[0]["proximityCardNo."].ToString();
                    lblIsAutoShift.Text = ds.Tables["Employee"].Rows[0]["lblIsAutoShift"].ToString();
                    lblSelectShiftforAutoShift.Text = ds.Tables["Employee"].Rows[0]["lblSelectShiftforAutoShift"].ToString();
                   
                    lblSecondWeeklyOffDays.Text = ds.Tables["Employee"].Rows[0]["lblSecondWeeklyOffDays"].ToString();
                    lblFirstWeeklyOff.Text = ds.Tables["Employee"].Rows[0]["lblFirstWeeklyOff"].ToString();
                    lblSecondWeeklyOff.Text = ds.Tables["Employee"].Rows[0]["lblSecondWeeklyOff"].ToString();
                    lblSecondWOType.Text = ds.Tables["Employee"].Rows[0]["lblSecondWOType"].ToString();
                    Label25.Text = ds.Tables["Employee"].Rows[0]["Label25"].ToString();
                    cmdsave.Text = ds.Tables["Employee"].Rows[0]["cmdsave"].ToString();
                    cmdcancel.Text = ds.Tables["Employee"].Rows[0]["cmdcancel"].ToString();
                    Label4.Text = ds.Tables["Employee"].Rows[0]["Label4"].ToString();
                    Label5.Text = ds.Tables["Employee"].Rows[0]["Label5"].ToString();
                    Label6.Text = ds.Tables["Employee"].Rows[0]["Label6"].ToString();
                    Label7.Text = ds.Tables["Employee"].Rows[0]["Label7"].ToString();
                    
                  
                }
            }
            // Persian sessions hide the Gregorian date text boxes and show panels that hold the
            // Persian date inputs (the "1"-suffixed controls that the save path reads).
            if (Session["language"] == "Persian")
            {
                Txtvalidityend.Visible = false; Panel9.Visible = true;
                Txtvaliditystart.Visible = false; Panel8.Visible = true;
                TxtDOJ.Visible = false; Panel7.Visible = true;
                txtDateofBirth.Visible = false; Panel6.Visible = true;
                txtreginnationdate.Visible = false; Panel53.Visible = true;
                Panel5.Visible = true; txtshiftstartdate.Visible = false;
            }
            // Session["Imagename"] marks a photo captured earlier and held in Database.Picdata; it
            // is shown as a base64 data URI and then cleared so later loads do not reuse it. A
            // null Picdata throws inside the try and nothing is shown.
            if(Session["Imagename"]!=null)
            {
                try
                {
                    Byte[] data = Database.Picdata;
                    string image = Convert.ToBase64String(data, 0, data.Length);
                    output.Src = "data:image/png;base64," + image;

                    Database.Picdata = null;
                }
                catch (Exception ex)
                { 
                }
            }
            // Without a uid in session the user is sent to Default.aspx, and none of the lists
            // below are bound.
            if (Session["uid"] == null)
            {
                this.Response.Redirect("Default.aspx");
            }
            else
            {
                try
                {
                    // Adds the EAddress column on every first load; once the column exists, SQL
                    // Server rejects the ALTER and the empty catch ignores it, so the statement
                    // only has an effect once per database.
                    Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), " Alter Table Mst_employee  Add EAddress varchar(400)");
                }
                catch(Exception ex)
                {
                }
                // Default dates are in dd/MM/yyyy form, set to 1 January of the current year; a
                // loaded record overwrites them further down.
                TxtDOJ.Text = "01/01/" + System.DateTime.Now.Year.ToString();
                txtshiftstartdate.Text = "01/01/" + System.DateTime.Now.Year.ToString();
                // The same shift list feeds the roster add and remove dropdowns, where column 0 is
                // the id and column 1 is the display text.
                DataTable dtshift = BusinessObject.SelectMst_ShiftList();
                cboAddpatern.DataSource = dtshift;
                cboAddpatern.DataValueField = dtshift.Columns[0].ToString();
                cboAddpatern.DataTextField = dtshift.Columns[1].ToString();
                cboAddpatern.DataBind();

                cboRemovepat.DataSource = dtshift;
                cboRemovepat.DataValueField = dtshift.Columns[0].ToString();
                cboRemovepat.DataTextField = dtshift.Columns[1].ToString();
                cboRemovepat.DataBind();

                DataTable dtcompany;
                string companyIds = "";

                // Company_per is a comma-separated id list placed directly into the IN clause.
                // When it is empty the company dropdown stays unbound, and cmdsave_Click later
                // stops with "Create Company First".
                if (Session["Company_per"].ToString().Length > 0)
                {
                    string companyPermissions = Session["Company_per"].ToString();
                    companyIds = Session["Company_per"].ToString();

                    dtcompany = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString()," SELECT CompanyId,CompanyName  FROM [Mst_Company]  where companyId in(" + companyIds + ") Order by [CompanyId] ");
                    cbocompnayname.DataSource = dtcompany;
                    cbocompnayname.DataValueField = dtcompany.Columns[0].ToString();
                    cbocompnayname.DataTextField = dtcompany.Columns[1].ToString();
                    cbocompnayname.DataBind();
                }
                DataTable dtdept = BusinessObject.SelectMst_DepartmentList();
                cbodeptname.DataSource = dtdept;
                cbodeptname.DataValueField = dtdept.Columns[0].ToString();
                cbodeptname.DataTextField = dtdept.Columns[1].ToString();
                cbodeptname.DataBind();

                DataTable dtdes = BusinessObject.SelectMst_DesignationList();
                cbodesignation.DataSource = dtdes;
                cbodesignation.DataValueField = dtdes.Columns[0].ToString();
                cbodesignation.DataTextField = dtdes.Columns[1].ToString();
                cbodesignation.DataBind();
              
                // Branch_per is used the same way as Company_per. An empty value gives "in()",
                // which SQL Server rejects, and this call is not wrapped in a try.
                DataTable dtbranch = Database.ExecuteTextDataTable(
                    HttpContext.Current.Session["con"].ToString()
                    ,@"Select Distinct Branchid,Branch_Name 
                        from Mst_Branch where BranchId 
                        in(" + Session["Branch_per"].ToString() + ") " +
                        "order By Branchid ");

                cbobranchname.DataSource = dtbranch;
                cbobranchname.DataValueField = dtbranch.Columns[0].ToString();
                cbobranchname.DataTextField = dtbranch.Columns[1].ToString();
                cbobranchname.DataBind();

                DataTable dtotimepolicy = BusinessObject.SelectMst_EmpOfficeTimeList();
                cboofficetimepolicy.DataSource = dtotimepolicy;
                cboofficetimepolicy.DataValueField = dtotimepolicy.Columns[0].ToString();
                cboofficetimepolicy.DataTextField = dtotimepolicy.Columns[1].ToString();
                cboofficetimepolicy.DataBind();

                DataTable shifts = BusinessObject.SelectMst_ShiftList();
                cboshiftname.DataSource = shifts;
                cboshiftname.DataValueField = shifts.Columns[0].ToString();
                cboshiftname.DataTextField = shifts.Columns[1].ToString();
                cboshiftname.DataBind();

                // A synthetic row with ShiftId 0 and code 'None' is placed before the real shifts,
                // so the half-day shift can be saved as 0 when none applies.
                DataTable halfDayShifts = Database.ExecuteTextDataTable(
                     HttpContext.Current.Session["con"].ToString()
                    ,@"  select 0 as ShiftId, 'None' as ShiftCode  union all   
                        SELECT  [ShiftId],[ShiftCode]  FROM [Mst_Shift]  Order by ShiftId   ");

                cbohalfdayshift.DataSource = halfDayShifts;
                cbohalfdayshift.DataValueField = halfDayShifts.Columns[0].ToString();
                cbohalfdayshift.DataTextField = halfDayShifts.Columns[1].ToString();
                cbohalfdayshift.DataBind();

                DataTable dtiiwotype = BusinessObject.Select_IIWOtypeList();
                cboSWOtype.DataSource = dtiiwotype;
                cboSWOtype.DataValueField = dtiiwotype.Columns[0].ToString();
                cboSWOtype.DataTextField = dtiiwotype.Columns[1].ToString();
                cboSWOtype.DataBind();

                // Builds a fixed day list with ids 1=Sunday through 7=Saturday. The 'None' row (id
                // 8) comes from "top 1 ... from Mst_user", so it appears only when Mst_user has at
                // least one row.
                DataTable firstOffDays = Database.ExecuteTextDataTable(
                    HttpContext.Current.Session["con"].ToString()
                    ,"Select 1 as DayId, 'Sunday' as DayName union all select 2 as DayId, 'Monday' as DayName union all select 3 as DayId, 'Tuesday' as DayName union all select 4 as DayId, 'Wednesday' as DayName union all select 5 as DayId, 'Thursday' as DayName union all select 6 as DayId, 'Friday' as DayName union all select 7 as DayId, 'Saturday' as DayName union all select top 1  8 as DayId, 'None' as DayName from Mst_user ");
                cboFWOff.DataSource = firstOffDays;
                cboFWOff.DataValueField = firstOffDays.Columns[0].ToString();
                cboFWOff.DataTextField = firstOffDays.Columns[1].ToString();
                cboFWOff.DataBind();

                DataTable secondOffDays = Database.ExecuteTextDataTable(
                        HttpContext.Current.Session["con"].ToString()
                        ,"Select 1 as DayId, 'Sunday' as DayName union all select 2 as DayId, 'Monday' as DayName union all select 3 as DayId, 'Tuesday' as DayName union all select 4 as DayId, 'Wednesday' as DayName union all select 5 as DayId, 'Thursday' as DayName union all select 6 as DayId, 'Friday' as DayName union all select 7 as DayId, 'Saturday' as DayName union all select  top 1 8 as DayId, 'None' as DayName from Mst_user ");
                cboSWOff.DataSource = secondOffDays;
                cboSWOff.DataValueField = secondOffDays.Columns[0].ToString();
                cboSWOff.DataTextField = secondOffDays.Columns[1].ToString();
                cboSWOff.DataBind();

                // The auto-shift checkbox list uses the same id/text columns as the shift
                // dropdowns, so the ids stored in Auto_Shifts match its item values.
                DataTable autoShifts = BusinessObject.SelectMst_ShiftList();
                ChkAutoshift1.DataSource = autoShifts;
                ChkAutoshift1.DataTextField = autoShifts.Columns[1].ToString();
                ChkAutoshift1.DataValueField = autoShifts.Columns[0].ToString();
                ChkAutoshift1.DataBind();

                // A pending Session["empid"] is consumed once and turned into a redirect to
                // Employee.aspx with that id as RowId; clearing it first stops the next load from
                // redirecting again.
                if (Session["empid"] != null)
                {
                    string sessionEmpId = Session["empid"].ToString();
                    Session["empid"] = null;

                    this.Response.Redirect("Employee.aspx?RowId=" + sessionEmpId.ToString());
                }
                else if (Convert.ToInt32(Request.QueryString["RowId"].ToString()) > 0)
                {
                    // CONVERT style 103 returns dates as dd/mm/yyyy text. The substring code below
                    // depends on that layout: day at 0-1, month at 3-4 and year at 6-9.
                    DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "   SELECT TourAmt, adminnotification, EAddress,cardno1, WeekTimeZone,CONVERT(char(10),Validitystart,103) as Validitystart, CONVERT(char(10),Validityend,103) as Validityend, [EmpId],[pwd],convert(char(10),DateofBirth,103) as DateofBirth,[EmpName],[FatherName],[EmpCode],[CardNo],[CompanyId],[DeptId],[DesigId],[BranchId],[OTimePoliceId],convert(char(10),[DateofJoin],103) as  [DateofJoin],[ShiftId],[ReginDate],[SuperiourName],[ShiftType],[ShiftPatternId],[IsAutoShift],[Auto_Shifts],[FirstOffDay],[SecondOffDayType],[SecondOffDay],[HalfDayShiftId],[SecondWeekOffDays],[ShiftRemaindays],[CDays],convert(char(10),[ShiftStartDate],103) as [ShiftStartDate] ,[ShiftCode],[HalfDayShiftCode],[ImagePath],[EmailAddress],[Bsalary],PhoneNo,ProfilePic FROM [Mst_Employee]  WHERE   [EmpId] = " + Convert.ToInt32(Request.QueryString["RowId"].ToString()) + "");

                    if (dt.Rows.Count > 0)
                    {
                        Txtvaliditystart.Text = dt.Rows[0]["Validitystart"].ToString();

                        txtTourAmt.Text = dt.Rows[0]["TourAmt"].ToString();
                        txtpcardno.Text = dt.Rows[0]["cardno1"].ToString();

                        txtaddress.Text = dt.Rows[0]["EAddress"].ToString();
                        Txtvalidityend.Text = dt.Rows[0]["Validityend"].ToString();
                        Txtempname.Text = dt.Rows[0]["EmpName"].ToString();
                        txtfartherhusname.Text = dt.Rows[0]["FatherName"].ToString();
                        // Strips the "&nbsp" text some stored values contain, so it does not
                        // appear inside the text box.
                        txtfartherhusname.Text = txtfartherhusname.Text.Replace("&nbsp", "");
                        Txtpaycode.Text = dt.Rows[0]["EmpCode"].ToString();
                        Txtcardno.Text = dt.Rows[0]["CardNo"].ToString();
                        TxtDOJ.Text = dt.Rows[0]["DateofJoin"].ToString();
                        ShiftDays.Text = dt.Rows[0]["cdays"].ToString();
                         
                        try
                        {
                         
                             // Only a stored value of "1" checks the box; any other value or a
                             // missing column leaves it unchecked.
                             Chknotification.Checked =(dt.Rows[0]["adminnotification"].ToString().Trim() == "1") ? true : false; 
                        }
                        catch
                        {
                       
                        }
                     
                        // CDays is the rotation length in days, and it maps to the same values the
                        // radio handlers write to ShiftDays: 1 daily, 7 weekly, 15 break-monthly
                        // and 30 monthly. Other values leave every radio as it was.
                        if (dt.Rows[0]["cdays"].ToString() == "1")
                        {
                            RdDaily.Checked = true;
                        }
                        if (dt.Rows[0]["cdays"].ToString() == "7")
                        {
                            RdWeekly.Checked = true;
                            RdDaily.Checked = false;
                        }
                        if (dt.Rows[0]["cdays"].ToString() == "15")
                        {
                            RdBreakMonthly.Checked = true;
                            RdDaily.Checked = false;
                        }
                        if (dt.Rows[0]["cdays"].ToString() == "30")
                        {
                            RdMonthly.Checked = true;
                            RdDaily.Checked = false;
                        }
                        if (Session["language"] == "Persian")
                        {
                            try
                            {
                                // Reorders dd/MM/yyyy into MM/dd/yyyy before DateTime.Parse, then
                                // shows the Persian equivalent. Text shorter than 10 characters or
                                // a parse failure is ignored and leaves TxtDOJ1 empty.
                                DateTime gregorianDate = DateTime.Parse(TxtDOJ.Text.Substring(3, 2) + "/" + TxtDOJ.Text.Substring(0, 2) + "/" + TxtDOJ.Text.Substring(6, 4));
                                TxtDOJ1.Text = Database.getPersianDate(gregorianDate);
                            }
                            catch (Exception ex)
                            {
                            }
                        }
                        txtshiftstartdate.Text = dt.Rows[0]["ShiftStartDate"].ToString();
                        if (Session["language"] == "Persian")
                        {
                            try
                            {
                                DateTime gregorianDate = DateTime.Parse(txtshiftstartdate.Text.Substring(3, 2) + "/" + txtshiftstartdate.Text.Substring(0, 2) + "/" + txtshiftstartdate.Text.Substring(6, 4));
                                txtshiftstartdate1.Text = Database.getPersianDate(gregorianDate);
                            }
                            catch (Exception ex)
                            {
                            }
                        }
                        // The stored shift type is text, but the dropdown uses values "1" for
                        // Fixed and "3" for Rotational. Any other stored text leaves the
                        // dropdown's default selection.
                        if (dt.Rows[0]["ShiftType"].ToString().Trim() == "Fixed")
                        {
                            cboshifttype.SelectedValue = "1";
                        }
                        else if (dt.Rows[0]["ShiftType"].ToString().Trim() == "Rotational")
                        {
                            cboshifttype.SelectedValue = "3";
                        }
                        TxtPhoneNo.Text = dt.Rows[0]["PhoneNo"].ToString().Trim();
                        TxtPhoneNo.Text = TxtPhoneNo.Text.Replace("&nbsp", "");
                        cbocompnayname.SelectedValue = dt.Rows[0]["CompanyId"].ToString();
                        txtDateofBirth.Text = dt.Rows[0]["DateofBirth"].ToString();
                        if (Session["language"] == "Persian")
                        {
                            try
                            {
                                DateTime gregorianDate = DateTime.Parse(txtDateofBirth.Text.Substring(3, 2) + "/" + txtDateofBirth.Text.Substring(0, 2) + "/" + txtDateofBirth.Text.Substring(6, 4));
                                txtDateofBirth1.Text = Database.getPersianDate(gregorianDate);
                            }
                            catch (Exception ex)
                            {
                            }
                        }
                        cbodeptname.SelectedValue = dt.Rows[0]["DeptId"].ToString();
                        // ReginDate is read raw rather than through CONVERT, so its text is in
                        // whatever format the column returns, and the Persian conversion below
                        // only succeeds when that text has the dd/MM/yyyy layout.
                        txtreginnationdate.Text = dt.Rows[0]["ReginDate"].ToString();
                        if (Session["language"] == "Persian")
                        {
                            try
                            {
                                DateTime gregorianDate = DateTime.Parse(txtreginnationdate.Text.Substring(3, 2) + "/" + txtreginnationdate.Text.Substring(0, 2) + "/" + txtreginnationdate.Text.Substring(6, 4));
                                txtreginnationdate1.Text = Database.getPersianDate(gregorianDate);
                            }
                            catch (Exception ex)
                            {
                            }
                        }
                        // Copies the shift start date into a static field, which makes the value
                        // visible to every request in the application.
                        shiftsdate = txtshiftstartdate.Text.Trim();
                        cbodesignation.SelectedValue = dt.Rows[0]["DesigId"].ToString();
                        
                        cbobranchname.SelectedValue = dt.Rows[0]["BranchId"].ToString();
                        cboofficetimepolicy.SelectedValue = dt.Rows[0]["OTimePoliceId"].ToString();
                       
                        // An EmailAddress of "0" is treated as no address and shown as an empty
                        // box.
                        if (dt.Rows[0]["EmailAddress"].ToString() != "0")
                        {
                            TxtEmailAddress.Text = dt.Rows[0]["EmailAddress"].ToString();
                        }
                        else
                        {
                            TxtEmailAddress.Text = "";
                        }

                        // The stored photo is shown only when no freshly uploaded photo is pending
                        // in Database.Picdata. A DBNull value fails the byte[] cast, and the catch
                        // leaves the image source unchanged.
                        if (Database.Picdata == null && dt.Rows[0]["ProfilePic"] != null)
                        {
                            try
                            {
                                Byte[] data = (Byte[])(dt.Rows[0]["ProfilePic"]);
                                string image = Convert.ToBase64String(data, 0, data.Length);

                                output.Src = "data:image/png;base64," + image;
                            }
                            catch (Exception ex)
                            {
                            }
                        }

                        // FirstOffDay is stored as a day name, so the item is found by text rather
                        // than by its numeric value.
                        cboFWOff.SelectedIndex = cboFWOff.Items.IndexOf(cboFWOff.Items.FindByText(dt.Rows[0]["FirstOffDay"].ToString().Trim()));
                        // Second-off-day type text maps to the dropdown values None="1", Half="2"
                        // and Full="3".
                        if (dt.Rows[0]["SecondOffDayType"].ToString().Trim() == "None")
                        {
                            cboSWOtype.SelectedValue = "1";
                        }
                        if (dt.Rows[0]["SecondOffDayType"].ToString().Trim() == "Half")
                        {
                            cboSWOtype.SelectedValue = "2";
                        }
                        if (dt.Rows[0]["SecondOffDayType"].ToString().Trim() == "Full")
                        {
                            cboSWOtype.SelectedValue = "3";
                        }
                        // SecondOffDay holds a day name, so the value-based select on the line
                        // after this one is immediately replaced by the name-to-id mapping below.
                        cboshiftname.SelectedValue = dt.Rows[0]["ShiftId"].ToString();
                        cboSWOff.SelectedValue = dt.Rows[0]["SecondOffDay"].ToString();
                        cbohalfdayshift.SelectedValue = dt.Rows[0]["HalfDayShiftId"].ToString();
                        if (dt.Rows[0]["SecondOffDay"].ToString().Trim() == "Sunday")
                        {
                            cboSWOff.SelectedValue = "1";

                        }
                        if (dt.Rows[0]["SecondOffDay"].ToString().Trim() == "Monday")
                        {
                            cboSWOff.SelectedValue = "2";
                        }
                        if (dt.Rows[0]["SecondOffDay"].ToString().Trim() == "Tuesday")
                        {
                            cboSWOff.SelectedValue = "3";
                        }
                        if (dt.Rows[0]["SecondOffDay"].ToString().Trim() == "Wednesday")
                        {
                            cboSWOff.SelectedValue = "4";
                        }
                        if (dt.Rows[0]["SecondOffDay"].ToString().Trim() == "Thursday")
                        {
                            cboSWOff.SelectedValue = "5";
                        }
                        if (dt.Rows[0]["SecondOffDay"].ToString().Trim() == "Friday")
                        {
                            cboSWOff.SelectedValue = "6";
                        }
                        if (dt.Rows[0]["SecondOffDay"].ToString().Trim() == "Saturday")
                        {
                            // Index 6 is the seventh row of the day list, the Saturday row with
                            // DayId 7.
                            cboSWOff.SelectedIndex = 6;
                        }
                        if (dt.Rows[0]["SecondOffDay"].ToString().Trim() == "None")
                        {
                            cboSWOff.SelectedValue = "8";
                        }
                        // IsAutoShift text such as "True" or "False" is parsed as a boolean; an
                        // empty or non-boolean value throws, and this part of Page_Load has no
                        // catch.
                        ChkAutoshift.Checked = Convert.ToBoolean(dt.Rows[0]["IsAutoShift"].ToString());
                        if (!dt.Rows[0]["ShiftPatternId"].ToString().Trim().Equals(""))
                        {
                            // Shift pattern text has the comma-terminated form that btnadd_Click
                            // builds, for example "G,N,", and is kept as is in the label.
                            lblshiftorder.Text = dt.Rows[0]["ShiftPatternId"].ToString();
                        }
                     
                    }

                    string[] secondWeekOffs = null;
                    if (!dt.Rows[0]["SecondWeekOffDays"].ToString().Trim().Equals(""))
                    {
                        // SecondWeekOffDays is a comma list of week numbers 1 to 5, for example
                        // "2,4", which checks chksw2 and chksw4. Pieces that do not parse, or
                        // numbers outside 1-5, are skipped.
                        secondWeekOffs = dt.Rows[0]["SecondWeekOffDays"].ToString().Trim().Trim().Split(',');
                        for (int i = 0; i <= secondWeekOffs.Length - 1; i++)
                        {
                            try
                            {
                                switch (int.Parse(secondWeekOffs[i].ToString()))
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
                            catch (Exception ex) { }
                        }
                    }
                    // Each id in Auto_Shifts is matched against the checkbox values. For example,
                    // "3,7" selects the items whose value is 3 or 7, and ids with no matching item
                    // are ignored.
                    if (Convert.ToBoolean(dt.Rows[0]["IsAutoShift"]))
                    {
                        string[] autoShiftIds = null;
                        if (!dt.Rows[0]["Auto_Shifts"].ToString().Trim().Equals(""))
                        {
                            autoShiftIds = dt.Rows[0]["Auto_Shifts"].ToString().Split(',');
                            foreach (string s in autoShiftIds)
                            {
                                int value = int.Parse(s.ToString());

                                for (int j = 0; j < ChkAutoshift1.Items.Count; j++)
                                {
                                    if (value == int.Parse(ChkAutoshift1.Items[j].Value))
                                    {
                                        ChkAutoshift1.Items[j].Selected = true;
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // A new employee (RowId 0) gets its off-day fields filled from the first shift
                    // in the dropdown, as if that shift had been picked.
                    cboshiftname_SelectedIndexChanged(null, null);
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
    /// Encodes the image as GIF into an in-memory stream and returns the stream's bytes.
    /// </summary>
    public byte[] imageToByteArray(System.Drawing.Image imageIn)
    {
        MemoryStream ms = new MemoryStream();
        imageIn.Save(ms, System.Drawing.Imaging.ImageFormat.Gif);
        return ms.ToArray();
    }
    protected void cmdsave_Click(object sender, EventArgs e)
    {
        // Clears the photo flag before the upload step, so Page_Load does not show the pending
        // photo again on a later request.
        Session["Imagename"] = null;

        // Runs the upload handler first so that a chosen file is read into Database.Picdata before
        // the record is written; the profile-picture updates below save whatever Picdata holds at
        // that point.
        cmdUpLoad_Click(null, null);

        // Each required lookup list must have at least one entry before saving, because its
        // SelectedValue is parsed as an int further down.
        if (cbocompnayname.Items.Count == 0)
        {
            string script = "<script> alert('Message:  Create Company  First')</script>";
            Page.RegisterStartupScript("vv", script.ToString());
            return;
        }
        if (cbobranchname.Items.Count == 0)
        {
            string script = "<script> alert('Message:  Create Branch  First')</script>";
            Page.RegisterStartupScript("vv", script.ToString());
            return;
        }
        if (cboshiftname.Items.Count == 0)
        {
            string script = "<script> alert('Message:  Create Shift First')</script>";
            Page.RegisterStartupScript("vv", script.ToString());
            return;
        }
        if (cboofficetimepolicy.Items.Count == 0)
        {
            string script = "<script> alert('Message:  Create Employee Time Policy First')</script>";
            Page.RegisterStartupScript("vv", script.ToString());
            return;
        }

        int output = 0;
        string strselected1 = "";
        string autoShiftIds = "";
        string joinDate = "1900/01/01";

        // Only the length of the biometric code is checked: 8 or more characters passes, with no
        // check on what the characters are.
        if (Txtcardno.Text.Length < 8)
        {
            string script = "<script> alert('Message: Required Eight Digit in Employee Biometrics Code')</script>";
            Page.RegisterStartupScript("vv", script.ToString());

            return;
        }

        // Shift type value "3" is Rotational, which needs at least one shift in the roster label
        // built by btnadd_Click.
        if (cboshifttype.Text.Trim() == "3")
        {
            if (lblshiftorder.Text == "")
            {
                string script = "<script> alert('Message: Please Create Roaster First')</script>";
                Page.RegisterStartupScript("vv", script.ToString());

                return;
            }

        }
        // Default shift start is today in yyyy/M/d form without zero padding; a shift start date
        // entered on the form replaces it.
        string shiftdatetostring = System.DateTime.Today.Year + "/" + System.DateTime.Today.Month + "/" + System.DateTime.Today.Day;
        // RowId decides the save mode: 0 inserts a new employee and any other value updates that
        // EmpId.
        int empid = Convert.ToInt32(Request.QueryString["RowId"].ToString());

        if (strselected1 == "")
        {
            strselected1 = "";
        }
        else
        {
            strselected1 = lblshiftorder.Text.ToString().Remove(lblshiftorder.Text.Length - 1, 1);
        }


        if (!TxtDOJ.Text.ToString().Trim().Equals("") || !TxtDOJ1.Text.ToString().Trim().Equals(""))
        {
            if (Session["language"] == "Persian")
            {
                try
                {
                    // Persian dates are read as yyyy?MM?dd, with the year at 0-3, the month at 5-6
                    // and the day at 8-9, and converted to a Gregorian string in MM/dd/yyyy. A
                    // failure leaves joinDate at its 1900/01/01 default.
                    joinDate = Database.getEnglishDate(TxtDOJ1.Text.Substring(0, 4),
                                         TxtDOJ1.Text.Substring(5, 2),
                                         TxtDOJ1.Text.Substring(8, 2), "MM/dd/yyyy");
                }
                catch (Exception ex)
                {
                }
            }
            else
            {
                // Converts dd/MM/yyyy into yyyy/MM/dd by taking the year at 6, the month at 3 and
                // the day at 0.
                joinDate = TxtDOJ.Text.Substring(6, 4) + "/" + TxtDOJ.Text.Substring(3, 2) + "/" + TxtDOJ.Text.Substring(0, 2);
            }
        }

        if (!txtshiftstartdate.Text.ToString().Trim().Equals("") || !txtshiftstartdate1.Text.ToString().Trim().Equals(""))
        {
            if (Session["language"] == "Persian")
            {
                // Unlike the join date, this Persian conversion is not wrapped in a try, so
                // malformed text throws out of cmdsave_Click.
                shiftdatetostring = Database.getEnglishDate(txtshiftstartdate1.Text.Substring(0, 4),
                                 txtshiftstartdate1.Text.Substring(5, 2),
                                 txtshiftstartdate1.Text.Substring(8, 2), "MM/dd/yyyy");
            }
            else
            {
                shiftdatetostring = txtshiftstartdate.Text.Substring(6, 4) + "/" + txtshiftstartdate.Text.Substring(3, 2) + "/" + txtshiftstartdate.Text.Substring(0, 2);
            }
        }

        // Joins the selected auto-shift values with commas and drops the trailing one. For
        // example, selected values 2 and 5 give "2,5", and no selection gives an empty string.
        if (ChkAutoshift.Checked == true)
        {
            for (int i = 0; i < ChkAutoshift1.Items.Count; i++)
            {
                if (ChkAutoshift1.Items[i].Selected)
                {
                    autoShiftIds = autoShiftIds + ChkAutoshift1.Items[i].Value.ToString() + ",";
                }
            }
            if (autoShiftIds.Length > 0)
            {
                autoShiftIds = autoShiftIds.Remove(autoShiftIds.Length - 1, 1);
            }
        }
        // Checking chksw1 assigns strselected1 rather than appending, so the list always starts
        // from "1," when week 1 is chosen.
        if (chksw1.Checked)
        {
            strselected1 = "1,";
        }
        if (chksw2.Checked)
        {
            strselected1 += "2,";
        }
        if (chksw3.Checked)
        {
            strselected1 += "3,";
        }
        if (chksw4.Checked)
        {
            strselected1 += "4,";
        }
        if (chksw5.Checked)
        {
            strselected1 += "5,";
            strselected1 = strselected1.Remove(strselected1.Length - 1, 1);
        }

        if (empid == 0)
        {
          // The "showpricelist" connection-string entry works as a flag; when it is "1", new
          // employees are capped at the count in Session["users"].
          string showPriceList=  ConfigurationManager.ConnectionStrings["showpricelist"].ConnectionString;//check users

            if (showPriceList.Trim() == "1")
            {
                // Looks up the account in the application database by Session["DbName"]. The cap
                // is applied only when a User_Info row exists for that domain.
                DataTable userInfo = Database.ExecuteTextDataTable(Database._WF_APPLICATION, "Select convert(char(10),On_Date,101) as OnDate,Account_type from User_Info where  Domain='"+ Session["DbName"].ToString()+"'");
                if (userInfo.Rows.Count > 0)
                {
                    int maxUsers = int.Parse(Session["users"].ToString());

                    DataTable employees = Database.ExecuteTextDataTable(
                        HttpContext.Current.Session["con"].ToString()
                         , "Select Empid as totalEmployee from dbo.mst_employee");

                    // Counts every Mst_employee row. For example, with users=50 and 50 rows
                    // already stored, the insert is refused.
                    if (employees.Rows.Count >= maxUsers)
                    {
                      string script = "<script> alert('Message:  you Cant Add more then " + maxUsers + " Users:')</script>";
                       Page.RegisterStartupScript("vv", script.ToString());

                        return;
                    }
                }
            }
            try
            {
                // Blank rotation days default to "0" so that Convert.ToInt32 further down does not
                // throw.
                if (ShiftDays.Text == "")
                {
                    ShiftDays.Text = "0";
                }

                // Email text of fewer than 3 characters is saved as empty.
                if (TxtEmailAddress.Text.Length < 3)
                {
                    TxtEmailAddress.Text = "";
                }

                // Pay code is passed twice, in the third and fourth positions. Every int.Parse and
                // Convert.ToInt32 in this call throws on a non-numeric value, which the outer
                // catch turns into "Please check your input".
                output = BusinessObject.Insertmst_employee(Txtempname.Text.ToString().Trim(),
                    txtfartherhusname.Text.ToString().Trim(), Txtpaycode.Text.ToString().Trim(),
                    Txtpaycode.Text.ToString().Trim(),
                     Txtcardno.Text.ToString().Trim(), int.Parse(cbocompnayname.SelectedValue.ToString().Trim()),
                    int.Parse(cbodeptname.SelectedValue.ToString().Trim()),
                     int.Parse(cbodesignation.SelectedValue.ToString().Trim()), int.Parse(cbobranchname.SelectedValue.ToString()),
                     int.Parse(cboofficetimepolicy.SelectedValue.ToString()), joinDate.Trim(),
                     int.Parse(cboshiftname.SelectedValue.ToString()), cboshifttype.SelectedItem.Text.ToString().Trim(),
                     lblshiftorder.Text.Trim(), 1, ChkAutoshift.Checked, autoShiftIds, cboFWOff.SelectedItem.Text.ToString().Trim(),
                     cboSWOtype.SelectedItem.Text.Trim(),
                     cboSWOff.SelectedItem.Text.Trim(), int.Parse(cbohalfdayshift.SelectedValue.ToString().Trim()), strselected1.Trim(),
                     Convert.ToInt32(ShiftRemainDays.Text),
                    Convert.ToInt32(ShiftDays.Text), shiftdatetostring.Trim(), cboshiftname.SelectedItem.Text.Trim(),
                     cbohalfdayshift.SelectedItem.Text.Trim(), imgpath, Convert.ToInt32(Session["uid"].ToString()),
                     TxtEmailAddress.Text.Trim(), TxtLeaveOpeningBalance.Text.Trim());
                // The highest EmpId is taken as the new row's id, and all the follow-up updates
                // below target that id.
                DataTable lastEmpId = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select isnull(Max(EMpid),0) as empid from dbo.mst_employee");
                Session["Imagename"] = null;
                if (lastEmpId.Rows.Count > 0)
                {
                    // Return codes -1 (already exists) and 9 (query error) leave empid at 0; the
                    // final block reads the same codes to choose the alert.
                    if (output != -1 && output != 9)
                        empid = Convert.ToInt32(lastEmpId.Rows[0]["Empid"].ToString());
                    try
                    {
                        if (Session["language"] == "Persian")
                        {
                            // Converts the Persian birth date to dd/MM/yyyy so the same substring
                            // rewrite below handles both calendars.
                            txtDateofBirth.Text = Database.getEnglishDate(txtDateofBirth1.Text.Substring(0, 4),
                                              txtDateofBirth1.Text.Substring(5, 2),
                                              txtDateofBirth1.Text.Substring(8, 2), "dd/MM/yyyy");
                        }

                        // Rewrites dd/MM/yyyy as yyyy/MM/dd. A short or empty birth-date box
                        // throws, and the empty catch leaves DateofBirth unset.
                        string dateOfBirth = txtDateofBirth.Text.Substring(6, 4) + "/" + txtDateofBirth.Text.Substring(3, 2) + "/" + txtDateofBirth.Text.Substring(0, 2);
                        ExecuteParameterized(
                            "Update Dbo.Mst_Employee  Set DateofBirth=@dateofbirth WHere Empid=" + lastEmpId.Rows[0]["Empid"].ToString() + "",
                            new SqlParameter("@dateofbirth", dateOfBirth));

                    }
                    catch (Exception ex)
                    { 
                    }

                    // The phone number is stored only when it is longer than 8 characters;
                    // otherwise the column is left untouched.
                    if (TxtPhoneNo.Text.Length > 8)
                    {
                        ExecuteParameterized(
                            "Update Dbo.Mst_Employee  Set PhoneNo=@phoneno WHere Empid=" + lastEmpId.Rows[0]["Empid"].ToString() + "",
                            new SqlParameter("@phoneno", TxtPhoneNo.Text));
                    }

                  
                        // weektimezone
                        if (Txtvalidityend.Text != "" && Txtvaliditystart.Text != "" ||
                            Txtvaliditystart1.Text != "" && Txtvalidityend1.Text != "")
                        {
                            // Reached only when both Gregorian validity boxes, or both Persian
                            // ones, are filled; the four week time-zone values and the validity
                            // range are saved together.
                            string validityStart = "";
                            string validityEnd = "";

                            if (Session["language"] == "Persian")
                            {
                                // The Persian boxes are converted with the same yyyy?MM?dd
                                // positions as the other Persian dates. This conversion sits
                                // outside the try below, so bad text throws to the outer catch.
                                validityStart = Database.getEnglishDate(Txtvaliditystart1.Text.Substring(0, 4),
                                    Txtvaliditystart1.Text.Substring(5, 2),
                                    Txtvaliditystart1.Text.Substring(8, 2), "MM/dd/yyyy");
                                validityEnd = Database.getEnglishDate(Txtvalidityend1.Text.Substring(0, 4),
                                    Txtvalidityend1.Text.Substring(5, 2),
                                    Txtvalidityend1.Text.Substring(8, 2), "MM/dd/yyyy");
                            }
                            else
                            {
                                validityStart = Txtvaliditystart.Text.Substring(6, 4) + "/" + Txtvaliditystart.Text.Substring(3, 2) +
                                  "/" + Txtvaliditystart.Text.Substring(0, 2);

                                validityEnd = Txtvalidityend.Text.Substring(6, 4) + "/" + Txtvalidityend.Text.Substring(3, 2) +
                                  "/" + Txtvalidityend.Text.Substring(0, 2);
                            }
                            try
                            {
                                ExecuteParameterized(
                                    "update " +
                                    "   Mst_employee  " +
                                    " set  " +
                                    " weektimeZone=@weektimezone" +
                                    ",weektimeZone2=@weektimezone2" +
                                    ",weektimeZone3=@weektimezone3" +
                                    ",weektimeZone4=@weektimezone4" +
                                    "  ,Validitystart=@validitystart , " +
                                    "Validityend=@validityend where empid=" + lastEmpId.Rows[0]["Empid"].ToString() + "",
                                    new SqlParameter("@weektimezone", cboWeekZone.Text.Trim()),
                                    new SqlParameter("@weektimezone2", cboWeekZone2.Text.Trim()),
                                    new SqlParameter("@weektimezone3", cboWeekZone3.Text.Trim()),
                                    new SqlParameter("@weektimezone4", cboWeekZone4.Text.Trim()),
                                    new SqlParameter("@validitystart", validityStart.Trim()),
                                    new SqlParameter("@validityend", validityEnd.Trim()));

                            }
                            catch (Exception ex)
                            {
                            }
                        }
                        try
                        {
                            // Address, secondary card number and tour amount are saved together. A
                            // failure, such as a tour amount the column rejects, is swallowed and
                            // does not stop the save.
                            ExecuteParameterized("update " + 
                                "   Mst_employee   set  " +
                                " EAddress=@address" + 
                                ",cardno1=@cardno1,TourAmt=@touramt where empid=" + lastEmpId.Rows[0]["Empid"].ToString() + "",
                                new SqlParameter("@address", txtaddress.Text.Trim()),
                                new SqlParameter("@cardno1", txtpcardno.Text.Trim()),
                                new SqlParameter("@touramt", txtTourAmt.Text.Trim()));
                        }
                        catch (Exception ex)
                        {
                        }
                    
                        // Writes the photo bytes held since cmdUpLoad_Click. Success and failure
                        // both clear Database.Picdata, so a photo is written at most once.
                        SqlConnection con = new SqlConnection(HttpContext.Current.Session["con"].ToString());
                        try
                        {
                            SqlCommand cmd;
                            cmd = new SqlCommand("Update Dbo.Mst_Employee  Set ProfilePic =@img WHere Empid=" + lastEmpId.Rows[0]["Empid"].ToString() + "", con);
                            cmd.Parameters.AddWithValue("@img", Database.Picdata);
                            con.Open();
                            cmd.ExecuteNonQuery();
                            con.Close();
 
                            Database.Picdata = null;
                        }
                        catch (Exception ex)
                        {
                            con.Close();
                            Database.Picdata = null;
                            Session["Imagename"] = null;
                        }

                        // Generates the new employee's duty register for today only. The start and
                        // end are both today's date, and ToShortDateString with Parse removes the
                        // time of day.
                        AttendanceCalculation.GenerateDutyRegisterforMonth(Double.Parse(lastEmpId.Rows[0]["Empid"].ToString()),
                                                            DateTime.Parse(DateTime.Now.ToShortDateString()),
                                                            DateTime.Parse(DateTime.Now.ToShortDateString()),
                                                           HttpContext.Current.Session["con"].ToString());

                    
                }
            }
            catch (Exception ex)
            {
                // Any exception in the insert path, including failed number parsing, ends with a
                // generic message, and no notification flag is written.
                string script = "<script> alert('Message: Please check your input')</script>";
                Page.RegisterStartupScript("vv", script.ToString());
                return;
            }
        }
        else // update
        {
            // Converts the Persian resignation date to dd/MM/yyyy; if conversion fails the box is
            // cleared, which below marks the employee as active.
            if (Session["language"] == "Persian")
            {
                try
                {
                    txtreginnationdate.Text = Database.getEnglishDate(txtreginnationdate1.Text.Substring(0, 4),
                                         txtreginnationdate1.Text.Substring(5, 2),
                                         txtreginnationdate1.Text.Substring(8, 2), "dd/MM/yyyy");
                }
                catch (Exception ex)
                {
                    txtreginnationdate.Text = "";
                }
            }
             try
            {
                // Rejects the update when another employee, meaning a different EmpId, already
                // uses this card number or this employee code.
                DataTable duplicates = SelectParameterized(" select * from  mst_employee  Where (CardNo=@cardno" +
                   "  or  empcode=@empcode) and empid<>@empid ",
                   new SqlParameter("@cardno", Txtcardno.Text.Trim()),
                   new SqlParameter("@empcode", Txtpaycode.Text.Trim()),
                   new SqlParameter("@empid", empid));

                if (duplicates.Rows.Count > 0)
                {
                    string script = "<script> alert('Message: This Cardno OR Empcode Already Used')</script>";
                    Page.RegisterStartupScript("vv", script.ToString());
                    return;
                }

                // The update passes TxtDOJ.Text unconverted as the fourth argument and the
                // converted joinDate further on. The same int parses as in the insert apply.
                output = BusinessObject.Updatemst_employee(Txtempname.Text.ToString().Trim(),
                         txtfartherhusname.Text.ToString().Trim(), Txtpaycode.Text.ToString().Trim(), TxtDOJ.Text,
                     Txtcardno.Text.ToString().Trim(), int.Parse(cbocompnayname.SelectedValue.ToString()), int.Parse(cbodeptname.SelectedValue.ToString()),
                    int.Parse(cbodesignation.SelectedValue.ToString()), int.Parse(cbobranchname.SelectedValue.ToString()), int.Parse(cboofficetimepolicy.SelectedValue.ToString()),
                     joinDate, int.Parse(cboshiftname.SelectedValue.ToString().Trim()),cboshifttype.SelectedItem.Text.ToString().Trim(),
                    lblshiftorder.Text.Trim(), 1, ChkAutoshift.Checked, autoShiftIds.Trim(),
                     cboFWOff.SelectedItem.Text.ToString().Trim(), cboSWOtype.SelectedItem.Text.Trim(),
                    cboSWOff.SelectedItem.Text.Trim(), int.Parse(cbohalfdayshift.SelectedValue.ToString().Trim()),
                     strselected1.Trim(), Convert.ToInt32(ShiftRemainDays.Text), Convert.ToInt32(ShiftDays.Text.Trim()), shiftdatetostring.Trim(),
                    cboshiftname.SelectedItem.Text.Trim(), cbohalfdayshift.SelectedItem.Text.Trim(),
                     imgpath, empid, TxtEmailAddress.Text.Trim(), TxtLeaveOpeningBalance.Text.Trim());

                // to ImageByte
               
                    SqlConnection con = new SqlConnection(HttpContext.Current.Session["con"].ToString());
                    // The photo is written even when no new file was uploaded; whether or not the
                    // write succeeds, the pending photo and its session flag are cleared.
                    try
                    {
                        SqlCommand cmd;
                        cmd = new SqlCommand("Update Dbo.Mst_Employee  Set ProfilePic =@img WHere Empid=" + empid + "", con);
                        cmd.Parameters.AddWithValue("@img", Database.Picdata);

                        con.Open();
                        cmd.ExecuteNonQuery();
                        con.Close();
                        Database.Picdata = null;
                        Session["Imagename"] = null;
                    }
                    catch (Exception ex)
                    {
                        con.Close();
                        Database.Picdata = null;
                         Session["Imagename"] = null;
                       
                    }

                    //reginatiaon
              
                if (txtreginnationdate.Text.Length > 1)
                {
                    // A resignation date longer than one character is saved and the employee is
                    // marked inactive (active=0); otherwise the date is blanked and active is set
                    // back to 1.
                    ExecuteParameterized("update dbo.mst_employee " + 

                    " Set ReginDate=@regindate ,active=0 where  empid=" + empid + "",
                    new SqlParameter("@regindate", txtreginnationdate.Text.Trim()));

                }
                else
                {
                    Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "update dbo.mst_employee " + 

                        " Set ReginDate='' " + ",active=1 where  empid=" + empid + "");
                }

                try
                {
                    if (Session["language"] == "Persian")
                    {
                        txtDateofBirth.Text = Database.getEnglishDate(txtDateofBirth1.Text.Substring(0, 4),
                                         txtDateofBirth1.Text.Substring(5, 2),
                                         txtDateofBirth1.Text.Substring(8, 2), "dd/MM/yyyy");
                    }

                    string dateOfBirth = txtDateofBirth.Text.Substring(6, 4) + "/" + txtDateofBirth.Text.Substring(3, 2) + "/" + txtDateofBirth.Text.Substring(0, 2);
                      // Same birth-date rewrite as in the insert path; a bad or empty box leaves
                      // DateofBirth unchanged.
                      ExecuteParameterized(
                          "Update Dbo.Mst_Employee  Set DateofBirth=@dateofbirth WHere Empid=" + empid + "",
                          new SqlParameter("@dateofbirth", dateOfBirth));
                    
                }
                catch (Exception ex)
                {
                }

                // In the update path phone and tour amount are always written, with no length
                // check on the phone number, unlike the insert path.
                ExecuteParameterized("Update Dbo.Mst_Employee  Set PhoneNo=@phoneno" +
                                   ",TourAmt=@touramt WHere Empid=" + empid + "",
                                   new SqlParameter("@phoneno", TxtPhoneNo.Text),
                                   new SqlParameter("@touramt", txtTourAmt.Text.Trim()));
              

                // weektimezone
                if (Txtvalidityend.Text != "" && Txtvaliditystart.Text != "" ||
                            Txtvaliditystart1.Text != "" && Txtvalidityend1.Text != "")
                {
                    // Same validity and week time-zone save as in the insert path, but here the
                    // date conversion is inside the try, so bad Persian text is swallowed.
                    try
                    {

                      
                        string validityStart = "";
                        string validityEnd = "";

                        if (Session["language"] == "Persian")
                        {
                            validityStart = Database.getEnglishDate(Txtvaliditystart1.Text.Substring(0, 4),
                                Txtvaliditystart1.Text.Substring(5, 2),
                                Txtvaliditystart1.Text.Substring(8, 2), "MM/dd/yyyy");
                            validityEnd = Database.getEnglishDate(Txtvalidityend1.Text.Substring(0, 4),
                                Txtvalidityend1.Text.Substring(5, 2),
                                Txtvalidityend1.Text.Substring(8, 2), "MM/dd/yyyy");
                        }
                        else
                        {
                            validityStart = Txtvaliditystart.Text.Substring(6, 4) + "/" + Txtvaliditystart.Text.Substring(3, 2) +
                              "/" + Txtvaliditystart.Text.Substring(0, 2);

                            validityEnd = Txtvalidityend.Text.Substring(6, 4) + "/" + Txtvalidityend.Text.Substring(3, 2) +
                              "/" + Txtvalidityend.Text.Substring(0, 2);
                        }

                        ExecuteParameterized(
                            "update " +
                            "   Mst_employee  " +
                            " set  " +
                            " weektimeZone=@weektimezone" +
                            ",weektimeZone2=@weektimezone2" +
                            ",weektimeZone3=@weektimezone3" +
                            ",weektimeZone4=@weektimezone4" +
                            "  ,Validitystart=@validitystart" +
                            " , " +
                            "Validityend=@validityend where empid=" + empid + "",
                            new SqlParameter("@weektimezone", cboWeekZone.Text.Trim()),
                            new SqlParameter("@weektimezone2", cboWeekZone2.Text.Trim()),
                            new SqlParameter("@weektimezone3", cboWeekZone3.Text.Trim()),
                            new SqlParameter("@weektimezone4", cboWeekZone4.Text.Trim()),
                            new SqlParameter("@validitystart", validityStart.Trim()),
                            new SqlParameter("@validityend", validityEnd.Trim()));

                    }
                    catch (Exception ex)
                    {
                    }
                }
                try
                {
                    // Tour amount was saved above in this path, so only the address and secondary
                    // card number are written here.
                    ExecuteParameterized(" update   " +
                        "Mst_employee   " +
                        "set  " +
                        "EAddress=@address" + ",cardno1=@cardno1" +
                        " where empid=" + empid + "",
                        new SqlParameter("@address", txtaddress.Text.Trim()),
                        new SqlParameter("@cardno1", txtpcardno.Text.Trim()));
                   
                }
                catch (Exception ex)
                {
                }
                
            }
            catch (Exception ex)
            {
                // The update path's catch covers the duplicate check, the main update and the
                // unguarded phone update, so any of those failing shows this message.
                string script = "<script> alert('Message: Please check your input')</script>";
                Page.RegisterStartupScript("vv", script.ToString());
                
                System.Threading.Thread.Sleep(200);
                return;
            }
        }

        // The notification flag is written after either path, using empid, which after a
        // successful insert has been set to the new row's id.
        if (Chknotification.Checked == true)
        {
            string query = "Update mst_employee set adminnotification=1  where empid=" + empid + "";
            Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), query);
                
        }
        else
        {
            string query = "Update dbo.mst_employee set adminnotification=0  where empid=" + empid + "";
            Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), query);
        }



        // -1 and 9 are the codes returned by the business-object insert or update; any other value
        // counts as success and returns the user to the employee list.
        if (output == -1)
        {
            string script = "<script> alert('Message: This Record Alaready Exist')</script>";
            Page.RegisterStartupScript("vv", script.ToString());
            return;
        }
        else if (output == 9)
        {
            string script = "<script> alert('Message: Error In Executing Query')</script>";
            Page.RegisterStartupScript("vv", script.ToString());
            return;
        }
        else
        {
            string script = "<script> alert('Message: Your Record Successfully Saved')</script>";
            Page.RegisterStartupScript("vv", script.ToString());
            Response.Redirect("EmployeeList.aspx");
        }
    }

    protected void cboshifttype_SelectedIndexChanged(object sender, EventArgs e)
    {
        // A blank shift start date takes the join date, so both dates share the dd/MM/yyyy layout.
        if (txtshiftstartdate.Text.Length <= 0)
        {
            txtshiftstartdate.Text = TxtDOJ.Text;
        }

        // Fixed shows Panel2 and Rotational shows Panel1 (the roster editor); Ignore hides both.
        // Any other text leaves the panels unchanged.
        if (cboshifttype.SelectedItem.Text == "Fixed")
        {
            Panel1.Visible = false;
            Panel2.Visible = true;
        }
        else if (cboshifttype.SelectedItem.Text == "Rotational")
        {
            Panel1.Visible = true; Panel2.Visible = false;
        }
        else if (cboshifttype.SelectedItem.Text == "Ignore")
        {
            Panel1.Visible = false; Panel2.Visible = false;
        }
    }

    protected void cboshiftname_SelectedIndexChanged(object sender, EventArgs e)
    {
        { 
            try
            {

            // Reads the shift's default off-day settings by its code, which is the dropdown's
            // display text, and copies them into the off-day controls with the same mappings
            // Page_Load uses for a stored employee.
            DataTable shift = SelectParameterized(
                 "Select FirstOffDay,SecondOffDaytype,SecondOffDay,HalfDayShiftID,SecondWeekOffDays from Mst_shift where shiftcode=@shiftcode ",
                 new SqlParameter("@shiftcode", cboshiftname.SelectedItem.Text.Trim()));
            if (shift.Rows.Count > 0)
            {
                cboFWOff.SelectedIndex = cboFWOff.Items.IndexOf(cboFWOff.Items.FindByText(shift.Rows[0]["FirstOffDay"].ToString().Trim()));
                if (shift.Rows[0]["SecondOffDayType"].ToString().Trim() == "None")
                {
                    cboSWOtype.SelectedValue = "1";
                }
                if (shift.Rows[0]["SecondOffDayType"].ToString().Trim() == "Half")
                {
                    cboSWOtype.SelectedValue = "2";
                }
                if (shift.Rows[0]["SecondOffDayType"].ToString().Trim() == "Full")
                {
                    cboSWOtype.SelectedValue = "3";
                }
                cbohalfdayshift.SelectedValue = shift.Rows[0]["HalfDayShiftId"].ToString();
                if (shift.Rows[0]["SecondOffDay"].ToString().Trim() == "Sunday")
                {
                    cboSWOff.SelectedValue = "1";

                }
                if (shift.Rows[0]["SecondOffDay"].ToString().Trim() == "Monday")
                {
                    cboSWOff.SelectedValue = "2";
                }
                if (shift.Rows[0]["SecondOffDay"].ToString().Trim() == "Tuesday")
                {
                    cboSWOff.SelectedValue = "3";
                }
                if (shift.Rows[0]["SecondOffDay"].ToString().Trim() == "Wednesday")
                {
                    cboSWOff.SelectedValue = "4";
                }
                if (shift.Rows[0]["SecondOffDay"].ToString().Trim() == "Thursday")
                {
                    cboSWOff.SelectedValue = "5";
                }
                if (shift.Rows[0]["SecondOffDay"].ToString().Trim() == "Friday")
                {
                    cboSWOff.SelectedValue = "6";
                }
                if (shift.Rows[0]["SecondOffDay"].ToString().Trim() == "Saturday")
                {
                    // Index 6 is the Saturday row, the seventh entry with DayId 7.
                    cboSWOff.SelectedIndex = 6;
                }
                if (shift.Rows[0]["SecondOffDay"].ToString().Trim() == "None")
                {
                    cboSWOff.SelectedValue = "8";
                }

            }
            string[] secondWeekOffs = null;
            // Ticks the week checkboxes listed in the shift's SecondWeekOffDays. Boxes already
            // checked stay checked, since this code only sets boxes and never clears them.
            if (!shift.Rows[0]["SecondWeekOffDays"].ToString().Trim().Equals(""))
            {
                secondWeekOffs = shift.Rows[0]["SecondWeekOffDays"].ToString().Trim().Trim().Split(',');
                for (int i = 0; i <= secondWeekOffs.Length - 1; i++)
                {
                    try
                    {
                        switch (int.Parse(secondWeekOffs[i].ToString()))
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
                    catch (Exception ex) { }
                }
            }
        }
            catch (Exception ex)
            {
            }
        }
    }
    protected void ChkAutoshift_CheckedChanged(object sender, EventArgs e)
    {
        // Checking the box enables the list and selects every shift, and unchecking disables the
        // list and clears every shift, so saving without auto-shift stores an empty id list.
        if (ChkAutoshift.Checked)
        {
            ChkAutoshift1.Enabled = true;
            foreach (ListItem item in ChkAutoshift1.Items)
            {
                item.Selected = true;
            }
        }
        else
        {
            ChkAutoshift1.Enabled = false;
            foreach (ListItem item in ChkAutoshift1.Items)
            {
                item.Selected = false;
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
        string shiftOrder = "";
        // Appends the chosen shift's code plus a comma. For example, adding G then N to an empty
        // roster gives "G,N,".
        shiftOrder = lblshiftorder.Text.ToString() + cboAddpatern.SelectedItem.Text.ToString() + ",";
        lblshiftorder.Text = shiftOrder.ToString();

    }
    protected void btnremove_Click(object sender, EventArgs e)
    {
        string shiftOrder;
        shiftOrder = lblshiftorder.Text.ToString();
        string removedShift = cboRemovepat.SelectedItem.Text.ToString() + ",";
        // Replace removes every occurrence of the code followed by its comma. For example,
        // removing G from "G,N,G," leaves "N,".
        lblshiftorder.Text = shiftOrder.Replace(removedShift, "");


    }
    protected void cmdcancel_Click(object sender, EventArgs e)
    {
        // Clears the pending-photo flag so the next load of the form does not show the abandoned
        // upload.
        Session["Imagename"] = null;
        Response.Redirect("EmployeeList.aspx");
    }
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
    protected void cboSWOtype_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Value "2" is the Half second-off type, the only type that uses a half-day shift, so the
        // dropdown and its label are shown only then.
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
    protected void cbocompnayname_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Rebinds branches to every branch of the selected company by column name; this list is
        // not limited by Branch_per as the Page_Load list is.
        DataTable dtbranch = Database.ExecuteTextDataTable(
            HttpContext.Current.Session["con"].ToString()
            , "Select * from  Mst_Branch where CompanyId=" +
            cbocompnayname.SelectedValue + "");
        cbobranchname.DataSource = dtbranch;
        cbobranchname.DataTextField = dtbranch.Columns["Branch_Name"].ToString();
        cbobranchname.DataValueField = dtbranch.Columns["BranchId"].ToString();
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
    protected void cmdUpLoad_Click(object sender, EventArgs e)
    {

        // Does nothing when no file was chosen, leaving any earlier Database.Picdata in place for
        // the save.
        if (myfile.HasFile) //Check selected file exist or not
        {
            try
            {
                string extension = Path.GetExtension(Path.GetFileName(myfile.PostedFile.FileName));
                // Only these extensions, in all-lowercase or all-uppercase spelling, are accepted;
                // the check uses the file name only and does not read the file contents.
                if (extension == ".png" || extension == ".jpg" || extension == ".jpeg" || extension == ".PNG" || extension == ".JPG" || extension == ".JPEG" || extension== ".gif" || extension == ".GIF")
                {
                    Stream imgstream = myfile.PostedFile.InputStream;

                    // Reads the whole upload into memory. The bytes go to the shared
                    // Database.Picdata for cmdsave_Click to store, and a copy is shown in output1
                    // as a preview.
                    Byte[] data = (new BinaryReader(imgstream)).ReadBytes((int)imgstream.Length); //convert into binary data
                    Database.Picdata = data;
                    string image = Convert.ToBase64String(data, 0, data.Length);
                    output1.ImageUrl = "data:image/jpeg;base64," + image; //display to image control
                }
                else
                {
                    Response.Write("<script>alert('unsupported format of photo file');</script>");
                }               
           
            }
            catch (Exception ex)
            {
                // Read or conversion errors are shown to the user in an alert; Picdata keeps
                // whatever it held before.
                Response.Write("<script>alert('" + ex.Message + "');</script>");
            }
        }
    }
    protected void Txtempname_TextChanged(object sender, EventArgs e)
    {

    }
    protected void RdDaily_CheckedChanged(object sender, EventArgs e)
    {
        // Each rotation radio writes its period length in days to ShiftDays, and save sends that
        // value as the CDays count.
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
    protected void deleteImg_Click(object sender, ImageClickEventArgs e)
    {
        // The photo is deleted only for an existing employee (RowId greater than 0); the page then
        // shows the default profile icon in its place.
        int EmpId = Convert.ToInt32(Request.QueryString["RowId"].ToString());
        if (EmpId > 0)
        {
            Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), " update   Mst_Employee set  ProfilePic=null  where EmpId=" + EmpId + "");
            output.Src = "~/images/profile-icon.png";
            string script = "<script> alert('Message: Employee Profile Image Deleted')</script>";
            Page.RegisterStartupScript("vv", script.ToString());
            return;
        }
    }

    /// <summary>
    /// Opens a new connection from Session["con"] for each call. The using blocks close and dispose
    /// the connection and command even when execution throws, and the exception still reaches the
    /// caller.
    /// </summary>
    private static void ExecuteParameterized(string sql, params SqlParameter[] parameters)
    {
        using (SqlConnection con = new SqlConnection(HttpContext.Current.Session["con"].ToString()))
        using (SqlCommand cmd = new SqlCommand(sql, con))
        {
            cmd.Parameters.AddRange(parameters);
            con.Open();
            cmd.ExecuteNonQuery();
        }
    }

    /// <summary>
    /// Fills and returns a new DataTable through SqlDataAdapter, which opens and closes the
    /// connection itself; a query with no matches returns an empty table rather than null.
    /// </summary>
    private static DataTable SelectParameterized(string sql, params SqlParameter[] parameters)
    {
        DataTable table = new DataTable();
        using (SqlConnection con = new SqlConnection(HttpContext.Current.Session["con"].ToString()))
        using (SqlCommand cmd = new SqlCommand(sql, con))
        using (SqlDataAdapter adapter = new SqlDataAdapter(cmd))
        {
            cmd.Parameters.AddRange(parameters);
            adapter.Fill(table);
        }
        return table;
    }
}
