/*
 * Shows manual GPS punches from Tran_ManualPunch_loc for a single day, as map markers and as a
 * route list. Page_Load and cmdShowReport_Click fill the employee dropdown with those who punched
 * on the chosen date. cbodeptname_SelectedIndexChanged binds markers for one employee or for all
 * of them. Button1_Click binds one employee's punches, in time order, to both the grid and the
 * markers. Dates arrive as dd/MM/yyyy text and are rearranged to yyyyMMdd, so they can be compared
 * with SQL Server's style-112 conversion of punchdatetime. The punch queries join temp_empid, so
 * only employees listed there appear.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Data.SqlClient;

public partial class Map2 : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // The layout class is applied on every request, not only on the first load.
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
            // This is reset to "0" on first load; Button1_Click sets it to "1".
            Hidden1.Value = "0";
            try
            {
  
                // The date comes from session. If "rpttodt" or "Branch_per" is missing, the catch
                // leaves the dropdown empty.
                txttodate.Text = Session["rpttodt"].ToString();
                txtdate.Text = Session["rpttodt"].ToString();

               



                string strworkingbranch = Session["Branch_per"].ToString();


                // Characters 7–10, 4–5 and 1–2 of the dd/MM/yyyy text are reordered into yyyyMMdd.
                // Both bounds use the same date, so the range covers a single day.
                string fullfromdate = (txtdate.Text.Substring(6, 4) + txtdate.Text.Substring(3, 2) + txtdate.Text.Substring(0, 2)).Replace("'", "''");
                string fulltodate = (txtdate.Text.Substring(6, 4) + txtdate.Text.Substring(3, 2) + txtdate.Text.Substring(0, 2)).Replace("'", "''");


                // A "Select All" row with empid 0 is added, and the later handlers treat 0 as
                // every employee.
                string employeeQuery = " Select 0 as empid, 'Select All' as empname union all  " +
                    " SELECT empid, empname+'/'+empcode as empname from  mst_employee where  BranchId in(" + strworkingbranch + ")  and " +
                " cardno in(select distinct cardno from Tran_ManualPunch_loc where convert(char(10), punchdatetime, 112) between '" + fullfromdate + "' and  '" + fulltodate + "') " +
                "  Order by  empid";

                DataTable employees = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), employeeQuery);

                cbodeptname.DataSource = employees;
                cbodeptname.DataTextField = "empname";
                cbodeptname.DataValueField = "empid";
                cbodeptname.DataBind();


            }
            catch (Exception ex)
            {
            }
        }

    }

    /// <summary>
    /// Opens a new connection from the session connection string for each query. The adapter opens
    /// and closes the connection itself during Fill.
    /// </summary>
    private DataTable GetData(string query)
    {
        
        string conn = System.Web.HttpContext.Current.Session["con"].ToString();    
        SqlCommand cmd = new SqlCommand(query);
        using (SqlConnection con = new SqlConnection(conn))
        {
            using (SqlDataAdapter sda = new SqlDataAdapter())
            {
                cmd.Connection = con;
                sda.SelectCommand = cmd;
                using (DataTable dt = new DataTable())
                {
                    sda.Fill(dt);
                    return dt;
                }
            }
        }
    }

   
    protected void cbodeptname_SelectedIndexChanged(object sender, EventArgs e)
    {
        try
        {
          

            // This reads txtdate, which cmdShowReport_Click keeps in step with txttodate.
            string fullfromdate = (txtdate.Text.Substring(6, 4) + txtdate.Text.Substring(3, 2) + txtdate.Text.Substring(0, 2)).Replace("'", "''");
            string fulltodate = (txtdate.Text.Substring(6, 4) + txtdate.Text.Substring(3, 2) + txtdate.Text.Substring(0, 2)).Replace("'", "''");


            DataTable dt;
            string weburl = "https://portal.example/";
            if (cbodeptname.SelectedValue.ToString().Trim() == "0")
            {
                // ImageData is built by removing the "~/" prefix from imagepath and prefixing the
                // site address. Style 103 gives the date as dd/mm/yyyy, and char(5) of style 108
                // gives hh:mm.
                dt = GetData("select '"+weburl+"'  + replace(l.imagepath,'~/','')" +
" as ImageData,convert(char(10), punchdatetime,103) as date1,convert(char(5), punchdatetime,108) as time1, Empname as Name,lan as " +
" Latitude,long as Longitude ,location as Description  " +
" from Tran_ManualPunch_loc l  cross apply (select ImageData as '*' for xml path('')) " +
" T (baze64), mst_employee e,temp_empid s  where  e.empid=s.empid and  convert(char(10), punchdatetime,112) between '" + fullfromdate + "' and  '" + fulltodate + "' and " +
" e.cardno=l.cardno     and  lan is not NULL and long is not NULL ");
                           
            
            }
            else
            {
                dt = GetData("select '" + weburl + "'   + replace(l.imagepath,'~/','')  as ImageData,convert(char(10), punchdatetime,103) as date1,convert(char(5), punchdatetime,108) as time1, Empname as Name,lan as " +
" Latitude,long as Longitude ,location as Description  " +
" from Tran_ManualPunch_loc l  cross apply (select ImageData as '*' for xml path('')) " +
" T (baze64), mst_employee e,temp_empid s  where  e.empid=s.empid and  convert(char(10), punchdatetime,112) between '" + fullfromdate + "' and  '" + fulltodate + "' and " +
" e.cardno=l.cardno    and e.empid=" + int.Parse(cbodeptname.SelectedValue.ToString()) + " and  lan is not NULL and long is not NULL ");
            }

            rptMarkers.DataSource = dt;
            rptMarkers.DataBind();

            // The markers are bound even when the table is empty, and an alert is then shown.
            if (dt.Rows.Count <= 0)
            {
                string script = "<script> alert('Message:  No Data Found')</script>";
                this.Page.RegisterStartupScript("vv", script.ToString());
            }

        }
        
            

        catch (Exception ex)
        {
        }
    }

    protected void cmdShowReport_Click(object sender, EventArgs e)
    {
        string strworkingbranch = Session["Branch_per"].ToString();
        // This length check happens before the Substring calls, which would throw on text shorter
        // than 10 characters.
        if (txttodate.Text.Length < 10)
        {
            this.Page.RegisterStartupScript("vv", "<script> alert('Message: Please check your input')</script>");
            return;
        }

        string fullfromdate = (txttodate.Text.Substring(6, 4) + txttodate.Text.Substring(3, 2) + txttodate.Text.Substring(0, 2)).Replace("'", "''");
        string fulltodate = (txttodate.Text.Substring(6, 4) + txttodate.Text.Substring(3, 2) + txttodate.Text.Substring(0, 2)).Replace("'", "''");


        // The hidden date is synced so a later dropdown change queries the newly chosen day.
        txtdate.Text = txttodate.Text;

        string employeeQuery = " Select 0 as empid, 'Select All' as empname union all  " +
            " SELECT empid, empname+'/'+empcode as empname from  mst_employee where  BranchId in(" + strworkingbranch + ")  and " +
        " cardno in(select distinct cardno from Tran_ManualPunch_loc where convert(char(10), punchdatetime, 112) between '" + fulltodate + "' and  '" + fullfromdate + "') " +
        "  Order by  empid";

        DataTable employees = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), employeeQuery);

        cbodeptname.DataSource = employees;
        cbodeptname.DataTextField = "empname";
        cbodeptname.DataValueField = "empid";
        cbodeptname.DataBind();
    }
    protected void Button1_Click(object sender, EventArgs e)
    {

        // This is set before validation, so it stays "1" even when the input is rejected.
        Hidden1.Value = "1";
        if (txttodate.Text.Length < 10)
        {
            this.Page.RegisterStartupScript("vv", "<script> alert('Message: Please check your input')</script>");
            return;
        }
        string fulltodate = (txttodate.Text.Substring(6, 4) + txttodate.Text.Substring(3, 2) + txttodate.Text.Substring(0, 2)).Replace("'", "''");
        string fullfromdate = fulltodate;
        try
        {


           
          
           

            // Saving the date lets a fresh load of the page start on the same day.
            Session["rptfrdt"] = txttodate.Text;
            Session["rpttodt"] = txttodate.Text;

            DataTable dt=null;
            string weburl = "https://portal.example/";

            // A route is drawn only for one employee, so the "Select All" entry is refused here.
            if (cbodeptname.SelectedValue.ToString().Trim() == "0")
            {
                string script = "<script> alert('Message: Sorry you cant get all Employee Route Map')</script>";
                this.Page.RegisterStartupScript("vv", script.ToString());
                return;
            }
            else
            {
                // ROW_NUMBER numbers the punches, and ORDER BY punchdatetime gives the order of
                // the route.
                dt = GetData("select ROW_NUMBER() OVER(ORDER BY (SELECT 1)) AS ItemNo ,'" + weburl + "'  + replace(l.imagepath,'~/','') as ImageData,convert(char(10), punchdatetime,103) as date1,convert(char(5), punchdatetime,108) as time1, Empname as Name,lan as " +
" Latitude,long as Longitude ,location as Description  " +
" from Tran_ManualPunch_loc l  cross apply (select ImageData as '*' for xml path('')) " +
" T (baze64), mst_employee e,temp_empid s  where  e.empid=s.empid and  convert(char(10), punchdatetime,112) between '" + fullfromdate + "' and  '" + fulltodate + "' and " +
" e.cardno=l.cardno    and e.empid=" + int.Parse(cbodeptname.SelectedValue.ToString()) + " and  lan is not NULL and long is not NULL  order by punchdatetime  ");
            }

            Gpspunch.DataSource = dt;
            Gpspunch.DataBind();

            if (dt.Rows.Count > 0)
            {
                // The heading takes the name from the first punch row, and all rows share that
                // employee.
                lblempname.Text = "Details of : " + dt.Rows[0]["Name"].ToString() + " GPS Punch ";
            }

        

            rptMarkers.DataSource = dt;
            rptMarkers.DataBind();

        }
        catch (Exception ex)
        {

            // Any failure, such as a non-numeric dropdown value or a database error, sends the
            // user to default.aspx.
            Response.Redirect("default.aspx");


        }

    }

    protected void Button2_Click(object sender, EventArgs e)
    {
        Response.Redirect("welcome.aspx");
    }
}
