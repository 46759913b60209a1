/*
 * Runs a one-day attendance report page. On first load it checks the session and a permission,
 * applies translated labels from an XML file, and fills the company, branch, department,
 * designation, shift, machine and employee checkbox lists, narrowed by permission id lists held in
 * session. Selection handlers refill the lists below the one that changed, using qry1 to qry4
 * filter fragments that each fill method rebuilds from the current checks. cmdShowReport_Click
 * writes the chosen employees into temp_empid, stores the report name and dates in session, then
 * opens a viewer page chosen by language, or streams a .ddd punch file.
 */
using System;
using System.Collections.Generic;

using System.Web;

using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.SessionState;
using System.Data;
using System.Text;
using TelreVo;
using System.Xml;

public partial class Emp_Daily : System.Web.UI.Page, IRequiresSessionState
{
    /// <summary>
    /// qry1 to qry4 hold SQL WHERE fragments such as "And companyid in(1,2)", built from list
    /// selections. The fill methods and cmdShowReport_Click rebuild them before use. As fields of
    /// the page instance, they last only for the current request.
    /// </summary>
    public string qry1;
    public string qry2;
    /// <summary>
    /// qry3 has no initializer, so it is null until a method assigns it; qry4 starts as an empty
    /// string.
    /// </summary>
    public string qry3, qry4 = "";

    /// <summary>
    /// Returns the Base64 text of the UTF-8 bytes of the input. For example, "500" gives bytes 0x35
    /// 0x30 0x30, which encode as "NTAw". Decryptdata reverses it, and checklic pairs the two when
    /// it writes and reads the config table.
    /// </summary>
    private string Encryptdata(string password)
    {
        string strmsg = string.Empty;
        byte[] encode = new byte[password.Length];
        encode = Encoding.UTF8.GetBytes(password);
        strmsg = Convert.ToBase64String(encode);
        return strmsg;
    }
    /// <summary>
    /// Reverses Encryptdata: Base64 text becomes bytes, then UTF-8 characters, so "NTAw" returns
    /// "500". Input that is not valid Base64 makes Convert.FromBase64String throw a
    /// FormatException, which reaches the caller.
    /// </summary>
    private string Decryptdata(string encryptpwd)
    {
        string decryptpwd = string.Empty;
        UTF8Encoding encodepwd = new UTF8Encoding();
        Decoder Decode = encodepwd.GetDecoder();
        byte[] todecode_byte = Convert.FromBase64String(encryptpwd);
        // GetCharCount sizes the char array exactly, so GetChars fills it completely and the
        // resulting string has no trailing empty characters.
        int charCount = Decode.GetCharCount(todecode_byte, 0, todecode_byte.Length);
        char[] decoded_char = new char[charCount];
        Decode.GetChars(todecode_byte, 0, todecode_byte.Length, decoded_char, 0);
        decryptpwd = new String(decoded_char);
        return decryptpwd;
    }
    /// <summary>
    /// Reads the newest config row and decodes its Totalemployee and FDate values with Decryptdata.
    /// It puts the employee count in Session["users"] and sends the user away when FDate is more
    /// than 365 days old or when the table has no rows. Every exception, including a date that does
    /// not parse, is swallowed by the outer catch.
    /// </summary>
    private void checklic()
    {
        try
        {
            try
            {
                // Both statements share one try block, so if the ALTER fails (SQL Server rejects
                // adding a column that already exists), the UPDATE that stores the encoded "500"
                // is skipped as well.
                Database.ExecuteText((string)Session["con"], "Alter table  config Add    Totalemployee varchar(200)");
                Database.ExecuteText((string)Session["con"], "update dbo.Config  set  Totalemployee='" + Encryptdata("500") + "'");
 
            }
            catch (Exception ex)
            {

            }

            // The subquery picks the row with the largest Id, so only the most recently inserted
            // config row is read.
            DataTable Dt = Database.ExecuteTextDataTable((string)Session["con"], "select  * from  config  where ID=(select MAX(Id) from config)");
            if (Dt.Rows.Count > 0)
            {

                Session["users"] = Decryptdata(Dt.Rows[0]["Totalemployee"].ToString()).Trim();
                DateTime Fdate = DateTime.Parse(Decryptdata(Dt.Rows[0]["FDate"].ToString()));
                // TimeSpan.Days counts whole days. A start 400 days back gives 400 > 365 and
                // redirects; exactly 365 days does not.
                if (DateTime.Now.Subtract(Fdate).Days > 365)
                {
                    Response.Redirect("welcome.aspx");
                }
            }
            else
            {
                Response.Redirect("Licence.aspx");
            }

        }
        catch (Exception ex)
        {

        }
    }
    /// <summary>
    /// Only the session check, the page title and the cache setting run on every request; all list
    /// binding is inside the !IsPostBack block, so postbacks keep what the event handlers produced.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        this.Title = "Report-> Daily Report";
            // Marks the response as not cacheable, so the browser asks the server again instead of
            // showing a stored copy of the page.
            Response.Cache.SetCacheability(HttpCacheability.NoCache);
        try
        {
            // The value is read only to test that it exists. A missing ClientDate1 makes ToString
            // throw, and the catch sends the user to Default.aspx.
            string s = System.Web.HttpContext.Current.Session["ClientDate1"].ToString();
        }
        catch (Exception ex)
        {
            Response.Redirect("Default.aspx");
        }

        if (!this.IsPostBack)
        {
            // Database.menutype "H" selects the full-width "container-fluid" layout class for the
            // daily12 element; any other value gives the fixed-width "container".
            if (Database.menutype == "H")
            {
                daily12.Attributes.Add("class", "container-fluid");
            }
            else
            {
                daily12.Attributes.Add("class", "container");
            }


            string language = "";
            XmlTextReader reader;
            DataSet set;
            // English keeps the texts from the page markup. Any other language loads
            // ~/App_Data/<language>.xml into a DataSet and takes each label text from row 0 of its
            // "Daily" table.
            if (Session["language"] != null)
            {
                language = Session["language"].ToString().Trim();
                if (language != "English")
                {
                    reader = new XmlTextReader(this.Server.MapPath("~/App_Data/" + language + ".xml"));
                    set = new DataSet();
                    set.ReadXml(reader);
                    reader.Close();
                    // The check only guards a file that yields no tables. Each assignment below
                    // still expects a "Daily" table and a column named by its key; the keys mostly
                    // match the control names, apart from a few lowercase prefixes such as
                    // "lblcompanySelectAllDeSelectAll".
                    if (set.Tables.Count != 0)
                    {



                        this.lblDailyReport.Text = set.Tables["Daily"].Rows[0]["lblDailyReport"].ToString();
                        this.lblReportDate.Text = set.Tables["Daily"].Rows[0]["lblReportDate"].ToString();
               
                        this.chknewwindow.Text = set.Tables["Daily"].Rows[0]["chknewwindow"].ToString();
                        this.lblSearchByEmployeeName.Text = set.Tables["Daily"].Rows[0]["lblSearchByEmployeeName"].ToString();
 
                         this.lblSelectionBy.Text = set.Tables["Daily"].Rows[0]["lblSelectionBy"].ToString();
                          this.lblCompanySelectAllDeSelectAll.Text = set.Tables["Daily"].Rows[0]["lblcompanySelectAllDeSelectAll"].ToString();
                       
                        this.lblBranchSelectAllDeSelectAll.Text = set.Tables["Daily"].Rows[0]["lblbranchSelectAllDeSelectAll"].ToString();
                        this.lblDepartmentSelectAllDeSelectAll.Text = set.Tables["Daily"].Rows[0]["lbldeptSelectAllDeSelectAll"].ToString();
                           this.lblDesignationSelectAllDeSelectAll.Text = set.Tables["Daily"].Rows[0]["lblDesignationSelectAllDeSelectAll"].ToString();
                           this.lblEmployeeSelectAllDeSelectAll.Text = set.Tables["Daily"].Rows[0]["lblemployeeSelectAllDeSelectAll"].ToString();
                        this.lblshiftSelectAllDeSelectAll.Text = set.Tables["Daily"].Rows[0]["lblshiftSelectAllDeSelectAll"].ToString();
                        
                        this.lblAllShift.Text = set.Tables["Daily"].Rows[0]["lblAllShift"].ToString();
                        this.lblFewShift.Text = set.Tables["Daily"].Rows[0]["lblFewShift"].ToString();
                        this.lblAllCompany.Text = set.Tables["Daily"].Rows[0]["lblAllCompany"].ToString();
                        this.lblFewCompany.Text = set.Tables["Daily"].Rows[0]["lblFewCompany"].ToString();
                     
                         
                          this.lblAllBranch.Text = set.Tables["Daily"].Rows[0]["lblAllBranch"].ToString();
                        this.lblFewBranch.Text = set.Tables["Daily"].Rows[0]["lblFewBranch"].ToString();
                        this.lblAllDepartment.Text = set.Tables["Daily"].Rows[0]["lblAllDepartment"].ToString();
                        this.lblFewDepartment.Text = set.Tables["Daily"].Rows[0]["lblFewDepartment"].ToString();
                       
                        
                        this.lblAllDesignation.Text = set.Tables["Daily"].Rows[0]["lblAllDesignation"].ToString();
                        this.lblFewDesignation.Text = set.Tables["Daily"].Rows[0]["lblFewDesignation"].ToString();


                     
                        

                          this.lblAllemployee.Text = set.Tables["Daily"].Rows[0]["lblAllemployee"].ToString();
                        this.lblFewEmployee.Text = set.Tables["Daily"].Rows[0]["lblFewEmployee"].ToString();
                     

                         this.lblSelectReport.Text = set.Tables["Daily"].Rows[0]["lblSelectReport"].ToString();
                        this.lblPerformence.Text = set.Tables["Daily"].Rows[0]["lblPerformence"].ToString();
                        this.lblAttendence.Text = set.Tables["Daily"].Rows[0]["lblAttendence"].ToString();
                        this.lblAbsent.Text = set.Tables["Daily"].Rows[0]["lblAbsent"].ToString();
                        this.lblPresent.Text = set.Tables["Daily"].Rows[0]["lblPresent"].ToString();
                        this.lblMissingPunch.Text = set.Tables["Daily"].Rows[0]["lblMissingPunch"].ToString();
                        this.lblDailyPunchingReport.Text = set.Tables["Daily"].Rows[0]["lblDailyPunchingReport"].ToString();
                        this.lblManualPunch.Text = set.Tables["Daily"].Rows[0]["lblManualPunch"].ToString();




                         this.lblDepartmentSummary.Text = set.Tables["Daily"].Rows[0]["lblDepartmentSummary"].ToString();
                         this.lblOutDutyReport.Text = set.Tables["Daily"].Rows[0]["lblOutDutyReport"].ToString();

 
                        
                      
                        this.lblLateArrival.Text = set.Tables["Daily"].Rows[0]["lblLateArrival"].ToString();
                        this.lblEarlyDeparture.Text = set.Tables["Daily"].Rows[0]["lblEarlyDeparture"].ToString();

                        this.lblAllInOutReport.Text = set.Tables["Daily"].Rows[0]["lblAllInOutReport"].ToString();
                        this.lblPerformanceWithLeave.Text = set.Tables["Daily"].Rows[0]["lblPerformanceWithLeave"].ToString();


                        this.lblNytShiftReportWithDate.Text = set.Tables["Daily"].Rows[0]["lblNytShiftReportWithDate"].ToString();
                        this.lblEmpWiseSummary.Text = set.Tables["Daily"].Rows[0]["lblEmpWiseSummary"].ToString();
                        this.lblDDDFormat.Text = set.Tables["Daily"].Rows[0]["lblDDDFormat"].ToString();
                        this.cmdShowReport.Text = set.Tables["Daily"].Rows[0]["cmdShowReport"].ToString();
                        this.btnClose.Text = set.Tables["Daily"].Rows[0]["btnClose"].ToString();
                    }
                }
            }
         
            // For Persian the Gregorian text box is hidden and Panel6 is shown instead.
            // cmdShowReport_Click later converts the txtdate1 value back into txtdate.
            if (Session["language"] == "Persian")
            {
                txtdate.Visible = false;
                Panel6.Visible = true;
            }

            // Runs before any list is filled, so a user without the required permission is
            // redirected before the database lists are loaded.
            CheckRights();



            // Sets the default date to today in dd/MM/yyyy. Every later Substring call depends on
            // this fixed layout: day at index 0, month at 3, year at 6, and two-digit year at 8.
            txtdate.Text = DateTime.Now.ToString("dd/MM/yyyy");

            // The return after Redirect stops the rest of the first-load work when no user id is
            // in session.
            if (Session["uid"] == null)
            {
                Response.Redirect("Default.aspx");
                return;
            }


            // Fills the machine list used by the .ddd export. Only DataTextField is set, so each
            // item's value equals its MachineNo text.
            DataTable dtMachine = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select MachineNo from dbo.mst_machineType1 ");

            DropDownList1.DataSource = dtMachine;
            DropDownList1.DataTextField = "MachineNo";            
            DropDownList1.DataBind();

             

            string companyIds;
            string branchIds;
            DataTable dtCom;
            DataTable branches;
            DataTable dtDept;
            DataTable dtDesignation;
            DataTable shifts;

            companyIds = "";


            // Company_per is a comma-separated id list inserted directly into IN(...). When it is
            // empty, the company list is left unbound.
            if (Session["Company_per"].ToString().Length > 0)
            {

                companyIds = Session["Company_per"].ToString();
                DataTable dtcompany = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select Distinct CompanyId,Companyname from dbo.Mst_Company where   CompanyId in(" + companyIds + ")  order By CompanyId ");
                chkcompanylist.DataSource = dtcompany;
                chkcompanylist.DataTextField = dtcompany.Columns[1].ToString();
                chkcompanylist.DataValueField = dtcompany.Columns[0].ToString();
                chkcompanylist.DataBind();
            }

            branchIds = "";
            
            // A missing or empty Branch_per becomes "0", so the IN (...) below still has one value
            // and stays valid SQL. The missing case is also written back to session.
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
            // The branch rows are bound to Chkshiftlist. Column 0 (BranchId) becomes the item
            // value and column 1 (Branch_name) the text.
            string sql = "Select  BranchId,Branch_name from   dbo.Mst_Branch where BranchId in(" + branchIds + ") Order By  Branch_Name ";

            branches = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), sql);

            Chkshiftlist.DataSource = branches;
            Chkshiftlist.DataTextField = branches.Columns[1].ToString();
            Chkshiftlist.DataValueField = branches.Columns[0].ToString();
            Chkshiftlist.DataBind();



              // Shows only departments that have employees in the permitted branches and whose id
              // is also in Session["Department_per"]. Columns 0 and 1 of mst_Department are taken
              // as id and name.
              dtDept = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select Distinct * from dbo.mst_Department  where Deptid in(Select Distinct DeptID  from dbo.mst_employee Where  BranchId in(" + branchIds + "))  and  Deptid in(" + Session["Department_per"].ToString() + ") order by dept_name");
            chkdepartmentlist.DataSource = dtDept;
            chkdepartmentlist.DataTextField = dtDept.Columns[1].ToString();
            chkdepartmentlist.DataValueField = dtDept.Columns[0].ToString();
            chkdepartmentlist.DataBind();

            // Designations are not filtered by any permission list; every row of mst_designation
            // is listed, ordered by name.
            dtDesignation = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select Distinct * from dbo.mst_designation  Order by  Desig_name");
            ChkDesignationList.DataSource = dtDesignation;
            ChkDesignationList.DataTextField = dtDesignation.Columns[1].ToString();
            ChkDesignationList.DataValueField = dtDesignation.Columns[0].ToString();
            ChkDesignationList.DataBind();
            // UNION ALL adds a synthetic row with id 'OFF' and text 'WEEK OFF' ahead of the real
            // shift codes. The ORDER BY applies to the whole union, so 'OFF' is sorted among the
            // codes rather than kept first.
            shifts = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), " Select 'OFF' as id, 'WEEK OFF' as ShiftCode union all select ShiftCode as id,ShiftCode  from  mst_shift  order by ShiftCode ");

            CheckBoxList1.DataSource = shifts;
            CheckBoxList1.DataTextField = shifts.Columns[1].ToString();
            CheckBoxList1.DataValueField = shifts.Columns[0].ToString();
            CheckBoxList1.DataBind();
            qry1 = "";
            qry2 = "";
            qry3 = "";
            // The employee list is enabled for the "few employees" option and disabled for the
            // "all employees" option.
            if (this.optFewEmployee.Checked)
            {
                this.chkemployeelist.Enabled = true;
            }


            if (this.optAllemployee.Checked)
            {
                this.chkemployeelist.Enabled = false;
                try
                {
                    foreach (ListItem item in this.chkemployeelist.Items)
                    {
                    }
                }
                catch (Exception ex)
                {
                }
            }



            // Joins the selected company values with commas, then removes the trailing comma.
            // Selections 3 and 7 give "companyid in(3,7," and then "companyid in(3,7)".
            if (FewCompany.Checked)
            {
                qry1 = "companyid in(";
                foreach (ListItem fewcomp in chkcompanylist.Items)
                {
                    if (fewcomp.Selected == true)
                    {
                        qry1 = qry1 + fewcomp.Value + ",";
                    }
                }
                qry1 = qry1.Remove(qry1.Length - 1);
                qry1 = qry1 + ")";

            }
            else
            {
                qry1 = "";
            }


            // With Allshift1 checked, qry2 lists the selected Chkshiftlist values, which are
            // branch ids, using the same trailing-comma trim.
            if (Allshift1.Checked)
            {
                qry2 = "and BranchID in(";
                foreach (ListItem fewbranch in Chkshiftlist.Items)
                {
                    if (fewbranch.Selected == true)
                    {
                        qry2 = qry2 + fewbranch.Value + ",";
                    }
                }
                qry2 = qry2.Remove(qry2.Length - 1);
                qry2 = qry2 + ")";

            }
            else
            {
                qry2 = "";
            }

            // optfewDesignation controls the department filter: qry3 lists the selected
            // chkdepartmentlist values.
            if (optfewDesignation.Checked)
            {
                qry3 = "and deptid in(";
                foreach (ListItem fewDepart in chkdepartmentlist.Items)
                {
                    if (fewDepart.Selected == true)
                    {
                        qry3 = qry3 + fewDepart.Value + ",";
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

            // When no filter was built, qry4 becomes " empid=empid ", a condition that is true for
            // every row.
            if (qry1.Length == 0 && qry2.Length == 0 && qry3.Length == 0)
            {
                qry4 = " empid=empid ";

            }
            try
            {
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
                // Lists only the employee whose id is Session["empid"], and only if the row passes
                // the date rule. When ReginDate is longer than 8 characters, ReginDate plus 45
                // days must not be before now: a value 10 days old passes (35 days left), one 60
                // days old fails. Shorter values compare now plus 45 days with now, so they always
                // pass.
                DataTable employees = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select empid,cardno+' : '+empname  as Empname  from dbo.mst_employee where (case when   len(ReginDate)>8 then  DATEADD(DAY , 45, cast (ReginDate as datetime)) else DATEADD(DAY , 45, cast ( GETDATE() as datetime)) end ) >=GETDATE() and empid=" + Session["empid"] + " Order By Empname");
                chkemployeelist.DataSource = employees;
                chkemployeelist.DataTextField = employees.Columns[1].ToString();
                chkemployeelist.DataValueField = employees.Columns[0].ToString();
                chkemployeelist.DataBind();
            }
            catch (Exception ex)
            {
            }
        }
    }

    /// <summary>
    /// Clears All_In_Out_Table, then for each card number whose employee is in Temp_EmpId, reads
    /// that card's raw punches for the txtdate day in time order and writes in/out rows. After each
    /// employee it executes Update_All_In_Out_Table.
    /// </summary>
    private void FillDataInAllIn_OutTable(string fdate, string tdate)
    {

        Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "truncate Table  All_In_Out_Table");

        DataTable employees = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select  CardNo from  dbo.mst_employee     where Empid in(select Empid from dbo.Temp_EmpId)");
        for (int i = 0; i <= employees.Rows.Count - 1; i++)
        {
            // SQL style 103 renders PunchDateTime as dd/mm/yyyy, which matches the txtdate layout.
            // Single quotes in the text are doubled so they stay inside the literal.
            DataTable punches = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select *  from   dbo.Tran_MachineRawPunch Where  CardNo='" + employees.Rows[i]["CardNo"].ToString() + "' And   convert(char(10),PunchDateTime,103)='" + txtdate.Text.Replace("'", "''") + "' Order By PunchDateTime ");

            try
            {
                if (punches.Rows.Count > 0)
                {
                    int srno;
                    int rowcount;
                    int remainder;
                    srno = 1;

                    rowcount = punches.Rows.Count;
                    // Exactly two punches produce one row in which the first punch is both
                    // OfficeDate and intime, and the second is OutTime.
                    if ((rowcount == 2))
                    {
                        Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "Insert into dbo.All_In_Out_Table(srno,Cardno,OfficeDate,intime,OutTime) Values(" + srno + ",'" + employees.Rows[i]["CardNo"].ToString() + "','" + punches.Rows[0]["PunchDateTime"].ToString() + "','" + punches.Rows[0]["PunchDateTime"].ToString() + "','" + punches.Rows[1]["PunchDateTime"].ToString() + "')");
                    }
                    // An odd punch count is reduced by one before pairing. The leftover punch is
                    // written after the loop as a row with no OutTime.
                    remainder = rowcount % 2;
                    if (remainder == 1)
                    {
                        rowcount = rowcount - 1;
                    }
                    int j = 0;
                    for (j = 1; j <= rowcount / 2; j++)
                    {
                        Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "Insert into dbo.All_In_Out_Table(srno,Cardno,OfficeDate,intime,OutTime) Values(" + srno + ",'" + employees.Rows[i]["CardNo"].ToString() + "','" + punches.Rows[j]["PunchDateTime"].ToString() + "','" + punches.Rows[j + 1]["PunchDateTime"].ToString() + "','" + punches.Rows[j + 2]["PunchDateTime"].ToString() + "')");
                        srno = srno + 1;
                    }
                    if (remainder == 1)
                    {
                        Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "Insert into dbo.All_In_Out_Table(srno,Cardno,OfficeDate,intime) Values(" + srno + ",'" + employees.Rows[i]["CardNo"].ToString() + "','" + punches.Rows[j + 1]["PunchDateTime"].ToString() + "','" + punches.Rows[j + 2]["PunchDateTime"].ToString() + "')");
                    }
                }
            }
            catch (Exception ex)
            {
            }


            // An exception while inserting one employee's rows is swallowed; the stored procedure
            // still runs for that employee before the next card is read.
            Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "Exec  Update_All_In_Out_Table");
        }
    }

    /// <summary>
    /// For each "select all" option that is checked, marks every item of its list as selected.
    /// SelectAllCommany covers chkcompanylist, Allshift covers Chkshiftlist, AllDesignation covers
    /// chkdepartmentlist, RadioButton1 covers ChkDesignationList, and optAllemployee covers
    /// chkemployeelist.
    /// </summary>
    private void checkall()
    {
        if (this.SelectAllCommany.Checked)
        {
            try
            {
                foreach (ListItem item in this.chkcompanylist.Items)
                {
                    item.Selected = true;
                }
            }
            catch (Exception ex)
            {
            }
        }
        if (this.Allshift.Checked)
        {
            try
            {
                foreach (ListItem item in this.Chkshiftlist.Items)
                {
                    item.Selected = true;
                }
            }
            catch (Exception ex)
            {
            }
        }
        if (this.AllDesignation.Checked)
        {
            try
            {
                foreach (ListItem item in this.chkdepartmentlist.Items)
                {
                    item.Selected = true;
                }
            }
            catch (Exception ex)
            {
            }
        }
        if (this.RadioButton1.Checked)
        {
            try
            {
                foreach (ListItem item in this.ChkDesignationList.Items)
                {
                    item.Selected = true;
                }
            }
            catch (Exception ex)
            {
            }
        }
        if (this.optAllemployee.Checked)
        {
            try
            {
                foreach (ListItem item in this.chkemployeelist.Items)
                {
                    item.Selected = true;
                }
            }
            catch (Exception ex)
            {
            }
        }
    }

    /// <summary>
    /// Loads the user's comma-separated permission list from Mst_user ("emp" users get a fixed
    /// list) and redirects to welcome.aspx unless permission 42 appears in it.
    /// </summary>
    private void CheckRights()
    {
        string rights ="";
        try
        {
            if (Session["uid"].ToString() != "emp")
            {
              rights = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), ("Select per from  Mst_user Where  User_Id=" + Session["uid"].ToString().Trim())).Rows[0]["per"].ToString();
            }
            else
            {
                rights = "21,42,43,52,27";
            }
            
            string permissionNumber = "";
            int requiredPermission = 42;
            bool found = false;


            // Characters build up a number token until a comma is read; the token is then compared
            // and reset. With "21,42,43,52,27", the first comma compares 21, and the second
            // compares 42 and sets found.
            foreach (char chr in rights)
            {
                if (chr.ToString() == ",")
                {
                    // Convert.ToInt32 throws on a token that is empty or not numeric, which the
                    // catch at the end of the method absorbs.
                    if (requiredPermission == Convert.ToInt32(permissionNumber))
                    {
                        found = true;
                    }
                    permissionNumber = "";
                    continue;
                }
                permissionNumber += chr.ToString().Trim();
            }
            if (found == false)
            {
                Response.Redirect("welcome.aspx");
            }
        }
        catch (Exception ex)
        {
        }
    }
    /// <summary>
    /// Runs when the designation selection changes. It rebuilds all four filter fragments, then
    /// reloads the employee list.
    /// </summary>
    private void fillemployeeDesig()
    {
        qry1 = "";
        qry2 = "";
        qry3 = "";
        qry4 = "";
        // When the "few" option is off, every item in the list is included instead of only the
        // selected ones. Two companies 1 and 2 give " And companyid in(1,2)".
        if (FewCompany.Checked)
        {
            qry1 = " And companyid in(";
            foreach (ListItem fewcomp in chkcompanylist.Items)
            {
                if (fewcomp.Selected == true)
                {
                    qry1 = qry1 + fewcomp.Value + ",";
                }
            }
            qry1 = qry1.Remove(qry1.Length - 1);
            qry1 = qry1 + ")";
        }
        else
        {
            qry1 = " And companyid in(";
            foreach (ListItem fewcomp1 in chkcompanylist.Items)
            {
                qry1 = qry1 + fewcomp1.Value + ",";
            }
            qry1 = qry1.Remove(qry1.Length - 1);
            qry1 = qry1 + ")";
        }
        if (Allshift1.Checked)
        {
            qry2 = "and BranchID in(";
            foreach (ListItem fewbranch in Chkshiftlist.Items)
            {
                if (fewbranch.Selected == true)
                {
                    qry2 = qry2 + fewbranch.Value + ",";
                }
            }
            qry2 = qry2.Remove(qry2.Length - 1);
            qry2 = qry2 + ")";
        }
        else
        {
            qry2 = "and BranchID in(";
            foreach (ListItem fewbranch1 in Chkshiftlist.Items)
            {
                qry2 = qry2 + fewbranch1.Value + ",";
            }
            qry2 = qry2.Remove(qry2.Length - 1);
            qry2 = qry2 + ")";
        }
        if (optfewDesignation.Checked)
        {
            qry3 = "and deptid in(";
            foreach (ListItem fewDepart in chkdepartmentlist.Items)
            {
                if (fewDepart.Selected == true)
                {
                    qry3 = qry3 + fewDepart.Value + ",";
                }
            }
            qry3 = qry3.Remove(qry3.Length - 1);
            qry3 = qry3 + ")";
        }
        else
        {
            qry3 = "and deptid in(";
            foreach (ListItem fewDepart1 in chkdepartmentlist.Items)
            {
                qry3 = qry3 + fewDepart1.Value + ",";
            }
            qry3 = qry3.Remove(qry3.Length - 1);
            qry3 = qry3 + ")";
        }
        // optFewEmployee0 controls the designation filter: qry4 becomes "and DesigID in(...)" over
        // the selected or all ChkDesignationList values.
        if (optFewEmployee0.Checked)
        {
            qry4 = "and DesigID in(";
            foreach (ListItem fewDepart in ChkDesignationList.Items)
            {
                if (fewDepart.Selected == true)
                {
                    qry4 = qry4 + fewDepart.Value + ",";
                }
            }
            qry4 = qry4.Remove(qry4.Length - 1);
            qry4 = qry4 + ")";
        }
        else
        {
            qry4 = "and DesigID in(";
            foreach (ListItem fewDepart1 in ChkDesignationList.Items)
            {
                qry4 = qry4 + fewDepart1.Value + ",";
            }
            qry4 = qry4.Remove(qry4.Length - 1);
            qry4 = qry4 + ")";
        }
        try
        {

            // Only makes sure Session["Branch_per"] holds a value ("0" when it was missing); the
            // branch text itself is not used afterwards.
            if (Session["Branch_per"] != null)
            {

                string branchIds = Session["Branch_per"].ToString();
                if (branchIds.Length == 0)
                {
                }
            }
            else
            {
                Session["Branch_per"] = "0";
            }
            // Binds the employee whose id is Session["empid"] under the same 45-day ReginDate rule
            // used in Page_Load; the fragments built above stay in the fields.
            DataTable employees = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select empid,cardno+' : '+empname  as Empname  from dbo.mst_employee where (case when   len(ReginDate)>8 then  DATEADD(DAY , 45, cast (ReginDate as datetime)) else DATEADD(DAY , 45, cast ( GETDATE() as datetime)) end ) >=GETDATE() and empid=" + Session["empid"] + " Order By Empname");
            // An empty result clears the list, so no employee from an earlier selection remains
            // shown.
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
    /// Rebuilds qry1 to qry3 from the company, branch and department selections and clears qry4,
    /// then reloads chkemployeelist. RadioButton2 picks an unshifted employee query over these
    /// filters; otherwise a shift-based subquery is built first.
    /// </summary>
    private void fillemployee()
    {        
        qry1 = "";
        qry2 = "";
        qry3 = "";

        if (FewCompany.Checked)
        {
            qry1 = "And companyid in(";
            foreach (ListItem fewcomp in chkcompanylist.Items)
            {
                if (fewcomp.Selected == true)
                {
                    qry1 = qry1 + fewcomp.Value + ",";
                }
            }
            qry1 = qry1.Remove(qry1.Length - 1);
            qry1 = qry1 + ")";
        }
        else
        {
            qry1 = "And companyid in(";
            foreach (ListItem fewcomp1 in chkcompanylist.Items)
            {
                qry1 = qry1 + fewcomp1.Value + ",";
            }
            qry1 = qry1.Remove(qry1.Length - 1);
            qry1 = qry1 + ")";
        }
        if (Allshift1.Checked)
        {
            qry2 = "and BranchID in(";
            foreach (ListItem fewbranch in Chkshiftlist.Items)
            {
                if (fewbranch.Selected == true)
                {
                    qry2 = qry2 + fewbranch.Value + ",";
                }
            }
            qry2 = qry2.Remove(qry2.Length - 1);
            qry2 = qry2 + ")";
        }
        else
        {
            qry2 = "and BranchID in(";
            foreach (ListItem fewbranch1 in Chkshiftlist.Items)
            {
                qry2 = qry2 + fewbranch1.Value + ",";
            }
            qry2 = qry2.Remove(qry2.Length - 1);
            qry2 = qry2 + ")";
        }
        if (optfewDesignation.Checked)
        {
            qry3 = "and deptid in(";
            foreach (ListItem fewDepart in chkdepartmentlist.Items)
            {
                if (fewDepart.Selected == true)
                {
                    qry3 = qry3 + fewDepart.Value + ",";
                }
            }
            qry3 = qry3.Remove(qry3.Length - 1);
            qry3 = qry3 + ")";
        }
        else
        {
            qry3 = "and deptid in(";
            foreach (ListItem fewDepart1 in chkdepartmentlist.Items)
            {
                qry3 = qry3 + fewDepart1.Value + ",";
            }
            qry3 = qry3.Remove(qry3.Length - 1);
            qry3 = qry3 + ")";
        }        
        qry4 = "";
        try
        {

            if (Session["Branch_per"] != null)
            {

                string branchIds = Session["Branch_per"].ToString();
                if (branchIds.Length == 0)
                {
                }
            }
            else
            {
                Session["Branch_per"] = "0";
            }
            DataTable employees = null;
            if (RadioButton2.Checked)
            {
                 // Uses active employees whose ReginDate text is shorter than 8 characters,
                 // narrowed by the company, branch and department fragments and by
                 // Session["Department_per"]. Missing spaces before "and" still parse, because SQL
                 // needs none after a closing parenthesis.
                 employees = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select Distinct empid,LOWER(empname) +'('+Empcode +')'  as Empname  from dbo.mst_employee where active=1  and len(ReginDate)<8 and Active=1   " + qry1 + "" + qry2 + "" + qry3 + "" + qry4 + "  and  Deptid in(" + Session["Department_per"].ToString() + ") Order By Empname");
            }
            else
            {
                // Reorders dd/MM/yyyy into MM/dd/yyyy, the layout that SQL style 101 produces for
                // dateoffice, so the two strings can be compared as text.
                string fdate = txtdate.Text.Substring(3, 2) + "/" + txtdate.Text.Substring(0, 2) + "/" + txtdate.Text.Substring(6, 4);
                string strsql = "Select empid from  tran_attendance  where convert(char(10),dateoffice,101)='" + fdate + "' and  shiftattended in(";
                foreach (ListItem item4 in this.CheckBoxList1.Items)
                {
                    if (item4.Selected == true)
                    {
                        // Each selected shift code is quoted. Codes A and B give "shiftattended
                        // in('A','B'," and, after the trim below, "shiftattended in('A','B')".
                        strsql = strsql + "'" + item4.Value + "',";
                    }
                }

                strsql = strsql.Remove(strsql.Length - 1);
                strsql = strsql + ")";
                employees = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select empid,cardno+' : '+empname  as Empname  from dbo.mst_employee where (case when   len(ReginDate)>8 then  DATEADD(DAY , 45, cast (ReginDate as datetime)) else DATEADD(DAY , 45, cast ( GETDATE() as datetime)) end ) >=GETDATE() and empid=" + Session["empid"] + " Order By Empname");                              
            }            
             
            // An empty result clears the list so that employees from the previous filter are not
            // left behind.
            if (employees.Rows.Count>0)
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
    /// With FewCompany checked, loads into Chkshiftlist the branches whose CompanyID is among the
    /// selected companies. Otherwise the branch list is left as it is and the department list is
    /// reloaded from Session["Department_per"].
    /// </summary>
    private void fillBranch()
    {
        DataTable branches;
        DataTable dtDept;

        if (FewCompany.Checked)
        {
            qry1 = "CompanyID in(";
            foreach (ListItem fewcomp in chkcompanylist.Items)
            {
                if (fewcomp.Selected == true)
                {
                    qry1 = qry1 + fewcomp.Value + ",";
                }
            }
            qry1 = qry1.Remove(qry1.Length - 1);
            qry1 = qry1 + ")";
            try
            {
                // Companies 3 and 7 produce "Select * from Mst_Branch Where (CompanyID in(3,7))
                // order by Branch_Name". Columns 0 and 1 of Mst_Branch are taken as id and name;
                // any error leaves Chkshiftlist unchanged.
                branches = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), ("Select * from Mst_Branch Where  (" + qry1 + ") order by Branch_Name"));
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
            dtDept = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select Distinct * from dbo.mst_Department  where    Deptid in(" + Session["Department_per"].ToString() + ") order by Dept_Name");
            chkdepartmentlist.DataSource = dtDept;
            chkdepartmentlist.DataTextField = dtDept.Columns[1].ToString();
            chkdepartmentlist.DataValueField = dtDept.Columns[0].ToString();
            chkdepartmentlist.DataBind();
        }
    }

    /// <summary>
    /// With Allshift1 checked, shows departments that have employees in the selected branches and
    /// that are within Session["Department_per"]. Otherwise it shows every permitted department.
    /// </summary>
    private void Filldepartment()
    {
        DataTable dtDept;
        string branchIds = "";
        if (Allshift1.Checked)
        {
            qry1 = "BranchID in(";
            foreach (ListItem item in this.Chkshiftlist.Items)
            {
                if (item.Selected == true)
                {
                    branchIds = branchIds + item.Value + ",";
                }
            }
            // The appended ")" closes the IN list, and the literal ")" in the query then closes
            // the subquery. Branches 4 and 9 give "BranchId in (4,9))   and  Deptid in(...)", so
            // the department permission check applies to the outer select.
            if ((branchIds.Length > 1))
            {
                branchIds = branchIds.Remove(branchIds.Length - 1);
                branchIds = branchIds + ")";
            }

            try
            {

                // With no branch selected, the list text stays empty, the SQL fails, and the catch
                // leaves the department list unchanged.
                dtDept = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select * from Mst_Department Where DeptId in(Select DeptId  from Mst_Employee  WHere BranchId in (" + branchIds + ")   and  Deptid in(" + Session["Department_per"].ToString() + ") order BY Dept_name");

                chkdepartmentlist.DataSource = dtDept;
                chkdepartmentlist.DataTextField = dtDept.Columns[1].ToString();
                chkdepartmentlist.DataValueField = dtDept.Columns[0].ToString();
                chkdepartmentlist.DataBind();
            }
            catch (Exception ex)
            {
            }
        }
        else
        {
            dtDept = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select Distinct * from dbo.mst_Department  where    Deptid in(" + Session["Department_per"].ToString() + ") order by Dept_Name");
            chkdepartmentlist.DataSource = dtDept;
            chkdepartmentlist.DataTextField = dtDept.Columns[1].ToString();
            chkdepartmentlist.DataValueField = dtDept.Columns[0].ToString();
            chkdepartmentlist.DataBind();
        }

    }

    /// <summary>
    /// Prepares the report in order: normalizes the date, refreshes schema and name columns, fills
    /// temp_empid with the chosen employees, records report name and dates in session, then either
    /// streams a .ddd file or opens the viewer page that matches the language. Any unexpected
    /// exception ends the handler silently.
    /// </summary>
    protected void cmdShowReport_Click(object sender, EventArgs e)
    {
        try
        {
            Session["pagename"] = "Emp_Daily.aspx";
   
            string employeeIds = "";
            string fDate;
            string tdate;
            int j;

 
            try
            {
                // For Persian, txtdate1 is read as yyyy?MM?dd (year at index 0, month at 5, day at
                // 8). Database.getEnglishDate converts it into txtdate as dd/MM/yyyy; text too
                // short or otherwise failing shows an alert and stops the click.
                if (Session["language"] == "Persian")
                {
                    txtdate.Text = Database.getEnglishDate(((TextBox)txtdate1).Text.Substring(0, 4), ((TextBox)txtdate1).Text.Substring(5, 2), ((TextBox)txtdate1).Text.Substring(8, 2), "dd/MM/yyyy");

                }

            }
            catch (Exception ex)
            {
                string script = "<script> alert('Message: Please select Date')</script>";
                // Every alert in this handler registers under the same key "vv", so only one such
                // script is added to a response.
                this.Page.RegisterStartupScript("vv", script.ToString());
                return;
            }

            fDate = "";
            tdate = "";
            // A day part that is not numeric makes Convert.ToInt32 throw, and the outer catch then
            // ends the handler without a report.
            j = Convert.ToInt32(txtdate.Text.Substring(0, 2));
            j++;
            try
            {


                // Tries to create a unique index on Tran_Attendance (EmpId, DateOFFICE) through
                // the Database._WF_APPLICATION connection. Any error, such as an index of that
                // name already existing or duplicate rows, is ignored.
                Database.ExecuteText(Database._WF_APPLICATION, "CREATE UNIQUE NONCLUSTERED INDEX [index_name12] ON [dbo].[Tran_Attendance] ([EmpId] ASC, [DateOFFICE] ASC )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ");
            }
            catch (Exception ex)
            {
            }

            try
            {
                // Adds four name columns to mst_employee; once they exist, the ALTER fails and the
                // error is ignored.
                string st_Query = "alter table mst_employee add  Branch_Names  nvarchar(255),CompanyNames  nvarchar(255),Dept_Names  nvarchar(255),Desig_Names  nvarchar(255)";
                Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), st_Query);
            }
            catch (Exception ex)
            {
            }

            try
            {
                // Copies department, designation, company and branch names into each employee row
                // through joins on their ids, refreshing them on every click. If one update fails,
                // the remaining updates in this block are skipped.
                Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "Update   Mst_employee  set       Dept_Names = dept.Dept_Name  from Mst_employee emp  INNER JOIN  Mst_department dept on emp.deptid=dept.deptid ");
                Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), " Update   Mst_employee  set       desig_names = dept.desig_name  from Mst_employee emp  INNER JOIN  Mst_designation dept on emp.desigid=dept.desigid  ");

                Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "Update   Mst_employee  set       CompanyNames = dept.CompanyName  from Mst_employee emp  INNER JOIN  mst_company dept on emp.companyid=dept.companyid ");
                Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), " Update   Mst_employee  set       Branch_Names = dept.Branch_Name  from Mst_employee emp  INNER JOIN  mst_branch dept on emp.Branchid=dept.Branchid  ");

            }
            catch (Exception ex)
            {
            }


            // fDate reorders dd/MM/yyyy into yyyy/MM/dd. tdate parses fDate, adds one day and
            // formats it with the invariant culture, so month and year rollovers come from
            // DateTime rather than string edits.
            fDate = txtdate.Text.Substring(6, 4) + "/" + txtdate.Text.Substring(3, 2) + "/" + txtdate.Text.Substring(0, 2);
            tdate = Convert.ToDateTime(fDate).AddDays(1).ToString("yyyy/MM/dd", System.Globalization.CultureInfo.InvariantCulture);

            // In the "few employees" mode the selected ids are joined with "|", so ids 12 and 15
            // become "12|15|", and passed to BusinessObject.InsertEmpId. No selection shows an
            // alert and returns before any report is chosen.
            if (optFewEmployee.Checked)
            {
                employeeIds = "";
                foreach (ListItem item2 in this.chkemployeelist.Items)
                {
                    if (item2.Selected == true)
                    {
                        employeeIds = employeeIds + item2.Value + "|";
                    }
                }
                if (employeeIds.Trim().ToString().Equals(""))
                {
                    string script = "<script> alert('Message: Please select employee name')</script>";
                    this.Page.RegisterStartupScript("vv", script.ToString());
                    return;
                }
                BusinessObject.InsertEmpId(employeeIds);
            }
            else
            {
                // Otherwise the company, branch, department and designation fragments are built;
                // each uses the selected items when its "few" option is checked and every item
                // otherwise.
                if (FewCompany.Checked)
                {
                    qry1 = "And companyid in(";
                    foreach (ListItem fewcomp in chkcompanylist.Items)
                    {
                        if (fewcomp.Selected == true)
                        {
                            qry1 = qry1 + fewcomp.Value + ",";
                        }
                    }
                    qry1 = qry1.Remove(qry1.Length - 1);
                    qry1 = qry1 + ")";
                }
                else
                {
                    qry1 = "And companyid in(";
                    foreach (ListItem fewcomp1 in chkcompanylist.Items)
                    {
                        qry1 = qry1 + fewcomp1.Value + ",";
                    }
                    qry1 = qry1.Remove(qry1.Length - 1);
                    qry1 = qry1 + ")";
                }
                if (Allshift1.Checked)
                {
                    qry2 = "and BranchID in(";
                    foreach (ListItem fewbranch in Chkshiftlist.Items)
                    {
                        if (fewbranch.Selected == true)
                        {
                            qry2 = qry2 + fewbranch.Value + ",";
                        }
                    }
                    qry2 = qry2.Remove(qry2.Length - 1);
                    qry2 = qry2 + ")";
                }
                else
                {
                    qry2 = "and BranchID in(";
                    foreach (ListItem fewbranch1 in Chkshiftlist.Items)
                    {
                        qry2 = qry2 + fewbranch1.Value + ",";
                    }
                    qry2 = qry2.Remove(qry2.Length - 1);
                    qry2 = qry2 + ")";
                }
                if (optfewDesignation.Checked)
                {
                    qry3 = "and deptid in(";
                    foreach (ListItem fewDepart in chkdepartmentlist.Items)
                    {
                        if (fewDepart.Selected == true)
                        {
                            qry3 = qry3 + fewDepart.Value + ",";
                        }
                    }
                    qry3 = qry3.Remove(qry3.Length - 1);
                    qry3 = qry3 + ")";
                }
                else
                {
                    qry3 = "and deptid in(";
                    foreach (ListItem fewDepart1 in chkdepartmentlist.Items)
                    {
                        qry3 = qry3 + fewDepart1.Value + ",";
                    }
                    qry3 = qry3.Remove(qry3.Length - 1);
                    qry3 = qry3 + ")";
                }


                if (optFewEmployee0.Checked)
                {
                    qry4 = "and DesigId in(";
                    foreach (ListItem fewDepart in ChkDesignationList.Items)
                    {
                        if (fewDepart.Selected == true)
                        {
                            qry4 = qry4 + fewDepart.Value + ",";
                        }
                    }
                    qry4 = qry4.Remove(qry4.Length - 1);
                    qry4 = qry4 + ")";
                }
                else
                {
                    qry4 = "and DesigId in(";
                    foreach (ListItem fewDepart1 in ChkDesignationList.Items)
                    {
                        qry4 = qry4 + fewDepart1.Value + ",";
                    }
                    qry4 = qry4.Remove(qry4.Length - 1);
                    qry4 = qry4 + ")";
                }
                // temp_empid is emptied before the filtered insert, so employees from an earlier
                // run do not remain in the table.
                Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "truncate table temp_empid");
                if (qry4.Trim() == "")
                {
                    qry4 = "and Empid=Empid";

                }

                if ((this.RadioButton2.Checked))
                {
                    try
                    {
                        // Copies into temp_empid every active employee with a ReginDate shorter
                        // than 8 characters who passes all four fragments, for example "...
                        // Active=1   And companyid in(1,2)and BranchID in(4)and deptid in(5)and
                        // DesigId in(8)".
                        Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), " INSERT INTO temp_empid (empid) Select  empid from dbo.mst_employee where active=1  and len(ReginDate)<8 and Active=1   " + qry1 + "" + qry2 + "" + qry3 + "" + qry4+"");

                    }
                    catch (Exception ex)
                    {
                    }
                }
                else 
                {
                    // Otherwise employees are also limited to those with a tran_attendance row on
                    // the chosen day (compared as MM/dd/yyyy through style 101) whose
                    // shiftattended is one of the checked shift codes. The subquery is closed by
                    // the ")" added at the end.
                    string fDate1 = txtdate.Text.Substring(3, 2) + "/" + txtdate.Text.Substring(0, 2) + "/" + txtdate.Text.Substring(6, 4);
                    string strsql = "Select empid from  tran_attendance  where convert(char(10),dateoffice,101)='" + fDate1.Replace("'", "''") + "' and  shiftattended in(";
                    foreach (ListItem item4 in this.CheckBoxList1.Items)
                    {
                        if (item4.Selected == true)
                        {
                            strsql = strsql + "'" + item4.Value + "',";
                        }
                    }

                    strsql = strsql.Remove(strsql.Length - 1);
                    strsql = strsql + ")";

                    try
                    {
                        Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), " INSERT INTO temp_empid (empid) Select  empid from dbo.mst_employee where active=1  and len(ReginDate)<8 and Active=1   " + qry1 + "" + qry2 + "" + qry3 + "" + qry4 + " and empid in(" + strsql + ")");

                    }
                    catch (Exception ex)
                    {
                    }
                }

            }

            // For users of type "emp", their own id is passed to BusinessObject.InsertEmpId after
            // the selection above, in the same "id|" form.
            if (Session["utype"].ToString() == "emp")
            {
                employeeIds = Session["empid"].ToString() + "|";
                BusinessObject.InsertEmpId(employeeIds);
            }
            // Each checked report option writes Session["ReportName"] and the date keys in turn.
            // If several were checked, the last one in this sequence wins. Options that set no
            // rpttodt leave any older value of that key in session.
            if (this.optperfomence.Checked)
            {
                Session["ReportName"] = "Dailyperfomence";
                Session["rptfrdt"] = fDate;
            }
            if (this.optattendence.Checked)
            {
                Session["ReportName"] = "DailyAttendence";
                Session["rptfrdt"] = fDate;
            }
            if (this.optpresent.Checked)
            {
                Session["ReportName"] = "DailyPresent";
                Session["rptfrdt"] = fDate;
            }
            if (this.optabsent.Checked)
            {
                Session["ReportName"] = "dailyAbsent";
                Session["rptfrdt"] = fDate;
            }
            if (this.optdeptsummry.Checked)
            {
                Session["ReportName"] = "DailyDepartmentwisesummary";
                Session["rptfrdt"] = fDate;
            }
            if (this.optlatearrival.Checked)
            {
                Session["ReportName"] = "DailyLateArrival";
                Session["rptfrdt"] = fDate;
            }
            if (this.optearlydeparture.Checked)
            {
                Session["ReportName"] = "DailyEarlyDeparture";
                Session["rptfrdt"] = fDate;
            }
            if (this.optmanualpunch.Checked)
            {
                Session["ReportName"] = "Dailymanualpunch";
                Session["rptfrdt"] = fDate;
            }
            // This report gets its date as MM/dd/yyyy, built straight from txtdate, instead of the
            // yyyy/MM/dd fDate.
            if (DailyPunhingreport.Checked)
            {
                Session["ReportName"] = "DailyPunhingreport";
                Session["rptfrdt"] = txtdate.Text.Substring(3, 2) + "/" + txtdate.Text.Substring(0, 2) + "/" + txtdate.Text.Substring(6, 4);
            }

            // The night-shift report receives the text exactly as typed, still in dd/MM/yyyy.
            if (this.NytShiftReportWithDate.Checked)
            {
                Session["ReportName"] = "NytShiftReportWithDate";
                Session["rptfrdt"] = txtdate.Text.Trim();
            }

            if (this.optmispunch.Checked)
            {
                Session["ReportName"] = "DailyMissPunch";
                Session["rptfrdt"] = fDate;
            }
            // Both dates become the same day in MM/dd/yyyy. This also overwrites fDate and tdate,
            // so OutDutyReport, checked later in the sequence, would see these values.
            if (this.LunchBreak.Checked)
            {
                Session["ReportName"] = "LunchReport";
                fDate = txtdate.Text.Substring(3, 2) + "/" + txtdate.Text.Substring(0, 2) + "/" + txtdate.Text.Substring(6, 4);
                tdate = txtdate.Text.Substring(3, 2) + "/" + txtdate.Text.Substring(0, 2) + "/" + txtdate.Text.Substring(6, 4);
                Session["rptfrdt"] = fDate;
                Session["rpttodt"] = tdate;
            }

            if (this.OutDutyReport.Checked)
            {
                Session["ReportName"] = "OutDutyReport";
                Session["rptfrdt"] = fDate;
                // Unless LunchBreak changed it, tdate here is the day after fDate, computed with
                // AddDays(1).
                Session["rpttodt"] = tdate;
            }

            if (this.AllIn_OutReport.Checked)
            {
                Session["ReportName"] = "MonthlyMachinePunch";
                // MonthlyMachinePunch is given the same day for both bounds, in MM/dd/yyyy.
                Session["rptfrdt"] = txtdate.Text.Substring(3, 2) + "/" + txtdate.Text.Substring(0, 2) + "/" + txtdate.Text.Substring(6, 4);
                Session["rpttodt"] = txtdate.Text.Substring(3, 2) + "/" + txtdate.Text.Substring(0, 2) + "/" + txtdate.Text.Substring(6, 4); ;
            }
            if (this.oldAllIn_OutReport.Checked)
            {
                Session["ReportName"] = "oldAllIn_OutReport";
                // The older in/out report takes both bounds as compact yyyyMMdd text with no
                // separators.
                Session["rptfrdt"] = txtdate.Text.Substring(6, 4) + txtdate.Text.Substring(3, 2) + txtdate.Text.Substring(0, 2);
                Session["rpttodt"] = txtdate.Text.Substring(6, 4) + txtdate.Text.Substring(3, 2) + txtdate.Text.Substring(0, 2);
            }

            if (this.RdPerformancewithLeave.Checked)
            {
                Session["ReportName"] = "DailyRdPerformancewithLeave";
                Session["rptfrdt"] = fDate;
                Session["rpttodt"] = fDate;
            }

            // Recomputes fDate in yyyy/MM/dd and uses it for both bounds, so the report covers one
            // day.
            if (this.OptEmpwiseinExcel.Checked)
            {
                fDate = txtdate.Text.Substring(6, 4) + "/" + txtdate.Text.Substring(3, 2) + "/" + txtdate.Text.Substring(0, 2);
                Session["ReportName"] = "OptEmpwiseinExcel";
                Session["rptfrdt"] = fDate;
                Session["rpttodt"] = fDate;
            }

            
            // Builds a tab-separated text file of the chosen machine's raw punches for the day and
            // sends it as a download, ending the response without going to a viewer.
            if (this.RdDDDformat.Checked)
            {
                fDate = txtdate.Text.Substring(6, 4) + "/" + txtdate.Text.Substring(3, 2) + "/" + txtdate.Text.Substring(0, 2);
                string fDate11 = txtdate.Text.Substring(3, 2) + "/" + txtdate.Text.Substring(0, 2) + "/" + txtdate.Text.Substring(6, 4);


                // Each row is a single string: day, month and two-digit year, the last two digits
                // of MachineNo padded to two (machine 7 gives "07"), then hour and minute from
                // style 108 (09:15 gives "0915"), a space and CardNo. The date is compared as
                // MM/dd/yyyy through style 101.
                DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select  left(CONVERT(char(10),punchdatetime,103),2) +right(CONVERT(char(5),punchdatetime,103),2)+RIGHT( year(punchdatetime),2)+ CASE WHEN len(right(MachineNo,2)) =1 THEN  '0'+right(MachineNo,2) ELSE right(MachineNo,2) END   + left(CONVERT(char(5),punchdatetime,108),2)+right(CONVERT(char(5),punchdatetime,108),2)+' '+CardNo from  Tran_MachineRawPunch  Where    CONVERT(char(10),punchdatetime,101)='" + fDate11.ToString().Replace("'", "''") + "'   and  machineno='"+DropDownList1.Text.Replace("'", "''")+"' Order by MachineNo");


                string fileText = string.Empty;
                foreach (DataColumn cols in dt.Columns)
                {
                }

                // Every column value is followed by two tab characters and every row by CRLF; with
                // the single column selected, a line is "value\t\t\r\n".
                foreach (DataRow dr in dt.Rows)
                {
                    foreach (DataColumn cols in dt.Columns)
                    {


                        fileText = fileText + dr[cols.ColumnName].ToString() + "\t\t";
                    }
                    fileText += "\r\n";
                }


                // Clearing the buffered response drops the page markup written so far, so only the
                // file text is sent.
                Response.Clear();
                Response.Buffer = true;

                string fileName="";
                        try
                        {
                            // The name joins the day, the month and the two-digit year (txtdate
                            // index 8), the value Database.sReplicate1 returns for the machine
                            // number and length 2, and the ".ddd" extension.
                            fileName = txtdate.Text.Substring(0, 2) + txtdate.Text.Substring(3, 2) + txtdate.Text.Substring(8, 2) + Database.sReplicate1(DropDownList1.Text, 2) + ".ddd";

                        }
                        catch (Exception ex)
                        {
                            fileName = txtdate.Text.Substring(0, 2) + txtdate.Text.Substring(3, 2) + txtdate.Text.Substring(8, 2) + Database.sReplicate1(DropDownList1.Text, 2) + ".ddd";                        
                        }
                        Response.AddHeader("content-disposition", "attachment;filename=" + fileName + "");


                        Response.Charset = "";
                        Response.ContentType = "application/text";

                        // Response.End stops the rest of the page lifecycle after the file has
                        // been flushed, so no page markup follows the file text.
                        Response.Output.Write(fileText);
                        Response.Flush();
                        Response.End();
                        return;
                    }






            // The viewer page is chosen by exact language text. With chknewwindow checked, a
            // startup script opens it in a new window and this page stays; otherwise the server
            // redirects. A language not listed here does neither, and the page simply re-renders.
            if (Session["language"] == "English")
            {
                if (this.chknewwindow.Checked)
                {
                    this.Page.RegisterStartupScript("vv", "<script>window.open('Emp_ReportViewer.aspx')</script>");

                }
                else
                {
                    Response.Redirect("Emp_ReportViewer.aspx");
                }
            }
            else if (Session["language"] == "Swedish")
            {
                if (this.chknewwindow.Checked)
                {
                    this.Page.RegisterStartupScript("vv", "<script>window.open('Swedish_ReportViewer.aspx')</script>");

                }
                else
                {
                    Response.Redirect("Swedish_ReportViewer.aspx");
                }
            }
            else if (Session["language"] == "Spanish")
            {
                if (this.chknewwindow.Checked)
                {
                    this.Page.RegisterStartupScript("vv", "<script>window.open('ReportViewer_Spanish.aspx')</script>");

                }
                else
                {
                    Response.Redirect("ReportViewer_Spanish.aspx");
                }
            }
            else if (Session["language"] == "Norwegian")
            {
                if (this.chknewwindow.Checked)
                {
                    this.Page.RegisterStartupScript("vv", "<script>window.open('Norwegian_ReportViewer.aspx')</script>");

                }
                else
                {
                    Response.Redirect("Norwegian_ReportViewer.aspx");
                }

            }
            else if (Session["language"] == "Danish")
            {
                if (this.chknewwindow.Checked)
                {
                    this.Page.RegisterStartupScript("vv", "<script>window.open('Danish_ReportViewer.aspx')</script>");

                }
                else
                {
                    Response.Redirect("Danish_ReportViewer.aspx");
                }

            }
            else if (Session["language"] == "Thai")
            {
                if (this.chknewwindow.Checked)
                {
                    this.Page.RegisterStartupScript("vv", "<script>window.open('Thai_ReportViewer.aspx')</script>");

                }
                else
                {
                    Response.Redirect("Thai_ReportViewer.aspx");
                }

            }
            else if (Session["language"] == "Persian")
            {
                if (this.chknewwindow.Checked)
                {
                    this.Page.RegisterStartupScript("vv", "<script>window.open('Persian_ReportViewer.aspx')</script>");

                }
                else
                {
                    Response.Redirect("Persian_ReportViewer.aspx");
                }

            }
            else if (Session["language"] == "Arabic")
            {
                if (this.chknewwindow.Checked)
                {
                    this.Page.RegisterStartupScript("vv", "<script>window.open('Arabic_ReportViewer.aspx')</script>");

                }
                else
                {
                    Response.Redirect("Arabic_ReportViewer.aspx");
                }

            }
            else if (Session["language"] == "Turkish")
            {
                if (this.chknewwindow.Checked)
                {
                    this.Page.RegisterStartupScript("vv", "<script>window.open('Turkish_ReportViewer.aspx')</script>");

                }
                else
                {
                    Response.Redirect("Turkish_ReportViewer.aspx");
                }

            }
            else if (Session["language"] == "Chiness")
            {
                if (this.chknewwindow.Checked)
                {
                    this.Page.RegisterStartupScript("vv", "<script>window.open('ReportViewer_Chinese.aspx')</script>");

                }
                else
                {
                    Response.Redirect("ReportViewer_Chinese.aspx");
                }

            }
            else if (Session["language"] == "vietnamese")
            {
                if (this.chknewwindow.Checked)
                {
                    this.Page.RegisterStartupScript("vv", "<script>window.open('ReportViewer_vietnamese.aspx')</script>");

                }
                else
                {
                    Response.Redirect("ReportViewer_vietnamese.aspx");
                }

            }
            else if (Session["language"] == "Macedonian")
            {
                if (this.chknewwindow.Checked)
                {
                    this.Page.RegisterStartupScript("vv", "<script>window.open('ReportViewer_Macedonian.aspx')</script>");

                }
                else
                {
                    Response.Redirect("ReportViewer_Macedonian.aspx");
                }

            }          

        }
        catch (Exception ex)
        {
        }

    }

 

    /// <summary>
    /// Leaves the report page for EmployeeProfile.aspx without saving anything.
    /// </summary>
    protected void btnClose_Click(object sender, EventArgs e)
    {
        Response.Redirect("EmployeeProfile.aspx");
    }

    /// <summary>
    /// Selects every company, reloads the branch list from Session["Branch_per"], then refreshes
    /// branches, departments and employees in that order. Each fill step reads the selections of
    /// the level above, so the order matters.
    /// </summary>
    protected void SelectAllCommany_CheckedChanged(object sender, EventArgs e)
    {
        if (SelectAllCommany.Checked)
        {
            try
            {
                foreach (ListItem item in this.chkcompanylist.Items)
                {
                    item.Selected = true;
                }
            }
            catch (Exception ex)
            {
            }
        }
        if (SelectAllCommany.Checked)
        {
            DataTable branches;
            // Convert.ToString returns an empty string for a null session value, so both a missing
            // and an empty Branch_per become "0". This branch query is ordered by CompanyID,
            // unlike the ordering by Branch_Name in fillBranch.
            branches = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select * from Mst_Branch where BranchId in(" + (Convert.ToString(Session["Branch_per"]) == "" ? "0" : Session["Branch_per"].ToString()) + ") order by CompanyID");
            Chkshiftlist.DataSource = branches;
            Chkshiftlist.DataTextField = branches.Columns[1].ToString();
            Chkshiftlist.DataValueField = branches.Columns[0].ToString();
            Chkshiftlist.DataBind();

        }
        fillBranch();
        Filldepartment();
        fillemployee();
    }

    /// <summary>
    /// Switching the company mode reruns the same cascade from branches down to employees.
    /// </summary>
    protected void FewCompany_CheckedChanged(object sender, EventArgs e)
    {
        fillBranch();
        Filldepartment();
        fillemployee();
    }

    /// <summary>
    /// A change in the company checks reruns the cascade so that branches, departments and
    /// employees follow the new selection.
    /// </summary>
    protected void chkcompanylist_SelectedIndexChanged(object sender, EventArgs e)
    {
        fillBranch();
        Filldepartment();
        fillemployee();
    }
    /// <summary>
    /// Selects every branch, then refreshes departments and employees; companies are left as they
    /// are.
    /// </summary>
    protected void Allshift_CheckedChanged(object sender, EventArgs e)
    {
        if (Allshift.Checked)
        {
            try
            {
                foreach (ListItem item in this.Chkshiftlist.Items)
                {
                    item.Selected = true;
                }
            }
            catch (Exception ex)
            {
            }
        }
        Filldepartment();
        fillemployee();
    }

    protected void Allshift1_CheckedChanged(object sender, EventArgs e)
    {

    }
    /// <summary>
    /// A change in the branch checks refreshes only the levels below: departments, then employees.
    /// </summary>
    protected void Chkshiftlist_SelectedIndexChanged(object sender, EventArgs e)
    {

        Filldepartment();
        fillemployee();


    }
    /// <summary>
    /// Selects every department and then reloads the employee list to match.
    /// </summary>
    protected void AllDesignation_CheckedChanged(object sender, EventArgs e)
    {
        if (this.AllDesignation.Checked)
        {
            try
            {
                foreach (ListItem item in this.chkdepartmentlist.Items)
                {
                    item.Selected = true;
                }
            }
            catch (Exception ex)
            {
            }
        }
        fillemployee();
    }

    protected void optfewdept_CheckedChanged(object sender, EventArgs e)
    {
    }
    /// <summary>
    /// A department check change reloads only the employee list.
    /// </summary>
    protected void chkdepartmentlist_SelectedIndexChanged(object sender, EventArgs e)
    {
        fillemployee();
    }

    /// <summary>
    /// Selects every designation. Unlike the company, branch and department handlers, it does not
    /// reload the employee list afterwards.
    /// </summary>
    protected void RadioButton1_CheckedChanged(object sender, EventArgs e)
    {
        if (this.RadioButton1.Checked)
        {
            try
            {
                foreach (ListItem item in this.ChkDesignationList.Items)
                {
                    item.Selected = true;
                }
            }
            catch (Exception ex)
            {
            }
        }
    }

    /// <summary>
    /// Marks every employee as selected, then enables the list for the "few" option or disables it
    /// for "all". Finally it rebinds the list through fillemployee.
    /// </summary>
    protected void optAllemployee_CheckedChanged(object sender, EventArgs e)
    {

        if (optAllemployee.Checked)
        {
            try
            {
                foreach (ListItem item in this.chkemployeelist.Items)
                {
                    item.Selected = true;
                }
            }
            catch (Exception ex)
            {
            }
        }

        if (this.optFewEmployee.Checked)
        {
            this.chkemployeelist.Enabled = true;
        }
       

        if (this.optAllemployee.Checked)
        {
            this.chkemployeelist.Enabled = false;
            try
            {
                foreach (ListItem item in this.chkemployeelist.Items)
                {
                }
            }
            catch (Exception ex)
            {
            }
        }
        fillemployee();
    }

   

    /// <summary>
    /// A designation check change uses fillemployeeDesig, which also rebuilds the designation
    /// fragment qry4.
    /// </summary>
    protected void ChkDesignationList_SelectedIndexChanged(object sender, EventArgs e)
    {
        fillemployeeDesig();
    }

    /// <summary>
    /// Switching to "few employees" enables the list and clears every check, so only employees the
    /// user then ticks reach InsertEmpId.
    /// </summary>
    protected void optFewEmployee_CheckedChanged(object sender, EventArgs e)
    {
        if (this.optFewEmployee.Checked)
        {
            this.chkemployeelist.Enabled = true;
            try
            {
                foreach (ListItem item in this.chkemployeelist.Items)
                {
                    item.Selected = false;
                }
            }
            catch (Exception ex)
            {
            }
        }
    }

    protected void chkemployeelist_SelectedIndexChanged(object sender, EventArgs e)
    {
         
    }
   
    /// <summary>
    /// The report option handlers have no body; the chosen option is read only when
    /// cmdShowReport_Click runs.
    /// </summary>
    protected void optperfomence_CheckedChanged(object sender, EventArgs e)
    {
    }
    protected void optattendence_CheckedChanged(object sender, EventArgs e)
    {

    }


    protected void optabsent_CheckedChanged(object sender, EventArgs e)
    {
    }

    protected void optpresent_CheckedChanged(object sender, EventArgs e)
    {
    }

    protected void optmispunch_CheckedChanged(object sender, EventArgs e)
    {
    }

    protected void DailyPunhingreport_CheckedChanged(object sender, EventArgs e)
    {
    }

    protected void optmanualpunch_CheckedChanged(object sender, EventArgs e)
    {
    }

    protected void LunchBreak_CheckedChanged(object sender, EventArgs e)
    {
    }

    protected void TeaBreak_CheckedChanged(object sender, EventArgs e)
    {
    }

    protected void optdeptsummry_CheckedChanged(object sender, EventArgs e)
    {
    }

    protected void OutDutyReport_CheckedChanged(object sender, EventArgs e)
    {
    }

    protected void optlatearrival_CheckedChanged(object sender, EventArgs e)
    {
    }

    protected void optearlydeparture_CheckedChanged(object sender, EventArgs e)
    {
    }

    protected void AllIn_OutReport_CheckedChanged(object sender, EventArgs e)
    {
    }

    protected void BreakwisePerformance_CheckedChanged(object sender, EventArgs e)
    {
    }

    protected void RdPerformancewithLeave_CheckedChanged(object sender, EventArgs e)
    {
    }

    protected void NytShiftReportWithDate_CheckedChanged(object sender, EventArgs e)
    {
    }

    protected void OptEmpwiseinExcel_CheckedChanged(object sender, EventArgs e)
    {
    }

     

    protected void txtdate_TextChanged(object sender, EventArgs e)
    {
    }



    protected void txttodate_TextChanged(object sender, EventArgs e)
    {

    }
    /// <summary>
    /// Ticks or unticks every company to follow CheckBox1. It does not refresh branches,
    /// departments or employees.
    /// </summary>
    protected void CheckBox1_CheckedChanged(object sender, EventArgs e)
    {
        if (CheckBox1.Checked)
        {
            try
            {
                foreach (ListItem item in chkcompanylist.Items)
                {
                    item.Selected = true;
                }
            }
            catch (Exception ex)
            {

            }
        }
        else
        {
            try
            {
                foreach (ListItem item in chkcompanylist.Items)
                {
                    item.Selected = false;
                }
            }
            catch (Exception ex)
            {

            }
        }
    }
    /// <summary>
    /// Ticks or unticks every item of Chkshiftlist (the branch list) to follow CheckBox2, without
    /// refreshing the lists below.
    /// </summary>
    protected void CheckBox2_CheckedChanged(object sender, EventArgs e)
    {
        if (CheckBox2.Checked)
        {
            try
            {
                foreach (ListItem item in Chkshiftlist.Items)
                {
                    item.Selected = true;
                }
            }
            catch (Exception ex)
            {

            }
        }
        else
        {
            try
            {
                foreach (ListItem item in Chkshiftlist.Items)
                {
                    item.Selected = false;
                }
            }
            catch (Exception ex)
            {

            }
        }
    }
    /// <summary>
    /// Ticks or unticks every department in chkdepartmentlist to follow CheckBox3, without
    /// reloading employees.
    /// </summary>
    protected void CheckBox3_CheckedChanged(object sender, EventArgs e)
    {
        if (CheckBox3.Checked)
        {
            try
            {
                foreach (ListItem item in chkdepartmentlist.Items)
                {
                    item.Selected = true;
                }
            }
            catch (Exception ex)
            {

            }
        }
        else
        {
            try
            {
                foreach (ListItem item in chkdepartmentlist.Items)
                {
                    item.Selected = false;
                }
            }
            catch (Exception ex)
            {

            }
        }
    }
    /// <summary>
    /// Ticks or unticks every designation to follow CheckBox4.
    /// </summary>
    protected void CheckBox4_CheckedChanged(object sender, EventArgs e)
    {
        if (CheckBox4.Checked)
        {
            try
            {
                foreach (ListItem item in ChkDesignationList.Items)
                {
                    item.Selected = true;
                }
            }
            catch (Exception ex)
            {

            }
        }
        else
        {
            try
            {
                foreach (ListItem item in ChkDesignationList.Items)
                {
                    item.Selected = false;
                }
            }
            catch (Exception ex)
            {

            }
        }
    }
    /// <summary>
    /// Ticks or unticks every employee to follow CheckBox5. These checks are what
    /// cmdShowReport_Click joins into the "id|" list in the "few employees" mode.
    /// </summary>
    protected void CheckBox5_CheckedChanged(object sender, EventArgs e)
    {
        if (CheckBox5.Checked)
        {
            try
            {
                foreach (ListItem item in chkemployeelist.Items)
                {
                    item.Selected = true;
                }
            }
            catch (Exception ex)
            {

            }
        }
        else
        {
            try
            {
                foreach (ListItem item in chkemployeelist.Items)
                {
                    item.Selected = false;
                }
            }
            catch (Exception ex)
            {

            }
        }
    }


    /// <summary>
    /// Choosing RadioButton2 clears every shift check, since in that mode employees are selected
    /// without the tran_attendance shift subquery.
    /// </summary>
    protected void RadioButton2_CheckedChanged(object sender, EventArgs e)
    {
        if (RadioButton2.Checked)
        {
            try
            {
                foreach (ListItem item in this.CheckBoxList1.Items)
                {
                    item.Selected = false;
                }
            }
            catch (Exception ex)
            {
            }
        }
    }
    /// <summary>
    /// Ticks or unticks every shift in CheckBoxList1 to follow CheckBox6, without reloading
    /// employees.
    /// </summary>
    protected void CheckBox6_CheckedChanged(object sender, EventArgs e)
    {
        if (CheckBox6.Checked)
        {
            try
            {
                foreach (ListItem item in this.CheckBoxList1.Items)
                {
                    item.Selected = true;
                }
            }
            catch (Exception ex)
            {
            }
        }
        else
        {
            try
            {
                foreach (ListItem item in this.CheckBoxList1.Items)
                {
                    item.Selected = false;
                }
            }
            catch (Exception ex)
            {
            }
        }
    }
    /// <summary>
    /// A shift check change reloads the employee list, which in the shift mode builds its subquery
    /// from these checks.
    /// </summary>
    protected void CheckBoxList1_SelectedIndexChanged(object sender, EventArgs e)
    {
        fillemployee();
    }
    protected void RadioButton3_CheckedChanged(object sender, EventArgs e)
    {

    }
    protected void RdDDDformat_CheckedChanged(object sender, EventArgs e)
    {

    }
}
