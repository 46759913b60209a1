/*
 * Lists leave types in a grid and lets a user holding right 9 open a blank leave type form or
 * delete checked leave types. On the first request, Page_Load sets the layout class and loads
 * captions from a per-language XML file. It then checks the login, binds the grid through Binddata
 * and runs CheckRights. Postbacks only repeat the login and rights checks before the click
 * handlers run. The delete handler refuses any leave type used by a leave application dated in the
 * current year.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Xml;
public partial class LeaveTypeList : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Marks the response as not cacheable, so each visit reaches the server and runs the login
        // and rights checks again.
        Response.Cache.SetCacheability(HttpCacheability.NoCache);
        if (IsPostBack)
        {
            // The session is checked first because CheckRights reads Session["uid"] and calls
            // ToString on it.
            if (Session["uid"] == null)
            {
                Response.Redirect("Default.aspx");
                return;
            }

            CheckRights();
        }
        if (!IsPostBack)
        {
            // Database.menutype picks a full-width (container-fluid) or fixed-width (container)
            // wrapper; the header class is the same in both branches.
            if (Database.menutype == "H")
            {
                Leavetypelist.Attributes.Add("class", "container-fluid");
                cardheadergreen.Attributes.Add("class", "card-header card-header-warning card-header-green");
            }
            else
            {
                Leavetypelist.Attributes.Add("class", "container");
                cardheadergreen.Attributes.Add("class", "card-header card-header-warning card-header-green");
            }

           

            // Language Specific
            if (Session["language"] != null)
            {
                string language = Session["language"].ToString().Trim();

                // The file name comes from the session value, so a language value of X reads
                // ~/App_Data/X.xml.
                XmlTextReader xmlreader = new XmlTextReader(Server.MapPath("~/App_Data/" + language + ".xml"));
                // With no resolver, the reader does not fetch external DTDs or entities that the
                // file references.
                xmlreader.XmlResolver = null;
                DataSet ds = new DataSet();
                ds.ReadXml(xmlreader);
                xmlreader.Close();

                // Captions come from the first row of the LeaveTypeList table: BtnDel takes
                // cmdadd, BtnCancel takes cmddel and Button1 takes cmdcancel, which matches what
                // each click handler does.
                if (ds.Tables.Count != 0)
                {
                    lblListofLeaveType.Text = ds.Tables["LeaveTypeList"].Rows[0]["lblListofLeaveType"].ToString();
                    BtnDel.Text = ds.Tables["LeaveTypeList"].Rows[0]["cmdadd"].ToString();
                    BtnCancel.Text = ds.Tables["LeaveTypeList"].Rows[0]["cmddel"].ToString();
                    Button1.Text = ds.Tables["LeaveTypeList"].Rows[0]["cmdcancel"].ToString();

                }
            }

            Title = "Realtime-LeaveType List";
            if (Session["uid"] == null)
            {
                Response.Redirect("Default.aspx");
                return;
            }

            Binddata();

            CheckRights();
        }
  
    }

    /// <summary>
    /// Grants access only if the user's per column lists 9 as a comma-terminated entry. Characters
    /// are gathered until a comma, then the collected number is compared and reset. For example,
    /// '3,9,' yields 3 and then 9 and sets hasRight. A number with no comma after it is never
    /// compared.
    /// </summary>
    private void CheckRights()
    {

        System.Data.SqlClient.SqlParameter[] userParams = {
            new System.Data.SqlClient.SqlParameter("@UserId", Session["uid"].ToString().Trim())
        };
        DataTable dtper = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), @"Select * from  Mst_user Where  User_Id=@UserId", userParams);


        string permissionNumber = "";

        int rightId = 9;
        bool hasRight = false;
        if (dtper.Rows.Count > 0)
        {


            string permissions = dtper.Rows[0]["per"].ToString();

            for (int i = 0; i < permissions.Length; i++)
            {

                if (permissions[i].ToString() == ",")
                {

                    if (rightId == Convert.ToInt32(permissionNumber))
                    {
                        hasRight = true;

                    }
                    permissionNumber = "";
                }
                else
                {
                    // Trim turns a space character into an empty string, so '3, 9,' still parses
                    // as 3 and 9.
                    permissionNumber = permissionNumber + permissions[i].ToString().Trim();
                }
            }
            if (hasRight == false)
            {
                Response.Redirect("welcome.aspx");
            }



        }


    }

    /// <summary>
    /// Reads every leave type ordered by code. SQL CASE expressions show WeekOff, Holiday and
    /// IsAccrual as Yes for 1 and as No for any other value, including NULL.
    /// </summary>
    public void Binddata()
    {
        DataTable dt = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), " SELECT [LeaveTypeId],[LTypeCode],[LTypeName],AccrualType,[WeekOff]=CASE [WeekOff] WHEN 1 THEN 'Yes' ELSE 'No' END ,"
            + "  [Holiday] = CASE [Holiday] WHEN 1 THEN 'Yes' ELSE 'No' END,[IsAccrual]= CASE [IsAccrual] WHEN 1 THEN 'Yes' ELSE 'No' END "
            + "  FROM [Mst_LeaveType]  Order by [LTypeCode]  ");
  
        if (dt.Rows.Count > 0)
        {
            Grid1.DataSource = dt;
            Grid1.DataBind();

        }
        else
        {
            // Binding to null with no rows makes the grid render its empty state, whose text is
            // EmptyDataText.
            dt = null;
            Grid1.DataSource = dt;
            Grid1.DataBind();
            Grid1.EmptyDataText = "There is no record";
        }
    }

    protected void BtnDel_Click(object sender, EventArgs e)
    {
        // RowId 0 is passed instead of an existing LeaveTypeId.
        Response.Redirect("LeaveType.aspx?RowId=0");
    }

    /// <summary>
    /// Deletes each checked row's leave type unless it is in use this year. Rows are read from the
    /// grid as it was posted back.
    /// </summary>
    protected void BtnCancel_Click(object sender, EventArgs e)
    {
        foreach (GridViewRow rw in Grid1.Rows)
        {
            CheckBox chk;
            chk = ((CheckBox)rw.FindControl("cbRows"));
            if (chk.Checked)
            {
                // DataKeys holds each row's LeaveTypeId, looked up by the row's index.
                int leaveTypeId = Convert.ToInt32(Grid1.DataKeys[rw.RowIndex].Value);
                // Only applications whose Fromdate falls in the current calendar year block
                // deletion; use in earlier years does not.
                string usageCheckQuery = @" SELECT COUNT(1) AS Cnt FROM Mst_LeaveApplication WHERE LeaveId = @LeaveId
                                   AND YEAR(Fromdate) = YEAR(GETDATE())";
                System.Data.SqlClient.SqlParameter[] usageParams = {
                    new System.Data.SqlClient.SqlParameter("@LeaveId", leaveTypeId)
                };
                DataTable resultTable = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), usageCheckQuery, usageParams);
                int usageCount = 0;
                if (resultTable != null && resultTable.Rows.Count > 0)
                    usageCount = Convert.ToInt32(resultTable.Rows[0]["Cnt"]);

                if (usageCount > 0)
                {
                    // Every refused row reuses the key msg, so only one alert appears however many
                    // rows were skipped.
                    this.Page.RegisterStartupScript("msg", "<script>alert('This leave is already used in current year. Delete not allowed.');</script>");
                    continue;
                }
                int res = TelreVo.BusinessObject.DeleteMst_LeaveType(leaveTypeId, System.Web.HttpContext.Current.Session["con"].ToString());
            }
        }
        // The grid is rebound after the loop so that deleted rows disappear from it.
        Binddata();
    }

    protected void Button1_Click(object sender, EventArgs e)
    {
        Response.Redirect("Welcome.aspx");
    }

    protected void Grid1_SelectedIndexChanged(object sender, EventArgs e)
    {
        Binddata();
    }
    protected DefaultProfile Profile
    {
        get { return ((DefaultProfile)(this.Context.Profile)); }
    }
    protected ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)(this.Context.ApplicationInstance); }
    }
    protected void Grid1_SelectedIndexChanged1(object sender, EventArgs e)
    {

    }
}
