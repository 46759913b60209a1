/*
 * Shows every office-time policy row from Mst_EmpOfficeTime in Grid1, lets the user delete checked
 * rows, and sends them to the edit page or back to the welcome page. On first load, Page_Load sets
 * the container width from Database.menutype and relabels the controls from a per-language XML
 * file. It then sends users with no uid in session to Default.aspx; for everyone else it binds the
 * grid and then runs CheckRights. After a delete, the grid is rebound so it reflects the table
 * again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using TelreVo;
using System.Data.SqlClient;
using System.Xml;
using System.Data;
using System.Web.Security;
using System.Web.UI.HtmlControls;
using System.Net.NetworkInformation;

public partial class EmployeepolicyList : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Marking the response as not cacheable makes back-navigation request the list again
        // instead of showing a stored copy.
        Response.Cache.SetCacheability(HttpCacheability.NoCache);
        if (!this.IsPostBack)
        {
            // A menutype of "H" gives a full-width container, and any other value gives the
            // fixed-width one; both branches set the same header class.
            if (Database.menutype == "H")
            {
                Employeepolicylist.Attributes.Add("class", "container-fluid");
                cardheadergreen.Attributes.Add("class", "card-header card-header-warning card-header-green");
            }
            else
            {
                Employeepolicylist.Attributes.Add("class", "container");
                cardheadergreen.Attributes.Add("class", "card-header card-header-warning card-header-green");
            }
            if (Session["language"] != null)
            {
                // The session language value names the XML file under App_Data, and the first row
                // of its EmployeePolicyList table holds each caption under a column named after
                // the control.
                string xmlPath = Session["language"].ToString().Trim();
                XmlTextReader reader = new XmlTextReader(Server.MapPath("~/App_Data/" + xmlPath + ".xml"));
                DataSet ds = new DataSet();
                ds.ReadXml(reader);
                reader.Close();
                if (ds.Tables.Count != 0)
                {
                    lblListoftimingPoliciesEmployees.Text = ds.Tables["EmployeePolicyList"].Rows[0]["lblListoftimingPoliciesEmployees"].ToString();
                    BtnAdd.Text = ds.Tables["EmployeePolicyList"].Rows[0]["cmdadd"].ToString();
                    BtnDel.Text = ds.Tables["EmployeePolicyList"].Rows[0]["cmddelete"].ToString();
                    Button1.Text = ds.Tables["EmployeePolicyList"].Rows[0]["cmdclose"].ToString();
                    // Headers are replaced by column position 0 to 4, so the grid's column order
                    // must match these XML keys.
                    Grid1.Columns[0].HeaderText = ds.Tables["EmployeePolicyList"].Rows[0]["Grid1.Columns0"].ToString();
                    Grid1.Columns[1].HeaderText = ds.Tables["EmployeePolicyList"].Rows[0]["Grid1.Columns1"].ToString();
                    Grid1.Columns[2].HeaderText = ds.Tables["EmployeePolicyList"].Rows[0]["Grid1.Columns2"].ToString();
                    Grid1.Columns[3].HeaderText = ds.Tables["EmployeePolicyList"].Rows[0]["Grid1.Columns3"].ToString();
                    Grid1.Columns[4].HeaderText = ds.Tables["EmployeePolicyList"].Rows[0]["Grid1.Columns4"].ToString();
                }
            }
                this.Title = "Nortek-Employee-Policy List";
            if (Session["uid"] == null)
            {
                Response.Redirect("Default.aspx");
            }
            else
            {
                // Binding runs before the rights check, so a user without the right still triggers
                // the query before CheckRights redirects them.
                Binddata();
                CheckRights();
            }
        }
    }
    /// <summary>
    /// Reads the user's per column as comma-separated numbers and redirects to welcome.aspx unless
    /// one of them equals 5. Characters build up in idText until a comma, and only then is the
    /// number compared. For example, "2,5,9," yields 2, 5 and 9 and sets hasRight. A number after
    /// the last comma is never compared, so "2,5" grants nothing. If no Mst_user row matches, no
    /// redirect happens.
    /// </summary>
    private void CheckRights()
    {
        DataTable dt;

        dt = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "Select * from  Mst_user Where  User_Id=@UserId",
                 new SqlParameter[] { new SqlParameter("@UserId", Session["uid"].ToString().Trim()) });
        if (dt.Rows.Count > 0)
        {
         

            string idText = "";
            // The right id this page requires.
            int k = 5;
            bool hasRight = false;
            string my_per;
            my_per = dt.Rows[0]["per"].ToString();

            for (int i = 0; i < my_per.Length; i++)
            {
                object character = my_per[i];
                if (character.ToString() == ",")
                {
                    if (k == Convert.ToInt32(idText))
                    {
                        hasRight = true;
                    }
                    idText = "";
                }
                else
                {
                    // Trim drops spaces, so "2, 5," still compares 5 as 5.
                    idText = idText + character.ToString().Trim();
                }
            }
            if (hasRight == false)
            {
                Response.Redirect("welcome.aspx");
            }
        }
    }
    /// <summary>
    /// Loads all policies ordered by name, with the time columns formatted by dbo.FmtTime. The
    /// HalfDayAbsentHour column is filled with text derived from RequiredPunch: 0 is No Punch, 1
    /// Single, 2 Two, 4 Four, and 5 or any other value Multiple Punch.
    /// </summary>
    public void Binddata()
    {
        DataTable dt;
        dt = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(),
                 "  SELECT [OTimePoliceId],[OfficeTimePolicyName],dbo.FmtTime([LateHour]) as [LateHour],dbo.FmtTime([EarlyHour]) as [EarlyHour]," +
                 "  dbo.FmtTime([DayMaxworkHour]) as [DayMaxworkHour],dbo.FmtTime([PresentDuration]) as [PresentDuration]," +
                 "  dbo.FmtTime([HalfDayWorkHour]) as[HalfDayWorkHour],   " +
                 "  [HalfDayAbsentHour]= CASE [RequiredPunch] WHEN 0 THEN 'No Punch' WHEN 1 THEN 'Single Punch'   " +
                 "  WHEN 2 THEN 'Two Punch' WHEN 4 THEN 'Four Punch' WHEN 5 THEN 'Multiple Punch' ELSE 'Multiple Punch' END  " +
                 "  FROM [Mst_EmpOfficeTime]  Order by [OfficeTimePolicyName]  ");
        if (dt.Rows.Count > 0)
        {
            Grid1.DataSource = dt;
            Grid1.DataBind();

        }
        else
        {
            // With no rows the grid is bound to null, so it shows no data rows, and a no-record
            // message is set as its empty text.
            dt = null;
            Grid1.DataSource = dt;
            Grid1.DataBind();
            Grid1.EmptyDataText = "There is no record";
        }
    }
    protected void BtnAdd_Click(object sender, EventArgs e)
    {
        Response.Redirect("EmployeePolicy.aspx?RowId=0");
    }
    /// <summary>
    /// Deletes each row whose cbRows checkbox is checked. The id passed to DeleteMst_EmpOfficeTime
    /// is the grid's data key at that row index, and the returned code is not inspected. Rebinding
    /// afterwards removes the deleted rows from view.
    /// </summary>
    protected void BtnDel_Click(object sender, EventArgs e)
    {
        foreach (GridViewRow gvr in Grid1.Rows)
        {
            if (((CheckBox)gvr.FindControl("cbRows")).Checked)
            {

                int iResult = BusinessObject.DeleteMst_EmpOfficeTime(Convert.ToInt32(Grid1.DataKeys[gvr.RowIndex].Value));
            }
        }

        Binddata();
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        Response.Redirect("Welcome.aspx");
    }
    protected void Grid1_SelectedIndexChanged(object sender, EventArgs e)
    {

    }
    protected void Grid1_SelectedIndexChanged1(object sender, EventArgs e)
    {

    }
}
