/*
 * Lets a user enter yearly leave opening balances for a chosen set of employees. On first load,
 * Page_Load checks the login and the page right, fills the company, branch, department,
 * designation and employee check lists, and maps up to six non-monthly leave types onto label and
 * text box pairs. The selection handlers rebuild the employee list by joining SQL IN filters that
 * they keep in the shared qry fields. cmdsave_Click passes the chosen employee ids to
 * BusinessObject.InsertEmpId, reads ids back from Temp_EmpId, and for each visible leave type adds
 * the entered opening, plus any positive prior-year balance for accrual types, into
 * Mst_LeaveOpening.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using System.Data;
using System.Data.OleDb;
using System.Data.Sql;
using System.Data.SqlClient;
using System.Web.Configuration;
using System.Security.Cryptography;
using System.Web.UI.WebControls.Expressions;
using System.Web.UI.DataVisualization.Charting;
using System.Xml;
using TelreVo;

/// <summary>
/// Summary description for LeaveBalance_Entry
/// </summary>
public partial class LeaveBalance_Entry : System.Web.UI.Page {
    /// <summary>
    /// qry1 to qry4 hold SQL fragments such as "companyid in(1,4)" that the fill methods build and
    /// then join into a WHERE clause. ASP.NET creates a new page instance for each request, so
    /// these values last only for the current request and must be rebuilt before each query.
    /// </summary>
    public string qry1;
    public string qry2;
    public string qry3;
    /// <summary>
    /// qry4 takes two roles: a designation filter or an always-true condition in the fill code, and
    /// a pipe-separated list of employee ids in cmdsave_Click.
    /// </summary>
    public string qry4 = "";
    public string qry5;
    public string qry6;
    public string shiftcode;
    public string empid;
    /// <summary>
    /// Runs on every request, but all of its work happens only on the first GET, because every step
    /// is inside the IsPostBack check. Later requests keep list contents, label texts and tooltips
    /// through view state.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e) {
        // Stops the browser and proxies from caching the page, so going back reloads it and runs
        // the login and rights checks again.
        Response.Cache.SetCacheability(HttpCacheability.NoCache);

        if (!this.IsPostBack) {
            // A menu type of "H" switches the layout wrapper to the full-width container-fluid CSS
            // class; any other value uses the fixed-width container class.
            if (Database.menutype == "H") {
                Leavebalance.Attributes.Add("class", "container-fluid");
            } else {
                Leavebalance.Attributes.Add("class", "container");
            }

            // Defaults the target year to the current calendar year. cmdsave_Click later uses this
            // year minus one as the source of carried-over balances.
            txtyear.Text = DateTime.Now.Year.ToString();

            #region Language
            // Loads ~/App_Data/<language>.xml into a DataSet and copies the captions from row 0 of
            // its LeaveBalance_Entry table onto the labels and buttons. With no language in
            // session, the captions set in the markup stay as they are.
            if (Session["language"] != null) {
                string languageName = Session["language"].ToString().Trim();
                XmlTextReader theReader = new XmlTextReader(Server.MapPath("~/App_Data/" + languageName + ".xml"));
                DataSet theDataSet = new DataSet();
                theDataSet.ReadXml(theReader);
                theReader.Close();

                // Each caption is read by column name, so the XML must contain a
                // LeaveBalance_Entry element with every one of these child names.
                if (theDataSet.Tables.Count != 0) {
                    lblAddEditLeaveOpeningEntry.Text = theDataSet.Tables["LeaveBalance_Entry"].Rows[0]["lblAddEditLeaveOpeningEntry"].ToString();
                    lblLeaveOpeningEntry.Text = theDataSet.Tables["LeaveBalance_Entry"].Rows[0]["lblLeaveOpeningEntry"].ToString();
                    lblYearName.Text = theDataSet.Tables["LeaveBalance_Entry"].Rows[0]["lblYearName"].ToString();
                    lblselectioncriteria.Text = theDataSet.Tables["LeaveBalance_Entry"].Rows[0]["lblselectioncriteria"].ToString();
                    lblAllCompany.Text = theDataSet.Tables["LeaveBalance_Entry"].Rows[0]["lblAllCompany"].ToString();
                    lblFewCompany.Text = theDataSet.Tables["LeaveBalance_Entry"].Rows[0]["lblFewCompany"].ToString();
                    lblAllBranch.Text = theDataSet.Tables["LeaveBalance_Entry"].Rows[0]["lblAllBranch"].ToString();
                    lblFewBranch.Text = theDataSet.Tables["LeaveBalance_Entry"].Rows[0]["lblFewBranch"].ToString();
                    lblAllDepartment.Text = theDataSet.Tables["LeaveBalance_Entry"].Rows[0]["lblAllDepartment"].ToString();
                    lblFewDepartment.Text = theDataSet.Tables["LeaveBalance_Entry"].Rows[0]["lblFewDepartment"].ToString();
                    lblAllDesignation.Text = theDataSet.Tables["LeaveBalance_Entry"].Rows[0]["lblAllDesignation"].ToString();
                    lblFewDesignation.Text = theDataSet.Tables["LeaveBalance_Entry"].Rows[0]["lblFewDesignation"].ToString();
                    lblAllemployee.Text = theDataSet.Tables["LeaveBalance_Entry"].Rows[0]["lblAllemployee"].ToString();
                    lblFewEmployee.Text = theDataSet.Tables["LeaveBalance_Entry"].Rows[0]["lblFewEmployee"].ToString();
                    cmdchangeshift.Text = theDataSet.Tables["LeaveBalance_Entry"].Rows[0]["cmdchangeshift"].ToString();
                    cmdcancel.Text = theDataSet.Tables["LeaveBalance_Entry"].Rows[0]["cmdcancel"].ToString();

                }
            }
            #endregion

            // Response.Redirect(string) ends the response, so a request without a logged-in user
            // never reaches the database code below.
            if (Session["uid"] == null) {
                Response.Redirect("Default.aspx");
            } else {
                // May redirect to welcome.aspx when the user lacks page right 26. It runs before
                // any list is filled.
                CheckRights();

                // Runs a schema change on mst_Holiday on each first load of the page.
                fun1();

                qry1 = "";

                // Company_per is a comma-separated id list, for example "1,3", that is pasted
                // directly into IN(...). An empty value skips binding, which leaves the company
                // list empty.
                if (Session["Company_per"].ToString().Length > 0) {
                    string company_per = "";
                    company_per = Session["Company_per"].ToString();
                    DataTable companies = new DataTable();
                    companies = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select Distinct CompanyId,Companyname from dbo.Mst_Company where   CompanyId in(" + company_per + ")  order By CompanyId ");
                    chkcompanylist.DataSource = companies;
                    chkcompanylist.DataTextField = companies.Columns[1].ToString();
                    chkcompanylist.DataValueField = companies.Columns[0].ToString();
                    chkcompanylist.DataBind();
                }
                string branchper = "";
                // A missing or empty branch permission becomes "0", so the query reads "BranchId
                // in(0)" and stays valid SQL instead of producing "in()". A missing value is also
                // written back to the session for later handlers.
                if (Session["Branch_per"] != null) {
                    branchper = Session["Branch_per"].ToString();
                    if (branchper.Length == 0) {
                        branchper = "0";
                    }

                } else {
                    Session["Branch_per"] = "0";
                    branchper = "0";
                }

                string branchQuery = "";

                branchQuery = "Select  BranchId,Branch_name from   dbo.Mst_Branch where BranchId in(" + branchper + ") Order By  Branch_Name ";
                DataTable branches = new DataTable();
                branches = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), branchQuery);

                // Despite its name, Chkshiftlist holds branches. The second query column,
                // Branch_name, is the display text and BranchId is the value.
                Chkshiftlist.DataSource = branches;
                Chkshiftlist.DataTextField = branches.Columns[1].ToString();
                Chkshiftlist.DataValueField = branches.Columns[0].ToString();
                Chkshiftlist.DataBind();

                DataTable departments = new DataTable();
                // Lists only the departments that have at least one employee in a permitted
                // branch, ordered by name. Text and value come from the table's second and first
                // columns.
                departments = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select Distinct * from dbo.mst_Department  where Deptid in(Select Distinct DeptID  from dbo.mst_employee Where  BranchId in(" + branchper + ")) order by dept_name");

                chkdepartmentlist.DataSource = departments;
                chkdepartmentlist.DataTextField = departments.Columns[1].ToString();
                chkdepartmentlist.DataValueField = departments.Columns[0].ToString();
                chkdepartmentlist.DataBind();


                DataTable designations = new DataTable();
                // Designations are not limited by permission, so every row of mst_designation is
                // listed.
                designations = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select Distinct * from dbo.mst_designation  Order by  Desig_name");

                ChkDesignationList.DataSource = designations;
                ChkDesignationList.DataTextField = designations.Columns[1].ToString();
                ChkDesignationList.DataValueField = designations.Columns[0].ToString();
                ChkDesignationList.DataBind();




                qry1 = "";
                qry2 = "";
                qry3 = "";

                // Turns the employee list on only for the "few employees" option. With "all
                // employees" it stays disabled, and the save uses every listed item.
                if (this.optFewEmployee.Checked) {
                    chkemployeelist.Enabled = true;

                }
                if (this.optAllemployee.Checked) {
                    this.chkemployeelist.Enabled = false;
                }

                // Each block follows the same pattern: append each selected value followed by a
                // comma, drop the last character, then close the bracket. For example, selected
                // values 2 and 5 give "companyid in(2,5,", which becomes "companyid in(2,5" and
                // then "companyid in(2,5)".
                if (FewCompany.Checked) {
                    qry1 = "companyid in(";
                    foreach (ListItem item in chkcompanylist.Items) {
                        if (item.Selected) {
                            qry1 = qry1 + item.Value + ",";
                        }
                    }
                    qry1 = qry1.Remove(qry1.Length - 1);
                    qry1 = qry1 + ")";
                } else {
                    qry1 = "";
                }

                if (Allshift1.Checked) {
                    qry2 = "and BranchID in(";
                    foreach (ListItem item in Chkshiftlist.Items) {
                        if (item.Selected) {
                            qry2 = qry2 + item.Value + ",";
                        }
                    }
                    qry2 = qry2.Remove(qry2.Length - 1);
                    qry2 = qry2 + ")";
                } else {
                    qry2 = "";
                }
                if (optfewDesignation.Checked) {
                    qry3 = "and deptid in(";
                    foreach (ListItem item in chkdepartmentlist.Items) {
                        if (item.Selected) {
                            qry3 = qry3 + item.Value + ",";
                        }
                    }
                    qry3 = qry3.Remove(qry3.Length - 1);
                    qry3 = qry3 + ")";
                } else {
                    qry3 = "";
                }

                qry4 = "";
                // When no filter was built, qry4 supplies the always-true " empid=empid " so that
                // the text following "and " in the employee query below still forms a complete
                // condition.
                if (qry1.Length == 0 && qry2.Length == 0 && qry3.Length == 0) {
                    qry4 = " empid=empid ";
                }


                // Any failure while loading employees is swallowed, and the employee list is then
                // left unbound.
                try {
                    if (Session["Branch_per"] != null) {
                        branchper = Session["Branch_per"].ToString();
                        if (branchper.Length == 0) {
                            branchper = "0";
                        }
                    } else {
                        Session["Branch_per"] = "0";
                    }

                    DataTable employees = new DataTable();
                    // The CASE keeps an employee when ReginDate plus 45 days is today or later.
                    // For example, a ReginDate 30 days ago passes and one 60 days ago does not.
                    // When ReginDate has 8 or fewer characters, the value compared is today plus
                    // 45 days, so that employee always passes.
                    employees = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select empid,cardno+' : '+empname  as Empname  from dbo.mst_employee where (case when   len(ReginDate)>8 then  DATEADD(DAY , 45, cast (ReginDate as datetime)) else DATEADD(DAY , 45, cast ( GETDATE() as datetime)) end ) >=GETDATE()  and branchid in(" + branchper + ") and " + qry1 + qry2 + qry3 + qry4 + " Order By Empname");
                    chkemployeelist.DataSource = employees;
                    chkemployeelist.DataTextField = employees.Columns[1].ToString();
                    chkemployeelist.DataValueField = employees.Columns[0].ToString();
                    chkemployeelist.DataBind();
                } catch (Exception ex) {

                }

                DataTable dtleave = new DataTable();
                // Loads every leave type whose AccrualType is not 'Monthly', with its bit flags
                // turned into 'Yes' or 'No', ordered by LeaveTypeId.
                dtleave = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "\tSELECT [LeaveTypeId],[LTypeCode],[LTypeName],[WeekOff]=CASE [WeekOff] WHEN 1 THEN 'Yes' ELSE 'No' END ,[Holiday] = CASE[Holiday] WHEN 1 THEN 'Yes' ELSE 'No' END,[IsAccrual] = CASE[IsAccrual] WHEN 1 THEN 'Yes' ELSE 'No' END FROM [Mst_LeaveType] where AccrualType <> 'Monthly'  Order by[LeaveTypeId]");
                if (dtleave.Rows.Count > 0) {
                    // Rows 0 to 5 go to six fixed slots: Label1/txt1, Label3/txt2, Label4/txt3,
                    // Label5/txt4, Label6/txt5 and Label8/txt6. Rows beyond the sixth get no slot,
                    // and slots for missing rows stay hidden.
                    for (int j = 0; j <= dtleave.Rows.Count - 1; j++) {
                        if (j == 0) {
                            // Each label's Text holds the leave type code and its ToolTip holds
                            // LeaveTypeId; cmdsave_Click uses the code in WHERE clauses and the id
                            // in INSERTs. The text box ToolTip holds the IsAccrual 'Yes' or 'No',
                            // which decides whether the prior-year balance is carried over.
                            Label1.Text = dtleave.Rows[j]["LtypeCode"].ToString();
                            Label1.ToolTip = dtleave.Rows[j]["LeaveTypeId"].ToString();
                            Label1.Visible = true;
                            txt1.Visible = true;
                            txt1.ToolTip = dtleave.Rows[j]["isAccrual"].ToString();

                        }
                        if (j == 1) {
                            Label3.Text = dtleave.Rows[j]["LtypeCode"].ToString();
                            Label3.Visible = true;
                            Label3.ToolTip = dtleave.Rows[j]["LeaveTypeId"].ToString();
                            txt2.Visible = true;
                            txt2.ToolTip = dtleave.Rows[j]["isAccrual"].ToString();
                        }
                        if (j == 2) {
                            Label4.Text = dtleave.Rows[j]["LtypeCode"].ToString();
                            Label4.ToolTip = dtleave.Rows[j]["LeaveTypeId"].ToString();
                            Label4.Visible = true;
                            txt3.Visible = true;
                            txt3.ToolTip = dtleave.Rows[j]["isAccrual"].ToString();
                        }
                        if (j == 3) {
                            Label5.Text = dtleave.Rows[j]["LtypeCode"].ToString();
                            Label5.Visible = true;
                            Label5.ToolTip = dtleave.Rows[j]["LeaveTypeId"].ToString();
                            txt4.Visible = true;
                            txt4.ToolTip = dtleave.Rows[j]["isAccrual"].ToString();
                        }
                        if (j == 4) {
                            Label6.Text = dtleave.Rows[j]["LtypeCode"].ToString();
                            Label6.Visible = true;
                            Label6.ToolTip = dtleave.Rows[j]["LeaveTypeId"].ToString();
                            txt5.Visible = true;
                            txt5.ToolTip = dtleave.Rows[j]["isAccrual"].ToString();
                        }
                        if (j == 5) {
                            Label8.Text = dtleave.Rows[j]["LtypeCode"].ToString();
                            Label8.Visible = true;
                            Label8.ToolTip = dtleave.Rows[j]["LeaveTypeId"].ToString();
                            txt6.Visible = true;
                            txt6.ToolTip = dtleave.Rows[j]["isAccrual"].ToString();
                        }

                    }

                }

            }
        }
    }

    /// <summary>
    /// Adds an Empid varchar(5000) column to dbo.mst_Holiday. Any exception the call raises is
    /// discarded, so the page goes on whether or not the ALTER succeeds.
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
    }
    #region funtion

    #region filldesignation
    /// <summary>
    /// Rebuilds the employee list from four filters: company, branch, department and designation.
    /// Unlike Page_Load, each filter falls back to every item in its list when the "few" option is
    /// off. For example, branch values 1, 2 and 3 with nothing chosen give "and BranchID
    /// in(1,2,3)".
    /// </summary>
    private void fillemployeeDesig() {
        qry1 = "";
        qry2 = "";
        qry3 = "";
        qry4 = "";
        if (FewCompany.Checked) {
            // The company fragment starts with " And" because it follows the 45-day condition
            // directly in the query. The other fragments chain on with their own "and".
            qry1 = " And companyid in(";
            foreach (ListItem item in chkcompanylist.Items) {
                if (item.Selected) {
                    qry1 = qry1 + item.Value + ",";
                }
            }
            qry1 = qry1.Remove(qry1.Length - 1);
            qry1 = qry1 + ")";
        } else {
            qry1 = " And companyid in(";
            foreach (ListItem item in chkcompanylist.Items) {
                qry1 = qry1 + item.Value + ",";
            }
            qry1 = qry1.Remove(qry1.Length - 1);
            qry1 = qry1 + ")";
        }

        if (Allshift1.Checked) {
            qry2 = "and BranchID in(";
            foreach (ListItem item in Chkshiftlist.Items) {
                if (item.Selected) {
                    qry2 = qry2 + item.Value + ",";
                }
            }
            qry2 = qry2.Remove(qry2.Length - 1);
            qry2 = qry2 + ")";
        } else {
            qry2 = "and BranchID in(";
            foreach (ListItem item in Chkshiftlist.Items) {
                qry2 = qry2 + item.Value + ",";
            }
            qry2 = qry2.Remove(qry2.Length - 1);
            qry2 = qry2 + ")";
        }
        if (optfewDesignation.Checked) {
            qry3 = "and deptid in(";
            foreach (ListItem item in chkdepartmentlist.Items) {
                if (item.Selected) {
                    qry3 = qry3 + item.Value + ",";
                }
            }
            qry3 = qry3.Remove(qry3.Length - 1);
            qry3 = qry3 + ")";
        } else {
            qry3 = "and deptid in(";
            foreach (ListItem item in chkdepartmentlist.Items) {
                qry3 = qry3 + item.Value + ",";
            }
            qry3 = qry3.Remove(qry3.Length - 1);
            qry3 = qry3 + ")";
        }

        // optFewEmployee0 controls the designation filter: when checked, only the selected
        // designations are used; otherwise every listed designation is used.
        if (optFewEmployee0.Checked) {
            qry4 = "and DesigID in(";
            foreach (ListItem item in ChkDesignationList.Items) {
                if (item.Selected) {
                    qry4 = qry4 + item.Value + ",";
                }
            }
            qry4 = qry4.Remove(qry4.Length - 1);
            qry4 = qry4 + ")";
        } else {
            qry4 = "and DesigID in(";
            foreach (ListItem item in ChkDesignationList.Items) {
                qry4 = qry4 + item.Value + ",";
            }
            qry4 = qry4.Remove(qry4.Length - 1);
            qry4 = qry4 + ")";
        }




        try {

            // Sets a default "0" branch permission when the session has none, matching Page_Load.
            // The query below does not read it.
            if (Session["Branch_per"] == null) {
                Session["Branch_per"] = "0";
            }
            DataTable employees = new DataTable();
            employees = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select Distinct empid,cardno+' : ' +empname as Empname  from dbo.mst_employee where (case when   len(ReginDate)>8 then  DATEADD(DAY , 45, cast (ReginDate as datetime)) else DATEADD(DAY , 45, cast ( GETDATE() as datetime)) end ) >=GETDATE()    " + qry1 + qry2 + qry3 + qry4 + " Order By Empname");
            // When no employee matches, the list is emptied explicitly, so entries from an earlier
            // selection do not remain.
            if (employees.Rows.Count > 0) {
                chkemployeelist.DataSource = employees;
                chkemployeelist.DataTextField = employees.Columns[1].ToString();
                chkemployeelist.DataValueField = employees.Columns[0].ToString();
                chkemployeelist.DataBind();
            } else {

                chkemployeelist.Items.Clear();
                chkemployeelist.DataBind();


            }
        } catch (Exception ex) {

        }
    }
    #endregion

    #region filldepartment
    /// <summary>
    /// Rebinds the department list. With FewCompany checked, it lists departments of active
    /// employees in the selected companies; otherwise it binds the table from
    /// BusinessObject.SelectMst_DepartmentList, using its second column as text and its first as
    /// value.
    /// </summary>
    private void Filldepartment() {
        if (FewCompany.Checked) {
            qry1 = "companyid in(";
            foreach (ListItem item in chkcompanylist.Items) {
                if (item.Selected) {
                    qry1 = qry1 + item.Value + ",";
                }
            }
            qry1 = qry1.Remove(qry1.Length - 1);
            qry1 = qry1 + ")";
            try {
                DataTable departments = new DataTable();
                // The join keeps one row for each department that has an active employee
                // (active=1) in the chosen companies, and Distinct removes repeats.
                departments = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "select Distinct e.deptid ,Dept_name  from  dbo.mst_employee e,dbo.Mst_department d  where  " + qry1 + " and e.deptid=d.deptId and e.active=1");
                chkdepartmentlist.DataSource = departments;
                chkdepartmentlist.DataTextField = departments.Columns[1].ToString();
                chkdepartmentlist.DataValueField = departments.Columns[0].ToString();
                chkdepartmentlist.DataBind();



            } catch (Exception ex) {
            }
        } else {
            DataTable dt = new DataTable();
            dt = BusinessObject.SelectMst_DepartmentList();
            chkdepartmentlist.DataSource = dt;
            chkdepartmentlist.DataTextField = dt.Columns[1].ToString();
            chkdepartmentlist.DataValueField = dt.Columns[0].ToString();
            chkdepartmentlist.DataBind();


        }
    }
    #endregion

    #region fillemployee
    /// <summary>
    /// Same as fillemployeeDesig but without a designation filter, since qry4 is cleared before the
    /// query. Company, branch and department each use the selected items, or every listed item when
    /// the matching "few" option is off.
    /// </summary>
    private void fillemployee() 
    {
        qry1 = "";
        qry2 = "";
        qry3 = "";
        if (FewCompany.Checked) {
            qry1 = "And companyid in(";
            foreach (ListItem item in chkcompanylist.Items) {
                if (item.Selected) {
                    qry1 = qry1 + item.Value + ",";
                }
            }
            qry1 = qry1.Remove(qry1.Length - 1);
            qry1 = qry1 + ")";
        } else {
            qry1 = "And companyid in(";
            foreach (ListItem item in chkcompanylist.Items) {
                qry1 = qry1 + item.Value + ",";
            }
            qry1 = qry1.Remove(qry1.Length - 1);
            qry1 = qry1 + ")";
        }

        if (Allshift1.Checked) {
            qry2 = "and BranchID in(";
            foreach (ListItem item in Chkshiftlist.Items) {
                if (item.Selected) {
                    qry2 = qry2 + item.Value + ",";
                }
            }
            qry2 = qry2.Remove(qry2.Length - 1);
            qry2 = qry2 + ")";
        } else {
            qry2 = "and BranchID in(";
            foreach (ListItem item in Chkshiftlist.Items) {
                qry2 = qry2 + item.Value + ",";
            }
            qry2 = qry2.Remove(qry2.Length - 1);
            qry2 = qry2 + ")";
        }
        if (optfewDesignation.Checked) {
            qry3 = "and deptid in(";
            foreach (ListItem item in chkdepartmentlist.Items) {
                if (item.Selected) {
                    qry3 = qry3 + item.Value + ",";
                }
            }
            qry3 = qry3.Remove(qry3.Length - 1);
            qry3 = qry3 + ")";
        } else {
            qry3 = "and deptid in(";
            foreach (ListItem item in chkdepartmentlist.Items) {
                qry3 = qry3 + item.Value + ",";
            }
            qry3 = qry3.Remove(qry3.Length - 1);
            qry3 = qry3 + ")";
        }



        qry4 = "";
        try {

            if (Session["Branch_per"] == null) {
                Session["Branch_per"] = "0";
            }
            DataTable employees = new DataTable();
            employees = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select Distinct empid,cardno+' : ' +empname as Empname  from dbo.mst_employee where (case when   len(ReginDate)>8 then  DATEADD(DAY , 45, cast (ReginDate as datetime)) else DATEADD(DAY , 45, cast ( GETDATE() as datetime)) end ) >=GETDATE()    " + qry1 + qry2 + qry3 + qry4 + " Order By Empname");
            if (employees.Rows.Count > 0) {
                chkemployeelist.DataSource = employees;
                chkemployeelist.DataTextField = employees.Columns[1].ToString();
                chkemployeelist.DataValueField = employees.Columns[0].ToString();
                chkemployeelist.DataBind();
            } else {

                chkemployeelist.Items.Clear();
                chkemployeelist.DataBind();
            }

        } catch (Exception ex) {
        }
    }
    #endregion

    #region Checkrights
    /// <summary>
    /// Reads the user's row and scans its per column, a comma-separated list of page ids, looking
    /// for id 26. Each id is compared only when a comma follows it. For example, "3,26,40," matches
    /// on the second id.
    /// </summary>
    private void CheckRights() {
        DataTable dt = new DataTable();
        dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select * from  Mst_user Where  User_Id=" + Session["uid"].ToString().Trim());
        // When no user row is found, the method returns without redirecting, and the page
        // continues to load.
        if (dt.Rows.Count > 0) {
            string currentId = "";
            Int32 pageId = 26;
            Boolean isExists = false;

            string perms = dt.Rows[0]["per"].ToString();
            // Builds up digits in currentId until a comma, compares them as an integer with
            // pageId, then resets currentId for the next id.
            foreach (char ch in perms) {
                if (ch.ToString() == ",") {
                    if (pageId == Convert.ToInt32(currentId)) {
                        isExists = true;
                    }

                    currentId = "";
                } else {
                    currentId = currentId + ch.ToString().Trim();
                }
            }

            if (isExists == false) {
                Response.Redirect("welcome.aspx");
            }
        }
    }

    #endregion
    #endregion




    /// <summary>
    /// Saves openings for the year in txtyear. It checks the inputs, collects employee ids, then
    /// runs the same read–add–upsert sequence for each visible leave slot, one employee at a time.
    /// A success alert is registered at the end.
    /// </summary>
    protected void cmdsave_Click(object sender, EventArgs e) {

        // Any field containing '=', '<', '>' or '/' is cleared and the save stops, with no message
        // shown. Fields are checked in order, so only the first offending field is cleared.
        char[] charlist = { '=', '<', '>', '/' };

        if (txtyear.Text.IndexOfAny(charlist) >= 0) {
            txtyear.Text = "";
            return;
        }
        if (txt1.Text.IndexOfAny(charlist) >= 0) {
            txt1.Text = "";
            return;
        }
        if (txt2.Text.IndexOfAny(charlist) >= 0) {
            txt2.Text = "";
            return;
        }
        if (txt3.Text.IndexOfAny(charlist) >= 0) {
            txt3.Text = "";
            return;
        }
        if (txt4.Text.IndexOfAny(charlist) >= 0) {
            txt4.Text = "";
            return;
        }
        if (txt5.Text.IndexOfAny(charlist) >= 0) {
            txt5.Text = "";
            return;
        }
        if (txt6.Text.IndexOfAny(charlist) >= 0) {
            txt6.Text = "";
            return;
        }


        try {
            // Drops the primary key constraint on Mst_LeaveOpening before writing. Any error, for
            // example when the constraint does not exist, is discarded.
            Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "ALTER TABLE [dbo].[Mst_LeaveOpening]  DROP CONSTRAINT PK_Mst_LeaveOpening");



        } catch (Exception ex) {
        }


        qry4 = "";
        qry6 = "";
        // Employee ids are joined with '|' separators. Under "few employees", only ticked items
        // are included; otherwise every item in the list is included. For example, ids 7 and 9
        // give "7|9|".
        if (optFewEmployee.Checked) {
            qry4 = "";
            foreach (ListItem item in chkemployeelist.Items) {
                if (item.Selected) {
                    qry4 = qry4 + item.Value + "|";
                }
            }
            
        } else {
            qry4 = "";
            foreach (ListItem item in chkemployeelist.Items) {

                qry4 = qry4 + item.Value + "|";
            }

            
        }
        // A user of type "emp" can only set their own balance: the list is replaced with the
        // session's empid, whatever was ticked.
        if (Session["utype"].ToString() == "emp") {
            qry4 = Session["empid"].ToString() + "|";
            BusinessObject.InsertEmpId(qry4);
        } else {
            BusinessObject.InsertEmpId(qry4);
        }


        #region AddNew
        int year;
        string message;
        // The year must parse as an integer; the leave sections below use it as YearNo and
        // subtract one to find the year to carry over from.
        year = Convert.ToInt32(txtyear.Text);

        #region Leave1



        // Only slots that Page_Load made visible are processed. Visibility and tooltips come back
        // from view state, so each slot still matches its leave type from the first load.
        if (txt1.Visible == true) {
            // A blank entry counts as 0. The entered value is kept in opening1 because txt1.Text
            // is changed during each employee's pass.
            string opening1 = txt1.Text.Trim().Length == 0 ? "0" : txt1.Text;
            // The employee ids for this save are read back from Temp_EmpId after the InsertEmpId
            // call above; each leave section reads them again.
            DataTable employees = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select * from Temp_EmpId ");
            for (int j = 0; j <= employees.Rows.Count - 1; j++) {
                // Resets the box to the entered opening at the start of each employee's pass, so a
                // carried-over balance added for one employee does not carry into the next.
                txt1.Text = opening1;
                Int32 previousYear = Convert.ToInt32(txtyear.Text) - 1;
                // Balance is the previous year's Opening minus that year's summed LeaveValue for
                // this leave code in TRan_Attendance. This section's query sums Opening grouped by
                // code and Opening value; the other five sections read m.Opening row by row.
                DataTable leaveBalances = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select m.LtypeCode, sum(m.Opening) as Opening  ,(select isnull(sum(LeaveAmount),0) as TotalConsume  from TRan_Attendance " +
                     "Where  LeaveCode=m.LTypeCode and Empid=" + employees.Rows[j]["Empid"].ToString() + " and year(DateOffice)=" + previousYear + ") as Consume," +
                     "sum(m.Opening)-(select isnull(sum(LeaveValue),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + employees.Rows[j]["Empid"].ToString() + " and year(DateOffice)=" + previousYear + ") as Balance, m.LTypeCode as Leave " +
                    "from  Mst_LeaveOpening m  where Empid=" + employees.Rows[j]["Empid"].ToString() + " and YearNo=" + previousYear + "  and m.LtypeCode='" + Label1.Text + "' " +
                    "group by   m.LtypeCode,m.Opening");



                for (int i = 0; i <= leaveBalances.Rows.Count - 1; i++) {
                    try {
                        // A balance is carried only when it is positive and the type's IsAccrual
                        // tooltip is "Yes". For example, an entry of 5 plus a prior balance of 12
                        // − 4 = 8 gives 13. Rows that fail to convert are skipped.
                        if (Convert.ToDecimal(leaveBalances.Rows[i]["Balance"].ToString().Trim()) > 0 && txt1.ToolTip.Trim() == "Yes") {
                            txt1.Text = (Convert.ToDecimal(txt1.Text) + Convert.ToDecimal(leaveBalances.Rows[i]["Balance"].ToString().Trim())).ToString();
                        }
                    }
                    catch (Exception ex) {
                    }

                }







                // If a row already exists for this employee, year and code, the value is added to
                // the stored Opening rather than replacing it. For example, a stored 10 plus 13
                // becomes 23. Otherwise a new row is inserted, with LeaveTypeId taken from the
                // label tooltip.
                if (Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), " select EmpId  from  Mst_LeaveOpening  where yearno=" + year + " and EmpId=" + employees.Rows[j]["Empid"].ToString() + " and LtypeCode='" + Label1.Text + "' ").Rows.Count > 0) {
                    Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "update  [Mst_LeaveOpening] set  Opening=Opening+" + Convert.ToDecimal(txt1.Text) + " where   Empid=" + employees.Rows[j]["Empid"].ToString() + " and YearNo=" + year + "   and LtypeCode='" + Label1.Text + "'");
                } else {
                    Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "INSERT INTO [Mst_LeaveOpening]([EmpId],[LeaveTypeId],[YearNo],[Opening],[LtypeCode])" +
                       " Values(" + employees.Rows[j]["Empid"].ToString() + "," + Label1.ToolTip.ToString() + "," + year + "," + Convert.ToDecimal(txt1.Text) + ",'" + Label1.Text + "') ");
                }

                // Only this section clears the box after each employee; the other sections clear
                // it once, after the loop. Either way, the next pass first sets it back to the
                // entered opening.
                txt1.Text = "0";
            }
        }

        #endregion
        #region Leave2


        // Repeats the slot 1 sequence for the second leave type, using Label3 for its code and
        // LeaveTypeId.
        if (txt2.Visible == true) {
            string opening2 = txt2.Text.Trim().Length == 0 ? "0" : txt2.Text;
            DataTable employees = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select * from Temp_EmpId ");
            for (int j = 0; j <= employees.Rows.Count - 1; j++) {
                txt2.Text = opening2;
                Int32 previousYear = Convert.ToInt32(txtyear.Text) - 1;
                DataTable leaveBalances = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select m.Opening,(select isnull(sum(LeaveAmount),0) as TotalConsume  from TRan_Attendance " +
                   "Where  LeaveCode=m.LTypeCode and Empid=" + employees.Rows[j]["Empid"].ToString() + " and year(DateOffice)=" + previousYear + ") as Consume," +
                   "m.Opening-(select isnull(sum(LeaveValue),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + employees.Rows[j]["Empid"].ToString() + " and year(DateOffice)=" + previousYear + ") as Balance, m.LTypeCode as Leave " +
                  "from  Mst_LeaveOpening m  where Empid=" + employees.Rows[j]["Empid"].ToString() + " and YearNo=" + previousYear + "  and m.LtypeCode='" + Label3.Text + "'");


                for (int i = 0; i <= leaveBalances.Rows.Count - 1; i++) {

                    try {
                        if ((Convert.ToDecimal(leaveBalances.Rows[i]["Balance"].ToString().Trim()) > 0) && (txt2.ToolTip.Trim() == "Yes")) {
                            txt2.Text = (Convert.ToDecimal(txt2.Text) + Convert.ToDecimal(leaveBalances.Rows[i]["Balance"].ToString().Trim())).ToString();
                        }
                    }
                    catch (Exception ex) {
                    }
                }
                if (Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), " select EmpId  from  Mst_LeaveOpening  where yearno=" + year + " and EmpId=" + employees.Rows[j]["Empid"].ToString() + " and LtypeCode='" + Label3.Text + "' ").Rows.Count > 0) {
                    Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "update  [Mst_LeaveOpening] set Opening=Opening+" + Convert.ToDecimal(txt2.Text) + " where   Empid=" + employees.Rows[j]["Empid"].ToString() + " and YearNo=" + year + "  and LtypeCode='" + Label3.Text + "'");
                } else {
                    Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "INSERT INTO [Mst_LeaveOpening]([EmpId],[LeaveTypeId],[YearNo],[Opening],[LtypeCode])" +
                      " Values(" + employees.Rows[j]["Empid"].ToString() + "," + Label3.ToolTip.ToString() + "," + year + "," + Convert.ToDecimal(txt2.Text) + ",'" + Label3.Text + "') ");
                }

            }
            // Leaves the box at "0" after the save, so the page comes back with a zero opening for
            // this type.
            txt2.Text = "0";
        }


        #endregion

        #region Leave3

        // Same sequence for the third leave type, with Label4 supplying the code and id.
        if (txt3.Visible == true) {
            string opening3 = txt3.Text.Trim().Length == 0 ? "0" : txt3.Text;
            DataTable employees = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select * from Temp_EmpId ");
            for (int j = 0; j <= employees.Rows.Count - 1; j++) {
                txt3.Text = opening3;
                Int32 previousYear = Convert.ToInt32(txtyear.Text) - 1;
                DataTable leaveBalances = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select m.Opening,(select isnull(sum(LeaveAmount),0) as TotalConsume  from TRan_Attendance " +
                   "Where  LeaveCode=m.LTypeCode and Empid=" + employees.Rows[j]["Empid"].ToString() + " and year(DateOffice)=" + previousYear + ") as Consume," +
                   "m.Opening-(select isnull(sum(LeaveValue),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + employees.Rows[j]["Empid"].ToString() + " and year(DateOffice)=" + previousYear + ") as Balance, m.LTypeCode as Leave " +
                  "from  Mst_LeaveOpening m  where Empid=" + employees.Rows[j]["Empid"].ToString() + " and YearNo=" + previousYear + "  and m.LtypeCode='" + Label4.Text + "'");

                for (int i = 0; i <= leaveBalances.Rows.Count - 1; i++) {
                    try {
                        if ((Convert.ToDecimal(leaveBalances.Rows[i]["Balance"].ToString().Trim()) > 0) && (txt3.ToolTip.Trim() == "Yes")) {
                            txt3.Text = (Convert.ToDecimal(txt3.Text) + Convert.ToDecimal(leaveBalances.Rows[i]["Balance"].ToString().Trim())).ToString();
                        }
                    }
                    catch (Exception ex) {
                    }
                }


                if (Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), " select EmpId  from  Mst_LeaveOpening  where yearno=" + year + " and EmpId=" + employees.Rows[j]["Empid"].ToString() + " and LtypeCode='" + Label4.Text + "' ").Rows.Count > 0) {
                    Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "update  [Mst_LeaveOpening] set  Opening=Opening+" + Convert.ToDecimal(txt3.Text) + " where   Empid=" + employees.Rows[j]["Empid"].ToString() + " and YearNo=" + year + "  and LtypeCode='" + Label4.Text + "'");
                } else {
                    Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "INSERT INTO [Mst_LeaveOpening]([EmpId],[LeaveTypeId],[YearNo],[Opening],[LtypeCode])" +
                      " Values(" + employees.Rows[j]["Empid"].ToString() + "," + Label4.ToolTip.ToString() + "," + year + "," + Convert.ToDecimal(txt3.Text) + ",'" + Label4.Text + "') ");
                }

            }
            txt3.Text = "0";
        }


        #endregion
        #region Leave4

        // Same sequence for the fourth leave type, with Label5 supplying the code and id.
        if (txt4.Visible == true) {
            string opening4 = txt4.Text.Trim().Length == 0 ? "0" : txt4.Text;
            DataTable employees = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select * from Temp_EmpId ");
            for (int j = 0; j <= employees.Rows.Count - 1; j++) {
                txt4.Text = opening4;
                Int32 previousYear = Convert.ToInt32(txtyear.Text) - 1;
                DataTable leaveBalances = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select m.Opening,(select isnull(sum(LeaveAmount),0) as TotalConsume  from TRan_Attendance " +
                   "Where  LeaveCode=m.LTypeCode and Empid=" + employees.Rows[j]["Empid"].ToString() + " and year(DateOffice)=" + previousYear + ") as Consume," +
                   "m.Opening-(select isnull(sum(LeaveValue),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + employees.Rows[j]["Empid"].ToString() + " and year(DateOffice)=" + previousYear + ") as Balance, m.LTypeCode as Leave " +
                  "from  Mst_LeaveOpening m  where Empid=" + employees.Rows[j]["Empid"].ToString() + " and YearNo=" + previousYear + "  and m.LtypeCode='" + Label5.Text + "'");


                for (int i = 0; i <= leaveBalances.Rows.Count - 1; i++) {
                    try {
                        if ((Convert.ToDecimal(leaveBalances.Rows[i]["Balance"].ToString().Trim()) > 0) && (txt4.ToolTip.Trim() == "Yes")) {
                            txt4.Text = (Convert.ToDecimal(txt4.Text) + Convert.ToDecimal(leaveBalances.Rows[i]["Balance"].ToString().Trim())).ToString();
                        }
                    }
                    catch (Exception ex) {
                    }
                }
                if (Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), " select EmpId  from  Mst_LeaveOpening  where yearno=" + year + " and EmpId=" + employees.Rows[j]["Empid"].ToString() + " and LtypeCode='" + Label5.Text + "' ").Rows.Count > 0) {
                    Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "update  [Mst_LeaveOpening] set Opening=Opening+" + Convert.ToDecimal(txt4.Text) + " where   Empid=" + employees.Rows[j]["Empid"].ToString() + " and YearNo=" + year + "  and LtypeCode='" + Label5.Text + "'");
                } else {
                    Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "INSERT INTO [Mst_LeaveOpening]([EmpId],[LeaveTypeId],[YearNo],[Opening],[LtypeCode])" +
                      " Values(" + employees.Rows[j]["Empid"].ToString() + "," + Label5.ToolTip.ToString() + "," + year + "," + Convert.ToDecimal(txt4.Text) + ",'" + Label5.Text + "') ");
                }

            }
            txt4.Text = "0";
        }
        #endregion

        #region Leave5


        // Same sequence for the fifth leave type, with Label6 supplying the code and id.
        if (txt5.Visible == true) {
            string opening5 = txt5.Text.Trim().Length == 0 ? "0" : txt5.Text;
            DataTable employees = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select * from Temp_EmpId ");
            for (int j = 0; j <= employees.Rows.Count - 1; j++) {
                txt5.Text = opening5;
                Int32 previousYear = Convert.ToInt32(txtyear.Text) - 1;
                DataTable leaveBalances = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select m.Opening,(select isnull(sum(LeaveAmount),0) as TotalConsume  from TRan_Attendance " +
                   "Where  LeaveCode=m.LTypeCode and Empid=" + employees.Rows[j]["Empid"].ToString() + " and year(DateOffice)=" + previousYear + ") as Consume," +
                   "m.Opening-(select isnull(sum(LeaveValue),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + employees.Rows[j]["Empid"].ToString() + " and year(DateOffice)=" + previousYear + ") as Balance, m.LTypeCode as Leave " +
                  "from  Mst_LeaveOpening m  where Empid=" + employees.Rows[j]["Empid"].ToString() + " and YearNo=" + previousYear + "  and m.LtypeCode='" + Label6.Text + "'");


                for (int i = 0; i <= leaveBalances.Rows.Count - 1; i++) {
                    try {
                        if ((Convert.ToDecimal(leaveBalances.Rows[i]["Balance"].ToString().Trim()) > 0) && (txt5.ToolTip.Trim() == "Yes")) {
                            txt5.Text = (Convert.ToDecimal(txt5.Text) + Convert.ToDecimal(leaveBalances.Rows[i]["Balance"].ToString().Trim())).ToString();
                        }
                    }
                    catch (Exception ex) {
                    }
                }

                if (Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), " select EmpId  from  Mst_LeaveOpening  where yearno=" + year + " and EmpId=" + employees.Rows[j]["Empid"].ToString() + " and LtypeCode='" + Label6.Text + "' ").Rows.Count > 0) {
                    Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "update  [Mst_LeaveOpening] set Opening=Opening+" + Convert.ToDecimal(txt5.Text) + " where   Empid=" + employees.Rows[j]["Empid"].ToString() + " and YearNo=" + year + "  and LtypeCode='" + Label6.Text + "'");
                } else {
                    Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "INSERT INTO [Mst_LeaveOpening]([EmpId],[LeaveTypeId],[YearNo],[Opening],[LtypeCode])" +
                      " Values(" + employees.Rows[j]["Empid"].ToString() + "," + Label6.ToolTip.ToString() + "," + year + "," + Convert.ToDecimal(txt5.Text) + ",'" + Label6.Text + "') ");
                }

            }
            txt5.Text = "0";
        }
        #endregion

        #region Leave6

        // Same sequence for the sixth leave type, with Label8 supplying the code and id.
        if (txt6.Visible == true) {
            string opening6 = txt6.Text.Trim().Length == 0 ? "0" : txt6.Text;
            DataTable employees = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select * from Temp_EmpId ");
            for (int j = 0; j <= employees.Rows.Count - 1; j++) {
                txt6.Text = opening6;

                Int32 previousYear = Convert.ToInt32(txtyear.Text) - 1;
                DataTable leaveBalances = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select m.Opening,(select isnull(sum(LeaveAmount),0) as TotalConsume  from TRan_Attendance " +
     "Where  LeaveCode=m.LTypeCode and Empid=" + employees.Rows[j]["Empid"].ToString() + " and year(DateOffice)=" + previousYear + ") as Consume," +
     "m.Opening-(select isnull(sum(LeaveValue),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + employees.Rows[j]["Empid"].ToString() + " and year(DateOffice)=" + previousYear + ") as Balance, m.LTypeCode as Leave " +
    "from  Mst_LeaveOpening m  where Empid=" + employees.Rows[j]["Empid"].ToString() + " and YearNo=" + previousYear + "  and m.LtypeCode='" + Label8.Text + "'");


                for (int i = 0; i <= leaveBalances.Rows.Count - 1; i++) {
                    try {
                        if ((Convert.ToDecimal(leaveBalances.Rows[i]["Balance"].ToString().Trim()) > 0) && (txt6.ToolTip.Trim() == "Yes")) {
                            txt6.Text = (Convert.ToDecimal(txt6.Text) + Convert.ToDecimal(leaveBalances.Rows[i]["Balance"].ToString().Trim())).ToString();
                        }
                    }
                    catch (Exception ex) {
                    }
                }
                if (Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), " select EmpId  from  Mst_LeaveOpening  where yearno=" + year + " and EmpId=" + employees.Rows[j]["Empid"].ToString() + " and LtypeCode='" + Label8.Text + "' ").Rows.Count > 0) {
                    Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "update  [Mst_LeaveOpening] set  Opening=Opening+" + Convert.ToDecimal(txt6.Text) + " where   Empid=" + employees.Rows[j]["Empid"].ToString() + " and YearNo=" + year + "  and LtypeCode='" + Label8.Text + "'");
                } else {
                    Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "INSERT INTO [Mst_LeaveOpening]([EmpId],[LeaveTypeId],[YearNo],[Opening],[LtypeCode])" +
                      " Values(" + employees.Rows[j]["Empid"].ToString() + "," + Label8.ToolTip.ToString() + "," + year + "," + Convert.ToDecimal(txt6.Text) + ",'" + Label8.Text + "') ");
                }

            }
            txt6.Text = "0";
        }


        #endregion

        // The alert is registered under the key "vv", so it runs once when the reply loads in the
        // browser.
        message = "<script> alert('Message: Leave Balance Successfully update')</script>";
        this.Page.RegisterStartupScript("vv", message.ToString());


        #endregion

    }
    protected void cmdcancel_Click(object sender, EventArgs e) {
        Response.Redirect("Welcome.aspx");
    }
    protected void txt2_TextChanged(object sender, EventArgs e) {

    }
    protected void txt3_TextChanged(object sender, EventArgs e) {

    }
    protected void chkcompanylist_SelectedIndexChanged(object sender, EventArgs e) {

    }
    /// <summary>
    /// Calls fillemployee, then rebinds the list a second time from a separate query, which
    /// replaces the first binding. The second query has no 45-day filter and shows empname without
    /// the card number. It reads qry1 and qry2 as fillemployee left them.
    /// </summary>
    protected void chkdepartmentlist_SelectedIndexChanged(object sender, EventArgs e) {
        fillemployee();

        if (optfewDesignation.Checked) {
            qry3 = "and deptid in(";
            foreach (ListItem item in chkdepartmentlist.Items) {
                if (item.Selected) {
                    qry3 = qry3 + item.Value + ",";
                }
            }
            qry3 = qry3.Remove(qry3.Length - 1);
            qry3 = qry3 + ")";
        } else {
            qry3 = "";
        }

        qry4 = "";
        // qry4 is placed first in the WHERE clause; "empid=empid " serves as the always-true
        // leading condition when qry1 is empty.
        if (qry1.Length == 0) {
            qry4 = "empid=empid ";
        }


        try {

            DataTable employees = new DataTable();
            employees = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select empid,empname   from dbo.Mst_Employee where " + qry4 + qry1 + qry2 + qry3);
            chkemployeelist.DataSource = employees;
            chkemployeelist.DataTextField = employees.Columns[1].ToString();
            chkemployeelist.DataValueField = employees.Columns[0].ToString();
            chkemployeelist.DataBind();
        } catch (Exception ex) {
        }
    }
    protected void chkemployeelist_SelectedIndexChanged(object sender, EventArgs e) {

    }
    protected void Alldept_CheckedChanged(object sender, EventArgs e) {

    }
    /// <summary>
    /// Rebuilds the employee list whenever the "all employees" option changes, so the list shows
    /// every employee that matches the current filters.
    /// </summary>
    protected void optAllemployee_CheckedChanged(object sender, EventArgs e) {
        fillemployee();

    }
    /// <summary>
    /// Enables the employee list only while "few employees" is checked and disables it for "all
    /// employees", matching the setup in Page_Load.
    /// </summary>
    protected void optfewdept_CheckedChanged(object sender, EventArgs e) {

        if (optFewEmployee.Checked) {
            chkemployeelist.Enabled = true;

        }
        if (optAllemployee.Checked) {
            this.chkemployeelist.Enabled = false;
        }
    }
    protected void Chkshiftlist_SelectedIndexChanged(object sender, EventArgs e) {

    }
    /// <summary>
    /// Each change to the designation selection rebuilds the employee list with the designation
    /// filter included.
    /// </summary>
    protected void ChkDesignationList_SelectedIndexChanged(object sender, EventArgs e) {
        fillemployeeDesig();
    }
   
    /// <summary>
    /// When checked, rebinds the branch list with every permitted branch, ordered by CompanyID. An
    /// empty Branch_per becomes "0", as in Page_Load. The second column of Mst_Branch is the text
    /// and the first is the value.
    /// </summary>
    protected void SelectAllCommany_CheckedChanged(object sender, EventArgs e) {
        if (SelectAllCommany.Checked) {
            DataTable dt = new DataTable();
            dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select * from Mst_Branch where BranchId in(" + (Convert.ToString(Session["Branch_per"]) == "" ? "0" : Session["Branch_per"].ToString()) + ") order by CompanyID");
            Chkshiftlist.DataSource = dt;
            Chkshiftlist.DataTextField = dt.Columns[1].ToString();
            Chkshiftlist.DataValueField = dt.Columns[0].ToString();
            Chkshiftlist.DataBind();
        }
    }
    /// <summary>
    /// Departments are rebound first so that fillemployee's department filter reads the new
    /// department list.
    /// </summary>
    protected void Allshift_CheckedChanged(object sender, EventArgs e) {

        Filldepartment();
        fillemployee();
    }
    protected void AllDesignation_CheckedChanged(object sender, EventArgs e) {

    }
    protected void RadioButton1_CheckedChanged(object sender, EventArgs e) {

    }
    /// <summary>
    /// Switching to "few employees" enables the list and clears every tick, so only employees
    /// ticked after the switch are saved.
    /// </summary>
    protected void optFewEmployee_CheckedChanged(object sender, EventArgs e) {

        if (optFewEmployee.Checked) {
            chkemployeelist.Enabled = true;
            foreach (ListItem item in chkemployeelist.Items) {
                item.Selected = false;
            }


        }
    }
}
