/*
 * Builds a per-day field-travel report for employees from location-stamped punches and shows it in
 * a nested list. Page_Load calls Binddata for today, which first has bindGpsdata rebuild that
 * day's rows in GprReportRowData by pairing each card's punches in time order and storing the
 * pair's duration in minutes and its great-circle distance. Binddata then reads one summary row
 * per employee and binds dlCustomers, whose ItemDataBound handler attaches a photo and binds the
 * employee's pair rows to an inner list. All queries use the connection string held in
 * Session["con"], and a logged-in Session["uid"] is required.
 */
using Heidarpour.WebControlUI;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

public partial class EmployeeFieldtracking : Page, IRequiresSessionState
{
    protected Label lblListofDepartments;
    protected HtmlGenericControl cardheadergreen;
    protected TextBox txtdate;
    protected Button cmdShowReport;
    protected Button Button2;
    protected Label msg;
    /// <summary>
    /// Outer list with one item per employee, each holding the Image1 and dlOrders controls that
    /// dlCustomers_ItemDataBound fills.
    /// </summary>
    protected DataList dlCustomers;
    protected Button BtnAdd;
    protected Button BtnDel;
    protected Button Button1;
    protected HtmlGenericControl departmentlist;

    protected void Page_Load(object sender, EventArgs e)
    {
        Response.Cache.SetCacheability(HttpCacheability.NoCache);
        // Layout, title and the first report are set only on the first request; later postbacks
        // rely on view state and on cmdShowReport_Click.
        if (!IsPostBack)
        {
            if (Database.menutype == "H")
            {
                this.departmentlist.Attributes.Add("class", "container-fluid");
                this.cardheadergreen.Attributes.Add("class", "card-header card-header-warning card-header-green");
            }
            else
            {
                this.departmentlist.Attributes.Add("class", "container");
                this.cardheadergreen.Attributes.Add("class", "card-header card-header-warning card-header-green");
            }
            this.Title = "Realtime- Department List";
            if (this.Session["uid"] == null)
            {
                base.Response.Redirect("Default.aspx");
            }
            else
            {
                // Binddata runs before CheckRights, so today's rows are rebuilt before CheckRights
                // may redirect.
                this.Binddata(DateTime.Now.ToString("yyyyMMdd"));
                this.CheckRights();
            }

        }
    }

    /// <summary>
    /// Grants access when the comma-separated numbers in the user's per column include 42; the
    /// "emp" login uses a fixed list instead.
    /// </summary>
    private void CheckRights()
    {
        string permissions = "";
        try
        {
            if (this.Session["uid"].ToString() != "emp")
            {
                permissions = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select * from  Mst_user Where  User_Id=" + this.Session["uid"].ToString().Trim()).Rows[0]["per"].ToString();
            }
            else
            {
                permissions = "21,42,43,52,27";
            }
            string current = "";
            int requiredRight = 0x2a;
            bool hasRight = false;
            // Each number is built up character by character and compared when the comma after it
            // is reached; in the fixed list, 42 is followed by a comma, so hasRight becomes true.
            foreach (object character in permissions)
            {
                if (character.ToString() == ",")
                {
                    // An empty token, as between two adjacent commas, makes Convert.ToInt32 throw
                    // FormatException, which ends up in the general handler and redirects.
                    if (requiredRight == Convert.ToInt32(current))
                    {
                        hasRight = true;
                    }
                    current = "";
                }
                else
                {
                    current = current + character.ToString().Trim();
                }
            }
            if (!hasRight)
            {
                base.Response.Redirect("welcome.aspx");
            }
        }
        catch (System.Threading.ThreadAbortException)
        {
            throw;
        }
        catch (Exception)
        {
            base.Response.Redirect("welcome.aspx");
        }
    }
    private double deg2rad(double deg)
    {
        // For example, 180 degrees gives π radians.
        return ((deg * 3.1415926535897931) / 180.0);
    }

    /// <summary>
    /// Haversine distance on a sphere of radius 6371 km; two points one degree of latitude apart on
    /// the same meridian give about 0.01745 rad and 111.19 km.
    /// </summary>
    private double getDistanceFromLatLonInKm(double lat1, double lon1, double lat2, double lon2)
    {
        double earthRadiusKm = 6371.0;
        double deltaLat = this.deg2rad(lat2 - lat1);
        double deltaLon = this.deg2rad(lon2 - lon1);
        double haversine = (Math.Sin(deltaLat / 2.0) * Math.Sin(deltaLat / 2.0)) + (((Math.Cos(this.deg2rad(lat1)) * Math.Cos(this.deg2rad(lat2))) * Math.Sin(deltaLon / 2.0)) * Math.Sin(deltaLon / 2.0));
        double angularDistance = 2.0 * Math.Atan2(Math.Sqrt(haversine), Math.Sqrt(1.0 - haversine));
        return (earthRadiusKm * angularDistance);
    }
    private void bindGpsdata(string dtreport)
    {
        // Each schema change has its own try so that one failing, for example when remark2 already
        // exists, does not stop the other.
        try
        {
            Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "ALTER TABLE GprReportRowData ALTER COLUMN Location1 Nvarchar(500)");
            Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "ALTER TABLE GprReportRowData ALTER COLUMN Location2 Nvarchar(500)");
        }
        catch (Exception)
        {
        }
        try
        {
            Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "ALTER TABLE GprReportRowData Add   remark2 Nvarchar(500)");
        }
        catch (Exception)
        {
        }
        // Returns one row per punch rather than one per card, so a card with three punches is
        // handled three times; because each pass deletes the card's rows for the day before
        // inserting, the stored result matches a single pass.
        DataTable cards = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select    t.Cardno from Tran_ManualPunch_loc T, mst_employee e  Where convert(char(10),Punchdatetime,112)  between '" + dtreport + "'  and  '" + dtreport + "'  and t.cardno=e.cardno  Order by    Cardno,Punchdatetime");
        for (int i = 0; i <= (cards.Rows.Count - 1); i++)
        {
            DataTable punches = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select  * from Tran_ManualPunch_loc Where convert(char(10),Punchdatetime,112)='" + dtreport + "'  ANd  Cardno='" + cards.Rows[i]["Cardno"].ToString().Replace("'", "''") + "' Order by Punchdatetime ,Cardno ");
            if (punches.Rows.Count > 0)
            {
                // Removing the card's existing rows for the day keeps reruns of the report from
                // duplicating pairs; a card with a single punch ends up with no rows.
                Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Delete   from GprReportRowData    Where convert(char(10),Punchdatetime1,112)='" + dtreport + "'  And Cardno='" + cards.Rows[i]["Cardno"].ToString().Replace("'", "''") + "'");
                if (punches.Rows.Count >= 2)
                {
                    // Punches are paired as (0,1), (2,3) and so on; with five punches the fifth is
                    // left unpaired.
                    for (int j = 0; j < (punches.Rows.Count - 1); j += 2)
                    {
                        double distance;
                        string remark1 = "";
                        string remark2 = "";
                        string cardno = cards.Rows[i]["Cardno"].ToString();
                        string punchTime1 = punches.Rows[j]["PunchdateTIme"].ToString();
                        string punchTime2 = punches.Rows[j + 1]["PunchdateTIme"].ToString();
                        string location1 = punches.Rows[j]["Location"].ToString();
                        string location2 = punches.Rows[j + 1]["Location"].ToString();
                        double lan = double.Parse(punches.Rows[j]["Lan"].ToString());
                        double lng = double.Parse(punches.Rows[j]["Long"].ToString());
                        double lan2 = double.Parse(punches.Rows[j + 1]["Lan"].ToString());
                        double lng2 = double.Parse(punches.Rows[j + 1]["Long"].ToString());
                        // Only time of day is compared, so both punches are assumed to fall on the
                        // report date.
                        TimeSpan time1 = DateTime.Parse(punchTime1).TimeOfDay;
                        TimeSpan time2 = DateTime.Parse(punchTime2).TimeOfDay;
                        TimeSpan duration = time2.Subtract(time1);
                        try
                        {
                            remark1 = punches.Rows[j]["remark1"].ToString();
                        }
                        catch (Aspose.Excel.ExcelException)
                        {
                        }
                        try
                        {
                            remark2 = punches.Rows[j + 1]["remark1"].ToString();
                        }
                        catch (Aspose.Excel.ExcelException)
                        {
                        }
                        distance = this.getDistanceFromLatLonInKm(lan, lng, lan2, lng2);
                        // Seconds are dropped: 09:15 to 11:40 gives 25 + 2×60 = 145 minutes. When
                        // the second time is earlier, Hours is negative and not added, so only the
                        // negative Minutes part is kept.
                        int minutes = 0;
                        minutes = duration.Minutes;
                        if (duration.Hours > 0)
                        {
                            minutes += duration.Hours * 60;
                        }
                        string insertSql = " Insert into GprReportRowData(Cardno,PunchdateTIme1,PunchdateTIme2,Location1,Location2,Lan1,Log1,Lan2,Log2,dur,Distance,remark1,remark2)";
                        string valuesSql = "   Values ('" + cardno.Replace("'", "''") + "','" + punchTime1 + "','" + punchTime2 + "',N'" + location1.Replace("'", "''") + "',N'" + location2.Replace("'", "''") + "'," + lan + "," + lng + "," + lan2 + "," + lng2 + ",'" + minutes.ToString() + "'," + distance + ",'" + remark1.Replace("'", "''") + "','" + remark2.Replace("'", "''") + "')";
                        Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), insertSql + valuesSql);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Expects date as yyyyMMdd, matching SQL Server convert style 112 used in the comparisons.
    /// </summary>
    public void Binddata(string date)
    {
        this.bindGpsdata(date);
        // Branch and department permission keys default to "0" when absent.
        if (this.Session["Branch_per"] == null)
        {
            this.Session["Branch_per"] = "0";
        }
        if (this.Session["Department_per"] == null)
        {
            this.Session["Department_per"] = "0";
        }
        // Per card, totals duration through dbo.convertTime and distance rounded to two decimals,
        // and takes the earliest first punch; distinct collapses the per-pair rows to one row per
        // employee.
        string cmdText = "select  distinct    (select   dbo.convertTime(sum(cast( Dur as int)))    from     GprReportRowData where CardNo=E.Cardno and    Convert(char(10), Punchdatetime1, 112)   between '" + date + "'  and  '" + date + "' ) as Dur2,   (select cast(sum(Distance) as decimal(10,2))    from     GprReportRowData where CardNo=E.Cardno and    Convert(char(10), Punchdatetime1, 112)   between '" + date + "'  and  '" + date + "' ) as Distance,  min(Punchdatetime1) over (partition by G.cardno) as Punchdatetime1, G.cardno,E.empname,e.EmpCode,e.phoneno,Dis.Desig_name,D.dept_name,c.companyName   from GprReportRowData  G, mst_employee E, Mst_department  d,Mst_designation Dis ,Mst_company c   Where     e.cardno=G.cardno And e.deptid=d.deptid And e.DesigID=Dis.DesigID     And e.companyId=c.companyID And Convert(char(10),Punchdatetime1,112) between '" + date + "'  and  '" + date + "'  order by G.cardno";
        DataTable result = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), cmdText);
        if (result.Rows.Count > 0)
        {
            this.dlCustomers.DataSource = result;
            this.msg.Text = "Total : " + result.Rows.Count.ToString() + "  Record Found";
            this.dlCustomers.DataBind();
        }
        else
        {
            // The empty table is still bound so that an earlier result disappears from the page.
            this.dlCustomers.DataSource = result;
            this.dlCustomers.DataBind();
            this.msg.Text = "No Data Found Given Date";
        }
    }
    protected void BtnAdd_Click(object sender, EventArgs e)
    {
    }
    protected void BtnDel_Click(object sender, EventArgs e)
    {
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        base.Response.Redirect("Welcome.aspx");
    }
    protected void Grid1_SelectedIndexChanged(object sender, EventArgs e)
    {
    }
    protected void dlCustomers_ItemDataBound(object sender, DataListItemEventArgs e)
    {
        // Header, footer and separator items carry no data row and are skipped.
        if ((e.Item.ItemType == ListItemType.Item) || (e.Item.ItemType == ListItemType.AlternatingItem))
        {
            string filePath;
            DataRowView dataItem = e.Item.DataItem as DataRowView;
            string empCode = dataItem["empcode"].ToString();
            // Photos are kept in a folder named after the database in the connection string, with
            // a trimmed employee code as the file name.
            string catalog = new SqlConnectionStringBuilder(HttpContext.Current.Session["con"].ToString()).InitialCatalog;
            string photoPath = "~/UserPhoto/" + catalog + "/" + empCode.Trim() + ".Jpg";
            if (!File.Exists(base.Server.MapPath("~/UserPhoto/" + catalog + "/" + empCode.Trim() + ".Jpg")))
            {
                filePath = "~/images/profile-icon.png";
            }
            else
            {
                filePath = photoPath;
            }
            Image image = e.Item.FindControl("Image1") as Image;
            image.ImageUrl = filePath;
            string employeeCode = dataItem["empcode"].ToString();
            // The item's earliest punch supplies the day, so the inner list shows the same day as
            // the summary.
            string punchDate = DateTime.Parse(dataItem["punchdatetime1"].ToString()).ToString("yyyyMMdd");
            DataList ordersList = e.Item.FindControl("dlOrders") as DataList;
            // Returns the employee's pairs newest first, with times cut to hh:mm by style 108 and
            // char(5).
            string sql = "select Remark2, convert(char(5),punchdatetime1,108) as punchdatetime1,convert(char(5),punchdatetime2,108) as punchdatetime2,Remark1, cast(Distance as decimal(10,2))    as  Distance,dbo.convertTime(dur) as dur  ,Location1,Location2,E.empname,e.EmpCode,e.phoneno,Dis.Desig_name,D.dept_name ,c.companyName ,'t1' as t1,'t2' as t2,'t3' as t3,'t4' as t4,'t5' as t5 from GprReportRowData  G, mst_employee E, Mst_department  d,Mst_designation Dis ,Mst_company c   Where    e.cardno=G.cardno And e.deptid=d.deptid And e.DesigID=Dis.DesigID   And e.companyId=c.companyID And Convert(char(10),Punchdatetime1,112)='" + punchDate + "' and E.empcode='" + employeeCode.Replace("'", "''") + "'  order by  punchdatetime1 desc  ";
            ordersList.DataSource = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), sql);
            ordersList.DataBind();
        }
    }
    protected void Button2_Click(object sender, EventArgs e)
    {
        base.Response.Redirect("welcome.aspx");
    }
    protected void cmdShowReport_Click(object sender, EventArgs e)
    {
        // Expects text in day, month, year order with two-digit day and month and a four-digit
        // year.
        if (this.txtdate.Text.Length > 8)
        {
            // Reorders characters 6–9, 3–4 and 0–1 into yyyyMMdd.
            string date = this.txtdate.Text.Substring(6, 4) + this.txtdate.Text.Substring(3, 2) + this.txtdate.Text.Substring(0, 2);
            DateTime parsedDate;
            // An impossible day or month fails the parse, and the report is left unchanged.
            if (DateTime.TryParseExact(date, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out parsedDate))
            {
                // The all-digit string has no date format specifiers, so DateTime.Now.ToString
                // returns it unchanged.
                this.Binddata(DateTime.Now.ToString(date));
            }
        }
    }
}
