/*
 * Builds a Web Forms page that changes shift and attendance settings for many employees at once.
 * On the first request, Page_Load fills cascading company, branch, department, designation and
 * employee check lists, limited by the permission ID lists held in session, and fills the shift
 * and off-day dropdowns. Postback handlers rebuild the lower lists from the checked items of the
 * higher ones, sharing the fields qry1 to qry4 as SQL fragments. The action buttons join the
 * chosen employee IDs with "|" and call TelreVo.BusinessObject.InsertEmpId. They then select the
 * employees listed in dbo.Temp_empid and update those Mst_Employee rows, so that call must come
 * first. cmdShowReport_Click instead applies one shift code over a date range to each employee
 * through UpdateShiftDateRange.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.OleDb;
using System.Configuration;
using System.Data;
using Aspose.Excel;
using System.IO;
using System.Net.Mail;

public partial class AssineBatchShift : System.Web.UI.Page
{
    /// <summary>
    /// SQL fragments rebuilt from the current check list selections by Page_Load and the fill
    /// methods; the action handlers reuse qry4 for the pipe-joined employee IDs. A new page
    /// instance is made for every request, so these hold nothing between postbacks.
    /// </summary>
    public string qry1;
    public string qry2;
    public string qry3;
    public string qry4 = "";


    /// <summary>
    /// Static, so one value is shared by every request and user in the application domain;
    /// Page_Load resets both to zero on each first load.
    /// </summary>
    public static TimeSpan totaltime;
    public static TimeSpan totaltime1;




    /// <summary>
    /// Binds every list and dropdown once, on the first request only, then checks rights and
    /// redirects a request without a user id.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {


        // Disables response caching, so browser navigation asks the server again instead of
        // replaying a stale form.
        Response.Cache.SetCacheability(HttpCacheability.NoCache);





        // On postbacks the lists and their selections come back from view state; binding them
        // again here would replace the items and lose what the user checked.
        if (!IsPostBack)
        {


            // Database.menutype "H" gives the form the full-width container class; any other value
            // gives the fixed-width one.
            if (Database.menutype == "H")
            {
                changeshift.Attributes.Add("class", "container-fluid");


            }
            else
            {
                changeshift.Attributes.Add("class", "container");

            }
            // The session language names an XML file under App_Data. Row 0 of its "Changeshift"
            // table holds one column per label or button, named after the control it fills.
            if (Session["language"] != null)
            {
                string selectedValue = Session["language"].ToString().Trim();
                System.Xml.XmlTextReader reader = new System.Xml.XmlTextReader(Server.MapPath("~/App_Data/" + selectedValue + ".xml"));
                DataSet dataSet = new DataSet();
                dataSet.ReadXml(reader);
                reader.Close();
                // Labels are replaced only when the file has at least one table; otherwise the
                // markup's own text stays.
                if (dataSet.Tables.Count != 0)
                {
                    lblChangeShift.Text = dataSet.Tables["Changeshift"].Rows[0]["lblChangeShift"].ToString();
                    lblSelectDate.Text = dataSet.Tables["Changeshift"].Rows[0]["lblSelectDate"].ToString();
                    lblFromDate.Text = dataSet.Tables["Changeshift"].Rows[0]["lblFromDate"].ToString();
                    lblToDate.Text = dataSet.Tables["Changeshift"].Rows[0]["lblToDate"].ToString();
                    Label1.Text = dataSet.Tables["Changeshift"].Rows[0]["Label1"].ToString();
                    lblSelectionBy.Text = dataSet.Tables["Changeshift"].Rows[0]["lblSelectionBy"].ToString();
                    lblselectionSelectAllDeSelectAll.Text = dataSet.Tables["Changeshift"].Rows[0]["lblselectionSelectAllDeSelectAll"].ToString();
                    lblshiftSelectAllDeSelectAll.Text = dataSet.Tables["Changeshift"].Rows[0]["lblshiftSelectAllDeSelectAll"].ToString();
                    lblDepartSelectAllDeSelectAll.Text = dataSet.Tables["Changeshift"].Rows[0]["lblDepartSelectAllDeSelectAll"].ToString();
                    lblDesignationSelectAllDeSelectAll.Text = dataSet.Tables["Changeshift"].Rows[0]["lblDesignationSelectAllDeSelectAll"].ToString();
                    lblEmployeeSelectAllDeSelectAll.Text = dataSet.Tables["Changeshift"].Rows[0]["lblEmployeeSelectAllDeSelectAll"].ToString();
                    lblAllCompany.Text = dataSet.Tables["Changeshift"].Rows[0]["lblAllCompany"].ToString();
                    lblFewCompany.Text = dataSet.Tables["Changeshift"].Rows[0]["lblFewCompany"].ToString();
                    lblAllBranch.Text = dataSet.Tables["Changeshift"].Rows[0]["lblAllBranch"].ToString();
                    lblFewBranch.Text = dataSet.Tables["Changeshift"].Rows[0]["lblFewBranch"].ToString();
                    lblAllDepartment.Text = dataSet.Tables["Changeshift"].Rows[0]["lblAllDepartment"].ToString();
                    lblFewDepartment.Text = dataSet.Tables["Changeshift"].Rows[0]["lblFewDepartment"].ToString();
                    lblAllDesignation.Text = dataSet.Tables["Changeshift"].Rows[0]["lblAllDesignation"].ToString();
                    lblFewDesignation.Text = dataSet.Tables["Changeshift"].Rows[0]["lblFewDesignation"].ToString();
                    lblAllemployee.Text = dataSet.Tables["Changeshift"].Rows[0]["lblAllemployee"].ToString();
                    lblFewEmployee.Text = dataSet.Tables["Changeshift"].Rows[0]["lblFewEmployee"].ToString();
                    cmdShowReport.Text = dataSet.Tables["Changeshift"].Rows[0]["cmdShowReport"].ToString();
                    btnClose.Text = dataSet.Tables["Changeshift"].Rows[0]["btnClose"].ToString();
                }
            }
            // for explict companywise autr load fileter.


            string companyIds = "";
            // Company_per is the session's comma-separated list of permitted company IDs. It is
            // pasted straight into IN(...), so it must contain only numbers and commas; when it is
            // empty the company dropdown stays unbound.
            if (Session["Company_per"].ToString().Length > 0)
            {
                companyIds = Session["Company_per"].ToString();






                DataTable companyTable = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(),
                   " SELECT CompanyId,CompanyName  FROM [Mst_Company]  where companyId in(" + companyIds + ") Order by [CompanyId] ");

             

                this.cbocompnayname.DataSource = companyTable;
                this.cbocompnayname.DataValueField = companyTable.Columns[0].ToString();
                this.cbocompnayname.DataTextField = companyTable.Columns[1].ToString();
                this.cbocompnayname.DataBind();

            }


            // for explict Department wise autr load fileter.
            string deptIds = "0";
            // A missing Department_per is stored back as "0", because later queries read
            // Session["Department_per"] directly and need a valid list.
            if (Session["Department_per"] != null)
            {
                deptIds = Session["Department_per"].ToString();
                if (deptIds.Length == 0)
                    deptIds = "0";
            }
            else
                Session["Department_per"] = "0";

            DataTable departmentTable = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(),
                "SELECT [DeptId],[Dept_Name],[Dept_Description]  FROM [Mst_Department]  where deptid in(" + deptIds + ") Order by [Dept_Name]");
            this.cbodeptname.DataSource = departmentTable;
            this.cbodeptname.DataValueField = departmentTable.Columns[0].ToString();
            this.cbodeptname.DataTextField = departmentTable.Columns[1].ToString();
            this.cbodeptname.DataBind();

            // The single-branch dropdown, like the Chkshiftlist filter, shows only the branches in
            // the session's Branch_per list.
            DataTable branchTable = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select Distinct Branchid,Branch_Name from Mst_Branch where BranchId in(" + Session["Branch_per"].ToString() + ") order By Branchid ");
            this.cbobranchname.DataSource = branchTable;
            this.cbobranchname.DataValueField = branchTable.Columns[0].ToString();
            this.cbobranchname.DataTextField = branchTable.Columns[1].ToString();
            this.cbobranchname.DataBind();


            // Column 0 of each BusinessObject list is used as the item value and column 1 as the
            // display text. Btnupdate_Click1 parses these values as integers, so column 0 must be
            // numeric.
            DataTable dataTableDesignation = TelreVo.BusinessObject.SelectMst_DesignationList();
            this.cbodesignation.DataSource = dataTableDesignation;
            this.cbodesignation.DataValueField = dataTableDesignation.Columns[0].ToString();
            this.cbodesignation.DataTextField = dataTableDesignation.Columns[1].ToString();
            this.cbodesignation.DataBind();

            DataTable officeTimeTable = TelreVo.BusinessObject.SelectMst_EmpOfficeTimeList();
            this.cboofficetimepolicy.DataSource = officeTimeTable;
            this.cboofficetimepolicy.DataValueField = officeTimeTable.Columns[0].ToString();
            this.cboofficetimepolicy.DataTextField = officeTimeTable.Columns[1].ToString();
            this.cboofficetimepolicy.DataBind();

            DataTable shiftTable = TelreVo.BusinessObject.SelectMst_ShiftList();
            this.cboshiftname.DataSource = shiftTable;
            this.cboshiftname.DataValueField = shiftTable.Columns[0].ToString();
            this.cboshiftname.DataTextField = shiftTable.Columns[1].ToString();
            this.cboshiftname.DataBind();

            // The literal row with ShiftId 0 and code 'None' gives a "no half-day shift" choice.
            // Its value 0 is what Btnupdate_Click1 stores as HalfDayShiftId, and what
            // cboshiftname_SelectedIndexChanged selects back.
            DataTable halfDayShiftTable = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "  select 0 as ShiftId, 'None' as ShiftCode  union all   SELECT  [ShiftId],[ShiftCode]  FROM [Mst_Shift]  Order by ShiftId   ");
            this.cbohalfdayshift.DataSource = halfDayShiftTable;
            this.cbohalfdayshift.DataValueField = halfDayShiftTable.Columns[0].ToString();
            this.cbohalfdayshift.DataTextField = halfDayShiftTable.Columns[1].ToString();
            this.cbohalfdayshift.DataBind();

            DataTable secondOffTypeTable = TelreVo.BusinessObject.Select_IIWOtypeList();
            this.cboSWOtype.DataSource = secondOffTypeTable;
            this.cboSWOtype.DataValueField = secondOffTypeTable.Columns[0].ToString();
            this.cboSWOtype.DataTextField = secondOffTypeTable.Columns[1].ToString();
            this.cboSWOtype.DataBind();

            // Day IDs run from 1 for Sunday to 7 for Saturday, plus 8 for None. The None row comes
            // from "top 1 ... from Mst_user", so it appears only when Mst_user has at least one
            // row.
            DataTable firstOffDayTable = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select 1 as DayId, 'Sunday' as DayName union all select 2 as DayId, 'Monday' as DayName union all select 3 as DayId, 'Tuesday' as DayName union all select 4 as DayId, 'Wednesday' as DayName union all select 5 as DayId, 'Thursday' as DayName union all select 6 as DayId, 'Friday' as DayName union all select 7 as DayId, 'Saturday' as DayName union all select top 1  8 as DayId, 'None' as DayName from Mst_user ");



            this.cboFWOff.DataSource = firstOffDayTable;
            this.cboFWOff.DataValueField = firstOffDayTable.Columns[0].ToString();
            this.cboFWOff.DataTextField = firstOffDayTable.Columns[1].ToString();
            this.cboFWOff.DataBind();


            // Same day table as the first off day. cboshiftname_SelectedIndexChanged maps the
            // SecondOffDay names onto these values 1 to 8.
            DataTable secondOffDayTable = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select 1 as DayId, 'Sunday' as DayName union all select 2 as DayId, 'Monday' as DayName union all select 3 as DayId, 'Tuesday' as DayName union all select 4 as DayId, 'Wednesday' as DayName union all select 5 as DayId, 'Thursday' as DayName union all select 6 as DayId, 'Friday' as DayName union all select 7 as DayId, 'Saturday' as DayName union all select  top 1 8 as DayId, 'None' as DayName from Mst_user ");


            this.cboSWOff.DataSource = secondOffDayTable;
            this.cboSWOff.DataValueField = secondOffDayTable.Columns[0].ToString();
            this.cboSWOff.DataTextField = secondOffDayTable.Columns[1].ToString();
            this.cboSWOff.DataBind();

            // The auto-shift choices are every shift. Btnupdate_Click1 joins the selected values
            // with commas into Auto_Shifts.
            DataTable autoShiftTable = TelreVo.BusinessObject.SelectMst_ShiftList();
            this.ChkAutoshift1.DataSource = autoShiftTable;
            this.ChkAutoshift1.DataTextField = autoShiftTable.Columns[1].ToString();
            this.ChkAutoshift1.DataValueField = autoShiftTable.Columns[0].ToString();
            this.ChkAutoshift1.DataBind();



            // Both static totals go back to zero on every fresh load of the page by any user.
            totaltime = TimeSpan.Parse("00:00:00");
            totaltime1 = TimeSpan.Parse("00:00:00");

            Aspose.Excel.License license = new Aspose.Excel.License();
            license.SetLicense((Stream)null);




            // Both date boxes first get today's date as dd/MM/yyyy. The from-date is then
            // overwritten with day 01 of the same month, so the default range runs from the first
            // of the month to today. cmdShowReport_Click later slices these strings by position.
            txttodate.Text = (txtdate.Text = DateTime.Now.ToString("dd/MM/yyyy"));
            txtdate.Text = (DateTime.Now.ToString("01/MM/yyyy"));


            // Runs before the user id check; CheckRights itself returns without redirecting when
            // there is no uid, so the redirect below handles that case.
            CheckRights();
            if (this.Session["uid"] == null)
                Response.Redirect("Default.aspx");

            // A '--Select--' row goes first, and only when mst_shift has rows. Only DataTextField
            // is set, so each item's value equals its shift code, and that code is what
            // Cboshift1.Text gives cmdShowReport_Click.
            DataTable shiftCodeTable = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(),
                "" +
                " select top 1 '--Select--' as ShiftCode from dbo.mst_shift " +
                " Union All " +
                " select ShiftCode from dbo.mst_shift ");
            Cboshift1.DataSource = shiftCodeTable;
            Cboshift1.DataTextField = "ShiftCode";
            Cboshift1.DataBind();


            // for explict companywise autr load fileter.
            if (Session["Company_per"].ToString().Length > 0)
            {
                companyIds = Session["Company_per"].ToString();


                DataTable companyListTable = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(),
                    "Select Distinct CompanyId,Companyname from dbo.Mst_Company where   CompanyId in(" + companyIds + ")  order By CompanyId ");
                this.chkcompanylist.DataSource = companyListTable;
                this.chkcompanylist.DataTextField = companyListTable.Columns[1].ToString();
                this.chkcompanylist.DataValueField = companyListTable.Columns[0].ToString();
                this.chkcompanylist.DataBind();
            }

            // for explict Branch  wise autr load fileter.

            string branchIds = "";

            // Defaults a missing or empty Branch_per to "0" and stores it back, so that IN(...)
            // below always receives a list.
            if (Session["Branch_per"] != null)
            {
                branchIds = Session["Branch_per"].ToString();
                if (branchIds.Length == 0)
                    branchIds = "0";
            }
            else
            {
                Session["Branch_per"] = "0";

                branchIds = "0";
            }



            // The add-pattern and remove-pattern dropdowns share one shift table. btnadd_Click and
            // btnremove_Click work on the item text, not the value.
            DataTable patternTable = TelreVo.BusinessObject.SelectMst_ShiftList();
            this.cboAddpatern.DataSource = patternTable;
            this.cboAddpatern.DataValueField = patternTable.Columns[0].ToString();
            this.cboAddpatern.DataTextField = patternTable.Columns[1].ToString();
            this.cboAddpatern.DataBind();

            this.cboRemovepat.DataSource = patternTable;
            this.cboRemovepat.DataValueField = patternTable.Columns[0].ToString();
            this.cboRemovepat.DataTextField = patternTable.Columns[1].ToString();
            this.cboRemovepat.DataBind();

            // Chkshiftlist is filled with branches, not shifts; every later branch filter reads
            // its items.
            string selectCommandText = "Select  BranchId,Branch_name from   dbo.Mst_Branch where BranchId in(" + branchIds + ") Order By  Branch_Name ";
            DataTable branchListTable = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), selectCommandText);
            this.Chkshiftlist.DataSource = branchListTable;
            this.Chkshiftlist.DataTextField = branchListTable.Columns[1].ToString();
            this.Chkshiftlist.DataValueField = branchListTable.Columns[0].ToString();
            this.Chkshiftlist.DataBind();

            // Lists only permitted departments that have at least one employee in a permitted
            // branch.
            DataTable departmentListTable = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(),
                "Select Distinct * from dbo.mst_Department  where Deptid in(Select Distinct DeptID  from dbo.mst_employee " +
                  "Where " + "  BranchId in(" + branchIds + "))  and  Deptid in(" + Session["Department_per"].ToString() + ")   order by Dept_Name");
            this.chkdepartmentlist.DataSource = departmentListTable;
            this.chkdepartmentlist.DataTextField = departmentListTable.Columns[1].ToString();
            this.chkdepartmentlist.DataValueField = departmentListTable.Columns[0].ToString();
            this.chkdepartmentlist.DataBind();

            DataTable designationListTable = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select Distinct * from dbo.mst_designation  order by Desig_name");

            this.ChkDesignationList.DataSource = designationListTable;
            this.ChkDesignationList.DataTextField = designationListTable.Columns[1].ToString();
            this.ChkDesignationList.DataValueField = designationListTable.Columns[0].ToString();
            this.ChkDesignationList.DataBind();

            // These fragments follow the radio buttons' initial state from markup, because no user
            // choice exists yet on the first load.
            qry1 = "";
            qry2 = "";
            qry3 = "";
            if (this.optFewEmployee.Checked)
                this.chkemployeelist.Enabled = true;
            if (this.optAllemployee.Checked)
            {
                this.chkemployeelist.Enabled = false;
            }
            if (this.FewCompany.Checked)
            {
                // The fragment has no leading "and" here, because the employee query below already
                // ends its branch clause with " and ".
                qry1 = "companyid in(";
                foreach (ListItem listItem in this.chkcompanylist.Items)
                {
                    if (listItem.Selected)
                        qry1 = qry1 + listItem.Value + ",";
                }
                qry1 = qry1.Remove(qry1.Length - 1);
                qry1 += ")";
            }
            else
                qry1 = "";
            if (this.Allshift1.Checked)
            {
                qry2 = "and BranchID in(";
                foreach (ListItem listItem in this.Chkshiftlist.Items)
                {
                    if (listItem.Selected)
                        qry2 = qry2 + listItem.Value + ",";
                }
                qry2 = qry2.Remove(qry2.Length - 1);
                qry2 += ")";
            }
            else
                qry2 = "";
            if (this.optfewDesignation.Checked)
            {
                qry3 = "and deptid in(";
                foreach (ListItem listItem in this.chkdepartmentlist.Items)
                {
                    if (listItem.Selected)
                        qry3 = qry3 + listItem.Value + ",";
                }
                qry3 = qry3.Remove(qry3.Length - 1);
                qry3 += ")";
            }
            else
                qry3 = "";
            qry4 = "";
            // With no company, branch or department fragment, "empid=empid" gives the dangling "
            // and " a predicate that is always true. For example, the WHERE then ends "branchid
            // in(1,2) and empid=empid and Deptid in(...)".
            if (qry1.Length == 0 && qry2.Length == 0 && qry3.Length == 0)
                qry4 = "empid=empid ";
            // Any failure while loading employees is swallowed, and chkemployeelist is left
            // unbound.
            try
            {




                // for explict Branch  wise autr load fileter.

                branchIds = "";

                // Branch_per is read again; an empty value becomes "0" so that the IN list is
                // never empty.
                if (Session["Branch_per"] != null)
                {
                    branchIds = Session["Branch_per"].ToString();
                    if (branchIds.Length == 0)
                        branchIds = "0";
                }
                else
                {
                    Session["Branch_per"] = "0";
                }




                // An employee is kept when ReginDate + 45 days is today or later, so anyone whose
                // ReginDate falls within the last 45 days stays. For example, a ReginDate 10 days
                // ago is kept and one 50 days ago is dropped. A ReginDate of 8 characters or fewer
                // falls back to today + 45, which always passes. The display text is the
                // lowercased name with the code in parentheses, such as "abc(E01)".
                DataTable employeeTable = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(),
                    "" +
                    "Select empid,LOWER(empname) +'('+Empcode +')'   as Empname  from dbo.mst_employee where " +
                        "  (case when   len(ReginDate)>8 then  DATEADD(DAY , 45, cast (ReginDate as datetime)) else DATEADD(DAY , 45, cast ( GETDATE() as datetime)) end ) >=GETDATE()    " +
                        " and branchid in(" + branchIds + ") and " + qry1 + qry2 + qry3 + qry4 + " and  Deptid in(" + Session["Department_per"].ToString() + ")  Order By Empname");
                this.chkemployeelist.DataSource = employeeTable;
                this.chkemployeelist.DataTextField = employeeTable.Columns[1].ToString();
                this.chkemployeelist.DataValueField = employeeTable.Columns[0].ToString();
                this.chkemployeelist.DataBind();
            }
            catch (Exception ex)
            {

            }




        }








    }




    protected void cboSWOtype_SelectedIndexChanged1(object sender, EventArgs e)
    {

    }

    /// <summary>
    /// Each rotation radio sets ShiftDays, which Btnupdate_Click1 writes as CDays: 1 for daily, 7
    /// for weekly, 15 for twice monthly, 30 for monthly.
    /// </summary>
    protected void RdDaily_CheckedChanged(object sender, EventArgs e)
    {
        this.ShiftDays.Text = "1";

    }


    protected void RdWeekly_CheckedChanged(object sender, EventArgs e)
    {
        this.ShiftDays.Text = "7";
    }

    protected void RdBreakMonthly_CheckedChanged(object sender, EventArgs e)
    {
        this.ShiftDays.Text = "15";
    }

    protected void RdMonthly_CheckedChanged(object sender, EventArgs e)
    {
        this.ShiftDays.Text = "30";

    }

    /// <summary>
    /// Removes every occurrence of "code," from the pattern text. For example, "A,B,A," with A
    /// removed becomes "B,".
    /// </summary>
    protected void btnremove_Click(object sender, EventArgs e)
    {
        string pattern = this.cboRemovepat.SelectedItem.Text.ToString() + ",";
        this.lblshiftorder.Text = this.lblshiftorder.Text.Replace(pattern, "");
    }

    /// <summary>
    /// Turning auto-shift on enables the shift list and checks all of its shifts; turning it off
    /// disables the list and unchecks them all.
    /// </summary>
    protected void ChkAutoshift_CheckedChanged(object sender, EventArgs e)
    {
        if (this.ChkAutoshift.Checked)
        {
            this.ChkAutoshift1.Enabled = true;
            foreach (ListItem listItem in this.ChkAutoshift1.Items)
                listItem.Selected = true;

        }
        else
        {
            this.ChkAutoshift1.Enabled = false;
            foreach (ListItem listItem in this.ChkAutoshift1.Items)
                listItem.Selected = false;

        }

    }

    /// <summary>
    /// Appends the chosen shift code and a comma to the pattern. Starting from empty, adding G and
    /// then N gives "G,N,", which Btnupdate_Click1 saves as ShiftPatternId.
    /// </summary>
    protected void btnadd_Click(object sender, EventArgs e)
    {
        string pattern = "";
        pattern = this.lblshiftorder.Text.ToString() + this.cboAddpatern.SelectedItem.Text.ToString() + ",";
        this.lblshiftorder.Text = pattern;
    }




    protected void cboSWOff_SelectedIndexChanged1(object sender, EventArgs e)
    {

    }




    protected void cbohalfdayshift_SelectedIndexChanged(object sender, EventArgs e)
    {

    }

    protected void cboFWOff_SelectedIndexChanged1(object sender, EventArgs e)
    {
    }






    /// <summary>
    /// Each "all" radio that is checked selects every item of its list; the employee list is
    /// selected only when optAllemployee is checked.
    /// </summary>
    private void checkall()
    {
        if (this.SelectAllCommany.Checked)
        {
            foreach (ListItem listItem in this.chkcompanylist.Items)
                listItem.Selected = true;
        }
        if (this.Allshift.Checked)
        {
            foreach (ListItem listItem in this.Chkshiftlist.Items)
                listItem.Selected = true;
        }
        if (this.AllDesignation.Checked)
        {
            foreach (ListItem listItem in this.chkdepartmentlist.Items)
                listItem.Selected = true;
        }
        if (this.RadioButton1.Checked)
        {
            foreach (ListItem listItem in this.ChkDesignationList.Items)
                listItem.Selected = true;
        }
        if (!this.optAllemployee.Checked)
            return;
        foreach (ListItem listItem in this.chkemployeelist.Items)
            listItem.Selected = true;
    }

    /// <summary>
    /// Loads the off-day defaults stored on Mst_shift for the chosen shift code. Quotes in the code
    /// are doubled so that the SQL literal stays closed.
    /// </summary>
    protected void cboshiftname_SelectedIndexChanged(object sender, EventArgs e)
    {
        try
        {
            DataTable shiftTable = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select FirstOffDay,SecondOffDaytype,SecondOffDay,HalfDayShiftID,SecondWeekOffDays from Mst_shift where shiftcode='" + this.cboshiftname.SelectedItem.Text.Trim().Replace("'", "''") + "' ");
            if (shiftTable.Rows.Count > 0)
            {
                // The first off day is matched by its day name against the text of the cboFWOff
                // items.
                this.cboFWOff.SelectedIndex = this.cboFWOff.Items.IndexOf(this.cboFWOff.Items.FindByText(shiftTable.Rows[0]["FirstOffDay"].ToString().Trim()));
                // The type names None, Half and Full map to values 1, 2 and 3, which must match
                // the values bound from Select_IIWOtypeList.
                if (shiftTable.Rows[0]["SecondOffDayType"].ToString().Trim() == "None")
                    this.cboSWOtype.SelectedValue = "1";
                if (shiftTable.Rows[0]["SecondOffDayType"].ToString().Trim() == "Half")
                    this.cboSWOtype.SelectedValue = "2";
                if (shiftTable.Rows[0]["SecondOffDayType"].ToString().Trim() == "Full")
                    this.cboSWOtype.SelectedValue = "3";
                // HalfDayShiftId selects the half-day dropdown by value, where 0 is the 'None' row
                // added in Page_Load.
                this.cbohalfdayshift.SelectedValue = shiftTable.Rows[0]["HalfDayShiftId"].ToString();
                // Day names map to the DayId values 1 to 8 of the day table bound in Page_Load.
                if (shiftTable.Rows[0]["SecondOffDay"].ToString().Trim() == "Sunday")
                    this.cboSWOff.SelectedValue = "1";
                if (shiftTable.Rows[0]["SecondOffDay"].ToString().Trim() == "Monday")
                    this.cboSWOff.SelectedValue = "2";
                if (shiftTable.Rows[0]["SecondOffDay"].ToString().Trim() == "Tuesday")
                    this.cboSWOff.SelectedValue = "3";
                if (shiftTable.Rows[0]["SecondOffDay"].ToString().Trim() == "Wednesday")
                    this.cboSWOff.SelectedValue = "4";
                if (shiftTable.Rows[0]["SecondOffDay"].ToString().Trim() == "Thursday")
                    this.cboSWOff.SelectedValue = "5";
                if (shiftTable.Rows[0]["SecondOffDay"].ToString().Trim() == "Friday")
                    this.cboSWOff.SelectedValue = "6";
                // Index 6 is the seventh row of that table, Saturday with value 7, so this picks
                // the same item as SelectedValue "7" would.
                if (shiftTable.Rows[0]["SecondOffDay"].ToString().Trim() == "Saturday")
                    this.cboSWOff.SelectedIndex = 6;

                if (shiftTable.Rows[0]["SecondOffDay"].ToString().Trim() == "None")

                    this.cboSWOff.SelectedValue = "8";


            }
            // SecondWeekOffDays is a comma list of week numbers from 1 to 5. For example, "2,4"
            // checks chksw2 and chksw4. Numbers outside 1 to 5 are ignored, and a non-numeric
            // entry throws and is skipped by the inner catch.
            string[] weekOffDays = null;
            if (!shiftTable.Rows[0]["SecondWeekOffDays"].ToString().Trim().Equals(""))
            {
                weekOffDays = shiftTable.Rows[0]["SecondWeekOffDays"].ToString().Trim().Trim().Split(',');
                for (int index = 0; index <= weekOffDays.Length - 1; ++index)
                {
                    try
                    {
                        switch (int.Parse(weekOffDays[index].ToString()))
                        {
                            case 1:
                                this.chksw1.Checked = true;
                                continue;
                            case 2:
                                this.chksw2.Checked = true;
                                continue;
                            case 3:
                                this.chksw3.Checked = true;
                                continue;
                            case 4:
                                this.chksw4.Checked = true;
                                continue;
                            case 5:
                                this.chksw5.Checked = true;
                                continue;
                            default:
                                continue;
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
    /// Panel2 is hidden for "Fixed" and shown for "Rotational"; any other text leaves its
    /// visibility as it was.
    /// </summary>
    protected void cboshifttype_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (this.cboshifttype.SelectedItem.Text == "Fixed")
        {
            this.Panel2.Visible = false;
        }
        else
        {
            if (!(this.cboshifttype.SelectedItem.Text == "Rotational"))
                return;
            this.Panel2.Visible = true;
        }
    }

    /// <summary>
    /// Finds whether right 30 is in the user's comma-separated "per" string, and sends the user to
    /// welcome.aspx if it is not.
    /// </summary>
    private void CheckRights()
    {
        string permissions = "";
        bool hasRight = false;
        try
        {
            // A null uid makes ToString throw here. The catch then leaves hasRight false, and the
            // uid check below returns without redirecting.
            if (this.Session["uid"].ToString() != "emp")
                permissions = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select * from  Mst_user Where  User_Id=" + this.Session["uid"].ToString().Trim())
                                    .Rows[0]["per"].ToString();
            else
                permissions = "21,42,43,52,27";
            // Characters build up a token until a comma, and each finished token is compared with
            // 30. Only tokens followed by a comma are checked: in "21,30,42" the 30 is found, but
            // in "21,30" it is not. The fixed "emp" list has no 30, so those users are always
            // redirected.
            string token = "";
            int requiredRight = 30;
            foreach (char ch in permissions)
            {
                if (ch.ToString() == ",")
                {
                    int right;
                    if (int.TryParse(token, out right) && requiredRight == right)
                        hasRight = true;
                    token = "";
                }
                else
                {
                    token += ch.ToString().Trim();
                }
            }
        }
        catch (Exception ex)
        {
        }
        // Page_Load sends a request without a user id to Default.aspx.
        if (hasRight || this.Session["uid"] == null)
            return;
        Response.Redirect("welcome.aspx");
    }



    /// <summary>
    /// With "few companies" chosen, rebinds Chkshiftlist to the branches of the checked companies;
    /// otherwise it rebinds the department list to the permitted departments.
    /// </summary>
    private void fillBranch()
    {
        if (this.FewCompany.Checked)
        {
            // Builds "CompanyID in(1,3)" from checked companies 1 and 3; the trailing comma is
            // removed before the ")" is added.
            qry1 = "CompanyID in(";
            foreach (ListItem listItem in this.chkcompanylist.Items)
            {
                if (listItem.Selected)
                    qry1 = qry1 + listItem.Value + ",";
            }
            qry1 = qry1.Remove(qry1.Length - 1);
            qry1 += ")";
            try
            {
                DataTable dataTable = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select * from Mst_Branch Where  (" + qry1 + ") Order by  Branch_Name");
                this.Chkshiftlist.DataSource = dataTable;
                this.Chkshiftlist.DataTextField = dataTable.Columns[1].ToString();
                this.Chkshiftlist.DataValueField = dataTable.Columns[0].ToString();
                this.Chkshiftlist.DataBind();
            }
            catch (Exception ex)
            {
            }
        }
        else
        {
            DataTable dataTable = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(),
                "Select Distinct * from dbo.mst_Department  where "
                + "    Deptid in(" + Session["Department_per"].ToString() + ") order by Dept_Name");
            this.chkdepartmentlist.DataSource = dataTable;
            this.chkdepartmentlist.DataTextField = dataTable.Columns[1].ToString();
            this.chkdepartmentlist.DataValueField = dataTable.Columns[0].ToString();
            this.chkdepartmentlist.DataBind();
        }

    }

    /// <summary>
    /// Builds the same four fragments and employee query as fillemployeeDesig. The difference is
    /// that a failure here leaves the current employee list unchanged instead of clearing it.
    /// </summary>
    private void fillemployeeDesig1()
    {
        qry1 = "";
        qry2 = "";
        qry3 = "";
        qry4 = "";
        if (this.FewCompany.Checked)
        {
            // Each fragment starts with "and", so the fragments chain after the 45-day condition
            // that opens the WHERE clause.
            qry1 = " And companyid in(";
            foreach (ListItem listItem in this.chkcompanylist.Items)
            {
                if (listItem.Selected)
                    qry1 = qry1 + listItem.Value + ",";
            }
            qry1 = qry1.Remove(qry1.Length - 1);
            qry1 += ")";
        }
        else
        {
            // When the "few" radio is off, every item of the list goes into the IN list, selected
            // or not.
            qry1 = " And companyid in(";
            foreach (ListItem listItem in this.chkcompanylist.Items)
                qry1 = qry1 + listItem.Value + ",";
            qry1 = qry1.Remove(qry1.Length - 1);
            qry1 += ")";
        }
        if (this.Allshift1.Checked)
        {
            qry2 = "and BranchID in(";
            foreach (ListItem listItem in this.Chkshiftlist.Items)
            {
                if (listItem.Selected)
                    qry2 = qry2 + listItem.Value + ",";
            }
            qry2 = qry2.Remove(qry2.Length - 1);
            qry2 += ")";
        }
        else
        {
            qry2 = "and BranchID in(";
            foreach (ListItem listItem in this.Chkshiftlist.Items)
                qry2 = qry2 + listItem.Value + ",";
            qry2 = qry2.Remove(qry2.Length - 1);
            qry2 += ")";
        }
        if (this.optfewDesignation.Checked)
        {
            qry3 = "and deptid in(";
            foreach (ListItem listItem in this.chkdepartmentlist.Items)
            {
                if (listItem.Selected)
                    qry3 = qry3 + listItem.Value + ",";
            }
            qry3 = qry3.Remove(qry3.Length - 1);
            qry3 += ")";
        }
        else
        {
            qry3 = "and deptid in(";
            foreach (ListItem listItem in this.chkdepartmentlist.Items)
                qry3 = qry3 + listItem.Value + ",";
            qry3 = qry3.Remove(qry3.Length - 1);
            qry3 += ")";
        }
        if (this.optFewEmployee0.Checked)
        {
            qry4 = "and DesigID in(";
            foreach (ListItem listItem in this.ChkDesignationList.Items)
            {
                if (listItem.Selected)
                    qry4 = qry4 + listItem.Value + ",";
            }
            qry4 = qry4.Remove(qry4.Length - 1);
            qry4 += ")";
        }
        else
        {
            qry4 = "and DesigID in(";
            foreach (ListItem listItem in this.ChkDesignationList.Items)
                qry4 = qry4 + listItem.Value + ",";
            qry4 = qry4.Remove(qry4.Length - 1);
            qry4 += ")";
        }
        try
        {


            // for explict Branch  wise autr load fileter.

            string branchIds = "";

            if (Session["Branch_per"] != null)
            {
                branchIds = Session["Branch_per"].ToString();
            }
            else
            {
                Session["Branch_per"] = "0";
            }




            DataTable dataTable = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(),
                "Select Distinct " +
                    "empid,LOWER(empname) +'('+Empcode +')'   as Empname   from dbo.mst_employee where  " +
                       "(case when   len(ReginDate)>8 then  DATEADD(DAY , 45, cast (ReginDate as datetime)) else DATEADD(DAY , 45, cast ( GETDATE() as datetime)) end ) >=GETDATE()    " +
                    "" + qry1 + qry2 + qry3 + qry4 + "  and  Deptid in(" + Session["Department_per"].ToString() + ") Order By Empname");
            if (dataTable.Rows.Count > 0)
            {
                this.chkemployeelist.DataSource = dataTable;
                this.chkemployeelist.DataTextField = dataTable.Columns[1].ToString();
                this.chkemployeelist.DataValueField = dataTable.Columns[0].ToString();
                this.chkemployeelist.DataBind();
            }
            else
            {
                this.chkemployeelist.Items.Clear();
                this.chkemployeelist.DataBind();
            }

        }
        catch (Exception ex)
        {
        }
    }


    /// <summary>
    /// Rebuilds chkemployeelist from the company, branch, department and designation fragments. For
    /// each level, only checked items are used when its "few" radio is on, and all items otherwise.
    /// </summary>
    private void fillemployeeDesig()
    {
        qry1 = "";
        qry2 = "";
        qry3 = "";
        qry4 = "";
        // Example: with companies 1 and 3 checked under "few", qry1 becomes " And companyid
        // in(1,3)".
        if (this.FewCompany.Checked)
        {
            qry1 = " And companyid in(";
            foreach (ListItem listItem in this.chkcompanylist.Items)
            {
                if (listItem.Selected)
                    qry1 = qry1 + listItem.Value + ",";
            }
            qry1 = qry1.Remove(qry1.Length - 1);
            qry1 += ")";
        }
        else
        {
            qry1 = " And companyid in(";
            foreach (ListItem listItem in this.chkcompanylist.Items)
                qry1 = qry1 + listItem.Value + ",";
            qry1 = qry1.Remove(qry1.Length - 1);
            qry1 += ")";
        }
        if (this.Allshift1.Checked)
        {
            qry2 = "and BranchID in(";
            foreach (ListItem listItem in this.Chkshiftlist.Items)
            {
                if (listItem.Selected)
                    qry2 = qry2 + listItem.Value + ",";
            }
            qry2 = qry2.Remove(qry2.Length - 1);
            qry2 += ")";
        }
        else
        {
            qry2 = "and BranchID in(";
            foreach (ListItem listItem in this.Chkshiftlist.Items)
                qry2 = qry2 + listItem.Value + ",";
            qry2 = qry2.Remove(qry2.Length - 1);
            qry2 += ")";
        }
        if (this.optfewDesignation.Checked)
        {
            qry3 = "and deptid in(";
            foreach (ListItem listItem in this.chkdepartmentlist.Items)
            {
                if (listItem.Selected)
                    qry3 = qry3 + listItem.Value + ",";
            }
            qry3 = qry3.Remove(qry3.Length - 1);
            qry3 += ")";
        }
        else
        {
            qry3 = "and deptid in(";
            foreach (ListItem listItem in this.chkdepartmentlist.Items)
                qry3 = qry3 + listItem.Value + ",";
            qry3 = qry3.Remove(qry3.Length - 1);
            qry3 += ")";
        }






        // qry4 carries the designation filter here, built from ChkDesignationList in the same way.
        if (this.optFewEmployee0.Checked)
        {
            qry4 = "and DesigID in(";
            foreach (ListItem listItem in this.ChkDesignationList.Items)
            {
                if (listItem.Selected)
                    qry4 = qry4 + listItem.Value + ",";
            }
            qry4 = qry4.Remove(qry4.Length - 1);
            qry4 += ")";
        }
        else
        {
            qry4 = "and DesigID in(";
            foreach (ListItem listItem in this.ChkDesignationList.Items)
                qry4 = qry4 + listItem.Value + ",";
            qry4 = qry4.Remove(qry4.Length - 1);
            qry4 += ")";
        }
        try
        {


            // for explict Branch  wise autr load fileter.

            string branchIds = "";

            if (Session["Branch_per"] != null)
            {
                branchIds = Session["Branch_per"].ToString();
            }
            else
            {
                Session["Branch_per"] = "0";
            }










            // The query joins the 45-day condition, the four fragments and the
            // permitted-department filter, and returns distinct employees sorted by display name.
            DataTable dataTable = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(),
                "Select Distinct " +
                    "empid,LOWER(empname) +'('+Empcode +')' as Empname  from dbo.mst_employee where  " +
                        "  (case when   len(ReginDate)>8 then  DATEADD(DAY , 45, cast (ReginDate as datetime)) else DATEADD(DAY , 45, cast ( GETDATE() as datetime)) end ) >=GETDATE()  " +
                    "" + qry1 + qry2 + qry3 + qry4 + "  and  Deptid in(" + Session["Department_per"].ToString() + ") Order By Empname");
            // With no matching rows, the list is emptied so that stale employees are not left
            // selectable.
            if (dataTable.Rows.Count > 0)
            {
                this.chkemployeelist.DataSource = dataTable;
                this.chkemployeelist.DataTextField = dataTable.Columns[1].ToString();
                this.chkemployeelist.DataValueField = dataTable.Columns[0].ToString();
                this.chkemployeelist.DataBind();
            }
            else
            {
                this.chkemployeelist.Items.Clear();
                this.chkemployeelist.DataBind();
            }


        }
        catch (Exception ex)
        {
            this.chkemployeelist.Items.Clear();
            this.chkemployeelist.DataBind();

        }
    }

    /// <summary>
    /// Builds the same employee list as fillemployeeDesig without any designation filter, because
    /// qry4 is cleared before the query.
    /// </summary>
    private void fillemployee()
    {
        qry1 = "";
        qry2 = "";
        qry3 = "";
        if (this.FewCompany.Checked)
        {
            qry1 = "And companyid in(";
            foreach (ListItem listItem in this.chkcompanylist.Items)
            {
                if (listItem.Selected)
                    qry1 = qry1 + listItem.Value + ",";
            }
            qry1 = qry1.Remove(qry1.Length - 1);
            qry1 += ")";
        }
        else
        {
            qry1 = "And companyid in(";
            foreach (ListItem listItem in this.chkcompanylist.Items)
                qry1 = qry1 + listItem.Value + ",";
            qry1 = qry1.Remove(qry1.Length - 1);
            qry1 += ")";
        }
        if (this.Allshift1.Checked)
        {
            qry2 = "and BranchID in(";
            foreach (ListItem listItem in this.Chkshiftlist.Items)
            {
                if (listItem.Selected)
                    qry2 = qry2 + listItem.Value + ",";
            }
            qry2 = qry2.Remove(qry2.Length - 1);
            qry2 += ")";
        }
        else
        {
            qry2 = "and BranchID in(";
            foreach (ListItem listItem in this.Chkshiftlist.Items)
                qry2 = qry2 + listItem.Value + ",";
            qry2 = qry2.Remove(qry2.Length - 1);
            qry2 += ")";
        }
        if (this.optfewDesignation.Checked)
        {
            qry3 = "and deptid in(";
            foreach (ListItem listItem in this.chkdepartmentlist.Items)
            {
                if (listItem.Selected)
                    qry3 = qry3 + listItem.Value + ",";
            }
            qry3 = qry3.Remove(qry3.Length - 1);
            qry3 += ")";
        }
        else
        {
            qry3 = "and deptid in(";
            foreach (ListItem listItem in this.chkdepartmentlist.Items)
                qry3 = qry3 + listItem.Value + ",";
            qry3 = qry3.Remove(qry3.Length - 1);
            qry3 += ")";
        }
        // Clearing qry4 drops the designation condition, and also the pipe list the action
        // handlers may have left in it.
        qry4 = "";
        try
        {




            // for explict Branch  wise autr load fileter.

            string branchIds = "";

            if (Session["Branch_per"] != null)
            {
                branchIds = Session["Branch_per"].ToString();
            }
            else
            {
                Session["Branch_per"] = "0";
            }





            DataTable employeeTable = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(),
                "Select Distinct " +
                    "empid,LOWER(empname) +'('+Empcode +')'   as Empname   from dbo.mst_employee where " +
                      "(case when   len(ReginDate)>8 then  DATEADD(DAY , 45, cast (ReginDate as datetime)) else DATEADD(DAY , 45, cast ( GETDATE() as datetime)) end ) >=GETDATE()    " +
                    "" + qry1 + qry2 + qry3 + qry4 + "  and Deptid in(" + Session["Department_per"].ToString() + ") Order By Empname");
            if (employeeTable.Rows.Count > 0)
            {
                this.chkemployeelist.DataSource = employeeTable;
                this.chkemployeelist.DataTextField = employeeTable.Columns[1].ToString();
                this.chkemployeelist.DataValueField = employeeTable.Columns[0].ToString();
                this.chkemployeelist.DataBind();
            }
            else
            {
                this.chkemployeelist.Items.Clear();
                this.chkemployeelist.DataBind();
            }
        }
        catch (Exception ex)
        {
            this.chkemployeelist.Items.Clear();
            this.chkemployeelist.DataBind();
        }
    }

    /// <summary>
    /// Rebinds the department list to permitted departments that have employees in the checked
    /// branches, or in any branch when Allshift1 is off.
    /// </summary>
    private void Filldepartment()
    {
        string branchIds = "";
        if (this.Allshift1.Checked)
        {
            qry1 = "BranchID in(";
            foreach (ListItem listItem in this.Chkshiftlist.Items)
            {
                if (listItem.Selected)
                    branchIds = branchIds + listItem.Value + ",";
            }
            // The ")" appended to branchIds closes the subquery. For example, branches 4 and 7
            // give "4,7)", so the SQL reads "BranchId in (4,7)) and Deptid in(...)", with the
            // outer DeptId list closed by the template's own ")".
            if (branchIds.Length > 1)
            {
                branchIds = branchIds.Remove(branchIds.Length - 1);
                branchIds += ")";
            }
            try
            {
           
                DataTable dataTable = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select * from Mst_Department Where DeptId in(Select DeptId  from Mst_Employee  WHere BranchId in (" + branchIds + ") and Deptid in(" + Session["Department_per"].ToString() + ") order by dept_name");
                this.chkdepartmentlist.DataSource = dataTable;
                this.chkdepartmentlist.DataTextField = dataTable.Columns[1].ToString();
                this.chkdepartmentlist.DataValueField = dataTable.Columns[0].ToString();
                this.chkdepartmentlist.DataBind();
            }
            catch (Exception ex)
            {
            }
        }
        else
        {
             

            // Without the branch filter, the subquery keeps only permitted departments that have
            // at least one employee.
            DataTable dataTable = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(),
                "Select * from Mst_Department Where DeptId in(Select DeptId  from Mst_Employee  WHere " +
                "  Deptid in(" + Session["Department_per"].ToString() + ")  ) order by Dept_Name ");
            this.chkdepartmentlist.DataSource = dataTable;
            this.chkdepartmentlist.DataTextField = dataTable.Columns[1].ToString();
            this.chkdepartmentlist.DataValueField = dataTable.Columns[0].ToString();
            this.chkdepartmentlist.DataBind();
        }

    }

 
    /// <summary>
    /// Applies the Cboshift1 shift code from the from-date to the to-date, one call per employee,
    /// and shows a success alert when every call has returned.
    /// </summary>
    protected void cmdShowReport_Click(object sender, EventArgs e)
    {
        try
        {
            qry4 = "";

            ConnectMachine connectMachine = new ConnectMachine();

            // For Persian sessions, txtdate1 and txttodate1 are read as a four-digit year and a
            // two-digit month and day at positions 0, 5 and 8. Database.getEnglishDate turns them
            // into dd/MM/yyyy in the normal date boxes.
            if (Session["language"] == (object)"Persian")
            {
                this.txtdate.Text = Database.getEnglishDate(this.txtdate1.Text.Substring(0, 4), this.txtdate1.Text.Substring(5, 2), this.txtdate1.Text.Substring(8, 2), "dd/MM/yyyy");
                this.txttodate.Text = Database.getEnglishDate(this.txttodate1.Text.Substring(0, 4), this.txttodate1.Text.Substring(5, 2), this.txttodate1.Text.Substring(8, 2), "dd/MM/yyyy");
            }

            // Reorders dd/MM/yyyy into yyyy/MM/dd by taking characters 6–9, 3–4 and 0–1, so a day
            // or month without a leading zero would shift the slices.
            string fromDate = this.txtdate.Text.Substring(6, 4) + "/" + this.txtdate.Text.Substring(3, 2) + "/" + this.txtdate.Text.Substring(0, 2);
            string toDate = this.txttodate.Text.Substring(6, 4) + "/" + this.txttodate.Text.Substring(3, 2) + "/" + this.txttodate.Text.Substring(0, 2);

            // With "all employees", every item is updated whether it is selected or not. Each call
            // passes a single ID followed by "|".
            if (this.optAllemployee.Checked)
            {
                foreach (ListItem listItem in this.chkemployeelist.Items)
                    TelreVo.BusinessObject.UpdateShiftDateRange(fromDate, toDate, this.Cboshift1.Text, listItem.Value + "|");
            }
            else
            {
                foreach (ListItem listItem in this.chkemployeelist.Items)
                {
                    if (listItem.Selected)
                        TelreVo.BusinessObject.UpdateShiftDateRange(fromDate, toDate, this.Cboshift1.Text, listItem.Value + "|");
                }
            }
            // The alert is registered only if no call threw; any exception skips it silently.
            ClientScript.RegisterStartupScript(GetType(), "vv", "<script> alert('Message: Shift Change Successfully.')</script>");

        }
        catch (Exception ex)
        {
        }
    }


    protected void btnClose_Click(object sender, EventArgs e)
    {
        Response.Redirect("welcome.aspx");
    }

    protected void txtdate_TextChanged1(object sender, EventArgs e)
    {

    }
    protected void txttodate_TextChanged(object sender, EventArgs e)
    {
    }
    /// <summary>
    /// When checked, selects every company and rebinds Chkshiftlist to the permitted branches,
    /// ordered by company; an empty Branch_per becomes "0". Unchecking does nothing.
    /// </summary>
    protected void SelectAllCommany_CheckedChanged(object sender, EventArgs e)
    {
        if (this.SelectAllCommany.Checked)
        {
            foreach (ListItem listItem in this.chkcompanylist.Items)
                listItem.Selected = true;
        }
        if (!this.SelectAllCommany.Checked)
            return;
        DataTable dataTable = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select * from Mst_Branch where BranchId in(" + (Convert.ToString(Session["Branch_per"]) == "" ? "0" : Session["Branch_per"].ToString()) + ") order by CompanyID");
        this.Chkshiftlist.DataSource = dataTable;
        this.Chkshiftlist.DataTextField = dataTable.Columns[1].ToString();
        this.Chkshiftlist.DataValueField = dataTable.Columns[0].ToString();
        this.Chkshiftlist.DataBind();
    }
    /// <summary>
    /// Refreshes the lists in hierarchy order: branches, then departments, then employees. Each
    /// fill reads the list filled before it.
    /// </summary>
    protected void chkcompanylist_SelectedIndexChanged(object sender, EventArgs e)
    {
        this.fillBranch();
        this.Filldepartment();
        this.fillemployee();
    }
    /// <summary>
    /// Selects every branch when checked, then refreshes departments and employees from that branch
    /// list.
    /// </summary>
    protected void Allshift_CheckedChanged(object sender, EventArgs e)
    {
        if (this.Allshift.Checked)
        {
            foreach (ListItem listItem in this.Chkshiftlist.Items)
                listItem.Selected = true;
        }
        this.Filldepartment();
        this.fillemployee();
    }
    /// <summary>
    /// Allshift1 switches the branch fragment between checked branches and all branches, so the
    /// employee list is rebuilt.
    /// </summary>
    protected void Allshift1_CheckedChanged(object sender, EventArgs e)
    {
        this.fillemployee();
    }






    protected void Chkshiftlist_SelectedIndexChanged(object sender, EventArgs e)
    {
        this.Filldepartment();
        this.fillemployee();
    }
    protected void AllDesignation_CheckedChanged(object sender, EventArgs e)
    {
    }
    protected void optfewdept_CheckedChanged(object sender, EventArgs e)
    {
    }
    /// <summary>
    /// Rebuilds the employee list after a department change; fillemployee runs last.
    /// </summary>
    protected void chkdepartmentlist_SelectedIndexChanged(object sender, EventArgs e)
    {
        this.fillemployeeDesig();
        this.fillemployee();
    }
    protected void RadioButton1_CheckedChanged(object sender, EventArgs e)
    {
        if (!this.RadioButton1.Checked)
            return;
        foreach (ListItem listItem in this.ChkDesignationList.Items)
            listItem.Selected = true;
    }
    /// <summary>
    /// "All employees" selects and disables the list before it is rebuilt; "few employees" enables
    /// it again.
    /// </summary>
    protected void optAllemployee_CheckedChanged(object sender, EventArgs e)
    {
        if (this.optAllemployee.Checked)
        {
            foreach (ListItem listItem in this.chkemployeelist.Items)
                listItem.Selected = true;
        }
        if (this.optFewEmployee.Checked)
            this.chkemployeelist.Enabled = true;
        if (this.optAllemployee.Checked)
        {
            this.chkemployeelist.Enabled = false;
        }
        this.fillemployee();
    }

    /// <summary>
    /// A designation change rebuilds employees with the designation fragment included.
    /// </summary>
    protected void ChkDesignationList_SelectedIndexChanged(object sender, EventArgs e)
    {
        this.fillemployeeDesig();
    }

    protected void optFewEmployee_CheckedChanged(object sender, EventArgs e)
    {

        if (this.optFewEmployee.Checked)
            this.chkemployeelist.Enabled = true;
    }

    protected void chkemployeelist_SelectedIndexChanged(object sender, EventArgs e)
    {
    }



    protected void OptLeaveBalance_CheckedChanged(object sender, EventArgs e)
    {

    }
    /// <summary>
    /// CheckBox1 to CheckBox5 select or clear every item of the company, branch, department,
    /// designation and employee lists, in that order.
    /// </summary>
    protected void CheckBox1_CheckedChanged(object sender, EventArgs e)
    {
        if (this.CheckBox1.Checked)
        {
            foreach (ListItem listItem in this.chkcompanylist.Items)
                listItem.Selected = true;
        }
        else
        {
            foreach (ListItem listItem in this.chkcompanylist.Items)
                listItem.Selected = false;
        }
    }

    protected void CheckBox2_CheckedChanged(object sender, EventArgs e)
    {
        if (this.CheckBox2.Checked)
        {
            foreach (ListItem listItem in this.Chkshiftlist.Items)
                listItem.Selected = true;
        }
        else
        {
            foreach (ListItem listItem in this.Chkshiftlist.Items)
                listItem.Selected = false;
        }
    }

    protected void CheckBox3_CheckedChanged(object sender, EventArgs e)
    {
        if (this.CheckBox3.Checked)
        {
            foreach (ListItem listItem in this.chkdepartmentlist.Items)
                listItem.Selected = true;
        }
        else
        {
            foreach (ListItem listItem in this.chkdepartmentlist.Items)
                listItem.Selected = false;
        }
    }
    protected void CheckBox4_CheckedChanged(object sender, EventArgs e)
    {
        if (this.CheckBox4.Checked)
        {
            foreach (ListItem listItem in this.ChkDesignationList.Items)
                listItem.Selected = true;
        }
        else
        {
            foreach (ListItem listItem in this.ChkDesignationList.Items)
                listItem.Selected = false;
        }
    }

    protected void CheckBox5_CheckedChanged(object sender, EventArgs e)
    {
        if (this.CheckBox5.Checked)
        {
            foreach (ListItem listItem in this.chkemployeelist.Items)
                listItem.Selected = true;
        }
        else
        {
            foreach (ListItem listItem in this.chkemployeelist.Items)
                listItem.Selected = false;
        }
    }

    protected void FewCompany_CheckedChanged(object sender, EventArgs e)
    {

    }

    protected void Cboshift1_SelectedIndexChanged(object sender, EventArgs e)
    {

    }

    /// <summary>
    /// Hands the chosen employee IDs to InsertEmpId as "id|id|" and then reads those employees'
    /// card numbers and codes.
    /// </summary>
    protected void cmdShowReport11_Click(object sender, EventArgs e)
    {
        if (this.optFewEmployee.Checked)
        {
             
            qry4 = "";
            foreach (ListItem listItem in this.chkemployeelist.Items)
            {
                if (listItem.Selected)
                    qry4 = qry4 + listItem.Value + "|";
            }
        }
        else
        {
            qry4 = "";
            foreach (ListItem listItem in this.chkemployeelist.Items)
                qry4 = qry4 + listItem.Value + "|";
        }
        TelreVo.BusinessObject.InsertEmpId(qry4);
        DataTable dataTable = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select Empid, CardNo,empcode from  dbo.Mst_EMployee where  Empid in(Select Empid  from  dbo.Temp_empid)");
    }

    protected void btnload_Click(object sender, EventArgs e)
    {

    }
    protected void btncalcel_Click(object sender, EventArgs e)
    {
        Response.Redirect("welcome.aspx");
    }
    /// <summary>
    /// Writes the whole form's shift settings to every employee listed in Temp_empid, logs the
    /// change and alerts.
    /// </summary>
    protected void Btnupdate_Click1(object sender, EventArgs e)
    {

        // An empty ShiftDays becomes "0" so that Convert.ToInt32 for CDays below has a number to
        // parse.
        if (this.ShiftDays.Text.Trim() == "")
        {

            ShiftDays.Text = "0";
        }


        // With "few employees" only checked items are sent, and otherwise every item. For example,
        // IDs 12 and 15 give "12|15|".
        if (this.optFewEmployee.Checked)
        {
             
            qry4 = "";
            foreach (ListItem listItem in this.chkemployeelist.Items)
            {
                if (listItem.Selected)
                    qry4 = qry4 + listItem.Value + "|";
            }
        }
        else
        {
            qry4 = "";
            foreach (ListItem listItem in this.chkemployeelist.Items)
                qry4 = qry4 + listItem.Value + "|";
        }
        TelreVo.BusinessObject.InsertEmpId(qry4);
        DataTable dataTable = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select Empid from  dbo.Mst_EMployee where  Empid in(Select Empid  from  dbo.Temp_empid)");
        string autoShifts = "";
        string secondWeekOffDays = "";
        // Selected auto-shift values are joined with commas, and the trailing comma is dropped.
        // For example, shifts 1 and 3 give "1,3".
        if (this.ChkAutoshift.Checked)
        {
            for (int index = 0; index < this.ChkAutoshift1.Items.Count; ++index)
            {
                if (this.ChkAutoshift1.Items[index].Selected)
                    autoShifts = autoShifts + this.ChkAutoshift1.Items[index].Value.ToString() + ",";
            }
            if (autoShifts.Length > 0)
                autoShifts = autoShifts.Remove(autoShifts.Length - 1, 1);
        }
        if (this.chksw1.Checked)
            secondWeekOffDays = "1,";
        if (this.chksw2.Checked)
            secondWeekOffDays = secondWeekOffDays + "2,";
        if (this.chksw3.Checked)
            secondWeekOffDays = secondWeekOffDays + "3,";
        if (this.chksw4.Checked)
            secondWeekOffDays = secondWeekOffDays + "4,";
        if (this.chksw5.Checked)
        {
            secondWeekOffDays = secondWeekOffDays + "5,";
            secondWeekOffDays = secondWeekOffDays.Remove(secondWeekOffDays.Length - 1, 1);
        }
        if (dataTable.Rows.Count > 0)
        {
            for (int index = 0; index <= dataTable.Rows.Count - 1; ++index)
            {
                try
                {
                    // Every value except the Empid is the same for each row, so a bad number such
                    // as a non-numeric ShiftRemainDays fails on the first row, before anything is
                    // written. HalfDayShiftCode keeps the first three characters of the half-day
                    // text, so "None" is stored as "Non". Text values have their quotes doubled.
                    string cmdText = "Update  [Mst_Employee]  set " +
                         "    AttendanceMode='" + this.cboMobileAttendanceMode.Text.Trim().Replace("'", "''") +
                         "', Companyid=" + int.Parse(this.cbocompnayname.SelectedValue.ToString()) + ",Branchid=" + int.Parse(this.cbobranchname.SelectedValue.ToString()) +
                         ", OTimePoliceId=" + int.Parse(this.cboofficetimepolicy.SelectedValue.ToString()) +
                         ", [IsAutoShift]='" + this.ChkAutoshift.Checked.ToString() + "',[Auto_Shifts]='" + autoShifts.Replace("'", "''") + "',[ShiftId]=" + int.Parse(this.cboshiftname.SelectedValue.ToString()) +
                         ",[FirstOffDay]='" + this.cboFWOff.SelectedItem.Text.ToString().Trim().Replace("'", "''") + "',[SecondOffDayType]='" + this.cboSWOtype.SelectedItem.Text.ToString().Trim().Replace("'", "''") +
                         "',[SecondOffDay]='" + this.cboSWOff.SelectedItem.Text.ToString().Trim().Replace("'", "''") + "',[HalfDayShiftId]=" + int.Parse(this.cbohalfdayshift.SelectedValue.ToString().Trim()) +
                         ",[SecondWeekOffDays]='" + secondWeekOffDays.Trim() + "',[ShiftCode]='" + this.cboshiftname.SelectedItem.Text.Trim().Replace("'", "''") + "',[HalfDayShiftCode] ='" +
                         new string(this.cbohalfdayshift.SelectedItem.Text.Trim().Take(3).ToArray()).Replace("'", "''") + "',[ShiftType]='" + this.cboshifttype.SelectedItem.Text.Trim().Replace("'", "''") + "',[ShiftPatternId]='" +
                         this.lblshiftorder.Text.Trim().Replace("'", "''") + "',[ShiftRemaindays]=" + Convert.ToInt32(this.ShiftRemainDays.Text) + ",[CDays]=" + Convert.ToInt32(this.ShiftDays.Text) +
                         "  Where Empid=" + dataTable.Rows[index]["Empid"].ToString();
                    Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), cmdText);
                }
                catch (Exception ex)
                {
                    // On the first failure the handler alerts and returns, skipping the log and
                    // the success message.
                    ClientScript.RegisterStartupScript(GetType(), "vv", "<script> alert('Message: Please check your input')</script>");
                    return;
                }
            }
        }

        // Logs how many employees were selected and the session's display name.
        Zaltezo._7.ERPtable.insert_Erp_Log("Employee  Setting Update from Assine Batch Shift", "Total :" + dataTable.Rows.Count.ToString() + " Assine Batch Shift Change by :" + Session["DisplayName"].ToString(), HttpContext.Current.Session["con"].ToString());
         
        ClientScript.RegisterStartupScript(GetType(), "vv", "<script> alert('Message: Shift Update Successuly')</script>");
    }




    /// <summary>
    /// Sets ActiveFlag to 1 or 0, from chkActiveFlag, for each employee listed in Temp_empid.
    /// </summary>
    protected void Button1_Click(object sender, EventArgs e)
    {

        if (this.ShiftDays.Text.Trim() == "")
        {

            ShiftDays.Text = "0";
        }


        if (this.optFewEmployee.Checked)
        {
             
            qry4 = "";
            foreach (ListItem listItem in this.chkemployeelist.Items)
            {
                if (listItem.Selected)
                    qry4 = qry4 + listItem.Value + "|";
            }
        }
        else
        {
            qry4 = "";
            foreach (ListItem listItem in this.chkemployeelist.Items)
                qry4 = qry4 + listItem.Value + "|";
        }
        TelreVo.BusinessObject.InsertEmpId(qry4);
        string activeFlag = "0";
        if (chkActiveFlag.Checked == true)
        {

            activeFlag = "1";
        }
        else
        {
            activeFlag = "0";

        }
        DataTable dataTable = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select Empid from  dbo.Mst_EMployee where  Empid in(Select Empid  from  dbo.Temp_empid)");
        if (dataTable.Rows.Count > 0)
        {
            // Each employee is updated separately. A failed row is skipped and the loop goes on,
            // so the log counts every selected employee whatever the outcome.
            for (int index = 0; index <= dataTable.Rows.Count - 1; ++index)
            {
                try
                {
                    string cmdText = "Update  [Mst_Employee]  set " +
                         "    ActiveFlag=" + activeFlag +
                         "  Where Empid=" + dataTable.Rows[index]["Empid"].ToString();
                    Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), cmdText);
                }
                catch (Exception ex)
                {
                }
            }
        }

        Zaltezo._7.ERPtable.insert_Erp_Log("Employee Gps Setting Update from Assine Batch Shift", "Total :" + dataTable.Rows.Count.ToString() + " Assine Batch Shift Change by :" + Session["DisplayName"].ToString(), HttpContext.Current.Session["con"].ToString());

        ClientScript.RegisterStartupScript(GetType(), "vv", "<script> alert('Message: Employee Gps Setting Update Successuly')</script>");
    }

    /// <summary>
    /// Sets the chosen mobile attendance mode for all the selected employees with a single UPDATE
    /// over Temp_empid.
    /// </summary>
    protected void Button2_Click(object sender, EventArgs e)
    {
        if (this.ShiftDays.Text.Trim() == "")
        {

            ShiftDays.Text = "0";
        }
         



        if (this.optFewEmployee.Checked)
        {
            
            qry4 = "";
            foreach (ListItem listItem in this.chkemployeelist.Items)
            {
                if (listItem.Selected)
                    qry4 = qry4 + listItem.Value + "|";
            }
        }
        else
        {
            qry4 = "";
            foreach (ListItem listItem in this.chkemployeelist.Items)
                qry4 = qry4 + listItem.Value + "|";
        }
        TelreVo.BusinessObject.InsertEmpId(qry4);


        // The count for the log comes from this SELECT, run before the update, using the same
        // Temp_empid set.
        DataTable dataTable = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), " select AttendanceMode from    Mst_EMployee    where  Empid in(Select Empid  from  dbo.Temp_empid)");

        Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), " update   Mst_EMployee set  AttendanceMode='" + this.cboMobileAttendanceMode.Text.Trim().Replace("'", "''") +
             "'  where  Empid in(Select Empid  from  dbo.Temp_empid)");

        Zaltezo._7.ERPtable.insert_Erp_Log("Employee  Setting Update from Assine Batch Shift", "Total :" + dataTable.Rows.Count.ToString() + " Assine Batch Shift Change by :" + Session["DisplayName"].ToString(), HttpContext.Current.Session["con"].ToString());

        ClientScript.RegisterStartupScript(GetType(), "vv", "<script> alert('Message: Employee Mobile Attendance Update Successuly')</script>");


    }
}
