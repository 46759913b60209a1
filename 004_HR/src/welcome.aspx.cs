/*
 * Builds an attendance dashboard. It shows counts of present, absent, late and active employees, a
 * grid of machine punch activity, recent location punches and a panel for the latest device punch,
 * and it serves department-wise present and absent chart data through two static page methods. On
 * a first request, Page_Load checks that the session holds a connection string, copies
 * configuration into static Database fields, applies colour classes and layout, and swaps label
 * text from a language XML file. It then calls showgps and FIllCount and binds the machine grid.
 * Most queries filter by the comma-separated id lists in session keys Branch_per and
 * Department_per and by the session date ClientDate1 written as yyyyMMdd. The buttons and the
 * colour list write static Database settings, which every session shares, and then redirect back
 * to welcome.aspx so the page rebuilds with them.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Web.Services;
using System.IO;
using System.Xml;
public partial class Welcome : System.Web.UI.Page
{

    /// <summary>
    /// Counts two groups of employees whose regindate is shorter than 8 characters, for the current
    /// month by the server clock. The first group has fewer attendance rows than the month has
    /// days. The second group has no attendance rows at all.
    /// </summary>
    void checkerroremployee()
    {
        // For a 30-day month this is 30, and it becomes the HAVING limit below.
        int daysInMonth = DateTime.DaysInMonth(DateTime.Now.Year, DateTime.Now.Month);

        // Each result row is one employee after grouping, so Rows.Count is the number of
        // employees. An employee with 28 rows in a 30-day month is counted, but one with 30 rows
        // is not.
        int employeesWithGaps = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select distinct    t.empid,count(t.empid) as count  from tran_attendance  t, mst_employee e where year(dateoffice)=" + DateTime.Now.Year + "   and month(dateoffice)=" + DateTime.Now.Month + "  and  e.empid=t.empid  and  len(regindate)<8 group by t.empid HAVING COUNT(t.empid) <" + daysInMonth + " ").Rows.Count;


        // The NOT IN subquery keeps employees with no attendance row this month. Grouping by empid
        // gives one row per such employee, so Rows.Count counts employees.
        int employeesWithoutAttendance = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), @" select   empid,count(*) as count1 from mst_employee where  len(regindate)<8 and  empid not in (select distinct  empid from tran_attendance where year(dateoffice)=" + DateTime.Now.Year + "   and month(dateoffice)=" + DateTime.Now.Month + "  ) group by empid").Rows.Count;



    }

    /// <summary>
    /// Runs as a static page method, so there is no page instance and session values are read
    /// through HttpContext.Current. It returns a header pair ("Department", "Total") followed by up
    /// to 25 department rows summing Absentvalue for the client date. When no department matches,
    /// it returns a single "No data", 0 row after the header.
    /// </summary>
    [WebMethod]
    public static List<object> GetChartDataabsent()
    {
        string branchIds = "";
        string departmentIds = "";

        // Each id list is pasted directly into an IN (...) clause. An empty string would produce
        // "in()", which SQL Server rejects, so a missing or blank list becomes "0".
        if (HttpContext.Current.Session["Branch_per"] != null)
        {
            branchIds = HttpContext.Current.Session["Branch_per"].ToString();
            int cnt = branchIds.Length;

            if (branchIds.Length == 0)
            {
                branchIds = "0";
            }
        }
        else
        {
            branchIds = "0";

        }






        if (HttpContext.Current.Session["Department_per"] != null)
        {
            departmentIds = HttpContext.Current.Session["Department_per"].ToString();
            int cnt = departmentIds.Length;

            if (departmentIds.Length == 0)
            {
                departmentIds = "0";
            }
        }
        else
        {
            departmentIds = "0";

        }

        // A null in1 marks the row as absent. Style 112 turns dateoffice into yyyyMMdd, which is
        // the same form ClientDate1 is formatted into here. left(...,10) cuts department names to
        // 10 characters. Since only one date matches, grouping by Dept_Name and dateoffice yields
        // one row per department. DateTime.Parse throws if ClientDate1 is missing or cannot be
        // read as a date.
        string query = "select distinct left(b.Dept_Name,10) as  Department,sum(Absentvalue) as Total from tran_attendance a,Mst_Department b,mst_employee c where b.deptid =c.deptid   and a.EmpId=c.EmpId and a.in1 is  null  and CONVERT(char(10),a.dateoffice,112)='" + DateTime.Parse(System.Web.HttpContext.Current.Session["ClientDate1"].ToString()).ToString("yyyyMMdd") + "'  and c.Branchid in(" + branchIds + ") and    c.DeptId in(" + departmentIds + ")   group by b.Dept_Name,a.dateoffice";
        string constr = HttpContext.Current.Session["con"].ToString();
        List<object> chartData = new List<object>();
        chartData.Add(new object[]
                        {
                            "Department", "Total"
                        });

        using (SqlConnection con = new SqlConnection(constr))
        {
            using (SqlCommand cmd = new SqlCommand(query))
            {
                cmd.CommandType = CommandType.Text;
                cmd.Connection = con;
                con.Open();
                using (SqlDataReader sdr = cmd.ExecuteReader())
                {
                    int i = 0;
                    while (sdr.Read())
                    {
                        // Only the first 25 rows enter the chart. The loop still reads the rest,
                        // and i counts every row.
                        if (i < 25)
                        {
                            chartData.Add(new object[]
                        {
                            sdr["Department"], sdr["Total"]
                        });
                        }
                        i++;
                    }
                    // A count of 1 means only the header was added, so a placeholder row keeps the
                    // result non-empty for the caller.
                    if (chartData.Count == 1)
                    {
                        chartData.Add(new object[]
                        {
                            "No data", 0
                        });
                    }


                }
                con.Close();
                // Returning inside the using blocks still disposes the reader, command and
                // connection.
                return chartData;
            }
        }
    }
    /// <summary>
    /// Mirrors GetChartDataabsent with two differences. It keeps rows where in1 is not null and it
    /// sums Presentvalue. The result shape is the same: a header pair, at most 25 rows, or a "No
    /// data" row.
    /// </summary>
    [WebMethod]
    public static List<object> GetChartData()
    {
        string branchIds = "";
        string departmentIds = "";

        if (HttpContext.Current.Session["Branch_per"] != null)
        {
            branchIds = HttpContext.Current.Session["Branch_per"].ToString();
            int cnt = branchIds.Length;

            if (branchIds.Length == 0)
            {
                branchIds = "0";
            }
        }
        else
        {
            branchIds = "0";

        }






        if (HttpContext.Current.Session["Department_per"] != null)
        {
            departmentIds = HttpContext.Current.Session["Department_per"].ToString();
            int cnt = departmentIds.Length;

            if (departmentIds.Length == 0)
            {
                departmentIds = "0";
            }
        }
        else
        {
            departmentIds = "0";

        }

        // The branch and department lists get the same "0" fallback as the absent chart, and the
        // same yyyyMMdd date comparison applies.
        string query = "select distinct left(b.Dept_Name,10) as  Department,sum(Presentvalue) as Total from tran_attendance a,Mst_Department b,mst_employee c where b.deptid =c.deptid   and a.EmpId=c.EmpId and a.in1 is not null  and CONVERT(char(10),a.dateoffice,112)='" + DateTime.Parse(System.Web.HttpContext.Current.Session["ClientDate1"].ToString()).ToString("yyyyMMdd") + "'   and c.Branchid in(" + branchIds + ") and    c.DeptId in(" + departmentIds + ")  group by b.Dept_Name,a.dateoffice";

        string constr = "";

        constr = HttpContext.Current.Session["con"].ToString();
        List<object> chartData = new List<object>();
        chartData.Add(new object[]
                        {
                            "Department", "Total"
                        });

        using (SqlConnection con = new SqlConnection(constr))
        {
            using (SqlCommand cmd = new SqlCommand(query))
            {
                cmd.CommandType = CommandType.Text;
                cmd.Connection = con;
                con.Open();
                using (SqlDataReader sdr = cmd.ExecuteReader())
                {
                    int i = 0;
                    while (sdr.Read())
                    {

                        if (i < 25)
                        {
                            chartData.Add(new object[]
                        {
                            sdr["Department"], sdr["Total"]
                        });
                        }
                        i++;

                    }

                    if (chartData.Count == 1)
                    {
                        chartData.Add(new object[]
                        {
                            "No data", 0
                        });
                    }

                }
                con.Close();
                return chartData;
            }
        }


    }
    /// <summary>
    /// Binds the Gpspunch grid to the 15 newest rows of Tran_ManualPunch_loc on or before the
    /// client date. Rows whose remark1 is 'Live Tracking' are left out. Any exception, including a
    /// null Branch_per, is swallowed and leaves the grid unbound.
    /// </summary>
    void showgps()
    {

        try
        {

            // Unlike the department list, there is no "0" fallback for the branch list here. A
            // null session value throws at this line and ends up in the catch.
            string branchIds = Session["Branch_per"].ToString();
            string departmentIds = ""; if (HttpContext.Current.Session["Department_per"] != null)
            {
                departmentIds = HttpContext.Current.Session["Department_per"].ToString();
                int cnt = departmentIds.Length;

                if (departmentIds.Length == 0)
                {
                    departmentIds = "0";
                }
            }
            else
            {
                departmentIds = "0";

            }

            // Time1 joins style 103 (dd/mm/yyyy) with the first 5 characters of style 108
            // (hh:mm:ss), giving e.g. "05/03/2023 14:07". Sorting by Punchdatetime descending with
            // the <= date filter picks the most recent punches up to that day.
            string query = @"Select top 15  t.id,t.imagepath, e.cardno, e.Empcode+':'+ e.empname as empname,Convert(Char(10),t.Punchdatetime,103) +' '+convert(char(5),t.PunchDatetime,108) as Time1,location from Tran_ManualPunch_loc  T,Mst_Employee E Where t.cardno=e.cardNo and e.BranchId in(" + branchIds + ") and e.deptid in(" + departmentIds + ")   and remark1<>'Live Tracking'   and convert(char(10), Punchdatetime,112)<='" + DateTime.Parse(System.Web.HttpContext.Current.Session["ClientDate1"].ToString()).ToString("yyyyMMdd") + @"'   Order By  Punchdatetime  Desc  ";

            DataTable dtbl = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), query);
            Gpspunch.DataSource = dtbl;
            Gpspunch.DataBind();

        }
        catch (Exception ex)
        {
        }
    }
    protected void Page_LoadComplete(object sender, System.EventArgs e)
    {


    }
    protected void Page_Load(object sender, EventArgs e)
    {



        // NoCache and the later SetNoStore tell browsers and proxies not to reuse a stored copy,
        // so Back and reload fetch fresh counts.
        Response.Cache.SetCacheability(HttpCacheability.NoCache);

        // A missing "con" session value makes ToString throw. The catch then sends the user to
        // Default.aspx, and Redirect with one argument ends the request there.
        try
        {
            string connstr = HttpContext.Current.Session["con"].ToString();
        }
        catch (Exception ex)
        {
            Response.Redirect("Default.aspx");
        }

        Response.Cache.SetNoStore();





        // Runs on every request, postbacks included, overwriting the static connection strings
        // that every session shares.
        Database._WF_APPLICATION1 = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
        Database._WF_APPLICATION = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;

        // These settings are read only in multi-user mode. int.Parse throws if either freesub
        // value in config is not a whole number.
        if (Database.ismultiusers == "1")
        {


            Database.domain = ConfigurationManager.ConnectionStrings["domain"].ConnectionString;
            Database.freesub_employee = int.Parse(ConfigurationManager.ConnectionStrings["freesub_employee"].ConnectionString);
            Database.freesub_month = int.Parse(ConfigurationManager.ConnectionStrings["freesub_month"].ConnectionString);

            Database.FingerDevicePort = ConfigurationManager.ConnectionStrings["timmydevicelist_Port"].ConnectionString;
            Database.FaceDevicePort = ConfigurationManager.ConnectionStrings["Smakbiodevicelist_Port"].ConnectionString;

        }




        WebSocketLoader.loaddevice();
        if (!IsPostBack)
        {

            // Restores the colour choice that cbocolor_SelectedIndexChanged stored in the static
            // field.
            cbocolor.SelectedValue = Database.colorcss;

            try
            {
                // If any control or value fails here, the empty catch skips the remaining class
                // assignments and the page keeps the markup's classes for them.
                color_tpe.Attributes.Add("class", Database.color_tpe);
                color_te.Attributes.Add("class", Database.color_te);


                color_tae.Attributes.Add("class", Database.color_tae);
                color_tle.Attributes.Add("class", Database.color_tle);


                color_icon_tpe.Attributes.Add("class", Database.color_icon_tpe);
                color_icon_te.Attributes.Add("class", Database.color_icon_te);


                color_icon_tae.Attributes.Add("class", Database.color_icon_tae);
                color_icon_tle.Attributes.Add("class", Database.color_icon_tle);





            }
            catch (Exception ex)
            {
            }


            // "H" is set by btnHorzental_Click and "V" by btnVertical_Click. Any value other than
            // "H" gets the fixed-width "container" class.
            if (Database.menutype == "H")
            {
                abc.Attributes.Add("class", "container-fluid");
            }
            else
            {
                abc.Attributes.Add("class", "container");

            }



            #region

            // The session language picks the file, so "Persian" loads ~/App_Data/Persian.xml.
            // ReadXml turns its elements into tables, and row 0 of the "welcome" table holds one
            // column per label.
            if (Session["language"] != null)
            {
                string language = Session["language"].ToString().Trim();
                XmlTextReader xmlreader = new XmlTextReader(Server.MapPath("~/App_Data/" + language + ".xml"));
                DataSet ds = new System.Data.DataSet();
                ds.ReadXml(xmlreader);
                xmlreader.Close();
                if (ds.Tables.Count != 0)
                {

                    // Missing columns in this first group are ignored by the empty catch. The
                    // assignments after it sit outside the try, so their columns must exist in the
                    // file.
                    try
                    {
                        LblLAteArrival.Text = ds.Tables["welcome"].Rows[0]["LblLAteArrival"].ToString();
                        lblAttendanceCharts.Text = ds.Tables["welcome"].Rows[0]["lblAttendanceCharts"].ToString();
                        lblDepartmentChart.Text = ds.Tables["welcome"].Rows[0]["lblDepartmentChart"].ToString();
                        lblDepartmentwisepresentChart.Text = ds.Tables["welcome"].Rows[0]["lblDepartmentwisepresentChart"].ToString();
                        lblDepartmentwiseAbsentChart.Text = ds.Tables["welcome"].Rows[0]["lblDepartmentwiseAbsentChart"].ToString();
                        lblConnectedMachineStatus.Text = ds.Tables["welcome"].Rows[0]["lblConnectedMachineStatus"].ToString();
                        lblMachineConnectionStatus.Text = ds.Tables["welcome"].Rows[0]["lblMachineConnectionStatus"].ToString();
                        lblLastMachineStatus.Text = ds.Tables["welcome"].Rows[0]["lblLastMachineStatus"].ToString();
                        lblGPSPunches.Text = ds.Tables["welcome"].Rows[0]["lblGPSPunches"].ToString();
                        lblViewAllGpspunch.Text = ds.Tables["welcome"].Rows[0]["lblViewAllGpspunch"].ToString();
                        lblMachineStatus.Text = ds.Tables["welcome"].Rows[0]["lblMachineStatus"].ToString();
                    }
                    catch (Exception ex)
                    {
                    }
                    txtTotalPresentEmployees.Text = ds.Tables["welcome"].Rows[0]["txtTotalPresentEmployees"].ToString();
                    txtTotalEmployees.Text = ds.Tables["welcome"].Rows[0]["txtTotalEmployees"].ToString();
                    txtTotalAbsentEmployees.Text = ds.Tables["welcome"].Rows[0]["txtTotalAbsentEmployees"].ToString();
                    txtTotalLateEmployees.Text = ds.Tables["welcome"].Rows[0]["txtTotalLateEmployees"].ToString();




                    txtViewDetails1.Text = ds.Tables["welcome"].Rows[0]["txtViewDetails1"].ToString();
                    txtViewDetails2.Text = ds.Tables["welcome"].Rows[0]["txtViewDetails2"].ToString();
                    txtViewDetails3.Text = ds.Tables["welcome"].Rows[0]["txtViewDetails3"].ToString();
                    txtViewDetails4.Text = ds.Tables["welcome"].Rows[0]["txtViewDetails4"].ToString();


                    // Both grids must define at least five columns for these header assignments to
                    // succeed.
                    Grid1.Columns[0].HeaderText = ds.Tables["welcome"].Rows[0]["welcomeGrid1Columns0"].ToString();
                    Grid1.Columns[1].HeaderText = ds.Tables["welcome"].Rows[0]["welcomeGrid1Columns1"].ToString();
                    Grid1.Columns[2].HeaderText = ds.Tables["welcome"].Rows[0]["welcomeGrid1Columns2"].ToString();
                    Grid1.Columns[3].HeaderText = ds.Tables["welcome"].Rows[0]["welcomeGrid1Columns3"].ToString();
                    Grid1.Columns[4].HeaderText = ds.Tables["welcome"].Rows[0]["welcomeGrid1Columns4"].ToString();
                    GridView1.Columns[0].HeaderText = ds.Tables["welcome"].Rows[0]["welcomeGridView1Columns0"].ToString();
                    GridView1.Columns[1].HeaderText = ds.Tables["welcome"].Rows[0]["welcomeGridView1Columns1"].ToString();
                    GridView1.Columns[2].HeaderText = ds.Tables["welcome"].Rows[0]["welcomeGridView1Columns2"].ToString();
                    GridView1.Columns[3].HeaderText = ds.Tables["welcome"].Rows[0]["welcomeGridView1Columns3"].ToString();
                    GridView1.Columns[4].HeaderText = ds.Tables["welcome"].Rows[0]["welcomeGridView1Columns4"].ToString();
                }


            }

            #endregion
            Database.Picdata = null;


            // The redirect happens only when all three session values are null. If any one of them
            // is set, the page keeps loading.
            if (Session["uid"] == null && Session["Branch_per"] == null && Session["Department_per"] == null)
            {
                Response.Redirect("Default.aspx");
                return;
            }

            // Turns off Timer1 on the first request. Its Tick handler is empty.
            Timer1.Enabled = false;

            showgps();
            FIllCount();


            if (Session["utype"] == "emp")
            {

                // A DBNull ProfilePic passes the != null test, but the byte[] cast then throws and
                // the empty catch absorbs it.
                DataTable employee = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select convert(char(10),Dateofjoin,103) as Doj,EMpcode,ProfilePic,phoneno from Mst_employee Where empid=" + Session["empid"].ToString());
                if (employee.Rows.Count > 0 && employee.Rows[0]["ProfilePic"] != null)
                {
                    try
                    {

                        byte[] data = (byte[])employee.Rows[0]["ProfilePic"];
                        string str = Convert.ToBase64String(data, 0, data.Length);

                    }
                    catch (Exception ex)
                    {

                    }

                }
            }



            string branchIds = "";
            #region





            // When Branch_per is missing, "0" is written back to session so that later readers
            // find a value.
            if (Session["Branch_per"] != null)
            {
                branchIds = Session["Branch_per"].ToString();
                int cnt = branchIds.Length;

                if (branchIds.Length == 0)
                {
                    branchIds = "0";
                }
            }
            else
            {
                Session["Branch_per"] = "0";

            }

            try
            {
                if (HttpContext.Current.Session["Department_per"] != null)
                {
                    string departmentIds = HttpContext.Current.Session["Department_per"].ToString();
                    int cnt = departmentIds.Length;

                    if (departmentIds.Length == 0)
                    {
                        departmentIds = "0";
                    }
                }
            }
            catch (Exception ex)
            {
                ex.ToString();
            }


            #endregion


            try
            {


                // The outer query is grouped by MachineNo, so each machine appears once with a
                // serial number. Three correlated subqueries fill in the details: totalpunch
                // counts its raw punches on the client date, LastStatus is its latest punch on or
                // before that date, and location is the first matching branch name.
                // Grid1_RowDataBound later compares LastStatus to the client date.
                DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select ROW_NUMBER() Over (Order by MachineNo) As [S.N.], (select count(MachineNo )   from Tran_MachineRawPunch Where MachineNo=t.MachineNo  and  convert(char(10),punchdatetime,112)=    '" + DateTime.Parse(System.Web.HttpContext.Current.Session["ClientDate1"].ToString()).ToString("yyyyMMdd") + "') as totalpunch ,machineno ,(select  max(PunchDatetime)   from Tran_MachineRawPunch Where MachineNo=t.MachineNo and  convert(char(10),punchdatetime,112)    <= '" + DateTime.Parse(System.Web.HttpContext.Current.Session["ClientDate1"].ToString()).ToString("yyyyMMdd") + "')     as LastStatus,(select top 1 Branch_name  from mst_machineType1 c ,mst_Branch bb  WHere  c.branchid=bb.branchid   And c.branchid   in (" + branchIds + ")   And  Machineno=t.MachineNo) as location from mst_machineType1 t  ,Mst_Branch b1 where t.BranchId=b1.BranchId And t.branchid   in (" + branchIds + ")    Group By MachineNo order by MachineNo ");
                Grid1.DataSource = dt;
                Grid1.ShowHeaderWhenEmpty = true;
                Grid1.EmptyDataText = "No Record Found";
                Grid1.DataBind();


                // Sets the session card length to "8" on every first-request load.
                Session["cardlength"] = "8";


                if (Convert.ToString(Session["language"]) == "Persian")
                {



                    // Rewrites column 4 of each GridView1 row into a Persian date and time string.
                    // A cell that DateTime.Parse cannot read throws to the outer catch, which
                    // stops the loop and leaves the remaining rows unchanged.
                    for (int i = 0; i <= GridView1.Rows.Count - 1; i++)
                    {



                        DateTime punchTime = DateTime.Parse(GridView1.Rows[i].Cells[4].Text);

                        GridView1.Rows[i].Cells[4].Text = Database.getPersianDateTime(punchTime);




                    }


                }
            }
            catch (Exception ex)
            {

            }

        }

    }
    /// <summary>
    /// Redirects to the page with a GET request, so IsPostBack is false and every count and grid is
    /// rebuilt.
    /// </summary>
    protected void Timer2_Tick(object sender, EventArgs e)
    {
        Response.Redirect("welcome.aspx");
    }
    /// <summary>
    /// Fills the punch panel from the single newest non-manual raw punch on the client date for the
    /// allowed branches and departments. It shows the device, whether the card belongs to staff or
    /// a visitor, the temperature, the date, the time and the stored photo. If nothing matches, the
    /// gg panel is not made visible.
    /// </summary>
    void bindpopup()
    {

        try
        {


            string departmentIds = "";

            if (HttpContext.Current.Session["Department_per"] != null)
            {
                departmentIds = HttpContext.Current.Session["Department_per"].ToString();
                int cnt = departmentIds.Length;

                if (departmentIds.Length == 0)
                {
                    departmentIds = "0";
                }
            }
            else
            {
                departmentIds = "0";

            }

            string branchIds = Session["Branch_per"].ToString();
            string query = "";
            string clientDate = DateTime.Parse(System.Web.HttpContext.Current.Session["ClientDate1"].ToString()).ToString("yyyyMMdd");

            // The date and id filters sit in the ON clause of the inner join with Mst_Branch,
            // where they exclude rows just as a WHERE clause would. Fahrenheit is derived from the
            // text after removing "C": "36.5C" becomes 36.5, then 36.5*9/5+32 = 97.7. Ordering by
            // Tran_MachineRawPunchid descending with top 1 picks the latest punch.
            query = @" select   top 1  a.Machineno as DeviceID, b.CardNo as 'BiometricID',EmpName as 'Emp Name',convert(char(10),PunchDatetime,103) as Punch_Date,convert(char(8),PunchDatetime,108) as Punch_Time,temp as Temp_In_Celsius,  (cast( REPLACE(temp, 'C','') as float  )*9)/5+32  as 'Temp_In_Fahrenheit',Tran_MachineRawPunchid,ImageData  from  Tran_MachineRawPunch a inner join Mst_Employee b on a.CardNo=b.CardNo left join Temprature_data c on a.Tran_MachineRawPunchid=c.Tran_MachineRawPunch  inner join Mst_Branch bs on b.Branchid=bs.branchid     and convert(char(10),a.punchdatetime,112)='" + clientDate + @"'      and b.branchid in(" + branchIds + ")  and  b.Deptid  in (" + departmentIds + ")  and ismanual='N'    order by  Tran_MachineRawPunchid desc";

            DataTable lastPunch = Database.ExecuteTextDataTable(Session["con"].ToString(), query);



            if (lastPunch.Rows.Count > 0)
            {

                gg.Visible = true;
                lblvisitorno.Text = "";
                lblvisitorno.Text = lastPunch.Rows[0]["BiometricID"].ToString();
                lblgateName.Text = lastPunch.Rows[0]["DeviceID"].ToString();

                try
                {
                    // Card number 0 shows "Visitor" and any other number shows "Staff". A
                    // non-numeric id makes int.Parse throw, and the label keeps the raw id.
                    int biometricId = int.Parse(lblvisitorno.Text.Trim());

                    if (biometricId == 0)
                    {
                        lblvisitorno.Text = "Visitor";
                    }
                    else
                    {
                        lblvisitorno.Text = "Staff";
                    }
                }
                catch (Exception ex)
                {

                }


                lblbodytemp.Text = lastPunch.Rows[0]["Temp_In_Celsius"].ToString();
                txtdate.Text = lastPunch.Rows[0]["Punch_Date"].ToString();

                lbltime.Text = lastPunch.Rows[0]["Punch_Time"].ToString();





                #region Image

                try
                {

                    try
                    {

                        // The folder is named after the database in the connection string. For
                        // catalog HRDB and punch id 1234, the path is
                        // ~/AttendancePhoto/HRDB/1234.Jpg. When that file is absent, the profile
                        // icon is shown instead.
                        SqlConnectionStringBuilder sb = new SqlConnectionStringBuilder(HttpContext.Current.Session["con"].ToString());
                        string dbname = sb.InitialCatalog;


                        string photoPath = "~/AttendancePhoto/" + dbname + "/" + lastPunch.Rows[0]["Tran_MachineRawPunchid"].ToString() + ".Jpg";

                        if (!File.Exists(Server.MapPath("~/AttendancePhoto/" + dbname + "/" + lastPunch.Rows[0]["Tran_MachineRawPunchid"].ToString() + ".Jpg")))
                        {
                            Image1.ImageUrl = "~/images/profile-icon.png";
                        }
                        else
                        {
                            Image1.ImageUrl = photoPath;
                        }
                    }
                    catch (Exception ex)
                    {
                    }


                }
                catch (Exception ex)
                {
                    Image1.ImageUrl = "~/Image/NOimage.png";

                }
                #endregion

            }
        }
        catch (Exception ex)
        {
            ex.ToString();
        }
    }
    /// <summary>
    /// Stores "V" in the shared static field and reloads, so Page_Load applies the "container"
    /// class.
    /// </summary>
    protected void btnVertical_Click(object sender, EventArgs e)
    {
        Database.menutype = "V";
        Response.Redirect("welcome.aspx");

    }
    protected void btnHorzental_Click(object sender, EventArgs e)
    {

        // "H" makes Page_Load give the abc element the full-width "container-fluid" class.
        Database.menutype = "H";

        Response.Redirect("welcome.aspx");
    }
    /// <summary>
    /// Reads the SMS settings from the first Sms_Api row. It goes on only when both Active and
    /// AbsentStat are "1". It then builds a request URL for each employee who is absent today by
    /// the server clock, is active, has sms3 = 0 and has a phone number longer than 9 characters.
    /// </summary>
    void SendAbsentSMS()
    {
        try
        {


            DataTable dtApi = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select * from  Sms_Api");
            if (dtApi.Rows.Count > 0)
            {
                // Style 101 writes DateOffice as mm/dd/yyyy, which is the same form
                // DateTime.Now.ToString("MM/dd/yyyy") produces.
                DataTable absentEmployees = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select RowID, e.empid,E.phoneNo,e.empname   FROM Tran_Attendance t,Mst_Employee e  wHERE in1 is null aND   convert(char(10),DateOffice,101)='" + DateTime.Now.ToString("MM/dd/yyyy") + "'  and  e.EmpId=t.EmpId and  e.active=1  And sms3=0 ANd len(e.phoneno )>9");

                if (dtApi.Rows[0]["Active"].ToString().Trim() == "1" && dtApi.Rows[0]["AbsentStat"].ToString().Trim() == "1")
                {

                    for (int i = 0; i <= absentEmployees.Rows.Count - 1; i++)
                    {
                        // The template tokens SID, UID and PWD are replaced first. MSG and MNO are
                        // replaced afterwards on that result. Each Replace acts on the whole
                        // string, so every occurrence of a token is substituted.
                        string URL = dtApi.Rows[0]["S_Api"].ToString().Trim().Replace("SID", dtApi.Rows[0]["SenderID"].ToString().Trim()).Replace("UID", dtApi.Rows[0]["uname"].ToString().Trim()).Replace("PWD", dtApi.Rows[0]["pwd"].ToString().Trim());
                        string message = dtApi.Rows[0]["AbsentSms"].ToString().Trim();
                        // Each "#" becomes the employee name padded with one space on each side. A
                        // template "Dear #," therefore reads "Dear  name ," with doubled spaces.
                        message = (message.Replace("#", " " + absentEmployees.Rows[i]["Empname"].ToString() + " "));
                        URL = URL.Replace("MSG", message).Replace("MNO", absentEmployees.Rows[i]["Phoneno"].ToString());
                        if (absentEmployees.Rows[i]["Phoneno"].ToString().Trim().Length > 0)
                        {
                        }
                    }
                }
            }
        }
        catch (Exception)
        {
        }

    }
    /// <summary>
    /// Sets four labels for the client date within the allowed branches and departments: present
    /// count, late count, active employee total and absent count. Each query has its own try, so a
    /// failing query leaves that label with its markup value. The absent figure depends on the
    /// present and total labels being set first.
    /// </summary>
    private void FIllCount()
    {
        string departmentIds = "";

        try
        {
            #region

            string branchIds = "";

            if (Session["Branch_per"] != null)
            {
                branchIds = Session["Branch_per"].ToString();
                int cnt = branchIds.Length;

                if (branchIds.Length == 0)
                {
                    branchIds = "0";
                }
            }
            else
            {
                Session["Branch_per"] = "0";

            }


            if (HttpContext.Current.Session["Department_per"] != null)
            {
                departmentIds = HttpContext.Current.Session["Department_per"].ToString();
                int cnt = departmentIds.Length;

                if (departmentIds.Length == 0)
                {
                    departmentIds = "0";
                }
            }
            else
            {
                departmentIds = "0";

            }

            try
            {
                // Only employees whose IN1 is longer than 10 characters count as present. The CASE
                // keeps an employee when ReginDate is 8 characters or shorter. It also keeps one
                // with a longer ReginDate if that date plus 45 days is not yet past. For example,
                // a ReginDate 10 days ago is counted, but one 50 days ago is not.
                DataTable dt = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "  Select count(distinct e.empid )  as TotalPresent     FROM Tran_Attendance t,Mst_Employee e  wHERE LEN(IN1)>10 aND   convert(char(10),DateOffice,112)='" + DateTime.Parse(System.Web.HttpContext.Current.Session["ClientDate1"].ToString()).ToString("yyyyMMdd") + "'     And  e.Branchid in(" + branchIds + ") and    e.DeptId in(" + departmentIds + ")  and  e.EmpId=t.EmpId and  (case when   len(ReginDate) > 8 then  DATEADD(DAY, 45, cast(ReginDate as datetime)) else DATEADD(DAY, 45, cast(GETDATE() as datetime)) end) >= GETDATE() ");

                if (dt.Rows.Count > 0)
                {
                    LblPresent.Text = dt.Rows[0]["TotalPresent"].ToString();
                }
            }
            catch (Exception ex)
            {


            }




            try
            {
                // Counts attendance rows with lateArrival above 0, using the same date, id and
                // 45-day filters as the present count. Only the Latetotal column is shown.
                DataTable lateArrivals = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "Select  (Select COUNT(*) from Mst_Employee Where active=1) as TotalEMployee , Count(*) as Latetotal    FROM Tran_Attendance t,Mst_Employee e  wHERE    convert(char(10),DateOffice,112)='" + DateTime.Parse(System.Web.HttpContext.Current.Session["ClientDate1"].ToString()).ToString("yyyyMMdd") + "' And  e.Branchid in(" + branchIds + ") and    e.DeptId in(" + departmentIds + ") and  e.EmpId=t.EmpId  And lateArrival>0 and  (case when   len(ReginDate) > 8 then  DATEADD(DAY, 45, cast(ReginDate as datetime)) else DATEADD(DAY, 45, cast(GETDATE() as datetime)) end) >= GETDATE()  ");
                if (lateArrivals.Rows.Count > 0)
                {
                    LblLAteArrival.Text = lateArrivals.Rows[0]["Latetotal"].ToString();
                }
            }
            catch (Exception ex)
            {


            }



            try
            {
                // Counts active employees in the allowed branches and departments. This is the
                // total that the absent count below is taken from.
                DataTable activeEmployees = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "Select COUNT(Empid) as Empid from Mst_Employee Where    active=1   and     Branchid in(" + branchIds + ") and    DeptId in(" + departmentIds + ")  ");
                if (activeEmployees.Rows.Count > 0)
                {
                    lbltotalemp.Text = activeEmployees.Rows[0]["Empid"].ToString();
                }
            }
            catch (Exception ex)
            {


            }

            try
            {
                // Absent is the total minus the present count, with any minus sign removed. A
                // total of 40 and 43 present gives "-3", which is shown as "3". A label that is
                // not a number makes int.Parse throw, and LblAbsent keeps its old text.
                LblAbsent.Text = (int.Parse(lbltotalemp.Text.Trim()) - int.Parse(LblPresent.Text.Trim())).ToString();
                LblAbsent.Text = LblAbsent.Text.Replace("-", "");

            }
            catch (Exception ex)
            {

                ex.ToString();
            }



            #endregion




        }
        catch (Exception ex)
        {


        }

    }





    /// <summary>
    /// Runs a text query on the session connection and returns the rows. SqlDataAdapter.Fill opens
    /// the closed connection itself and closes it again when done.
    /// </summary>
    private static DataTable GetData(string query)
    {
        DataTable dt = new DataTable();
        SqlCommand cmd = new SqlCommand(query);
        SqlConnection con;
        SqlDataAdapter da = new SqlDataAdapter();
        con = new SqlConnection(HttpContext.Current.Session["con"].ToString());
        cmd.CommandType = CommandType.Text;
        cmd.Connection = con;
        da.SelectCommand = cmd;
        da.Fill(dt);
        return dt;
    }
    #region

    /// <summary>
    /// These fields are static, so one value of each is shared by every request and session in the
    /// application.
    /// </summary>
    public static decimal totalemp;
    public static decimal totalpresent;
    public static decimal tptalabsent;
    public static decimal pinper;
    public static decimal ainper;
    public static decimal linper;
    public static decimal Latetotal;

    #endregion

    protected void Timer1_Tick(object sender, EventArgs e)
    {

    }
    protected void MyPanel_Unload(object sender, EventArgs e)
    {

    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        // Passes null for both sender and arguments.
        MyPanel_Unload(null, null);
    }
    protected void LinkButton1_Click(object sender, EventArgs e)
    {
        Response.Redirect("GenrateErrorSift.aspx");
    }
    protected void cbocolor_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Stored in a static field, so the colour choice applies to every session. The redirect
        // lets Page_Load read it back into cbocolor.
        Database.colorcss = cbocolor.SelectedValue.ToString();

        Response.Redirect("welcome.aspx");
    }
    /// <summary>
    /// Marks machine rows whose LastStatus falls on the client date with the green image. Only that
    /// case sets the image, so other rows keep whatever URL the markup gives Image1. A null
    /// LastStatus, for a machine with no punches, makes DateTime.Parse throw. The inner catch
    /// absorbs it and leaves that row unchanged.
    /// </summary>
    protected void Grid1_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        try
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {



                DataRowView rowView = (DataRowView)e.Row.DataItem;

                #region  colours
                try
                {
                    string statusImage = "/images/redon.png";

                    if (DateTime.Parse(rowView["LastStatus"].ToString()).ToString("yyyyMMdd") == DateTime.Parse(Session["ClientDate1"].ToString()).ToString("yyyyMMdd"))
                    {
                        statusImage = "/images/greenon.png";
                        Image img = e.Row.FindControl("Image1") as Image;
                        img.ImageUrl = statusImage;
                    }
                }
                catch
                {
                }
                #endregion
            }
        }
        catch (Exception ex)
        {
        }
    }
}
