/*
 * Lists one day's pending location-tagged manual punches so a user can approve or delete them.
 * Page_Load checks the session, sets label texts from an XML file, runs CheckRights and then fills
 * the grid with Binddata for the session's client date. The date boxes, the photo filter checkbox
 * and the approve and delete buttons all call Binddata again with the date box text. Approving
 * copies each ticked record into Tran_MachineRawPunch, recalculates that employee's attendance for
 * the punch day and sets temp2 so the row leaves the list. Button2_Click separately shrinks stored
 * punch photos through CreateThumbnail and resizeImagenew.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.IO;
using System.Data;
using System.Drawing.Imaging;
using System.Drawing;
using System.Globalization;

public partial class ApproveManualPunch : System.Web.UI.Page
{
    
    /// <summary>
    /// On first load this sets texts and layout, enforces login and rights, and fills the grid. On
    /// postbacks only the cache setting and the session check run here.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        Response.Cache.SetCacheability(HttpCacheability.NoCache);
        //   Avoid the page getting cached by various browsers
        try
        {
            // When the session has no ClientDate1, ToString throws a NullReferenceException and
            // the catch sends the user to the login page. Response.Redirect ends the request, so
            // nothing after it runs.
            Session["ClientDate1"].ToString();
        }
        catch (Exception ex)
        {
            Response.Redirect("Default.aspx");
        }

        if (!Page.IsPostBack)
        {

            // A menu type of "H" gets the full-width container class, and any other value gets the
            // fixed-width one.
            if (Database.menutype == "H")
            {
                approvemanualpunch.Attributes.Add("class", "container-fluid");
            }
            else
            {

                approvemanualpunch.Attributes.Add("class", "container");
            }

            if (Session["language"] != null)
            {
                string languagename = Session["language"].ToString().Trim();
                // Texts come from App_Data/<language>.xml. The file needs an ApproveManualpunch
                // table whose first row holds every key read below, because a missing table or key
                // throws and nothing here catches it.
                System.Xml.XmlTextReader reader = new System.Xml.XmlTextReader(Server.MapPath("~/App_Data/" + languagename + ".xml"));
                DataSet dss = new DataSet();
                dss.ReadXml(reader);
                reader.Close();
                if (dss.Tables.Count != 0)
                {
                    lblGPSPunchListWithLocation.Text = dss.Tables["ApproveManualpunch"].Rows[0]["lblGPSPunchListWithLocation"].ToString();
                    CheckBox1.Text = dss.Tables["ApproveManualpunch"].Rows[0]["checkbox1"].ToString();
                    CheckBox2.Text = dss.Tables["ApproveManualpunch"].Rows[0]["checkbox2"].ToString();

                    Btnadd.Text = dss.Tables["ApproveManualpunch"].Rows[0]["cmdadd"].ToString();
                    BtnDel.Text = dss.Tables["ApproveManualpunch"].Rows[0]["cmddel"].ToString();
                    Button1.Text = dss.Tables["ApproveManualpunch"].Rows[0]["cmdclose"].ToString();
                    // Header texts are applied by position, so the grid must keep at least seven
                    // columns in this order.
                    Grid1.Columns[0].HeaderText = dss.Tables["ApproveManualpunch"].Rows[0]["Grid1.Columns0"].ToString();
                    Grid1.Columns[1].HeaderText = dss.Tables["ApproveManualpunch"].Rows[0]["Grid1.Columns1"].ToString();
                    Grid1.Columns[2].HeaderText = dss.Tables["ApproveManualpunch"].Rows[0]["Grid1.Columns2"].ToString();
                    Grid1.Columns[3].HeaderText = dss.Tables["ApproveManualpunch"].Rows[0]["Grid1.Columns3"].ToString();
                    Grid1.Columns[4].HeaderText = dss.Tables["ApproveManualpunch"].Rows[0]["Grid1.Columns4"].ToString();
                    Grid1.Columns[5].HeaderText = dss.Tables["ApproveManualpunch"].Rows[0]["Grid1.Columns5"].ToString();
                    Grid1.Columns[6].HeaderText = dss.Tables["ApproveManualpunch"].Rows[0]["Grid1.Columns6"].ToString();
                    lblSelectMonth.Text = dss.Tables["ApproveManualpunch"].Rows[0]["lblSelectMonth"].ToString();
                    
                }

            }

            // For Persian the Gregorian date box is hidden and Panel6 is shown instead.
            // txtdate1_TextChanged converts the Persian value back into txtdate.
            if (Session["language"] == "Persian")
            {

                txtdate.Visible = false;
                Panel6.Visible = true;

            }

            Page.Title = "Transaction->Approval GPS Punch";

            if (Session["uid"] == null)
            {
                Response.Redirect("Default.aspx");
                return;
            }

            // The date box always holds dd/MM/yyyy text, which is the format Binddata slices by
            // position. For example, a client date of 5 March 2024 becomes "05/03/2024".
            txtdate.Text = DateTime.Parse(HttpContext.Current.Session["ClientDate1"].ToString()).ToString("dd/MM/yyyy");
            // This runs before binding, so a user without the right is redirected before any punch
            // data is queried.
            CheckRights();


            try
            {
                // Binding errors are swallowed, so the page still renders with an unfilled grid.
                Binddata(txtdate.Text.Trim());
            }
            catch (Exception ee)
            {
                
            }


        }



    }

    /// <summary>
    /// Reads the user's per column as a comma-separated list of ids and redirects to welcome.aspx
    /// unless 332 is among them. If no Mst_user row matches, no check is made and the page stays
    /// open.
    /// </summary>
    private void CheckRights()
    {
        System.Data.DataTable dt = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "Select * from  Mst_user Where  User_Id=" + Session["uid"].ToString().Trim());


        if (dt.Rows.Count > 0)
        {
            string idText = "";
            int final_val = 332;
            bool hasRight = false;
            string per = dt.Rows[0]["per"].ToString();

            // Characters collect in idText until a comma, and then the collected number is
            // compared. For example, "12,332,40," matches at the second comma. A value is only
            // compared when a comma follows it, and an empty segment between two commas makes
            // Convert.ToInt32 throw.
            for (int k = 0; k < per.Length; k++)
            {
                object character = per[k];

                if (character.ToString() == ",")
                {
                    if (final_val == Convert.ToInt32(idText))
                    {
                        hasRight = true;
                    }
                    else
                    {
                    }
                    idText = "";


                }

                else
                {
                    // Trim drops spaces, so "12, 332," still yields 332.
                    idText = idText + character.ToString().Trim();

                }
            }

            if (!hasRight)
            {
                Response.Redirect("welcome.aspx");
            }

        }

    }

    /// <summary>
    /// Fills Grid1 with one day's punches that have temp2 and AttendanceType both null. Rows are
    /// limited to the session's branch and department id lists and sorted newest first.
    /// </summary>
    public void Binddata(string date1)
    {
        // Strings of 8 or fewer characters are ignored and leave the grid as it was.
        if (date1.Length > 8)
        {
            // Rearranges dd/MM/yyyy into yyyyMMdd to match SQL Server CONVERT style 112. For
            // example, "05/03/2024" gives "20240305".
            string punchDay = date1.Substring(6, 4) + date1.Substring(3, 2) + date1.Substring(0, 2);

            System.Data.DataTable dt;
            string branchids = Session["Branch_per"].ToString();
            string strQuery = "";
            // With CheckBox2 ticked, the grid lists punches whose image path is longer than two
            // characters. Unticked, it lists paths shorter than two characters, so a path of
            // exactly two characters appears in neither list.
            if (CheckBox2.Checked)
            {
                strQuery = "Select t.id,t.imagepath , e.cardno,e.empname,e.Empcode,COnvert(Char(10),t.Punchdatetime,103) as PunchDate,convert(char(5),t.PunchDatetime,108) as Time1,location,Remark1 from Tran_ManualPunch_loc  T,Mst_Employee E Where t.cardno=e.cardNo and e.BranchId in(" + branchids + ")   And  Temp2 is NUll   and  COnvert(Char(10),t.Punchdatetime,112) ='" + punchDay.Trim().Replace("'", "''") + "'      and   AttendanceType is null  and  len(t.imagepath)>2  and  E.Deptid in(" + Session["Department_per"].ToString() + ")  Order By  Punchdatetime  Desc  ";
            }
            else
            {
                strQuery = "Select t.id,t.imagepath , e.cardno,e.empname,e.Empcode,COnvert(Char(10),t.Punchdatetime,103) as PunchDate,convert(char(5),t.PunchDatetime,108) as Time1,location,Remark1 from Tran_ManualPunch_loc  T,Mst_Employee E Where t.cardno=e.cardNo and e.BranchId in(" + branchids + ")   And  Temp2 is NUll   and  COnvert(Char(10),t.Punchdatetime,112) ='" + punchDay.Trim().Replace("'", "''") + "'    and   AttendanceType is null  and  len(t.imagepath)<2  and  E.Deptid in(" + Session["Department_per"].ToString() + ") Order By  Punchdatetime  Desc  ";
            }

           
            dt = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), strQuery);

            
            Grid1.DataSource = dt;
            if (Session["language"] == "Chiness")
            {
                Grid1.EmptyDataText = "无数据";
            }
            else
            {

                Grid1.EmptyDataText = "No Data Found";
            }
            // Keeping the header row on an empty result lets Grid1_DataBound still find HeaderRow
            // to insert its extra row.
            Grid1.ShowHeaderWhenEmpty = true;
            Grid1.DataBind();
            if (dt.Rows.Count > 0)
            {
                // For Persian, cell 4 is read as dd/MM/yyyy text, rearranged to MM/dd/yyyy for
                // DateTime.Parse and replaced with Database.getPersianDate output. For example,
                // "05/03/2024" is parsed from "03/05/2024", which relies on the server culture
                // reading the month first.
                if (Session["language"] == "Persian")
                {
                    for (int i = 0; i <= Grid1.Rows.Count - 1; i++)
                    {
                        string date = Grid1.Rows[i].Cells[4].Text;
                        DateTime date1final = DateTime.Parse(date.Substring(3, 2) + "/" + date.Substring(0, 2) + "/" + date.Substring(6, 4));

                        Grid1.Rows[i].Cells[4].Text = Database.getPersianDate(date1final);
                    }
                }
            }




        }
    }







    /// <summary>
    /// Approves every ticked row: the punch becomes a raw machine punch, the employee's duty
    /// register and attendance for that day are regenerated, and the record is flagged so it leaves
    /// the list. The SMS and shift tables are loaded once before the loop and passed to every
    /// attendance calculation.
    /// </summary>
    protected void Btnadd_Click(object sender, EventArgs e)
    {

        System.Data.DataTable smsapi;
        smsapi = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "Select * from  Sms_Api");
        DataTable dtoffime = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "Select * from Mst_EmpOfficeTime");
        DataTable dtshift = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "Select * from mst_shift order by shiftcode");
        foreach (GridViewRow gridRow in Grid1.Rows)
        {
            if (((CheckBox)gridRow.FindControl("cbRows")).Checked)
            {
                // DataKeys gives the Tran_ManualPunch_loc id, so the record is re-read from the
                // database rather than taken from grid cell text.
                int id = Convert.ToInt32(Grid1.DataKeys[gridRow.RowIndex].Value);
                DataTable dt = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), " Select *  from Tran_ManualPunch_loc Where id=" + id + "");

                if (dt.Rows.Count > 0)
                {
                    try
                    {
                        // The punch time is written as invariant yyyyMMdd HH:mm:ss text, which SQL
                        // Server reads whatever its language setting. The other columns are the
                        // same literals for every approved punch.
                        Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "Insert into  Tran_MachineRawPunch(cardno,Punchdatetime,p_Day,IsManual,MachineNo) VAlues('" + dt.Rows[0]["Cardno"].ToString().Replace("'", "''") + "','" + Convert.ToDateTime(dt.Rows[0]["PunchDatetime"]).ToString("yyyyMMdd HH:mm:ss", CultureInfo.InvariantCulture) + "','N','G','1')");
                        // The card number links the punch to Mst_Employee. When no employee
                        // matches, the raw punch is still inserted and the record still flagged,
                        // but no attendance is recalculated.
                        DataTable employeeRows = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select  Empid from  Dbo.Mst_Employee where  cardno='" + dt.Rows[0]["Cardno"].ToString().Replace("'", "''") + "'");
                        if (employeeRows.Rows.Count > 0)
                        {
                            try
                            {

                             


                                DateTime dtdate = DateTime.Parse(dt.Rows[0]["PunchDatetime"].ToString());
                                // Both calls cover only the punch day, because start and end dates
                                // are the same. The duty register is generated before attendance
                                // is calculated.
                                Process_Data.GenerateDutyRegisterforMonthFast(int.Parse(employeeRows.Rows[0]["Empid"].ToString()), dtdate, dtdate, HttpContext.Current.Session["con"].ToString(), 0);
                                Process_Data.CalculateAttendanceFast(int.Parse(employeeRows.Rows[0]["Empid"].ToString()), dtdate, dtdate, HttpContext.Current.Session["con"].ToString(), smsapi, dtshift, 0, 0);
                            }
                            catch (Exception eee)
                            {
                                // This failure is reported but does not skip the flag update
                                // below, so the punch still counts as approved.
                                this.Page.RegisterStartupScript("vv", "<script> alert('Message: Punch approved, but the attendance of the day could not be processed')</script>");
                            }
                        }

                        // This runs only after the insert succeeded. If the insert throws, the
                        // outer catch skips this line and the row stays pending.
                        Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), " Update Tran_ManualPunch_loc Set temp2=1  Where id=" + id + "");





                    }
                    catch (Exception es)
                    {
                        // The alerts share the key "vv", and only the first script registered
                        // under a key is kept, so one message shows per request.
                        this.Page.RegisterStartupScript("vv", "<script> alert('Message: Some punches could not be approved')</script>");
                    }

                }



            }



        }

        try
        {
            // Rebinding with the same date drops the rows just flagged.
            Binddata(txtdate.Text.Trim());
        }
        catch (Exception ee)
        {
         
        }





    }


    protected void Button1_Click(object sender, EventArgs e)
    {
        Response.Redirect("welcome.aspx");

    }
    /// <summary>
    /// Permanently deletes the ticked records and then rebinds. Database errors are not caught here
    /// and propagate out of the handler.
    /// </summary>
    protected void BtnDel_Click(object sender, EventArgs e)
    {



        foreach (GridViewRow gridRow in Grid1.Rows)
        {
            if (((CheckBox)gridRow.FindControl("cbRows")).Checked)
            {
                int id = Convert.ToInt32(Grid1.DataKeys[gridRow.RowIndex].Value);
                Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), " Delete from Tran_ManualPunch_loc Where id=" + id + "");
            }

        }

        Binddata(txtdate.Text.Trim());


    }
    /// <summary>
    /// After each bind, inserts a second header row under the column headers. It holds a label in
    /// column 0 and empty search_textbox boxes in columns 1 to 6.
    /// </summary>
    protected void Grid1_DataBound(object sender, EventArgs e)
    {
        try
        {
            GridViewRow gvr = new GridViewRow(0, 0, DataControlRowType.Header, DataControlRowState.Normal);

            for (int i = 0; i < Grid1.Columns.Count; i++)
            {
                TableHeaderCell hcell = new TableHeaderCell();

                TextBox textbox = new TextBox();
                Label lbl=new Label();
                if (i == 0)
                {
                    lbl.Attributes["placeholder"] = "";
                    lbl.Width = 30;
                    lbl.CssClass = "search_textbox";
                    hcell.Controls.Add(lbl);
                    gvr.Controls.Add(hcell);
                }

                if (i == 1 || i == 2 || i == 3 || i == 4 || i == 5 || i == 6)
                {
                    textbox.Attributes["placeholder"] = "";
                    textbox.Width = 140;
                    textbox.Height = 24;
                    textbox.CssClass = "search_textbox";
                    hcell.Controls.Add(textbox);
                    gvr.Controls.Add(hcell);
                }
            }
            // AddAt(1) places the row right after the real header in the table's controls. Any
            // exception, such as a missing header row, is ignored and the grid keeps a single
            // header.
            Grid1.HeaderRow.Parent.Controls.AddAt(1, gvr);


        }

        catch (Exception ex)
        {

        }


    }
    protected void BtSelect_Click(object sender, EventArgs e)
    {





    }
    /// <summary>
    /// Sets every data row's cbRows to CheckBox1's state, affecting only the rows currently bound.
    /// </summary>
    protected void CheckBox1_CheckedChanged(object sender, EventArgs e)
    {
        try
        {
            foreach (GridViewRow gvrow in Grid1.Rows)
            {
                if (gvrow.RowType == DataControlRowType.DataRow)
                {
                    CheckBox chk = (CheckBox)gvrow.FindControl("cbRows");

                    if (CheckBox1.Checked)
                    {
                        chk.Checked = true;
                    }
                    else
                    {
                        chk.Checked = false;
                    }
                }
            }


        }
        catch
        {

        }



    }
    /// <summary>
    /// A malformed date is either skipped by Binddata's length check or swallowed by this catch.
    /// </summary>
    protected void txtdate_TextChanged(object sender, EventArgs e)
    {

        try
        {
            Binddata(txtdate.Text.Trim());
        }
        catch (Exception ee)
        {


        }


    }
    protected void CheckBox2_CheckedChanged(object sender, EventArgs e)
    {

        try
        {


            Binddata(txtdate.Text.Trim());
        }
        catch (Exception ee)
        { }

    }

    /// <summary>
    /// For Persian, the date box text is read by position, with year at 0-3, month at 5-6 and day
    /// at 8-9, and converted to Gregorian dd/MM/yyyy. If conversion fails the text is left as it
    /// is, and Binddata then runs outside any catch.
    /// </summary>
    protected void txtdate1_TextChanged(object sender, EventArgs e)
    {
        if (Session["language"] == "Persian")
        {

            try
            {

                txtdate.Text = Database.getEnglishDate(txtdate.Text.Substring(0, 4), txtdate.Text.Substring(5, 2), txtdate.Text.Substring(8, 2), "dd/MM/yyyy");

            }

            catch (Exception ee)
            {



            }
        }

        Binddata(txtdate.Text);
    }
    /// <summary>
    /// Returns null when the bytes are not a readable image. The stream stays open because
    /// Image.FromStream needs it for the image's lifetime.
    /// </summary>
    public System.Drawing.Image byteArrayToImage(byte[] byteArrayIn)
    {
        System.Drawing.Image returnImage = null;
        try
        {
            System.IO.MemoryStream ms = new System.IO.MemoryStream(byteArrayIn);
            returnImage = System.Drawing.Image.FromStream(ms);
        }
        catch (Exception ee)
        {
            ee.ToString();
        }
        return returnImage;
    }


    /// <summary>
    /// Scales the whole source onto a width by height bitmap. Keeping the aspect ratio is left to
    /// the caller, as CreateThumbnail does.
    /// </summary>
    private Bitmap resizeImagenew(System.Drawing.Image image, int width, int height)
    {
        var destRect = new Rectangle(0, 0, width, height);
        var destImage = new Bitmap(width, height);

        using (var graphics = Graphics.FromImage(destImage))
        {
            graphics.DrawImage(image, destRect, new Rectangle(0, 0, image.Width, image.Height), GraphicsUnit.Pixel);
        }

        return destImage;
    }

    /// <summary>
    /// Returns JPEG bytes scaled so the longer side equals LargestSide and the other side keeps the
    /// ratio.
    /// </summary>
    private byte[] CreateThumbnail(Byte[] PassedImage, int LargestSide)
    {
        byte[] ReturnedThumbnail;

        using (MemoryStream StartMemoryStream = new MemoryStream(), NewMemoryStream = new MemoryStream())
        {
            StartMemoryStream.Write(PassedImage, 0, PassedImage.Length);

            // create the start Bitmap from the MemoryStream that contains the image  
            Bitmap startBitmap = new Bitmap(StartMemoryStream);

            // set thumbnail height and width proportional to the original image.  
            int newHeight; int newWidth;
            // For example, 800x600 with 40 gives width 40 and height 40/800*600 = 30, while
            // 600x800 gives 30x40. Square images take the else branch, so both sides become
            // LargestSide, and fractions are truncated by the int cast.
            if (startBitmap.Height > startBitmap.Width)
            {
                newHeight = LargestSide;
                newWidth = (int)(Convert.ToDouble(LargestSide) / Convert.ToDouble(startBitmap.Height) * startBitmap.Width);
            }
            else
            {
                newWidth = LargestSide;
                newHeight = (int)(Convert.ToDouble(LargestSide) / Convert.ToDouble(startBitmap.Width) * startBitmap.Height);
            }

            // create a new Bitmap with dimensions for the thumbnail.  
            Bitmap newBitmap = new Bitmap(newWidth, newHeight);


            // The output is JPEG whatever format the input had.
            resizeImagenew(startBitmap, newWidth, newHeight).Save(NewMemoryStream, ImageFormat.Jpeg);



            ReturnedThumbnail = NewMemoryStream.ToArray();
        }

        return ReturnedThumbnail;
    }

    /// <summary>
    /// Makes sure ~/GPSPUNCH/&lt;database name&gt; exists, then takes the newest 50000 ids. Each
    /// &lt;id&gt;.Jpg larger than 6000 bytes is overwritten with a thumbnail whose longer side is
    /// 40 pixels, and smaller files are left alone.
    /// </summary>
    protected void Button2_Click(object sender, EventArgs e)
    {

        try
        {
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(Session["con"].ToString());
            // The folder is named after the Initial Catalog of the session connection string,
            // which keeps each database's images apart.
            String databaseName = builder.InitialCatalog;

            string destinationPath = Server.MapPath("~/GPSPUNCH/" + databaseName);
            if (!Directory.Exists(destinationPath))
            {

                Directory.CreateDirectory(destinationPath);

            }
        }
        catch (Exception ex)
        {

        }
        try
        {


            DataTable dt = Database.ExecuteTextDataTable(Session["con"].ToString(), " select top 50000  id from Tran_ManualPunch_loc     order by id desc ");

            if (dt.Rows.Count > 0)
            {

                for (int j = 0; j <= dt.Rows.Count - 1; j++)
                {

                    try
                    {



                        SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(Session["con"].ToString());
                        String databaseName = builder.InitialCatalog;


                        try
                        {
                            // A missing or unreadable file throws and is skipped by the inner
                            // catch, so one bad id does not stop the loop.
                            Byte[] imageBytes = System.IO.File.ReadAllBytes(Server.MapPath("~/GPSPUNCH/" + databaseName + "/" + dt.Rows[j]["id"].ToString().Trim() + ".Jpg"));

                            if (imageBytes.Length > 1)
                            {

                                if (imageBytes.Length > 6000)
                                {
                                    File.WriteAllBytes(Server.MapPath("~/GPSPUNCH/" + databaseName + "/" + dt.Rows[j]["id"].ToString().Trim() + ".Jpg"), CreateThumbnail(imageBytes, 40));


                                }


                            }



                        }

                        catch (Exception e2)
                        {


                        }




                    }


                    catch (Exception ex)
                    {



                    }



                }



                string script = "<script> alert('Message: All Gps Punch Repair Successfully')</script>";
                this.Page.RegisterStartupScript("vv", script.ToString());
                Response.Redirect("EmployeeList.aspx");

            }

            else
            {

                // When Tran_ManualPunch_loc has no rows, only this alert is registered and the
                // user stays on the page.
                string script = "<script> alert('Message: No data Found')</script>";
                this.Page.RegisterStartupScript("vv", script.ToString());
            }

        }
        catch (Exception ex)
        {



        }
    }
}
