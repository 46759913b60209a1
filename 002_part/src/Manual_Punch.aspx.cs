/*
 * Records manual attendance punches for a chosen set of employees, and lists or deletes punches
 * within a date range. On the first request Page_Load adds optional schema pieces, loads captions
 * from a language XML file, checks the user's rights, and binds cascading check-box lists for
 * companies, branches, departments, designations and employees. The selection handlers then
 * rebuild the lower lists from the upper ones through fillBranch, Filldepartment, fillemployee and
 * fillemployeeDesig. cmdsave_Click and Button1_Click both turn the selection into a pipe-separated
 * employee id list for TelreVo.BusinessObject.InsertEmpId, and only then run queries that read
 * dbo.Temp_empid. The fields qry1 to qry4 are shared scratch SQL fragments that most methods
 * overwrite, so a value only holds until the next helper runs.
 */
using System;
using System.Web;

/// <summary>
/// Implements IRequiresSessionState so Session is available in every handler. Almost every query
/// takes its connection string from Session["con"] and its permission filters from the Session keys
/// Company_per, Branch_per and Department_per.
/// </summary>
public class Manual_Punch : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{

    // #############################################
    // ########## RECORD MANUAL PUNCH ##########
    // #############################################
    public static TimeSpan totaltime;
    /// <summary>
    /// Like totaltime, this field is static, so one value is shared by every request and user in
    /// the application. Page_Load resets both to zero on each first load.
    /// </summary>
    public static TimeSpan totaltime1;
    /// <summary>
    /// qry1 to qry3 start as null on each request, because a new page instance serves every
    /// postback. Each helper assigns them before use.
    /// </summary>
    public string qry1;
    public string qry2;
    public string qry3;
    /// <summary>
    /// qry4 serves three purposes: the always-true condition empid=empid on first load, the
    /// designation filter in fillemployeeDesig, and the pipe-separated employee id list passed to
    /// InsertEmpId.
    /// </summary>
    public string qry4 = "";

    protected System.Web.UI.WebControls.Label lblManualPunch;
    protected System.Web.UI.WebControls.Label Label7;
    protected System.Web.UI.HtmlControls.HtmlGenericControl sdd;
    protected System.Web.UI.WebControls.Label lblSelectionBy;
    protected System.Web.UI.WebControls.RadioButton SelectAllCommany;
    protected System.Web.UI.WebControls.Label lblAllCompany;
    protected System.Web.UI.WebControls.RadioButton FewCompany;
    protected System.Web.UI.WebControls.Label lblFewCompany;
    protected System.Web.UI.WebControls.CheckBox CheckBox1;
    protected System.Web.UI.WebControls.Label lblcompanySelectAllDeSelectAll;
    protected System.Web.UI.WebControls.CheckBoxList chkcompanylist;
    protected System.Web.UI.WebControls.RadioButton Allshift;
    protected System.Web.UI.WebControls.Label lblAllBranch;
    protected System.Web.UI.WebControls.RadioButton Allshift1;
    protected System.Web.UI.WebControls.Label lblFewBranch;
    protected System.Web.UI.WebControls.CheckBox CheckBox2;
    protected System.Web.UI.WebControls.Label lblbranchSelectAllDeSelectAll;
    protected System.Web.UI.WebControls.CheckBoxList Chkshiftlist;
    protected System.Web.UI.WebControls.RadioButton AllDesignation;
    protected System.Web.UI.WebControls.Label lblAllDepartment;
    protected System.Web.UI.WebControls.RadioButton optfewDesignation;
    protected System.Web.UI.WebControls.Label lblFewDepartment;
    protected System.Web.UI.WebControls.CheckBox CheckBox3;
    protected System.Web.UI.WebControls.Label lbldeptSelectAllDeSelectAll;
    protected System.Web.UI.WebControls.CheckBoxList chkdepartmentlist;
    protected System.Web.UI.WebControls.RadioButton RadioButton1;
    protected System.Web.UI.WebControls.Label lblAllDesignation;
    protected System.Web.UI.WebControls.RadioButton optFewEmployee0;
    protected System.Web.UI.WebControls.Label lblFewDesignation;
    protected System.Web.UI.WebControls.CheckBox CheckBox4;
    protected System.Web.UI.WebControls.Label lblDesignationSelectAllDeSelectAll;
    protected System.Web.UI.WebControls.CheckBoxList ChkDesignationList;
    protected System.Web.UI.WebControls.RadioButton optAllemployee;
    protected System.Web.UI.WebControls.Label lblAllemployee;
    protected System.Web.UI.WebControls.RadioButton optFewEmployee;
    protected System.Web.UI.WebControls.Label lblFewEmployee;
    protected System.Web.UI.WebControls.CheckBox CheckBox5;
    protected System.Web.UI.WebControls.Label lblemployeeSelectAllDeSelectAll;
    protected System.Web.UI.WebControls.TextBox inputSearch;
    protected System.Web.UI.WebControls.CheckBoxList chkemployeelist;
    protected System.Web.UI.UpdatePanel UpdatePanel1;
    protected System.Web.UI.WebControls.Label lblManualPunchEntry;
    protected System.Web.UI.WebControls.Label lblTimeFormat;
    protected System.Web.UI.WebControls.Label Label1;
    /// <summary>
    /// Read only when Session language is Persian. Its text is cut at positions 0–3, 5–6 and 8–9
    /// and converted into TxtPunchDate.
    /// </summary>
    protected Heidarpour.WebControlUI.DatePicker TxtPunchDate1;
    protected System.Web.UI.WebControls.Panel PanelTxtPunchDate;
    protected System.Web.UI.WebControls.TextBox TxtPunchDate;
    protected System.Web.UI.WebControls.Label Label2;
    /// <summary>
    /// cmdsave_Click uses this in-time only when its value is longer than four characters and not
    /// 00:00.
    /// </summary>
    protected System.Web.UI.HtmlControls.HtmlInputText txttime; // Mono has no HtmlInputGenericControl
    protected System.Web.UI.WebControls.Label lblOutTime;
    /// <summary>
    /// Follows the same length and 00:00 rules as txttime, but for the Out punch.
    /// </summary>
    protected System.Web.UI.HtmlControls.HtmlInputText TxtOutTime; // Mono has no HtmlInputGenericControl
    protected System.Web.UI.WebControls.Label lblRemark;
    protected System.Web.UI.WebControls.TextBox txtremark;
    protected System.Web.UI.WebControls.Label Label8;
    /// <summary>
    /// The item value is MachineNo. cmdsave_Click writes it to Machineno on each inserted punch and
    /// uses it to look up the machine's IP and pwd.
    /// </summary>
    protected System.Web.UI.WebControls.DropDownList Cbodevice;
    protected System.Web.UI.WebControls.Button cmdsave;
    protected System.Web.UI.WebControls.Label Label3;
    protected System.Web.UI.WebControls.Label Label6;
    /// <summary>
    /// When checked, BindData lists only punches whose Ismanual is Y or G. When unchecked, it lists
    /// every punch in the range.
    /// </summary>
    protected System.Web.UI.WebControls.CheckBox ChkManualPunch;
    protected System.Web.UI.WebControls.Label Label4;
    protected Heidarpour.WebControlUI.DatePicker txtfromdate1;
    protected System.Web.UI.WebControls.Panel Paneltxtfromdate;
    protected System.Web.UI.WebControls.TextBox txtfromdate;
    protected System.Web.UI.WebControls.Label Label5;
    protected Heidarpour.WebControlUI.DatePicker txttodate1;
    protected System.Web.UI.WebControls.Panel Paneltxttodate;
    protected System.Web.UI.WebControls.TextBox txttodate;
    protected System.Web.UI.WebControls.Button Button1;
    protected System.Web.UI.WebControls.Button cmdShowReport;
    protected System.Web.UI.WebControls.Button btnClose;
    /// <summary>
    /// Each row carries a check box named cbRows and a data key. cmdShowReport_Click converts that
    /// key to an int and deletes the matching Tran_MachineRawPunchId.
    /// </summary>
    protected System.Web.UI.WebControls.GridView Grid1;
    protected System.Web.UI.HtmlControls.HtmlInputHidden HiddenField3;
    protected System.Web.UI.WebControls.HiddenField HiddenField1;
    protected System.Web.UI.HtmlControls.HtmlGenericControl manualpanch;

    /// <summary>
    /// Runs four schema statements, each in its own try with the error ignored, so one failure (for
    /// example the table or a column already existing) does not stop the rest. The order is: create
    /// Third_PartyApi, insert a row with Chk_ActiveParallelDB 0, add the JSON columns, then add
    /// Lblvalue1 and TxtValue1. The insert and both alters can only succeed once the table exists.
    /// A missing Session["con"] also just makes each step fail silently.
    /// </summary>
    void updatedb()
    {
        try
        {
            // Third_PartyApi Create Table.........................
            Database.ExecuteTextDataTable(Session["con"].ToString(), " Create Table Third_PartyApi (Chk_IsuploadEmpcode int,Chk_upload_Manual_punch int ,Chk_uploadMobile_Att int, Chk_ActiveParallelDB int  ,CBODatabasetype text,txtportno text,txtserverName text,txtdatabasename text,txtusername text,txtpwd text,TxtTableName Nvarchar(Max),txtempcode text,chktxtempcode int,CboEmpcodetype text,txtdigit text,txtLogDateTime text,chktxtLogDateTime int,txtLogDateTimeformat text,txtLogDate text,chktxtLogDate int,txtLogDateFormat text,txtLogTime text,chktxtLogTime int,txtLogTimeFormat text,txtDownloadDateTime text,chktxtDownloadDateTime int,DownloadDateTimeFormat text,txtDirection text,chktxtDirection int,txtin text,txtout text,txtDeviceSerialNumber text,chktxtDeviceSerialNumber int,txtdeviceid text,txtDeviceipAddress text,chktxtDeviceipAddress int,chktxtdeviceid int ,CboDataSendingFormat text )");
        }
        catch (Exception ex)
        {
        }

        try
        {
            Database.ExecuteTextDataTable(Session["con"].ToString(), "Insert into Third_PartyApi(Chk_ActiveParallelDB) Values(0)");
        }
        catch (Exception ex)
        {
        }

        try
        {
            Database.ExecuteTextDataTable(Session["con"].ToString(), " Alter Table Third_PartyApi Add txtJsonArrayName Nvarchar(125), cboJsonType Nvarchar(80) , txtJsonArrayLength Nvarchar(8)");
        }
        catch (Exception ex)
        {
        }


        try
        {
            Database.ExecuteTextDataTable(Session["con"].ToString(), " Alter Table Third_PartyApi Add Lblvalue1 Nvarchar(2000), TxtValue1 Nvarchar(max) ");
        }
        catch (Exception ex)
        {
        }
    }
    /// <summary>
    /// The first three statements run on every request, postbacks included. Everything inside the
    /// IsPostBack check runs only on the first load.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        sdd.Visible = true;
        // AutoPostBack makes each tick in the employee list post back and raise
        // chkemployeelist_SelectedIndexChanged, which shows that employee's shift in Label7.
        chkemployeelist.AutoPostBack = true;
        // Sends no-cache headers, so the browser requests the page again on each visit instead of
        // showing a stored copy.
        Response.Cache.SetCacheability(HttpCacheability.NoCache);
        if (!IsPostBack)
        {
            // Picks the wrapper's CSS class from Database.menutype. Only the value H selects
            // container-fluid; any other value selects container.
            if (Database.menutype == "H")
            {
                manualpanch.Attributes.Add("class", "container-fluid");
            }
            else
            {
                manualpanch.Attributes.Add("class", "container");
            }

            // Runs before anything below reads Third_PartyApi, so the table and its extra columns
            // exist by the time cmdsave_Click queries them.
            updatedb();

            // Captions come from App_Data/<language>.xml. The resulting DataSet must contain a
            // table Manual_Punch whose first row has one column per caption key. A missing file,
            // table or column throws here outside any try and fails the request. With no language
            // in Session, the markup captions stay.
            if (Session["language"] != null)
            {
                string muitilingualstring = Session["language"].ToString().Trim();
                System.Xml.XmlTextReader reader = new System.Xml.XmlTextReader(Server.MapPath("~/App_Data/" + muitilingualstring + ".xml"));
                // Stops the reader from resolving external entities or DTDs referenced by the
                // file.
                reader.XmlResolver = null;
                System.Data.DataSet ds = new System.Data.DataSet();
                ds.ReadXml(reader);
                reader.Close();
                // Zero tables means the file held nothing the DataSet could map, so the markup
                // captions stay.
                if (ds.Tables.Count != 0)
                {
                    this.lblManualPunch.Text = ds.Tables["Manual_Punch"].Rows[0]["lblManualPunch"].ToString();
                    this.lblSelectionBy.Text = ds.Tables["Manual_Punch"].Rows[0]["lblSelectionBy"].ToString();
                    this.lblcompanySelectAllDeSelectAll.Text = ds.Tables["Manual_Punch"].Rows[0]["lblcompanySelectAllDeSelectAll"].ToString();
                    this.lblbranchSelectAllDeSelectAll.Text = ds.Tables["Manual_Punch"].Rows[0]["lblbranchSelectAllDeSelectAll"].ToString();
                    this.lbldeptSelectAllDeSelectAll.Text = ds.Tables["Manual_Punch"].Rows[0]["lbldeptSelectAllDeSelectAll"].ToString();
                    this.lblDesignationSelectAllDeSelectAll.Text = ds.Tables["Manual_Punch"].Rows[0]["lblDesignationSelectAllDeSelectAll"].ToString();
                    this.lblemployeeSelectAllDeSelectAll.Text = ds.Tables["Manual_Punch"].Rows[0]["lblemployeeSelectAllDeSelectAll"].ToString();

                    this.lblAllCompany.Text = ds.Tables["Manual_Punch"].Rows[0]["lblAllCompany"].ToString();
                    this.lblFewCompany.Text = ds.Tables["Manual_Punch"].Rows[0]["lblFewCompany"].ToString();
                    this.lblAllBranch.Text = ds.Tables["Manual_Punch"].Rows[0]["lblAllBranch"].ToString();
                    this.lblFewBranch.Text = ds.Tables["Manual_Punch"].Rows[0]["lblFewBranch"].ToString();
                    this.lblAllDepartment.Text = ds.Tables["Manual_Punch"].Rows[0]["lblAllDepartment"].ToString();
                    this.lblFewDepartment.Text = ds.Tables["Manual_Punch"].Rows[0]["lblFewDepartment"].ToString();
                    this.lblAllDesignation.Text = ds.Tables["Manual_Punch"].Rows[0]["lblAllDesignation"].ToString();
                    this.lblFewDesignation.Text = ds.Tables["Manual_Punch"].Rows[0]["lblFewDesignation"].ToString();
                    this.lblAllemployee.Text = ds.Tables["Manual_Punch"].Rows[0]["lblAllemployee"].ToString();
                    this.lblFewEmployee.Text = ds.Tables["Manual_Punch"].Rows[0]["lblFewEmployee"].ToString();
                    this.Label4.Text = ds.Tables["Manual_Punch"].Rows[0]["lblfromdate"].ToString();
                    this.Label5.Text = ds.Tables["Manual_Punch"].Rows[0]["lbltodate"].ToString();
                    // Label6 and Button1 share the cmdview caption key.
                    this.Label6.Text = ds.Tables["Manual_Punch"].Rows[0]["cmdview"].ToString();
                    this.lblManualPunchEntry.Text = ds.Tables["Manual_Punch"].Rows[0]["lblManualPunchEntry"].ToString();
                    this.lblTimeFormat.Text = ds.Tables["Manual_Punch"].Rows[0]["lblTimeFormat"].ToString();
                    this.Label1.Text = ds.Tables["Manual_Punch"].Rows[0]["lbldate"].ToString();
                    this.Label2.Text = ds.Tables["Manual_Punch"].Rows[0]["lblintime"].ToString();
                    this.lblOutTime.Text = ds.Tables["Manual_Punch"].Rows[0]["lblouttime"].ToString();
                    this.lblRemark.Text = ds.Tables["Manual_Punch"].Rows[0]["lblremark"].ToString();
                    this.cmdsave.Text = ds.Tables["Manual_Punch"].Rows[0]["cmdsave"].ToString();
                    this.Button1.Text = ds.Tables["Manual_Punch"].Rows[0]["cmdview"].ToString();
                    this.cmdShowReport.Text = ds.Tables["Manual_Punch"].Rows[0]["cmdshowreport"].ToString();
                    this.btnClose.Text = ds.Tables["Manual_Punch"].Rows[0]["cmdclose"].ToString();
                    this.ChkManualPunch.Text = ds.Tables["Manual_Punch"].Rows[0]["chkmanualpunch"].ToString();
                }
            }

            // Resets the shared static totals on every first load, whichever user triggers it.
            totaltime = TimeSpan.Parse("00:00:00");
            totaltime1 = TimeSpan.Parse("00:00:00");
            Aspose.Excel.License license = new Aspose.Excel.License();
            license.SetLicense((System.IO.Stream)null);
            // CheckRights runs before the uid check. With no uid, Session["uid"].ToString() throws
            // inside its try and found becomes false. Its redirect needs a non-null uid, though,
            // so control returns here and the next check sends the user to Default.aspx.
            CheckRights();

            if (Session["uid"] == null)
            {
                // On .NET Framework, Response.Redirect(url) ends the response by throwing
                // ThreadAbortException. The return covers any host where execution continues.
                Response.Redirect("Default.aspx");
                return;
            }
            try
            {
                // Display text is MachineNo / in_Out /pwd and the value is MachineNo. If the query
                // fails, the list stays empty, and cmdsave_Click later stores the empty
                // SelectedValue as Machineno.
                System.Data.DataTable devices = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select    MachineNo+' / '+  in_Out+' /' + pwd  as nameofdevice ,MachineNo from  dbo.mst_machineType1   ");

                this.Cbodevice.DataSource = devices;
                this.Cbodevice.DataTextField = "nameofdevice";
                this.Cbodevice.DataValueField = "MachineNo";
                this.Cbodevice.DataBind();
            }
            catch (Exception ex)
            {

            }
            try
            {
                // Adds the Remark column that the inserts in cmdsave_Click write. Once the column
                // exists, this statement fails and the error is ignored.
                Database.ExecuteText(Session["con"].ToString(), "Alter table tran_machinerawpunch  add Remark varchar(100)");
            }
            catch (Exception ex)
            {

            }
            string companyIds;
            companyIds = "";
            // Session Company_per must be set: a null value throws here outside any try. An empty
            // string skips binding and leaves the company list empty. The value is pasted into
            // IN(...), so it must be a comma-separated id list such as 1,3.
            if ((Session["Company_per"]).ToString().Length > 0)
            {
                companyIds = Session["Company_per"].ToString();
                System.Data.DataTable dt;

                dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select Distinct CompanyId,Companyname from dbo.Mst_Company where   CompanyId in(" + companyIds + ")  order By CompanyId ");
                chkcompanylist.DataSource = dt;
                chkcompanylist.DataTextField = dt.Columns[1].ToString();
                chkcompanylist.DataValueField = dt.Columns[0].ToString();
                chkcompanylist.DataBind();
            }


            string branchIds = "";
            // A null or empty Branch_per becomes "0", so the IN list is never empty. It then
            // matches only BranchId 0.
            if ((Session["Branch_per"]) != null)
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
            string query;
            query = "Select  BranchId,Branch_name from   dbo.Mst_Branch where BranchId in(" + branchIds + ") Order By  Branch_Name ";
            System.Data.DataTable branches;
            branches = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), query);
            Chkshiftlist.DataSource = branches;
            Chkshiftlist.DataTextField = branches.Columns[1].ToString();
            Chkshiftlist.DataValueField = branches.Columns[0].ToString();
            Chkshiftlist.DataBind();
            System.Data.DataTable departments;
            // Lists only departments that have employees in the permitted branches and that appear
            // in Session Department_per. A null Department_per throws here outside any try.
            departments = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select Distinct * from dbo.mst_Department  where Deptid in(Select Distinct DeptID  from dbo.mst_employee Where  BranchId in(" + branchIds + "))  and  Deptid in(" + Session["Department_per"].ToString() + ") order by Dept_Name");
            chkdepartmentlist.DataSource = departments;
            chkdepartmentlist.DataTextField = departments.Columns[1].ToString();
            chkdepartmentlist.DataValueField = departments.Columns[0].ToString();
            chkdepartmentlist.DataBind();
            System.Data.DataTable designations;
            // Designations are not filtered by any permission key; every row of mst_designation is
            // listed.
            designations = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select Distinct * from dbo.mst_designation  order by Desig_name");
            ChkDesignationList.DataSource = designations;
            ChkDesignationList.DataTextField = designations.Columns[1].ToString();
            ChkDesignationList.DataValueField = designations.Columns[0].ToString();
            ChkDesignationList.DataBind();
            qry1 = "";
            qry2 = "";
            qry3 = "";

            // These radio states are the markup defaults, because this block only runs on the
            // first load.
            if (optFewEmployee.Checked == true)
            {
                chkemployeelist.Enabled = true;

            }

            if (optAllemployee.Checked == true)
            {
                chkemployeelist.Enabled = false;
            }
            // With companies 3 and 5 selected, the loop builds companyid in(3,5, and Remove drops
            // the trailing comma. The closing bracket then gives companyid in(3,5). With nothing
            // selected, Remove drops the opening bracket itself, leaving companyid in).
            if (FewCompany.Checked == true)
            {
                qry1 = "companyid in(";
                foreach (System.Web.UI.WebControls.ListItem item in chkcompanylist.Items)
                {
                    if (item.Selected)
                    {
                        qry1 = qry1 + item.Value + ",";
                    }

                }
                qry1 = qry1.Remove(qry1.Length - 1);
                qry1 = (qry1 + ")");

            }
            else
            {
                qry1 = "";
            }

            // qry2 and qry3 begin with "and ", so in the query below they are appended directly
            // after qry1.
            if (Allshift1.Checked == true)
            {
                qry2 = "and BranchID in(";
                foreach (System.Web.UI.WebControls.ListItem item in Chkshiftlist.Items)
                {
                    if (item.Selected)
                    {
                        qry2 = qry2 + item.Value + ",";
                    }

                }
                qry2 = qry2.Remove(qry2.Length - 1);
                qry2 = (qry2 + ")");
            }
            else
            {
                qry2 = "";
            }
            if (optfewDesignation.Checked == true)
            {
                qry3 = "and deptid in(";
                foreach (System.Web.UI.WebControls.ListItem item in chkdepartmentlist.Items)
                {
                    if (item.Selected)
                    {
                        qry3 = qry3 + item.Value + ",";
                    }

                }
                qry3 = qry3.Remove(qry3.Length - 1);
                qry3 = (qry3 + ")");

            }
            else
            {
                qry3 = "";
            }
            qry4 = "";
            // qry4 becomes the always-true condition empid=empid only when all three filters are
            // empty. This gives the "and " that ends the query text below a right-hand side.
            if (qry1.Length == 0 && qry2.Length == 0 && qry3.Length == 0)
            {
                qry4 = "empid=empid ";
            }

            try
            {
                // Applies the same Branch_per fallback again. A null value is stored back as "0"
                // for later handlers.
                if ((Session["Branch_per"]) != null)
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
                System.Data.DataTable employees;
                // The case expression keeps an employee while ReginDate plus 45 days has not
                // passed. An employee registered 50 days ago is excluded. An empty ReginDate has
                // length 0 (at most 8), so GETDATE() plus 45 days is used and the employee is
                // always kept. Text is the lower-cased name followed by the code in brackets. Any
                // error leaves the list empty.
                employees = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select empid,LOWER(empname) +'('+Empcode +')'   as Empname   from dbo.mst_employee where  (case when   len(ReginDate) > 8 then  DATEADD(DAY, 45, cast(ReginDate as datetime)) else DATEADD(DAY, 45, cast(GETDATE() as datetime)) end) >= GETDATE()   and branchid in(" + branchIds + ") and " + qry1 + qry2 + qry3 + qry4 + "  and  Deptid in(" + Session["Department_per"].ToString() + ") Order By Empname");
                chkemployeelist.DataSource = employees;
                chkemployeelist.DataTextField = employees.Columns[1].ToString();
                chkemployeelist.DataValueField = employees.Columns[0].ToString();
                chkemployeelist.DataBind();
            }
            catch (Exception ex)
            {

            }
            // Binds the grid once with the fixed-filter query, so it renders with its header
            // before the user asks for a range.
            BindData1();
        }
    }


    /// <summary>
    /// For each "all" radio that is checked, selects every item in the matching list. RadioButton1
    /// maps to ChkDesignationList and AllDesignation to chkdepartmentlist. Unchecked radios leave
    /// their list as it is, and nothing is deselected.
    /// </summary>
    private void checkall()
    {
        if (SelectAllCommany.Checked == true)
        {
            foreach (System.Web.UI.WebControls.ListItem item in chkcompanylist.Items)
            {
                item.Selected = true;
            }
        }
        if (Allshift.Checked == true)
        {
            foreach (System.Web.UI.WebControls.ListItem item in Chkshiftlist.Items)
            {
                item.Selected = true;
            }
        }
        if (AllDesignation.Checked == true)
        {
            foreach (System.Web.UI.WebControls.ListItem item in chkdepartmentlist.Items)
            {
                item.Selected = true;
            }
        }
        if (RadioButton1.Checked == true)
        {
            foreach (System.Web.UI.WebControls.ListItem item in ChkDesignationList.Items)
            {
                item.Selected = true;
            }
        }
        if (optAllemployee.Checked == true)
        {
            foreach (System.Web.UI.WebControls.ListItem item in chkemployeelist.Items)
            {
                item.Selected = true;
            }
        }
    }
    /// <summary>
    /// Lets the user stay only when their permission list contains the number 32. Otherwise it
    /// redirects to welcome.aspx.
    /// </summary>
    private void CheckRights()
    {
        string rights = "";
        Boolean found = false;
        //Getting All Access Rights
        try
        {
            //WHENEVER CRETAE NEW PAGE THEN NEW PAGE RIGHTS SETTING ALSO SHOULD BE DONE
            if (Session["uid"].ToString() != "emp")
            {
                // Reads the per column of the user's Mst_user row. If no row matches, Rows[0]
                // throws, the catch below sets found to false, and the user is redirected.
                rights = (Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select * from  Mst_user Where  User_Id=" + (Session["uid"].ToString().Trim() ?? "")).Rows[0]["per"]).ToString();
            }
            else
            {
                // This fixed list has no 32, so for uid emp found stays false and the redirect
                // below always happens.
                rights = "21,42,43,52,27";
            }
            string permissionNumber = "";
            int checkvalue = 32;

            //Checking all values one by one
            foreach (char c in rights)
            {
                // Walks the list one character at a time. For "21,32,5", the first comma compares
                // 21 (no match) and the second compares 32 (match). The trailing 5 is handled
                // after the loop because no comma follows it.
                if (c.ToString() == ",")
                {
                    if (checkvalue == Convert.ToInt32(permissionNumber))
                    {
                        found = true;
                    }
                    permissionNumber = "";
                }
                else
                {
                    // Trimming each character drops spaces, so "21, 32" still yields 32.
                    permissionNumber = permissionNumber + c.ToString().Trim();
                }
            }
            int lastValue;
            // TryParse handles the last segment, so an empty or non-numeric tail simply fails to
            // match. An empty rights string leaves found false.
            if (int.TryParse(permissionNumber, out lastValue) && lastValue == checkvalue)
            {
                found = true;
            }
        }
        catch (Exception)
        {
            // Any exception resets found to false, even if 32 already matched. For example,
            // Convert.ToInt32 throws on "a" in "32,a,5", or on the empty segment in "21,,32".
            found = false;
        }

        //If No Such Rights is available
        if (found == false && Session["uid"] != null)
        {
            // Redirects only when uid exists. A missing uid is redirected to Default.aspx by
            // Page_Load instead.
            Response.Redirect("welcome.aspx");
        }
    }

    /// <summary>
    /// With FewCompany checked, rebinds the branch list to the branches of the selected companies.
    /// Otherwise it rebinds the department list to every department in Department_per and leaves
    /// the branch list alone.
    /// </summary>
    private void fillBranch()
    {
        if (FewCompany.Checked == true)
        {
            qry1 = "CompanyID in(";
            foreach (System.Web.UI.WebControls.ListItem item in chkcompanylist.Items)
            {
                if (item.Selected)
                {
                    qry1 = qry1 + item.Value + ",";
                }

            }
            qry1 = qry1.Remove(qry1.Length - 1);
            qry1 = (qry1 + ")");
            try
            {
                System.Data.DataTable branches;
                // These branches are not filtered by Branch_per. A query error, such as the
                // "CompanyID in)" text from an empty selection, is swallowed and the branch list
                // keeps its items.
                branches = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select * from Mst_Branch Where  (" + qry1 + ") Order by  Branch_Name");
                Chkshiftlist.DataSource = branches;
                Chkshiftlist.DataTextField = branches.Columns[1].ToString();
                Chkshiftlist.DataValueField = branches.Columns[0].ToString();
                Chkshiftlist.DataBind();
            }
            catch (Exception ex)
            {

            }
        }
        else
        {
            // This branch is not wrapped in a try, so a null Department_per or a query error
            // surfaces to the calling handler.
            System.Data.DataTable departments;
            departments = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select Distinct * from dbo.mst_Department  where    Deptid in(" + Session["Department_per"].ToString() + ") order by Dept_Name");
            chkdepartmentlist.DataSource = departments;

            chkdepartmentlist.DataTextField = departments.Columns[1].ToString();
            chkdepartmentlist.DataValueField = departments.Columns[0].ToString();
            chkdepartmentlist.DataBind();
        }
    }


    /// <summary>
    /// Rebuilds the employee list from four filters: company, branch, department and designation.
    /// In "few" mode each filter uses only the selected items of its list; in the other mode it
    /// uses every item listed. The result is not limited by Branch_per.
    /// </summary>
    private void fillemployeeDesig()
    {
        //======COMPANY
        qry1 = "";
        qry2 = "";
        qry3 = "";
        qry4 = "";
        if (FewCompany.Checked == true)
        {
            // Starts with " And" because it is appended straight after the date condition in the
            // query below.
            qry1 = " And companyid in(";
            foreach (System.Web.UI.WebControls.ListItem item in chkcompanylist.Items)
            {
                if (item.Selected)
                {
                    qry1 = qry1 + item.Value + ",";
                }

            }
            qry1 = qry1.Remove(qry1.Length - 1);
            qry1 = (qry1 + ")");
        }
        else
        {
            // Uses every listed company, selected or not, so "all" still means only the companies
            // currently shown.
            qry1 = " And companyid in(";
            foreach (System.Web.UI.WebControls.ListItem item in chkcompanylist.Items)
            {
                qry1 = qry1 + item.Value + ",";
            }
            qry1 = qry1.Remove(qry1.Length - 1);
            qry1 = (qry1 + ")");
        }
        //======BRANCH
        if (Allshift1.Checked == true)
        {
            qry2 = "and BranchID in(";
            foreach (System.Web.UI.WebControls.ListItem item in Chkshiftlist.Items)
            {
                if (item.Selected)
                {
                    qry2 = qry2 + item.Value + ",";
                }

            }
            qry2 = qry2.Remove(qry2.Length - 1);
            qry2 = (qry2 + ")");
        }
        else
        {
            qry2 = "and BranchID in(";
            foreach (System.Web.UI.WebControls.ListItem item in Chkshiftlist.Items)
            {
                qry2 = qry2 + item.Value + ",";
            }
            qry2 = qry2.Remove(qry2.Length - 1);
            qry2 = (qry2 + ")");
        }


        //=======DEPARTMENT

        if (optfewDesignation.Checked == true)
        {
            qry3 = "and deptid in(";
            foreach (System.Web.UI.WebControls.ListItem item in chkdepartmentlist.Items)
            {
                if (item.Selected)
                {
                    qry3 = qry3 + item.Value + ",";
                }

            }
            qry3 = qry3.Remove(qry3.Length - 1);
            qry3 = (qry3 + ")");

        }
        else
        {
            qry3 = "and deptid in(";
            foreach (System.Web.UI.WebControls.ListItem item in chkdepartmentlist.Items)
            {
                qry3 = qry3 + item.Value + ",";
            }
            qry3 = qry3.Remove(qry3.Length - 1);
            qry3 = (qry3 + ")");
        }


        //======DESIGNATION
        if (optFewEmployee0.Checked == true)
        {
            // The designation filter lives in qry4 here. fillemployee clears qry4 instead, so only
            // this method filters by designation.
            qry4 = "and DesigID in(";
            foreach (System.Web.UI.WebControls.ListItem item in ChkDesignationList.Items)
            {
                if (item.Selected)
                {
                    qry4 = qry4 + item.Value + ",";
                }

            }
            qry4 = qry4.Remove(qry4.Length - 1);
            qry4 = (qry4 + ")");

        }
        else
        {
            qry4 = "and DesigID in(";
            foreach (System.Web.UI.WebControls.ListItem item in ChkDesignationList.Items)
            {
                qry4 = qry4 + item.Value + ",";
            }
            qry4 = qry4.Remove(qry4.Length - 1);
            qry4 = (qry4 + ")");
        }
        try
        {
            if ((Session["Branch_per"]) != null)
            {
                string branchIds;
                branchIds = Session["Branch_per"].ToString();
            }
            else
            {
                Session["Branch_per"] = "0";
            }
            System.Data.DataTable employees;
            // Distinct collapses duplicate rows. The same 45-day registration rule and
            // Department_per filter as Page_Load apply.
            employees = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select Distinct empid,LOWER(empname) +'('+Empcode +')'   as Empname   from dbo.mst_employee where (case when   len(ReginDate) > 8 then  DATEADD(DAY, 45, cast(ReginDate as datetime)) else DATEADD(DAY, 45, cast(GETDATE() as datetime)) end) >= GETDATE()   " + qry1 + qry2 + qry3 + qry4 + "  and  Deptid in(" + Session["Department_per"].ToString() + ") Order By Empname");
            // When nothing matches, the items are cleared so employees from the previous filter do
            // not stay listed.
            if (employees.Rows.Count > 0)
            {
                chkemployeelist.DataSource = employees;
                chkemployeelist.DataTextField = employees.Columns[1].ToString();
                chkemployeelist.DataValueField = employees.Columns[0].ToString();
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
    /// Rebuilds the employee list like fillemployeeDesig, but without a designation filter and with
    /// the Branch_per restriction added. cmdsave_Click and Button1_Click call it in "all employees"
    /// mode, so its result is exactly the set of employees they pass to InsertEmpId.
    /// </summary>
    private void fillemployee()
    {
        //======COMPANY
        qry1 = "";
        qry2 = "";
        qry3 = "";
        if (FewCompany.Checked == true)
        {
            // No leading space is needed: the query text puts two spaces after the branchid
            // condition before these fragments.
            qry1 = "And companyid in(";
            foreach (System.Web.UI.WebControls.ListItem item in chkcompanylist.Items)
            {
                if (item.Selected)
                {
                    qry1 = qry1 + item.Value + ",";
                }

            }
            qry1 = qry1.Remove(qry1.Length - 1);
            qry1 = (qry1 + ")");
        }
        else
        {
            qry1 = "And companyid in(";
            foreach (System.Web.UI.WebControls.ListItem item in chkcompanylist.Items)
            {
                qry1 = qry1 + item.Value + ",";
            }
            qry1 = qry1.Remove(qry1.Length - 1);
            qry1 = (qry1 + ")");
        }
        //======BRANCH
        if (Allshift1.Checked == true)
        {
            qry2 = "and BranchID in(";
            foreach (System.Web.UI.WebControls.ListItem item in Chkshiftlist.Items)
            {
                if (item.Selected)
                {
                    qry2 = qry2 + item.Value + ",";
                }

            }
            qry2 = qry2.Remove(qry2.Length - 1);
            qry2 = (qry2 + ")");
        }
        else
        {
            qry2 = "and BranchID in(";
            foreach (System.Web.UI.WebControls.ListItem item in Chkshiftlist.Items)
            {
                qry2 = qry2 + item.Value + ",";
            }
            qry2 = qry2.Remove(qry2.Length - 1);
            qry2 = (qry2 + ")");
        }
        //=======DEPARTMENT

        if (optfewDesignation.Checked == true)
        {
            qry3 = "and deptid in(";
            foreach (System.Web.UI.WebControls.ListItem item in chkdepartmentlist.Items)
            {
                if (item.Selected)
                {
                    qry3 = qry3 + item.Value + ",";
                }

            }
            qry3 = qry3.Remove(qry3.Length - 1);
            qry3 = (qry3 + ")");

        }
        else
        {
            qry3 = "and deptid in(";
            foreach (System.Web.UI.WebControls.ListItem item in chkdepartmentlist.Items)
            {
                qry3 = qry3 + item.Value + ",";
            }
            qry3 = qry3.Remove(qry3.Length - 1);
            qry3 = (qry3 + ")");
        }
        //===========
        qry4 = "";


        try
        {
            string branchIds;
            branchIds = "";
            if ((Session["Branch_per"]) != null)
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
            System.Data.DataTable employees;
            // Combines the 45-day registration rule, Branch_per, the three fragments and
            // Department_per. Branch_per falls back to "0" as in Page_Load.
            employees = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select empid,LOWER(empname) +'('+Empcode +')'   as Empname  from dbo.mst_employee where    (case when   len(ReginDate)>8 then  DATEADD(DAY , 45, cast (ReginDate as datetime)) else DATEADD(DAY , 45, cast ( GETDATE() as datetime)) end ) >=GETDATE()  and branchid in(" + branchIds + ")  " + qry1 + qry2 + qry3 + qry4 + "  and  Deptid in(" + Session["Department_per"].ToString() + ")  Order By Empname");
            if (employees.Rows.Count > 0)
            {
                chkemployeelist.DataSource = employees;
                chkemployeelist.DataTextField = employees.Columns[1].ToString();
                chkemployeelist.DataValueField = employees.Columns[0].ToString();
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
            // Any failure clears the list. Callers that read every item then build an empty
            // employee id list.
            chkemployeelist.Items.Clear();
            chkemployeelist.DataBind();
        }
    }

    /// <summary>
    /// With Allshift1 checked, lists departments that have employees in the selected branches and
    /// appear in Department_per. Otherwise it lists every department in Department_per.
    /// </summary>
    private void Filldepartment()
    {
        string branchIds;
        branchIds = "";
        if (Allshift1.Checked == true)
        {
            qry1 = "BranchID in(";
            foreach (System.Web.UI.WebControls.ListItem item in Chkshiftlist.Items)
            {
                if (item.Selected)
                {
                    branchIds = branchIds + item.Value + ",";
                }

            }
            // For branches 2 and 4, branchIds becomes "2,4,", then "2,4", then "2,4)". That extra
            // bracket closes the subquery in the statement below.
            if (branchIds.Length > 1)
            {
                branchIds = branchIds.Remove(branchIds.Length - 1);
                branchIds = (branchIds + ")");
            }

            try
            {
                System.Data.DataTable departments;
                // With "2,4)" the text reads BranchId in (2,4)) and Deptid in(...), so the
                // Department_per test applies to the outer query. With no branch selected,
                // branchIds is empty, the SQL fails, and the catch leaves the list unchanged.
                departments = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select * from Mst_Department Where DeptId in(Select DeptId  from Mst_Employee  WHere BranchId in (" + branchIds + ")   and  Deptid in(" + Session["Department_per"].ToString() + ") order BY Dept_name");
                chkdepartmentlist.DataSource = departments;
                chkdepartmentlist.DataTextField = departments.Columns[1].ToString();
                chkdepartmentlist.DataValueField = departments.Columns[0].ToString();
                chkdepartmentlist.DataBind();

            }
            catch (Exception ex)
            {

            }
        }
        else
        {
            // Not wrapped in a try, so errors here reach the calling handler.
            System.Data.DataTable departments;
            departments = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select Distinct * from dbo.mst_Department  where    Deptid in(" + Session["Department_per"].ToString() + ") order by Dept_Name");
            chkdepartmentlist.DataSource = departments;

            chkdepartmentlist.DataTextField = departments.Columns[1].ToString();
            chkdepartmentlist.DataValueField = departments.Columns[0].ToString();
            chkdepartmentlist.DataBind();
        }
    }
    /// <summary>
    /// Fills the grid with punches in the from–to range, for the employees currently in
    /// dbo.Temp_empid. Callers must run InsertEmpId first.
    /// </summary>
    private void BindData()
    {
        string qry;
        System.Data.DataTable dt;
        if (ChkManualPunch.Checked)
        {
            string fromDate, toDate;
            // Slices dd/MM/yyyy text into yyyyMMdd: characters 6–9 give the year, 3–4 the month
            // and 0–1 the day. Style 112 in the query gives the same layout, so the string BETWEEN
            // compares in date order. Text shorter than ten characters makes Substring throw,
            // which the caller's catch turns into an alert.
            fromDate = (txtfromdate.Text.Substring(6, 4) + txtfromdate.Text.Substring(3, 2) + txtfromdate.Text.Substring(0, 2));
            toDate = (txttodate.Text.Substring(6, 4) + txttodate.Text.Substring(3, 2) + txttodate.Text.Substring(0, 2));
            // Joins employee, Temp_empid, department and punch rows through empid, DeptId and
            // CardNo. A punch whose card number matches no employee is not listed. Style 109 shows
            // the punch time as text with seconds and milliseconds.
            qry = "Select Tran_MachineRawPunchId as Rwid,Empname,Dept_Name,t1.Cardno,CONVERT(VARCHAR(26), PunchDateTime, 109) as PunchDateTime from  dbo.Mst_Employee e, dbo.Temp_empid t ,dbo.Mst_department d ,dbo.Tran_MachineRawPunch t1 where e.empid=t.empid And e.Deptid=d.DeptId  and e.CardNo=t1.cardno  and  convert(char(10),punchdatetime,112) between '" + fromDate.Replace("'", "''") + "' and  '" + toDate.Replace("'", "''") + "' and      Ismanual in('Y','G')  order by PunchDateTime ";
            dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), qry);
            Grid1.DataSource = dt;
            Grid1.ShowHeader = true;
            Grid1.EmptyDataText = "No Data Found";
            Grid1.DataBind();
        }
        else
        {
            string fromDate, toDate;
            fromDate = (txtfromdate.Text.Substring(6, 4) + txtfromdate.Text.Substring(3, 2) + txtfromdate.Text.Substring(0, 2));
            toDate = (txttodate.Text.Substring(6, 4) + txttodate.Text.Substring(3, 2) + txttodate.Text.Substring(0, 2));
            // Same query without the Ismanual filter, so device punches and manual punches are
            // both listed.
            qry = "Select Tran_MachineRawPunchId as Rwid,Empname,Dept_Name,t1.Cardno,CONVERT(VARCHAR(26), PunchDateTime, 109) as PunchDateTime from  dbo.Mst_Employee e, dbo.Temp_empid t ,dbo.Mst_department d ,dbo.Tran_MachineRawPunch t1 where e.empid=t.empid And e.Deptid=d.DeptId  and e.CardNo=t1.cardno  and  convert(char(10),punchdatetime,112) between '" + fromDate.Replace("'", "''") + "' and  '" + toDate.Replace("'", "''") + "' order by PunchDateTime ";
            System.Data.DataTable punches;
            punches = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), qry);
            Grid1.DataSource = punches;

            Grid1.EmptyDataText = "No Data Found";
            Grid1.DataBind();
        }
    }
    /// <summary>
    /// Binds the grid using a query whose date and card filters are fixed literals, so its content
    /// never depends on user input.
    /// </summary>
    private void BindData1()
    {
        string qry;
        qry = "Select Tran_MachineRawPunchId as Rwid,Empname,Dept_Name,t1.Cardno,CONVERT(VARCHAR(26), PunchDateTime, 109) as PunchDateTime from  dbo.Mst_Employee e, dbo.Temp_empid t ,dbo.Mst_department d ,dbo.Tran_MachineRawPunch t1 where e.empid=t.empid And e.Deptid=d.DeptId  and e.CardNo=t1.cardno  and  convert(char(10),punchdatetime,112) between '20910910' and  '20910910' and  Ismanual='Y' AND t1.CARDNO='-998888' order by PunchDateTime";
        System.Data.DataTable dt;
        dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), qry);
        Grid1.DataSource = dt;
        Grid1.EmptyDataText = "No Data Found";
        Grid1.ShowHeader = true;
        Grid1.DataBind();

    }
    /// <summary>
    /// JavaScriptStringEncode escapes quotes and backslashes, so a message containing an apostrophe
    /// still forms a valid script string. Every alert on this page uses the key vv, and only the
    /// first script registered under a key is emitted. So only the first alert of a request reaches
    /// the browser.
    /// </summary>
    private void ShowAlert(string message)
    {
        string script = string.Format("<script>alert('{0}')</script>", HttpUtility.JavaScriptStringEncode(message));
        Page.RegisterStartupScript("vv", script);
    }
    /// <summary>
    /// Inserts In and Out punches for the chosen date and times for every selected employee.
    /// Duplicates are skipped and each new punch can also be forwarded to the third-party routines.
    /// </summary>
    protected void cmdsave_Click(object sender, EventArgs e)
    {
        try
        {
            // For Persian users the picker text is cut at fixed positions and converted to
            // dd/MM/yyyy. Short or empty picker text makes Substring throw, which shows the date
            // alert and stops the save.
            if (Convert.ToString(Session["language"]) == "Persian")
            {
                this.TxtPunchDate.Text = Database.getEnglishDate(this.TxtPunchDate1.Text.Substring(0, 4), this.TxtPunchDate1.Text.Substring(5, 2), this.TxtPunchDate1.Text.Substring(8, 2), "dd/MM/yyyy");
            }
        }
        catch (Exception ex)
        {
            string script;
            script = "<script> alert('Message: Please select Punch Date')</script>";
            Page.RegisterStartupScript("vv", script.ToString());
            return;
        }

        try
        {
            qry4 = "";
            // These checks only register an alert; execution continues with whatever was selected.
            if (FewCompany.Checked == true)
            {
                qry1 = "";
                foreach (System.Web.UI.WebControls.ListItem item in chkcompanylist.Items)
                {
                    if (item.Selected)
                    {
                        qry1 = qry1 + item.Value + ",";
                    }

                }
                if ((qry1.Trim().ToString().Equals("")))
                {
                    string script;
                    script = "<script> alert('Message: Please select company name')</script>";
                    Page.RegisterStartupScript("vv", script.ToString());
                }
            }

            // Reuses qry1 as a scratch list, overwriting the company list built above.
            if (optfewDesignation.Checked == true)
            {
                qry1 = "";
                foreach (System.Web.UI.WebControls.ListItem item in chkdepartmentlist.Items)
                {
                    if (item.Selected)
                    {
                        qry1 = qry1 + item.Value + ",";
                    }

                }
                if ((qry1.Trim().ToString().Equals("")))
                {
                    string script;
                    script = "<script> alert('Message: Please select department name')</script>";
                    Page.RegisterStartupScript("vv", script.ToString());
                }
            }

            // Builds ids such as 12|15| with a trailing pipe. That list is what InsertEmpId
            // receives.
            if (optFewEmployee.Checked == true)
            {
                qry4 = "";
                foreach (System.Web.UI.WebControls.ListItem item in chkemployeelist.Items)
                {
                    if (item.Selected)
                    {
                        qry4 = qry4 + item.Value + "|";
                    }
                }
                if ((qry4.Trim().ToString().Equals("")))
                {
                    string script;
                    script = "<script> alert('Message: Please select employee name')</script>";
                    Page.RegisterStartupScript("vv", script.ToString());
                }
            }
            else
            {
                // In "all" mode, fillemployee first refreshes the list from the current filters,
                // then every listed id is taken, selected or not.
                fillemployee();
                qry4 = "";
                foreach (System.Web.UI.WebControls.ListItem item in chkemployeelist.Items)
                {
                    qry4 = qry4 + item.Value + "|";
                }

            }
            // An emp user can only punch for themselves: the list is replaced by their own empid.
            // A null utype throws, and the outer catch shows it as an Error alert.
            if ((Session["utype"]).ToString() == "emp")
            {
                qry4 = Session["empid"].ToString() + "|";
                TelreVo.BusinessObject.InsertEmpId(qry4);
            }
            else
            {
                TelreVo.BusinessObject.InsertEmpId(qry4);
            }


            // الحصول على بيانات الموظفين (CardNo) من Temp_empid
            System.Data.DataTable empTable = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select Empid, CardNo,empcode from  dbo.Mst_EMployee where  Empid in(Select Empid  from  dbo.Temp_empid)");
            // Stops with an alert when Temp_empid yields no employees, for example after an empty
            // selection.
            if (empTable.Rows.Count == 0)
            {
                ShowAlert("No Employee Found");
                return;
            }

            // تحديد فترة التواريخ
            DateTime dateFrom = DateTime.ParseExact(TxtPunchDate.Text, "dd/MM/yyyy", null);
            // Both ends come from the same text box, so the date loop below runs once per
            // employee. Text not in dd/MM/yyyy makes ParseExact throw, which the outer catch
            // reports.
            DateTime dateTo = DateTime.ParseExact(TxtPunchDate.Text, "dd/MM/yyyy", null);

            // Stays false unless the first Third_PartyApi row has Chk_uploadMobile_Att equal to 1.
            // When false, only the local inserts happen.
            bool uploadMobileAttendance = false;
            try
            {
                System.Data.DataTable chkDataTable = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "SELECT ISNULL(Chk_uploadMobile_Att,0) AS Chk_uploadMobile_Att FROM Third_PartyApi");
                if (chkDataTable.Rows.Count > 0)
                {
                    uploadMobileAttendance = chkDataTable.Rows[0]["Chk_uploadMobile_Att"].ToString() == "1";
                }
            }

            catch (Exception ex)
            {
                // Schema repair keyed on exact exception messages. Each attempt swallows its own
                // failure, and the flag stays false for this save.
                if (ex.Message.ToString() == "Column 'txtJsonArrayName' does not belong to table .")
                {
                    try
                    {
                        Database.ExecuteTextDataTable(Session["con"].ToString(), " Alter Table Third_PartyApi Add txtJsonArrayName Nvarchar(125), cboJsonType Nvarchar(80) , txtJsonArrayLength Nvarchar(8)");
                    }
                    catch (Exception ex1)
                    {
                    }
                }

                // This else pairs only with the Lblvalue1 check. Any other message, including the
                // txtJsonArrayName one, therefore also runs the create-table and insert-row
                // attempts.
                if (ex.Message.ToString() == "Column 'Lblvalue1' does not belong to table .")
                {
                    try
                    {
                        Database.ExecuteTextDataTable(Session["con"].ToString(), " Alter Table Third_PartyApi Add Lblvalue1 Nvarchar(2000), TxtValue1 Nvarchar(max) ");
                    }
                    catch (Exception ex1)
                    {
                    }
                }
                else
                {
                    // Third_PartyApi Create Table.........................
                    try
                    {
                        Database.ExecuteTextDataTable(Session["con"].ToString(), " Create Table Third_PartyApi (Chk_IsuploadEmpcode int,Chk_upload_Manual_punch int ,Chk_uploadMobile_Att int, Chk_ActiveParallelDB int  ,CBODatabasetype text,txtportno text,txtserverName text,txtdatabasename text,txtusername text,txtpwd text,TxtTableName Nvarchar(Max),txtempcode text,chktxtempcode int,CboEmpcodetype text,txtdigit text,txtLogDateTime text,chktxtLogDateTime int,txtLogDateTimeformat text,txtLogDate text,chktxtLogDate int,txtLogDateFormat text,txtLogTime text,chktxtLogTime int,txtLogTimeFormat text,txtDownloadDateTime text,chktxtDownloadDateTime int,DownloadDateTimeFormat text,txtDirection text,chktxtDirection int,txtin text,txtout text,txtDeviceSerialNumber text,chktxtDeviceSerialNumber int,txtdeviceid text,txtDeviceipAddress text,chktxtDeviceipAddress int,chktxtdeviceid int ,CboDataSendingFormat text )");
                    }
                    catch (Exception ex1)
                    {
                    }

                    try
                    {
                        Database.ExecuteTextDataTable(Session["con"].ToString(), "Insert into Third_PartyApi(Chk_ActiveParallelDB) Values(0)");
                    }
                    catch (Exception ex1)
                    {
                    }
                }
            }

            // Tracks whether at least one punch was written, which decides the final message.
            bool anyInserted = false;



            // 2) دريافة الجهاز المختار (سجّل I/O)
            string deviceId = Cbodevice.SelectedValue.ToString();
            // ============================
            //جلب PWW و IP الجهاز من الجدول mst_machineType1
            // ============================
            System.Data.DataTable machineInfo = Database.ExecuteTextDataTable(
                HttpContext.Current.Session["con"].ToString(),
                "SELECT TOP 1 MachineIp, pwd FROM mst_machineType1 WHERE MachineNo = '" + deviceId.Replace("'", "''") + "'"
            );
            // Both stay empty when no machine row matches the selected MachineNo. They are passed
            // on unchanged to the upload routines.
            string PWWcoded = "";
            string bioMetricIP = "";

            if (machineInfo.Rows.Count > 0)
            {
                PWWcoded = machineInfo.Rows[0]["pwd"].ToString();
                bioMetricIP = machineInfo.Rows[0]["MachineIp"].ToString();
            }
            foreach (System.Data.DataRow dr in empTable.Rows)
            {
                // The employee's CardNo is the key stored in Tran_MachineRawPunch. payCode is
                // always an empty string in the inserts below.
                string bioMetricID = dr["CardNo"].ToString();
                string payCode = "";

                for (DateTime currentDate = dateFrom; currentDate <= dateTo; currentDate = currentDate.AddDays(1))
                {
                    // Rebuilds the date as text so the typed time can be appended to it.
                    string dateStr = currentDate.ToString("yyyy/MM/dd");

                    // -------------------------
                    // (A) Punch-In
                    // -------------------------
                    if (txttime.Value.Length > 4 && txttime.Value != "00:00")
                    {
                        // Reached only when the in-time is longer than four characters and is not
                        // 00:00. So 09:30 passes, while 9:30 (four characters) skips the In punch
                        // without a message. The time is appended exactly as typed.
                        string inDateTime = dateStr + " " + txttime.Value.Trim();

                        // التحقق من عدم وجود نفس الـ biometricID + نفس وقت الـ punch-In
                        System.Data.DataTable checkIn = Database.ExecuteTextDataTable(
                            HttpContext.Current.Session["con"].ToString(),
                            "SELECT COUNT(*) AS Cnt FROM Tran_MachineRawPunch WHERE CardNo='" + bioMetricID + "' AND PunchDatetime='" + inDateTime.Replace("'", "''") + "'"
                        );

                        // COUNT(*) always returns one row. A punch counts as a duplicate only when
                        // both card number and exact timestamp match.
                        if (Convert.ToInt32(checkIn.Rows[0]["Cnt"]) == 0)
                        {
                            // إدخال
                            Database.ExecuteText(
                                HttpContext.Current.Session["con"].ToString(),
                                "INSERT INTO dbo.Tran_MachineRawPunch ([CardNo],[PunchDatetime],[P_Day],[ISManual],[PayCode],Remark,inOut,Machineno) VALUES('" + bioMetricID + "', '" + inDateTime.Replace("'", "''") + "','N','Y','" + payCode + "','" + txtremark.Text.Trim().Replace("'", "''") + "','In','" + deviceId.Replace("'", "''") + "')"
                            );
                            anyInserted = true;
                            // Upload errors are caught here, so a failed forward never removes the
                            // local punch just inserted.
                            try
                            {
                                if (uploadMobileAttendance)
                                {
                                    System.Data.DataTable checkDataTable = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "select  txtJsonArrayName  from  Third_PartyApi");
                                    if (checkDataTable.Rows.Count > 0)
                                    {
                                        string txtJsonArrayName = checkDataTable.Rows[0]["txtJsonArrayName"].ToString();
                                        // A blank array name, or the text "Third Party Api",
                                        // selects insert_DatainERPmanual_New. Any other value is
                                        // passed to insert_DatainERPmanual_New_API as the array
                                        // name.
                                        if (txtJsonArrayName.Trim() == "Third Party Api" || txtJsonArrayName.Trim() == "")
                                        {
                                            Zaltezo._7.ThirtPartyApi.insert_DatainERPmanual_New(bioMetricID, deviceId, PWWcoded, bioMetricIP, DateTime.Parse(inDateTime), "In", HttpContext.Current.Session["con"].ToString());
                                        }
                                        else
                                        {
                                            Zaltezo._7.ThirtPartyApi.insert_DatainERPmanual_New_API(bioMetricID, deviceId, PWWcoded, bioMetricIP, DateTime.Parse(inDateTime), "In", HttpContext.Current.Session["con"].ToString(), txtJsonArrayName);
                                        }
                                    }
                                }
                            }
                            catch (Exception ex1)
                            {
                                // Same message-keyed schema repair as above, for In punches only;
                                // the Out branch swallows its upload errors without it.
                                if (ex1.Message.ToString() == "Column 'txtJsonArrayName' does not belong to table .")
                                {
                                    try
                                    {
                                        Database.ExecuteTextDataTable(Session["con"].ToString(), " Alter Table Third_PartyApi Add txtJsonArrayName Nvarchar(125), cboJsonType Nvarchar(80) , txtJsonArrayLength Nvarchar(8)");
                                    }
                                    catch (Exception ex11)
                                    {
                                    }
                                }

                                if (ex1.Message.ToString() == "Column 'Lblvalue1' does not belong to table .")
                                {
                                    try
                                    {
                                        Database.ExecuteTextDataTable(Session["con"].ToString(), " Alter Table Third_PartyApi Add Lblvalue1 Nvarchar(2000), TxtValue1 Nvarchar(max) ");
                                    }
                                    catch (Exception ex11)
                                    {
                                    }
                                }
                                else
                                {
                                    // Third_PartyApi Create Table.........................
                                    try
                                    {
                                        Database.ExecuteTextDataTable(Session["con"].ToString(), " Create Table Third_PartyApi (Chk_IsuploadEmpcode int,Chk_upload_Manual_punch int ,Chk_uploadMobile_Att int, Chk_ActiveParallelDB int  ,CBODatabasetype text,txtportno text,txtserverName text,txtdatabasename text,txtusername text,txtpwd text,TxtTableName Nvarchar(Max),txtempcode text,chktxtempcode int,CboEmpcodetype text,txtdigit text,txtLogDateTime text,chktxtLogDateTime int,txtLogDateTimeformat text,txtLogDate text,chktxtLogDate int,txtLogDateFormat text,txtLogTime text,chktxtLogTime int,txtLogTimeFormat text,txtDownloadDateTime text,chktxtDownloadDateTime int,DownloadDateTimeFormat text,txtDirection text,chktxtDirection int,txtin text,txtout text,txtDeviceSerialNumber text,chktxtDeviceSerialNumber int,txtdeviceid text,txtDeviceipAddress text,chktxtDeviceipAddress int,chktxtdeviceid int ,CboDataSendingFormat text )");
                                    }
                                    catch (Exception ex11)
                                    {
                                    }

                                    try
                                    {
                                        Database.ExecuteTextDataTable(Session["con"].ToString(), "Insert into Third_PartyApi(Chk_ActiveParallelDB) Values(0)");
                                    }
                                    catch (Exception ex11)
                                    {
                                    }
                                }
                            }
                            // Also forwards the punch when ismultiusers is "0" and both ERPtable
                            // flags are set. A failure is ignored and does not affect the local
                            // insert.
                            if (Database.ismultiusers == "0" && Zaltezo._7.ERPtable.Chk_upload_Manual_punch && Zaltezo._7.ERPtable.Chk_ActiveParallelDB)
                            {
                                try
                                {
                                    Zaltezo._7.ERPtable.insert_DatainERPmanual(bioMetricID, "Manual Attendance", "MP", "", DateTime.Parse(inDateTime), "In");
                                }
                                catch
                                {
                                }
                            }
                        }
                        else
                        {
                            // Because alerts share one key, only the first duplicate message (or
                            // other alert) of this request is shown.
                            ShowAlert("Duplicate IN Punch skipped for Biometric ID: " + bioMetricID + " at " + inDateTime);
                        }
                    }

                    // -------------------------
                    // (B) Punch-Out
                    // -------------------------
                    if (TxtOutTime.Value.Length > 4 && TxtOutTime.Value != "00:00")
                    {
                        // The same length and 00:00 rules as the In punch decide whether an Out
                        // punch is written.
                        string outDateTime = dateStr + " " + TxtOutTime.Value.Trim();

                        System.Data.DataTable checkOut = Database.ExecuteTextDataTable(
                            HttpContext.Current.Session["con"].ToString(),
                            "SELECT COUNT(*) AS Cnt FROM Tran_MachineRawPunch WHERE CardNo='" + bioMetricID + "' AND PunchDatetime='" + outDateTime.Replace("'", "''") + "'"
                        );

                        if (Convert.ToInt32(checkOut.Rows[0]["Cnt"]) == 0)
                        {
                            Database.ExecuteText(
                                HttpContext.Current.Session["con"].ToString(),
                                "INSERT INTO dbo.Tran_MachineRawPunch ([CardNo],[PunchDatetime],[P_Day],[ISManual],[PayCode],Remark,inOut,Machineno) VALUES('" + bioMetricID + "', '" + outDateTime.Replace("'", "''") + "','N','Y','" + payCode + "','" + txtremark.Text.Trim().Replace("'", "''") + "','Out','" + deviceId.Replace("'", "''") + "')"
                            );
                            anyInserted = true;
                            // Unlike the In branch, any error here is swallowed without schema
                            // repair.
                            try
                            {
                                if (uploadMobileAttendance)
                                {
                                    System.Data.DataTable checkDataTable = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "select  txtJsonArrayName  from  Third_PartyApi");
                                    if (checkDataTable.Rows.Count > 0)
                                    {
                                        string txtJsonArrayName = checkDataTable.Rows[0]["txtJsonArrayName"].ToString();
                                        if (txtJsonArrayName.Trim() == "Third Party Api" || txtJsonArrayName.Trim() == "")
                                        {
                                            Zaltezo._7.ThirtPartyApi.insert_DatainERPmanual_New(bioMetricID, deviceId, PWWcoded, bioMetricIP, DateTime.Parse(outDateTime), "Out", HttpContext.Current.Session["con"].ToString());
                                        }
                                        else
                                        {
                                            Zaltezo._7.ThirtPartyApi.insert_DatainERPmanual_New_API(bioMetricID, deviceId, PWWcoded, bioMetricIP, DateTime.Parse(outDateTime), "Out", HttpContext.Current.Session["con"].ToString(), txtJsonArrayName);
                                        }
                                    }
                                }
                            }
                            catch
                            {
                            }
                            // The same three conditions as for In decide whether this routine also
                            // receives the Out punch.
                            if (Database.ismultiusers == "0" && Zaltezo._7.ERPtable.Chk_upload_Manual_punch && Zaltezo._7.ERPtable.Chk_ActiveParallelDB)
                            {
                                try
                                {
                                    Zaltezo._7.ERPtable.insert_DatainERPmanual(bioMetricID, "Manual Attendance", "MP", "", DateTime.Parse(outDateTime), "Out");
                                }

                                catch
                                {
                                }
                            }
                        }
                        else
                        {
                            // Like the In branch, a skipped duplicate only registers an alert; the
                            // loop moves on to the next employee.
                            ShowAlert("Duplicate OUT Punch skipped for Biometric ID: " + bioMetricID + " at " + outDateTime);
                        }
                    }
                }
            }

            // تصفير الوقت
            txttime.Value = "00:00";
            // Resetting both times to 00:00 makes a repeated click insert nothing until new times
            // are typed.
            TxtOutTime.Value = "00:00";

            // رسالة النجاح
            if (anyInserted)
            {
                // Both ends of the range are the same punch date. If an earlier alert in this
                // request already used the key vv, this message is not shown.
                ShowAlert("Punches Inserted Successfully for date range: " + TxtPunchDate.Text + " to " + TxtPunchDate.Text);
            }
            else
            {
                ShowAlert("No new punches inserted");
            }
        }
        catch (Exception ex)
        {
            // Catches parse failures, null Session values and database errors from anywhere above.
            // Punches already inserted stay.
            ShowAlert("Error: " + ex.Message);
        }
    }

    /// <summary>
    /// Loads the grid for the chosen range. It puts the selected employees into Temp_empid in the
    /// same way as cmdsave_Click, then calls BindData.
    /// </summary>
    protected void Button1_Click(object sender, EventArgs e)
    {
        try
        {
            if (Convert.ToString(Session["language"]) == "Persian")
            {
                // Both pickers are converted for Persian users. A failure in either shows the
                // range alert and stops.
                this.txtfromdate.Text = Database.getEnglishDate(this.txtfromdate1.Text.Substring(0, 4), this.txtfromdate1.Text.Substring(5, 2), this.txtfromdate1.Text.Substring(8, 2), "dd/MM/yyyy");
                this.txttodate.Text = Database.getEnglishDate(this.txttodate1.Text.Substring(0, 4), this.txttodate1.Text.Substring(5, 2), this.txttodate1.Text.Substring(8, 2), "dd/MM/yyyy");
            }
        }
        catch (Exception ex)
        {
            string script;
            script = "<script> alert('Message: Please select fromdate to Todate')</script>";
            Page.RegisterStartupScript("vv", script.ToString());
            return;
        }

        // A full dd/MM/yyyy date is ten characters. Nine characters passes this check, but
        // Substring(6, 4) in BindData then throws, and the catch below shows the download alert.
        if (txtfromdate.Text.Length < 9)
        {
            string script;
            script = "<script> alert('Message: Please Select From Date ! :')</script>";
            Page.RegisterStartupScript("vv", script.ToString());
            txtfromdate.Focus();
            return;
        }
        if (txttodate.Text.Length < 9)
        {
            string script;
            script = "<script> alert('Message: Please Select To date ! :')</script>";
            Page.RegisterStartupScript("vv", script.ToString());
            txttodate.Focus();
            return;
        }

        try
        {
            // Builds and validates the selection exactly as cmdsave_Click does; the alerts
            // likewise do not stop the flow.
            qry4 = "";
            if (FewCompany.Checked == true)
            {
                qry1 = "";
                foreach (System.Web.UI.WebControls.ListItem item in chkcompanylist.Items)
                {
                    if (item.Selected)
                    {
                        qry1 = qry1 + item.Value + ",";
                    }

                }
                if ((qry1.Trim().ToString().Equals("")))
                {
                    string script;
                    script = "<script> alert('Message: Please select company name')</script>";
                    Page.RegisterStartupScript("vv", script.ToString());
                }
            }

            if (optfewDesignation.Checked == true)
            {
                qry1 = "";
                foreach (System.Web.UI.WebControls.ListItem item in chkdepartmentlist.Items)
                {
                    if (item.Selected)
                    {
                        qry1 = qry1 + item.Value + ",";
                    }

                }
                if ((qry1.Trim().ToString().Equals("")))
                {
                    string script;
                    script = "<script> alert('Message: Please select department name')</script>";
                    Page.RegisterStartupScript("vv", script.ToString());
                }
            }

            if (optFewEmployee.Checked == true)
            {
                qry4 = "";
                foreach (System.Web.UI.WebControls.ListItem item in chkemployeelist.Items)
                {
                    if (item.Selected)
                    {
                        qry4 = qry4 + item.Value + "|";
                    }
                }
                if ((qry4.Trim().ToString().Equals("")))
                {
                    string script;
                    script = "<script> alert('Message: Please select employee name')</script>";
                    Page.RegisterStartupScript("vv", script.ToString());
                }
            }
            else
            {
                fillemployee();
                qry4 = "";
                foreach (System.Web.UI.WebControls.ListItem item in chkemployeelist.Items)
                {
                    qry4 = qry4 + item.Value + "|";
                }

            }
            if ((Session["utype"]).ToString() == "emp")
            {
                qry4 = Session["empid"].ToString() + "|";
                TelreVo.BusinessObject.InsertEmpId(qry4);
            }
            else
            {
                TelreVo.BusinessObject.InsertEmpId(qry4);
            }
            // Must follow InsertEmpId, since BindData joins dbo.Temp_empid.
            BindData();
        }
        catch (Exception ex)
        {
            string script;
            script = "<script> alert('Message: Error During Download Data :')</script>";
            Page.RegisterStartupScript("vv", script.ToString());
        }
    }
    /// <summary>
    /// Deletes every grid row whose cbRows box is ticked, then rebinds the grid with the current
    /// range and Temp_empid contents.
    /// </summary>
    protected void cmdShowReport_Click(object sender, EventArgs e)
    {
        try
        {
            foreach (System.Web.UI.WebControls.GridViewRow row in Grid1.Rows)
            {
                // If a row has no cbRows control, the cast yields null and reading Checked throws.
                // The catch then shows the alert below.
                if (((System.Web.UI.WebControls.CheckBox)row.FindControl("cbRows")).Checked)
                {
                    int idDelete;
                    idDelete = Convert.ToInt32(Grid1.DataKeys[row.RowIndex].Value);

                    // Deletes one punch per statement. If a later delete fails, earlier ones
                    // remain deleted.
                    Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Delete From dbo.Tran_MachineRawPunch Where  Tran_MachineRawPunchId=" + idDelete + "" ?? "");
                }

            }
            // Rebinding reuses the date boxes and the Temp_empid set from the last view. Empty
            // date text makes BindData throw, which the catch reports.
            BindData();
        }
        catch (Exception ex)
        {
            string newscript;

            newscript = "<script> alert('Message: Select Employee first :')</script>";
            Page.RegisterStartupScript("vv", newscript.ToString());
        }
    }

    protected void btnClose_Click(object sender, EventArgs e)
    {
        // #####################
        //  Close send back welcome page
        // #####################
        Response.Redirect("Welcome.aspx");
    }
    /// <summary>
    /// Only validates: TimeSpan.Parse accepts 12:30 but throws on abc, which shows the alert. The
    /// field keeps whatever was typed.
    /// </summary>
    protected void txttime_TextChanged(object sender, EventArgs e)
    {
        try
        {
            TimeSpan.Parse(txttime.Value.Trim());
        }
        catch (Exception ex)
        {
            string script;
            script = "<script> alert('Message: Please Input a valid Time :')</script>";
            Page.RegisterStartupScript("vv", script.ToString());
        }
    }

    /// <summary>
    /// Enables the employee list only in "few" mode, then refreshes it from the current filters.
    /// </summary>
    protected void optAllemployee_CheckedChanged(object sender, EventArgs e)
    {
        if (optFewEmployee.Checked == true)
        {
            chkemployeelist.Enabled = true;

        }

        if (optAllemployee.Checked == true)
        {
            chkemployeelist.Enabled = false;
        }
        fillemployee();
    }
    /// <summary>
    /// Both checks test the same radio. When it is checked, every company is selected and the
    /// branch list is rebound from Branch_per, ordered by CompanyID. A null or empty Branch_per
    /// gives IN(0).
    /// </summary>
    protected void SelectAllCommany_CheckedChanged(object sender, EventArgs e)
    {
        if (SelectAllCommany.Checked == true)
        {

            foreach (System.Web.UI.WebControls.ListItem item in chkcompanylist.Items)
            {
                item.Selected = true;
            }
        }
        if (SelectAllCommany.Checked == true)
        {

            System.Data.DataTable dt;
            dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select * from Mst_Branch where BranchId in(" + (Convert.ToString(Session["Branch_per"]) == "" ? "0" : Session["Branch_per"].ToString()) + ") order by CompanyID");
            Chkshiftlist.DataSource = dt;
            Chkshiftlist.DataTextField = dt.Columns[1].ToString();
            Chkshiftlist.DataValueField = dt.Columns[0].ToString();
            Chkshiftlist.DataBind();
        }

        // The cascade then runs in order: fillBranch may rebind branches again for the selected
        // companies, then Filldepartment and fillemployee use the resulting lists.
        fillBranch();
        Filldepartment();
        fillemployee();
    }

    /// <summary>
    /// Each company change cascades to branches, then departments, then employees.
    /// </summary>
    protected void chkcompanylist_SelectedIndexChanged(object sender, EventArgs e)
    {
        fillBranch();
        Filldepartment();
        fillemployee();
    }
    /// <summary>
    /// Selects every branch when checked, then refreshes departments and employees from that
    /// selection.
    /// </summary>
    protected void Allshift_CheckedChanged(object sender, EventArgs e)
    {
        if (Allshift.Checked == true)
        {
            foreach (System.Web.UI.WebControls.ListItem item in Chkshiftlist.Items)
            {
                item.Selected = true;
            }
        }
        Filldepartment();
        fillemployee();
    }
    /// <summary>
    /// Only the employee list is refreshed; departments keep their current items.
    /// </summary>
    protected void Allshift1_CheckedChanged(object sender, EventArgs e)
    {
        fillemployee();
    }

    /// <summary>
    /// A branch change refreshes departments before employees, so the employee filter sees the new
    /// department list.
    /// </summary>
    protected void Chkshiftlist_SelectedIndexChanged(object sender, EventArgs e)
    {
        Filldepartment();
        fillemployee();
    }
    protected void AllDesignation_CheckedChanged(object sender, EventArgs e)
    {

    }
    protected void optfewdept_CheckedChanged(object sender, EventArgs e)
    {

    }

    /// <summary>
    /// Uses fillemployeeDesig, so a department change also applies the designation filter.
    /// </summary>
    protected void chkdepartmentlist_SelectedIndexChanged(object sender, EventArgs e)
    {
        fillemployeeDesig();
    }
    /// <summary>
    /// Selects every designation when checked. The employee list is not refreshed here.
    /// </summary>
    protected void RadioButton1_CheckedChanged(object sender, EventArgs e)
    {
        if (RadioButton1.Checked == true)
        {
            foreach (System.Web.UI.WebControls.ListItem item in ChkDesignationList.Items)
            {
                item.Selected = true;
            }
        }
    }
    /// <summary>
    /// fillemployee applies no designation filter, so the refreshed employee list does not depend
    /// on the designation selection.
    /// </summary>
    protected void ChkDesignationList_SelectedIndexChanged(object sender, EventArgs e)
    {
        fillemployee();
    }
    /// <summary>
    /// Only enables the list; it does not refresh it.
    /// </summary>
    protected void optFewEmployee_CheckedChanged(object sender, EventArgs e)
    {
        if (optFewEmployee.Checked == true)
        {
            chkemployeelist.Enabled = true;

        }
    }
    /// <summary>
    /// Shows the shift of the first selected employee in Label7 and ignores any later selections.
    /// </summary>
    protected void chkemployeelist_SelectedIndexChanged(object sender, EventArgs e)
    {

        qry1 = "";
        qry2 = "";
        qry3 = "";


        try
        {
            qry4 = "";
            foreach (System.Web.UI.WebControls.ListItem item in chkemployeelist.Items)
            {
                if (item.Selected)
                {
                    // Holds a single empid because the loop breaks after the first selected item.
                    qry4 = qry4 + item.Value;

                    System.Data.DataTable shiftRows;
                    // Takes one shift code of that employee under the same 45-day registration
                    // rule. If no row is found, Label7 keeps its previous text.
                    shiftRows = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), " select 'Shift Code : ' + cast(ShiftCode as Nvarchar) +' Start Time :  '+cast(starttime  as Nvarchar)+' End Time :'+ cast(endtime  as Nvarchar) as shift from mst_shift  where ShiftCode in ( Select Distinct Top 1 Shiftcode  from dbo.mst_employee where     (case when   len(ReginDate) > 8 then  DATEADD(DAY, 45, cast(ReginDate as datetime)) else DATEADD(DAY, 45, cast(GETDATE() as datetime)) end) >= GETDATE()     and empid=" + qry4 + ")");

                    if (shiftRows.Rows.Count > 0)
                    {
                        Label7.Text = shiftRows.Rows[0]["shift"].ToString();
                    }

                    // Stops after the first selected employee, whether or not a shift was found.
                    break;
                }
            }
        }
        catch (Exception ex)
        {

        }

    }
    protected void OptLeaveBalance_CheckedChanged(object sender, EventArgs e)
    {
    }
    /// <summary>
    /// CheckBox1 to CheckBox5 select or clear every item in the company, branch, department,
    /// designation and employee lists respectively. None of them refreshes the dependent lists.
    /// </summary>
    protected void CheckBox1_CheckedChanged(object sender, EventArgs e)
    {
        if (CheckBox1.Checked)
        {
            foreach (System.Web.UI.WebControls.ListItem item in chkcompanylist.Items)
            {
                item.Selected = true;
            }
        }
        else
        {
            foreach (System.Web.UI.WebControls.ListItem item in chkcompanylist.Items)
            {
                item.Selected = false;
            }
        }
    }

    /// <summary>
    /// Ticks or clears every branch without refreshing departments or employees.
    /// </summary>
    protected void CheckBox2_CheckedChanged(object sender, EventArgs e)
    {
        if (CheckBox2.Checked)
        {
            foreach (System.Web.UI.WebControls.ListItem item in Chkshiftlist.Items)
            {
                item.Selected = true;
            }
        }
        else
        {
            foreach (System.Web.UI.WebControls.ListItem item in Chkshiftlist.Items)
            {
                item.Selected = false;
            }
        }
    }

    /// <summary>
    /// Ticks or clears every department without refreshing the employee list.
    /// </summary>
    protected void CheckBox3_CheckedChanged(object sender, EventArgs e)
    {
        if (CheckBox3.Checked)
        {
            foreach (System.Web.UI.WebControls.ListItem item in chkdepartmentlist.Items)
            {
                item.Selected = true;
            }
        }
        else
        {
            foreach (System.Web.UI.WebControls.ListItem item in chkdepartmentlist.Items)
            {
                item.Selected = false;
            }
        }
    }

    /// <summary>
    /// Ticks or clears every designation; the employee list is not refreshed here either.
    /// </summary>
    protected void CheckBox4_CheckedChanged(object sender, EventArgs e)
    {
        if (CheckBox4.Checked)
        {
            foreach (System.Web.UI.WebControls.ListItem item in ChkDesignationList.Items)
            {
                item.Selected = true;
            }
        }
        else
        {
            foreach (System.Web.UI.WebControls.ListItem item in ChkDesignationList.Items)
            {
                item.Selected = false;
            }
        }
    }

    /// <summary>
    /// Ticks or clears every listed employee. That does not raise
    /// chkemployeelist_SelectedIndexChanged, so Label7 is not updated.
    /// </summary>
    protected void CheckBox5_CheckedChanged(object sender, EventArgs e)
    {
        if (CheckBox5.Checked)
        {
            foreach (System.Web.UI.WebControls.ListItem item in chkemployeelist.Items)
            {
                item.Selected = true;
            }
        }
        else
        {
            foreach (System.Web.UI.WebControls.ListItem item in chkemployeelist.Items)
            {
                item.Selected = false;
            }
        }
    }

    protected void FewCompany_CheckedChanged(object sender, EventArgs e)
    {
    }

    protected void TxtOutTime_TextChanged(object sender, EventArgs e)
    {

    }

    protected void Grid1_SelectedIndexChanged(object sender, EventArgs e)
    {

    }
}
