/*
 * Provides a web form for creating or editing one holiday record and applying it to a chosen set
 * of employees. On first load it localises the labels, reads the holiday named by the RowId query
 * value, and fills cascading check lists: companies, branches, departments, designations, then
 * employees. The employee list is narrowed by the other lists through WHERE fragments kept in qry1
 * to qry4. Selection-change handlers rebuild those fragments and rebind dependent lists. The save
 * handler writes the holiday row with a comma-separated employee id list, then marks matching
 * attendance rows for that date as a holiday.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using TelreVo;
using System.Xml;
using System.Globalization;

public class Holiday : System.Web.UI.Page
{
    /// <summary>
    /// qry1 to qry4 hold SQL WHERE fragments that are rebuilt from the current check-list state
    /// before each employee or department query. A new page object is created for each request, so
    /// these values last only for that request.
    /// </summary>
    public string qry1;
    public string qry2;
    public string qry3;
    /// <summary>
    /// During the initial load, qry4 briefly holds the stored Empid list. It is later reused as a
    /// filter fragment.
    /// </summary>
    public string qry4 = "";

    protected Label lblAddEditHoliDay;
    protected HtmlGenericControl cardheadergreen;
    protected Label lblHoliDayDetails;
    protected Label lblHolidayName;
    protected TextBox txtholidayname;
    protected Label lblHolidayDate;
    protected HtmlInputText txtholidate;
    protected Label lblDescription;
    protected TextBox txtholidaydesc;
    protected TextBox txtholiadjustdate;
    protected CheckBox chkadjust;
    protected Label lblSelectionBy;
    protected RadioButton SelectAllCommany;
    protected Label lblAllCompany;
    protected RadioButton FewCompany;
    protected Label lblFewCompany;
    protected CheckBox CheckBox1;
    protected Label lblCompanySelectAllDeSelectAll;
    protected CheckBoxList chkcompanylist;
    protected RadioButton Allshift;
    protected Label lblAllBranch;
    protected RadioButton Allshift1;
    protected Label lblFewBranch;
    protected CheckBox CheckBox2;
    protected Label lblBranchSelectAllDeSelectAll;
    protected CheckBoxList Chkshiftlist;
    protected RadioButton AllDesignation;
    protected Label lblAllDepartment;
    protected RadioButton optfewDesignation;
    protected Label lblFewDepartment;
    protected CheckBox CheckBox3;
    protected Label lblDepartmentSelectAllDeSelectAll;
    protected CheckBoxList chkdepartmentlist;
    protected RadioButton RadioButton1;
    protected Label lblAllDesignation;
    protected RadioButton optFewEmployee0;
    protected Label lblFewDesignation;
    protected CheckBox CheckBox4;
    protected Label lblDesignationSelectAllDeSelectAll;
    protected CheckBoxList ChkDesignationList;
    protected RadioButton optAllemployee;
    protected Label lblAllemployee;
    protected RadioButton optFewEmployee;
    protected Label lblFewEmployee;
    protected CheckBox CheckBox5;
    protected Label lblEmployeeSelectAllDeSelectAll;
    protected TextBox inputSearch;
    protected CheckBoxList chkemployeelist;
    protected Button cmdShowReport;
    protected Button btnClose;
    protected HtmlGenericControl Holiday12;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Disables client caching so that a back navigation re-requests the form instead of
        // showing stale selections.
        Response.Cache.SetCacheability(HttpCacheability.NoCache);
        if (!IsPostBack)
        {
            // The "H" menu type gets a full-width fluid container, and every other value gets a
            // fixed-width container. The card header class is the same in both branches.
            if (Database.menutype == "H")
            {
                Holiday12.Attributes.Add("class", "container-fluid");
                cardheadergreen.Attributes.Add("class", "card-header card-header-warning card-header-green");
            }
            else
            {
                Holiday12.Attributes.Add("class", "container");
                cardheadergreen.Attributes.Add("class", "card-header card-header-warning card-header-green");
            }
            string language;
            //Retrive the Regular  Label
            if (Session["language"] != null)
            {
                language = Session["language"].ToString().Trim();
                // The language file is App_Data/<language>.xml. Its "Holiday" table must contain a
                // row 0 with one column per label key read below; a missing column makes the
                // indexer throw.
                XmlTextReader xmlreader = new XmlTextReader(Server.MapPath(@"~/App_Data/" + language + ".xml"));
                // Setting XmlResolver to null stops the reader from resolving external entities or
                // DTDs referenced by the language file.
                xmlreader.XmlResolver = null;
                DataSet dsLanguage = new DataSet();
                dsLanguage.ReadXml(xmlreader);
                xmlreader.Close();
                if (dsLanguage.Tables.Count != 0)
                {
                    lblAddEditHoliDay.Text = dsLanguage.Tables["Holiday"].Rows[0]["lblAddEditHoliDay"].ToString();
                    lblHoliDayDetails.Text = dsLanguage.Tables["Holiday"].Rows[0]["lblHoliDayDetails"].ToString();
                    lblHolidayName.Text = dsLanguage.Tables["Holiday"].Rows[0]["lblHolidayName"].ToString();
                    lblHolidayDate.Text = dsLanguage.Tables["Holiday"].Rows[0]["lblHolidayDate"].ToString();
                    lblDescription.Text = dsLanguage.Tables["Holiday"].Rows[0]["lblDescription"].ToString();
                    lblSelectionBy.Text = dsLanguage.Tables["Holiday"].Rows[0]["selectionby"].ToString();
                    lblAllCompany.Text = dsLanguage.Tables["Holiday"].Rows[0]["lblAllCompany"].ToString();
                    lblFewCompany.Text = dsLanguage.Tables["Holiday"].Rows[0]["lblFewCompany"].ToString();
                    lblAllBranch.Text = dsLanguage.Tables["Holiday"].Rows[0]["lblAllBranch"].ToString();
                    lblFewBranch.Text = dsLanguage.Tables["Holiday"].Rows[0]["lblFewBranch"].ToString();
                    lblAllDepartment.Text = dsLanguage.Tables["Holiday"].Rows[0]["lblAllDepartment"].ToString();
                    lblFewDepartment.Text = dsLanguage.Tables["Holiday"].Rows[0]["lblFewDepartment"].ToString();
                    lblAllDesignation.Text = dsLanguage.Tables["Holiday"].Rows[0]["lblAllDesignation"].ToString();
                    lblFewDesignation.Text = dsLanguage.Tables["Holiday"].Rows[0]["lblFewDesignation"].ToString();
                    lblAllemployee.Text = dsLanguage.Tables["Holiday"].Rows[0]["lblAllemployee"].ToString();
                    lblFewEmployee.Text = dsLanguage.Tables["Holiday"].Rows[0]["lblFewEmployee"].ToString();
                    cmdShowReport.Text = dsLanguage.Tables["Holiday"].Rows[0]["cmdShowReport"].ToString();
                    btnClose.Text = dsLanguage.Tables["Holiday"].Rows[0]["btnClose"].ToString();
                }
            }
            if (Session["language"] == "Persian")
            {
                System.Globalization.PersianCalendar persianCalendar = new System.Globalization.PersianCalendar();
                string CurrentDate = persianCalendar.GetYear(DateTime.Now).ToString("0000") + "/" + persianCalendar.GetMonth(DateTime.Now).ToString("00") + "/" + persianCalendar.GetDayOfMonth(DateTime.Now).ToString("00");
                txtholidate.Visible = false;
            }
            //Proper Way To handle Invalid UID 
            if (Session["uid"] == null)
            {

                Response.Redirect("Default.aspx");
                return;
            }

            // RowId 0 means a new holiday, and any other value names an existing HoliDayId. The
            // same value decides between insert and update in cmdShowReport_Click.
            int Rec_id = Convert.ToInt32(Request.QueryString["RowId"].ToString());
            DataTable dt;
            String query = "Select HoliDayId,Description,HolidayName, HolidayDate  as HoliDayDate ,EmpId,IsAdjustment from   dbo.Mst_HoliDay  where Holidayid=" + Rec_id + "";
            dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), query);
            if (dt.Rows.Count > 0)
            {
                // The bit column IsAdjustment comes back from the DataTable as a Boolean, whose
                // ToString gives "True" or "False".
                if (dt.Rows[0]["IsAdjustment"].ToString() == "True")
                {
                    chkadjust.Checked = true;
                }
                else
                {
                    chkadjust.Checked = false;
                }
                txtholidayname.Text = dt.Rows[0]["HolidayName"].ToString();
                // The date is shown as dd/MM/yyyy. cmdShowReport_Click relies on this layout,
                // slicing the day from characters 0-1, the month from 3-4 and the year from 6-9.
                txtholidate.Value = DateTime.Parse(dt.Rows[0]["HolidayDate"].ToString()).ToString("dd/MM/yyyy");
                if (Session["language"] == "Persian")
                {
                    DateTime.Parse(txtholidate.Value.ToString().Substring(3, 2) + "/" + (txtholidate.Value.ToString().Substring(0,2)) + "/" + txtholidate.Value.ToString().Substring(6, 4));
                }
                txtholidaydesc.Text = dt.Rows[0]["Description"].ToString();
                qry4 = dt.Rows[0]["Empid"].ToString();
            }
            // fun1 runs before any list is bound, so the Empid column exists by the time the
            // stored employee list is read later in this method.
            fun1();
            string companyIds = "";
                // The company list is bound only when the session holds a non-empty
                // permitted-company list. Otherwise it stays empty.
                if (Session["Company_per"].ToString().Length>0)
                {
                    companyIds = Session["Company_per"].ToString();
                    String companyQuery = "Select Distinct CompanyId,Companyname from dbo.Mst_Company where   CompanyId in(" + companyIds + ")  order By CompanyId ";
                    DataTable companyRows = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), companyQuery);
                    chkcompanylist.DataSource = companyRows;
                    chkcompanylist.DataTextField = companyRows.Columns[1].ToString();
                    chkcompanylist.DataValueField = companyRows.Columns[0].ToString();
                    chkcompanylist.DataBind();
                }

            string branchIds = "";
            // A missing or empty permitted-branch list is replaced by "0", which keeps the IN
            // (...) clause syntactically valid. A missing value is also written back to the
            // session so later handlers see the same default.
            if (Session["Branch_per"] != null)
            {
                branchIds = Session["Branch_per"].ToString();
                if (branchIds.Length == 0)
                {
                    branchIds = "0";
                }
            }
            else
            {
                Session["Branch_per"] = "0";
                branchIds = "0";
            }
            String branchQuery = "Select  BranchId,Branch_name from   dbo.Mst_Branch where BranchId in(" + branchIds + ") Order By  Branch_Name ";
            DataTable branchRows = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), branchQuery);
            Chkshiftlist.DataSource = branchRows;
            Chkshiftlist.DataTextField = branchRows.Columns[1].ToString();
            Chkshiftlist.DataValueField = branchRows.Columns[0].ToString();
            Chkshiftlist.DataBind();


            // Departments are limited to those with at least one employee in a permitted branch
            // and that also appear in the session's permitted-department list.
            DataTable departmentRows = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select Distinct * from dbo.mst_Department  where Deptid in(Select Distinct DeptID  from dbo.mst_employee Where  BranchId in(" + branchIds + "))  and  Deptid in(" + Session["Department_per"].ToString() + ") order by dept_name");
            chkdepartmentlist.DataSource = departmentRows;
            chkdepartmentlist.DataTextField = departmentRows.Columns[1].ToString();
            chkdepartmentlist.DataValueField = departmentRows.Columns[0].ToString();
            chkdepartmentlist.DataBind();

            // Designations are not filtered by company, branch or department; every row of the
            // designation table is listed.
            DataTable designationRows = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select Distinct * from dbo.mst_designation  Order by  Desig_name");
            ChkDesignationList.DataSource = designationRows;
            ChkDesignationList.DataTextField = designationRows.Columns[1].ToString();
            ChkDesignationList.DataValueField = designationRows.Columns[0].ToString();
            ChkDesignationList.DataBind();


            qry1 = "";
            qry2 = "";
            qry3 = "";
          

            // These radio checks use the markup defaults on first load, because no post data
            // exists yet.
            if (optFewEmployee.Checked == true)
            {
                chkemployeelist.Enabled = true;
            }
            if (optAllemployee.Checked == true)
            {
                chkemployeelist.Enabled = false;
            }

            // Builds "companyid in(<selected ids>)" from ticked companies. For example, ticked ids
            // 3 and 7 give "companyid in(3,7," and then "companyid in(3,7)" after the trailing
            // comma is cut. On first load nothing has been ticked yet.
            if (FewCompany.Checked == true)
            {
                qry1 = "companyid in(";
                foreach (ListItem li in chkcompanylist.Items)
                {
                    if (li.Selected)
                    {
                        qry1 = qry1 + li.Value + ",";
                    }
                }
                qry1 = qry1.Remove(qry1.Length - 1);
                qry1 = qry1 + ")";
            }
            else
            {
                qry1 = ""; 
            }

            // The "Allshift1" radio selects the few-branches mode. It adds a BranchID filter built
            // the same way as the company one.
            if (Allshift1.Checked == true)
            {
                qry2 = "and BranchID in(";
                foreach (ListItem li in Chkshiftlist.Items)
                {
                    if (li.Selected)
                    {
                        qry2 = qry2 + li.Value + ",";
                    }
                }
                qry2 = qry2.Remove(qry2.Length - 1);
                qry2 = qry2 + ")";
            }
            else
            {
                qry2 = "";
            }
            // The optfewDesignation radio selects the few-departments mode, so the fragment
            // filters on deptid.
            if (optfewDesignation.Checked == true)
            {
                qry3 = "and deptid in(";
                foreach (ListItem li in chkdepartmentlist.Items)
                {
                    if (li.Selected)
                    {
                        qry3 = qry3 + li.Value + ",";
                    }
                }
                qry3 = qry3.Remove(qry3.Length - 1);
                qry3 = qry3 + ")";
            }
            else
            {
                qry3 = "";
            }
            qry4 = "";
            // When no company, branch or department fragment was produced, " empid=empid " is used
            // as an always-true predicate. This gives the "and" in the employee query a condition
            // to join.
            if (qry1.Length == 0 && qry2.Length == 0 && qry3.Length == 0)
            {
                qry4 = " empid=empid ";
            }
            try
            {
                // Repeats the permitted-branch default because the session value may have been set
                // just above.
                if (Session["Branch_per"] != null)
                {
                    branchIds = Session["Branch_per"].ToString();
                    if (branchIds.Length == 0)
                    {
                        branchIds = "0";
                    }
                }
                else
                {
                    Session["Branch_per"] = "0";
                }
                // Employees are included while their ReginDate plus 45 days is on or after now.
                // For example, a ReginDate 10 days ago gives 35 days ahead and is listed, while
                // one 50 days ago gives 5 days past and is dropped. A ReginDate of 8 characters or
                // fewer falls back to now plus 45 days, so those employees are always listed.
                DataTable employeeRows = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select empid,cardno+' : '+empname  as Empname  from dbo.mst_employee where (case when   len(ReginDate)>8 then  DATEADD(DAY , 45, cast (ReginDate as datetime)) else DATEADD(DAY , 45, cast ( GETDATE() as datetime)) end ) >=GETDATE()   and branchid in(" + branchIds + ") and " + qry1 + qry2 + qry3 + qry4 + "  and   Deptid in(" + Session["Department_per"].ToString() + ")  Order By Empname");
                chkemployeelist.DataSource = employeeRows;
                chkemployeelist.DataTextField = employeeRows.Columns[1].ToString();
                chkemployeelist.DataValueField = employeeRows.Columns[0].ToString();
                chkemployeelist.DataBind();

                // All ticks are cleared before the stored selection is reapplied, so only
                // employees saved on the holiday end up ticked.
                foreach (ListItem li in chkemployeelist.Items)
                {
                    li.Selected = false;
                }
                if (dt.Rows.Count > 0)
                {
                    // The stored Empid value is a comma-separated id list, as written by
                    // cmdShowReport_Click, and is spliced directly into IN (...). An empty value
                    // makes this query fail, and the outer catch then leaves every box unticked.
                    DataTable selectedEmployees = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select empid,cardno+' : '+empname  as Empname  from dbo.mst_employee where (case when   len(ReginDate)>8 then  DATEADD(DAY , 45, cast (ReginDate as datetime)) else DATEADD(DAY , 45, cast ( GETDATE() as datetime)) end ) >=GETDATE()   and empid in(" + dt.Rows[0]["Empid"].ToString() + ")  Order By Empname");

                    // A throw-away CheckBoxList is used only as a lookup of saved employee ids
                    // through FindByValue. It is never added to the page.
                    CheckBoxList selectedList = new CheckBoxList();
                    selectedList.DataSource = selectedEmployees;
                    selectedList.DataTextField = selectedEmployees.Columns[1].ToString();
                    selectedList.DataValueField = selectedEmployees.Columns[0].ToString();
                    selectedList.DataBind();

                    foreach (ListItem li in chkemployeelist.Items)
                    {
                        try
                        {
                            // FindByValue returns null for an employee who was not saved on the
                            // holiday. Reading Value then throws, and the empty catch leaves that
                            // item unticked.
                            if (selectedList.Items.FindByValue(li.Value.Trim().ToString()).Value == li.Value)
                            {
                                li.Selected = true;
                            }
                        }
                        catch (Exception ex)
                        {
                        }
                    }
                }
            }
            catch(Exception ex)
            {
            }
        }
    }

    /// <summary>
    /// Ensures that dbo.mst_Holiday has an Empid column. The first statement adds it as
    /// varchar(5000), and the second converts it to XML. Each statement is wrapped separately, so
    /// an error such as the column already existing is ignored and the second statement is still
    /// attempted. It runs on every initial page load.
    /// </summary>
    private void fun1()
    {
        try
        {
             Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "Alter  Table dbo.mst_Holiday Add Empid varchar(5000)");
        }
        catch (Exception ex)
        {
        }
        try
        {
             Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "ALTER TABLE  Dbo.mst_Holiday ALTER COLUMN Empid XML");
        }
        catch (Exception ex)
        {
        }
    }

    /// <summary>
    /// Rebinds the employee list when the designation selection changes. Unlike fillemployee, it
    /// also filters on DesigID through qry4 and does not apply the session's permitted-department
    /// list. For every list, the "all" option does not drop the filter; it lists every id currently
    /// shown, so employees are still limited to the visible companies, branches and departments.
    /// </summary>
    private void fillemployeeDesig()
    {
        qry1 = "";
        qry2 = "";
        qry3 = "";
        qry4 = "";

        if (FewCompany.Checked == true)
        {
            // Here each fragment starts with "And" or "and", because the employee query's WHERE
            // already ends with the date condition. For example, ticked companies 2 and 5 give "
            // And companyid in(2,5)".
            qry1 = " And companyid in(";
            foreach (ListItem li in chkcompanylist.Items)
            {
                if (li.Selected)
                {
                    // NumericId throws on any value that is not an integer. This happens outside
                    // the try below, so such a value ends the handler before any query runs.
                    qry1 = qry1 + NumericId(li.Value) + ",";
                }
            }
            qry1 = qry1.Remove(qry1.Length - 1);
            qry1 = qry1 + ")";
        }
        else
        {
            qry1 = " And companyid in(";
            foreach (ListItem li in chkcompanylist.Items)
            {
                qry1 = qry1 + NumericId(li.Value) + ",";
            }
            qry1 = qry1.Remove(qry1.Length - 1);
            qry1 = qry1 + ")";
        }

        if (Allshift1.Checked == true)
        {
            qry2 = "and BranchID in(";
            foreach (ListItem li in Chkshiftlist.Items)
            {
                if (li.Selected)
                {
                    qry2 = qry2 + NumericId(li.Value) + ",";
                }
            }
            qry2 = qry2.Remove(qry2.Length - 1);
            qry2 = qry2 + ")";
        }
        else
        {
            qry2 = "and BranchID in(";
            foreach (ListItem li in Chkshiftlist.Items)
            {
                qry2 = qry2 + NumericId(li.Value) + ",";
            }
            qry2 = qry2.Remove(qry2.Length - 1);
            qry2 = qry2 + ")";
        }
        if (optfewDesignation.Checked == true)
        {
            qry3 = "and deptid in(";
            foreach (ListItem li in chkdepartmentlist.Items)
            {
                if (li.Selected)
                {
                    qry3 = qry3 + NumericId(li.Value) + ",";
                }
            }
            qry3 = qry3.Remove(qry3.Length - 1);
            qry3 = qry3 + ")";
        }
        else
        {
            qry3 = "and deptid in(";
            foreach (ListItem li in chkdepartmentlist.Items)
            {
                qry3 = qry3 + NumericId(li.Value) + ",";
            }
            qry3 = qry3.Remove(qry3.Length - 1);
            qry3 = qry3 + ")";
        }

        // The optFewEmployee0 radio chooses between ticked designations and every listed
        // designation for the DesigID filter.
        if (optFewEmployee0.Checked == true)
        {
            qry4 = "and DesigID in(";
            foreach (ListItem li in ChkDesignationList.Items)
            {
                if (li.Selected)
                {
                    qry4 = qry4 + NumericId(li.Value) + ",";
                }
            }
            qry4 = qry4.Remove(qry4.Length - 1);
            qry4 = qry4 + ")";
        }
        else
        {
            qry4 = "and DesigID in(";
            foreach (ListItem li in ChkDesignationList.Items)
            {
                qry4 = qry4 + NumericId(li.Value) + ",";
            }
            qry4 = qry4.Remove(qry4.Length - 1);
            qry4 = qry4 + ")";
        }
        try
        {
            // branchIds is set here, but the employee query below does not read it. The branch
            // filter comes only from qry2.
            string branchIds = "";
            if (Session["Branch_per"] != null)
            {
                branchIds = Session["Branch_per"].ToString();
            }
            else
            {
                Session["Branch_per"] = "0";
            }
        DataTable employeeRows = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select Distinct empid,cardno+' : ' +empname as Empname  from dbo.mst_employee where (case when   len(ReginDate)>8 then  DATEADD(DAY , 45, cast (ReginDate as datetime)) else DATEADD(DAY , 45, cast ( GETDATE() as datetime)) end ) >=GETDATE()    " + qry1 + qry2 + qry3 + qry4 + " Order By Empname");
        // An empty result clears the list explicitly. Binding an empty table would also work, but
        // clearing makes the empty state independent of DataSource.
        if (employeeRows.Rows.Count > 0)
        {
            chkemployeelist.DataSource = employeeRows;
            chkemployeelist.DataTextField = employeeRows.Columns[1].ToString();
            chkemployeelist.DataValueField = employeeRows.Columns[0].ToString();
            chkemployeelist.DataBind();
        }
        else
        {
            chkemployeelist.Items.Clear();
            chkemployeelist.DataBind();
        }
        }
        catch (Exception ex)
        {
        }
    }
    /// <summary>
    /// Saves the holiday. It first rejects '=', '&lt;' and '&gt;' in the three text inputs by
    /// blanking the offending field and returning without any message. It then collects employee
    /// ids, inserts or updates the holiday row, and marks attendance. Any exception not caught
    /// inside shows the generic "check your input" alert.
    /// </summary>
    protected void cmdShowReport_Click(object sender, EventArgs e)
    {
        try
        {
            string empIds = "";
          

            char[] invalidChars = new char[] { '=', '<', '>' };
            if (txtholidate.Value.IndexOfAny(invalidChars) >= 0)
            {
                txtholidate.Value = "";
                return;
            }
            if (txtholidayname.Text.IndexOfAny(invalidChars) >= 0)
            {
                txtholidayname.Text = "";
                return;
            }
            if (txtholiadjustdate.Text.IndexOfAny(invalidChars) >= 0)
            {
                txtholiadjustdate.Text = "";
                return;
            }



            if (optFewEmployee.Checked == true || optFewEmployee.Checked == false)
            {
                empIds = "";

                // In few-employees mode only ticked employees are saved. Otherwise every employee
                // currently in the list is saved, which reflects whatever filters produced that
                // list.
                if (optFewEmployee .Checked == true)
                {
                    foreach (ListItem li in chkemployeelist.Items)
                    {
                        if (li.Selected)
                        {
                            empIds = empIds + NumericId(li.Value) + ",";
                        }
                    }
                }
                else
                {
                    foreach (ListItem li in chkemployeelist.Items)
                    {
                        empIds = empIds + NumericId(li.Value) + ",";
                    }
                }
                // Cuts the trailing comma. For example, "12,15," becomes "12,15" and "5," becomes
                // "5". An empty string stays empty and skips the attendance update below.
                if (empIds.Length > 1)
                {
                    empIds = empIds.Remove(empIds.Length - 1);
                }

                // AdjustmentDate is always stored as this fixed value, whatever is typed in the
                // adjustment-date box.
                string effectiveDate = "1900/01/01";

                string holidayDate;
                // Converts the dd/MM/yyyy form value to yyyy/MM/dd for SQL. A value shorter than
                // 10 characters makes Substring throw, which the outer catch reports as "check
                // your input".
                holidayDate = txtholidate.Value.Substring(6, 4) + "/" + txtholidate.Value.Substring(3, 2) + "/" + txtholidate.Value.Substring(0, 2);

                bool isAdjustment = chkadjust.Checked;

               int res = 0;

               
                int Rec_id = Convert.ToInt32(Request.QueryString["RowId"].ToString());

                // RowId 0 inserts a new holiday, and any other value updates that HoliDayId.
                // Parsing runs again here, so a missing RowId fails the save.
                if (Rec_id == 0)
                {
                    try
                    {
                        if (res == 0)
                        {
                            int adjustmentFlag = 0;
                            if (chkadjust.Checked)
                            {
                                 adjustmentFlag = 1;
                            }
                            else
                            {
                                 adjustmentFlag = 0;
                            }
                            // The insert stores CompId as the literal 1 and By_User as the session
                            // uid. Empid gets the comma-separated employee ids. Single quotes in
                            // the name, date and description are doubled to keep them inside their
                            // SQL literals, and N'...' keeps Unicode text in the name and
                            // description.
                            Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), " INSERT INTO [Mst_Holiday]" + "([HolidayName],[HolidayDate],[CompId],[Description],[IsAdjustment],[AdjustmentDate],[By_User],Empid) VALUES " + "(N'" + txtholidayname.Text.ToString().Trim().Replace("'", "''") + "','" + holidayDate.Replace("'", "''") + "',1" + ",N'" + txtholidaydesc.Text.ToString().Replace("'", "''") + "'" + "," + adjustmentFlag + ",'" + effectiveDate + "'" + "," + Convert.ToInt32(Session["uid"].ToString()) + ",'" + empIds.ToString() + "')");
                            // The attendance update runs only when ids exist, because an empty IN
                            // () is invalid SQL. Each matching attendance row for that date
                            // becomes status 'HLD' with its holiday value set to 1 and its absent,
                            // present and leave values set to 0.
                            if (empIds.Length > 0)
                                Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "Update  TRan_Attendance set Status='HLD',Holiday_value=1,absentvalue=0,presentvalue=0,leavevalue=0  WHere  DateOffice='" + holidayDate.Replace("'", "''") + "' And Empid in(" + empIds + ")");
                            }
                        }

                    catch (Exception ex)
                    {
                        // res 9 is the error code, so the result check below also shows the "Error
                        // In Executing Query" alert. Both alerts use the key "vv", and the later
                        // registration is ignored because the key is already taken.
                        res = 9;
                        string popup = "<script> alert('Message: Please check your input')</script>";
                        this.Page.RegisterStartupScript("vv", popup.ToString());
                    }
                }
                else
                {
                    try
                    {
                        // The update's return code drives the alerts below: 1 means the record
                        // already exists, 9 means an error, and any other value counts as success.
                        // CompId is passed as 1, matching the insert path.
                        res = BusinessObject.UpdateMst_Holiday(txtholidayname.Text, holidayDate, Int32.Parse("1"),txtholidaydesc.Text.ToString() ,chkadjust.Checked, effectiveDate,Convert.ToInt32(Session["uid"].ToString()), Rec_id);
                        // The Empid list and attendance rows change only when the core update
                        // succeeded. A duplicate or failed update leaves the employees and
                        // attendance untouched.
                        if (res != 1 && res != 9)
                        {
                       Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "Update dbo.Mst_Holiday Set Empid='" + empIds + "'  Where HolidayId=" + Rec_id + "");
                            if (empIds.Length > 0)
                                Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "Update  TRan_Attendance set Status='HLD',Holiday_value=1,absentvalue=0,presentvalue=0,leavevalue=0  WHere  DateOffice='" + holidayDate.Replace("'", "''") + "' And Empid in(" + empIds + ")");
                        }
                    }
                    catch (Exception ex)
                    {
                        res = 9;
                        string popup = "<script> alert('Message: Please check your input')</script>";
                        this.Page.RegisterStartupScript("vv", popup.ToString());
                    }
                }

                // Success registers an alert and then redirects to the holiday list.
                if (res == 1)
                {
                    string popup = "<script> alert('Message: This Record Alaready Exist')</script>";
                    this.Page.RegisterStartupScript("vv", popup.ToString());
                    txtholidayname.Focus();
                }

                else if (res == 9)
                {
                    string popup = "<script> alert('Message: Error In Executing Query')</script>";
                    this.Page.RegisterStartupScript("vv", popup.ToString());
                    txtholidayname.Focus();
                }
                else
                {
                    string popup = "<script> alert('Message: Your Record Successfully Saved')</script>";
                    this.Page.RegisterStartupScript("vv", popup.ToString());

                    Response.Redirect("HolidayList.aspx");
                }
            }
        }
        catch (Exception ex)
        {
            string popup = "<script> alert('Message: Please check your input')</script>";
            this.Page.RegisterStartupScript("vv", popup.ToString());
        }
    }
    /// <summary>
    /// Leaves the form for the welcome page without saving.
    /// </summary>
    protected void btnClose_Click(object sender, EventArgs e)
    {
        Response.Redirect("Welcome.aspx");
    }
    /// <summary>
    /// Department choices depend on the ticked companies, and the employee list reads the
    /// department list. For that reason departments are rebound first, and then employees.
    /// </summary>
    protected void chkcompanylist_SelectedIndexChanged(object sender, EventArgs e)
    {
        Filldepartment();
        fillemployee();
    }
    /// <summary>
    /// Checks that value parses as a whole number and returns the original text unchanged. Integer
    /// style allows surrounding whitespace and a leading sign, so " 42" passes and is returned with
    /// its space. A value such as "4a" throws FormatException, and a number beyond long range
    /// throws OverflowException. This keeps list values spliced into IN (...) lists numeric.
    /// </summary>
    private static string NumericId(string value)
    {
        long.Parse(value, NumberStyles.Integer, CultureInfo.InvariantCulture);
        return value;
    }
    /// <summary>
    /// Rebinds the department list. In few-companies mode it lists departments of active employees
    /// in the ticked companies. Otherwise it lists departments of any active employee. Both cases
    /// are limited to the session's permitted departments. Rebinding clears any department ticks.
    /// </summary>
    private void Filldepartment()
    {

        if (FewCompany.Checked == true)
        {
            // No leading "And" here, because this fragment is the first condition after WHERE in
            // the join query below. The shared qry1 field is overwritten, and fillemployee
            // rebuilds it afterwards.
            qry1 = "companyid in(";
            foreach (ListItem li in chkcompanylist.Items)
            {
                if (li.Selected)
                {
                    qry1 = qry1 + NumericId(li.Value) + ",";
                }
            }
            qry1 = qry1.Remove(qry1.Length - 1);
            qry1 = qry1 + ")";

            // A query or NumericId failure in few-companies mode leaves the department list
            // unchanged. The else branch has no such guard.
            try
            {
                DataTable departmentRows = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "select Distinct e.deptid ,Dept_name  from  dbo.mst_employee e,dbo.Mst_department d  where  " + qry1 + " and e.deptid=d.deptId and e.active=1 and e.Deptid in(" + Session["Department_per"].ToString() + ")");
                chkdepartmentlist.DataSource = departmentRows;
                chkdepartmentlist.DataTextField = departmentRows.Columns[1].ToString();
                chkdepartmentlist.DataValueField = departmentRows.Columns[0].ToString();
                chkdepartmentlist.DataBind();
            }
            catch (Exception ex)
            {
            }
        }
        else
        {

            DataTable departmentRows = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "select Distinct e.deptid ,Dept_name  from  dbo.mst_employee e,dbo.Mst_department d  where   e.deptid=d.deptId and e.active=1 and e.Deptid in(" + Session["Department_per"].ToString() + ")");
            chkdepartmentlist.DataSource = departmentRows;
            chkdepartmentlist.DataTextField = departmentRows.Columns[1].ToString();
            chkdepartmentlist.DataValueField = departmentRows.Columns[0].ToString();
            chkdepartmentlist.DataBind();
        }
    }
    /// <summary>
    /// Ticks or unticks every company. It does not rebind departments or employees, so dependent
    /// lists refresh only on the next list-change event.
    /// </summary>
    protected void CheckBox1_CheckedChanged(object sender, EventArgs e)
    {
        if (CheckBox1.Checked == true)
        {
            foreach (ListItem li in chkcompanylist.Items)
            {
                li.Selected = true;
            }
        }
        else
        {
            foreach (ListItem li in chkcompanylist.Items)
            {
                li.Selected = false;
            }
        }
    }
    
    /// <summary>
    /// The adjustment-date box is editable only while the adjustment flag is ticked.
    /// </summary>
    protected void chkadjust_CheckedChanged(object sender, EventArgs e)
    {
        if (chkadjust.Checked)
        {
            txtholiadjustdate.Enabled = true;
        }
        else if (!chkadjust.Checked)
        {
            txtholiadjustdate.Enabled = false;
        }
    }
    /// <summary>
    /// Switching the branch radio refreshes departments, then employees, in the same order as the
    /// other cascade handlers.
    /// </summary>
    protected void Allshift_CheckedChanged(object sender, EventArgs e)
    {
        Filldepartment();
        fillemployee();
    }
    /// <summary>
    /// Refills employees from the current filters. The list's enabled state is set only on first
    /// load and in optFewEmployee_CheckedChanged.
    /// </summary>
    protected void optAllemployee_CheckedChanged(object sender, EventArgs e)
    {
        fillemployee();
    }
    /// <summary>
    /// Ticks or unticks every designation without refreshing the employee list.
    /// </summary>
    protected void CheckBox4_CheckedChanged(object sender, EventArgs e)
    {
        if (CheckBox4.Checked == true)
        {
            foreach (ListItem li in ChkDesignationList.Items)
            {
                li.Selected = true;
            }
        }
        else
        {
            foreach (ListItem li in ChkDesignationList.Items)
            {
                li.Selected = false;
            }
        }
    }
    /// <summary>
    /// Ticks or unticks every listed employee. In all-employees mode the save handler ignores ticks
    /// anyway.
    /// </summary>
    protected void CheckBox5_CheckedChanged(object sender, EventArgs e)
    {
        if (CheckBox5.Checked == true)
        {
            foreach (ListItem li in chkemployeelist.Items)
            {
                li.Selected = true;
            }
        }
        else
        {

            foreach (ListItem li in chkemployeelist.Items)
            {
                li.Selected = false;
            }
        }
    }
    /// <summary>
    /// Ticks or unticks every branch without refreshing departments or employees.
    /// </summary>
    protected void CheckBox2_CheckedChanged(object sender, EventArgs e)
    {
        if (CheckBox2.Checked == true)
        {
            foreach (ListItem li in Chkshiftlist.Items)
            {
                li.Selected = true;
            }
        }
        else
        {
            foreach (ListItem li in Chkshiftlist.Items)
            {
                li.Selected = false;
            }
        }
    }
    /// <summary>
    /// Ticks or unticks every department without refreshing employees.
    /// </summary>
    protected void CheckBox3_CheckedChanged(object sender, EventArgs e)
    {
        if (CheckBox3.Checked == true)
        {
            foreach (ListItem li in chkdepartmentlist.Items)
            {
                li.Selected = true;
            }
        }
        else
        {
            foreach (ListItem li in chkdepartmentlist.Items)
            {
                li.Selected = false;
            }
        }
    }
    /// <summary>
    /// Rebinds the employee list from the company, branch and department lists plus the session's
    /// permitted departments, with no designation filter. As in fillemployeeDesig, "all" modes list
    /// every id currently shown rather than dropping the condition. Any failure, including a
    /// non-numeric list value, leaves the list empty.
    /// </summary>
    private void fillemployee()
    {
        qry1 = "";
        qry2 = "";
        qry3 = "";
        

        if (FewCompany.Checked == true)
        {
            qry1 = "And companyid in(";
            foreach (ListItem li in chkcompanylist.Items)
            {
                if (li.Selected)
                {
                    qry1 = qry1 + NumericId(li.Value) + ",";
                }
            }
            qry1 = qry1.Remove(qry1.Length - 1);
            qry1 = qry1 + ")";
        }
        else
        {
            qry1 = "And companyid in(";
            foreach (ListItem li in chkcompanylist.Items)
            {
                qry1 = qry1 + NumericId(li.Value) + ",";
            }
            qry1 = qry1.Remove(qry1.Length - 1);
            qry1 = qry1 + ")";
        }

        if (Allshift1.Checked == true)
        {
            qry2 = "and BranchID in(";
            foreach (ListItem li in Chkshiftlist.Items)
            {
                if (li.Selected)
                {
                    qry2 = qry2 + NumericId(li.Value) + ",";
                }
            }
            qry2 = qry2.Remove(qry2.Length - 1);
            qry2 = qry2 + ")";
        }
        else
        {
            qry2 = "and BranchID in(";
            foreach (ListItem li in Chkshiftlist.Items)
            {
                qry2 = qry2 + NumericId(li.Value) + ",";
            }
            qry2 = qry2.Remove(qry2.Length - 1);
            qry2 = qry2 + ")";
        }
        if (optfewDesignation.Checked == true)
        {
            qry3 = "and deptid in(";
            foreach (ListItem li in chkdepartmentlist.Items)
            {
                if (li.Selected)
                {
                    qry3 = qry3 + NumericId(li.Value) + ",";
                }
            }
            qry3 = qry3.Remove(qry3.Length - 1);
            qry3 = qry3 + ")";
        }
        else
        {
            qry3 = "and deptid in(";
            foreach (ListItem li in chkdepartmentlist.Items)
            {
                qry3 = qry3 + NumericId(li.Value) + ",";
            }
            qry3 = qry3.Remove(qry3.Length - 1);
            qry3 = qry3 + ")";
        }

        // qry4 is cleared so that a designation filter left by fillemployeeDesig in this request
        // is not carried into this query.
        qry4 = "";

        try
        {
            string branchIds = "";
            if (Session["Branch_per"] != null)
            {
                branchIds = Session["Branch_per"].ToString();
            }
            else
            {
                Session["Branch_per"] = "0";
            }

            // Uses the same 45-day ReginDate window as the initial load, plus the session's
            // permitted departments. Employees are de-duplicated with Distinct.
            DataTable employeeRows = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select Distinct empid,cardno+' : ' +empname as Empname  from dbo.mst_employee where (case when   len(ReginDate)>8 then  DATEADD(DAY , 45, cast (ReginDate as datetime)) else DATEADD(DAY , 45, cast ( GETDATE() as datetime)) end ) >=GETDATE()   " + qry1 + qry2 + qry3 + qry4 + "  and Deptid in(" + Session["Department_per"].ToString() + ") Order By Empname");
            if (employeeRows.Rows.Count > 0)
            {
                chkemployeelist.DataSource = employeeRows;
                chkemployeelist.DataTextField = employeeRows.Columns[1].ToString();
                chkemployeelist.DataValueField = employeeRows.Columns[0].ToString();
                chkemployeelist.DataBind();
            }
            else
            {
                chkemployeelist.Items.Clear();
                chkemployeelist.DataBind();
            }
        }
        catch (Exception ex)
        {
            chkemployeelist.Items.Clear();
            chkemployeelist.DataBind();
        }
    }
    protected void txtholidayname_TextChanged(object sender, EventArgs e)
    {

    }
    protected void txtholidaydesc_TextChanged(object sender, EventArgs e)
    {

    }
    protected void txtholiadjustdate_TextChanged(object sender, EventArgs e)
    {

    }

    /// <summary>
    /// Branch changes cascade to departments first and then employees, because fillemployee reads
    /// the rebound department list.
    /// </summary>
    protected void Chkshiftlist_SelectedIndexChanged(object sender, EventArgs e)
    {
        Filldepartment();
        fillemployee();
    }



    /// <summary>
    /// A department change affects only the employee list.
    /// </summary>
    protected void chkdepartmentlist_SelectedIndexChanged(object sender, EventArgs e)
    {
        fillemployee();
    }
    /// <summary>
    /// A designation change uses the designation-aware fill, which also ignores the session
    /// department limit.
    /// </summary>
    protected void ChkDesignationList_SelectedIndexChanged(object sender, EventArgs e)
    {
        fillemployeeDesig();
    }
    protected void chkemployeelist_SelectedIndexChanged(object sender, EventArgs e)
    {

    }

    /// <summary>
    /// Only enables the employee list. Disabling is left to the initial load.
    /// </summary>
    protected void optFewEmployee_CheckedChanged(object sender, EventArgs e)
    {
        if (optFewEmployee.Checked == true)
        {
            chkemployeelist.Enabled = true;

        }
    }

    /// <summary>
    /// Rebinds the branch list from the permitted branches when all companies are chosen. A missing
    /// or empty session value becomes "0", and Convert.ToString turns a null session value into "".
    /// The value and text fields come from the first two columns of Mst_Branch, and branches are
    /// ordered by company rather than by name. Rebinding clears any branch ticks.
    /// </summary>
    protected void SelectAllCommany_CheckedChanged(object sender, EventArgs e)
    {
        if (SelectAllCommany.Checked == true)
        {
            DataTable branchRows = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select * from Mst_Branch where BranchId in(" + (Convert.ToString(Session["Branch_per"]) == "" ? "0" : Session["Branch_per"].ToString()) + ") order by CompanyID");
            Chkshiftlist.DataSource = branchRows;
            Chkshiftlist.DataTextField = branchRows.Columns[1].ToString();
            Chkshiftlist.DataValueField = branchRows.Columns[0].ToString();
            Chkshiftlist.DataBind();
        }
    }

    protected void optfewdept_CheckedChanged(object sender, EventArgs e)
    {

    }

    protected void Allshift1_CheckedChanged(object sender, EventArgs e)
    {

    }
    /// <summary>
    /// Writes today's date to the console twice: first in the Gregorian calendar with unpadded
    /// month and day, then in the Persian calendar padded to yyyy/MM/dd. It does not change the
    /// page.
    /// </summary>
    protected void Button1_Click(object sender, EventArgs e)
    {
        GregorianCalendar gregorianCalendar = new GregorianCalendar();
        Console.WriteLine(Convert.ToString(gregorianCalendar.GetYear(DateTime.Now) + "/" + gregorianCalendar.GetMonth(DateTime.Now) + "/" + gregorianCalendar.GetDayOfMonth(DateTime.Now)));
        Console.WriteLine("Gregorian date change to Persian date");
        PersianCalendar persianCalendar = new PersianCalendar();
        Console.WriteLine(persianCalendar.GetYear(DateTime.Now).ToString("0000") + "/" + persianCalendar.GetMonth(DateTime.Now).ToString("00") + "/" + persianCalendar.GetDayOfMonth(DateTime.Now).ToString("00"));
    }
}
