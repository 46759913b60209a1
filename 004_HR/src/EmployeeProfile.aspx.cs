/*
 * Shows the signed-in employee's profile page: contact details, yearly leave balances, today's
 * attendance, this month's present, late and absent counts, and a chart of late arrivals. It also
 * lets the employee check and save a Telegram bot token and chat id. On first load, Page_Load sets
 * the layout and label language, then calls setProfile, FIllCount and bindchart in turn. All three
 * read Session["empid"] and the connection string in Session["con"], so both must be set before
 * the page loads. Postbacks only run the button handlers, which keep the values already on the
 * page.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.IO;
using System.Net;
using Newtonsoft.Json.Linq;
using System.Web.UI.HtmlControls;

public partial class EmployeeProfile : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Layout, labels and data are only filled on the first request; on postback the controls
        // keep their values through view state.
        if (!IsPostBack)
        {
            if (Database.menutype == "H")
            {
                abc.Attributes.Add("class", "container-fluid");
            }
            else
            {
                abc.Attributes.Add("class", "container");
            }

            // Any language not listed below, or a missing Session["language"], leaves the label
            // text from the markup unchanged.
            if (Session["language"] as string == "English")
            {
                lblProfileDetails.Text = "Profile Details";
                lblEmployeeName.Text = "Employee Name";
                lblEmployeeID.Text = "Employee ID";
                lblEmailIDPhone.Text = "Phone";
                lblDesignation.Text = "Designation";
                lblAttendanceActivities.Text = "Attendance-Activities";
                lblLeaveBalance.Text = "Leave Balance";
                lblNewsss.Text = "News";
                lblPresentofMonth.Text = "Present of Month";
                lblLateinmonth.Text = "Late in Month";
                lblAbsentofMonth.Text = "Absent of  Month";

            }
            else if (Session["language"] as string == "Thai")
            {
                lblProfileDetails.Text = "รายละเอียดโปรไฟล์";
                lblEmployeeName.Text = "ชื่อพนักงาน";
                lblEmployeeID.Text = "รหัสพนักงาน";
                lblEmailIDPhone.Text = " โทรศัพท์";
                lblDesignation.Text = "การแต่งตั้ง";
                lblAttendanceActivities.Text = "ผู้เข้าร่วมกิจกรรมการ";
                lblLeaveBalance.Text = "ออกจากยอดคงเหลือ";
                lblNewsss.Text = "ข่าว";
                lblPresentofMonth.Text = "ปัจจุบันของเดือน";
                lblLateinmonth.Text = "ปลายเดือน";
                lblAbsentofMonth.Text = "ขาดเดือน";
            }
            else if (Session["language"] as string == "Persian")
            {
                lblProfileDetails.Text = "جزئیات مشخصات";
                lblEmployeeName.Text = "نام کارمند";
                lblEmployeeID.Text = "شناسه کارمند";
                lblEmailIDPhone.Text = "شناسه ایمیل";
                lblDesignation.Text = "تعیین";
                lblAttendanceActivities.Text = "شرکت کنندگان";
                lblLeaveBalance.Text = "برهم زدن تعادل";
                lblNewsss.Text = "اخبار";
                lblPresentofMonth.Text = "حضور ماه";
                lblLateinmonth.Text = "ماه بعد";
                lblAbsentofMonth.Text = "بدون ماه";
            }
            else if (Session["language"] as string == "Arabic")
            {
                lblProfileDetails.Text = "جزئیات مشخصات";
                lblEmployeeName.Text = "اسم الموظف";
                lblEmployeeID.Text = "شناسه کارمند";
                lblEmailIDPhone.Text = "رقم الموبايل";
                lblDesignation.Text = "تكليف";
                lblAttendanceActivities.Text = "اجرائية الحضور ";
                lblLeaveBalance.Text = "رصيد الاجازات";
                lblNewsss.Text = "أخبار";
                lblPresentofMonth.Text = "عرض الشهر";
                lblLateinmonth.Text = "أواخر الشهر";
                lblAbsentofMonth.Text = "غياب الشهر";
            }
            else if (Session["language"] as string == "Turkish")
            {
                lblProfileDetails.Text = "profil detayları";
                lblEmployeeName.Text = "Calisan ismi";
                lblEmployeeID.Text = "Çalışan kimliği";
                lblEmailIDPhone.Text = " Telefonu";
                lblDesignation.Text = "Atama";
                lblAttendanceActivities.Text = "Seyirci-Etkinlikler";
                lblLeaveBalance.Text = "Ayrılmak Denge";
                lblNewsss.Text = "Haber";
                lblPresentofMonth.Text = "mevcut of Ay ";
                lblLateinmonth.Text = "geç in Ay ";
                lblAbsentofMonth.Text = "bulunmayan of Ay ";
            }
            // The labels are set before this check, but the redirect ends the request, so no data
            // query runs without an employee id.
            if (Session["empid"] == null)
            {
                Response.Redirect("Default.aspx");
                return;
            }
            // setProfile runs first because it adds the Telegram columns that its own profile
            // SELECT reads.
            setProfile();
            FIllCount();
            bindchart();
        }
    }
    /// <summary>
    /// Runs a plain-text query against the session's connection string and returns the filled
    /// table. SqlDataAdapter.Fill opens and closes the connection itself, so the caller never opens
    /// it.
    /// </summary>
    static DataTable GetData(string query)
    {
        DataTable dt = new DataTable();
        SqlCommand cmd = new SqlCommand(query);
        SqlConnection con = new SqlConnection(System.Web.HttpContext.Current.Session["con"].ToString());
        SqlDataAdapter sda = new SqlDataAdapter();
        cmd.CommandType = CommandType.Text;
        cmd.Connection = con;
        sda.SelectCommand = cmd;
        sda.Fill(dt);
        return dt;
    }
    protected void btn_GetChatid_Click(object sender, EventArgs e)
    {
        // A token must be more than 5 characters after trimming; shorter input does nothing and
        // shows no message.
        if (txtTelegramToken.Text.Trim().Length > 5)
        {
            string chatId = Getchatid(txtTelegramToken.Text);
            // Getchatid returns "" on any failure, so a result longer than 3 characters is taken
            // as a valid chat id.
            if (chatId.Length > 3)
            {
                TxtTelegramchat_id.Text = chatId;
                lblmessage.Text = "Telegram Token verified ";
            }
            else
            {
                lblmessage.Text = "Telegram Token not verified try again";
            }
        }
    }
    /// <summary>
    /// Calls the Telegram Bot API getUpdates method for the token and returns the sender id from
    /// the first update whose "from" object serializes to more than 100 characters. Returns "" if
    /// the request fails, the body is 100 characters or shorter, parsing fails, or no update
    /// qualifies.
    /// </summary>
    private string Getchatid(string Token)
    {
        string chatId = "";
        // Forces TLS 1.2 for the whole process before the HTTPS call, because the endpoint needs
        // it.
        System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
        HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create("https://api.telegram.org/bot" + Token + "/getUpdates");
        HttpWebResponse myHttpWebResponse;
        try
        {
            myHttpWebResponse = (HttpWebResponse)webRequest.GetResponse();
        }
        catch (WebException)
        {
            // Any HTTP or network error, such as an invalid token, returns the empty chat id.
            return chatId;
        }
        Stream responseStream = myHttpWebResponse.GetResponseStream();
        StreamReader reader = new StreamReader(responseStream);
        string jsondata = reader.ReadToEnd();
        responseStream.Close();
        reader.Close();
        // Responses of 100 characters or fewer are not parsed, so the chat id stays "".
        if (jsondata.Length > 100)
        {
            try
            {
                JObject updates = JObject.Parse(jsondata);

                // Updates without a "message" or "from" node throw here and land in the catch,
                // which returns "".
                foreach (JToken update in updates["result"])
                {
                    var fromUser = update["message"]["from"];

                    var fromJson = fromUser.ToString();

                    if (fromJson.Length > 100)
                    {
                        chatId = fromUser.Value<string>("id");
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                chatId = "";
            }

        }
        return chatId;

    }
    /// <summary>
    /// Binds the bar chart to this month's days on which the employee arrived late. X is the date
    /// in SQL Server style 6 (dd mon yy), and Y is the dbo.convertTime value of LateArrival, in
    /// date order.
    /// </summary>
    void bindchart()
    {
        DataTable dt = GetData(string.Format("select     convert(char(10),dateoffice,6) as dates, dbo.convertTime(LateArrival) as late " +
            "from   tran_attendance " +
            " where  LateArrival>0  " +
            "  and month(dateoffice)='" + DateTime.Now.Month + "' and year(dateoffice)='" + DateTime.Now.Year + "' and  empid=" + Session["empid"].ToString() + " " +
            " Order by     dateoffice"));

        chtCategoriesProductCountBarChart.Series["Categories"].XValueMember = "dates";
        chtCategoriesProductCountBarChart.Series["Categories"].YValueMembers = "late";
        chtCategoriesProductCountBarChart.DataSource = dt;
        chtCategoriesProductCountBarChart.DataBind();
    }
    private void setProfile()
    {


        // All four ALTERs share one try: if one throws, for example because the column already
        // exists, the rest are skipped and the error is ignored.
        try
        {
            Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(),
                " Alter Table Dbo.Mst_Employee Add TeleGramapi Nvarchar(225)");
            Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(),
            " Alter Table Mst_employee Add chatid Nvarchar(50)");
            Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(),
               " Alter Table Dbo.Mst_User Add TeleGramapi Nvarchar(155)");
            Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(),
           " Alter Table dbo.Mst_User Add chatid Nvarchar(50)");


        }
        catch (Exception ex)
        {
        }

        // Read but never used; it still throws if Session["empcode"] is missing.
        string empCode = Session["empcode"].ToString();

        DataTable dtProfile = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "Select   TeleGramapi,chatid ,empname,Desig_name,EmailAddress,phoneno,convert(char(10),Dateofjoin,103) as Doj,EMpcode,ProfilePic,phoneno from mst_employee  e,mst_designation d  Where  e.desigid=d.desigid and empid=" + Session["empid"].ToString() + " ");
        // If the employee has no matching designation row, the profile fields keep their markup
        // defaults.
        if (dtProfile.Rows.Count > 0)
        {
            txtTelegramToken.Text = dtProfile.Rows[0]["TeleGramapi"].ToString().Trim();
            TxtTelegramchat_id.Text = dtProfile.Rows[0]["chatid"].ToString().Trim();
            Lblempname.Text = dtProfile.Rows[0]["empname"].ToString();
            LblEmcode.Text = dtProfile.Rows[0]["EMpcode"].ToString();
            lbldesig.Text = dtProfile.Rows[0]["Desig_name"].ToString();
            Lblemail.Text = dtProfile.Rows[0]["EmailAddress"].ToString();
            LblMob.Text = dtProfile.Rows[0]["phoneno"].ToString();
            if (dtProfile.Rows[0]["ProfilePic"] != null)
            {
                try
                {
                    // The photo folder is named after the database (Initial Catalog) in the
                    // session connection string, so each database has its own UserPhoto subfolder.
                    SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(System.Web.HttpContext.Current.Session["con"].ToString());
                    string dbName = builder.InitialCatalog;
                    Img1.Src = "~/UserPhoto/" + dbName + "/" + Session["empid"].ToString().Trim() + ".Jpg";
                    // If no file named <empid>.Jpg exists, the default profile icon is shown
                    // instead.
                    if (!File.Exists(Server.MapPath("~/UserPhoto/" + dbName + "/" + Session["empid"].ToString().Trim() + ".Jpg")))
                    {
                        Img1.Src = "~/images/profile-icon.png";
                    }
                }
                catch (Exception ex)
                {

                }
            }

        }
        string currentYear = System.DateTime.Now.Year.ToString();
        // Builds one row per leave type opened for the employee this year. Consume sums
        // LeaveAmount, and Balance is Opening minus the sum of LeaveValue, both from this year's
        // attendance. For example, Opening 12 with LeaveValue total 3 gives Balance 9. ISNULL
        // makes a type with no usage return 0.
        DataTable dt = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "Select m.Opening,(select isnull(sum(LeaveAmount),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + Session["empid"].ToString() +
            " and year(DateOffice)=" + currentYear + ") as Consume,m.Opening-(select isnull(sum(LeaveValue),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + Session["empid"].ToString() +
            " and year(DateOffice)=" + currentYear + ") as Balance, m.LTypeCode as Leave from  Mst_LeaveOpening m " +
            " where Empid=" + Session["empid"].ToString() + " and YearNo=" + currentYear + "" + "");
        GridView1.EmptyDataText = "No Data Found";
        GridView1.DataSource = dt;
        GridView1.DataBind();
    }
    /// <summary>
    /// Fills today's attendance grid and the month counters for present, late and absent. Each
    /// counter has its own try, so one failing query leaves its label unchanged without stopping
    /// the others. A failure in the grid or news queries skips all counters.
    /// </summary>
    void FIllCount()
    {
        try
        {
            //------------------Employee Attendance-------------------------------------
            DataTable dtToday = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "SELECT     me.EmpCode, me.EmpName AS [EmployeeName],  Right(CONVERT(VARCHAR(5),Ta.IN1,108),7) AS [InTime],"
                + " Right(CONVERT(VARCHAR(7),Ta.OUT2,108),7)   AS [OutTime],  Ta.STATUS AS Status  FROM dbo.Tran_Attendance AS Ta "
                + " ,dbo.Mst_Employee AS me, dbo.Mst_Department where    me.DeptId = dbo.Mst_Department.DeptId and Ta.EmpId = me.EmpId  "
                + " and me.empid=" + Session["empid"].ToString() + " and convert(varchar(10),ta.dateoffice,101)='" + DateTime.Now.ToString("MM/dd/yyyy") + "' " +
                " order by dateoffice");
            GridView2.EmptyDataText = "No Data Found";
            GridView2.DataSource = dtToday;
            GridView2.DataBind();

            string query = "Select NewsText " +
                         " FROM Mst_News  wHERE " +
                         "BranchId=" + Session["empid"].ToString() + "";
            DataTable dtNews = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), query);

            int countnews = dtNews.Rows.Count;
            try
            {
                // Sums presentvalue for this month's rows whose IN1 is longer than 10 characters;
                // only an active employee is counted.
                DataTable dtPresent = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "Select  sum(presentvalue) as TotalPresent    FROM Tran_Attendance t,Mst_Employee e " +
                    " wHERE LEN(IN1)>10 aND  presentvalue>0  and   year(DateOffice)=" + System.DateTime.Now.Year + " And  month(DateOffice)=" + System.DateTime.Now.Month + " and   e.empid=" + Session["empid"].ToString() + " and  e.EmpId=t.EmpId and  e.active=1");
                if (dtPresent.Rows.Count > 0)
                {
                    lblPrentofmonth.Text = dtPresent.Rows[0]["TotalPresent"].ToString();
                    // SUM over no rows gives NULL, which becomes "" here and is shown as "0".
                    if (lblPrentofmonth.Text.Trim() == "")
                    {
                        lblPrentofmonth.Text = "0";
                    }
                }
                else
                {
                    lblPrentofmonth.Text = "0";
                }
            }
            catch (Exception ex)
            {

            }
            try
            {
                // Latetotal counts this month's rows with lateArrival above 0; TotalEMployee is
                // read but not shown. The label is set only when the query returns a row.
                DataTable countlate = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "Select  (Select COUNT(*) from Mst_Employee Where active=1) as TotalEMployee , Count(*) as Latetotal    FROM Tran_Attendance t,Mst_Employee e " +
                    " wHERE    year(DateOffice)=" + System.DateTime.Now.Year + " And  month(DateOffice)=" + System.DateTime.Now.Month + "  And  e.empid=" + Session["empid"].ToString() + "  and  e.EmpId=t.EmpId  And lateArrival>0 and e.active=1 ");
                if (countlate.Rows.Count > 0)
                {
                    lbllate.Text = countlate.Rows[0]["Latetotal"].ToString();
                }
            }
            catch (Exception ex)
            {
            }
            try
            {
                DataTable countabsent = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "Select sum(t.absentvalue) as Empid from Mst_Employee e,tran_Attendance t Where active=1 and  e.empid=t.empid And year(DateOffice)= " + System.DateTime.Now.Year + " " +
                    " And  month(DateOffice)=" + System.DateTime.Now.Month + "  and    e.empid=" + Session["empid"].ToString() + "");
                if (countabsent.Rows.Count > 0)
                {
                    object absentSum = countabsent.Rows[0]["Empid"];
                    // A NULL sum (no rows this month) shows "0"; otherwise up to two decimals
                    // without trailing zeros, so 2.50 shows as "2.5" and 3.00 as "3".
                    lblabsent.Text = absentSum == DBNull.Value ? "0" : Convert.ToDecimal(absentSum).ToString("0.##");
                }
            }
            catch (Exception ex)
            {
            }
        }
        catch (Exception ex)
        {

        }
    }
    /// <summary>
    /// Saves the token and chat id fields to the employee's own row with a parameterized UPDATE.
    /// The text is saved as typed, whether or not it was checked.
    /// </summary>
    protected void btnsave_Click(object sender, EventArgs e)
    {
        try
        {
            using (SqlConnection con = new SqlConnection(System.Web.HttpContext.Current.Session["con"].ToString()))
            using (SqlCommand cmd = new SqlCommand("update   Mst_employee   set  TeleGramapi=@TeleGramapi, chatid=@chatid  where   empid=@empid ", con))
            {
                cmd.Parameters.AddWithValue("@TeleGramapi", txtTelegramToken.Text.Trim());
                cmd.Parameters.AddWithValue("@chatid", TxtTelegramchat_id.Text.Trim());
                cmd.Parameters.AddWithValue("@empid", Session["empid"].ToString());
                con.Open();
                cmd.ExecuteNonQuery();
            }
            string script = "<script> alert('Message: Employee master update successfully')</script>";
            // This older overload adds no script tags itself, so the string includes them. Any
            // exception before this line is swallowed and no message is shown.
            this.Page.RegisterStartupScript("vv", script.ToString());
        }
        catch (Exception ex)
        {

        }
    }
}
