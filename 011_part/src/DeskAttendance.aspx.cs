/*
 * Records a camera-backed desk check-in and check-out for the logged-in employee and lists today's
 * record next to the device punches. Page_Load sets the shared Database connection strings, makes
 * sure the DeskAttendance table and a per-database photo folder exist, fills the employee fields
 * and calls BindData. BtnSave_Click uses today's DeskAttendance row to decide whether a click is
 * an entry (insert plus <id>In.Jpg) or an exit (ExitTime update plus <id>Out.Jpg), then rebinds
 * the grid. Grid1_RowDataBound maps each row's id back to those files. Session["con"] supplies the
 * connection for every query, and its InitialCatalog names the photo folder.
 */
using System;
using System.Web.UI;
using System.Web;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Configuration;
using TelreVo;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using System.Data;
using System.Web.UI.HtmlControls;
using FKWeb;
using System.IO;

public partial class DeskAttendance : System.Web.UI.Page
{

    public System.Data.DataTable DataTable { get; private set; }
    public static int Rwid;
    protected void Page_Load(object sender, EventArgs e)
    {
        // These Database settings are assigned on every request, postbacks included, from the
        // SqlConnFkWeb, FingerDevicePort and FaceDevicePort entries.
        Database._WF_APPLICATION1 = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
        Database._WF_APPLICATION = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
        Database.FingerDevicePort = ConfigurationManager.ConnectionStrings["FingerDevicePort"].ConnectionString;
        Database.FaceDevicePort = ConfigurationManager.ConnectionStrings["FaceDevicePort"].ConnectionString;
        if (!IsPostBack)
        {
            try
            {
                // Creates the DeskAttendance table on first load. Once the table exists the
                // statement fails and the exception is ignored, so later visits leave the existing
                // table as it is.
                Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "create Table  DeskAttendance(id int identity(1, 1), Empid int, EntryTime Datetime, ExitTime Datetime, Remark1 Nvarchar(255)) ");
            }
            catch (Exception ex) { }

            try
            {
                // Photos live under ~/DeskAttendance/<database name>, taken from the
                // InitialCatalog of the session connection string, so each database gets its own
                // folder.
                SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(System.Web.HttpContext.Current.Session["con"].ToString());
                var databasename = builder.InitialCatalog;
                string dir_path = Server.MapPath("~/DeskAttendance/" + databasename);

                if (!Directory.Exists(dir_path))
                { Directory.CreateDirectory(dir_path); }



            }
            catch (Exception ex) { }

            try
            {
                // A missing empid makes ToString throw, and the catch redirects to default.aspx;
                // Response.Redirect ends the request there.
                string hell1 = Session["empid"].ToString();
            }
            catch (Exception ex)
            {
                Response.Redirect("default.aspx");
            }
            try
            {
                // empid is parsed to int before it goes into the SQL text. A non-numeric session
                // value therefore throws, the error is swallowed, and the fields stay blank.
                DataTable dt1 = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select empid,Empcode, empname,Desig_Names ,Dept_Names  from mst_employee   where  empid=" + int.Parse(Session["empid"].ToString()) + " ");
                if (dt1.Rows.Count > 0)
                {
                    txtempcode.Text = dt1.Rows[0]["Empcode"].ToString();
                    TxtemployeeName.Text = dt1.Rows[0]["empname"].ToString();
                    txtDepartment.Text = dt1.Rows[0]["Dept_Names"].ToString();
                    txtdesignation.Text = dt1.Rows[0]["Desig_Names"].ToString();

                }
            }
            catch (Exception ex)
            { }
            BindData();
        }
    }
    private void BindData()
    {
        // Selects the current employee's rows where both the attendance day (dateoffice) and the
        // desk entry fall on today, comparing them as yyyyMMdd text via style 112. Times show as
        // HH:mm because style 108 is cut to five characters, so 09:15:30 becomes 09:15. D.id is
        // kept so each grid row can find its photo files.
        string sqlstr1 = " select convert(char(5), entrytime, 108) as Desk_Check_In  ,convert(char(5), Exittime, 108) as Desk_Check_Out, convert(char(5), in1, 108) as Device_In_Punch  ,convert(char(5), out2, 108) as Device_Out_Punch ,EmpCode,EmpName ,t.EmpId, D.id from  Mst_Employee m, Tran_Attendance  t , DeskAttendance D  where m.empid = t.empid and m.empid = d.empid  and  convert(char(10), dateoffice,112)='" + System.DateTime.Now.ToString("yyyyMMdd") + "' and convert(char(10), Entrytime,112)='" + System.DateTime.Now.ToString("yyyyMMdd") + "'   and  m.empid=" + int.Parse(Session["empid"].ToString()) + "  ";

        DataTable dt1 = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), sqlstr1);
        Grid1.DataSource = dt1;
        Grid1.DataBind();
        Grid1.ShowHeaderWhenEmpty = true;
        Grid1.EmptyDataText = "No Data Found";

    }

    protected void Grid1_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            DataRowView rowView = (DataRowView)e.Row.DataItem;
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(System.Web.HttpContext.Current.Session["con"].ToString());
            var databasename = builder.InitialCatalog;
            // For row id 7 the photos are <folder>/7In.Jpg and <folder>/7Out.Jpg. A missing file
            // falls back to the generic profile icon, and any error leaves that image unset.
            string filename = "~/DeskAttendance/" + databasename + "/" + rowView["id"].ToString().Trim() + "In.Jpg";
            try
            {

                if (!File.Exists(Server.MapPath("~/DeskAttendance/" + databasename + "/" + rowView["id"].ToString() + "In.Jpg")))
                {
                    ((System.Web.UI.WebControls.Image)e.Row.FindControl("Image1")).ImageUrl = "~/images/profile-icon.png";
                }

                else
                {
                    ((System.Web.UI.WebControls.Image)e.Row.FindControl("Image1")).ImageUrl = filename;


                }
            }
            catch (Exception ex)
            { }
            string filename1 = "~/DeskAttendance/" + databasename + "/" + rowView["id"].ToString().Trim() + "Out.Jpg";
            try
            {

                if (!File.Exists(Server.MapPath("~/DeskAttendance/" + databasename + "/" + rowView["id"].ToString() + "Out.Jpg")))
                {
                    ((System.Web.UI.WebControls.Image)e.Row.FindControl("Image2")).ImageUrl = "~/images/profile-icon.png";
                }

                else
                {
                    ((System.Web.UI.WebControls.Image)e.Row.FindControl("Image2")).ImageUrl = filename1;


                }
            }
            catch (Exception ex)
            { }


        }

    }
    protected void btnVertical_Click(object sender, EventArgs e)
    {
        // Switches the shared menu layout to vertical; Page_Load in Adhar_E_Kyc reads the same
        // Database.menutype to choose its container class.
        Database.menutype = "V";
        Response.Redirect("welcome.aspx");
    }

    protected void btnHorzental_Click(object sender, EventArgs e)
    {
        Database.menutype = "H";
        Response.Redirect("welcome.aspx");
    }
    private void clearandset(string gatepass)
    {
    }
    /// <summary>
    /// The hidden field carries the camera capture as a PNG data URL. If 10 or fewer characters
    /// remain after the prefix is removed, no record is written; the page just rebinds and calls
    /// openModal1 in the browser.
    /// </summary>
    protected void BtnSave_Click(object sender, EventArgs e)
    {


        string sc1 = "";
        try
        {
            sc1 = Session["empid"].ToString();
        }
        catch (Exception ex)
        {
            Response.Redirect("default.aspx");
        }
        // An aggregate without GROUP BY returns exactly one row, so this branch is always taken.
        // Both later paths replace newid with the record's own id.
        DataTable dt5 = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "select isnull(max(id),1) as  dts from DeskAttendance");
        string newid = "NA";
        if (dt5.Rows.Count > 0)
        {
            newid = dt5.Rows[0]["dts"].ToString();





            string bimage1 = HiddenField1.Value;
            bimage1 = bimage1.Replace("data:image/png;base64,", "");
            if (bimage1.Length > 10)
            {

                // An existing row for today makes this click an exit. ExitTime is updated before
                // the image is decoded, so a bad image still records the exit but shows the
                // capture message. Repeated exits overwrite both ExitTime and <id>Out.Jpg.
                DataTable dt6 = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "select id, empid,ExitTime from DeskAttendance where empid=" + int.Parse(sc1) + "  and convert(char(10), Entrytime,112)='" + System.DateTime.Now.ToString("yyyyMMdd") + "' ");
                if (dt6.Rows.Count > 0)
                {
                    newid = dt6.Rows[0]["id"].ToString();
                    Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "update  DeskAttendance  set  ExitTime=getdate() where id=" + dt6.Rows[0]["id"].ToString() + "");



                    try
                    {
                        using (var image = new MemoryStream(Convert.FromBase64String(bimage1.Trim())))
                        {
                            {
                                using (var Tempimage = new System.Drawing.Bitmap(image))
                                {

                                    SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(System.Web.HttpContext.Current.Session["con"].ToString());
                                    var databasename = builder.InitialCatalog;
                                    string dir_path = Server.MapPath("~/DeskAttendance/" + databasename);
                                    LblResult.Text = "Message: Desk Attendance Out Mark Successfully !";



                                    Tempimage.Save(dir_path + "/" + newid + "Out.Jpg");
                                    HiddenField1.Value = "";

                                    BindData();

                                }
                            }
                        }

                    }
                    catch (Exception ex)
                    {

                        LblResult.Text = "Message: Required to Capture Photo from Camera!'";
                        return;
                    }
                    LblResult.Text = "Message: Desk Attendance Out Mark Successfully !";
                    return;
                }
                // No row for today means an entry. The bitmap is decoded first and the insert
                // follows, so invalid image data creates no record. The id returned by
                // Insert_Desk_Attendance names the <id>In.Jpg file.
                try
                {
                    using (var image = new MemoryStream(Convert.FromBase64String(bimage1.Trim())))
                    {
                        {
                            using (var Tempimage = new System.Drawing.Bitmap(image))
                            {

                                SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(System.Web.HttpContext.Current.Session["con"].ToString());
                                var databasename = builder.InitialCatalog;
                                string dir_path = Server.MapPath("~/DeskAttendance/" + databasename);
                                int newcomplaintno = TelreVo.BusinessObject.Insert_Desk_Attendance(HttpContext.Current.Session["con"].ToString(), int.Parse(sc1), System.DateTime.Now);

                                LblResult.Text = "Message: Desk Attendance In Mark Successfully !'";

                                Tempimage.Save(dir_path + "/" + newcomplaintno + "In.Jpg");
                                HiddenField1.Value = "";

                                BindData();

                            }
                        }
                    }

                }
                catch (Exception ex)
                {

                    LblResult.Text = "Message: Required to Capture Photo from Camera!'";
                    return;
                }
                return;
            }


        }
        
        // Reached only when no usable image was supplied. The startup script calls the page's
        // client-side openModal1 function.
        BindData();
        System.Web.UI.ScriptManager.RegisterStartupScript(this, this.GetType(), "openModa1l1", "openModal1();", true);
        return;

    }

    protected void Button1_Click(object sender, EventArgs e)
    {
        // Registers a startup alert with a fixed message under key "vv"; a second registration
        // with the same key in one request is ignored.
        string cc1 = "<script> alert('Message: Invalid Username Or Password')</script>";
        this.Page.RegisterStartupScript("vv", cc1.ToString());
    }

    protected void Grid1_RowCommand(object sender, GridViewCommandEventArgs e)
    { }

    protected void txtContactNumber_TextChanged(object sender, EventArgs e)
    {
    }
    protected void Button3_Click(object sender, EventArgs e)
    {
        Response.Redirect("EmployeeProfile.aspx");
    }
}
