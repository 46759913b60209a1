/*
 * Master page for the employee area. On every request it fills the footer and brand labels from
 * connection-string entries. It also sends any visitor whose session lacks an employee id or
 * connection back to the default page. On the first request of a page it styles the navigation
 * from the shared Database.menutype and Database.colorcss values, translates the menu captions by
 * the session's language entry and puts the display name on the logout link. Click handlers end
 * the session, open the pricing page or pass the search box text to the employee list.
 */
using System;
using System.Configuration;
using System.Web.UI;
using System.Web.UI.WebControls;

public partial class EmpSite : System.Web.UI.MasterPage
{
    /// <summary>
    /// Ends the visit by removing every session entry and then sends the browser to the default
    /// page.
    /// </summary>
    protected void lbllogout_Click(object sender, EventArgs e)
    {

        Session.Clear();

        Response.Redirect("default.aspx");

    }
    protected void Page_Load(object sender, EventArgs e)
    {
        // The footer text is kept as a connection-string entry. When the "Fotter" entry is
        // missing, the indexer returns null and reading ConnectionString throws, because this read
        // is not wrapped in a try like the brand lookup below.
        lblfotter.Text = ConfigurationManager.ConnectionStrings["Fotter"].ConnectionString;
        try
        {
            lblbrand.Text = ConfigurationManager.ConnectionStrings["CompanyName"].ConnectionString;
        }
        catch (Exception)
        {

        }
        // Reads the same company-name entry a second time for another label, this time without a
        // guard.
        s2.Text = ConfigurationManager.ConnectionStrings["CompanyName"].ConnectionString;
        // Either session entry missing means the visitor is not signed in.
        // Response.Redirect(string) ends the current response, so nothing below runs for such a
        // visitor.
        if (Session["empid"] == null || Session["con"] == null)
        {
            Response.Redirect("Default.aspx");
        }
        // Menu styling and captions are set only on the first request of a page. On postbacks the
        // control attributes and label texts come back from view state.
        if (!IsPostBack)
        {
            // "H" selects the horizontal layout, whose classes carry a "1" suffix such as
            // site-menubar1 and site-menu-item1. Any other value, including null, is set to "V"
            // and gets the plain classes. The value is a static member of Database, so it is
            // shared by every session of the application.
            if (Database.menutype == "H")
            {
                Database.menutype = "H";
                sitenavbarcollapseemp.Attributes.Add("class", "site-menubar site-menubar1 site-menubar-light");
                // The colour theme class comes from the same shared Database class and is applied
                // in both layouts.
                main122.Attributes.Add("class", Database.colorcss);
                ea1.Attributes.Add("class", "site-menu site-menu1 list-inline");
                ea2.Attributes.Add("class", "site-menu-item site-menu-item1 active");
                ea3.Attributes.Add("class", "site-menu-item site-menu-item1 has-sub");
                ea4.Attributes.Add("class", "site-menu-sub site-menu-sub1 site-menu-sub11");
                ea5.Attributes.Add("class", "site-menu-item site-menu-item1");
                ea6.Attributes.Add("class", "site-menu-item site-menu-item1");
                ea7.Attributes.Add("class", "site-menu-item site-menu-item1");
                ea8.Attributes.Add("class", "site-menu-item site-menu-item1");
                eb.Attributes.Add("class", "site-menu-item site-menu-item1 has-sub");
                eb1.Attributes.Add("class", "site-menu-sub site-menu-sub1 site-menu-sub21");
                eb2.Attributes.Add("class", "site-menu-item site-menu-item1 has-sub");
                eb3.Attributes.Add("class", "site-menu-item site-menu-item1 has-sub");
                eb4.Attributes.Add("class", "site-menu-item site-menu-item1 has-sub");
                eb5.Attributes.Add("class", "site-menu-item site-menu-item1 has-sub");
            }
            else
            {
                Database.menutype = "V";
                sitenavbarcollapseemp.Attributes.Add("class", "site-menubar site-menubar site-menubar-light");
                main122.Attributes.Add("class", Database.colorcss);
                ea1.Attributes.Add("class", "site-menu site-menu list-inline");
                ea2.Attributes.Add("class", "site-menu-item site-menu-item active");
                ea3.Attributes.Add("class", "site-menu-item site-menu-item has-sub");
                ea4.Attributes.Add("class", "site-menu-sub site-menu-sub site-menu-sub11");
                ea5.Attributes.Add("class", "site-menu-item site-menu-item");
                ea6.Attributes.Add("class", "site-menu-item site-menu-item");
                ea7.Attributes.Add("class", "site-menu-item site-menu-item");
                ea8.Attributes.Add("class", "site-menu-item site-menu-item");
                eb.Attributes.Add("class", "site-menu-item site-menu-item has-sub");
                eb1.Attributes.Add("class", "site-menu-sub site-menu-sub site-menu-sub21");
                eb2.Attributes.Add("class", "site-menu-item site-menu-item has-sub");
                eb3.Attributes.Add("class", "site-menu-item site-menu-item has-sub");
                eb4.Attributes.Add("class", "site-menu-item site-menu-item has-sub");
                eb5.Attributes.Add("class", "site-menu-item site-menu-item has-sub");
            }
            // Captions are chosen by the session's language entry. When none of the five branches
            // applies, the captions written in the markup stay as they are.
            if (Session["language"] == "English")
            {
                txtDashboard.Text = "Dashboard";
                txtTransaction.Text = "Transaction";
                Label10.Text = "Leave Applicaton List";
                Label2.Text = "Leave Applicaton";
                Label3.Text = "Manual Punch";
                Label4.Text = "Change Password";
                Label5.Text = "Daily Report";
                Label6.Text = "Monthly Report";
                Label7.Text = "Salary Report";
                Label8.Text = "Leave Report";
                Label9.Text = "Report";
            }
            else if (Session["language"] == "Thai")
            {
                txtDashboard.Text = "กระดานหลัก";
                txtTransaction.Text = "รายการ";
                Label10.Text = "ออกจากรายการคำขอ";
                Label2.Text = "ออกจาก ใบสมัคร";
                Label3.Text = "คู่มือ หมัด";
                Label4.Text = "เปลี่ยนแปลง รหัสผ่าน";
                Label5.Text = "ประจำวัน รายงาน";
                Label6.Text = "รายเดือน รายงาน";
                Label7.Text = "เงินเดือน รายงาน";
                Label8.Text = "ออกจาก รายงาน";
                Label9.Text = "รายงาน";

            }
            else if (Session["language"] == "Persian")
            {
                txtDashboard.Text = "داشبورد";
                txtTransaction.Text = "انتقال";
                Label10.Text = "لیست اپلیکیشن را ترک کنید";
                Label2.Text = "ترک اعتیاد";
                Label3.Text = "پانچ دستی";
                Label4.Text = "تغییر رمز عبور";
                Label5.Text = "گزارش روزانه";
                Label6.Text = "گزارش ماهانه";
                Label7.Text = "گزارش حقوق و دستمزد";
                Label8.Text = "گزارش را ترک کنید";
                Label9.Text = "گزارش";

            }
            else if (Session["language"] == "Arabic")
            {
                // The Arabic branch is the only one that also relabels the logout link. This text
                // is then replaced by the display-name caption at the end of this block.
                lbllogout.Text = "خروج";
                txtDashboard.Text = "لوحة القيادة";
                txtTransaction.Text = "عمل تجاري - صفقة";
                Label10.Text = "ترك قائمة أبليكاتون";
                Label2.Text = "تطبيق المغادرة ";
                Label3.Text = "بصمة يدوية";
                Label4.Text = "تغيير كلمة المرور";
                Label5.Text = "تقرير يومى ";
                Label6.Text = "تقرير شهرى ";
                Label7.Text = "تقرير الراتب";
                Label8.Text = "تقرير الاجازة/المغادرة";
                Label9.Text = "تقارير";

            }
            else if (Session["language"] == "Turkish")
            {
                txtDashboard.Text = "Gosterge paneli";
                txtTransaction.Text = "Islem";
                Label10.Text = "Uygulama Listesinden Ayrıl";
                Label2.Text = "Ayrilma basvuru";
                Label3.Text = "Manuel giris ";
                Label4.Text = "Sifre degistir";
                Label5.Text = "Gunluk Rapor";
                Label6.Text = "Aylik Rapor";
                Label7.Text = "Maas raporu";
                Label8.Text = "Ayrılmak Rapor";
                Label9.Text = "Rapor";

            }
            if (Session["empid"] == null)
            {
                Response.Redirect("Default.aspx");
                return;
            }
            if (Session["con"] == null)
            {

                Response.Redirect("Default.aspx");
                return;
            }
            // Runs last, so it overrides any translated logout text. For example, a DisplayName of
            // "Admin" gives "Log Out:Admin", and a missing name gives "Log Out:".
            lbllogout.Text = "Log Out:" + Session["DisplayName"];

        }
    }



    /// <summary>
    /// Sets the individual sign-in entries to null and then clears the whole session, so the end
    /// state matches lbllogout_Click. Branch_per is set to an empty string rather than null, but
    /// Clear removes it like the rest.
    /// </summary>
    protected void LinkButton1_Click(object sender, EventArgs e)
    {
        Session["uid"] = null;
        Session["per"] = null;
        Session["Branch_per"] = "";
        Session["utype"] = null;
        Session["empid"] = null;
        Session["uid"] = null;
        Session["empcode"] = null;
        Session["cardno"] = null;
        Session["DisplayName"] = null;
        Session["Company_per"] = null; Session["PID"] = null;
        Session.Clear();
        Response.Redirect("Default.aspx");
    }
    protected void LinkButton2_Click(object sender, EventArgs e)
    {
        // Registers a startup script under the key "vv" that opens the pricing page in a
        // fixed-size popup once the page renders.
        Page.RegisterStartupScript("vv", "<script>window.open('NewPrice.htm', 'popup_window', 'width=750,height=830,left=100,top=100,resizable=no')</script>");

    }

    protected void ImageButton1_Click(object sender, ImageClickEventArgs e)
    {
        // Navigates the whole window to the pricing page instead of opening a popup.
        Response.Redirect("NewPrice.htm");
    }


    protected void txtsearch_TextChanged(object sender, EventArgs e)
    {
        // Fires when the search box posts back after its text changes. The trimmed text becomes
        // the searchemp query value, so "  ab12 " leads to employeeList.aspx?searchemp=ab12.
        Response.Redirect("employeeList.aspx?searchemp=" + txtsearch.Text.Trim());
    }
}
