/*
 * Runs a visitor register and gate pass page. On the first load it adds the visitor table and
 * columns to the session's database, ignoring any that already exist, then fills the department,
 * designation and employee lists from the session's branch and department permissions and shows
 * recent visitors in the grid. Saving either inserts a new visitor, stores the captured photo
 * named by the new id and shows the pass, or, when a grid row was picked for editing, only updates
 * that visitor's status and out time. The Rwid value in ViewState links a grid selection to the
 * next save, and is cleared once that update is written.
 */
using System;
using System.Data;
using System.Configuration;
using System.Linq;

using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Drawing;
using System.IO;
public partial class Vtms : System.Web.UI.Page
{
    /// <summary>
    /// Id of the visitor row loaded from the grid for editing. It is kept in ViewState so it
    /// survives postbacks, and 0 means nothing is selected, so BtnSave_Click inserts instead of
    /// updating.
    /// </summary>
    public int Rwid
    {
        get { return ViewState["Rwid"] == null ? 0 : (int)ViewState["Rwid"]; }
        set { ViewState["Rwid"] = value; }
    }

    public DataTable DataTable
    {
        get;
        private set;

    }
    /// <summary>
    /// The connection strings are copied into the static Database fields on every request,
    /// postbacks included, but schema setup and list binding happen only on the first load.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        Database._WF_APPLICATION = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;

        Database._WF_APPLICATION = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
        Database.FingerDevicePort = ConfigurationManager.ConnectionStrings["FingerDevicePort"].ConnectionString;
        Database.FaceDevicePort = ConfigurationManager.ConnectionStrings["FaceDevicePort"].ConnectionString;
        if (!IsPostBack)
        {
            // Both statements share one try, so when the column already exists the ALTER throws
            // and the reset to 0 is skipped, leaving existing visitor_per values untouched.
            try
            {

                Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "Alter Table    mst_user  Add  visitor_per int ");
                Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "update    mst_user  set   visitor_per=0 ");
            }
            catch (Exception ex)
            {

            }
            try
            {
                // Once the table exists this CREATE throws and the error is ignored, so it only
                // takes effect against a database without Visitorinfo.
                Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "CREATE TABLE [dbo].[Visitorinfo]([id][int] IDENTITY(1, 1) NOT NULL, [NumberofPersons][nvarchar](10) NULL,[VisitorName][nvarchar](255) NULL,[Deptid][int] NULL,[Desigid][int] NULL,[Emailaddress][nvarchar](255) NULL,[ContactNumber][nvarchar](255) NULL,[Address][nvarchar](255) NULL,[ToMeet][nvarchar](255) NULL,[Dateandtime][datetime] NULL,[FloorNo][nvarchar](50) NULL,[PreparedBy][nvarchar](150) NULL,[VisitorCompany][nvarchar](255) NULL,[Accessories][nvarchar](255) NULL,[Status][nvarchar](255) NULL,[SecurityLevel][nvarchar](255) NULL,[IdProofCategory][nvarchar](255) NULL, [IdProof][nvarchar](255) NULL,[InTime][datetime] NULL,[Outtime][datetime] NULL,[NumberofIssueCard][nvarchar](20) NULL,[carddvalidity][nvarchar](20) NULL, [imagepath][nvarchar](500) NULL,[ToMeetid][int] NULL,[visitper][nvarchar](500) NULL,[Remark][nvarchar](255) NULL, [Dept_Names][nvarchar](255) NULL,[Desig_Names][nvarchar](255) NULL) ON[PRIMARY] ");


            }
            catch (Exception ex)
            {

            }

            try
            {
                // Runs on every first load, so users with parent_user_id 1 get visitor_per 1 again
                // even if it was changed.
                Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "update    mst_user  set   visitor_per=1 where  parent_user_id=1  ");

            }
            catch (Exception ex)
            {

            }
            try
            {
                // Adds the two name columns to tables created without them, and fails harmlessly
                // when they are already there.
                string query = "alter table Visitorinfo add  Dept_Names  nvarchar(255),Desig_Names  nvarchar(255)";

                Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), query);
            }
            catch (Exception ex)
            {

            }
            try
            {
                // Copies department and designation names into each visitor row by joining on the
                // stored ids; with an inner join, rows whose id has no match keep their old name.
                Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "Update   Visitorinfo  set       Dept_Names = dept.Dept_Name  from Visitorinfo emp  INNER JOIN  Mst_department dept on emp.deptid=dept.deptid ");
                Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), " Update   Visitorinfo  set       desig_names = dept.desig_name  from Visitorinfo emp  INNER JOIN  Mst_designation dept on emp.desigid=dept.desigid  ");

            }
            catch (Exception ex)
            {

            }
            // Branch_per is a comma-separated id list pasted into IN(...); a missing or empty
            // value becomes "0" so the clause stays well formed, and a missing value is also
            // written back to the session.
            string Branch_per = "";
            if (Session["Branch_per"] != null)
            {
                Branch_per = Session["Branch_per"].ToString();
                if (Branch_per.Length == 0)
                {
                    Branch_per = "0";
                }
            }
            else
            {
                Session["Branch_per"] = "0";
                Branch_per = "0";
            }

            // Only departments that have employees in the permitted branches are listed, and
            // because of Select * the first column is taken as the value and the second as the
            // text.
            DataTable departments = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select Distinct * from dbo.mst_Department  where Deptid in(Select Distinct DeptID  from dbo.mst_employee Where  BranchId in(" + Branch_per + ")) order by dept_name");
            cboDeptid.DataSource = departments;
            cboDeptid.DataTextField = departments.Columns[1].ToString();
            cboDeptid.DataValueField = departments.Columns[0].ToString();
            cboDeptid.DataBind();

            // Designations are listed with column 0 as the id and column 1 as the shown name.
            DataTable designations = TelreVo.BusinessObject.SelectMst_DesignationList();
            cboDesigid.DataSource = designations;
            cboDesigid.DataValueField = designations.Columns[0].ToString();
            cboDesigid.DataTextField = designations.Columns[1].ToString();
            cboDesigid.DataBind();


            // Employees are limited by branch and by Session["Department_per"], which has no
            // fallback, so a missing value throws here; the shown text joins name and code with a
            // slash.
            DataTable employees = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select  empid,empname+'/'+empcode as empname from  mst_employee   where   BranchId in(" + Branch_per + ")  and  Deptid in(" + Session["Department_per"].ToString() + ") order by Empname  ");
            cboToMeet.DataSource = employees;
            cboToMeet.DataTextField = employees.Columns[1].ToString();
            cboToMeet.DataValueField = employees.Columns[0].ToString();
            cboToMeet.DataBind();

            binddata();

            // Only the first company by CompanyId is shown on the pass; a missing Company_per
            // session value throws.
            if (Session["Company_per"].ToString().Length > 0)
            {
                string companyIds = Session["Company_per"].ToString();

                DataTable companies = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), " SELECT companyname  FROM dbo.Mst_Company  where companyId in(" + companyIds + ") Order by [CompanyId] ");
                if (companies.Rows.Count > 0)
                {
                    lblcompvisitpass.Text = companies.Rows[0]["CompanyNAme"].ToString();
                }
            }


        }
    }
    /// <summary>
    /// Shows visitors whose InTime date falls from three days ago through today. The yyyyMMdd
    /// strings and style 112 compare like dates, so a run on the 10th of a month covers the 7th
    /// through the 10th whatever the hour, and rows without an InTime drop out. Times are cut to
    /// hh:mm by style 108 and the entry date uses style 103.
    /// </summary>
    void binddata()
    {
        DateTime fromDate = DateTime.Now.AddDays(-3);
        DataTable visitors = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "select id, VisitorNAme,contactNumber,EMailAddress,Visitorcompany  ,convert(char(10),InTime,103) as EntryDate,convert(char(5),InTime,108) as InTime,convert(char(5),OutTime,108) as OutTime,Status  from Visitorinfo where convert(char(10),InTime,112) between '" + fromDate.ToString("yyyyMMdd") + "' and '" + DateTime.Now.ToString("yyyyMMdd") + "'  order by  id desc  ");

        Grid1.DataSource = visitors;
        Grid1.DataBind();
        Grid1.ShowHeaderWhenEmpty = true;



        Grid1.EmptyDataText = "No More Data Found";

    }
    /// <summary>
    /// Doubles each single quote so the value stays inside one quoted SQL literal, e.g. O'Neil
    /// becomes O''Neil; null becomes an empty string.
    /// </summary>
    static string SqlText(string value)
    {
        return value == null ? "" : value.Replace("'", "''");
    }
    /// <summary>
    /// Stores the menu layout choice in Database.menutype before leaving for the welcome page; the
    /// horizontal handler below does the same with "H".
    /// </summary>
    protected void btnVertical_Click(object sender, EventArgs e)
    {
        Database.menutype = "V"; Response.Redirect("welcome.aspx");
    }
    protected void btnHorzental_Click(object sender, EventArgs e)
    {
        Database.menutype = "H"; Response.Redirect("welcome.aspx");
    }

    /// <summary>
    /// Fills the gate pass labels from the current form, with gatepass as the printed pass number.
    /// Each of the three dropdowns must have a selected item or SelectedItem is null and this
    /// throws; "hh" gives a 12-hour time with no AM/PM marker.
    /// </summary>
    void clearandset(string gatepass)
    {


        lbldate.Text = DateTime.Now.ToString("dd-MM-yyyy");
        lbltime.Text = DateTime.Now.ToString("hh:mm");
        lblgatepassno.Text = gatepass;
        lblvisitorname.Text = txtVisitorName.Text;
        lblcompany.Text = txtVisitorCompany.Text;
        lblcontactno.Text = txtContactNumber.Text;
        lbltomeet.Text = cboToMeet.SelectedItem.Text;
        lbldepartment.Text = cboDeptid.SelectedItem.Text;
        lbldesignation.Text = cboDesigid.SelectedItem.Text;
        lblaccessories.Text = txtAccessories.Text;
        lblfloorno.Text = txtFloorNo.Text;
        lblcardno.Text = txtNumberofIssueCard.Text.Trim();
        lblperpose.Text = visitper.Text.Trim();
        lblvalidtime.Text = cbocarddvalidity.Text;




    }
    /// <summary>
    /// Required fields are checked in order and the first empty one shows an alert and stops the
    /// save; email, address and company may be blank.
    /// </summary>
    protected void BtnSave_Click(object sender, EventArgs e)
    {

        if (txtVisitorName.Text.Trim() == "")
        {
            string message = "<script> alert('Message: Required Visitor Name')</script>";
            Page.RegisterStartupScript("vv", message.ToString());
            return;
        }
        if (txtContactNumber.Text.Trim() == "")
        {
            string message = "<script> alert('Message: Required Visitor Contact Number')</script>";
            Page.RegisterStartupScript("vv", message.ToString());
            return;
        }
        if (txtIdProof.Text.Trim() == "")
        {
            string message = "<script> alert('Message: Required id Proof')</script>";
            Page.RegisterStartupScript("vv", message.ToString());
            return;
        }

        if (visitper.Text.Trim() == "")
        {
            string message = "<script> alert('Message: Required Visitor Purpose')</script>";
            Page.RegisterStartupScript("vv", message.ToString());
            return;
        }
        // With no row selected a new visitor is inserted; otherwise only the status and out time
        // of the selected row are written, and other edited fields are not saved.
        if (Rwid == 0)
        {

            // The result table is ignored. The three int.Parse calls throw if a dropdown value is
            // empty, InTime comes from the database server clock, and Outtime stays null until
            // sign-out.
            Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "insert into Visitorinfo(VisitorName,VisitorCompany,Address,ContactNumber,Emailaddress,IdProofCategory,IdProof,Accessories,NumberofIssueCard,Status,Deptid,Desigid,ToMeetid,ToMeet,FloorNo,visitper,Remark,InTime,carddvalidity) Values('" + SqlText(txtVisitorName.Text.Trim()) +
            "' ,'" + SqlText(txtVisitorCompany.Text.Trim()) +
            "','" + SqlText(txtAddress.Text.Trim()) +
            "','" + SqlText(txtContactNumber.Text.Trim()) +
            "','" + SqlText(txtEmailaddress.Text.Trim()) +
            "','" + SqlText(cboIdProofCategory.SelectedValue.ToString()) +
            "','" + SqlText(txtIdProof.Text.Trim()) +
            "','" + SqlText(txtAccessories.Text.Trim()) +
            "','" + SqlText(txtNumberofIssueCard.Text.Trim()) +
            "','" + SqlText(cboStatus.SelectedValue.ToString()) +
            "'," + int.Parse(cboDeptid.SelectedValue.ToString()) +
            "," + int.Parse(cboDesigid.SelectedValue.ToString()) +
            "," + int.Parse(cboToMeet.SelectedValue.ToString()) +
            ",'" + SqlText(cboToMeet.SelectedItem.Text.ToString()) +
            "','" + SqlText(txtFloorNo.Text.Trim()) +
            "','" + SqlText(visitper.Text.Trim()) +
            "','" + SqlText(txtRemark.Text.Trim()) +

            "',getdate(),'" + SqlText(cbocarddvalidity.Text.Trim()) +

            "')");

            try
            {
                // Refreshes the copied department and designation names for every visitor row,
                // which covers the row just inserted.
                Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "Update   Visitorinfo  set       Dept_Names = dept.Dept_Name  from Visitorinfo emp  INNER JOIN  Mst_department dept on emp.deptid=dept.deptid ");
                Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), " Update   Visitorinfo  set       desig_names = dept.desig_name  from Visitorinfo emp  INNER JOIN  Mst_designation dept on emp.desigid=dept.desigid  ");

            }
            catch (Exception ex)
            {

            }

            // The new row's id is taken as the highest id after the insert, and isnull turns an
            // empty table into 0; this id names both the photo file and the pass.
            DataTable maxIdRows = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "select isnull(max(id),0) as  dts from Visitorinfo");
            string fname = "NA";
            if (maxIdRows.Rows.Count > 0)
            {
                fname = maxIdRows.Rows[0]["dts"].ToString();

                try
                {
                    // HiddenField1 holds the camera image as a PNG data URL from the browser.
                    // After the prefix is stripped, ten characters or fewer are treated as no
                    // photo.
                    string fullData = HiddenField1.Value;

                    fullData = fullData.Replace("data:image/png;base64,", "");
                    if (fullData.Length > 10)
                    {
                        using (MemoryStream ms = new MemoryStream(Convert.FromBase64String(fullData.Trim())))
                        {

                            using (Bitmap bitmap = new Bitmap(ms))
                            {
                                // The image folder is chosen by the database name in the session's
                                // connection string, so each database keeps its own VisitorImage
                                // subfolder, and the file is saved as the id with a .Jpg
                                // extension.
                                System.Data.SqlClient.SqlConnectionStringBuilder builder = new System.Data.SqlClient.SqlConnectionStringBuilder(Session["Con"].ToString());

                                string dbName = builder.InitialCatalog;

                                String prefix = Server.MapPath("~/VisitorImage/" + dbName + "");
                                bitmap.Save(prefix + "/" + fname + ".Jpg");

                                // Cleared only after a successful save, so the photo is not posted
                                // again. Any failure, such as bad base64 or a missing folder, is
                                // ignored, and the visitor row stays saved without a photo.
                                HiddenField1.Value = "";
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                }





            }




            // Fills the pass, then asks the browser to run openModal and loadvisitimg after the
            // page loads; binddata rebinds the grid so the new visitor appears in it.
            clearandset(fname);
            ScriptManager.RegisterStartupScript(this, this.GetType(), "Pop", "openModal();", true);


            ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "text", "loadvisitimg()", true);
            binddata();

        }
        else
        {
            // Sets the out time to now whatever status is chosen, then clears Rwid so the form
            // goes back to insert mode.
            Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "update Visitorinfo set status='" + SqlText(cboStatus.SelectedValue.ToString()) + "',Outtime=getdate() where id=" + Rwid + "");
            Rwid = 0;
            binddata();
        }


    }

    /// <summary>
    /// Shows a fixed invalid-login alert under the same "vv" key used by the save validation
    /// messages.
    /// </summary>
    protected void Button1_Click(object sender, EventArgs e)
    {
        string message = "<script> alert('Message: Invalid Username Or Password')</script>";
        Page.RegisterStartupScript("vv", message.ToString());
    }
    /// <summary>
    /// Handles only the "SendMail" row command. With CheckBox1 ticked it loads the row into the
    /// form and sets Rwid for editing; otherwise it flips the row's status straight away.
    /// </summary>
    protected void Grid1_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        string signstatus = "Sign In";

        if (e.CommandName != "SendMail")
        {
            return;
        }
        // The command source must be a Button. A button reading "Sign In" sets the status to "Sign
        // Out", and any other text sets "Sign In".
        if ((e.CommandSource as Button).Text == "Sign In")
        {
            signstatus = "Sign Out";
        }
        else
        {
            signstatus = "Sign In";
        }

        int visitorId = Convert.ToInt32(e.CommandArgument);
        if (CheckBox1.Checked)
        {
            Rwid = visitorId;
            DataTable visitor = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "select * from  Visitorinfo where id=" + Rwid + " ");
            if (visitor.Rows.Count > 0)
            {
                txtVisitorName.Text = visitor.Rows[0]["VisitorName"].ToString();
                txtVisitorCompany.Text = visitor.Rows[0]["VisitorCompany"].ToString();
                txtAddress.Text = visitor.Rows[0]["Address"].ToString();
                txtContactNumber.Text = visitor.Rows[0]["ContactNumber"].ToString();
                txtEmailaddress.Text = visitor.Rows[0]["Emailaddress"].ToString();
                // Setting SelectedValue throws if the stored value is not in the bound list, e.g.
                // a department no longer listed for the user's branches, which also applies to the
                // department, designation and to-meet lists below.
                cboIdProofCategory.SelectedValue = visitor.Rows[0]["IdProofCategory"].ToString();
                txtIdProof.Text = visitor.Rows[0]["IdProof"].ToString();
                txtAccessories.Text = visitor.Rows[0]["Accessories"].ToString();
                txtNumberofIssueCard.Text = visitor.Rows[0]["NumberofIssueCard"].ToString();
                cboStatus.SelectedValue = visitor.Rows[0]["Status"].ToString();

                cboDeptid.SelectedValue = visitor.Rows[0]["Deptid"].ToString();
                cboDesigid.SelectedValue = visitor.Rows[0]["Desigid"].ToString();
                cboToMeet.SelectedValue = visitor.Rows[0]["ToMeetid"].ToString();
                txtFloorNo.Text = visitor.Rows[0]["FloorNo"].ToString();
                visitper.Text = visitor.Rows[0]["visitper"].ToString();
                txtRemark.Text = visitor.Rows[0]["Remark"].ToString();
            }


        }
        else
        {
            if (visitorId > 0)
            {
                // Outtime is stamped with the current time on both sign-in and sign-out, and the
                // grid is rebound to show the new status.
                Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "update Visitorinfo set status='" + signstatus + "',Outtime=getdate() where id=" + visitorId + "");
                visitorId = 0;
                binddata();
            }
        }
    }
    /// <summary>
    /// Once more than eight characters are typed, finds earlier visits with the same trimmed number
    /// and fills only the identity fields from the first row returned; with no ORDER BY, which
    /// repeat visit is used is not fixed.
    /// </summary>
    protected void txtContactNumber_TextChanged(object sender, EventArgs e)
    {
        if (txtContactNumber.Text.Length > 8)
        {
            DataTable visitor = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "select * from  Visitorinfo where ContactNumber='" + SqlText(txtContactNumber.Text.Trim()) + "' ");
            if (visitor.Rows.Count > 0)
            {
                txtVisitorName.Text = visitor.Rows[0]["VisitorName"].ToString();
                txtVisitorCompany.Text = visitor.Rows[0]["VisitorCompany"].ToString();
                txtAddress.Text = visitor.Rows[0]["Address"].ToString();
                txtContactNumber.Text = visitor.Rows[0]["ContactNumber"].ToString();
                txtEmailaddress.Text = visitor.Rows[0]["Emailaddress"].ToString();
                cboIdProofCategory.SelectedValue = visitor.Rows[0]["IdProofCategory"].ToString();
                txtIdProof.Text = visitor.Rows[0]["IdProof"].ToString();
            }
        }
    }


}
