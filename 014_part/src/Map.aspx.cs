/*
 * Shows geotagged manual punches: each marker query returns image, date, time, name, latitude,
 * longitude and description, and the same result feeds both repeaters. The first load restores the
 * date boxes from session, loads the markers and fills the employee list with everyone in the
 * session's branches who punched in the range. Changing the employee and Show Report rerun the
 * query for all employees (value 0) or for one empid. Button1 accepts a single employee only. Both
 * buttons save the date back to session. GetData runs every query with parameters against the
 * connection string held in session.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Data;

public partial class Map : System.Web.UI.Page
{
    protected global::System.Web.UI.WebControls.Repeater rptMarkers;
    protected global::System.Web.UI.WebControls.Repeater rptMarkers12;
    protected global::System.Web.UI.WebControls.Label lblReportDate;
    protected global::System.Web.UI.WebControls.CheckBox chknewwindow;
    protected global::Heidarpour.WebControlUI.DatePicker txtdate1;
    protected global::System.Web.UI.WebControls.Panel Panel53;
    protected global::System.Web.UI.WebControls.TextBox txtdate;
    protected global::AjaxControlToolkit.CalendarExtender cal1;
    protected global::System.Web.UI.WebControls.Label Label1;
    protected global::System.Web.UI.WebControls.TextBox txttodate;
    protected global::AjaxControlToolkit.CalendarExtender CalendarExtender1;
    protected global::System.Web.UI.WebControls.DropDownList cbodeptname;
    protected global::System.Web.UI.WebControls.Button cmdShowReport;
    protected global::System.Web.UI.WebControls.Button Button1;
    protected global::System.Web.UI.WebControls.Button Button2;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden GFG;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden Hidden1;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl map123;

    protected void Page_Load(object sender, EventArgs e)
    {
        // This block runs on every request, postbacks included, so the layout class is set each
        // time.
        if (Database.menutype == "H")
        {
            map123.Attributes.Add("class", "container-fluid");

        }
        else
        {
            map123.Attributes.Add("class", "container");
        }
        if (!IsPostBack)
        {
              // Hidden1 starts at 0. Button1 sets it to 1, and Show Report sets it back to 0.
              Hidden1.Value = "0";
            try
            {
             
                // A missing rptfrdt or rpttodt makes ToString throw. The outer catch then leaves
                // the page with empty boxes, no markers and no employee list.
                txtdate.Text = Session["rptfrdt"].ToString();
                txttodate.Text = Session["rpttodt"].ToString();
               
              
                try
                {

                    // txtdate holds text in dd/MM/yyyy order. Characters 6-9, 3-4 and 0-1 rebuild
                    // it as yyyyMMdd, the same form as style 112 in the query's BETWEEN. Text
                    // shorter than 10 characters throws ArgumentOutOfRangeException.
                    string fromdate = txtdate.Text.Substring(6, 4) + txtdate.Text.Substring(3, 2) + txtdate.Text.Substring(0, 2);
                    string todate = txtdate.Text.Substring(6, 4) + txtdate.Text.Substring(3, 2) + txtdate.Text.Substring(0, 2);
                     string currpath = "https://photos.example/";
                     // Returns only punches whose employee is listed in temp_empid and whose card
                     // number matches, and only when both lan and long are present. ImageData is
                     // the fixed base text followed by imagepath with its leading ~/ removed.
                     string sql = "select  '" + currpath + "'  + replace(l.imagepath,'~/','')  as ImageData,convert(char(10), punchdatetime,103) as date1,convert(char(5), punchdatetime,108) as time1, Empname as Name,lan as  Latitude,long as Longitude ,location as Description   from Tran_ManualPunch_loc l  cross apply (select ImageData as '*' for xml path('')) T (baze64), mst_employee e,temp_empid s  where  e.empid=s.empid and  convert(char(10), punchdatetime,112) between @fromdate and  @todate and e.cardno=l.cardno    and  lan is not NULL and long is not NULL ";
                    // Both repeaters are bound to the same table, so they always show the same
                    // markers.
                    DataTable markers = GetData(sql, new SqlParameter("@fromdate", fromdate), new SqlParameter("@todate", todate));
                    rptMarkers.DataSource = markers;
                    rptMarkers.DataBind();
                    rptMarkers12.DataSource = markers;
                    rptMarkers12.DataBind();
                   
                   
                   
                    
                }
                catch (Exception ex)
                {
                    // Any failure while loading markers sends the user to default.aspx. The
                    // redirect ends the request, so the employee list below is not filled.
                    Response.Redirect("default.aspx");
                }

                // Branch_per, a comma-separated id list, goes straight into the IN clause.
                string branchIds = Session["Branch_per"].ToString();
                string fromdate1 = txtdate.Text.Substring(6, 4) + txtdate.Text.Substring(3, 2) + txtdate.Text.Substring(0, 2);
                string todate1 = txtdate.Text.Substring(6, 4) + txtdate.Text.Substring(3, 2) + txtdate.Text.Substring(0, 2);
                // The union puts a "Select All" entry with value 0 in the list, which the handlers
                // below read as all employees. Ordering by empid puts it first as long as every
                // real empid is above 0. Real entries show name/code.
                string employeeSql = " Select 0 as empid, 'Select All' as empname union all  SELECT empid, empname+'/'+empcode as empname from  mst_employee where  BranchId in(" + branchIds + ")  and  cardno in(select distinct cardno from Tran_ManualPunch_loc where convert(char(10), punchdatetime, 112) between @fromdate and  @todate) Order by  empid";
                DataTable dt = GetData(employeeSql, new SqlParameter("@fromdate", fromdate1), new SqlParameter("@todate", todate1));
                cbodeptname.DataSource = dt;
                cbodeptname.DataTextField = "empname";
                cbodeptname.DataValueField = "empid";           
                cbodeptname.DataBind();

              

            }
            catch (Exception ex)
            {
            }
        }
    }
    private DataTable GetData(string query, params SqlParameter[] parameters)
    {

        // The connection string is read from session on each call, so a missing con throws before
        // any query runs.
        string connstr = HttpContext.Current.Session["con"].ToString();
        SqlCommand cmd = new SqlCommand(query);
        cmd.Parameters.AddRange(parameters);
        using (SqlConnection con = new SqlConnection(connstr))
        {
            using (SqlDataAdapter sda = new SqlDataAdapter())
            {
                cmd.Connection = con;
                sda.SelectCommand = cmd;
                using (DataTable dt = new DataTable())
                {
                    // Fill opens the closed connection and closes it again after reading. The
                    // using blocks release the connection and adapter when the method returns.
                    sda.Fill(dt);
                    return dt;
                }
            }
        }
    }
    protected void cbodeptname_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Errors in this handler are swallowed, which leaves the previous markers on the page.
        try
        {
           
            string fromdate = txtdate.Text.Substring(6, 4) + txtdate.Text.Substring(3, 2) + txtdate.Text.Substring(0, 2);
            string todate = txtdate.Text.Substring(6, 4) + txtdate.Text.Substring(3, 2) + txtdate.Text.Substring(0, 2);
            DataTable dt;
            string currpath = "https://photos.example/";
            string sql = "select '" + currpath + "'  + replace(l.imagepath,'~/','')  as ImageData,convert(char(10), punchdatetime,103) as date1,convert(char(5), punchdatetime,108) as time1, Empname as Name,lan as  Latitude,long as Longitude ,location as Description   from Tran_ManualPunch_loc l  cross apply (select ImageData as '*' for xml path('')) T (baze64), mst_employee e,temp_empid s  where  e.empid=s.empid and  convert(char(10), punchdatetime,112) between @fromdate and  @todate and e.cardno=l.cardno     and  lan is not NULL and long is not NULL ";
            
            // Value 0 is the "Select All" entry and queries every listed employee. Any other value
            // adds e.empid = @empid to the same query.
            if (cbodeptname.SelectedValue.ToString().Trim() == "0")
            {
                dt = GetData(sql, new SqlParameter("@fromdate", fromdate), new SqlParameter("@todate", todate));
            }
            else
            {
                 sql = "select '" + currpath + "'  + replace(l.imagepath,'~/','')  as ImageData,convert(char(10), punchdatetime,103) as date1,convert(char(5), punchdatetime,108) as time1, Empname as Name,lan as  Latitude,long as Longitude ,location as Description   from Tran_ManualPunch_loc l  cross apply (select ImageData as '*' for xml path('')) T (baze64), mst_employee e,temp_empid s  where  e.empid=s.empid and  convert(char(10), punchdatetime,112) between @fromdate and  @todate and e.cardno=l.cardno    and e.empid=@empid and  lan is not NULL and long is not NULL ";
                dt = GetData(sql, new SqlParameter("@fromdate", fromdate), new SqlParameter("@todate", todate), new SqlParameter("@empid", cbodeptname.SelectedValue.ToString()));
                
            }

         
            rptMarkers.DataSource = dt;
            rptMarkers.DataBind();
            rptMarkers12.DataSource = dt;
            rptMarkers12.DataBind();
            // An empty result still rebinds both repeaters, which clears the old markers, and then
            // registers an alert script under the key vv.
            if (dt.Rows.Count <= 0)
            {
                string prompt = @"<script> alert('Message:  No Data Found')</script>";
                this.Page.RegisterStartupScript("vv", prompt.ToString());
            }
          


        }
        catch (Exception ex)
        {
        }
    }
    protected void cmdShowReport_Click(object sender, EventArgs e)
    {
        Hidden1.Value = "0";
        string fromdate = txtdate.Text.Substring(6, 4) + txtdate.Text.Substring(3, 2) + txtdate.Text.Substring(0, 2);
        string todate = (txtdate.Text.Substring(6, 4) + txtdate.Text.Substring(3, 2) + txtdate.Text.Substring(0, 2));
        try
        {
            
            // Saving the date text lets the next first load restore the same date into both boxes.
            Session["rptfrdt"] = txtdate.Text;
            Session["rpttodt"] = txtdate.Text;
            string currpath = "https://photos.example/";
            string sql = "select '" + currpath + "'  + replace(l.imagepath,'~/','')  as ImageData,convert(char(10), punchdatetime,103) as date1,convert(char(5), punchdatetime,108) as time1, Empname as Name,lan as  Latitude,long as Longitude ,location as Description   from Tran_ManualPunch_loc l  cross apply (select ImageData as '*' for xml path('')) T (baze64), mst_employee e,temp_empid s  where  e.empid=s.empid and  convert(char(10), punchdatetime,112) between @fromdate and  @todate and e.cardno=l.cardno     and  lan is not NULL and long is not NULL ";
            DataTable dt = null;
            if (cbodeptname.SelectedValue.ToString().Trim() == "0")
            {
                dt = GetData(sql, new SqlParameter("@fromdate", fromdate), new SqlParameter("@todate", todate));
            }
            else
            {
                 sql = "select '" + currpath + "'  + replace(l.imagepath,'~/','')  as ImageData,convert(char(10), punchdatetime,103) as date1,convert(char(5), punchdatetime,108) as time1, Empname as Name,lan as  Latitude,long as Longitude ,location as Description   from Tran_ManualPunch_loc l  cross apply (select ImageData as '*' for xml path('')) T (baze64), mst_employee e,temp_empid s  where  e.empid=s.empid and  convert(char(10), punchdatetime,112) between @fromdate and  @todate and e.cardno=l.cardno    and e.empid=@empid and  lan is not NULL and long is not NULL ";
               
                 // For a single employee, the selected value is passed as @empid and is not placed
                 // in the SQL text.
                 dt = GetData(sql, new SqlParameter("@fromdate", fromdate), new SqlParameter("@todate", todate), new SqlParameter("@empid", cbodeptname.SelectedValue.ToString()));
              
            }
           
            rptMarkers.DataSource = dt;
            rptMarkers.DataBind();
            rptMarkers12.DataSource = dt;
            rptMarkers12.DataBind();
            if (dt.Rows.Count <= 0)
            {
                string prompt = @"<script> alert('Message:  No Data Found')</script>";
                this.Page.RegisterStartupScript("vv", prompt.ToString());
            }
            
        }
        catch (Exception ex)
        {
            // Any failure in this block, including an empty employee list that makes SelectedValue
            // unusable, sends the user to default.aspx.
            Response.Redirect("default.aspx");
        }
    }

   

    protected void Button1_Click(object sender, EventArgs e)
    {
        // Setting Hidden1 to 1 tells this button's results apart from Show Report's, which sets it
        // to 0.
        Hidden1.Value = "1";
        string fromdate = txtdate.Text.Substring(6, 4) + txtdate.Text.Substring(3, 2) + txtdate.Text.Substring(0, 2);
        string todate = (txtdate.Text.Substring(6, 4) + txtdate.Text.Substring(3, 2) + txtdate.Text.Substring(0, 2));
        try
        {
            Session["rptfrdt"] = txtdate.Text;
            Session["rptfrdt"] = txtdate.Text;
            string currpath = "https://photos.example/";
            DataTable dt = null;
            // "Select All" is refused here: the alert is registered and the method returns without
            // rebinding, so the previous markers stay on the page.
            if (cbodeptname.SelectedValue.ToString().Trim() == "0")
            {
                string prompt = @"<script> alert('Message: Sorry you cant get all Employee Route Map')</script>";
                this.Page.RegisterStartupScript("vv", prompt.ToString());
                return;
            }
            else
            {
                // This is the same marker query, limited to the chosen empid through a parameter.
                string sql = "select '" + currpath + "'  + replace(l.imagepath,'~/','')  as ImageData,convert(char(10), punchdatetime,103) as date1,convert(char(5), punchdatetime,108) as time1, Empname as Name,lan as  Latitude,long as Longitude ,location as Description   from Tran_ManualPunch_loc l  cross apply (select ImageData as '*' for xml path('')) T (baze64), mst_employee e,temp_empid s  where  e.empid=s.empid and  convert(char(10), punchdatetime,112) between @fromdate and  @todate and e.cardno=l.cardno    and e.empid=@empid and  lan is not NULL and long is not NULL ";

                dt = GetData(sql, new SqlParameter("@fromdate", fromdate), new SqlParameter("@todate", todate), new SqlParameter("@empid", cbodeptname.SelectedValue.ToString()));
               
            }
            rptMarkers.DataSource = dt;
            rptMarkers.DataBind();
            rptMarkers12.DataSource = dt;
            rptMarkers12.DataBind();
            // No matching punches clears both repeaters and shows the alert, as the other handlers
            // do.
            if (dt.Rows.Count <= 0)
            {
                string prompt = @"<script> alert('Message:  No Data Found')</script>";
                this.Page.RegisterStartupScript("vv", prompt.ToString());
            }
           
           
              



        }
        catch (Exception ex)
        {
            Response.Redirect("default.aspx");
        }
    }
    protected void Button2_Click(object sender, EventArgs e)
    {
        Response.Redirect("welcome.aspx");
    }
}
