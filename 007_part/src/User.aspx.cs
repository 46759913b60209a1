/*
 * Edits one dbo.mst_user row chosen by the RowId query value, where 0 means a new user. On first
 * load, Page_Load translates labels from a language XML file, adds and widens columns, and binds
 * branch, company and department lists limited to the signed-in session's permission lists. It
 * then ticks boxes from the stored row. Each permission checkbox in View1 to View5 is identified
 * by its TabIndex. Saving joins the checked TabIndex values into the comma-terminated Per string
 * that Page_Load parses back. cmdsave_Click validates and then inserts or updates through
 * BusinessObject plus direct UPDATE statements, and btn_GetChatid_Click fetches a chat id from the
 * Telegram Bot API.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using System.IO;
using System.Data;
using System.Xml;
using System.Drawing.Imaging;
using System.Web.SessionState;
using System.Net;
using TelreVo;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
public partial class User : System.Web.UI.Page
{
    /// <summary>
    /// Static, so one value is shared by every request in the application domain. Each load of an
    /// existing user overwrites it with that user's Mobile column, and no other member of this
    /// class reads it.
    /// </summary>
    public static  string Mobile="";
    protected void Page_Load(object sender, EventArgs e)
    {
        // Holds the numeric ids parsed from the user's Per string. Capacity is fixed at 200, so a
        // Per value with more than 200 comma-terminated ids raises IndexOutOfRangeException during
        // parsing.
        int[ ] rightIds=new int[200];
        // Number of filled slots in rightIds; the matching loops read only indexes 0 to rightCount
        // - 1.
        int rightCount = 0;
        
        // The browser title is always set in English; the language file does not change it.
        Page.Title = "Admin-> Add/Edit User";

      
        // Sends no-cache headers so the browser fetches the form again instead of redisplaying a
        // cached copy with stale user data.
        Response.Cache.SetCacheability(HttpCacheability.NoCache);
        // All loading runs on the first request only. On postbacks the checkbox and text states
        // come back from view state and posted data, which is what cmdsave_Click reads.
        if (!IsPostBack)
        {
            // Database.menutype "H" gives the wrapper element the full-width container-fluid
            // class; any other value, including null, gives the fixed-width container class.
            if (Database.menutype == "H")
            {
                user12.Attributes.Add("class", "container-fluid");
            }
            else
            {
                user12.Attributes.Add("class", "container");
            }
            String current_language,languageName;
            XmlTextReader xmlreader;
            System.Data.DataSet ds;
            
            // Labels are translated only when the session names a language other than English. The
            // file App_Data/<language>.xml is read into a DataSet, and the first row of its User
            // table supplies one column per control text. Without a session language, or with
            // English, the markup texts stay.
            if (Session["language"] != null)
            {
                if (Session["language"].ToString() != "English")
                {
                    languageName = Session["language"].ToString().Trim();
                    // The session text becomes part of the path, so a language value of "Hindi"
                    // reads App_Data/Hindi.xml.
                    xmlreader = new XmlTextReader(Server.MapPath("~/App_Data/" + languageName + ".xml"));
                    ds = new System.Data.DataSet();
                    ds.ReadXml(xmlreader);
                    xmlreader.Close();
                    // A file that yields no tables leaves every label unchanged. Column names are
                    // the lookup keys and must match exactly, for example "LinkButton1file" for
                    // LinkButton1.
                    if (ds.Tables.Count != 0)
                    {
                        lblChecktoAllowPermissionasAdmin.Text = ds.Tables["User"].Rows[0]["lblChecktoAllowPermissionasAdmin"].ToString();
                        txtAddEditUserManager.Text = ds.Tables["User"].Rows[0]["txtAddEditUserManager"].ToString();
                        txtUserDetails.Text = ds.Tables["User"].Rows[0]["txtUserDetails"].ToString();
                        lblUserName.Text = ds.Tables["User"].Rows[0]["lblUserName"].ToString();
                        lblDisplayName.Text = ds.Tables["User"].Rows[0]["lblDisplayName"].ToString();
                        lblEMail.Text = ds.Tables["User"].Rows[0]["lblEMail"].ToString();
                        lblMobile.Text = ds.Tables["User"].Rows[0]["lblMobile"].ToString();
                        lblPassword.Text = ds.Tables["User"].Rows[0]["lblPassword"].ToString();
                        txtAccesspermissions.Text = ds.Tables["User"].Rows[0]["txtAccesspermissions"].ToString();
                        LinkButton1.Text = ds.Tables["User"].Rows[0]["LinkButton1file"].ToString();
                        LinkButton2.Text = ds.Tables["User"].Rows[0]["linkbutton2transcation"].ToString();
                        LinkButton4.Text = ds.Tables["User"].Rows[0]["linkbutton4transcation"].ToString();
                        LinkButton5.Text = ds.Tables["User"].Rows[0]["linkbutton5transcation"].ToString();
                        lblFile.Text = ds.Tables["User"].Rows[0]["lblFile"].ToString();
                        chkcompany.Text = ds.Tables["User"].Rows[0]["chkcompany"].ToString();
                        chkemppolicy.Text = ds.Tables["User"].Rows[0]["chkemppolicy"].ToString();
                        chkLeaveApplication.Text = ds.Tables["User"].Rows[0]["chkLeaveApplication"].ToString();
                        chkCopratepolicy0.Text = ds.Tables["User"].Rows[0]["chkCopratepolicy0"].ToString();
                        chkholiday.Text = ds.Tables["User"].Rows[0]["chkholiday"].ToString();
                        chkDept.Text = ds.Tables["User"].Rows[0]["chkDept"].ToString();
                        chkDesgi.Text = ds.Tables["User"].Rows[0]["chkDesgi"].ToString();
                        chkEmployee.Text = ds.Tables["User"].Rows[0]["chkEmployee"].ToString();
                        CheckBox2.Text = ds.Tables["User"].Rows[0]["CheckBox2"].ToString();
                        chkchangeshift.Text = ds.Tables["User"].Rows[0]["chkchangeshift"].ToString();
                        chkcustomshiftcahnge.Text = ds.Tables["User"].Rows[0]["chkcustomshiftcahnge"].ToString();
                        CheckBox1.Text = ds.Tables["User"].Rows[0]["checkbox1shiftchange"].ToString();
                        CheckBox14.Text = ds.Tables["User"].Rows[0]["checkbox14rostershift"].ToString();
                        CheckBox3.Text = ds.Tables["User"].Rows[0]["checkbox13manualpunch"].ToString();
                        CheckBox6.Text = ds.Tables["User"].Rows[0]["checkbox6downloaddata"].ToString();
                        CheckBox10.Text = ds.Tables["User"].Rows[0]["checkbox10attendanceprocess"].ToString();
                        CheckBox20.Text = ds.Tables["User"].Rows[0]["checkbox20gpspunchapproval"].ToString();
                        lblMachineManagement.Text = ds.Tables["User"].Rows[0]["lblMachineManagement"].ToString();
                        CheckBox4.Text = ds.Tables["User"].Rows[0]["chkaddmachine"].ToString();
                        CheckBox18.Text = ds.Tables["User"].Rows[0]["chkuploadagl"].ToString();
                        CheckBox19.Text = ds.Tables["User"].Rows[0]["chkmachinehardware"].ToString();
                        lblReport.Text = ds.Tables["User"].Rows[0]["lblReport"].ToString();
                        chkmaster.Text = ds.Tables["User"].Rows[0]["chkmaster"].ToString();
                        chkdaily.Text = ds.Tables["User"].Rows[0]["chkdailyrapport"].ToString();
                        chkmonthly.Text = ds.Tables["User"].Rows[0]["chkmonthlyrapport"].ToString();
                        CheckBox5.Text = ds.Tables["User"].Rows[0]["chkforladrapport"].ToString();
                        // Only this caption gets a fixed English suffix appended to the translated
                        // text.
                        CheckBox7.Text = ds.Tables["User"].Rows[0]["paysetup"].ToString() + " & Conveyance Approved";
                        CheckBox8.Text = ds.Tables["User"].Rows[0]["chkMonthlyPayProcess"].ToString();
                        CheckBox9.Text = ds.Tables["User"].Rows[0]["chksalaryreport"].ToString();
                        CheckBox21.Text = ds.Tables["User"].Rows[0]["chkloanmaster"].ToString();
                        lblAdministration.Text = ds.Tables["User"].Rows[0]["lblAdministration"].ToString();
                        chkUserManeger.Text = ds.Tables["User"].Rows[0]["chkUserManeger"].ToString();
                        chkchangepwd.Text = ds.Tables["User"].Rows[0]["chkchangepwd"].ToString();
                        chkMail.Text = ds.Tables["User"].Rows[0]["chkMail"].ToString();
                        chkMail0.Text = ds.Tables["User"].Rows[0]["chkMail0"].ToString();
                        lblCompany.Text = ds.Tables["User"].Rows[0]["lblCompany"].ToString();
                        chkAccessControl.Text = ds.Tables["User"].Rows[0]["chkAccessControl"].ToString();
                        lblAccessPermission.Text = ds.Tables["User"].Rows[0]["lblAccessPermission"].ToString();
                        lblBranch.Text = ds.Tables["User"].Rows[0]["lblBranch"].ToString();
                        lblAccessPermissions.Text = ds.Tables["User"].Rows[0]["lblAccessPermissions"].ToString();
                        cmdsave.Text = ds.Tables["User"].Rows[0]["cmdsave"].ToString();
                        cmdcancel.Text = ds.Tables["User"].Rows[0]["cmdcancel"].ToString();
                        chkShiftDetails.Text= ds.Tables["User"].Rows[0]["chkShiftDetails"].ToString();
                    }
                }
            }


            // Each first load opens on the first view of MultiView1.
            MultiView1.ActiveViewIndex = 0;
            // The login check runs after translation but before any database work.
            // Response.Redirect with one argument ends the response by throwing
            // ThreadAbortException, so the return only marks the end of this path.
            if (Session["uid"] == null)
            {
                Response.Redirect("Default.aspx");
                return;
            }
            // Adds Telegram token and chat id columns to Mst_Employee and Mst_User. All four
            // statements share one try, so once a column exists, the exception from its ALTER is
            // swallowed and the statements after it are not run on that load.
            try
            {

                Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), " Alter Table Dbo.Mst_Employee Add TeleGramapi Nvarchar(225)");
                Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), " Alter Table Mst_employee Add chatid Nvarchar(50)");

                Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), " Alter Table Dbo.Mst_User Add TeleGramapi Nvarchar(155)");
                Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), " Alter Table dbo.Mst_User Add chatid Nvarchar(50)");

            }
            catch (Exception)
            {

            }
            // Widens the permission list columns before any row is read or written, so long comma
            // lists fit.
            updateDB();

            try
            {
                // Session["Branch_per"] is the signed-in admin's own comma list of branch ids,
                // pasted into the IN clause, so only those branches are listed. An empty list
                // makes "in()" invalid SQL and lands in the catch below.
                System.Data.DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select Distinct b.Branchid,b.Branch_Name+ '('+c.companyName+ ')' as Branch_Name from dbo.Mst_Branch  b ,dbo.mst_company c  where b.companyId=c.CompanyId and  BranchId in(" + Session["Branch_per"].ToString() + ") order By BranchId ");

                // Column 1 is the "Branch (Company)" text and column 0 the branch id used as each
                // item's value; these are the same ids the save stores in Branch_per.
                this.CheckBoxList1.DataSource = dt;
                this.CheckBoxList1.DataTextField = dt.Columns[1].ToString();
                this.CheckBoxList1.DataValueField = dt.Columns[0].ToString();
                this.CheckBoxList1.DataBind();


            }
            catch (Exception)
            {
                // Every alert in this class registers under the key "vv", and a startup script
                // whose key is already registered is ignored, so only the first alert of a request
                // reaches the browser.
                string msg = "<script> alert('Message: Create Branch First  !')</script>";
                Page.RegisterStartupScript("vv", msg.ToString());
            }

            try
            {


                // Unlike the branch and company queries, this one returns the name first, so
                // column 0 is the text and column 1 the value.
                System.Data.DataTable departments = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "select Dept_name,deptid from  mst_department  where  deptid in(" + Session["Department_per"].ToString() + ") ");

                this.chkdepartment.DataSource = departments;
                this.chkdepartment.DataTextField = departments.Columns[0].ToString();
                this.chkdepartment.DataValueField = departments.Columns[1].ToString();
                this.chkdepartment.DataBind();


            }
            catch (Exception)
            {
                string msg = "<script> alert('Message: Create Department First  !')</script>";
                Page.RegisterStartupScript("vv", msg.ToString());
            }



            String companyIds;
            companyIds = "";
            // An empty Company_per leaves companyIds empty, which makes the IN clause below
            // invalid and shows the "Create Company First" alert.
            if (Session["Company_per"].ToString().Length > 0)
            {
                companyIds = Session["Company_per"].ToString();
            }

            try
            {
                // Companies are limited by the session's Company_per the same way branches are,
                // with the id as value and the name as text.
                System.Data.DataTable companies = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select Distinct CompanyId,Companyname from dbo.Mst_Company where   CompanyId in(" + companyIds + ")  order By CompanyId ");

                this.CheckBoxList2.DataSource = companies;
                this.CheckBoxList2.DataTextField = companies.Columns[1].ToString();
                this.CheckBoxList2.DataValueField = companies.Columns[0].ToString();
                this.CheckBoxList2.DataBind();
            }
            catch (Exception)
            {
                string msg = "<script> alert('Message: Create Company First  !')</script>";
                Page.RegisterStartupScript("vv", msg.ToString());
            }


            // RowId "0" marks a new user: the listed permission boxes start checked and every
            // branch, company and department item is selected. For any other RowId all items are
            // cleared first, so only the stored lists below select them. Flags such as chkasAdmin,
            // CheckBox11, CheckBox12, chkleave and Chknotification keep their markup defaults.
            if (Request.QueryString["RowId"].ToString() == "0")
            {
                chkcompany.Checked = true;
                chkemppolicy.Checked = true;
                chkLeaveApplication.Checked = true;
                chkCopratepolicy0.Checked = true;
                chkholiday.Checked = true;
                chkDept.Checked = true;
                chkShiftDetails.Checked = true;
                chkDesgi.Checked = true;
                chkEmployee.Checked = true;
                CheckBox2.Checked = true;
                chkchangeshift.Checked = true;
                chkcustomshiftcahnge.Checked = true;
                CheckBox1.Checked = true;
                CheckBox14.Checked = true;
                CheckBox3.Checked = true;
                CheckBox10.Checked = true;
                CheckBox20.Checked = true;
                CheckBox4.Checked = true;
                CheckBox6.Checked = true;
                CheckBox18.Checked = true;
                CheckBox19.Checked = true;
                chkmaster.Checked = true;
                chkdaily.Checked = true;
                chkmonthly.Checked = true;
                CheckBox5.Checked = true;
                CheckBox7.Checked = true;
                CheckBox8.Checked = true;
                CheckBox9.Checked = true;
                CheckBox21.Checked = true;
                chkUserManeger.Checked = true;
                chkchangepwd.Checked = true;
                chkMail.Checked = true;
                chkMail0.Checked = true;
                foreach (ListItem li in CheckBoxList2.Items)
                {
                    li.Selected = true;
                }
                foreach (ListItem li in CheckBoxList1.Items)
                {

                    li.Selected = true;

                }

                foreach (ListItem li1 in chkdepartment.Items)
                {

                    li1.Selected = true;

                }
            }
               else
            {
                foreach (ListItem li in CheckBoxList2.Items)
                {
                    li.Selected = false;
                }
                foreach (ListItem li2 in CheckBoxList1.Items)
                {

                    li2.Selected = false;

                }

                foreach (ListItem li1 in chkdepartment.Items)
                {

                    li1.Selected = false;

                }
            }
           



            // RowId is converted to int before it goes into the query, so a non-numeric value
            // throws FormatException here. For a new user (RowId 0) no row is normally found, and
            // the defaults set above stay.
            System.Data.DataTable userRows = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select * from  dbo.mst_user where User_Id=" + (System.Convert.ToInt32(Request.QueryString["RowId"].ToString())) + "");

            if (userRows.Rows.Count > 0)
            {
                txtTelegramToken.Text = userRows.Rows[0]["TeleGramapi"].ToString().Trim();
                TxtTelegramchat_id.Text = userRows.Rows[0]["chatid"].ToString().Trim();
                Mobile= userRows.Rows[0]["Mobile"].ToString().Trim();

                try
                {
                    // Stored flags count as set only when the trimmed text is exactly "1". Each
                    // read has its own try because a missing column makes the DataRow indexer
                    // throw. For leaveaccess and adminnotification the catch leaves the checkbox
                    // as it was; for the others it clears it.
                    chkleave.Checked = (userRows.Rows[0]["leaveaccess"].ToString().Trim() == "1" ? true : false);
                }
                catch (Exception)
                {

                }

                try
                {
                    CheckBox12.Checked = (userRows.Rows[0]["AllowAccess"].ToString().Trim() == "1" ? true : false);
                }
                catch (Exception)
                {
                    CheckBox12.Checked = false;
                }
                try
                {
                    CheckBox11.Checked = (userRows.Rows[0]["dept_per"].ToString().Trim() == "1" ? true : false);
                }
                catch (Exception)
                {
                    CheckBox11.Checked = false;
                }

                try
                {

                    Chknotification.Checked = (userRows.Rows[0]["adminnotification"].ToString().Trim() == "1" ? true : false);
                }
                catch
                {

                }

                // User_Id 1 is treated as the root account: its branch, company and department
                // lists are disabled and fully selected, so the stored lists below only re-select
                // items already selected.
                if (userRows.Rows[0]["User_Id"].ToString() == "1")
                {
                    CheckBoxList1.Enabled = false;
                    CheckBoxList2.Enabled = false;
                    chkdepartment.Enabled = false;


                    foreach (ListItem li in CheckBoxList1.Items)
                    {
                        li.Selected = true;

                    }
                    foreach (ListItem li in CheckBoxList2.Items)
                    {
                        li.Selected = true;

                    }

                    foreach (ListItem li1 in chkdepartment.Items)
                    {

                        li1.Selected = true;

                    }
                }
                else
                {



                    CheckBoxList1.Enabled = true;
                    CheckBoxList2.Enabled = true;
                    chkdepartment.Enabled = true;


                    // An empty Branch_per is replaced by "0" in the session itself, so this and
                    // later queries get "in(0)" rather than "in()"; the earlier binding ran before
                    // this change. Rebinding CheckBoxList1 drops its selection, and the stored
                    // Branch_per parsed below selects the items again.
                    if (Session["Branch_per"].ToString().Length == 0)
                    {
                        Session["Branch_per"] = "0";
                    }

                    System.Data.DataTable branches = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select Distinct b.Branchid,b.Branch_Name+ '('+c.companyName+ ')' as Branch_Name from dbo.Mst_Branch  b ,dbo.mst_company c  where b.companyId=c.CompanyId and  BranchId in(" + Session["Branch_per"].ToString() + ") order By Branchid ");

                    this.CheckBoxList1.DataSource = branches;
                    this.CheckBoxList1.DataTextField = branches.Columns[1].ToString();
                    this.CheckBoxList1.DataValueField = branches.Columns[0].ToString();
                    this.CheckBoxList1.DataBind();

                }
                // User_Login_Id fills the box that the save validates as the login id; User_Name
                // fills the display name.
                txtuserid.Text = userRows.Rows[0]["User_Login_Id"].ToString();
                txtusername.Text = userRows.Rows[0]["User_Name"].ToString();

                try
                {
                    // Parent_User_Id "1" ticks chkasAdmin. On update, cmdsave_Click maps the box
                    // back to 1 or 0 in the fourth argument of UpdateMst_User.
                    chkasAdmin.Checked = (userRows.Rows[0]["Parent_User_Id"].ToString().Trim() == "1" ? true : false);
                }
                catch (Exception)
                {
                    chkasAdmin.Checked = false;
                }

                txtemail.Text = userRows.Rows[0]["email"].ToString();
                txtmobile.Text = userRows.Rows[0]["Mobile"].ToString();
                // The password box is always emptied on load, and cmdsave_Click refuses an empty
                // value, so the password must be typed again on every save.
                txtNew2.Value = "";  
                String rights;
                // Per holds the comma-terminated TabIndex ids written by cmdsave_Click, or "0",
                // which the check further down treats as full rights.
                rights = userRows.Rows[0]["per"].ToString();


                // A trailing comma is added so the character loops below flush the last id; for
                // example "3,7" becomes "3,7," and yields "3" and "7". Only the in-memory
                // DataTable changes, and nothing here writes the row back.
                userRows.Rows[0]["Company_per"] = userRows.Rows[0]["Company_per"] + ",";
                userRows.Rows[0]["Branch_per"] = userRows.Rows[0]["Branch_per"] + ",";
                userRows.Rows[0]["Department_per"] = userRows.Rows[0]["Department_per"] + ",";



                // rightCount restarts at 0; currentId carries characters between commas across the
                // whole Per loop.
                rightCount = 0;
                String currentId, currentBranchId ,currentCompanyId,currentDeptId;

                currentId = "";
                currentDeptId = "";


                {
                    String permissions;
                    permissions = rights;
                    String permissionList = userRows.Rows[0]["Department_per"].ToString();
                    currentDeptId="";
                    // Characters accumulate until a comma, then the collected text is compared as
                    // a string with each item's Value. Spaces are kept, so "3, 7," yields " 7",
                    // which matches no item. Items are only selected here, never cleared.
                    foreach (char cc in permissionList)
                    {
                        if (cc == ',')
                        {
                            foreach (ListItem li1 in chkdepartment.Items)
                            {
                                if (currentDeptId == li1.Value.ToString())
                                {
                                    li1.Selected = true;
                                }
                            }

                            currentDeptId = "";
                        }
                        else
                        {
                            currentDeptId += cc.ToString();
                        }

                    }

                    // Same parsing for branch ids against CheckBoxList1 items.
                    currentBranchId = "";
                    permissionList = userRows.Rows[0]["Branch_per"].ToString();
                    foreach (char cc in permissionList)
                    {
                        if (cc == ',')
                        {
                            foreach (ListItem li in CheckBoxList1.Items)
                            {
                                if (currentBranchId == li.Value.ToString())
                                {
                                    li.Selected = true;
                                }
                            }

                            currentBranchId = "";
                        }
                        else
                        {
                            currentBranchId += cc.ToString();
                        }

                    }

                    // Same parsing for company ids against CheckBoxList2 items.
                    currentCompanyId = "";
                    permissionList = userRows.Rows[0]["Company_per"].ToString();
                    foreach (char cc in permissionList)
                    {
                        if (cc == ',')
                        {
                            foreach (ListItem li in CheckBoxList2.Items)
                            {
                                if (currentCompanyId == li.Value.ToString())
                                {
                                    li.Selected = true;
                                }
                            }

                            currentCompanyId = "";
                        }
                        else
                        {
                            currentCompanyId += cc.ToString();
                        }

                    }



                
                    
                    // cmdsave_Click stores Per with a comma after every id, so no comma is
                    // appended; text after the last comma is ignored. Example: "5,12,30," gives
                    // rightIds 5, 12, 30 and rightCount 3, while "0" has no comma and gives
                    // rightCount 0. An empty segment such as ",," makes Convert.ToInt32 throw
                    // FormatException.
                    permissionList = permissions;
                    foreach (char c in permissionList)
                    {
                        if (c.ToString() == ",")
                        {

                            rightIds[rightCount] = (System.Convert.ToInt32(currentId));
                            currentId = "";
                            rightCount = rightCount + 1;
                        }
                        else
                        {
                            currentId += c.ToString();
                        }
                    }
                    // Per "0" means full rights: every CheckBox that is a direct child of a view
                    // is checked. Only the views' own Controls collections are scanned, so a
                    // checkbox nested inside another server container is not reached here or in
                    // cmdsave_Click.
                    if (rights == "0")
                    {
                        foreach (Control control in View1.Controls)
                        {
                            if (control is CheckBox)
                            {
                                (control as CheckBox).Checked = true;
                            }
                        }
                        foreach (Control control in View2.Controls)
                        {
                            if (control is CheckBox)
                            {
                                (control as CheckBox).Checked = true;
                            }
                        }
                        foreach (Control control in View3.Controls)
                        {
                            if (control is CheckBox)
                            {
                                (control as CheckBox).Checked = true;
                            }
                        }
                        foreach (Control control in View4.Controls)
                        {
                            if (control is CheckBox)
                            {
                                (control as CheckBox).Checked = true;
                            }
                        }
                        foreach (Control control in View5.Controls)
                        {
                            if (control is CheckBox)
                            {
                                (control as CheckBox).Checked = true;
                            }
                        }
                    } // Full rights for the root user.
                    else
                    {
                        // Code written in for loop for selected check box.
                        foreach (Control control in View1.Controls)
                        {
                            // A box is checked when its TabIndex equals any stored id, for example
                            // TabIndex 12 with Per "5,12,". Boxes are never unchecked here, so for
                            // an existing user any box checked in markup stays checked.
                            if (control is CheckBox)
                            {
                                for (int k = 0; k <= rightCount - 1; k++)
                                {
                                    CheckBox checkBox = (control as CheckBox);
                                    if (checkBox.TabIndex.ToString() == rightIds[k].ToString())
                                    {
                                        checkBox.Checked = true;
                                    }
                                }
                            }

                        }
                        foreach (Control control in View2.Controls)
                        {
                            if (control is CheckBox)
                            {
                                for (int k = 0; k <= rightCount - 1; k++)
                                {
                                    CheckBox checkBox = (control as CheckBox);
                                    if (checkBox.TabIndex.ToString() == rightIds[k].ToString())
                                    {
                                        checkBox.Checked = true;
                                    }
                                }
                            }

                        }
                        foreach (Control control in View3.Controls)
                        {
                            if (control is CheckBox)
                            {
                                for (int k = 0; k <= rightCount - 1; k++)
                                {
                                    CheckBox checkBox = (control as CheckBox);
                                    if (checkBox.TabIndex.ToString() == rightIds[k].ToString())
                                    {
                                        checkBox.Checked = true;
                                    }
                                }
                            }

                        }
                        foreach (Control control in View4.Controls)
                        {
                            if (control is CheckBox)
                            {
                                for (int k = 0; k <= rightCount - 1; k++)
                                {
                                    CheckBox checkBox = (control as CheckBox);
                                    if (checkBox.TabIndex.ToString() == rightIds[k].ToString())
                                    {
                                        checkBox.Checked = true;
                                    }
                                }
                            }

                        }
                        foreach (Control control in View5.Controls)
                        {
                            if (control is CheckBox)
                            {
                                for (int k = 0; k <= rightCount - 1; k++)
                                {
                                    CheckBox checkBox = (control as CheckBox);
                                    if (checkBox.TabIndex.ToString() == rightIds[k].ToString())
                                    {
                                        checkBox.Checked = true;
                                    }
                                }
                            }

                        }
                        // Code written in for loop for selected check box.
                    }
                }
            }
        }
    }
    /// <summary>
    /// Widens Per, Branch_per, Company_per and Dept_per to nvarchar(max). The statements share one
    /// try, so the first failure skips the rest and is swallowed.
    /// </summary>
    private void updateDB()
    {
        try
        {

            Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "ALTER TABLE  Dbo.Mst_user ALTER COLUMN Per  Nvarchar(max) ");
            Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "ALTER TABLE  Dbo.Mst_user ALTER COLUMN Branch_per  Nvarchar(max) ");
            Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), " ALTER TABLE  Dbo.Mst_user ALTER COLUMN Company_per  Nvarchar(max)  ");

            Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "  ALTER TABLE  Dbo.Mst_user ALTER COLUMN Dept_per  Nvarchar(max)  ");
        }
        catch (Exception)
        {

        }
    }
    /// <summary>
    /// LinkButton1 shows view index 0, LinkButton2 index 1, LinkButton3 and LinkButton4 index 2,
    /// LinkButton5 index 3 and LinkButton6 index 4. Controls in hidden views keep their checked
    /// state in view state, so the save still reads all five views.
    /// </summary>
    protected void LinkButton2_Click(object sender, EventArgs e)
    {
        MultiView1.ActiveViewIndex = 1;

    }
    protected void LinkButton3_Click(object sender, EventArgs e)
    {
        MultiView1.ActiveViewIndex = 2;

    }
    protected void LinkButton4_Click(object sender, EventArgs e)
    {
        MultiView1.ActiveViewIndex = 2;
    }
    protected void LinkButton5_Click(object sender, EventArgs e)
    {
        MultiView1.ActiveViewIndex = 3;
    }
    protected void LinkButton1_Click(object sender, EventArgs e)
    {
        MultiView1.ActiveViewIndex = 0;
    }
    protected void cmdsave_Click(object sender, EventArgs e)
    {
        
        // The password check comes first, so an empty password stops the save before any other
        // field is validated.
        if (txtNew2.Value.Trim() == "")
        {
            string msg = "<script> alert('Message: Required Password')</script>";
            Page.RegisterStartupScript("vv", msg.ToString());
            return;
        }

        txtuserid.Text = txtuserid.Text.Trim();
        txtNew2.Value = txtNew2.Value.Trim();
        // Rejects login ids containing any of these punctuation characters. Letters, digits,
        // spaces, hyphen, underscore and period pass, so "user_01.a" is accepted and "user@01" is
        // not; the offending box is cleared.
        Regex badchars = new Regex("[~`!@#$%^&*()+=\\[\\]{}|\\\\:;\"'<>,/?]");

        if (badchars.IsMatch(txtuserid.Text))
        {
            txtuserid.Text = "";
            string msg = "<script> alert('Message: Special characters are not allowed in User Name')</script>";
            Page.RegisterStartupScript("vv", msg.ToString());
            return;
            
        }
        if (!Regex.IsMatch(txtemail.Text, @"^[a-zA-Z0-9._%+-]+@[a-zA-Z0-9.-]+\.[a-zA-Z]{2,}$"))
        {
            txtemail.Text = "";
            string msg = "<script> alert('Message: Invalid email format!')</script>";
            Page.RegisterStartupScript("vv", msg.ToString());
            return;
        }
        // Requires exactly ten ASCII digits and nothing else, so "98765 43210" or a leading "+"
        // fails.
        if (!Regex.IsMatch(txtmobile.Text, @"^[0-9]{10}$"))
        {
            txtmobile.Text = "";
            string msg = "<script> alert('Message: Mobile number must be 10 digits.')</script>";
            Page.RegisterStartupScript("vv", msg.ToString());
            return;

        }

        // These characters are used to reject input, not to trim it. A password or display name
        // containing any of them is cleared, and the save stops without an alert.
        char[] charsToTrim = { '=', '<', '>', '/' };

        if (txtNew2.Value.IndexOfAny(charsToTrim) >= 0)
        {

            txtNew2.Value = "";
            return;
        }
        if (txtusername.Text.IndexOfAny(charsToTrim) >= 0)
        {
            txtusername.Text = "";
            return;

        }

        

        if (txtNew2.Value.IndexOfAny(charsToTrim) >= 0)
        {

            txtNew2.Value = "";
            return;
        }

        if (txtNew2.Value.Trim() == "")
        {
            string msg = "<script> alert('Message: Required Password')</script>";
            Page.RegisterStartupScript("vv", msg.ToString());
            return;

        }



        // Each checked CheckBox directly inside a view adds its TabIndex and a comma, in view
        // order and then control order. For example, boxes with TabIndex 3 and 9 checked give
        // "3,9,", the format Page_Load parses.
        String permissions="",comp_list="",br_list="",dept_list="";
        foreach (Control control in View1.Controls)
        {
            if (control is CheckBox)
            {
                CheckBox checkBox = (control as CheckBox);
                if (checkBox.Checked == true)
                {
                    permissions = permissions + checkBox.TabIndex + ",";
                }
            }

        }

        foreach (Control control in View2.Controls)
        {
            if (control is CheckBox)
            {
                CheckBox checkBox = (control as CheckBox);
                if (checkBox.Checked == true)
                {
                    permissions = permissions + checkBox.TabIndex + ",";
                }
            }

        }
        foreach (Control control in View3.Controls)
        {
            if (control is CheckBox)
            {
                CheckBox checkBox = (control as CheckBox);
                if (checkBox.Checked == true)
                {
                    permissions = permissions + checkBox.TabIndex + ",";
                }
            }

        }


        foreach (Control control in View4.Controls)
        {
            if (control is CheckBox)
            {
                CheckBox checkBox = (control as CheckBox);
                if (checkBox.Checked == true)
                {
                    permissions = permissions + checkBox.TabIndex + ",";
                }
            }

        }

        foreach (Control control in View5.Controls)
        {
            if (control is CheckBox)
            {
                CheckBox checkBox = (control as CheckBox);
                if (checkBox.Checked == true)
                {
                    permissions = permissions + checkBox.TabIndex + ",";
                }
            }

        }
       
        // Each list gets a trailing comma that Remove drops: items 2 and 5 give "2,5". With no
        // item selected, Remove(-1) throws ArgumentOutOfRangeException, the catch swallows it, and
        // the lists built after it stay empty. For example, no branch selected leaves all three
        // lists empty, so the department check below stops the save.
        comp_list = ""; br_list = ""; dept_list = "";
        try
        {
            foreach (ListItem li in CheckBoxList1.Items)
            {

                if (li.Selected == true)
                {
                    br_list = br_list + li.Value + ",";
                }

            }
            br_list = br_list.Remove(br_list.Length - 1);

            foreach (ListItem li in CheckBoxList2.Items)
            {

                if (li.Selected == true)
                {
                    comp_list = comp_list + li.Value + ",";
                }

            }
            comp_list = comp_list.Remove(comp_list.Length - 1);


           
            foreach (ListItem li in chkdepartment.Items)
            {

                if (li.Selected == true)
                {
                    dept_list = dept_list + li.Value + ",";
                }

            }
            dept_list = dept_list.Remove(dept_list.Length - 1);

        }
        catch (Exception)
        {

        }

        // Departments are required on both paths. Nothing has been written to the database before
        // this point.
        if (dept_list == "")
        {
            string msg = "<script> alert('Message:select Department Permission')</script>";
            Page.RegisterStartupScript("vv", msg.ToString());
            return;
        }
 
        // The permission string travels through Session["SetPer"] into the BusinessObject calls,
        // replacing any earlier value in this session.
        Session["SetPer"] = permissions;
        // Receives the BusinessObject result that picks the final message: 1 means the record
        // already exists, 9 a query error, and any other value success. It stays 0 if no call is
        // reached.
        int i = 0;

        // RowId 0 takes the insert path; any other value updates that User_Id.
        Int32 user_id = (System.Convert.ToInt32(Request.QueryString["RowId"].ToString()));
        if (user_id == 0)
        {
            try
            {
                try
                {
                    string sql;
                    // Both a branch and a company must be selected. The insert passes 0 in the
                    // argument slot where the update passes 1 for an admin.
                    if (br_list != "" && comp_list != "")
                    {
                        i = BusinessObject.InsertMst_User(txtuserid.Text, txtusername.Text, txtNew2.Value, 0, true, txtemail.Text, txtmobile.Text, Session["SetPer"].ToString(), br_list, comp_list);
                        try
                        {
                            // The new row is located as the highest User_Id. Department_per and
                            // the Telegram fields are not arguments of InsertMst_User, so they are
                            // written here. Single quotes in the Telegram fields are doubled so
                            // the values stay inside their SQL string literals.
                            System.Data.DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "select isnull(Max(User_Id),0)as useridd from dbo.mst_user");
                            sql = "Update dbo.mst_user set Department_per='" + dept_list + "', TeleGramapi='"+ txtTelegramToken.Text.Trim().Replace("'", "''")+"', chatid='"+ TxtTelegramchat_id.Text.Trim().Replace("'", "''") +"'  where user_id='" + dt.Rows[0]["useridd"].ToString() + "'";
                            Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), sql);
                        }
                        catch (Exception)
                        {
                        }
                        dept_list = "";
                        comp_list = "";
                        br_list = "";
                        try
                        {
                            // For an admin, the root user's (User_Id 1) Per, Branch_per and
                            // Company_per are copied onto the new row with Parent_User_Id 1. This
                            // replaces the permissions, branches and companies chosen on the form,
                            // while Department_per keeps the form's choice. If no root row exists,
                            // nothing is changed.
                            if (chkasAdmin.Checked)
                            {

                                System.Data.DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "select isnull(Max(User_Id),0)as useridd from dbo.mst_user");


                                string rootUserQuery = "select  * from dbo.mst_user where user_id=1";
                                System.Data.DataTable rootUserRows = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), rootUserQuery);
                                if (rootUserRows.Rows.Count > 0)
                                {
                                    user_id = (System.Convert.ToInt32(dt.Rows[0]["useridd"].ToString()));
                                    String RootPer = rootUserRows.Rows[0]["Per"].ToString();
                                    String RootBrPer = rootUserRows.Rows[0]["Branch_per"].ToString();
                                    String RootCompPer = rootUserRows.Rows[0]["Company_per"].ToString();

                                    string rootRightsUpdate = "Update dbo.mst_user set Per='" + RootPer + "',Parent_User_Id=1,Branch_per='" + RootBrPer + "',Company_per='" + RootCompPer + "'  where user_id='" + dt.Rows[0]["useridd"].ToString() + "'";
                                    Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), rootRightsUpdate);



                                }
                            }

                        }
                        catch (Exception)
                        {
                        }
                        try
                        {
                            // Both branches set user_id to the new row's id, which the
                            // adminnotification update after the if/else needs; without it that
                            // update would target User_Id 0. The Session values set here and below
                            // belong to the signed-in admin's session, not to the saved user.
                            if (CheckBox11.Checked)
                            {

                                System.Data.DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "select isnull(Max(User_Id),0)as useridd from dbo.mst_user");

                                user_id = (System.Convert.ToInt32(dt.Rows[0]["useridd"].ToString()));
                                string sql1 = "Update dbo.mst_user set dept_per='1'  where user_id='" + dt.Rows[0]["useridd"].ToString() + "'";
                                Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), sql1);

                                Session["fullaccess"] = "1";
                            }
                            else
                            {
                                System.Data.DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "select isnull(Max(User_Id),0)as useridd from dbo.mst_user");

                                user_id = (System.Convert.ToInt32(dt.Rows[0]["useridd"].ToString()));
                                string sql1 = "Update dbo.mst_user set dept_per='0'  where user_id='" + dt.Rows[0]["useridd"].ToString() + "'";
                                Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), sql1);

                                Session["fullaccess"] = "0";
                            }

                        }
                        catch (Exception)
                        {
                        }
                        try
                        {
                            // AllowAccess and leaveaccess are written the same way, each in its
                            // own try so one failure does not stop the others.
                            if (CheckBox12.Checked)
                            {

                                System.Data.DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "select isnull(Max(User_Id),0)as useridd from dbo.mst_user");

                                string sql1 = "Update dbo.mst_user set AllowAccess='1'  where user_id='" + dt.Rows[0]["useridd"].ToString() + "'";
                                Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), sql1);

                                Session["AllowAccess"] = "1";
                            }
                            else
                            {
                                System.Data.DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "select isnull(Max(User_Id),0)as useridd from dbo.mst_user");

                                string sql1 = "Update dbo.mst_user set AllowAccess='0'  where user_id='" + dt.Rows[0]["useridd"].ToString() + "'";
                                Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), sql1);

                                Session["AllowAccess"] = "0";
                            }
                        }
                        catch (Exception)
                        {
                        }
                        try
                        {
                            if (chkleave.Checked)
                            {

                                System.Data.DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "select isnull(Max(User_Id),0)as useridd from dbo.mst_user");

                                string sql1 = "Update dbo.mst_user set leaveaccess='1'  where user_id='" + dt.Rows[0]["useridd"].ToString() + "'";
                                Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), sql1);

                                Session["leaveaccess"] = "1";
                            }
                            else
                            {
                                System.Data.DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "select isnull(Max(User_Id),0)as useridd from dbo.mst_user");

                                string sql1 = "Update dbo.mst_user set leaveaccess='0'  where user_id='" + dt.Rows[0]["useridd"].ToString() + "'";
                                Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), sql1);

                                Session["leaveaccess"] = "0";
                            }

                        }
                        catch (Exception)
                        {
                        }


                    }
                    else
                    {
                        // Reached when no branch or no company is selected; nothing has been
                        // written at this point.
                        string msg = "<script> alert('Message: Create Comapany and Branch First')</script>";
                        Page.RegisterStartupScript("vv", msg.ToString());
                        return;
                    }
                }
                catch (Exception)
                {
                }
            }
            catch (Exception)
            {
                string msg = "<script> alert('Message: Please check your input')</script>";
                Page.RegisterStartupScript("vv", msg.ToString());
            }
        }
        else
        {
            // The update path targets the RowId user directly, so every flag update below uses
            // that id rather than a highest-id lookup.
            try
            {
                try
                {
                    
                    if (br_list != "" && comp_list != "")
                    {
                        try
                        {
                            System.Data.DataTable existingUser = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "select * from Mst_User where User_Id='" + user_id + "'");
                            String sql;
                            // The admin box selects 1 or 0 for the fourth argument. Today's date
                            // is passed as a short date string, and the retyped password is always
                            // sent.
                            if (chkasAdmin.Checked)
                            {
                                i = BusinessObject.UpdateMst_User(txtuserid.Text, txtusername.Text, txtNew2.Value, 1, true, txtemail.Text, txtmobile.Text, System.DateTime.Now.ToShortDateString(), user_id, Session["SetPer"].ToString(), br_list, comp_list);
                            }
                            else
                            {
                                i = BusinessObject.UpdateMst_User(txtuserid.Text, txtusername.Text, txtNew2.Value, 0, true, txtemail.Text, txtmobile.Text, System.DateTime.Now.ToShortDateString(), user_id, Session["SetPer"].ToString(), br_list, comp_list);

                            }
                            try
                            {
                                System.Data.DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "select isnull(Max(User_Id),0)as useridd from dbo.mst_user");
                                // Department_per is not an argument of UpdateMst_User, so it is
                                // written here by the RowId user id.
                                sql = "Update dbo.mst_user set Department_per='" + dept_list + "'  where user_id=" + user_id + "";
                                Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), sql);
                            }
                            catch (Exception)
                            {
                            }
                            dept_list = "";
                            

                            try
                            {
                                // CheckBox11, CheckBox12 and chkleave each map to one column
                                // holding '1' or '0', the values Page_Load compares with "1".
                                if (CheckBox11.Checked)
                                {
                                    sql = "Update dbo.mst_user set dept_per='1'  where USER_ID=" + user_id + "";
                                    Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), sql);
                                    Session["fullaccess"] = "1";
                                }
                                else
                                {
                                    sql = "Update dbo.mst_user set dept_per='0'  where USER_ID=" + user_id + "";
                                    Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), sql);
                                    Session["fullaccess"] = "0";
                                }
                            }
                            catch (Exception)
                            {
                            }
                            try
                            {
                                if (CheckBox12.Checked)
                                {
                                    // On update, the Telegram token and chat id are saved only
                                    // through these AllowAccess statements, in both branches.
                                    sql = "Update dbo.mst_user set AllowAccess='1' , TeleGramapi='" + txtTelegramToken.Text.Trim().Replace("'", "''") + "', chatid='" + TxtTelegramchat_id.Text.Trim().Replace("'", "''") + "' where USER_ID=" + user_id + "";
                                    Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), sql);
                                    Session["AllowAccess"] = "1";
                                }
                                else
                                {
                                    sql = "Update dbo.mst_user set AllowAccess='0', TeleGramapi='" + txtTelegramToken.Text.Trim().Replace("'", "''") + "', chatid='" + TxtTelegramchat_id.Text.Trim().Replace("'", "''") + "'  where USER_ID=" + user_id + "";
                                    Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), sql);
                                    Session["AllowAccess"] = "0";
                                }
                            }
                            catch (Exception)
                            {
                            }
                            try
                            {
                                if (chkleave.Checked)
                                {
                                    sql = "Update dbo.mst_user set leaveaccess='1'  where USER_ID=" + user_id + "";
                                    Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), sql);
                                    Session["leaveaccess"] = "1";
                                }
                                else
                                {
                                    sql = "Update dbo.mst_user set leaveaccess='0'  where USER_ID=" + user_id + "";
                                    Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), sql);
                                    Session["leaveaccess"] = "0";
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }
                        catch (Exception)
                        {

                        }


                        br_list = "";
                        

                    }
                    else
                    {
                        // As on insert, nothing is written when the branch or company list is
                        // empty.
                        string msg = "<script> alert('Message: Create Comapany and Branch First')</script>";
                        Page.RegisterStartupScript("vv", msg.ToString());
                        return;
                    }
                   
                }
                catch (Exception)
                {

                }
            }
            catch (Exception)
            {
                string msg = "<script> alert('Message: Please check your input')</script>";
                Page.RegisterStartupScript("vv", msg.ToString());
            }
        }
        // Runs after either path and regardless of i, outside any try, so a database error here
        // propagates to the page. In the insert path it relies on user_id having been reassigned
        // to the new row.
        if (Chknotification.Checked)
        {
            string sql = "Update dbo.mst_user set adminnotification=1  where USER_ID=" + user_id + "";
            Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), sql);
        }
        else
        {
            string sql = "Update dbo.mst_user set adminnotification=0  where USER_ID=" + user_id + "";
            Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), sql);
        }
        if (i == 1)
        {
            string msg = "<script> alert('Message: This Record Alaready Exist')</script>";
            Page.RegisterStartupScript("vv", msg.ToString());
            // Puts the cursor back on the login id after a duplicate or a failed query.
            txtuserid.Focus();
        }
        else if (i == 9)
        {
            string msg = "<script> alert('Message: Error In Executing Query')</script>";
            Page.RegisterStartupScript("vv", msg.ToString());
            txtuserid.Focus();
        }
        else
        {
            string msg = "<script> alert('Message: Your Record Successfully Saved')</script>";
            Page.RegisterStartupScript("vv", msg.ToString());
            // The one-argument Redirect ends the response, so on success the line after this
            // if/else is not reached, and Session["pwd"] is cleared only on the 1 and 9 paths.
            Response.Redirect("usersList.aspx");
        }
        Session["pwd"] = "";


    }

    
    protected void cmdcancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("usersList.aspx");
    }
    protected void LinkButton6_Click(object sender, EventArgs e)
    {
        MultiView1.ActiveViewIndex = 4;
    }
    protected void chkLeaveApplication_CheckedChanged(object sender, EventArgs e)
    {

    }
    protected void btn_GetChatid_Click(object sender, EventArgs e)
    {
        // Tokens of five characters or fewer are ignored without a message. A returned id longer
        // than three characters counts as verified and fills the chat id box; it is stored only
        // when cmdsave_Click runs.
        if (txtTelegramToken.Text.Trim().Length > 5)
        {

           String chatId= Getchatid(txtTelegramToken.Text);
            if (chatId.Length > 3)
            { TxtTelegramchat_id.Text = chatId;
                lblmessage.Text = "Telegram Token verified ";
            }
            else
            {
                lblmessage.Text = "Telegram Token not verified try again";
            }
        }
    }

    private string Getchatid(string Token)
    {
        string chatId = "";
        // Sets TLS 1.2 on the process-wide ServicePointManager, so it also applies to other
        // outgoing requests of the application.
        ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
        // Calls the Telegram Bot API getUpdates method with the token in the URL path. A
        // WebException, which includes an error status such as an unknown token, returns the empty
        // string.
        WebRequest objRequest = (WebRequest)WebRequest.Create("https://api.telegram.org/bot" + Token + "/getUpdates");
        HttpWebResponse httpResponse;
        try { httpResponse = (HttpWebResponse)objRequest.GetResponse(); }
        catch (WebException) { return chatId; }
        Stream stream = httpResponse.GetResponseStream();
        StreamReader reader = new StreamReader(stream);
        // The whole body is read into one string before the streams are closed.
        string json = reader.ReadToEnd();
        stream.Close();
        reader.Close();

        // Bodies of 100 characters or fewer are treated as having no updates; for example,
        // {"ok":true,"result":[]} is well under that.
        if (json.Length > 100)
        {
            try
            {

                // Takes the sender object message.from of each update in order and returns the id
                // of the first whose JSON text is longer than 100 characters. An update without a
                // message, reached before a match, makes the lookup throw, and the catch returns
                // the empty string.
                foreach (var update in JObject.Parse(json)["result"])
                {
                    var fromUser = update["message"]["from"];
                    if (fromUser.ToString().Length > 100)
                    {
                        // Value<string> turns the numeric id into its text form, so 123456789
                        // becomes "123456789".
                        chatId = fromUser.Value<string>("id");
                        break;

                    }
                }
            }
            catch (Exception)
            {
                chatId = "";
            }
        }
        // An empty string means no id was found; the caller checks the length rather than null.
        return chatId;
    }
}
