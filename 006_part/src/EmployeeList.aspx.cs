/*
 * Lists active employees (Active=0) from the user's permitted branches and departments in Grid1,
 * with a photo on each row. It lets the user tick rows and move them to the company, branch,
 * department and designation chosen in the drop-downs; that update also sets Active=1, so moved
 * rows drop out of the list. First load also tries to add the WeekTimeZone5 and ProfilePic
 * columns, creates a GPSPUNCH folder named after the database, fills the drop-downs and checks
 * page right 8. Button2_Click exports every employee in the permitted branches and departments,
 * active or not, as CSV.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.Sql;
using System.Data.SqlClient;
using System.IO;
using System.Xml;
using System.Text;
using TelreVo;
using System.IO.Ports;
using Newtonsoft.Json.Linq;
public partial class EmployeeList : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Marks the response as not cacheable, so the browser fetches a fresh list instead of
        // reusing a stored copy after rows change.
        Response.Cache.SetCacheability(HttpCacheability.NoCache);


        if (!IsPostBack)
        {

            try
            {
                // Tries to add the column on every first load; once the column exists the ALTER
                // fails and the error is ignored.
                Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), " Alter table mst_employee   Add  WeekTimeZone5 int  "); 
            }
            catch (Exception) { }


            try
            {
                SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(HttpContext.Current.Session["con"].ToString());
                String databaseName = builder.InitialCatalog;
                // Uses one folder per database, named from the connection string's InitialCatalog.
                String folderpath = Server.MapPath("~/GPSPUNCH/" + databaseName);
                if (System.IO.Directory.Exists(folderpath) == false)
                {
                    System.IO.Directory.CreateDirectory(folderpath);
                }


            }
            catch (Exception) { }

            string Branch_per, Department_per, comp;
            comp = "";
            // The company list is bound only when Company_per has content, because an empty IN ()
            // list is not valid SQL.
            if (Session["Company_per"] != null && Session["Company_per"].ToString().Length>0)
            {
                Branch_per = Session["Company_per"].ToString().ToString();
            comp = Session["Company_per"].ToString().ToString();
            DataTable dtCTV = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), " SELECT CompanyId,CompanyName  FROM [Mst_Company]  where companyId in(" + comp+ ") Order by [CompanyId] ");

            cbocompnayname.DataSource = dtCTV;
            cbocompnayname.DataValueField = dtCTV.Columns[0].ToString();
            cbocompnayname.DataTextField = dtCTV.Columns[1].ToString();
            cbocompnayname.DataBind();
            }

            // Department_per falls back to "0" when it is missing or empty, which keeps the IN
            // list valid; a null session value is also stored as "0" for Binddata.
            Department_per = ("0");
         
            if(Session["Department_per"]!=null)
            { 
                Department_per = Session["Department_per"].ToString();
                int Zero = Department_per.Length;
                if (Department_per.Length == 0)
                {
                    Department_per = ("0");
                }
            }
            else {
                Session["Department_per"] = "0";
            }
            //Department
            DataTable dtCT = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "SELECT [DeptId],[Dept_Name],[Dept_Description]  FROM [Mst_Department]  where deptid in(" + Department_per + ") Order by [Dept_Name]");

            cbodeptname.DataSource = dtCT;
            cbodeptname.DataValueField = dtCT.Columns[0].ToString();
            cbodeptname.DataTextField = dtCT.Columns[1].ToString();
            cbodeptname.DataBind();


            DataTable dt = BusinessObject.SelectMst_DesignationList();

            //DesignationId
            cbodesignation.DataSource = dt;
            cbodesignation.DataValueField = dt.Columns[0].ToString();
            cbodesignation.DataTextField = dt.Columns[1].ToString();
            cbodesignation.DataBind();

            DataTable dtCTR = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select Distinct Branchid,Branch_Name from Mst_Branch where BranchId in(" + Session["Branch_per"].ToString().ToString() + ") order By Branchid " );

            cbobranchname.DataSource = dtCTR;
            cbobranchname.DataValueField = dtCTR.Columns[0].ToString();
            cbobranchname.DataTextField = dtCTR.Columns[1].ToString();
            cbobranchname.DataBind();

            if (Database.menutype == "H")
            {
                Employee1234.Attributes.Add("class", "container-fluid");
                cardheadergreen.Attributes.Add("class", "card-header card-header-warning card-header-green");
            }
            else
            {
                Employee1234.Attributes.Add("class", "container");
                cardheadergreen.Attributes.Add("class", "card-header card-header-warning card-header-green");
            }

            if (Session["language"] != null)
            {
                string strLang1 = Session["language"].ToString().Trim();

                // Only English loads XML captions; any other language keeps the markup text.
                if (strLang1 == "English")
                {
                    XmlTextReader textReader1 = new XmlTextReader(Server.MapPath("~/App_Data/" + strLang1 + ".xml"));
                    DataSet ds1 = new DataSet();
                    ds1.ReadXml(textReader1);
                    textReader1.Close();
                    if (ds1.Tables.Count != 0)
                    {
                        lblListofAllEmployee.Text = ds1.Tables["EmployeeList"].Rows[0]["lblListofAllEmployee"].ToString();
                        CheckBox1.Text = ds1.Tables["EmployeeList"].Rows[0]["SelectAllUn-SelectALL"].ToString();
                    }
                }
            }

            Title = "Realtime-Employee List";

            // Response.Redirect ends the response, so Binddata and CheckRights run only for
            // signed-in users, although the queries above have already used the session.
            if (Session["uid"] == null)
            {
                Response.Redirect("Default.aspx");
            }

            else
            {
                try
                {
                    // Follows the same add-once pattern for ProfilePic: any failure after the
                    // first time is ignored.
                    Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "Alter TAble Mst_employee Add ProfilePic Image ");
                }
                catch (Exception)
                {
                }

                Binddata();
                CheckRights();
            }

        }
    }

    /// <summary>
    /// Uses the same comma scan as the device pages, but for page id 8: "3,8," passes and "3,8"
    /// does not, because the last id has no comma after it. A missing user row means no redirect.
    /// </summary>
    void CheckRights()
    {

        DataTable dt2 = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select * from  Mst_user Where  User_Id=" + Session["uid"].ToString().Trim() + "");

        String Rights;

        if (dt2.Rows.Count > 0)
        {
            String oo1 = "";
            int off = 8;
            Boolean f = false;

            Rights = dt2.Rows[0]["per"].ToString();

            for (int j = 0; j < Rights.Length; j++)
            {
                char? c1 = Rights[j];

                if (c1.Value.ToString() == ",")
                {
                    if (off == Convert.ToInt32(oo1))
                    {
                        f = true;
                    }

                    oo1 = "";
                }
                else
                {
                    oo1 = oo1 + c1.Value.ToString().Trim();
                }
            }

            if (f == false)
            {
                Response.Redirect("welcome.aspx");
            }

        }
    }

    /// <summary>
    /// Returns the Base64 form of the UTF-8 bytes, so "500" becomes "NTAw"; Decryptdata reverses
    /// this.
    /// </summary>
    private String Encryptdata(String password)
    {
        String strmsg = String.Empty;Byte[] encode = new Byte[password.Length];
        encode = Encoding.UTF8.GetBytes(password);strmsg = Convert.ToBase64String(encode);return strmsg;
    }

    /// <summary>
    /// Base64-decodes the text and reads the bytes as UTF-8; input that is not valid Base64 throws
    /// FormatException.
    /// </summary>
    private String Decryptdata(String encryptpwd)
    {
        String decryptpwd = String.Empty;UTF8Encoding encodepwd = new UTF8Encoding();Decoder Decode = encodepwd.GetDecoder();
        Byte[] todecode = Convert.FromBase64String(encryptpwd);int charCount = Decode.GetCharCount(todecode, 0, todecode.Length);
        Char[] decodedChar = new Char[charCount];Decode.GetChars(todecode, 0, todecode.Length, decodedChar, 0);decryptpwd = new String(decodedChar);return decryptpwd;
    }

    /// <summary>
    /// Adds Totalemployee to config and writes the encoded "500" into every config row. Both
    /// statements share one try, so once the column exists the ALTER throws and the update is
    /// skipped.
    /// </summary>
    private void checklic()
    {
        try
        {
            Database.ExecuteText(Session["con"].ToString(), "Alter table  config Add    Totalemployee varchar(200)");
            Database.ExecuteText(Session["con"].ToString(), "update dbo.Config  set  Totalemployee='" + Encryptdata("500") + "'");
        }
        catch (Exception)
        {
        }


        try
        {


            // Reads the config row with the highest Id. The decoded Totalemployee goes into
            // Session["users"], and a decoded FDate more than 365 days in the past sends the user
            // to welcome.aspx. No row redirects to Licence.aspx, and any other exception is
            // swallowed.
            DataTable dt = Database.ExecuteTextDataTable(Session["con"].ToString(), "select  * from  config  where ID=(select MAX(Id) from config)");
            if (dt.Rows.Count > 0)
            {

                String ss = dt.Rows[0]["Totalemployee"].ToString();
                Session["users"] = Decryptdata(ss).Trim();

                DateTime fdate = DateTime.Parse(Decryptdata(dt.Rows[0]["FDate"].ToString()));

                if (DateTime.Now.Subtract(fdate).Days > 365)
                {
                    Response.Redirect("welcome.aspx");
                }

            }
            else
            {

                Response.Redirect("Licence.aspx");
            }
        }
        catch (Exception)
        {
        }
    }

    protected void Grid1_PageIndexChanging(Object sender, GridViewPageEventArgs e)
    {
        // The new index is set before rebinding, so DataBind renders the requested page.
        Grid1.PageIndex = e.NewPageIndex;
        Binddata();
    }

    /// <summary>
    /// Fills Grid1 with active employees filtered by the session permissions. Empty Branch_per or
    /// Department_per values become "0" so the IN lists stay valid. The total label counts every
    /// row returned, not just the rows on the current page.
    /// </summary>
    public void Binddata()
    {

        string Qryp;
        Qryp = "";

        string Branch_per = Convert.ToString(Session["Branch_per"]);
        if (Branch_per.Length == 0)
        {
            Branch_per = ("0");
        }
        string Department_per = Convert.ToString(Session["Department_per"]);
        if (Department_per.Length == 0)
        {
            Department_per = ("0");
        }

 
            // Inner joins drop employees with no matching department, designation or branch; the
            // DateofJoin heading is left blank.
            Qryp = "SELECT [EmpId],[EmpName] as EmpName,[Cardno],[EmpCode],[Dept_Name],[Desig_Name],''  as [DateofJoin],d.Branch_Name as Branch  FROM dbo.mst_employee a,dbo.[mst_DEpartment] b, dbo.[mst_designation] c,dbo.mst_branch d    where a.[DeptId]=b.[DeptId] and a.branchId=d.branchId and a.DesigId=c.DesigId   and  a.active=0 and a.branchId in(" + Branch_per + ")  and a.DeptId in(" + Department_per + ")  Order by Branch_NAme,Empcode";
        

        DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), Qryp);
        totalemp.Text = "Total Employee :" + dt.Rows.Count.ToString();

        if (dt.Rows.Count > 0)
        {
            Grid1.DataSource = dt;
            Grid1.DataBind();

        }
        else
        {
            // With no rows the grid is bound to null, which makes it show its empty-data row.
            dt = null;
            Grid1.DataSource = dt;
            Grid1.DataBind();
            Grid1.EmptyDataText = "There is no record";
        }

    }
    protected void BtnAdd_Click(Object sender, EventArgs e)
    {
        Response.Redirect("Employee.aspx?RowId=0");
    }

    protected void Button1_Click(object sender, EventArgs e)
    {
        Response.Redirect("Welcome.aspx");
    }
    protected void BtnImportFromExcel_Click(object sender, EventArgs e)
    {
        Response.Redirect("UploadTemplate.aspx");
    }

    protected void Grid1_DataBound(object sender, EventArgs e)
    {
        try
        {
            GridViewRow HeaderRow =
            new GridViewRow(0, 0, DataControlRowType.Header, DataControlRowState.Normal);
        }
        catch (Exception)
        {
        }

    }
    /// <summary>
    /// Copies the header checkbox state to the cbRows box of each data row on the current grid
    /// page; errors, such as a row without that control, are swallowed.
    /// </summary>
    protected void CheckBox1_CheckedChanged(object sender, EventArgs e)
    {
        try
        {
            foreach (GridViewRow item in Grid1.Rows)
            {
                if (item.RowType == DataControlRowType.DataRow)
                {
                    CheckBox chkSelect = (CheckBox)item.FindControl("cbRows");
                    if (CheckBox1.Checked)
                    {
                        chkSelect.Checked = true;

                    }
                    else
                    {
                        chkSelect.Checked = false;

                    }

                }
            }

        }
        catch
        {
        }
    }
    /// <summary>
    /// Builds CSV text for all employees in the permitted branches and departments, without
    /// Binddata's Active filter, and sends it as the download TotalEmployee.csv.
    /// </summary>
    protected void Button2_Click(object sender, EventArgs e)
    {
        string csv = string.Empty;
        string qry;


        string Branch_per;
        Branch_per = ("");

        if (Session["Branch_per"] != null)
        { 
            Branch_per = Session["Branch_per"].ToString();
            int Zero = Branch_per.Length;
            if (Branch_per.Length == 0)
            {
                Branch_per = ("0");
            }
        }
        else
        {
            Session["Branch_per"] = "0";
        }


        string Department_per;
        Department_per = ("");

        if (Session["Department_per"] != null)
        {
            Department_per = Session["Department_per"].ToString();
            int Zero = Department_per.Length;
            if (Department_per.Length == 0)
            {
                Department_per = ("0");
            }
        }
        else
        {
            Session["Department_per"] = "0";
        }

        //Department

        qry = "SELECT [EmpName],[Cardno],[EmpCode],[Dept_Name],[Desig_Name],d.Branch_Name as Branch  FROM dbo.mst_employee a,dbo.[mst_DEpartment] b, dbo.[mst_designation] c,dbo.mst_branch d    where a.[DeptId]=b.[DeptId] and a.branchId=d.branchId and a.DesigId=c.DesigId and a.branchId in(" + Branch_per + ")  and a.DeptId in(" + Department_per + ")  Order by Branch_NAme,Empcode";
 


       
        DataTable dt1 = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), qry);


        //add the headers for your csv file
        foreach (string s in "Employee Name,Card No.,Employee Code,Department Name,Designation Name,Branch,".Split(new char[] { ',' }))
            csv += s + ",";

        // The header text ends in a comma, so Split yields a trailing empty name and the header
        // row ends in ",," before this line break.
        csv += "\r\n";

        //add the result from the newly created data table
        if (dt1.Rows.Count > 0)
        {
            foreach (DataRow dr in dt1.Rows)
            {
                foreach (DataColumn dc in dt1.Columns)
                {
                    // Commas inside values become semicolons so one value cannot split into two
                    // columns; each row also ends with a trailing comma.
                    csv += dr[dc.ColumnName].ToString().Replace(",", ";") + ",";
                }

                //add new line.
                csv += "\r\n";
            }

        }

        // Clear drops any buffered page output and End stops the page, so the response holds only
        // the CSV.
        Response.Clear();
        Response.Buffer = true;
        Response.AddHeader("content-disposition", "attachment;filename=TotalEmployee.csv");
        Response.Charset = "";
        Response.ContentType = "application/text";
        Response.Output.Write(csv);
        Response.Flush();
        Response.End();
    }
    /// <summary>
    /// Each radio handler only rebinds the grid; Binddata reads no radio state.
    /// </summary>
    protected void RadioButton3_CheckedChanged(object sender, EventArgs e)
    {
        Binddata();
    }
    protected void RadioButton2_CheckedChanged(object sender, EventArgs e)
    {
        Binddata();
    }
    protected void RadioButton1_CheckedChanged(object sender, EventArgs e)
    {
        Binddata();
    }
    /// <summary>
    /// Shows ~/UserPhoto/&lt;database&gt;/&lt;EmpId&gt;.Jpg when that file exists on disk, and the
    /// generic profile icon otherwise. The bound data must contain an Empid column and the row
    /// template an Image1 control.
    /// </summary>
    protected void Grid1_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            DataRowView dr = (DataRowView)e.Row.DataItem;



            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(HttpContext.Current.Session["con"].ToString());
            String Empid = dr["Empid"].ToString();
            String databaseName = builder.InitialCatalog;
            string procpath = "~/UserPhoto/" + databaseName + "/" + Empid.Trim() + ".Jpg";
            if (File.Exists(Server.MapPath("~/UserPhoto/" + databaseName + "/" + Empid.Trim() + ".Jpg")) == false)
            {
                Image img = e.Row.FindControl("Image1") as Image;
                img.ImageUrl = "~/images/profile-icon.png";
            }
            else
            {
                Image img = e.Row.FindControl("Image1") as Image;
                img.ImageUrl = procpath;
            }
        }
    }
    /// <summary>
    /// Rebinds the branch list to all branches of the chosen company, passing the company id as a
    /// parameter; unlike the first-load list, this one is not narrowed by Branch_per.
    /// </summary>
    protected void cbocompnayname_SelectedIndexChanged(object sender, EventArgs e)
    {
        SqlCommand cmd = new SqlCommand("Select * from  Mst_Branch where CompanyId=@CompanyId", new SqlConnection(HttpContext.Current.Session["con"].ToString()));
        cmd.Parameters.AddWithValue("@CompanyId", cbocompnayname.SelectedValue.ToString());
        DataTable dt3 = new DataTable();
        new SqlDataAdapter(cmd).Fill(dt3);
        cbobranchname.DataSource = dt3;
        cbobranchname.DataTextField = dt3.Columns["Branch_Name"].ToString();
        cbobranchname.DataValueField = dt3.Columns["BranchId"].ToString();
        cbobranchname.DataBind();
    }
    /// <summary>
    /// For each ticked row on the current grid page, assigns the chosen company, branch, department
    /// and designation, sets Active=1 and clears ReginDate. Each row uses its own connection. The
    /// Binddata call afterwards drops these rows, since it lists only Active=0.
    /// </summary>
    protected void Button1_Click1(object sender, EventArgs e)
    {
        foreach (GridViewRow item in Grid1.Rows)
        {
            CheckBox cb = (CheckBox)item.FindControl("cbRows");

            if (cb.Checked == true)
            {
   
                // RowIndex holds the row's data key, not its grid position, and that key must
                // convert to an int.
                int RowIndex = Convert.ToInt32(Grid1.DataKeys[item.RowIndex].Value);
                String Deleterow;
                Deleterow = "update mst_employee set Active=1,ReginDate='' ,CompanyId=@CompanyId,BranchId=@BranchId,DeptId=@DeptId,DesigId=@DesigId Where empid=@EmpId";
                using (SqlConnection con = new SqlConnection(HttpContext.Current.Session["con"].ToString()))
                using (SqlCommand cmd = new SqlCommand(Deleterow, con))
                {
                    cmd.Parameters.AddWithValue("@CompanyId", cbocompnayname.SelectedValue.ToString());
                    cmd.Parameters.AddWithValue("@BranchId", cbobranchname.SelectedValue.ToString());
                    cmd.Parameters.AddWithValue("@DeptId", cbodeptname.SelectedValue.ToString());
                    cmd.Parameters.AddWithValue("@DesigId", cbodesignation.SelectedValue.ToString());
                    cmd.Parameters.AddWithValue("@EmpId", RowIndex);
                    con.Open();
                    cmd.ExecuteNonQuery();
                }
            }

        }

        Binddata();
    }
}
