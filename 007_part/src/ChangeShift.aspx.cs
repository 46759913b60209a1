/*
 * Lets a user narrow companies, branches, departments, designations and employees through linked
 * check-box lists, then either assign one shift to the chosen employees over a date range or view
 * and edit their shifts day by day in a grid. Page_Load fills every list once on the first
 * request. The list-change handlers rebuild the lists further down by composing SQL filter
 * fragments in the shared qry1–qry4 fields, and each handler rebuilds those fields before it reads
 * them. The grid path runs from cmdShowReport11_Click into bindshift, and every edit, update or
 * cancel goes back through that same method to redraw. Shift changes are written to
 * Tran_Attendance by employee id and yyyyMMdd day, either one grid cell at a time or from an
 * uploaded CSV laid out like the Button1_Click export; the range form goes through
 * TelreVo.BusinessObject instead. The English date boxes are read by fixed character offsets, so
 * every path that reads them assumes dd/MM/yyyy text.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Aspose.Excel;

#endregion

public partial class ChangeShift : Page
{
    /// <summary>
    /// Static, so one value is shared by every request and user in the application domain. In this
    /// class the two fields are only reset to zero on first load.
    /// </summary>
    public static TimeSpan totaltime;
    public static TimeSpan totaltime1;
    /// <summary>
    /// Filter fragments rebuilt by each method before use. A new page instance serves each request,
    /// so values from an earlier postback do not carry over. qry1 filters companies, qry2 branches
    /// and qry3 departments.
    /// </summary>
    public string qry1;
    public string qry2;
    public string qry3;
    /// <summary>
    /// Used in three ways: as a dummy always-true condition in Page_Load, as a DesigID filter in
    /// fillemployeeDesig, and as a bare comma-separated employee id list in the grid and export
    /// handlers.
    /// </summary>
    public string qry4 = "";

    /// <summary>
    /// All setup runs only on the first request. On postbacks this method does nothing, and the
    /// handlers below rebuild whichever lists a change affects.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Marks the response as not cacheable, so each visit requests the page again.
        Response.Cache.SetCacheability(HttpCacheability.NoCache);
        if (IsPostBack == false)
        {
            // Any exception in the setup lands in the empty outer catch. Lists bound before the
            // failure keep their items and the rest stay empty.
            try
            {
            // Database.menutype picks between a full-width and a fixed-width container class for
            // the page wrapper.
            if (Database.menutype == "H")
            {
                changeshift.Attributes.Add("class", "container-fluid");
            }
            else
            {
                changeshift.Attributes.Add("class", "container");
            }

                // Persian users enter dates in the panel controls instead of the plain text boxes.
                // cmdShowReport_Click later converts that text into the hidden English boxes.
                if (Session["language"] == "Persian")
                {
                    txtdate.Visible = false;
                    Panel53.Visible = true;
                    txttodate.Visible = false;
                    Panel1.Visible = true;
                }

                totaltime = TimeSpan.Parse("00:00:00");
                totaltime1 = TimeSpan.Parse("00:00:00");
                Aspose.Excel.License Licence = new Aspose.Excel.License();
                Licence.SetLicense((Stream)null);
                // The to-date becomes today as dd/MM/yyyy. The next line sets the from-date to the
                // first of the current month: in that format string the literal 01 is copied as
                // is, and only MM and yyyy are filled in. '/' is replaced by the culture's date
                // separator, and the later Substring offsets expect that separator to be one
                // character.
                txttodate.Text = txtdate.Text = DateTime.Now.ToString("dd/MM/yyyy");
                txtdate.Text = txtdate.Text = DateTime.Now.ToString("01/MM/yyyy");

                // Permission is checked before any list query runs. A failed check redirects, and
                // the redirect ends the request, so the rest of this method does not run.
                CheckRights();
                // The first row is a '--Select--' placeholder taken once through TOP 1 over
                // mst_shift, followed by every ShiftCode. If mst_shift is empty, the placeholder
                // is missing too. cmdShowReport_Click refuses to run while the placeholder is
                // selected.
                DataTable dt =
                    Database.ExecuteTextDataTable(
                        Convert.ToString(HttpContext.Current.Session["con"]),
                        " select top 1 '--Select--' as ShiftCode from dbo.mst_shift " +
                        " Union All " +
                        " select ShiftCode from dbo.mst_shift "
                        );
                Cboshift1.DataSource = dt;

                Cboshift1.DataTextField = "ShiftCode";

                Cboshift1.DataBind();

                string companyIds = "";

                // Company_per is a comma-separated id list spliced into IN(...). If the session
                // key is missing, ToString throws and the outer catch ends the setup with no
                // further lists bound.
                if (Session["Company_per"].ToString().Length > 0)
                {
                    companyIds = Convert.ToString(Session["Company_per"]);

                    DataTable companies =
                        Database.ExecuteTextDataTable(
                            Convert.ToString(HttpContext.Current.Session["con"]),
                            "Select Distinct CompanyId,Companyname from dbo.Mst_Company where   CompanyId in(" +
                            companyIds + ")  order By CompanyId ");
                    chkcompanylist.DataSource = companies;
                    // Column 1 (the name) is the visible text and column 0 (the id) is the value
                    // that the filter builders later read.
                    chkcompanylist.DataTextField = companies.Columns[1].ToString();
                    chkcompanylist.DataValueField = companies.Columns[0].ToString();
                    chkcompanylist.DataBind();
                }

                string branchIds = "";

                // An empty or missing branch permission becomes '0', so IN(0) stays valid SQL.
                // When the key is missing, '0' is also written back to the session for the later
                // handlers.
                if(Session["Branch_per"]!=null)
                {
                    branchIds = Session["Branch_per"].ToString();
                    if (branchIds.Length > 0)
                    {
                    }else
                    {
                        branchIds = "0";
                    }
                }else
                {
                    Session["Branch_per"] = "0";
                    branchIds = "0";
                }

                string branchQuery =
                        "Select  BranchId,Branch_name from   dbo.Mst_Branch where BranchId in(" + branchIds + ") Order By  Branch_Name ";

                DataTable branches = Database.ExecuteTextDataTable(Convert.ToString(HttpContext.Current.Session["con"]), branchQuery);

                // Chkshiftlist holds branch rows. Its values are read as BranchID in every filter
                // below.
                Chkshiftlist.DataSource = branches;
                Chkshiftlist.DataTextField = branches.Columns[1].ToString();
                Chkshiftlist.DataValueField = branches.Columns[0].ToString();
                Chkshiftlist.DataBind();

                // Departments are limited twice: to those with at least one employee in a
                // permitted branch, and to the session's Department_per list.
                DataTable departments = Database.ExecuteTextDataTable(Convert.ToString(HttpContext.Current.Session["con"]), "Select Distinct * from dbo.mst_Department  where Deptid in(Select Distinct DeptID  from dbo.mst_employee Where  BranchId in(" + branchIds + "))  and  Deptid in(" + Session["Department_per"].ToString() + ")   order by Dept_Name");

                chkdepartmentlist.DataSource = departments;
                chkdepartmentlist.DataTextField = departments.Columns[1].ToString();
                chkdepartmentlist.DataValueField = departments.Columns[0].ToString();
                chkdepartmentlist.DataBind();

                // Designations are not limited by any permission; every row of mst_designation is
                // listed.
                DataTable designations = Database.ExecuteTextDataTable(Convert.ToString(HttpContext.Current.Session["con"]), "Select Distinct * from dbo.mst_designation  order by Desig_name");
                ChkDesignationList.DataSource = designations;
                ChkDesignationList.DataTextField = designations.Columns[1].ToString();
                ChkDesignationList.DataValueField = designations.Columns[0].ToString();
                ChkDesignationList.DataBind();

                // The fragments are reset before the first employee filter is composed.
                qry1 = "";
                qry2 = "";
                qry3 = "";

                // On first load these radios hold their markup defaults. The employee list can be
                // clicked only in 'few employees' mode and is locked in 'all' mode.
                if (optFewEmployee.Checked)
                {
                    chkemployeelist.Enabled = true;
                }
                if (optAllemployee.Checked)
                {
                    chkemployeelist.Enabled = false;
                }

                // Builds 'companyid in(…)' from the ticked companies. For example, values 3 and 7
                // give 'companyid in(3,7,'; Remove drops the last comma and ')' closes it, giving
                // 'companyid in(3,7)'. This fragment has no leading 'and', unlike the two that
                // follow.
                if (FewCompany.Checked)
                {
                    qry1 = "companyid in(";
                    foreach (ListItem li in chkcompanylist.Items)
                    {
                        if (li.Selected == true)
                        {
                            qry1 = qry1 + li.Value + ",";
                        }
                    }

                    qry1 = qry1.Remove((qry1.Length) - 1);
                    qry1 = qry1 + ")";
                }
                else
                {
                    qry1 = "";
                }

                // The branch filter is gated on Allshift1 and built the same way. It starts with
                // 'and' so it can follow qry1 in the query.
                if (Allshift1.Checked)
                {
                    qry2 = "and BranchID in(";
                    foreach (ListItem li in Chkshiftlist.Items)
                    {
                        if (li.Selected == true)
                        {
                            qry2 = qry2 + li.Value + ",";
                        }
                    }

                    qry2 = qry2.Remove((qry2.Length) - 1);
                    qry2 = qry2 + ")";
                }
                else
                {
                    qry2 = "";
                }


                // The department filter reads chkdepartmentlist but is gated on the
                // optfewDesignation radio.
                if (optfewDesignation.Checked)
                {
                    qry3 = "and deptid in(";
                    foreach (ListItem li in chkdepartmentlist.Items)
                    {
                        if (li.Selected == true)
                        {
                            qry3 = qry3 + li.Value + ",";
                        }
                    }

                    qry3 = qry3.Remove((qry3.Length) - 1);
                    qry3 = qry3 + ")";
                }
                else
                {
                    qry3 = "";
                }

                qry4 = "";

                // When no filter was produced, qry4 supplies a condition that holds for every row
                // with a non-null empid. This keeps an operand after the 'and' that comes before
                // the fragments in the query.
                if (qry1.Length == 0 && qry2.Length == 0 && qry3.Length == 0)
                {
                    qry4 = "empid=empid ";
                }
                try
                {
                    // Repeats the branch permission fallback, so branchIds matches the '0' rule
                    // used for the branch list above.
                    if (Session["Branch_per"] != null)
                    {
                        branchIds = Session["Branch_per"].ToString();
                        if (branchIds.Length > 0)
                        {
                        }
                        else
                        {
                            branchIds = "0";
                        }
                    }
                    else
                    {
                        Session["Branch_per"] = "0";
                    }
                    // Keeps an employee while ReginDate plus 45 days is today or later. A
                    // ReginDate of 8 characters or fewer, or NULL (whose LEN is NULL), takes the
                    // else branch, today plus 45 days, which always passes. Each row shows the
                    // lower-cased name followed by the code in brackets, like 'name(code)', and
                    // its value is empid.
                    string employeeQuery =
                        "Select empid,LOWER(empname) +'('+Empcode +')'   as Empname  from dbo.mst_employee " +
                        "where   (case when   len(ReginDate)>8 then  DATEADD(DAY , 45, cast (ReginDate as datetime)) else DATEADD(DAY , 45, cast ( GETDATE() as datetime)) end ) >=GETDATE()   and branchid in(" +
                        branchIds + ") and " + qry1 + qry2 + qry3 + qry4 + "  and  Deptid in(" + Session["Department_per"].ToString() + ")  Order By Empname";
                    DataTable employees = Database.ExecuteTextDataTable(Convert.ToString(HttpContext.Current.Session["con"]), employeeQuery);
                    chkemployeelist.DataSource = employees;
                    chkemployeelist.DataTextField = employees.Columns[1].ToString();
                    chkemployeelist.DataValueField = employees.Columns[0].ToString();
                    chkemployeelist.DataBind();
                }
                catch (Exception ex)
                {
                    // If the employee query throws, the list is emptied instead of the error
                    // stopping the page.
                    chkemployeelist.Items.Clear();
                    chkemployeelist.DataBind();
                }
            }
            catch (Exception ex)
            {
            }
        }
    }

    /// <summary>
    /// Ticks every item in each list whose 'select all' control is on. The five pairs are handled
    /// independently: SelectAllCommany with companies, Allshift with branches, AllDesignation with
    /// departments, RadioButton1 with designations and optAllemployee with employees.
    /// </summary>
    private void checkall()
    {
        if (SelectAllCommany.Checked == true)
        {
            foreach (ListItem li in chkcompanylist.Items)
            {
                li.Selected = true;
            }
        }


        if (Allshift.Checked == true)
        {
            foreach (ListItem li in Chkshiftlist.Items)
            {
                li.Selected = true;
            }
        }


        if (AllDesignation.Checked == true)
        {
            foreach (ListItem li in chkdepartmentlist.Items)
            {
                li.Selected = true;
            }
        }

        if (RadioButton1.Checked == true)
        {
            foreach (ListItem li in ChkDesignationList.Items)
            {
                li.Selected = true;
            }
        }

        if (optAllemployee.Checked == true)
        {
            foreach (ListItem li in chkemployeelist.Items)
            {
                li.Selected = true;
            }
        }
    }

    /// <summary>
    /// Reads the user's comma-separated page permission list and redirects to welcome.aspx unless
    /// it contains page id 30. A session uid of 'emp' uses a fixed list instead of a Mst_user
    /// lookup.
    /// </summary>
    private void CheckRights()
    {
        string per = "";
        try
        {
            if (Session["uid"].ToString() != "emp")
            {
                DataTable dt_user =
                    Database.ExecuteTextDataTable(Convert.ToString(HttpContext.Current.Session["con"]),
                        "Select * from  Mst_user Where  User_Id=" + Session["uid"].ToString().Trim() + "");
                // Takes the first matching user row. If no row matches, Rows[0] throws and the
                // general catch below turns that into a redirect.
                per = dt_user.Rows[0]["per"].ToString();
            }
            else
            {
                per = "21,42,43,52,27";
            }
            string currentId = "";
            int pageId = 30; //30
            Boolean rights = false;

            // Walks the list one character at a time. Digits collect in currentId, and the id is
            // tested against pageId at each comma, so an id is tested only when a comma follows
            // it. For example, '5,30,' tests 5 and then 30, which grants access, but in '5,30' the
            // 30 is never tested. An empty entry such as ',,' makes Convert.ToInt32 throw, which
            // leads to the redirect.
            foreach (char c in per)
            {
                if (c.ToString() == ",")
                {
                    if (pageId == Convert.ToInt32(currentId))
                    {
                        rights = true;
                    }
                    currentId = "";
                }
                else
                {
                    // Trim turns a space into an empty string, so '5, 30,' still collects '30'.
                    currentId += c.ToString().Trim();
                }
            }
            if (rights == false)
            {
                Response.Redirect("welcome.aspx");
            }
        }
        catch (System.Threading.ThreadAbortException)
        {
            // Response.Redirect ends the request by throwing ThreadAbortException. Rethrowing it
            // here stops the general catch from treating the redirect as a failure and redirecting
            // a second time.
            throw;
        }
        catch (Exception ex)
        {
            Response.Redirect("welcome.aspx");
        }
    }

    /// <summary>
    /// With FewCompany on, rebinds the branch list to the branches of the ticked companies.
    /// Otherwise it rebinds the department list to every permitted department and leaves the
    /// branches alone.
    /// </summary>
    private void fillBranch()
    {
        if (FewCompany.Checked == true)
        {
            qry1 = "CompanyID in(";
            foreach (ListItem li in chkcompanylist.Items)
            {
                if (li.Selected == true)
                {
                    qry1 = qry1 + li.Value + ",";
                }
            }

            qry1 = qry1.Remove((qry1.Length) - 1);
            qry1 = qry1 + ")";
            try
            {
                // Query errors are swallowed, and the branch list then keeps its previous items.
                DataTable branches = Database.ExecuteTextDataTable(Convert.ToString(HttpContext.Current.Session["con"]), "Select * from Mst_Branch Where  (" + qry1 + ") order by Branch_Name");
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
            DataTable departments = Database.ExecuteTextDataTable(Convert.ToString(HttpContext.Current.Session["con"]), "Select Distinct * from dbo.mst_Department  where    Deptid in(" + Session["Department_per"].ToString() + ") order by Dept_Name");
            chkdepartmentlist.DataSource = departments;
            chkdepartmentlist.DataTextField = departments.Columns[1].ToString();
            chkdepartmentlist.DataValueField = departments.Columns[0].ToString();
            chkdepartmentlist.DataBind();
        }
    }

    /// <summary>
    /// Rebuilds the employee list filtered by company, branch, department and designation. For each
    /// list, the 'few' radio limits the filter to ticked items; otherwise every item currently in
    /// that list is used. Either way the result is narrowed to what the upstream lists hold.
    /// </summary>
    private void fillemployeeDesig()
    {
        qry1 = "";
        qry2 = "";
        qry3 = "";
        qry4 = "";

        if (FewCompany.Checked == true)
        {
            // The leading ' And' lets this fragment follow the date condition of the query
            // directly.
            qry1 = " And companyid in(";
            foreach (ListItem li in chkcompanylist.Items)
            {
                if (li.Selected == true)
                {
                    qry1 = qry1 + li.Value + ",";
                }
            }

            qry1 = qry1.Remove((qry1.Length) - 1);
            qry1 = qry1 + ")";
        }
        else
        {
            // Without FewCompany, every listed company goes into the filter, ticked or not. The
            // same all-items rule applies in each else branch below.
            qry1 = " And companyid in(";
            foreach (ListItem li in chkcompanylist.Items)
            {
                qry1 = qry1 + li.Value + ",";
            }

            qry1 = qry1.Remove((qry1.Length) - 1);
            qry1 = qry1 + ")";
        }

        if (Allshift1.Checked)
        {
            qry2 = "and BranchID in(";
            foreach (ListItem li in Chkshiftlist.Items)
            {
                if (li.Selected == true)
                {
                    qry2 = qry2 + li.Value + ",";
                }
            }

            qry2 = qry2.Remove((qry2.Length) - 1);
            qry2 = qry2 + ")";
        }
        else
        {
            qry2 = "and BranchID in(";
            foreach (ListItem li in Chkshiftlist.Items)
            {
                qry2 = qry2 + li.Value + ",";
            }

            qry2 = qry2.Remove((qry2.Length) - 1);
            qry2 = qry2 + ")";
        }

        if (optfewDesignation.Checked)
        {
            qry3 = "and deptid in(";
            foreach (ListItem li in chkdepartmentlist.Items)
            {
                if (li.Selected == true)
                {
                    qry3 = qry3 + li.Value + ",";
                }
            }

            qry3 = qry3.Remove((qry3.Length) - 1);
            qry3 = qry3 + ")";
        }
        else
        {
            qry3 = "and deptid in(";
            foreach (ListItem li in chkdepartmentlist.Items)
            {
                qry3 = qry3 + li.Value + ",";
            }

            qry3 = qry3.Remove((qry3.Length) - 1);
            qry3 = qry3 + ")";
        }

        // The designation filter is gated on optFewEmployee0. Its else branch again takes every
        // listed designation.
        if (optFewEmployee0.Checked)
        {
            qry4 = "and DesigID in(";
            foreach (ListItem li in ChkDesignationList.Items)
            {
                if (li.Selected == true)
                {
                    qry4 = qry4 + li.Value + ",";
                }
            }

            qry4 = qry4.Remove((qry4.Length) - 1);
            qry4 = qry4 + ")";
        }
        else
        {
            qry4 = "and DesigID in(";
            foreach (ListItem li in ChkDesignationList.Items)
            {
                qry4 = qry4 + li.Value + ",";
            }

            qry4 = qry4.Remove((qry4.Length) - 1);
            qry4 = qry4 + ")";
        }

        try
        {
            // Only makes sure Branch_per exists in the session. In this query the branch
            // restriction comes from qry2.
            if (Session["Branch_per"] != null)
            {
                string branchIds = Session["Branch_per"].ToString();
                if (branchIds.Length > 0)
                {
                }
                else
                {
                }
            }
            else
            {
                Session["Branch_per"] = "0";
            }

            // Same 45-day rule as in Page_Load, with DISTINCT added. The fragments follow in
            // company, branch, department and designation order, each starting with 'and', and the
            // session's Department_per list is applied last.
            string employeeQuery = "Select Distinct empid,LOWER(empname) +'('+Empcode +')'   as Empname   from dbo.mst_employee " +
                              "where  (case when   len(ReginDate) > 8 then  DATEADD(DAY, 45, cast(ReginDate as datetime)) else DATEADD(DAY, 45, cast(GETDATE() as datetime)) " +
                              "end) >= GETDATE()   " + qry1 + qry2 + qry3 + qry4 +
                              "  and  Deptid in(" + Session["Department_per"].ToString() + ") Order By Empname";
            DataTable employees = Database.ExecuteTextDataTable(Convert.ToString(HttpContext.Current.Session["con"]), employeeQuery);
            // No rows, like an exception, leaves the employee list empty.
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
            chkemployeelist.Items.Clear();
            chkemployeelist.DataBind();
        }
    }

    /// <summary>
    /// Rebuilds the employee list through fillemployee whenever this list's selection changes.
    /// </summary>
    protected void CheckBoxList1_SelectedIndexChanged(object sender, EventArgs e)
    {
        fillemployee();
    }

    protected void RadioButton3_CheckedChanged(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Works like fillemployeeDesig but without a designation filter. qry4 stays empty, so
    /// designation ticks do not narrow this list.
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
                if (li.Selected == true)
                {
                    qry1 = qry1 + li.Value + ",";
                }
            }

            qry1 = qry1.Remove((qry1.Length) - 1);
            qry1 = qry1 + ")";
        }
        else
        {
            qry1 = "And companyid in(";
            foreach (ListItem li in chkcompanylist.Items)
            {
                qry1 = qry1 + li.Value + ",";
            }

            qry1 = qry1.Remove((qry1.Length) - 1);
            qry1 = qry1 + ")";
        }

        if (Allshift1.Checked)
        {
            qry2 = "and BranchID in(";
            foreach (ListItem li in Chkshiftlist.Items)
            {
                if (li.Selected == true)
                {
                    qry2 = qry2 + li.Value + ",";
                }
            }

            qry2 = qry2.Remove((qry2.Length) - 1);
            qry2 = qry2 + ")";
        }
        else
        {
            qry2 = "and BranchID in(";
            foreach (ListItem li in Chkshiftlist.Items)
            {
                qry2 = qry2 + li.Value + ",";
            }

            qry2 = qry2.Remove((qry2.Length) - 1);
            qry2 = qry2 + ")";
        }

        if (optfewDesignation.Checked)
        {
            qry3 = "and deptid in(";
            foreach (ListItem li in chkdepartmentlist.Items)
            {
                if (li.Selected == true)
                {
                    qry3 = qry3 + li.Value + ",";
                }
            }

            qry3 = qry3.Remove((qry3.Length) - 1);
            qry3 = qry3 + ")";
        }
        else
        {
            qry3 = "and deptid in(";
            foreach (ListItem li in chkdepartmentlist.Items)
            {
                qry3 = qry3 + li.Value + ",";
            }

            qry3 = qry3.Remove((qry3.Length) - 1);
            qry3 = qry3 + ")";
        }

        qry4 = "";
        try
        {
            if (Session["Branch_per"] != null)
            {
                string branchIds = Session["Branch_per"].ToString();
                if (branchIds.Length > 0)
                {
                }
                else
                {
                }
            }
            else
            {
                Session["Branch_per"] = "0";
            }
            string employeeQuery = "Select Distinct empid,LOWER(empname) +'('+Empcode +')'   as Empname   from dbo.mst_employee " +
                              "where    (case when   len(ReginDate) > 8 then  DATEADD(DAY, 45, cast(ReginDate as datetime)) else DATEADD(DAY, 45, cast(GETDATE() as datetime)) " +
                              "end) >= GETDATE()   " + qry1 + qry2 + qry3 + qry4 +
                              "  and  Deptid in(" + Session["Department_per"].ToString() + ") Order By Empname";
            DataTable employees = Database.ExecuteTextDataTable(Convert.ToString(HttpContext.Current.Session["con"]), employeeQuery);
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
            chkemployeelist.Items.Clear();
            chkemployeelist.DataBind();
        }
    }

    /// <summary>
    /// With Allshift1 on, rebinds departments to those that have an employee in a ticked branch and
    /// appear in Department_per. Otherwise it binds every permitted department.
    /// </summary>
    private void Filldepartment()
    {
        string branchIds = "";
        if (Allshift1.Checked == true)
        {
            qry1 = "BranchID in(";
            foreach (ListItem li in Chkshiftlist.Items)
            {
                if (li.Selected == true)
                {
                    // Collects the ticked branch ids as text, for example '3,7,'.
                    branchIds = branchIds + li.Value + ",";
                }
            }

            // Length > 1 means at least one id was collected. The final comma is replaced by ')',
            // which closes the inner 'BranchId in (' in the query below, so '3,7,' becomes '3,7)'.
            // With nothing ticked the list stays empty, the query fails, and the catch leaves the
            // departments unchanged.
            if (branchIds.Length > 1)
            {
                branchIds = branchIds.Remove(branchIds.Length - 1);
                branchIds = branchIds + ")";
            }

            try
            {
                // The literal ')' after branchIds closes the subquery, not the IN list, because
                // branchIds already ends with the IN list's ')'.
                DataTable dt =
                    Database.ExecuteTextDataTable(Convert.ToString(HttpContext.Current.Session["con"]),
                        "Select * from Mst_Department Where DeptId in(Select DeptId  from Mst_Employee  WHere BranchId in (" + branchIds + ")" +
                        "   and  Deptid in(" + Session["Department_per"].ToString() + ") order BY Dept_name");
                chkdepartmentlist.DataSource = dt;
                chkdepartmentlist.DataTextField = dt.Columns[1].ToString();
                chkdepartmentlist.DataValueField = dt.Columns[0].ToString();
                chkdepartmentlist.DataBind();
            }
            catch (Exception ex1)
            {
            }
        }
        else
        {
            DataTable departments = Database.ExecuteTextDataTable(Convert.ToString(HttpContext.Current.Session["con"]), "Select Distinct * from dbo.mst_Department  where    Deptid in(" + Session["Department_per"].ToString() + ") order by Dept_Name");
            chkdepartmentlist.DataSource = departments;
            chkdepartmentlist.DataTextField = departments.Columns[1].ToString();
            chkdepartmentlist.DataValueField = departments.Columns[0].ToString();
            chkdepartmentlist.DataBind();
        }
    }


    /// <summary>
    /// Assigns the chosen shift to each target employee over the from–to range, with one
    /// TelreVo.BusinessObject.UpdateShiftDateRange call per employee.
    /// </summary>
    protected void cmdShowReport_Click(object sender, EventArgs e)
    {
        // The '--Select--' placeholder from Page_Load counts as no shift chosen.
        if (Cboshift1.Text == "--Select--" )
        {
            String script = "<script> alert('Message: Please select Shift')</script>";
            Page.RegisterStartupScript("vv", script.ToString());
            return;
        }
        try
        {
            qry4 = "";
            ConnectMachine cmObj = new ConnectMachine();
            // For Persian input, the text is cut at offsets 0–3, 5–6 and 8–9 as year, month and
            // day. It is passed to Database.getEnglishDate with a dd/MM/yyyy format, and the
            // result overwrites the English boxes, so the code below handles both languages the
            // same way.
            if (Session["language"] == "Persian")
            {
                txtdate.Text = Database.getEnglishDate(txtdate1.Text.Substring(0, 4),
                    txtdate1.Text.Substring(5, 2),
                    txtdate1.Text.Substring(8, 2), "dd/MM/yyyy");
                txttodate.Text = Database.getEnglishDate(txttodate1.Text.Substring(0, 4),
                    txttodate1.Text.Substring(5, 2),
                    txttodate1.Text.Substring(8, 2), "dd/MM/yyyy");
            }

            // Reorders dd/MM/yyyy into yyyy/MM/dd by offsets: characters 6–9 are the year, 3–4 the
            // month and 0–1 the day.
            string fromDate = txtdate.Text.Substring(6, 4) + "/" + txtdate.Text.Substring(3, 2) + "/" +
                               txtdate.Text.Substring(0, 2);
            string toDate = txttodate.Text.Substring(6, 4) + "/" + txttodate.Text.Substring(3, 2) + "/" +
                               txttodate.Text.Substring(0, 2);

            

            // In 'all employees' mode every listed employee is updated, ticked or not. Each id is
            // passed with a trailing '|'.
            if (optAllemployee.Checked == true)
            {
                foreach (ListItem li in chkemployeelist.Items)
                {
                    TelreVo.BusinessObject.UpdateShiftDateRange(fromDate, toDate, Cboshift1.Text, li.Value + "|");
                }
            }

            // Otherwise only the ticked employees are sent, one call each.
            if (optAllemployee.Checked == false)
            {
                foreach (ListItem li in chkemployeelist.Items)
                {
                    if (li.Selected == true)
                    {
                        TelreVo.BusinessObject.UpdateShiftDateRange(fromDate, toDate, Cboshift1.Text, li.Value + "|");
                    }
                }
            }


            // Reached only if every call returned. An exception in any call stops the loop and
            // shows the failure alert; this method does not undo calls that already ran.
            String script = "<script> alert('Message: Shift Change Successfully.')</script>";
            Page.RegisterStartupScript("vv", script.ToString());
        }
        catch (Exception ex)
        {
            String script = "<script> alert('Message: Shift Change Failed.')</script>";
            Page.RegisterStartupScript("vv", script.ToString());
        }
    }

    /// <summary>
    /// Leaves the page for welcome.aspx without saving anything.
    /// </summary>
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
    /// Ticking this box ticks every company and reloads the branches with every permitted branch,
    /// ordered by CompanyID; an empty Branch_per becomes '0'. Unticking it changes nothing.
    /// </summary>
    protected void SelectAllCommany_CheckedChanged(object sender, EventArgs e)
    {
        if (SelectAllCommany.Checked == true)
        {
            foreach (ListItem li in chkcompanylist.Items)
            {
                li.Selected = true;
            }
        }
        if (SelectAllCommany.Checked == true)
        {
            DataTable branches = Database.ExecuteTextDataTable(Convert.ToString(HttpContext.Current.Session["con"]), "Select * from Mst_Branch where BranchId in(" + (Convert.ToString(Session["Branch_per"]) == "" ? "0" : Session["Branch_per"].ToString()) + ") order by CompanyID");
            Chkshiftlist.DataSource = branches;
            Chkshiftlist.DataTextField = branches.Columns[1].ToString();
            Chkshiftlist.DataValueField = branches.Columns[0].ToString();
            Chkshiftlist.DataBind();
        }
    }

    /// <summary>
    /// The order matters. Branches are rebuilt from the ticked companies first, then departments
    /// from the branch list, then employees from all three lists, and each step reads the list the
    /// step before it just bound.
    /// </summary>
    protected void chkcompanylist_SelectedIndexChanged(object sender, EventArgs e)
    {
        fillBranch();
        Filldepartment();
        fillemployee();
    }

    /// <summary>
    /// Ticks every branch when the box is on, then refreshes departments and employees from the
    /// branch list.
    /// </summary>
    protected void Allshift_CheckedChanged(object sender, EventArgs e)
    {
        if (Allshift.Checked == true)
        {
            foreach (ListItem li in Chkshiftlist.Items)
            {
                li.Selected = true;
            }
        }
        Filldepartment();
        fillemployee();
    }

    /// <summary>
    /// Switching the branch mode only rebuilds the employee list; departments are not refreshed.
    /// </summary>
    protected void Allshift1_CheckedChanged(object sender, EventArgs e)
    {
        fillemployee();
    }

    /// <summary>
    /// A branch tick refreshes departments first, so fillemployee then reads the new department
    /// list.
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
    /// Department changes go through fillemployeeDesig, so the designation filter applies too.
    /// </summary>
    protected void chkdepartmentlist_SelectedIndexChanged(object sender, EventArgs e)
    {
        fillemployeeDesig();
    }

    /// <summary>
    /// Ticks every designation but does not refresh the employee list.
    /// </summary>
    protected void RadioButton1_CheckedChanged(object sender, EventArgs e)
    {
        if (RadioButton1.Checked == true)
        {
            foreach (ListItem li in ChkDesignationList.Items)
            {
                li.Selected = true;
            }
        }
    }

    /// <summary>
    /// Ticks every employee, locks the list in 'all' mode or unlocks it in 'few' mode, and then
    /// rebuilds the list through fillemployee.
    /// </summary>
    protected void optAllemployee_CheckedChanged(object sender, EventArgs e)
    {
        if (optAllemployee.Checked == true)
        {
            foreach (ListItem li in chkemployeelist.Items)
            {
                li.Selected = true;
            }
        }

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
    /// Designation changes rebuild employees with all four filters applied.
    /// </summary>
    protected void ChkDesignationList_SelectedIndexChanged(object sender, EventArgs e)
    {
        fillemployeeDesig();
    }

    /// <summary>
    /// Unlocks the employee list; switching back to 'all' is handled by
    /// optAllemployee_CheckedChanged.
    /// </summary>
    protected void optFewEmployee_CheckedChanged(object sender, EventArgs e)
    {
        if (optFewEmployee.Checked == true)
        {
            chkemployeelist.Enabled = true;
        }
    }

    protected void chkemployeelist_SelectedIndexChanged(object sender, EventArgs e)
    {
    }

    protected void OptLeaveBalance_CheckedChanged(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Sets every company tick to match the checkbox. No list further down is refreshed.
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
    /// Sets every branch tick to match the checkbox. Departments and employees are not refreshed.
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
    /// Sets every department tick to match the checkbox, without refreshing employees.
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
    /// Sets every designation tick to match the checkbox.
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
    /// Sets every employee tick to match the checkbox. This affects which employees the 'few' paths
    /// of the report, export and range update pick.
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

    protected void FewCompany_CheckedChanged(object sender, EventArgs e)
    {
    }

    protected void Cboshift1_SelectedIndexChanged(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Builds a grid with one row per employee in Empids and one column per day offset of the
    /// txtdate11–txttodate11 range, holding each day's Tran_Attendance shift. Empids is a
    /// comma-separated id list placed inside IN(...).
    /// </summary>
    private void bindshift(string Empids)
    {
        // dd/MM/yyyy text becomes yyyyMMdd with no separators, the same text that CONVERT style
        // 112 produces in the query below.
        string fromDate = (txtdate11.Text.Substring(6, 4) + txtdate11.Text.Substring(3, 2) +
                            txtdate11.Text.Substring(0, 2));
        string toDate = (txttodate11.Text.Substring(6, 4) + txttodate11.Text.Substring(3, 2) +
                            txttodate11.Text.Substring(0, 2));

        DataTable dt_excel = new DataTable();

        // Columns '1' to '31' are offsets from the from-date, not calendar days of a month. Any
        // day more than 30 days after the from-date has no column.
        dt_excel.Columns.Add(new DataColumn("Empid", typeof(string)));
        dt_excel.Columns.Add(new DataColumn("Empname", typeof(string)));
        dt_excel.Columns.Add(new DataColumn("1", typeof(string)));
        dt_excel.Columns.Add(new DataColumn("2", typeof(string)));
        dt_excel.Columns.Add(new DataColumn("3", typeof(string)));
        dt_excel.Columns.Add(new DataColumn("4", typeof(string)));
        dt_excel.Columns.Add(new DataColumn("5", typeof(string)));
        dt_excel.Columns.Add(new DataColumn("6", typeof(string)));
        dt_excel.Columns.Add(new DataColumn("7", typeof(string)));
        dt_excel.Columns.Add(new DataColumn("8", typeof(string)));
        dt_excel.Columns.Add(new DataColumn("9", typeof(string)));
        dt_excel.Columns.Add(new DataColumn("10", typeof(string)));
        dt_excel.Columns.Add(new DataColumn("11", typeof(string)));
        dt_excel.Columns.Add(new DataColumn("12", typeof(string)));
        dt_excel.Columns.Add(new DataColumn("13", typeof(string)));
        dt_excel.Columns.Add(new DataColumn("14", typeof(string)));
        dt_excel.Columns.Add(new DataColumn("15", typeof(string)));
        dt_excel.Columns.Add(new DataColumn("16", typeof(string)));
        dt_excel.Columns.Add(new DataColumn("17", typeof(string)));
        dt_excel.Columns.Add(new DataColumn("18", typeof(string)));
        dt_excel.Columns.Add(new DataColumn("19", typeof(string)));
        dt_excel.Columns.Add(new DataColumn("20", typeof(string)));
        dt_excel.Columns.Add(new DataColumn("21", typeof(string)));
        dt_excel.Columns.Add(new DataColumn("22", typeof(string)));
        dt_excel.Columns.Add(new DataColumn("23", typeof(string)));
        dt_excel.Columns.Add(new DataColumn("24", typeof(string)));
        dt_excel.Columns.Add(new DataColumn("25", typeof(string)));
        dt_excel.Columns.Add(new DataColumn("26", typeof(string)));
        dt_excel.Columns.Add(new DataColumn("27", typeof(string)));
        dt_excel.Columns.Add(new DataColumn("28", typeof(string)));
        dt_excel.Columns.Add(new DataColumn("29", typeof(string)));
        dt_excel.Columns.Add(new DataColumn("30", typeof(string)));
        dt_excel.Columns.Add(new DataColumn("31", typeof(string)));

        DataTable selectedEmployees = null;
        // The ids are read back from Mst_employee, so only existing employees produce rows.
        selectedEmployees = Database.ExecuteTextDataTable(Convert.ToString(HttpContext.Current.Session["con"]), "Select empid from  Mst_employee where empid in(" + Empids + ")");
        if (selectedEmployees.Rows.Count > 0)
        {
            int ctr = 1;
            for (int j = 0; j <= selectedEmployees.Rows.Count - 1; j++)
            {
                ctr = ctr + 1;

                // The grid shows the employee as 'code / name'.
                DataTable employeeRows =
                    Database.ExecuteTextDataTable(Convert.ToString(HttpContext.Current.Session["con"]),
                        "Select   empid,empcode+' / '+empname as empname    from  mst_employee where empid=" + selectedEmployees.Rows[j]["empid"].ToString() + "");

                DataRow dr_excel = dt_excel.NewRow();

                int row_added = 0;

                if (employeeRows.Rows.Count > 0)
                {
                    // The day number is DATEDIFF from the from-date plus 1: the from-date itself
                    // gives 1 and the next day gives 2. BETWEEN compares yyyyMMdd strings, which
                    // sort in the same order as the dates, and includes both ends.
                    DataTable attendanceRows =
                        Database.ExecuteTextDataTable(Convert.ToString(HttpContext.Current.Session["con"]),
                            "Select  datediff(day, '" + fromDate.Replace("'", "''") + "', Dateoffice) + 1 as Dateoffice,  shift as  Status    from Tran_Attendance " +
                            "where convert(varchar,dateoffice,112) between  '" + fromDate.Replace("'", "''") + "'  and   '" + toDate.Replace("'", "''") +
                            "'  and empid=" + selectedEmployees.Rows[j]["empid"].ToString() + "   Order by Dateoffice ");

                    // An employee gets a row only if at least one attendance row falls in the
                    // range. Line breaks are stripped from the name, which keeps each exported CSV
                    // record on one line.
                    if (attendanceRows.Rows.Count > 0)
                    {
                        dr_excel["empid"] = employeeRows.Rows[0]["empid"].ToString();
                        dr_excel["Empname"] = employeeRows.Rows[0]["Empname"].ToString().Trim().Replace("\n", "").Replace("\r", "");

                        row_added = 1;
                    }
                    if (attendanceRows.Rows.Count > 0)
                    {
                        // At most the first 31 attendance rows are read. Each shift goes into the
                        // column named by its day number. Empty shifts are skipped. A day number
                        // with no matching column throws, and the catch ignores it. When one day
                        // has two rows, the later one wins, because the rows are ordered by date.
                        for (int k = 0; k <= 30; k++)
                        {
                            if (k <= attendanceRows.Rows.Count - 1)
                            {
                                try
                                {
                                    if (attendanceRows.Rows.Count > 0 && attendanceRows.Rows[k]["Status"].ToString().Length > 0)
                                    {
                                        string day = attendanceRows.Rows[k]["Dateoffice"].ToString();
                                        dr_excel[day] = attendanceRows.Rows[k]["Status"].ToString();
                                    }
                                }
                                catch (Exception ex)
                                {
                                }
                            }
                        }
                    }
                }
                // Adds the row only when it was marked above.
                if (row_added > 0)
                {
                    dt_excel.Rows.Add(dr_excel);
                }
                row_added = 0;
            }
        }
        // The empty-data text shows when no selected employee had attendance in the range.
        GridView1.EmptyDataText = "No Data Found";
        GridView1.DataSource = dt_excel;
        GridView1.DataBind();
    }

    /// <summary>
    /// Builds the same table as bindshift, binds it to the grid, and then sends it as a CSV
    /// download named ShiftRoader.csv. An empty id list does nothing.
    /// </summary>
    private void Excel_bindshift(string Empid)
    {
        if (Empid.Length > 0)
        {

            string fromDate = (txtdate11.Text.Substring(6, 4) + txtdate11.Text.Substring(3, 2) +
                                txtdate11.Text.Substring(0, 2));
            string toDate = (txttodate11.Text.Substring(6, 4) + txttodate11.Text.Substring(3, 2) +
                                txttodate11.Text.Substring(0, 2));

            DataTable dt_excel = new DataTable();

            dt_excel.Columns.Add(new DataColumn("Empid", typeof(string)));
            dt_excel.Columns.Add(new DataColumn("Empname", typeof(string)));
            dt_excel.Columns.Add(new DataColumn("1", typeof(string)));
            dt_excel.Columns.Add(new DataColumn("2", typeof(string)));
            dt_excel.Columns.Add(new DataColumn("3", typeof(string)));
            dt_excel.Columns.Add(new DataColumn("4", typeof(string)));
            dt_excel.Columns.Add(new DataColumn("5", typeof(string)));
            dt_excel.Columns.Add(new DataColumn("6", typeof(string)));
            dt_excel.Columns.Add(new DataColumn("7", typeof(string)));
            dt_excel.Columns.Add(new DataColumn("8", typeof(string)));
            dt_excel.Columns.Add(new DataColumn("9", typeof(string)));
            dt_excel.Columns.Add(new DataColumn("10", typeof(string)));
            dt_excel.Columns.Add(new DataColumn("11", typeof(string)));
            dt_excel.Columns.Add(new DataColumn("12", typeof(string)));
            dt_excel.Columns.Add(new DataColumn("13", typeof(string)));
            dt_excel.Columns.Add(new DataColumn("14", typeof(string)));
            dt_excel.Columns.Add(new DataColumn("15", typeof(string)));
            dt_excel.Columns.Add(new DataColumn("16", typeof(string)));
            dt_excel.Columns.Add(new DataColumn("17", typeof(string)));
            dt_excel.Columns.Add(new DataColumn("18", typeof(string)));
            dt_excel.Columns.Add(new DataColumn("19", typeof(string)));
            dt_excel.Columns.Add(new DataColumn("20", typeof(string)));
            dt_excel.Columns.Add(new DataColumn("21", typeof(string)));
            dt_excel.Columns.Add(new DataColumn("22", typeof(string)));
            dt_excel.Columns.Add(new DataColumn("23", typeof(string)));
            dt_excel.Columns.Add(new DataColumn("24", typeof(string)));
            dt_excel.Columns.Add(new DataColumn("25", typeof(string)));
            dt_excel.Columns.Add(new DataColumn("26", typeof(string)));
            dt_excel.Columns.Add(new DataColumn("27", typeof(string)));
            dt_excel.Columns.Add(new DataColumn("28", typeof(string)));
            dt_excel.Columns.Add(new DataColumn("29", typeof(string)));
            dt_excel.Columns.Add(new DataColumn("30", typeof(string)));
            dt_excel.Columns.Add(new DataColumn("31", typeof(string)));

            DataTable selectedEmployees = null;
            selectedEmployees =Database.ExecuteTextDataTable(Convert.ToString(HttpContext.Current.Session["con"]),
                " Select empid from  mst_employee where empid in(" + Empid + ")");
            if (selectedEmployees.Rows.Count > 0)
            {
                int ctr = 1;
                for (int j = 0; j <= selectedEmployees.Rows.Count - 1; j++)
                {
                    ctr = ctr + 1;

                    DataTable employeeRows =
                        Database.ExecuteTextDataTable(Convert.ToString(HttpContext.Current.Session["con"]),
                            "Select   empid,empcode+' / '+empname as empname    from  mst_employee where empid=" +
                            selectedEmployees.Rows[j]["empid"].ToString() + "");

                    DataRow dr_excel = dt_excel.NewRow();

                    int row_added = 0;

                    if (employeeRows.Rows.Count > 0)
                    {
                        DataTable attendanceRows =
                            Database.ExecuteTextDataTable(Convert.ToString(HttpContext.Current.Session["con"]),
                                "Select  datediff(day, '" + fromDate.Replace("'", "''") + "', Dateoffice) + 1 as Dateoffice,  shift as  Status    from Tran_Attendance " +
                                "where convert(varchar,dateoffice,112) between  '" + fromDate.Replace("'", "''") + "'  and   '" +
                                toDate.Replace("'", "''") +
                                "'  and empid=" + selectedEmployees.Rows[j]["empid"].ToString() + "   Order by Dateoffice ");

                        if (attendanceRows.Rows.Count > 0)
                        {
                            dr_excel["empid"] = employeeRows.Rows[0]["empid"].ToString();
                            dr_excel["Empname"] = employeeRows.Rows[0]["Empname"].ToString().Trim()
                                .Replace("\n", "").Replace("\r", "");
                            row_added = 1;
                        }
                        if (attendanceRows.Rows.Count > 0)
                        {
                            for (int k = 0; k <= 30; k++)
                            {
                                if (k <= attendanceRows.Rows.Count - 1)
                                {
                                    try
                                    {
                                        if (attendanceRows.Rows.Count > 0 && attendanceRows.Rows[k]["Status"].ToString().Length > 0)
                                        {
                                            string day = attendanceRows.Rows[k]["Dateoffice"].ToString();
                                            dr_excel[day] = attendanceRows.Rows[k]["Status"].ToString();
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                    }
                                }
                            }
                        }
                    }
                    if (row_added > 0)
                    {
                        dt_excel.Rows.Add(dr_excel);
                    }
                    row_added = 0;
                }
            }

            GridView1.EmptyDataText = "No Data Found";
            GridView1.DataSource = dt_excel;
            GridView1.DataBind();

            // Clears any output buffered so far, so the response carries only the CSV text.
            Response.Clear();
            Response.Buffer = true;
            Response.AddHeader("content-disposition",
             "attachment;filename=ShiftRoader.csv");
            Response.Charset = "";
            Response.ContentType = "application/text";

            StringBuilder sb = new StringBuilder();

            DataTable dt = dt_excel;

            // The header row is the column names, each followed by a comma, so every line ends
            // with a trailing comma. LoadDataIntoGridView splits the same shape back and gets
            // matching field counts.
            for (int k = 0; k < dt.Columns.Count; k++)
            {
                //add separator
                sb.Append(dt.Columns[k].ColumnName + ',');
            }
            //append new line
            sb.Append("\r\n");
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                for (int k = 0; k < dt.Columns.Count; k++)
                {
                    // Commas inside values become ';' so a value cannot add extra fields.
                    sb.Append(dt.Rows[i][k].ToString().Replace(",", ";") + ',');

                }
                //append new line
                sb.Append("\r\n");
            }
            Response.Output.Write(sb.ToString());
            Response.Flush();
            // Response.End stops the page after the file is flushed, so no HTML follows the CSV.
            Response.End();
        }
    }

    /// <summary>
    /// Shows the shift grid for the chosen employees. The grid edit handlers and UpdateProduct also
    /// call it with null arguments to redraw, which works because it never reads sender or e.
    /// </summary>
    protected void cmdShowReport11_Click(object sender, EventArgs e)
    {
        try
        {
            // This block only validates. Substring throws when a date box is shorter than ten
            // characters, which triggers the alert; the computed values are discarded.
            string fromDate = (txtdate11.Text.Substring(6, 4) + txtdate11.Text.Substring(3, 2) +
                                txtdate11.Text.Substring(0, 2));
            string toDate = (txttodate11.Text.Substring(6, 4) + txttodate11.Text.Substring(3, 2) +
                                txttodate11.Text.Substring(0, 2));

        }
        catch (Exception ex)
        {
            String script = "<script> alert('Message:Select from Date & to Date !')</script>";
            Page.RegisterStartupScript("vv", script.ToString());
            return;
        }

        // In 'few' mode only ticked employees are collected, otherwise every listed one. Each id
        // is followed by a comma.
        if (optFewEmployee.Checked)
        {
            qry4 = "";
            foreach (ListItem li in chkemployeelist.Items)
            {
                if (li.Selected == true)
                {
                    qry4 = qry4 + li.Value + ",";
                }
            }
        }
        else
        {
            qry4 = "";
            foreach (ListItem li in chkemployeelist.Items)
            {
                qry4 = qry4 + li.Value + ",";
            }
        }

        try
        {
            // Drops the final comma. With no employee the string is empty, so indexing at -1
            // throws, and the catch shows the exception text instead of binding the grid.
            if (qry4[(qry4.Length - 1)].ToString() == ",")
            {
                qry4 = qry4.Remove((qry4.Length) - 1);
            }
        }
        catch (Exception ex)
        {
            String script = "<script> alert('Message: " + ex.ToString() + "  !')</script>";
            Page.RegisterStartupScript("vv", script.ToString());
            return;
        }
        // bindshift reads the dates again from the txtdate11 boxes checked above.
        bindshift(qry4);
    }

    protected void btnload_Click(object sender, EventArgs e)
    {
    }

    protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
    {
    }

    protected void GridView1_RowUpdated(object sender, GridViewUpdatedEventArgs e)
    {
    }

    /// <summary>
    /// Sets the row to edit and redraws the grid, so RowDataBound can fill that row's day
    /// dropdowns.
    /// </summary>
    protected void GridView1_RowEditing(object sender, GridViewEditEventArgs e)
    {
        GridView1.EditIndex = e.NewEditIndex;
        cmdShowReport11_Click(null, null);
    }

    protected void GridView1_RowCancelingEdit(object sender, GridViewCancelEditEventArgs e)
    {
        // -1 means no row is in edit mode. The grid is rebuilt so every row shows plain cells
        // again.
        GridView1.EditIndex = -1;
        cmdShowReport11_Click(null, null);
    }

    /// <summary>
    /// For the row in edit mode, fills each of the 31 day dropdowns, ddlSubCategories1 to 31, with
    /// the shift list and overwrites the text of its selected item with that day's value. After a
    /// fresh bind the selected item is the first one, the 'Select' row with id -1, so it ends up
    /// labelled with the day's code, or empty for a day with no value. RowUpdating reads that text
    /// back unchanged unless the user picks another entry.
    /// </summary>
    protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow && (e.Row.RowState & DataControlRowState.Edit) > 0)
        {
            DropDownList ddl = (DropDownList)e.Row.FindControl("ddlSubCategories1");
            ddl.DataTextField = "ShiftCode";
            ddl.DataValueField = "ShiftId";
            ddl.DataSource = this.RetrieveSubCategories();
            ddl.DataBind();
            DataRowView dr = e.Row.DataItem as DataRowView;
            ddl.SelectedItem.Text = dr["1"].ToString();
        }
        if (e.Row.RowType == DataControlRowType.DataRow && (e.Row.RowState & DataControlRowState.Edit) > 0)
        {
            DropDownList ddl = (DropDownList)e.Row.FindControl("ddlSubCategories2");
            ddl.DataTextField = "ShiftCode";
            ddl.DataValueField = "ShiftId";
            ddl.DataSource = this.RetrieveSubCategories();
            ddl.DataBind();
            DataRowView dr = e.Row.DataItem as DataRowView;
            ddl.SelectedItem.Text = dr["2"].ToString();
        }
        if (e.Row.RowType == DataControlRowType.DataRow && (e.Row.RowState & DataControlRowState.Edit) > 0)
        {
            DropDownList ddl = (DropDownList)e.Row.FindControl("ddlSubCategories3");
            ddl.DataTextField = "ShiftCode";
            ddl.DataValueField = "ShiftId";
            ddl.DataSource = this.RetrieveSubCategories();
            ddl.DataBind();
            DataRowView dr = e.Row.DataItem as DataRowView;
            ddl.SelectedItem.Text = dr["3"].ToString();
        }
        if (e.Row.RowType == DataControlRowType.DataRow && (e.Row.RowState & DataControlRowState.Edit) > 0)
        {
            DropDownList ddl = (DropDownList)e.Row.FindControl("ddlSubCategories4");
            ddl.DataTextField = "ShiftCode";
            ddl.DataValueField = "ShiftId";
            ddl.DataSource = this.RetrieveSubCategories();
            ddl.DataBind();
            DataRowView dr = e.Row.DataItem as DataRowView;
            ddl.SelectedItem.Text = dr["4"].ToString();
        }
        if (e.Row.RowType == DataControlRowType.DataRow && (e.Row.RowState & DataControlRowState.Edit) > 0)
        {
            DropDownList ddl = (DropDownList)e.Row.FindControl("ddlSubCategories5");
            ddl.DataTextField = "ShiftCode";
            ddl.DataValueField = "ShiftId";
            ddl.DataSource = this.RetrieveSubCategories();
            ddl.DataBind();
            DataRowView dr = e.Row.DataItem as DataRowView;
            ddl.SelectedItem.Text = dr["5"].ToString();
        }
        if (e.Row.RowType == DataControlRowType.DataRow && (e.Row.RowState & DataControlRowState.Edit) > 0)
        {
            DropDownList ddl = (DropDownList)e.Row.FindControl("ddlSubCategories6");
            ddl.DataTextField = "ShiftCode";
            ddl.DataValueField = "ShiftId";
            ddl.DataSource = this.RetrieveSubCategories();
            ddl.DataBind();
            DataRowView dr = e.Row.DataItem as DataRowView;
            ddl.SelectedItem.Text = dr["6"].ToString();
        }
        if (e.Row.RowType == DataControlRowType.DataRow && (e.Row.RowState & DataControlRowState.Edit) > 0)
        {
            DropDownList ddl = (DropDownList)e.Row.FindControl("ddlSubCategories7");
            ddl.DataTextField = "ShiftCode";
            ddl.DataValueField = "ShiftId";
            ddl.DataSource = this.RetrieveSubCategories();
            ddl.DataBind();
            DataRowView dr = e.Row.DataItem as DataRowView;
            ddl.SelectedItem.Text = dr["7"].ToString();
        }
        if (e.Row.RowType == DataControlRowType.DataRow && (e.Row.RowState & DataControlRowState.Edit) > 0)
        {
            DropDownList ddl = (DropDownList)e.Row.FindControl("ddlSubCategories8");
            ddl.DataTextField = "ShiftCode";
            ddl.DataValueField = "ShiftId";
            ddl.DataSource = this.RetrieveSubCategories();
            ddl.DataBind();
            DataRowView dr = e.Row.DataItem as DataRowView;
            ddl.SelectedItem.Text = dr["8"].ToString();
        }
        if (e.Row.RowType == DataControlRowType.DataRow && (e.Row.RowState & DataControlRowState.Edit) > 0)
        {
            DropDownList ddl = (DropDownList)e.Row.FindControl("ddlSubCategories9");
            ddl.DataTextField = "ShiftCode";
            ddl.DataValueField = "ShiftId";
            ddl.DataSource = this.RetrieveSubCategories();
            ddl.DataBind();
            DataRowView dr = e.Row.DataItem as DataRowView;
            ddl.SelectedItem.Text = dr["9"].ToString();
        }
        if (e.Row.RowType == DataControlRowType.DataRow && (e.Row.RowState & DataControlRowState.Edit) > 0)
        {
            DropDownList ddl = (DropDownList)e.Row.FindControl("ddlSubCategories10");
            ddl.DataTextField = "ShiftCode";
            ddl.DataValueField = "ShiftId";
            ddl.DataSource = this.RetrieveSubCategories();
            ddl.DataBind();
            DataRowView dr = e.Row.DataItem as DataRowView;
            ddl.SelectedItem.Text = dr["10"].ToString();
        }
        if (e.Row.RowType == DataControlRowType.DataRow && (e.Row.RowState & DataControlRowState.Edit) > 0)
        {
            DropDownList ddl = (DropDownList)e.Row.FindControl("ddlSubCategories11");
            ddl.DataTextField = "ShiftCode";
            ddl.DataValueField = "ShiftId";
            ddl.DataSource = this.RetrieveSubCategories();
            ddl.DataBind();
            DataRowView dr = e.Row.DataItem as DataRowView;
            ddl.SelectedItem.Text = dr["11"].ToString();
        }
        if (e.Row.RowType == DataControlRowType.DataRow && (e.Row.RowState & DataControlRowState.Edit) > 0)
        {
            DropDownList ddl = (DropDownList)e.Row.FindControl("ddlSubCategories12");
            ddl.DataTextField = "ShiftCode";
            ddl.DataValueField = "ShiftId";
            ddl.DataSource = this.RetrieveSubCategories();
            ddl.DataBind();
            DataRowView dr = e.Row.DataItem as DataRowView;
            ddl.SelectedItem.Text = dr["12"].ToString();
        }
        if (e.Row.RowType == DataControlRowType.DataRow && (e.Row.RowState & DataControlRowState.Edit) > 0)
        {
            DropDownList ddl = (DropDownList)e.Row.FindControl("ddlSubCategories13");
            ddl.DataTextField = "ShiftCode";
            ddl.DataValueField = "ShiftId";
            ddl.DataSource = this.RetrieveSubCategories();
            ddl.DataBind();
            DataRowView dr = e.Row.DataItem as DataRowView;
            ddl.SelectedItem.Text = dr["13"].ToString();
        }
        if (e.Row.RowType == DataControlRowType.DataRow && (e.Row.RowState & DataControlRowState.Edit) > 0)
        {
            DropDownList ddl = (DropDownList)e.Row.FindControl("ddlSubCategories14");
            ddl.DataTextField = "ShiftCode";
            ddl.DataValueField = "ShiftId";
            ddl.DataSource = this.RetrieveSubCategories();
            ddl.DataBind();
            DataRowView dr = e.Row.DataItem as DataRowView;
            ddl.SelectedItem.Text = dr["14"].ToString();
        }
        if (e.Row.RowType == DataControlRowType.DataRow && (e.Row.RowState & DataControlRowState.Edit) > 0)
        {
            DropDownList ddl = (DropDownList)e.Row.FindControl("ddlSubCategories15");
            ddl.DataTextField = "ShiftCode";
            ddl.DataValueField = "ShiftId";
            ddl.DataSource = this.RetrieveSubCategories();
            ddl.DataBind();
            DataRowView dr = e.Row.DataItem as DataRowView;
            ddl.SelectedItem.Text = dr["15"].ToString();
        }
        if (e.Row.RowType == DataControlRowType.DataRow && (e.Row.RowState & DataControlRowState.Edit) > 0)
        {
            DropDownList ddl = (DropDownList)e.Row.FindControl("ddlSubCategories16");
            ddl.DataTextField = "ShiftCode";
            ddl.DataValueField = "ShiftId";
            ddl.DataSource = this.RetrieveSubCategories();
            ddl.DataBind();
            DataRowView dr = e.Row.DataItem as DataRowView;
            ddl.SelectedItem.Text = dr["16"].ToString();
        }
        if (e.Row.RowType == DataControlRowType.DataRow && (e.Row.RowState & DataControlRowState.Edit) > 0)
        {
            DropDownList ddl = (DropDownList)e.Row.FindControl("ddlSubCategories17");
            ddl.DataTextField = "ShiftCode";
            ddl.DataValueField = "ShiftId";
            ddl.DataSource = this.RetrieveSubCategories();
            ddl.DataBind();
            DataRowView dr = e.Row.DataItem as DataRowView;
            ddl.SelectedItem.Text = dr["17"].ToString();
        }
        if (e.Row.RowType == DataControlRowType.DataRow && (e.Row.RowState & DataControlRowState.Edit) > 0)
        {
            DropDownList ddl = (DropDownList)e.Row.FindControl("ddlSubCategories18");
            ddl.DataTextField = "ShiftCode";
            ddl.DataValueField = "ShiftId";
            ddl.DataSource = this.RetrieveSubCategories();
            ddl.DataBind();
            DataRowView dr = e.Row.DataItem as DataRowView;
            ddl.SelectedItem.Text = dr["18"].ToString();
        }
        if (e.Row.RowType == DataControlRowType.DataRow && (e.Row.RowState & DataControlRowState.Edit) > 0)
        {
            DropDownList ddl = (DropDownList)e.Row.FindControl("ddlSubCategories19");
            ddl.DataTextField = "ShiftCode";
            ddl.DataValueField = "ShiftId";
            ddl.DataSource = this.RetrieveSubCategories();
            ddl.DataBind();
            DataRowView dr = e.Row.DataItem as DataRowView;
            ddl.SelectedItem.Text = dr["19"].ToString();
        }
        if (e.Row.RowType == DataControlRowType.DataRow && (e.Row.RowState & DataControlRowState.Edit) > 0)
        {
            DropDownList ddl = (DropDownList)e.Row.FindControl("ddlSubCategories20");
            ddl.DataTextField = "ShiftCode";
            ddl.DataValueField = "ShiftId";
            ddl.DataSource = this.RetrieveSubCategories();
            ddl.DataBind();
            DataRowView dr = e.Row.DataItem as DataRowView;
            ddl.SelectedItem.Text = dr["20"].ToString();
        }
        if (e.Row.RowType == DataControlRowType.DataRow && (e.Row.RowState & DataControlRowState.Edit) > 0)
        {
            DropDownList ddl = (DropDownList)e.Row.FindControl("ddlSubCategories21");
            ddl.DataTextField = "ShiftCode";
            ddl.DataValueField = "ShiftId";
            ddl.DataSource = this.RetrieveSubCategories();
            ddl.DataBind();
            DataRowView dr = e.Row.DataItem as DataRowView;
            ddl.SelectedItem.Text = dr["21"].ToString();
        }
        if (e.Row.RowType == DataControlRowType.DataRow && (e.Row.RowState & DataControlRowState.Edit) > 0)
        {
            DropDownList ddl = (DropDownList)e.Row.FindControl("ddlSubCategories22");
            ddl.DataTextField = "ShiftCode";
            ddl.DataValueField = "ShiftId";
            ddl.DataSource = this.RetrieveSubCategories();
            ddl.DataBind();
            DataRowView dr = e.Row.DataItem as DataRowView;
            ddl.SelectedItem.Text = dr["22"].ToString();
        }
        if (e.Row.RowType == DataControlRowType.DataRow && (e.Row.RowState & DataControlRowState.Edit) > 0)
        {
            DropDownList ddl = (DropDownList)e.Row.FindControl("ddlSubCategories23");
            ddl.DataTextField = "ShiftCode";
            ddl.DataValueField = "ShiftId";
            ddl.DataSource = this.RetrieveSubCategories();
            ddl.DataBind();
            DataRowView dr = e.Row.DataItem as DataRowView;
            ddl.SelectedItem.Text = dr["23"].ToString();
        }
        if (e.Row.RowType == DataControlRowType.DataRow && (e.Row.RowState & DataControlRowState.Edit) > 0)
        {
            DropDownList ddl = (DropDownList)e.Row.FindControl("ddlSubCategories24");
            ddl.DataTextField = "ShiftCode";
            ddl.DataValueField = "ShiftId";
            ddl.DataSource = this.RetrieveSubCategories();
            ddl.DataBind();
            DataRowView dr = e.Row.DataItem as DataRowView;
            ddl.SelectedItem.Text = dr["24"].ToString();
        }
        if (e.Row.RowType == DataControlRowType.DataRow && (e.Row.RowState & DataControlRowState.Edit) > 0)
        {
            DropDownList ddl = (DropDownList)e.Row.FindControl("ddlSubCategories25");
            ddl.DataTextField = "ShiftCode";
            ddl.DataValueField = "ShiftId";
            ddl.DataSource = this.RetrieveSubCategories();
            ddl.DataBind();
            DataRowView dr = e.Row.DataItem as DataRowView;
            ddl.SelectedItem.Text = dr["25"].ToString();
        }
        if (e.Row.RowType == DataControlRowType.DataRow && (e.Row.RowState & DataControlRowState.Edit) > 0)
        {
            DropDownList ddl = (DropDownList)e.Row.FindControl("ddlSubCategories26");
            ddl.DataTextField = "ShiftCode";
            ddl.DataValueField = "ShiftId";
            ddl.DataSource = this.RetrieveSubCategories();
            ddl.DataBind();
            DataRowView dr = e.Row.DataItem as DataRowView;
            ddl.SelectedItem.Text = dr["26"].ToString();
        }
        if (e.Row.RowType == DataControlRowType.DataRow && (e.Row.RowState & DataControlRowState.Edit) > 0)
        {
            DropDownList ddl = (DropDownList)e.Row.FindControl("ddlSubCategories27");
            ddl.DataTextField = "ShiftCode";
            ddl.DataValueField = "ShiftId";
            ddl.DataSource = this.RetrieveSubCategories();
            ddl.DataBind();
            DataRowView dr = e.Row.DataItem as DataRowView;
            ddl.SelectedItem.Text = dr["27"].ToString();
        }
        if (e.Row.RowType == DataControlRowType.DataRow && (e.Row.RowState & DataControlRowState.Edit) > 0)
        {
            DropDownList ddl = (DropDownList)e.Row.FindControl("ddlSubCategories28");
            ddl.DataTextField = "ShiftCode";
            ddl.DataValueField = "ShiftId";
            ddl.DataSource = this.RetrieveSubCategories();
            ddl.DataBind();
            DataRowView dr = e.Row.DataItem as DataRowView;
            ddl.SelectedItem.Text = dr["28"].ToString();
        }
        if (e.Row.RowType == DataControlRowType.DataRow && (e.Row.RowState & DataControlRowState.Edit) > 0)
        {
            DropDownList ddl = (DropDownList)e.Row.FindControl("ddlSubCategories29");
            ddl.DataTextField = "ShiftCode";
            ddl.DataValueField = "ShiftId";
            ddl.DataSource = this.RetrieveSubCategories();
            ddl.DataBind();
            DataRowView dr = e.Row.DataItem as DataRowView;
            ddl.SelectedItem.Text = dr["29"].ToString();
        }
        if (e.Row.RowType == DataControlRowType.DataRow && (e.Row.RowState & DataControlRowState.Edit) > 0)
        {
            DropDownList ddl = (DropDownList)e.Row.FindControl("ddlSubCategories30");
            ddl.DataTextField = "ShiftCode";
            ddl.DataValueField = "ShiftId";
            ddl.DataSource = this.RetrieveSubCategories();
            ddl.DataBind();
            DataRowView dr = e.Row.DataItem as DataRowView;
            ddl.SelectedItem.Text = dr["30"].ToString();
        }
        if (e.Row.RowType == DataControlRowType.DataRow && (e.Row.RowState & DataControlRowState.Edit) > 0)
        {
            DropDownList ddl = (DropDownList)e.Row.FindControl("ddlSubCategories31");
            ddl.DataTextField = "ShiftCode";
            ddl.DataValueField = "ShiftId";
            ddl.DataSource = this.RetrieveSubCategories();
            ddl.DataBind();
            DataRowView dr = e.Row.DataItem as DataRowView;
            ddl.SelectedItem.Text = dr["31"].ToString();
        }
    }

    /// <summary>
    /// Shift choices for the grid dropdowns: a 'Select' row with id -1, an 'OFF' row with id 0,
    /// then every shift. The ORDER BY covers the whole union, so the two fixed rows sort among the
    /// real shift ids by value.
    /// </summary>
    private DataTable RetrieveSubCategories()
    {
        return
            Database.ExecuteTextDataTable(Convert.ToString(HttpContext.Current.Session["con"]),
                " SELECT     -1 as ShiftId, 'Select' as ShiftCode " +
                " union all SELECT   0  as ShiftId, 'OFF' as ShiftCode " +
                " union all SELECT   [ShiftId],[ShiftCode]  FROM [Mst_Shift]  Order by shiftid");
    }

    /// <summary>
    /// Writes each of the 31 day dropdowns of the edited row back to Tran_Attendance, then leaves
    /// edit mode and redraws. RecId is the row's data key taken from the grid's key field setting.
    /// Each day has its own try, so a missing dropdown or a failed update skips only that day.
    /// </summary>
    protected void GridView1_RowUpdating(object sender, GridViewUpdateEventArgs e)
    {
        string RecId = GridView1.DataKeys[e.RowIndex].Value.ToString();
        GridViewRow row = (GridView1.Rows[e.RowIndex]);
        try
        {
            DropDownList ddl = (DropDownList)row.FindControl("ddlSubCategories1");
            // Day numbers are passed as two-digit strings. UpdateProduct parses them back to
            // integers to find the date.
            UpdateProduct(RecId, "01", ddl.SelectedItem.Text);
        }
        catch (Exception ex)
        {
        }
        try
        {
            DropDownList ddl = (DropDownList)row.FindControl("ddlSubCategories2");
            UpdateProduct(RecId, "02", ddl.SelectedItem.Text);
        }
        catch (Exception ex)
        {
        }
        try
        {
            DropDownList ddl = (DropDownList)row.FindControl("ddlSubCategories3");
            UpdateProduct(RecId, "03", ddl.SelectedItem.Text);
        }
        catch (Exception ex)
        {
        }
        try
        {
            DropDownList ddl = (DropDownList)row.FindControl("ddlSubCategories4");
            UpdateProduct(RecId, "04", ddl.SelectedItem.Text);
        }
        catch (Exception ex)
        {
        }
        try
        {
            DropDownList ddl = (DropDownList)row.FindControl("ddlSubCategories5");
            UpdateProduct(RecId, "05", ddl.SelectedItem.Text);
        }
        catch (Exception ex)
        {
        }
        try
        {
            DropDownList ddl = (DropDownList)row.FindControl("ddlSubCategories6");
            UpdateProduct(RecId, "06", ddl.SelectedItem.Text);
        }
        catch (Exception ex)
        {
        }
        try
        {
            DropDownList ddl = (DropDownList)row.FindControl("ddlSubCategories7");
            UpdateProduct(RecId, "07", ddl.SelectedItem.Text);
        }
        catch (Exception ex)
        {
        }
        try
        {
            DropDownList ddl = (DropDownList)row.FindControl("ddlSubCategories8");
            UpdateProduct(RecId, "08", ddl.SelectedItem.Text);
        }
        catch (Exception ex)
        {
        }
        try
        {
            DropDownList ddl = (DropDownList)row.FindControl("ddlSubCategories9");
            UpdateProduct(RecId, "09", ddl.SelectedItem.Text);
        }
        catch (Exception ex)
        {
        }
        try
        {
            DropDownList ddl = (DropDownList)row.FindControl("ddlSubCategories10");
            UpdateProduct(RecId, "10", ddl.SelectedItem.Text);
        }
        catch (Exception ex)
        {
        }

        try
        {
            DropDownList ddl = (DropDownList)row.FindControl("ddlSubCategories11");
            UpdateProduct(RecId, "11", ddl.SelectedItem.Text);
        }
        catch (Exception ex)
        {
        }

        try
        {
            DropDownList ddl = (DropDownList)row.FindControl("ddlSubCategories12");
            UpdateProduct(RecId, "12", ddl.SelectedItem.Text);
        }
        catch (Exception ex)
        {
        }

        try
        {
            DropDownList ddl = (DropDownList)row.FindControl("ddlSubCategories13");
            UpdateProduct(RecId, "13", ddl.SelectedItem.Text);
        }
        catch (Exception ex)
        {
        }

        try
        {
            DropDownList ddl = (DropDownList)row.FindControl("ddlSubCategories14");
            UpdateProduct(RecId, "14", ddl.SelectedItem.Text);
        }
        catch (Exception ex)
        {
        }

        try
        {
            DropDownList ddl = (DropDownList)row.FindControl("ddlSubCategories15");
            UpdateProduct(RecId, "15", ddl.SelectedItem.Text);
        }
        catch (Exception ex)
        {
        }

        try
        {
            DropDownList ddl = (DropDownList)row.FindControl("ddlSubCategories16");
            UpdateProduct(RecId, "16", ddl.SelectedItem.Text);
        }
        catch (Exception ex)
        {
        }

        try
        {
            DropDownList ddl = (DropDownList)row.FindControl("ddlSubCategories17");
            UpdateProduct(RecId, "17", ddl.SelectedItem.Text);
        }
        catch (Exception ex)
        {
        }

        try
        {
            DropDownList ddl = (DropDownList)row.FindControl("ddlSubCategories18");
            UpdateProduct(RecId, "18", ddl.SelectedItem.Text);
        }
        catch (Exception ex)
        {
        }

        try
        {
            DropDownList ddl = (DropDownList)row.FindControl("ddlSubCategories19");
            UpdateProduct(RecId, "19", ddl.SelectedItem.Text);
        }
        catch (Exception ex)
        {
        }
        try
        {
            DropDownList ddl = (DropDownList)row.FindControl("ddlSubCategories20");
            UpdateProduct(RecId, "20", ddl.SelectedItem.Text);
        }
        catch (Exception ex)
        {
        }
        try
        {
            DropDownList ddl = (DropDownList)row.FindControl("ddlSubCategories21");
            UpdateProduct(RecId, "21", ddl.SelectedItem.Text);
        }
        catch (Exception ex)
        {
        }
        try
        {
            DropDownList ddl = (DropDownList)row.FindControl("ddlSubCategories22");
            UpdateProduct(RecId, "22", ddl.SelectedItem.Text);
        }
        catch (Exception ex)
        {
        }
        try
        {
            DropDownList ddl = (DropDownList)row.FindControl("ddlSubCategories23");
            UpdateProduct(RecId, "23", ddl.SelectedItem.Text);
        }
        catch (Exception ex)
        {
        }
        try
        {
            DropDownList ddl = (DropDownList)row.FindControl("ddlSubCategories24");
            UpdateProduct(RecId, "24", ddl.SelectedItem.Text);
        }
        catch (Exception ex)
        {
        }
        try
        {
            DropDownList ddl = (DropDownList)row.FindControl("ddlSubCategories25");
            UpdateProduct(RecId, "25", ddl.SelectedItem.Text);
        }
        catch (Exception ex)
        {
        }
        try
        {
            DropDownList ddl = (DropDownList)row.FindControl("ddlSubCategories26");
            UpdateProduct(RecId, "26", ddl.SelectedItem.Text);
        }
        catch (Exception ex)
        {
        }
        try
        {
            DropDownList ddl = (DropDownList)row.FindControl("ddlSubCategories27");
            UpdateProduct(RecId, "27", ddl.SelectedItem.Text);
        }
        catch (Exception ex)
        {
        }
        try
        {
            DropDownList ddl = (DropDownList)row.FindControl("ddlSubCategories28");
            UpdateProduct(RecId, "28", ddl.SelectedItem.Text);
        }
        catch (Exception ex)
        {
        }
        try
        {
            DropDownList ddl = (DropDownList)row.FindControl("ddlSubCategories29");
            UpdateProduct(RecId, "29", ddl.SelectedItem.Text);
        }
        catch (Exception ex)
        {
        }
        try
        {
            DropDownList ddl = (DropDownList)row.FindControl("ddlSubCategories30");
            UpdateProduct(RecId, "30", ddl.SelectedItem.Text);
        }
        catch (Exception ex)
        {
        }
        try
        {
            DropDownList ddl = (DropDownList)row.FindControl("ddlSubCategories31");
            UpdateProduct(RecId, "31", ddl.SelectedItem.Text);
        }
        catch (Exception ex)
        {
        }
        // Leaves edit mode and rebuilds the grid with the values just saved.
        GridView1.EditIndex = -1;
        cmdShowReport11_Click(null, null);
    }

    /// <summary>
    /// Sets shift and SHIFTATTENDED for one employee on one day of the range, then redraws the
    /// grid.
    /// </summary>
    private void UpdateProduct(string RecId, string date, string shiftNmae)
    {
        RecId = Database.sReplicate1(RecId, 2);
        // Column N of the grid is the N-th day from the range's start (bindshift fills it so).
        string shiftDate = DateTime.Parse(txtdate11.Text.Substring(6, 4) + "-" + txtdate11.Text.Substring(3, 2) + "-" + txtdate11.Text.Substring(0, 2)).AddDays(int.Parse(date) - 1).ToString("yyyyMMdd");

        // For example, date '03' adds 2 days to the from-date, and the result is formatted as
        // yyyyMMdd. That is the same text CONVERT(..., 112) yields, so the comparison matches that
        // day's attendance rows.
        try
        {
            // An empty shift name, as for a day that had no value in the grid, skips the update.
            // Quotes in the name are doubled for the SQL literal.
            if (shiftNmae.ToString() != "")
            {
                Database.ExecuteText(Convert.ToString(HttpContext.Current.Session["con"]),
                    "update tran_Attendance set shift='" + shiftNmae.Replace("'", "''") + "'" +
                    " ,SHIFTATTENDED='" + shiftNmae.Replace("'", "''") + "' " +
                    "  Where empid=" + RecId +
                    " and convert(varchar,dateoffice,112)='" + shiftDate.Replace("'", "''") + "'");
            }
        }
        catch (Exception ex)
        {
        }
        // Redraws after each single-day update, so this runs once per updated day within
        // RowUpdating.
        cmdShowReport11_Click(null, null);
    }

    protected void GridView1_SelectedIndexChanged(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Reads an uploaded CSV from the Databasebackup folder, writes its day columns into
    /// Tran_Attendance for the txtdate11–txttodate11 range, and shows the parsed rows in the grid.
    /// It expects the layout Excel_bindshift exports: an empid column and day columns named '1',
    /// '2' and so on.
    /// </summary>
    private void LoadDataIntoGridView(string filename)
    {
        int ctr = 0;

        string folderPath = Server.MapPath("~/Databasebackup").ToString();
        System.IO.StreamReader reader = new System.IO.StreamReader(folderPath + "/" + filename.Trim());

        string headerLine = reader.ReadLine();
        // The delimiter is set to a comma, so the comma branches below are the ones taken.
        string delim = ",";

        if (delim == "Tab")
        {
            delim = " ";
        }
        string[] headers;
        if (delim == ",")
        {
            headers = headerLine.Split(',');
        }
        else if (delim == ";")
        {
            headers = headerLine.Split(';');

        }
        else
        {
            headers = headerLine.Split('\t');
        }

        DataTable dt = new DataTable();

        // Each header field becomes a column. The trailing comma in the exported header adds a
        // final empty name, which DataTable replaces with a default column name.
        foreach (string header in headers)
        {
            dt.Columns.Add(new DataColumn(header));
        }
        string vall_rrr = "";
        while (!reader.EndOfStream)
        {
            ctr++;

            if (delim == ",")
            {
                headers = reader.ReadLine().Split(',');
            }
            else if (delim == ";")
            {
                headers = reader.ReadLine().Split(';');

            }
            else
            {
                headers = headerLine.Split('\t');
            }

            // Lines whose field count differs from the header's are dropped, and so are lines
            // whose first field is empty. Exported data lines also end with a comma, so their
            // field count matches the header's.
            if (headers.Length == dt.Columns.Count)
            {
                if (vall_rrr.Length > 0)
                {
                    headers[0] = vall_rrr;
                    vall_rrr = "";
                }
                if (headers[0].ToString().Length > 0)
                {
                    DataRow dr = dt.NewRow();
                    dr.ItemArray = headers;
                    dt.Rows.Add(dr);
                }
            }
        }
        int rowCount = dt.Rows.Count;

        string fromDate = (txtdate11.Text.Substring(6, 4) + "-" + txtdate11.Text.Substring(3, 2) + "-" +
                       txtdate11.Text.Substring(0, 2));
        string toDate = (txttodate11.Text.Substring(6, 4) + "-" + txttodate11.Text.Substring(3, 2) + "-" +
                        txttodate11.Text.Substring(0, 2));

        // dayCount is the number of days between the two dates, so the inner loop covers dayCount
        // + 1 days, both ends included. For example, a three-day range gives dayCount 2 and reads
        // columns '1' to '3'.
        int dayCount = (DateTime.Parse(toDate) - DateTime.Parse(fromDate)).Days;

        int dayNumber = 0;

        // Both dates must be at least ten characters long, the length of yyyy-MM-dd.
        if (fromDate.Length > 9 && toDate.Length > 9)
        {
            for (int i = 0; i <= dt.Rows.Count - 1; i++)
            {
                for (int j = 0; j <= dayCount; j++)
                {
                    try
                    {
                        // Day j of the range is the from-date plus j days, matching the
                        // offset-based column numbering of bindshift.
                        DateTime date = DateTime.Parse(fromDate).AddDays(j);

                        string dateColumn = "Date" + (j + 1).ToString();
                        dayNumber = j + 1;
                        string dayColumn = dayNumber.ToString();
                        // Looks up the column by name. A range longer than the file's day columns
                        // throws here, and the catch skips that day.
                        string shiftCode = dt.Rows[i][dayColumn].ToString();

                        long empId;
                        // Only values of exactly three characters are written, and they are not
                        // trimmed first. The 'empid' lookup finds the exported 'Empid' column
                        // because a DataRow lookup by name falls back to a case-insensitive match.
                        // A non-numeric id skips the row.
                        if (shiftCode.Length == 3 && long.TryParse(dt.Rows[i]["empid"].ToString(), out empId))
                        {
                            Database.ExecuteText(Convert.ToString(HttpContext.Current.Session["con"]),
                                "update tran_Attendance set shift='" + shiftCode.Replace("'", "''") +
                                "', SHIFTATTENDED='" + shiftCode.Replace("'", "''") +
                                "' Where empid=" + empId.ToString() +
                                " and convert(varchar,dateoffice,112)='" + (date.ToString("yyyyMMdd")) + "'");
                        }
                    }
                    catch (Exception ex)
                    {
                    }
                }
            }
        }

        // The grid shows the parsed file contents, not data read back from the database.
        GridView1.DataSource = dt;
        GridView1.DataBind();
        GridView1.ShowHeaderWhenEmpty = true;
        GridView1.EmptyDataText = "No Data Found";
    }

    /// <summary>
    /// Uses the same date check and id collection as cmdShowReport11_Click, but an empty list is
    /// allowed and makes Excel_bindshift do nothing. Otherwise the grid data is downloaded as CSV.
    /// </summary>
    protected void Button1_Click(object sender, EventArgs e)
    {
        try
        {
            string fromDate = (txtdate11.Text.Substring(6, 4) + txtdate11.Text.Substring(3, 2) +
                                txtdate11.Text.Substring(0, 2));
            string toDate = (txttodate11.Text.Substring(6, 4) + txttodate11.Text.Substring(3, 2) +
                                txttodate11.Text.Substring(0, 2));

        }
        catch (Exception ex)
        {
            String script = "<script> alert('Message:Select from Date & to Date !')</script>";
            Page.RegisterStartupScript("vv", script.ToString());
            return;
        }

        if (optFewEmployee.Checked)
        {
            qry4 = "";
            foreach (ListItem li in chkemployeelist.Items)
            {
                if (li.Selected == true)
                {
                    qry4 = qry4 + li.Value + ",";
                }
            }
        }
        else
        {
            qry4 = "";
            foreach (ListItem li in chkemployeelist.Items)
            {
                qry4 = qry4 + li.Value + ",";
            }
        }

        if (qry4.Length > 0 && qry4[(qry4.Length - 1)].ToString() == ",")
        {
            qry4 = qry4.Remove((qry4.Length) - 1);
        }

        Excel_bindshift(qry4);
    }

    /// <summary>
    /// Checks the dates, saves the uploaded file under a new name, and applies it through
    /// LoadDataIntoGridView.
    /// </summary>
    protected void btnupload_Click(object sender, EventArgs e)
    {
        try
        {
            string fromDate = (txtdate11.Text.Substring(6, 4) + txtdate11.Text.Substring(3, 2) +
                                txtdate11.Text.Substring(0, 2));
            string toDate = (txttodate11.Text.Substring(6, 4) + txttodate11.Text.Substring(3, 2) +
                                txttodate11.Text.Substring(0, 2));

        }
        catch (Exception ex)
        {
            String script = "<script> alert('Message:Select from Date & to Date !')</script>";
            Page.RegisterStartupScript("vv", script.ToString());
            return;
        }

        string Save_Path_Shift = "";

        if (FileUpload1.HasFile)
        {

            // The name is a yyyy_MM_dd_HH_mm_ss timestamp plus a GUID in 'N' form, so two uploads
            // do not share a name. The .csv extension is fixed whatever file was uploaded.
            string timestamp = System.DateTime.Now.ToString("yyyy_MM_dd_HH_mm_ss");

            string fileName = (timestamp + Guid.NewGuid().ToString("N") + ".csv");
            string rootPath = "Databasebackup"; //Folder Name
            string savePathExcel = fileName;
            Save_Path_Shift = System.IO.Path.Combine(System.IO.Path.Combine(Request.PhysicalApplicationPath, rootPath), System.IO.Path.GetFileName(savePathExcel));
            FileUpload1.PostedFile.SaveAs(Save_Path_Shift);

            // Passes only the file name. LoadDataIntoGridView resolves ~/Databasebackup through
            // Server.MapPath, the same folder as the save path built from PhysicalApplicationPath.
            LoadDataIntoGridView(savePathExcel);
        }

        else
        {
            // Nothing is saved or applied when no file was posted.
            String script = "<script> alert('Message: Please Select Excel File First')</script>";
            Page.RegisterStartupScript("vv", script.ToString());
            return;
        }
    }
}
