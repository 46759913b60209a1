/*
 * Lets a user upload a CSV of manual punches, preview it in GridView1 and then save each in and
 * out time as a row in Tran_MachineRawPunch. Page_Load sets the label text for the session
 * language, checks page rights through CheckRights and adds the Remark column that the inserts
 * need. UploadExl_Click saves the posted file under a unique name and hands that name to
 * LoadDataIntoGridView, which fills the grid. cmdShowReport_Click then reads the bound grid back
 * cell by cell, so it only works after an upload in the same page state.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.IO;

using Aspose.Excel;

public partial class UploadManual_Punch : System.Web.UI.Page
{
    public string qry1, qry2, qry3, qry4 = "";
    public static TimeSpan totaltime, totaltime1;

    protected void Page_Load(object sender, EventArgs e)
    {
        Response.Cache.SetCacheability(HttpCacheability.NoCache);
        // All setup runs only on the first request. If Session["language"] matches none of the
        // five values, the labels keep the text from the markup.
        if (!IsPostBack)
        {
            if (Session["language"] == "English")
            {

                lblDownloadFormatfromthisLink.Text = "Download Format from  this Link";
                lblTimeFormat.Text = "Time Format Should be (HH:MM) in 24 Hrs Format";
                lblUploadManualPunchfromCSV.Text = "Upload Manual Punch from CSV";
                UploadExl.Text = "Upload";
                cmdShowReport.Text = "Save Log";
                btnClose.Text = "Close";
                lblDownload.Text = "Download";

            }
            if (Session["language"] == "Thai")
            {

                lblDownloadFormatfromthisLink.Text = "ดาวน์โหลดรูปแบบจากลิงก์นี้";
                lblTimeFormat.Text = "รูปแบบเวลาควรเป็น (HH: MM) ในรูปแบบ 24 Hrs";
                lblUploadManualPunchfromCSV.Text = "อัปโหลด Punch ด้วยตนเองจาก CSV";
                UploadExl.Text = "อัปโหลด";
                cmdShowReport.Text = "บันทึกบันทึก";
                btnClose.Text = "ปิด";
                lblDownload.Text = "ดาวน์โหลด";
            }
            if (Session["language"] == "Persian")
            {

                lblDownloadFormatfromthisLink.Text = "فرمت را از این لینک دانلود کنید";
                lblTimeFormat.Text = "فرمت زمان باید در قالب 24 ساعته (HH: MM) باشد";
                lblUploadManualPunchfromCSV.Text = "آپلود پانچ دستی از CSV";
                UploadExl.Text = "بارگذاری";
                cmdShowReport.Text = "ذخیره ورود";
                btnClose.Text = "نزدیک";
                lblDownload.Text = "دانلود";
            }
            if (Session["language"] == "Arabic")
            {

                lblDownloadFormatfromthisLink.Text = "تحميل حزمة الدليل من ملف CSV";
                lblTimeFormat.Text = "شكل التوقيت يجب ان يكون ساعة-دقيقة في شكل 24 ساعة ";
                lblUploadManualPunchfromCSV.Text = "ترفيع الحزمة بشكل يدوي من ملف CSV";
                UploadExl.Text = "ترفيع ";
                cmdShowReport.Text = "احفظ الدخول";
                btnClose.Text = "قريب";
                lblDownload.Text = "تحميل";
            }
            if (Session["language"] == "Turkish")
            {

                lblDownloadFormatfromthisLink.Text = "Bu Bağlantıdan Format İndir";
                lblTimeFormat.Text = "Saat Biçimi 24 Saat Formatında (HH: MM) Olmalı";
                lblUploadManualPunchfromCSV.Text = "CSV'den Manuel Punch Yükle";
                UploadExl.Text = "Yükleme";
                cmdShowReport.Text = "kayıt etmek Giriş";
                btnClose.Text = "Kapat";
                lblDownload.Text = "İndir";
            }

            totaltime = TimeSpan.Parse("00:00:00");
            totaltime1 = TimeSpan.Parse("00:00:00");
            License l = new License();
            l.SetLicense(null);
            // CheckRights returns at once when uid is missing, so a user with no session still
            // reaches the redirect to Default.aspx below.
            CheckRights();
            if (Session["uid"] == null)
            {
                Response.Redirect("Default.aspx");
            }
            else
            {
                #region <Alter Table>

                // Adds the Remark column that the inserts in cmdShowReport_Click write to. Once
                // the column exists, the ALTER fails and the empty catch ignores the error, so
                // this can run on every first load.
                try
                {
                    Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "Alter table tran_machinerawpunch  add Remark varchar(100)");

                }
                catch (Exception ex)
                {

                }
                #endregion

                Session["Company_per"].ToString();
                // Defaults the branch permission to "0" when no branch has been set for the
                // session.
                if (Session["Branch_per"] == null)
                {
                    Session["Branch_per"] = "0";
                }
            }
        }
    }

    /// <summary>
    /// Sends the user to welcome.aspx unless page id 32 is in their comma-separated "per" list. Any
    /// exception, such as no Mst_user row or a non-numeric token, is swallowed and leaves rights as
    /// it was when the scan stopped.
    /// </summary>
    private void CheckRights()
    {
        if (Session["uid"] == null)
        {
            return;
        }
        string per = "";
        bool rights = false;
        try
        {
            if (Session["uid"].ToString() != "emp")
            {
                long userId = Convert.ToInt64(Session["uid"].ToString().Trim());
                per = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select * from  Mst_user Where  User_Id=" + userId + "").Rows[0]["per"].ToString();
            }
            else
            {
                // This fixed list does not contain 32, so a user whose uid is "emp" always ends up
                // redirected.
                per = "21,42,43,52,27";
            }

            string currentId = "";
            int pageId = 32;
            // An id is compared only when a comma follows it. For "5,32," the token "5" fails the
            // test and "32" sets rights. For "5,32" the trailing "32" is never compared.
            foreach (char c in per)
            {
                if (c.ToString() == ",")
                {
                    if (pageId == Convert.ToInt32(currentId))
                    {
                        rights = true;
                    }
                    currentId = "";
                }
                else
                {
                    currentId += c.ToString().Trim();
                }
            }
        }
        catch (Exception ex) { }
        if (rights == false)
        {
            Response.Redirect("welcome.aspx");
        }
    }

    /// <summary>
    /// Left-pads a value with zeros up to maxlength, so "123" with 8 gives "00000123". A value
    /// already as long or longer comes back unchanged apart from trimming. The pad count uses the
    /// untrimmed length, so surrounding spaces shorten the padding.
    /// </summary>
    private string  sReplicate(string sVal, int maxlength)
    {
        int padCount = 0;
        string zeros = "";
        padCount = maxlength - sVal.ToString().Length;
        for (int i = 0; i < padCount; i++)
        {
            zeros = zeros + "0";
        }
        return zeros + sVal.ToString().Trim();
    }
   
    /// <summary>
    /// Reads the saved file from the Databasebackup folder, which is where UploadExl_Click wrote
    /// it. The first line supplies the column names, and each later line is split on plain commas.
    /// </summary>
    private void LoadDataIntoGridView(string filename)
    {
        StreamReader sr = new StreamReader(Server.MapPath("~/Databasebackup").ToString() + "/" + filename.Trim());
        string[] headers = sr.ReadLine().Split(',');
        DataTable dt = new DataTable();
        foreach (string header in headers)
        {
            dt.Columns.Add(new DataColumn(header));
        }
        DataRow dr;
        while (!sr.EndOfStream)
        {
            string[] rows = sr.ReadLine().Split(',');
            // A line whose field count differs from the header count is dropped without any
            // message.
            if (rows.Length == dt.Columns.Count)
            {
                dr = dt.NewRow();
                dr.ItemArray = rows;
                // The header must include columns named inTime and OutTime. A row is kept unless
                // both times are exactly "00:00".
                if (dr["inTime"].ToString().Trim() != "00:00" || dr["OutTime"].ToString().Trim() != "00:00")
                {
                    dt.Rows.Add(dr);
                }
            }
        }
        GridView1.DataSource = dt;
        GridView1.DataBind();
    }
    protected void UploadExl_Click(object sender, EventArgs e)
    {
        string strFilePath = "";
        if (FileUpload1.HasFile)
        {

            #region <File Upload>

            string getTime = DateTime.Now.ToString("yyyy_MM_dd_HH_mm_ss");

            string folderPath = "Databasebackup";
         
            // A timestamp followed by a GUID keeps names unique, so two uploads never overwrite
            // each other. Whatever the client file was called, the name always ends in .csv.
            string CompleteName = getTime + Guid.NewGuid().ToString("N") + ".csv";
            strFilePath = Path.Combine(Path.Combine(Request.PhysicalApplicationPath, folderPath), Path.GetFileName(CompleteName));
            FileUpload1.PostedFile.SaveAs(strFilePath);
            msg.Text = "file successfully uploaded....";

            #endregion

            LoadDataIntoGridView(CompleteName);
        }
        else
        {
            msg.Text = "Select Excel File First...";
            string strScript = "<script> alert('Message: Please Select CSV. File First')</script>";
            // Every alert on this page uses the key "vv", so only one startup script is registered
            // per request.
            this.Page.RegisterStartupScript("vv", strScript.ToString());
        }
    }

    protected void cmdShowReport_Click(object sender, EventArgs e)
    {
        // The saving logic depends on column positions in the grid: cell 0 holds the date, cell 3
        // the card number, cell 6 the in time and cell 7 the out time. Empty cells render as
        // "&nbsp;", which is why that text is removed before each test.
        for (int i = 0; i <= GridView1.Rows.Count-1; i++)
        {
            string dateCell = GridView1.Rows[i].Cells[0].Text.ToString().Replace("&nbsp;", "");
            if (dateCell.Trim().Length > 0)
            {
                try
                {
                    // Expects the date cell as dd/MM/yyyy and rebuilds it as MM/dd/yyyy by taking
                    // characters 3–4, then 0–1, then 6–9. A shorter cell makes Substring throw,
                    // which lands in the catch below.
                    string punchDate = GridView1.Rows[i].Cells[0].Text.ToString().Substring(3, 2) + "/" + GridView1.Rows[i].Cells[0].Text.ToString().Substring(0, 2) + "/" + GridView1.Rows[i].Cells[0].Text.ToString().Substring(6, 4);
                    punchDate = punchDate.Replace("&nbsp;", "");

                    // Pads the card number to eight digits, so "123" is stored as "00000123". The
                    // same value is written to both CardNo and PayCode.
                    string CardNo = sReplicate(GridView1.Rows[i].Cells[3].Text.ToString(), 8);
                    CardNo = CardNo.Replace("&nbsp;", "");
                    string InTime = GridView1.Rows[i].Cells[6].Text.ToString().Trim();
                    InTime = InTime.Replace("&nbsp;", "");
                    string OutTime = GridView1.Rows[i].Cells[7].Text.ToString().Trim();
                    OutTime = OutTime.Replace("&nbsp;", "");

                    string safeCardNo = CardNo.Replace("'", "''");

                    // The in time and the out time each become their own manual punch row, and an
                    // empty time adds no row.
                    if (InTime.Length > 0)
                    {
                        string INDateTime = punchDate + " " + InTime;
                        Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "INSERT INTO dbo.Tran_MachineRawPunch ([CardNo],[PunchDatetime],[P_Day],[ISManual],[PayCode],Remark)  VALUES('" + safeCardNo + "', '" + INDateTime.Replace("'", "''") + "','N','Y','" + safeCardNo + "','Update from CSV')");
                    }

                    if (OutTime.Length > 0)
                    {
                        string OUTDateTime = punchDate + " " + OutTime;
                        Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "INSERT INTO dbo.Tran_MachineRawPunch ([CardNo],[PunchDatetime],[P_Day],[ISManual],[PayCode],Remark)  VALUES('" + safeCardNo + "', '" + OUTDateTime.Replace("'", "''") + "','N','Y','" + safeCardNo + "','Update from CSV')");
                    }
                                        

                }
                catch (Exception ex)
                {
                    // Shows the exception text and stops at the first failing row. Rows inserted
                    // before that row are already stored, because the inserts run one by one with
                    // no transaction.
                    string errorScript = "<script> alert('Message:" + HttpUtility.JavaScriptStringEncode(ex.ToString()) + "')</script>";
                    this.Page.RegisterStartupScript("vv", errorScript.ToString());
                    return;

                }
            }
        }

        // This message also appears when the grid had no rows to save.
        string script = "<script> alert('Message: CSV Log Upload Successfully')</script>";
        this.Page.RegisterStartupScript("vv", script.ToString());
        return;
    }


    protected void btnClose_Click(object sender, EventArgs e)
    {
        Response.Redirect("Welcome.aspx");
    }
}
