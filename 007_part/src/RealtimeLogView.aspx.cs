/*
 * Shows the machine punch records logged since this session first opened the page, in a grid with
 * a photo panel beside it. Session holds the connection string ("con"), the start time
 * ("run_time") and the grid page ("PageIndex"), while ViewState holds the sort. Page_Load, the
 * paging and sorting handlers and Timer_Watch all rebuild the grid through BindGridView.
 * BindGridView turns each row with a stored photo into a link that reloads this page with
 * log_image and its details in the query, and Page_Load then shows that photo.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.IO;
using System.Web.UI.WebControls.Expressions;
using System.Web.SessionState;

public partial class RealtimeLogView : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    private string mDevId;
    public static int OLdRecord;    
    protected void Page_Load(object sender, EventArgs e)
    {
        // The first request starts from "Dateime1 Desc" and later requests keep the chosen sort.
        // gvLog_Sorting expects the "column direction" form, split on a single space.
        if (ViewState["SortExpression"] == null)
            ViewState["SortExpression"] = "Dateime1 Desc";

        // A photo link from the grid reloads this page with these query values. BindGridView runs
        // afterwards and leaves the chosen photo and labels in place.
        if (Request["log_image"] != null)
        {            
            // Request checks the query string, the form, cookies and server variables in that
            // order. The link built in BindGridView always sends Att, UserID, DeviceName and
            // SerialNo along with log_image.
            UserPhoto.ImageUrl = Request["log_image"].ToString();

            LblDatetime.Text = HttpUtility.HtmlEncode(Request["Att"].ToString());
            LblEnrollID.Text = HttpUtility.HtmlEncode(Request["UserID"].ToString());
            LblDeviceName.Text = HttpUtility.HtmlEncode(Request["DeviceName"].ToString());
            LblSerialNo.Text = HttpUtility.HtmlEncode(Request["SerialNo"].ToString());
        }
        // Convert.ToInt32 turns a missing session value into 0, so the first visit shows the first
        // page. Keeping the index in Session lets it survive the rebind that every Page_Load does.
        gvLog.PageIndex = Convert.ToInt32(Session["PageIndex"]);
        BindGridView();
        if (!IsPostBack)
        {
            // The start time is only set when it is missing or empty. Later rebinds therefore keep
            // every punch since the first view, and the list grows.
            if (Session["run_time"] == null)
                Session["run_time"] = DateTime.Now;
            if (Session["run_time"].ToString() == "")
                Session["run_time"] = DateTime.Now;            
        }
    }

    private void BindGridView()
    {
        // Touching the session connection string throws when it is absent. Response.Redirect with
        // one argument then ends the request, so the query below never runs without it.
        try
        {
            HttpContext.Current.Session["con"].ToString();
        }
        catch (Exception err)
        {
            Response.Redirect("default.aspx");
        }
        if (Session["run_time"] == null)
            Session["run_time"] = DateTime.Now;
        if (Session["run_time"].ToString().Trim() == "")
            Session["run_time"] = DateTime.Now;

        if (Session["run_time"] != null && Session["run_time"].ToString() != "")
        {
            try
            {
                // The start time is written as month abbreviation, two-digit day, year and 24-hour
                // time. The empty log_image column gives the photo loop a place to write each
                // row's link.
                string query = "select Tran_MachineRawPunchId,  CardNo,PunchDatetime,DeviceIp_SRNo as DeviceSrno ,Dateime1,'' as  log_image,Machinetype,In_out,Pwd as DeviceName from  Tran_MachineRawPunch t ,mst_machineType1 e where t.DeviceIp_SRNo = e.MachineIp   and Dateime1 >= '" + DateTime.Parse(Session["run_time"].ToString()).ToString("MMM dd yyyy HH:mm:ss") + "'  order by   Dateime1 desc";

                DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), query);
                DataView dv = dt.DefaultView;

                // Only the view is sorted, so dt.Rows keeps the query's newest-first order. The
                // sort expression must name a column of this result.
                dv.Sort = ViewState["SortExpression"].ToString();

                System.Data.SqlClient.SqlConnectionStringBuilder builder = new System.Data.SqlClient.SqlConnectionStringBuilder(HttpContext.Current.Session["con"].ToString());
                // The database name picks the photo folder, so each database has its own set of
                // punch photos.
                string DbName = builder.InitialCatalog;


                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    try
                    {
                        string photoPath = "~/AttendancePhoto/" + DbName + "/" + dt.Rows[i]["Tran_MachineRawPunchid"].ToString().Trim() + ".Jpg";
                        // A photo is a file named after the punch id with a .Jpg extension, stored
                        // in that database's folder.
                        if (File.Exists(Server.MapPath("~/AttendancePhoto/" + DbName + "/" + dt.Rows[i]["Tran_MachineRawPunchid"].ToString() + ".Jpg")))
                        {
                            // Each query value is URL-encoded first. The whole URL is then
                            // attribute-encoded so that it can sit inside the href quotes.
                            dt.Rows[i]["log_image"] = "<a href = \"" + HttpUtility.HtmlAttributeEncode("RealtimeLogView.aspx?log_image=" + HttpUtility.UrlEncode(photoPath) + "&Att=" + HttpUtility.UrlEncode(dt.Rows[i]["Punchdatetime"].ToString())
                                  + "&UserID=" + HttpUtility.UrlEncode(dt.Rows[i]["Cardno"].ToString()) + "&DeviceName=" + HttpUtility.UrlEncode(dt.Rows[i]["DeviceName"].ToString()) + "&SerialNo=" + HttpUtility.UrlEncode(dt.Rows[i]["DeviceSrno"].ToString())) + "\">View</" + "a>";
                            // Row 0 is the newest punch by the query order, not by the view's
                            // sort. It only fills the panel when that punch has a photo and no
                            // photo link was chosen.
                            if (i == 0 && Request["log_image"] == null)
                            {
                                UserPhoto.ImageUrl = photoPath;
                                LblEnrollID.Text = HttpUtility.HtmlEncode(dt.Rows[0]["CardNo"].ToString());
                                LblDatetime.Text = HttpUtility.HtmlEncode(dt.Rows[0]["PunchDatetime"].ToString());
                                LblSerialNo.Text = HttpUtility.HtmlEncode(dt.Rows[0]["DeviceSrno"].ToString());
                                LblDeviceName.Text = HttpUtility.HtmlEncode(dt.Rows[0]["DeviceName"].ToString());
                            }
                        }
                        else
                        {
                            // If a row throws here, the catch leaves its log_image as the empty
                            // string from the query, and the loop moves on to the next row.
                            dt.Rows[i]["log_image"] = "";
                        }
                    }
                    catch (Exception)
                    {

                    }
                }
                gvLog.DataSource = dv;
                gvLog.DataBind();
                // The count covers every row the query returned, not only the rows on the current
                // grid page.
                StatusTxt.Text = "(Total Count:" + dt.Rows.Count + "&nbsp;Time :" + DateTime.Now.ToString("HH:mm:ss tt") + ")";
            }
            catch (Exception e1)
            {
                // On failure the full exception text replaces the status line, and the grid keeps
                // whatever it was last bound to.
                StatusTxt.Text = e1.ToString();
            }
        }
    }

    protected void gvLog_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        gvLog.PageIndex = e.NewPageIndex;
        // The index is also saved to Session because Page_Load binds with the session value before
        // this handler runs.
        Session["PageIndex"] = e.NewPageIndex;
        BindGridView();      
    }

    protected void gvLog_Sorting(object sender, GridViewSortEventArgs e)
    {
        string[] sortExp = ViewState["SortExpression"].ToString().Split(' ');

        // Clicking a new column sorts it ascending. Clicking the same column again flips the
        // direction. For example, from "Dateime1 Desc" a click on Dateime1 gives "Dateime1 ASC",
        // because "Desc" does not equal "ASC" (the match is case-sensitive).
        if (sortExp[0] == e.SortExpression)
        {
            if (sortExp[1] == "ASC")
                ViewState["SortExpression"] = e.SortExpression + " DESC";
            else
                ViewState["SortExpression"] = e.SortExpression + " ASC";
        }
        else
            ViewState["SortExpression"] = e.SortExpression + " ASC";

        BindGridView();
    }
    protected void goback_Click(object sender, EventArgs e)
    {
        Response.Redirect("welcome.aspx");
    }

    protected void Timer_Watch(object sender, EventArgs e)
    {
        // Each tick re-runs the full query from the session start time.
        BindGridView();
    }

    protected void btnadd_Click(object sender, EventArgs e)
    {
    }
    protected void btnadd0_Click(object sender, EventArgs e)
    {
    }
    protected void Button2_Click(object sender, EventArgs e)
    {
        Response.Redirect("StaffLogReportWithPhoto.aspx");
    }
       
    protected void Button3_Click(object sender, EventArgs e)
    {
        Response.Redirect("welcome.aspx");
    }
    /// <summary>
    /// This handler does the same as Button3_Click, and Button2_Click1 matches Button2_Click.
    /// </summary>
    protected void Button3_Click1(object sender, EventArgs e)
    {
        Response.Redirect("welcome.aspx");
    }
    protected void Button2_Click1(object sender, EventArgs e)
    {
        Response.Redirect("StaffLogReportWithPhoto.aspx");
    }
    protected void Clear(object sender, EventArgs e)
    {

        // Without a following DataBind call, the grid rows that are already rendered stay as they
        // are.
        gvLog.DataSource = null;
    }

}
