/*
 * Lets a signed-in user pick a cloud price tier and see a charge prorated to the months left on
 * their subscription. The chosen amount and an "upgradeAccount" flag go into session before the
 * user is sent to the payment page. The same page lists employees in a grid, with a search, a
 * select-all toggle and a bulk delete guarded by a rights check. Page_Load fills the tier dropdown
 * and the grid on first load only. users_SelectedIndexChanged must run before Button1_Click,
 * because it writes the label and the session amount that the button forwards. State is shared
 * through session keys and static Database fields such as menutype, tax and _WF_APPLICATION.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlTypes;
     

public partial class AccountUpgradeMessage : System.Web.UI.Page
{


    protected void Page_Load(object sender, EventArgs e)
    {

        // This runs on every request, postbacks included, so Button2 stays hidden whenever
        // devicemodel is 3.
        if (WebSocketLoader.devicemodel == 3)
        {
        
            Button2.Visible = false;
          

        }


        if (!IsPostBack)        {
            try
            {
                // Get Support NO from configuration
                Lblsupportno.Text = System.Configuration.ConfigurationManager.ConnectionStrings["showing_fo_Price_Renew_Section"].ConnectionString;
            }
            catch (Exception ex)
            {

            }
            // This resets the flag on each fresh visit; only Button1_Click sets it to "Yes".
            Session["upgradeAccount"] = "No";
            if (Session["uid"] == null)
            {
                Response.Redirect("Default.aspx");
                return;
            }

            if (Database.menutype == "H")
            {
                branchlist.Attributes.Add("class", "container-fluid");
            }
            else
            {
                branchlist.Attributes.Add("class", "container");
            }

            try
            {

                try
                {
                    // If the tax entry is missing or is not a valid decimal, tax falls back to 0
                    // rather than stopping the load.
                    Database.tax = decimal.Parse(System.Configuration.ConfigurationManager.ConnectionStrings["tax"].ConnectionString);
                   
                }
                catch (Exception ex)
                {
                    Database.tax = 0;
                }

                Session["LblUsercountt"] = "";
                Session["LblAmountValue"] = "";
                Database._WF_APPLICATION = System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;               
                Database._WF_APPLICATION = System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;               

                // The union adds a placeholder row with id 0. It sorts ahead of any tier with a
                // positive total_user, and Button1_Click rejects it.
                DataTable dtnew = Database.ExecuteTextDataTable(Database._WF_APPLICATION, " select  0 as id ,'---Select---' as User_Des,0 as total_user  union all " +
                   " select id,User_Des,total_user from Mst_CloudPrice order by  total_user  ");

                DropDownList12.DataSource = dtnew;
                DropDownList12.DataValueField = "id";
                DropDownList12.DataTextField = "User_Des";
                DropDownList12.DataBind();

            }
            catch (Exception ex)
            {
            }


            // The grid is bound only on first load. Later rebinds come from
            // Grid1_PageIndexChanging.
            Binddata();

        }
    }

    protected void Button1_Click(object sender, EventArgs e)
    {
        if (Session["DbName"] == null)
        {
            Session["DbName"] = "realtime";
        }

        // A value of "0" is the placeholder row, so no tier has been chosen.
        if (DropDownList12.SelectedValue == "0")
        {
            string dash = "<script> alert('Message: Please select Price user first!')</script>";
            this.Page.RegisterStartupScript("vv", dash.ToString());
            return;
        }

        // The amount comes from the label that users_SelectedIndexChanged filled. If no tier
        // change has fired, this is whatever the label held.
        Session["LblAmountValue"] = lblamounts.Text.Trim();
        string amntss = Session["LblAmountValue"].ToString();
        Session["LblAmountValue"] = amntss;

        // The payment page is sent to with this flag set, alongside the amount stored in session.
        Session["upgradeAccount"] = "Yes";
        Response.Redirect("RssPayment.aspx?Tranid=1");
    }
    protected void users_SelectedIndexChanged(object sender, EventArgs e)
    {
        // The selected value goes through int.Parse, so only a number is placed in the SQL text.
        DataTable dtnew = Database.ExecuteTextDataTable(Database._WF_APPLICATION, "   select *  from Mst_CloudPrice where id=" + int.Parse(DropDownList12.SelectedValue.ToString()) + " ");
        // These defaults mean a full year, 12 months over 365 days. They are used when the account
        // row is not found.
        double temp=12;
        double subsdays=365;
        if (dtnew.Rows.Count > 0)
        {

            string Usedomain = "";
            try
            {
                // The tenant is identified by the Initial Catalog of the session connection
                // string. It is matched against User_Info.Domain.
                SqlConnectionStringBuilder cnnb = new SqlConnectionStringBuilder(System.Web.HttpContext.Current.Session["con"].ToString());
                Usedomain = cnnb.InitialCatalog;
                DataTable dt12 = Database.ExecuteTextDataTable(Database._WF_APPLICATION, "Select CompanyEMail,companyPhone,paymentmode, DATEDIFF(day, On_Date ,getdate()) AS DiffDate  ,On_Date  as OnDate,Account_type,convert(char(10),createDate,101) as CreateDate,users,freesub_month from User_Info where  Domain='" + Usedomain + "'  ");
                if (dt12.Rows.Count > 0)
                {
                    int dfdate = int.Parse(dt12.Rows[0]["DiffDate"].ToString().Trim());
                    // Remaining days are free months times 30.41, minus the days since On_Date.
                    // For example, 12 months and 100 elapsed days give 364.92 - 100 = 264.92.
                    double leftdays = (int.Parse(dt12.Rows[0]["freesub_month"].ToString().Trim()) * (30.41) - dfdate);
                    subsdays = leftdays;
                    // Continuing the example, 264.92 / 30.416 = 8.71, which rounds to 9 months. At
                    // 31 days or fewer, including a negative value for a lapsed term, one month is
                    // charged.
                    if (subsdays > 31)
                    {
                        temp = Math.Round(subsdays / 30.416);
                    }
                    else
                    {
                        temp = 1;
                    }
                    if (leftdays == 365)
                    {
                        temp = 12;
                    }


                }
                else
                {
                    temp = 12;
                }
            }
            catch (Exception ex)
            {
                // Any failure here sends the user to Default.aspx, including a missing session
                // connection string or a non-numeric DiffDate or freesub_month.
                Response.Redirect("Default.aspx");
            }
            Session["LblUsercountt"] = dtnew.Rows[0]["Total_User"].ToString();
            double amnt = int.Parse(dtnew.Rows[0]["Amount"].ToString());

            // The yearly tier amount is turned into a monthly rate and multiplied by the months
            // left. For example, 12000 / 12 × 9 = 9000.
            amnt = amnt / 12;
            amnt = amnt * temp;
            amnt = Math.Round(amnt);

            lblamounts.Text = amnt.ToString();

            // Only the currency prefix of the description changes with devicemodel; the amount is
            // the same.
            if (WebSocketLoader.devicemodel == 3)
            {
                textLbl.Text ="Total PKR. " + amnt.ToString() + " - Payment of Cloud Atendnace Software";
            }
            else
            {

                textLbl.Text = "Inr. " + amnt.ToString() + " - Payment of Cloud Atendnace Software";
            }
            // Storing the amount here as well means a later Button1_Click sees it even though it
            // re-reads the label.
            Session["LblAmountValue"] = amnt.ToString();
        }
    }
    protected void ImageButton1_Click(object sender, ImageClickEventArgs e)
    {

        Response.Redirect("NewPrice.aspx");

    }
    protected void LinkButton1_Click(object sender, EventArgs e)
    {
        Response.Redirect("NewPrice.aspx");
    }
    protected void Grid1_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        Grid1.PageIndex = e.NewPageIndex;

        Binddata();

    }

    /// <summary>
    /// Fills Grid1 and Label1 in one of two modes: a name search taken from the "searchemp" query
    /// string, or a list of active employees.
    /// </summary>
    public void Binddata()
    {

        string strworkingbranch = "";

        // Branch_per holds a comma-separated list of branch ids that is pasted into an IN clause.
        // An empty or missing value becomes "0".
        if (Session["Branch_per"] != null)
        {
            strworkingbranch = Session["Branch_per"].ToString();

            if (strworkingbranch.Length == 0)
            {
                strworkingbranch = "0";
            }

        }
        else
        {
            Session["Branch_per"] = "0";
            strworkingbranch = "0";
        }

        string txtserch = "";
        if (Request.QueryString["searchemp"] != null)
        {
            // Single quotes are doubled so the search text stays inside its SQL string literal.
            txtserch = Request.QueryString["searchemp"].ToString().Replace("'", "''");
            // In search mode, inactive employees are included, and the early return skips the
            // active-only listing.
            string strquery = "SELECT [EmpId],[EmpName] as   EmpName ,[Cardno],[EmpCode],[Dept_Name],[Desig_Name],pwd  as [DateofJoin],d.Branch_Name as Branch"
          + " FROM dbo.mst_employee a,dbo.[mst_DEpartment] b, dbo.[mst_designation] c,dbo.mst_branch d   "
          + " where a.[DeptId]=b.[DeptId] and a.branchId=d.branchId and a.DesigId=c.DesigId and a.branchId in(" + strworkingbranch + ") " +
          " and empname like '%" + txtserch + "%' "
          + " Order by Branch_NAme,Empcode ";
            DataTable dt = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), strquery);
            if (dt.Rows.Count > 0)
            {

                Grid1.DataSource = dt;
                Grid1.DataBind();
                Label1.Text =" Total Employee :" + (dt.Rows.Count).ToString() + "       ";
            }
            else
            {
                dt = null;
                Grid1.DataSource = dt;
                Grid1.DataBind();
                Grid1.EmptyDataText = "There is no record";
                Label1.Text = "   Total Employee : 0       ";
            }

            return;
        }

        // This query has no branch filter. The "Total Employee" count therefore covers active
        // employees in every branch, while the grid shows only permitted branches.
        string strqueryUser = "SELECT [EmpId],[EmpName], FatherName ,[Cardno],[EmpCode],[Dept_Name],[Desig_Name],pwd  as [DateofJoin],d.Branch_Name as Branch"
  + " FROM dbo.mst_employee a,dbo.[mst_DEpartment] b, dbo.[mst_designation] c,dbo.mst_branch d   "
  + " where a.[DeptId]=b.[DeptId] and a.branchId=d.branchId and a.DesigId=c.DesigId   and a.active=1 "
  + "  Order by Branch_NAme,Empcode ";

       
        DataTable dtUser = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), strqueryUser);
        Label1.Text =" Total Employee :" + (dtUser.Rows.Count).ToString() + "       ";
        string branchEmployeeQuery = "SELECT [EmpId],[EmpName], FatherName ,[Cardno],[EmpCode],[Dept_Name],[Desig_Name],pwd  as [DateofJoin],d.Branch_Name as Branch"
   + " FROM dbo.mst_employee a,dbo.[mst_DEpartment] b, dbo.[mst_designation] c,dbo.mst_branch d   "
   + " where a.[DeptId]=b.[DeptId] and a.branchId=d.branchId and a.DesigId=c.DesigId and a.branchId in(" + strworkingbranch + ")"
   + "  and  a.active=1" +
   " Order by Branch_NAme,Empcode ";


        DataTable branchEmployees = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), branchEmployeeQuery);

        if (branchEmployees.Rows.Count > 0)
        {

            Grid1.DataSource = branchEmployees;
            Grid1.DataBind();
        }
        else
        {
            branchEmployees = null;
            Grid1.DataSource = branchEmployees;
            Grid1.DataBind();
            Grid1.EmptyDataText = "There is no record";


        }
    }
    /// <summary>
    /// Reads the user's "per" column as comma-separated page ids and redirects to default.aspx
    /// unless id 8 is among them.
    /// </summary>
    private void CheckRights()
    {
        DataTable dt = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "Select * from  Mst_user Where  User_Id=" + Session["uid"].ToString().Trim() + "");

        if (dt.Rows.Count > 0)
        {

            string currentId = "";
            int pageId = 8;
            bool IsRightExist = false;

            string menuitemid = dt.Rows[0]["per"].ToString();

            // An id is compared only when a comma follows it. In "3,8," the 8 matches, but in
            // "3,8" it is never checked.
            for (int i = 0; i < menuitemid.Length; i++)
            {
                object ch = menuitemid[i];

                if (ch.ToString() == ",")
                {
                    if (pageId == Convert.ToInt32(currentId))
                    {
                        IsRightExist = true;
                    }

                    currentId = "";
                }
                else
                {
                    currentId = currentId + ch.ToString().Trim();
                }
            }


            // If no Mst_user row exists, the method returns without redirecting.
            if (IsRightExist == false)
            {
                Response.Redirect("default.aspx");

            }

        }
    }

    protected void Grid1_DataBound(object sender, EventArgs e)
    {
    }

    protected void CheckBox1_CheckedChanged(object sender, EventArgs e)
    {

        try
        {
            // Only data rows are touched. Any exception, such as a missing "cbRows" control, is
            // swallowed, so the toggle does nothing.
            foreach (GridViewRow dr in Grid1.Rows)
            {
                if (dr.RowType == DataControlRowType.DataRow)
                {
                    CheckBox chk1 = (CheckBox)dr.FindControl("cbRows");
                    if (CheckBox1.Checked == true)
                    {
                        chk1.Checked = true;
                    }
                    else
                    {
                        chk1.Checked = false;
                    }
                }
            }
        }
        catch { }
    }

    protected void BtnDel_Click(object sender, EventArgs e)
    {
        // If the rights check fails, it redirects before any row is deleted.
        CheckRights();
        foreach (GridViewRow row in Grid1.Rows)
        {
            CheckBox chkRow = (row.Cells[0].FindControl("cbRows") as CheckBox);
            if (chkRow.Checked)
            {

                // The employee id comes from the grid's DataKeys for that row, not from a visible
                // cell.
                int empId = Convert.ToInt32(Grid1.DataKeys[row.RowIndex].Value);
                // Salary details are deleted before the employee record.
                TelreVo.BusinessObject.DeleteMst_SalaryDetail(Convert.ToDecimal(empId));
                int ext = TelreVo.BusinessObject.Deletemst_employee(Convert.ToDecimal(empId));

                // Attendance rows are removed only when Deletemst_employee returns 0.
                if (ext == 0)
                {
                    Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), ("Delete from tran_Attendance Where empid=" + empId + ""));
                }
            }

        }

        Response.Redirect("welcome.aspx");
    }
}
