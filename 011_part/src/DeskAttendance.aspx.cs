/*
 * Records desk check-in and check-out with a camera snapshot for the logged-in employee. Page_Load
 * fills static connection settings on Database, creates the DeskAttendance table and a photo
 * folder named after the session database if they are missing, shows the employee's details and
 * binds today's records. BtnSave_Click decodes the base64 snapshot from HiddenField1. If the
 * employee already has a DeskAttendance row dated today, it sets ExitTime and saves {id}Out.Jpg;
 * otherwise it inserts a row and saves {newid}In.Jpg. Grid1_RowDataBound shows those files for
 * each row by id, falling back to a profile icon.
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
        // These are static fields, assigned on every load including postbacks, and shared by all
        // requests in the application.
        Database._WF_APPLICATION1 = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
        Database._WF_APPLICATION = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
        Database.FingerDevicePort = ConfigurationManager.ConnectionStrings["FingerDevicePort"].ConnectionString;
        Database.FaceDevicePort = ConfigurationManager.ConnectionStrings["FaceDevicePort"].ConnectionString;
        if (!IsPostBack)
        {
            try
            {
                // When the table already exists, SQL Server raises an error that the empty catch
                // absorbs, so this acts as create-if-missing.
                Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "create Table  DeskAttendance(id int identity(1, 1), Empid int, EntryTime Datetime, ExitTime Datetime, Remark1 Nvarchar(255)) ");
            }
            catch (Exception ex) { }

            try
            {
                SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(System.Web.HttpContext.Current.Session["con"].ToString());
                var databasename = builder.InitialCatalog;
                // Photos are kept per database (InitialCatalog from the session connection
                // string), so ids from different databases do not collide on disk.
                string dir_path = Server.MapPath("~/DeskAttendance/" + databasename);

                if (!Directory.Exists(dir_path))
                { Directory.CreateDirectory(dir_path); }



            }
            catch (Exception ex) { }

            try
            {
                // A missing empid throws NullReferenceException here, and the catch sends the user
                // to the login page; Response.Redirect ends the current response.
                string empId = Session["empid"].ToString();
            }
            catch (Exception ex)
            {
                Response.Redirect("default.aspx");
            }
            try
            {
                DataTable employeeRows = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select empid,Empcode, empname,Desig_Names ,Dept_Names  from mst_employee   where  empid=" + int.Parse(Session["empid"].ToString()) + " ");
                if (employeeRows.Rows.Count > 0)
                {
                    txtempcode.Text = employeeRows.Rows[0]["Empcode"].ToString();
                    TxtemployeeName.Text = employeeRows.Rows[0]["empname"].ToString();
                    txtDepartment.Text = employeeRows.Rows[0]["Dept_Names"].ToString();
                    txtdesignation.Text = employeeRows.Rows[0]["Desig_Names"].ToString();

                }
            }
            catch (Exception ex)
            { }
            BindData();
        }
    }
    private void BindData()
    {
        // Times use style 108 cut to char(5), so 09:05:33 shows as "09:05". Both dateoffice and
        // Entrytime must be today (style 112, yyyyMMdd), and the inner joins need a
        // Tran_Attendance row as well, so a desk entry without today's device attendance is not
        // listed.
        string query = " select convert(char(5), entrytime, 108) as Desk_Check_In  ,convert(char(5), Exittime, 108) as Desk_Check_Out, convert(char(5), in1, 108) as Device_In_Punch  ,convert(char(5), out2, 108) as Device_Out_Punch ,EmpCode,EmpName ,t.EmpId, D.id from  Mst_Employee m, Tran_Attendance  t , DeskAttendance D  where m.empid = t.empid and m.empid = d.empid  and  convert(char(10), dateoffice,112)='" + System.DateTime.Now.ToString("yyyyMMdd") + "' and convert(char(10), Entrytime,112)='" + System.DateTime.Now.ToString("yyyyMMdd") + "'   and  m.empid=" + int.Parse(Session["empid"].ToString()) + "  ";

        DataTable deskRows = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), query);
        Grid1.DataSource = deskRows;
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
            // The file name is the DeskAttendance id plus "In.Jpg", matching the name
            // BtnSave_Click uses when it saves a check-in photo.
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
            // Same lookup for the check-out photo, which BtnSave_Click saves as {id}Out.Jpg.
            string outFilename = "~/DeskAttendance/" + databasename + "/" + rowView["id"].ToString().Trim() + "Out.Jpg";
            try
            {

                if (!File.Exists(Server.MapPath("~/DeskAttendance/" + databasename + "/" + rowView["id"].ToString() + "Out.Jpg")))
                {
                    ((System.Web.UI.WebControls.Image)e.Row.FindControl("Image2")).ImageUrl = "~/images/profile-icon.png";
                }

                else
                {
                    ((System.Web.UI.WebControls.Image)e.Row.FindControl("Image2")).ImageUrl = outFilename;


                }
            }
            catch (Exception ex)
            { }


        }

    }
    protected void btnVertical_Click(object sender, EventArgs e)
    {
        // menutype is static, so this layout choice applies to every user until it is changed
        // again; Adhar_E_Kyc reads it on load.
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
    protected void BtnSave_Click(object sender, EventArgs e)
    {


        string empId = "";
        try
        {
            empId = Session["empid"].ToString();
        }
        catch (Exception ex)
        {
            Response.Redirect("default.aspx");
        }
        // The aggregate with isnull always returns exactly one row, so the block below runs
        // whenever the query succeeds.
        DataTable maxIdRows = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "select isnull(max(id),1) as  dts from DeskAttendance");
        string newid = "NA";
        if (maxIdRows.Rows.Count > 0)
        {
            newid = maxIdRows.Rows[0]["dts"].ToString();





            string imageBase64 = HiddenField1.Value;
            // Only a PNG data-URL prefix is removed; ten characters or fewer counts as no snapshot
            // and falls through to rebinding and opening the modal.
            imageBase64 = imageBase64.Replace("data:image/png;base64,", "");
            if (imageBase64.Length > 10)
            {

                // An existing row for today means this save is a check-out; each later save
                // updates ExitTime again and overwrites the Out image.
                DataTable todayRows = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "select id, empid,ExitTime from DeskAttendance where empid=" + int.Parse(empId) + "  and convert(char(10), Entrytime,112)='" + System.DateTime.Now.ToString("yyyyMMdd") + "' ");
                if (todayRows.Rows.Count > 0)
                {
                    newid = todayRows.Rows[0]["id"].ToString();
                    // ExitTime is written before the image is decoded, so an invalid snapshot
                    // still records the exit but shows the capture-photo message.
                    Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "update  DeskAttendance  set  ExitTime=getdate() where id=" + todayRows.Rows[0]["id"].ToString() + "");



                    try
                    {
                        using (var image = new MemoryStream(Convert.FromBase64String(imageBase64.Trim())))
                        {
                            {
                                // Bitmap throws ArgumentException when the bytes are not an image,
                                // which lands in the catch below.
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
                try
                {
                    using (var image = new MemoryStream(Convert.FromBase64String(imageBase64.Trim())))
                    {
                        {
                            // The image is decoded before the insert, so an invalid snapshot
                            // leaves no check-in row.
                            using (var Tempimage = new System.Drawing.Bitmap(image))
                            {

                                SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(System.Web.HttpContext.Current.Session["con"].ToString());
                                var databasename = builder.InitialCatalog;
                                string dir_path = Server.MapPath("~/DeskAttendance/" + databasename);
                                // The returned id names the In photo file, tying it to the row
                                // that Grid1_RowDataBound looks up.
                                int newcomplaintno = TelreVo.BusinessObject.Insert_Desk_Attendance(HttpContext.Current.Session["con"].ToString(), int.Parse(empId), System.DateTime.Now);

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
        
        BindData();
        // Reached only when the snapshot is missing or too short; it rebinds the grid and runs the
        // client-side openModal1 function.
        System.Web.UI.ScriptManager.RegisterStartupScript(this, this.GetType(), "openModa1l1", "openModal1();", true);
        return;

    }

    protected void Button1_Click(object sender, EventArgs e)
    {
        // Always shows the same fixed alert text.
        string script = "<script> alert('Message: Invalid Username Or Password')</script>";
        this.Page.RegisterStartupScript("vv", script.ToString());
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
