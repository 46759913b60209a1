/*
 * Builds a profile page for the employee whose id is in the session. It shows their details,
 * photo, leave balances for this year, today's attendance and counts for the current month. On
 * first load, Page_Load sets the layout and label language and sends users with no session empid
 * to Default.aspx. It then calls setProfile and FIllCount. Both read Session["empid"] and
 * Session["con"] and build their SQL text from them. Each monthly count runs in its own try block,
 * so a failed query leaves its label unchanged without stopping the others.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Drawing.Imaging;
using TelreVo;
using System.Data.OleDb;
using System.Data;
using System.Net.Mail;
using System.Data.SqlClient;
using System.Data.Sql;
using System.Xml.Serialization;
using System.Data.SqlTypes;
using System.Web.Profile;


public partial class EmployeeProfileOLd : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // Database.menutype "H" gives a full-width container, and any other value gives the
            // fixed-width one.
            if (Database.menutype == "H")
            {
                abc.Attributes.Add("class", "container-fluid");
            }
            else
            {
                abc.Attributes.Add("class", "container");
            }
            // When no language branch matches, the labels keep the text set in the page markup.
            if (Session["language"] == "English")
            {
                lblProfileDetails.Text = "Profile Details";
                lblEmployeeName.Text = "Employee Name";
                lblEmployeeID.Text = "Employee ID";
                lblEmailIDPhone.Text = "Email ID/Phone";
                lblDesignation.Text = "Designation";
                lblAttendanceActivities.Text = "Attendance-Activities";
                lblLeaveBalance.Text = "Leave Balance";
                lblNewsss.Text = "News";
                lblPresentofMonth.Text = "Present of Month";
                lblLateinmonth.Text = "Late in Month";
                lblAbsentofMonth.Text = "Absent of  Month";
            }
            else if (Session["language"] == "Thai")
            {
                lblProfileDetails.Text = "รายละเอียดโปรไฟล์";
                lblEmployeeName.Text = "ชื่อพนักงาน";
                lblEmployeeID.Text = "รหัสพนักงาน";
                lblEmailIDPhone.Text = "รหัสอีเมล / โทรศัพท์";
                lblDesignation.Text = "การแต่งตั้ง";
                lblAttendanceActivities.Text = "ผู้เข้าร่วมกิจกรรมการ";
                lblLeaveBalance.Text = "ออกจากยอดคงเหลือ";
                lblNewsss.Text = "ข่าว";
                lblPresentofMonth.Text = "ปัจจุบันของเดือน";
                lblLateinmonth.Text = "ปลายเดือน";
                lblAbsentofMonth.Text = "ขาดเดือน";
            }
            else if (Session["language"] == "Persian")
            {
                lblProfileDetails.Text = "جزئیات مشخصات";
                lblEmployeeName.Text = "نام کارمند";
                lblEmployeeID.Text = "شناسه کارمند";
                lblEmailIDPhone.Text = "شناسه ایمیل / تلفن";
                lblDesignation.Text = "تعیین";
                lblAttendanceActivities.Text = "شرکت کنندگان";
                lblLeaveBalance.Text = "برهم زدن تعادل";
                lblNewsss.Text = "اخبار";
                lblPresentofMonth.Text = "حضور ماه";
                lblLateinmonth.Text = "ماه بعد";
                lblAbsentofMonth.Text = "بدون ماه";
            }
            else if (Session["language"] == "Arabic")
            {
                lblProfileDetails.Text = "جزئیات مشخصات";
                lblEmployeeName.Text = "اسم الموظف";
                lblEmployeeID.Text = "شناسه کارمند";
                lblEmailIDPhone.Text = "بريد الكتروني /رقم الموبايل";
                lblDesignation.Text = "تكليف";
                lblAttendanceActivities.Text = "اجرائية الحضور ";
                lblLeaveBalance.Text = "رصيد الاجازات";
                lblNewsss.Text = "أخبار";
                lblPresentofMonth.Text = "عرض الشهر";
                lblLateinmonth.Text = "أواخر الشهر";
                lblAbsentofMonth.Text = "غياب الشهر";
            }
            else if (Session["language"] == "Turkish")
            {
                lblProfileDetails.Text = "profil detayları";
                lblEmployeeName.Text = "Calisan ismi";
                lblEmployeeID.Text = "Çalışan kimliği";
                lblEmailIDPhone.Text = "E-posta Kimliği / Telefonu";
                lblDesignation.Text = "Atama";
                lblAttendanceActivities.Text = "Seyirci-Etkinlikler";
                lblLeaveBalance.Text = "Ayrılmak Denge";
                lblNewsss.Text = "Haber";
                lblPresentofMonth.Text = "mevcut of Ay ";
                lblLateinmonth.Text = "geç in Ay ";
                lblAbsentofMonth.Text = "bulunmayan of Ay ";
            }
            // The empid check comes after the labels are set, so a redirected visitor still passes
            // through the language block.
            if (Session["empid"] == null)
            {
            Response.Redirect("Default.aspx"); return;
            }
            setProfile();
            FIllCount();
  
           

        }
    }

    private void setProfile()
    {
        string empcode = Session["empcode"].ToString();
        // The employee row is joined to Mst_designation, so an employee whose desigid has no
        // designation row returns nothing and the labels stay as they were.
        DataTable dt = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "Select empname,Desig_name,EmailAddress,phoneno,convert(char(10),Dateofjoin,103) as Doj,EMpcode,ProfilePic,phoneno from mst_employee  e,mst_designation d  Where  e.desigid=d.desigid and empid=" + Session["empid"].ToString());
        if (dt.Rows.Count > 0)
        {
            Lblempname.Text=dt.Rows[0]["empname"].ToString();
            LblEmcode.Text=dt.Rows[0]["EMpcode"].ToString();
            lbldesig.Text=dt.Rows[0]["Desig_name"].ToString();
            LblMob.Text=dt.Rows[0]["EmailAddress"].ToString()+","+dt.Rows[0]["phoneno"].ToString();
            // A database NULL arrives as DBNull.Value, not null, so this test passes. The byte[]
            // cast then throws, the exception is caught, and Procfilepic keeps its existing
            // source.
            if(dt.Rows[0]["ProfilePic"] !=null)
            {
                try
                {
                Byte[] bytes=(Byte[])dt.Rows[0]["ProfilePic"];
                string strBase64 =Convert.ToBase64String(bytes, 0, bytes.Length);
                // The bytes are always labelled image/png in the data URI, whatever format they
                // were stored in.
                Procfilepic.Src= "data:image/png;base64,"+strBase64; 
                }
                catch (Exception ex)
                {
                   
                }
            }
        }
        string currentYear=DateTime.Now.Year.ToString();
        // Each opening row for this year gives one grid row per leave type. Consume sums
        // LeaveAmount and Balance subtracts the sum of LeaveValue, both for this employee and
        // year. Opening 12 with LeaveValue totalling 3 gives Balance 9. isnull makes an unused
        // type show 0 and the full opening.
        DataTable leaveBalances = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(),
 "Select m.Opening,(select isnull(sum(LeaveAmount),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode" +
" and Empid=" + Session["empid"].ToString() + " and year(DateOffice)=" + currentYear + ") as Consume" +
",m.Opening-(select isnull(sum(LeaveValue),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode" +
" and Empid=" + Session["empid"].ToString() + " and year(DateOffice)=" + currentYear + ") as Balance, m.LTypeCode as Leave from " +
" Mst_LeaveOpening m  where Empid=" + Session["empid"].ToString() + " and YearNo=" + currentYear);
        GridView1.EmptyDataText = "No Data Found";
        GridView1.DataSource = leaveBalances;
        GridView1.DataBind();
    }
    private void FIllCount()
    {
        try
        {
            // Today's row is found by comparing the date as mm/dd/yyyy text. Style 101 on the SQL
            // side and "MM/dd/yyyy" in .NET must match for a row to appear. Style 108 with
            // VARCHAR(5) keeps only hh:mm of the in time.
            DataTable dtToday = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(),
"SELECT     me.EmpCode, me.EmpName AS [EmployeeName],  Right(CONVERT(VARCHAR(5),Ta.IN1,108),7) AS [InTime]," +
"Right(CONVERT(VARCHAR(7),Ta.OUT2,108),7)   AS [OutTime],  Ta.STATUS AS Status  FROM " +
" dbo.Tran_Attendance AS Ta ,dbo.Mst_Employee AS me, dbo.Mst_Department where    me.DeptId = dbo.Mst_Department.DeptId and" +
" Ta.EmpId = me.EmpId  and me.empid=" + Session["empid"].ToString() + @" and convert(varchar(10),ta.dateoffice,101)='" + System.DateTime.Now.ToString("MM/dd/yyyy") + "' order by dateoffice");
            GridView2.EmptyDataText = "No Data Found";
            GridView2.DataSource = dtToday;
            GridView2.DataBind();
            string SQL = "Select NewsText  FROM Mst_News  wHERE BranchId=" + Session["empid"].ToString() + "";
            DataTable dtNews = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), SQL);
            int count= dtNews.Rows.Count;
            DataTable dt = null;
            try
            {
                 // A SUM with no GROUP BY always returns one row. When nothing matches, that row
                 // holds NULL and the label ends up empty. Only rows whose IN1 value is longer
                 // than ten characters and whose presentvalue is positive in the current month are
                 // added.
                 dt = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(),
"Select  sum(presentvalue) as TotalPresent" +
"    FROM Tran_Attendance t,Mst_Employee e  wHERE LEN(IN1)>10 aND" +
"" +
"  presentvalue>0  and   year(DateOffice)=" + DateTime.Now.Year +
" And  month(DateOffice)=" + DateTime.Now.Month + " and   e.empid=" + Session["empid"].ToString() + " and" +
"  e.EmpId=t.EmpId and  e.active=1");
                if(dt.Rows.Count>0)
                {
                    lblPrentofmonth.Text=dt.Rows[0]["TotalPresent"].ToString();
                }
            }
            catch(Exception ex)
            {
              
            }
            try
            {
                // Latetotal counts this month's attendance rows with lateArrival above zero.
                // TotalEMployee is computed but no label shows it.
                dt = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(),
"Select  (Select COUNT(*) from Mst_Employee Where active=1) as TotalEMployee , Count(*) as Latetotal" +
"    FROM Tran_Attendance t,Mst_Employee e  wHERE   " +
" year(DateOffice)=" + DateTime.Now.Year+
" And  month(DateOffice)=" + DateTime.Now.Month + "  And  e.empid=" + Session["empid"].ToString() + "  and" +
"  e.EmpId=t.EmpId  And lateArrival>0 and e.active=1 ");

                if (dt.Rows.Count > 0)
                {
                    // COUNT returns 0 rather than NULL, so the label shows "0" when the employee
                    // was never late.
                    lbllate.Text=dt.Rows[0]["Latetotal"].ToString();
                }
            }
            catch
            {
                
            }
            try
            {
                dt = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(),
"Select sum(t.absentvalue) as Empid from Mst_Employee e,tran_Attendance t Where active=1 and  e.empid=t.empid And year(DateOffice)=" + DateTime.Now.Year + " And  month(DateOffice)=" + DateTime.Now.Month +
               "  and    e.empid=" + Session["empid"].ToString() + "");
                if (dt.Rows.Count > 0)
                {
                    // The absence sum is read from the column aliased Empid in the query above.
                    object absentSum = dt.Rows[0]["Empid"];
                    // A NULL sum shows "0". Otherwise "0.##" drops trailing zeros, so 2.50 shows
                    // as "2.5" and 3.00 as "3".
                    lblabsent.Text = absentSum == DBNull.Value ? "0" : Convert.ToDecimal(absentSum).ToString("0.##");
                }
            }
            catch(Exception ex)
            {
                
            }
        }
        catch
        {

        }
    }
    
  
}
