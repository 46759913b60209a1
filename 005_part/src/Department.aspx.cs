/*
 * Creates or edits one department record, chosen by the RowId query-string value, where RowId 0
 * means a new department. On first load the page sets layout classes, loads label texts for the
 * session language from an XML file, sends users with no "uid" in session to the sign-in page, and
 * fills the two text boxes from the stored record. Saving inserts or updates through
 * BusinessObject. After an insert it appends the newest department id to the Department_per lists
 * of the affected users and refreshes the session copy of that list. The page relies on the
 * session keys "uid", "con", "Branch_per" and "language".
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml;
using System.Data.SqlClient;
using TelreVo;
public partial class Department : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Turns off response caching, so returning to the page re-runs the server load instead of
        // showing a stored copy of the form.
        Response.Cache.SetCacheability(HttpCacheability.NoCache);
        // Setup runs only on the first request; on a postback the text boxes must keep what the
        // user typed, or cmdsave_Click would read the stored values instead.
        if (!IsPostBack)
        {
            // Menu type "H" gets a full-width container and any other value a fixed-width one; the
            // card header class is the same in both branches.
            if (Database.menutype == "H")
            {
                department.Attributes.Add("class", "container-fluid");
                cardheadergreen.Attributes.Add("class", "card-header card-header-warning card-header-green");
            }
            else
            {
                department.Attributes.Add("class", "container");
                cardheadergreen.Attributes.Add("class", "card-header card-header-warning card-header-green");
                
            }
            if (Session["language"] != null)
            {
                string fileName = Session["language"].ToString().Trim();
                // The session language names the file, so "Persian" reads ~/App_Data/Persian.xml;
                // its "Department" table's first row holds the label texts, keyed by control name.
                XmlTextReader xmlreader = new XmlTextReader(Server.MapPath("~/App_Data/" + fileName + ".xml"));
                DataSet ds = new DataSet();
                ds.ReadXml(xmlreader);
                xmlreader.Close();
                // When the file yields no tables, the controls keep the texts written in the
                // markup.
                if (ds.Tables.Count != 0)
                {
                    lblDepartmentDetails.Text = ds.Tables["Department"].Rows[0]["lblDepartmentDetails"].ToString();                    
                    lblDepartmentHeadEmailAddress.Text = ds.Tables["Department"].Rows[0]["lblDepartmentHeadEmailAddress"].ToString();                    
                    lblDepartmentName.Text = ds.Tables["Department"].Rows[0]["lblDepartmentName"].ToString();
                    cmdsave.Text = ds.Tables["Department"].Rows[0]["cmdsave"].ToString();
                    cmdcancel.Text = ds.Tables["Department"].Rows[0]["cmdcancel"].ToString();                    
                }
            }
            // The label setup above runs before this check, but a visitor with no user id is
            // redirected before any record is loaded.
            if (Session["uid"] == null)
            {
                Response.Redirect("Default.aspx");
                return;
            }
            Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "Select distinct Branchid,Branch_Name from dbo.Mst_Branch where BranchId in(" + Session["Branch_per"].ToString() + ") order by Branchid " );
            
            // RowId must be in the query string. When the lookup returns a row, its name and
            // description prefill the boxes; otherwise they stay empty, as for a new department.
            DataTable dt = BusinessObject.SelectMst_Department(Convert.ToInt32 (Request.QueryString["RowId"].ToString()));
            if (dt.Rows.Count > 0)
            {
                txtdept.Text = dt.Rows[0]["Dept_Name"].ToString();
                txtdeptdesc.Text = dt.Rows[0]["Dept_Description"].ToString();
            }
        }
    }
    protected void cmdsave_Click(object sender, EventArgs e)
    {
        // A field containing any of these characters is cleared and the save stops with no
        // message, so the user only sees the box emptied.
        char[] Specialchr = { '=', '<', '>', '/' };
        if (txtdept.Text.IndexOfAny(Specialchr) >= 0)
        {
            txtdept.Text = "";
            return;
        }
        if (txtdeptdesc.Text.IndexOfAny(Specialchr) >= 0)
        {
            txtdeptdesc.Text = "";
            return;
        }
        if (txtdeptdesc.Text.IndexOfAny(Specialchr) >= 0)
        {
            txtdeptdesc.Text = "";
            return;
        }
        int  result = 0;
        

        // 0 selects the insert branch; any other value is passed as the id of the department to
        // update.
        int rowId = Convert.ToInt32(Request.QueryString["RowId"].ToString());
        if (rowId == 0)
        {
            try
            {
                result = BusinessObject.InsertMst_Department(txtdept.Text.ToString().Trim(),txtdeptdesc.Text.ToString().Trim(),Convert.ToInt32( Session["uid"].ToString()));
                // isnull turns an empty department table into 0, so this query always returns
                // exactly one row.
                DataTable maxDeptRows = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "select isnull(max(deptid),0) as user_dept_per from dbo.mst_department");
                if (maxDeptRows.Rows.Count > 0)
                {
                    // The value is compared as text, so this branch runs only when the maximum
                    // deptid is 0. In that branch the lists of user 1 and the current user are
                    // extended. Otherwise, users whose parent is user 1, the current user and that
                    // user's child users are extended.
                    if (maxDeptRows.Rows[0]["user_dept_per"].ToString() == "0")
                    {
                        // Appends ",<newest id>" to the stored list; for example "3,5" becomes
                        // "3,5,7" when the newest deptid is 7.
                        string isql5 = "Update dbo.mst_user set Department_per=Department_per+','+convert(varchar(10),(select  isnull(max(deptid),0) from dbo.mst_department)) where user_id=1";
                                   Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), isql5);
                                  
                        string isql6 = "Update dbo.mst_user set Department_per=Department_per+','+convert(varchar(10),(select  isnull(max(deptid),0) from dbo.mst_department)) where user_id=" + Convert.ToInt32(Session["uid"].ToString()) + "";
                        Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), isql6);
                        DataTable dtUser = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "select Department_per from dbo.mst_user where user_Id=" + Convert.ToInt32(Session["uid"].ToString()) + "");
                        if (dtUser.Rows.Count > 0)
                        {
                            // Refreshing the session copy lets pages that filter by
                            // Session["Department_per"], such as the employee list, include the
                            // new department at once.
                            Session["Department_per"] = dtUser.Rows[0]["Department_per"].ToString();
                        }
                    }
                    else
                    {
                        string isql5 = "Update dbo.mst_user set Department_per=Department_per+','+convert(varchar(10),(select Max(deptid) from dbo.mst_department)) where Parent_user_id=1";
                        Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), isql5);
                        
                        string isql6 = "Update dbo.mst_user set Department_per=Department_per+','+convert(varchar(10),(select Max(deptid) from dbo.mst_department)) where user_id=" + Convert.ToInt32(Session["uid"].ToString()) + " or Parent_user_id=" + Convert.ToInt32(Session["uid"].ToString()) + "";
                        Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), isql6);
                        DataTable dtUser = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "select * from dbo.mst_user where user_Id=" + Convert.ToInt32(Session["uid"].ToString()) + "");
                        if (dtUser.Rows.Count > 0)
                        {
                            Session["Department_per"] = dtUser.Rows[0]["Department_per"].ToString();
                        }
                    }
                }
                            
            }
            catch (Exception a)
            {
                // Any exception from the insert or the permission updates shows one generic alert
                // and leaves the user on the page with the entered values.
                string strscript = "<script> alert('Message: " + "Please check your input" + "')</script>";
                // The startup script is registered under the key "vv", and only one script per key
                // is emitted, so each request shows a single alert.
                Page.RegisterStartupScript("vv", strscript.ToString());
                return;
            }
        }
        else
        {
            try
            {
                result = BusinessObject.UpdateMst_Department(txtdept.Text.ToString().Trim(),txtdeptdesc.Text.ToString().Trim(),Convert.ToInt32( Session["uid"].ToString()), rowId);
            }
            catch (Exception a)
            {
                string strscript = "<script> alert('Message: " + "Please check your input" + "')</script>";
                Page.RegisterStartupScript("vv", strscript.ToString());
                return;
            }
        }
        // Result 1 from the business layer is shown as an existing duplicate record, and result 9
        // is shown as a query failure. Both keep the form open with focus on the name box.
        if (result == 1)
        {
            string strscript = "<script> alert('Message: " + "This Record Alaready Exist" + "')</script>";
            Page.RegisterStartupScript("vv", strscript.ToString());
            txtdept.Focus();
            return;
        }
        if (result == 9)
        {
            string strscript = "<script> alert('Message: " + "Error In Executing Query" + "')</script>";
            Page.RegisterStartupScript("vv", strscript.ToString());
            txtdept.Focus();
            return;
        }
        // Any other result counts as success, and the user is sent back to the department list.
        string successScript = "<script> alert('Message: " + "Your Record Successfully Saved" + "')</script>";
        Page.RegisterStartupScript("vv", successScript.ToString());
        Response.Redirect("DepartmentList.aspx");
    }
    protected void cmdcancel_Click(object sender, EventArgs e)
    {
        // Leaves without saving; anything typed in the form is discarded.
        Response.Redirect("DepartmentList.aspx");
    }
}
