/*
 * Imports attendance punch logs exported from time clocks as text files and writes them into the
 * punch tables. On first load the page checks the session and permission 102, localizes its labels
 * from an XML file, and fills the model list from the machine-type table. The upload button
 * validates the inputs, saves the posted .txt file under a random name in the Databasebackup
 * folder, and stores that path in lblfolderpath. It then calls one or more parsers chosen by the
 * selected model text. The parsers read that path, split rows on tabs or commas, and mostly filter
 * by the from/to range and skip punches already stored; they list what they insert in ListBox1 and
 * report through msg, and all database calls use the connection string held in Session["con"].
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;
using System.Xml;
using System.Security.Cryptography;

public partial class UploadFromUsb : System.Web.UI.Page
{
    /// <summary>
    /// ////////////constant declaration////////////////////////////////
    /// </summary>
    const string Cardno = "CardNo";
    const string Date_Time = "DateTime";

    public DataTable dt;

    /// <summary>
    /// The setup runs only on the first request; postbacks skip it, so the labels, dropdown items
    /// and permission check are not repeated on each button click.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            WebSocketLoader.loaddevice();
            // A missing session user id sends the visitor to Default.aspx; Response.Redirect with
            // one argument ends the current response, so the rest of the setup does not run for
            // that request.
            if (Session["uid"] == null)
            {
                Response.Redirect("Default.aspx");
            }
            // Database.menutype "H" gives the container a full-width fluid layout class; any other
            // value gives the fixed-width container class.
            if (Database.menutype == "H")
            {
                uploadfromusb.Attributes.Add("class", "container-fluid");
            }
            else
            {
                uploadfromusb.Attributes.Add("class", "container");
            }
            // Labels are localized only when a language is set in the session; otherwise the texts
            // from the page markup stay as they are.
            if (Session["language"] != null)
            {
                string language = Session["language"].ToString().Trim();
                // The session language name picks the file App_Data/<language>.xml, which is read
                // into a DataSet; the reader is closed before the labels are set.
                XmlTextReader textreader = new XmlTextReader(Server.MapPath("~/App_Data/" + language + ".xml"));
                DataSet ds = new DataSet();
                ds.ReadXml(textreader);
                textreader.Close();

                // Every label text comes from the first row of the Uploadfromusb table in that
                // file, one column per control; note that Button1 takes its text from the
                // cmdupload column.
                if (ds.Tables.Count != 0)
                {
                    lblUploadFromUSB.Text = ds.Tables["Uploadfromusb"].Rows[0]["lblUploadFromUSB"].ToString();
                    lblSelectModel.Text = ds.Tables["Uploadfromusb"].Rows[0]["lblSelectModel"].ToString();
                    lblSelectFile.Text = ds.Tables["Uploadfromusb"].Rows[0]["lblSelectFile"].ToString();
                    lblMachineNo.Text = ds.Tables["Uploadfromusb"].Rows[0]["lblMachineNo"].ToString();
                    Button1.Text = ds.Tables["Uploadfromusb"].Rows[0]["cmdupload"].ToString();
                    cmdcancel0.Text = ds.Tables["Uploadfromusb"].Rows[0]["cmdcancel0"].ToString();
                    cmdcancel.Text = ds.Tables["Uploadfromusb"].Rows[0]["cmdcancel"].ToString();
                    lblFromDate.Text = ds.Tables["Uploadfromusb"].Rows[0]["lblFromDate"].ToString();
                    lblToDate.Text = ds.Tables["Uploadfromusb"].Rows[0]["lblToDate"].ToString();
                }
            }
            string device = WebSocketLoader.devicemodel.ToString();

            // Fills the model dropdown with distinct machine types, using the same text as display
            // and value. Button1_Click1 dispatches on that text, so a machine type stored in the
            // table is processed only if it matches one of the literals there exactly.
            DataTable dtt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "select distinct MachineType from mst_machineType1");
            DropDownList1.DataSource = dtt;
            DropDownList1.DataTextField = "MachineType";
            DropDownList1.DataValueField = "MachineType";
            DropDownList1.DataBind();

            dtt = new System.Data.DataTable();
            dtt.TableName = "dt";
            dtt.Columns.Add(new System.Data.DataColumn("Cardno", typeof(System.String)));
            dtt.Columns.Add(new System.Data.DataColumn("PunchDate", typeof(System.String)));
            dtt.Columns.Add(new System.Data.DataColumn("MachineNo", typeof(System.String)));

            // The permission check runs after the dropdown is bound and may redirect the user to
            // welcome.aspx.
            CheckRights();
        }
    }

    /// <summary>
    /// Loads the session user's row from Mst_user and scans its comma-separated "per" column for
    /// permission number 102, redirecting to welcome.aspx when it is not found. When no user row
    /// comes back, no redirect happens and the page stays open.
    /// </summary>
    private void CheckRights()
    {
        DataTable dt = new DataTable();
        dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select * from  Mst_user Where  User_Id=" + Session["uid"].ToString().Trim());
        if (dt.Rows.Count > 0)
        {
            string permissionNumber = "";
            Int32 requiredPermission = 102;
            bool found = false;
            // Characters are collected into permissionNumber until a comma arrives, and then the
            // collected number is compared and reset. A number is compared only when a comma
            // follows it: for "101,102," the first comma tests 101 and the second tests 102, which
            // sets found.
            string rights = dt.Rows[0]["per"].ToString();

            for (int i = 0; i < rights.Length; i++)
            {

                object chr = rights[i];
                if (chr.ToString() == ",")
                {
                    if (requiredPermission == Convert.ToInt32(permissionNumber))
                    {
                        found = true;
                    }
                    permissionNumber = "";
                }
                else
                {
                    // Trim turns a space character into an empty string, so "101, 102," still
                    // collects 102 at the second comma.
                    permissionNumber = permissionNumber + (chr.ToString()).Trim();
                }
            }
            if (found == false)
            {
                Response.Redirect("welcome.aspx");
            }
        }
    }

    /// <summary>
    /// Left-pads a value with "0" characters up to maxlength. Example: ("123", 8) gives 8 - 3 = 5
    /// zeros, so the result is "00000123". A value already maxlength characters or longer gets a
    /// zero or negative count, the loop does not run, and the value is returned trimmed.
    /// </summary>
    private string sReplicate(string value, int maxlength)
    {
        int i = 0;
        string s = "";

        i = maxlength - value.ToString().Length;
        for (int j = 0; j < i; j++)
        {
            s = s + "0";
        }
        return s + value.ToString().Trim();
    }
    protected void Gridview1_SelectedIndexChanged(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Returns the zero-based index-th tab-separated field of a line. The loop counts tabs in k,
    /// collects non-tab characters only while k equals index, and returns as soon as k passes
    /// index. Example: "a\tbc\td" with index 1 skips "a", collects "bc", and returns at the second
    /// tab. An index beyond the last field, or an empty field, gives an empty string.
    /// </summary>
    private string fsplit(string line, int index)
    {
        int j = line.Length;
        string field = "";
        int k = 0;
        for (int m = 0; m < j; m++)
        {
           
            if (line.Substring(m, 1) != "\t" && k == index)
            {
                field = field + line.Substring(m, 1);
            }
            if (line.Substring(m, 1) == "\t")
            {
                k = k + 1;
            }
            if (k > index)
            {
                return field;
            }
        }

        return field;
    }

    /// <summary>
    /// Doubles each single quote so the value can be placed inside a quoted SQL literal; null
    /// becomes an empty string.
    /// </summary>
    private string SqlText(string value)
    {
        return value == null ? "" : value.Replace("'", "''");
    }

    /// <summary>
    /// Parser for the "RS 9W" model: tab-separated rows after one header line, card number in field
    /// 2, punch date-time in field 9, and machine number typed in txtmachineno. An exception on any
    /// row ends the whole file with "Invalid File Type", and rows inserted before that row stay in
    /// the table.
    /// </summary>
    private void DownloadfromRS10W()
    {

        try
        {

            ListBox1.Items.Clear();

            int count = 0;
            string line;
            string cardno = "";
            msg.Text = "Please Wait.....";
            DateTime punchDate;
            using (StreamReader reader = File.OpenText(lblfolderpath.Text.ToString()))
            {
                while ((line = reader.ReadLine()) != null)
                {
                    count = count + 1;
                    // count > 1 skips the first line of the file, which holds the column headers.
                    if (count > 1)
                    {
                        string[] fields = line.Split('\t');
                        // Field 9 holds the punch date-time; a line with fewer than ten
                        // tab-separated fields throws here and stops the import.
                        string dateText = fields[9].ToString();

                        // String.Remove(0) removes everything from index 0 onward, so a date field
                        // beginning with "0" becomes empty and the length test below skips that
                        // row.
                        if (dateText.StartsWith("0"))
                        {
                            dateText = dateText.Remove(0);
                        }
                        if (dateText.Length > 1)
                        {
                            // Parsing to int and padding normalizes the card number: "123" and
                            // "0123" both become "00000123". Non-numeric text throws and ends the
                            // import.
                            cardno = sReplicate(int.Parse(fields[2].ToString()).ToString(), 8);
                            // Slashes become dashes before DateTime.Parse, which reads the text
                            // using the server's current culture.
                            dateText = dateText.Replace("/", "-");
                            dateText = dateText.Replace("\t", "");
                            punchDate = DateTime.Parse(dateText);
                            // The from/to boxes hold dd/MM/yyyy text; the substrings are
                            // rearranged into month/day/year order before parsing. Example:
                            // "05/03/2024" becomes "03/05/2024". Both bounds are rebuilt on every
                            // data row.
                            DateTime fromDate = DateTime.Parse(txtfromData.Text.Substring(3, 2) + "/" + txtfromData.Text.Substring(0, 2) + "/" + txtfromData.Text.Substring(6, 4));

                            DateTime toDate = DateTime.Parse(txttoDate.Text.Substring(3, 2) + "/" + txttoDate.Text.Substring(0, 2) + "/" + txttoDate.Text.Substring(6, 4));
                            // Moving the upper bound to midnight after the chosen day lets punches
                            // made during the to-date itself pass the range test.
                            toDate = toDate.AddDays(1);

                            DateTime punchTime = DateTime.Parse(dateText.ToString());
                            // Rows outside the range, and rows whose card number is 0, are skipped
                            // without any message.
                            if (punchTime >= fromDate && punchTime <= toDate && int.Parse(cardno) > 0)
                            {
                                msg.Text = cardno.ToString() + "<----------------------->" + punchDate.ToString();
                                ListBox1.Items.Add(cardno.ToString() + "<----------------------->" + punchDate.ToString());

                                // Before inserting, the code looks for a row with the same card
                                // and punch time, so uploading the same file again adds nothing
                                // new. The DateTime is placed in the query through its default
                                // string form.
                                DataTable existingPunch = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select cardno from dbo.Tran_MachineRawPunch where CardNo='" + cardno.ToString() + "' and  PunchDateTime='" + punchDate + "'");
                                if (existingPunch.Rows.Count <= 0)
                                {
                                    // New punches are stored with the machine number typed in
                                    // txtmachineno and ISManual "N".
                                    Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "insert into dbo.Tran_MachineRawPunch(CardNo,PunchDateTime,MachineNo,ISManual) values('" + cardno.ToString() + "','" + punchDate + "','" + SqlText(txtmachineno.Text.ToString()) + "','N')");
                                }
                            }
                        }
                    }
                }
            }

            msg.Text = "File Upload Complete";
           

        }
        catch (Exception ex)
        {
            // Reached on the first exception of any kind, including a bad date range text or a
            // short line; ListBox1 still shows the rows handled before it.
            msg.Text = "Invalid File Type";
        }
    }
    /// <summary>
    /// Same flow as DownloadfromRS10W, but the punch date-time is read from field 6. The dispatcher
    /// calls it for the AMF 20/70, the AT/RT series, and the older HF and T model groups, including
    /// RS10W.
    /// </summary>
    private void DownloadfromT52()
    {

        try
        {

            ListBox1.Items.Clear();

            int count = 0;
            string line;
            string cardno = "";
            msg.Text = "Please Wait.....";
            DateTime punchDate;
            using (StreamReader reader = File.OpenText(lblfolderpath.Text.ToString()))
            {
                while ((line = reader.ReadLine()) != null)
                {
                    count = count + 1;
                    if (count > 1)
                    {
                        string[] fields = line.Split('\t');
                        // Field 6 is the date-time column for these models; the header is skipped
                        // and each later row needs at least seven tab-separated fields.
                        string dateText = fields[6].ToString();

                        if (dateText.StartsWith("0"))
                        {
                            dateText = dateText.Remove(0);
                        }
                        if (dateText.Length > 1)
                        {
                            cardno = sReplicate(int.Parse(fields[2].ToString()).ToString(), 8);
                            dateText = dateText.Replace("/", "-");
                            dateText = dateText.Replace("\t", "");
                            punchDate = DateTime.Parse(dateText);
                            DateTime fromDate = DateTime.Parse(txtfromData.Text.Substring(3, 2) + "/" + txtfromData.Text.Substring(0, 2) + "/" + txtfromData.Text.Substring(6, 4));

                            DateTime toDate = DateTime.Parse(txttoDate.Text.Substring(3, 2) + "/" + txttoDate.Text.Substring(0, 2) + "/" + txttoDate.Text.Substring(6, 4));
                            toDate = toDate.AddDays(1);

                            DateTime punchTime = DateTime.Parse(dateText.ToString());
                            if (punchTime >= fromDate && punchTime <= toDate && int.Parse(cardno) > 0)
                            {
                                msg.Text = cardno.ToString() + "<----------------------->" + punchDate.ToString();
                                ListBox1.Items.Add(cardno.ToString() + "<----------------------->" + punchDate.ToString());

                                // The duplicate test uses the card number and the parsed DateTime
                                // string, matching the values written by the insert below.
                                DataTable existingPunch = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select cardno from dbo.Tran_MachineRawPunch where CardNo='" + cardno.ToString() + "' and  PunchDateTime='" + punchDate + "'");
                                if (existingPunch.Rows.Count <= 0)
                                {
                                    Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "insert into dbo.Tran_MachineRawPunch(CardNo,PunchDateTime,MachineNo,ISManual) values('" + cardno.ToString() + "','" + punchDate + "','" + SqlText(txtmachineno.Text.ToString()) + "','N')");
                                }
                            }
                        }
                    }
                }
            }

            msg.Text = "File Upload Complete";
           

        }
        catch (Exception ex)
        {
            msg.Text = "Invalid File Type";
        }
    }
    /// <summary>
    /// Reads tab-separated rows after the header. It takes the card number from field 2 through
    /// fsplit and cuts the date-time from a fixed position near the end of the line. Every parsed
    /// row goes into Tran_Daily_Attendance_Temp with machine number 1. There is no date range
    /// filter and no duplicate check, and on success msg is left at "Please Wait.....".
    /// </summary>
    private void DownloadfromT58()
    {
        try
        {

            ListBox1.Items.Clear();
            int count = 0;
            string line;
            string cardno = "";
            msg.Text = "Please Wait.....";

            using (StreamReader reader = File.OpenText(lblfolderpath.Text.ToString()))
            {
                while ((line = reader.ReadLine()) != null)
                {
                    count = count + 1;
                    if (count > 1)
                    {
                        // fsplit returns the card text as written; it is not converted to int
                        // here, so padding only adds zeros in front of whatever the field holds.
                        cardno = sReplicate(fsplit(line, 2), 8);
                        int lineLength = line.Length;
                        int lastIndex = lineLength - 1;

                        // Takes 20 characters starting 22 positions before the last index.
                        // Example: a 50-character line has last index 49, so characters 27 to 46
                        // are read and the final three characters are left out. A line shorter
                        // than 23 characters throws and ends the import.
                        string dateText = line.Substring(lastIndex - 22, 20);
                        if (dateText.StartsWith("0"))
                        {
                            dateText = dateText.Remove(0);
                        }
                        if (dateText.Length > 1)
                        {
                            dateText = dateText.Replace("/", "-");
                            dateText = dateText.Replace("\t", "");
                            DateTime punchDate = DateTime.Parse(dateText);
                            ListBox1.Items.Add(cardno.ToString() + "<----------------------->" + punchDate.ToString());
                            // The machine number is the literal 1, not the value typed in
                            // txtmachineno.
                            Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "insert into dbo.Tran_Daily_Attendance_Temp(CardNo,PunchDateTime,MachineNo) values('" + SqlText(cardno.ToString()) + "','" + punchDate + "',1)");
                        }
                    }
                }
            }

        }
        catch (Exception ex)
        {
            msg.Text = "Invalid File Type";
        }
    }
    /// <summary>
    /// Variant of the T52 flow that also reads the machine number from field 1 of each row. It does
    /// not apply the leading-"0" rule to the date in field 6.
    /// </summary>
    private void DownloadfromT71F_36N()
    {
        try
        {
            ListBox1.Items.Clear();
            int count = 0;
            string line;
            string cardno = "";
            DateTime punchDate;
            string machineno = "1";
            msg.Text = "Please Wait.....";
            using (StreamReader reader = File.OpenText(lblfolderpath.Text.ToString()))
            {
                while ((line = reader.ReadLine()) != null)
                {
                    count = count + 1;
                    if (count > 1)
                    {
                        string[] fields = line.Split('\t');
                        // Pad, parse, then pad again: "0000000123" is too long for padding, parses
                        // to 123, and is padded back to "00000123". A value too large for int
                        // throws.
                        cardno = sReplicate(fields[2].ToString(), 8);
                        cardno = int.Parse(cardno).ToString();
                        cardno = sReplicate(cardno, 8);

                        string dateText = fields[6].ToString();
                        // machineno is reassigned from field 1 on every row, so the fallback below
                        // affects only the current row.
                        machineno = fields[1].ToString();

                        if (dateText.Length > 1)
                        {
                            dateText = dateText.Replace("/", "-");
                            dateText = dateText.Replace("\t", "");
                            punchDate = DateTime.Parse(dateText);

                            DateTime fromDate = DateTime.Parse(txtfromData.Text.Substring(3, 2) + "/" + txtfromData.Text.Substring(0, 2) + "/" + txtfromData.Text.Substring(6, 4));

                            DateTime toDate = DateTime.Parse(txttoDate.Text.Substring(3, 2) + "/" + txttoDate.Text.Substring(0, 2) + "/" + txttoDate.Text.Substring(6, 4));
                            toDate = toDate.AddDays(1);

                            DateTime punchTime = DateTime.Parse(dateText.ToString());

                            if (punchTime >= fromDate && punchTime <= toDate && int.Parse(cardno) > 0)
                            {
                                msg.Text = cardno.ToString() + "<----------------------->" + punchDate.ToString();
                                ListBox1.Items.Add(cardno.ToString() + "<----------------------->" + punchDate.ToString());
                                // A machine field longer than six characters is replaced with the
                                // value typed in txtmachineno before the duplicate check and
                                // insert.
                                if (machineno.ToString().Length > 6)
                                {
                                    machineno = txtmachineno.Text;
                                }
                                DataTable existingPunch = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select cardno from dbo.Tran_MachineRawPunch where CardNo='" + cardno.ToString() + "' and  PunchDateTime='" + punchDate + "'");
                                if (existingPunch.Rows.Count <= 0)
                                {
                                    Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "insert into dbo.Tran_MachineRawPunch(CardNo,PunchDateTime,MachineNo,ISManual) values('" + cardno.ToString() + "','" + punchDate + "','" + SqlText(machineno) + "','N')");
                                }
                            }
                        }
                    }
                }
            }
            msg.Text = "File Upload Complete";
           

        }
        catch (Exception ex)
        {
            msg.Text = "Invalid File Type";
        }
    }
    /// <summary>
    /// Parser for comma-separated FaceId(72-73) exports; it does nothing unless the dropdown text
    /// is exactly "FaceId(72-73)". It reads the file twice: first to count the lines, then to
    /// process every line except the first and the last. Rows go into Tran_Daily_Attendance_Temp as
    /// text with machine number 1, with no date range filter and no duplicate check.
    /// </summary>
    private void faceId72_73()
    {
        try
        {


            ListBox1.Items.Clear();
            if (DropDownList1.Text == "FaceId(72-73)")
            {
                Int32 linecount = 0, i = 0;
                string line;
                StreamReader readlinecount = new StreamReader(lblfolderpath.Text.ToString().Trim());
                while ((line = readlinecount.ReadLine()) != null)
                {
                    linecount = linecount + 1;
                }
                line = "";
                readlinecount.Close();

                StreamReader readline = new StreamReader(lblfolderpath.Text.ToString().Trim());
                while ((line = readline.ReadLine()) != null)
                {
                    string[] fields = new string[50000];
                    if ((i != 0) && (i != (linecount - 1)))
                    {
                        string cardno = ""; string outtime = "";
                        fields = line.Split(',');
                        outtime = line.Substring(6, 19);
                        // The card number comes from field 2, or from field 3 when field 2 is
                        // empty. Either one is zero-padded to eight characters without being
                        // parsed as a number.
                        if (fields[2].ToString() == "")
                        {
                            cardno = fields[3].ToString();
                        }
                        else
                        {
                            cardno = fields[2].ToString();

                        }
                        string rawCardno = cardno;
                        cardno = sReplicate(rawCardno, 8);
                        // Only rows whose field 9 reads exactly "Success" are stored.
                        if (fields[9].ToString() == "Success")
                        {
                            // Date (field 5, trimmed) and time (field 6) are joined and
                            // rearranged. Example: "05/03/2024 09:15:00" gives "03/05/2024 09:15",
                            // dropping the seconds. The time must start at position 11, so the
                            // date needs a two-digit day and month followed by one space.
                            outtime = fields[5].ToString().Trim() + " " + fields[6].ToString();
                            string punchDateTime = outtime.Substring(3, 2) + "/" + outtime.Substring(0, 2) + "/" + outtime.Substring(6, 4) + " " + outtime.Substring(11, 5);
                            ListBox1.Items.Add(cardno.ToString() + "<----------------------->" + punchDateTime.ToString());
                            Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "insert into dbo.Tran_Daily_Attendance_Temp(CardNo,PunchDateTime,MachineNo) values('" + SqlText(cardno.ToString()) + "','" + SqlText(punchDateTime) + "',1)");

                        }
                    }
                    i++;

                }
                readline.Close();




            }

        }
        catch (Exception ex)
        {
            msg.Text = "Invalid File Type";
        }
    }

    /// <summary>
    /// Parser for the T-11N model. It skips the first five lines, then reads the card number from
    /// field 2, the date-time from field 9 and the machine number from field 1. It uses the same
    /// range filter and duplicate check as DownloadfromT52.
    /// </summary>
    private void Downloadfrom11N()
    {

        try
        {

            ListBox1.Items.Clear();

            int count = 0;
            string line;
            string cardno = "";
            msg.Text = "Please Wait.....";
            DateTime punchDate;
            using (StreamReader reader = File.OpenText(lblfolderpath.Text.ToString()))
            {
                while ((line = reader.ReadLine()) != null)
                {
                    count = count + 1;
                    // count > 5 means data is taken from the sixth line on.
                    if (count > 5)
                    {
                        string dateText = line;
                        string[] fields = line.Split('\t');
                        // The length test applies to the whole line, so only empty or
                        // one-character lines are skipped here; a short line with fewer fields
                        // throws further down.
                        if (dateText.Length > 1)
                        {

                            cardno = sReplicate(int.Parse(fields[2].ToString()).ToString(), 8);
                            dateText = (fields[9]);
                            dateText = dateText.Replace("/", "-");
                            dateText = dateText.Replace("\t", "");
                            punchDate = DateTime.Parse(dateText);
                            DateTime fromDate = DateTime.Parse(txtfromData.Text.Substring(3, 2) + "/" + txtfromData.Text.Substring(0, 2) + "/" + txtfromData.Text.Substring(6, 4));

                            DateTime toDate = DateTime.Parse(txttoDate.Text.Substring(3, 2) + "/" + txttoDate.Text.Substring(0, 2) + "/" + txttoDate.Text.Substring(6, 4));
                            toDate = toDate.AddDays(1);

                            DateTime punchTime = DateTime.Parse(dateText.ToString());
                            if (punchTime >= fromDate && punchTime <= toDate && int.Parse(cardno) > 0)
                            {
                                msg.Text = cardno.ToString() + "<----------------------->" + punchDate.ToString();
                                ListBox1.Items.Add(cardno.ToString() + "<----------------------->" + punchDate.ToString());

                                DataTable existingPunch = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select cardno from dbo.Tran_MachineRawPunch where CardNo='" + cardno.ToString() + "' and  PunchDateTime='" + punchDate + "'");
                                if (existingPunch.Rows.Count <= 0)
                                {
                                    Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "insert into dbo.Tran_MachineRawPunch(CardNo,PunchDateTime,MachineNo,ISManual) values('" + cardno.ToString() + "','" + punchDate + "','" + SqlText(fields[1].ToString()) + "','N')");
                                }
                            }
                        }
                    }
                }
            }

            msg.Text = "Lorleza File Upload Complete";
            

        }
        catch (Exception ex)
        {
            msg.Text = "Invalid File Type";
        }
    }
    /// <summary>
    /// Parser shared by many F and HF model groups. It reads the card number from field 2 and the
    /// date-time from field 9, uses the machine number typed in txtmachineno, and adds P_Day "N" to
    /// the insert. Each row has its own try block, so a bad row is skipped without a message and
    /// the import moves on.
    /// </summary>
    private void DownloadfromF501()
    {
        try
        {
            ListBox1.Items.Clear();
            int count = 0;
            string line;
            string cardno = "";
            msg.Text = "Please Wait.....";
            DateTime punchDate;
            using (StreamReader reader = File.OpenText(lblfolderpath.Text.ToString()))
            {
                while ((line = reader.ReadLine()) != null)
                {
                    count = count + 1;
                    if (count > 1)
                    {
                        try
                        {
                            int lineLength = line.Length;
                            int lastIndex = lineLength - 1;
                            string[] fields = line.Split('\t');
                            // This slice serves only the length test. A line shorter than 23
                            // characters throws here, and the row's catch skips it.
                            string dateText = line.Substring(lastIndex - 22, 20);
                            if (dateText.Length > 1)
                            {
                                cardno = sReplicate(int.Parse(fields[2].ToString()).ToString(), 8);

                                dateText = fields[9].ToString();

                                dateText = dateText.Replace("/", "-");
                                dateText = dateText.Replace("\t", "");
                                punchDate = DateTime.Parse(dateText);

                                // Unlike the other parsers, the range text is rebuilt in
                                // year-month-day order: "05/03/2024" becomes "2024-03-05".
                                DateTime fromDate = DateTime.Parse(txtfromData.Text.Substring(6, 4) + "-" + txtfromData.Text.Substring(3, 2) + "-" + txtfromData.Text.Substring(0, 2));

                                DateTime toDate = DateTime.Parse(txttoDate.Text.Substring(6, 4) + "-" + txttoDate.Text.Substring(3, 2) + "-" + txttoDate.Text.Substring(0, 2));
                                toDate = toDate.AddDays(1);

                                DateTime punchTime = DateTime.Parse(dateText.ToString());
                                // Because of the per-row catch, an unparsable from/to date fails
                                // on every row, so nothing is inserted and msg still ends with
                                // "File Upload Complete".
                                if (punchTime >= fromDate && punchTime <= toDate && int.Parse(cardno) > 0)
                                {
                                    msg.Text = cardno.ToString() + "<----------------------->" + punchDate.ToString();
                                    ListBox1.Items.Add(cardno.ToString() + "<----------------------->" + punchDate.ToString());

                                    DataTable existingPunch = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select cardno from dbo.Tran_MachineRawPunch where CardNo='" + cardno.ToString() + "' and  PunchDateTime='" + punchDate + "'");

                                    if (existingPunch.Rows.Count <= 0)
                                    {
                                        Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "insert into dbo.Tran_MachineRawPunch(CardNo,PunchDateTime,MachineNo,ISManual,P_Day) values('" + cardno.ToString() + "','" + punchDate + "','" + SqlText(txtmachineno.Text.ToString()) + "','N','N')");

                                    }
                                }

                            }
                        }
                        catch (Exception ex)
                        {
                        }
                    }
                }
            }

            msg.Text = "File Upload Complete";
          

        }
        catch (Exception ex)
        {
            msg.Text = "Invalid File Type";
        }
    }
    /// <summary>
    /// Parser for the "T-6,T-11,T-12,T-14" entry. It reads the date-time from field 9 and the
    /// trimmed machine number from field 1. There is no per-row catch, so one bad row, including a
    /// line shorter than 23 characters, stops the whole file.
    /// </summary>
    private void DownloadfromT6()
    {
        try
        {
            ListBox1.Items.Clear();
            int count = 0;
            string line;
            string cardno = "";
            DateTime punchDate;
            string machineno = "1";
            msg.Text = "Please Wait.....";
            using (StreamReader reader = File.OpenText(lblfolderpath.Text.ToString()))
            {
                while ((line = reader.ReadLine()) != null)
                {
                    count = count + 1;
                    if (count > 1)
                    {
                        int lineLength = line.Length;
                        int lastIndex = lineLength - 1;
                        string[] fields = line.Split('\t');
                        string dateText = line.Substring(lastIndex - 22, 20);
                        if (dateText.Length > 1)
                        {
                            cardno = sReplicate(int.Parse(fields[2].ToString()).ToString(), 8);
                            dateText = fields[9].ToString();
                            machineno = fields[1].ToString();

                            dateText = dateText.Replace("/", "-");
                            dateText = dateText.Replace("\t", "");
                            punchDate = DateTime.Parse(dateText);
                            DateTime fromDate = DateTime.Parse(txtfromData.Text.Substring(3, 2) + "/" + txtfromData.Text.Substring(0, 2) + "/" + txtfromData.Text.Substring(6, 4));

                            DateTime toDate = DateTime.Parse(txttoDate.Text.Substring(3, 2) + "/" + txttoDate.Text.Substring(0, 2) + "/" + txttoDate.Text.Substring(6, 4));
                            toDate = toDate.AddDays(1);

                            DateTime punchTime = DateTime.Parse(dateText.ToString());
                            if (punchTime >= fromDate && punchTime <= toDate && int.Parse(cardno) > 0)
                            {
                                msg.Text = cardno.ToString() + "<----------------------->" + punchDate.ToString();
                                ListBox1.Items.Add(cardno.ToString() + "<----------------------->" + punchDate.ToString());

                                DataTable existingPunch = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select cardno from dbo.Tran_MachineRawPunch where CardNo='" + cardno.ToString() + "' and  PunchDateTime='" + punchDate + "'");
                                if (existingPunch.Rows.Count <= 0)
                                {
                                    Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "insert into dbo.Tran_MachineRawPunch(CardNo,PunchDateTime,MachineNo,ISManual) values('" + cardno.ToString() + "','" + punchDate + "','" + SqlText(machineno.Trim()) + "','N')");
                                }
                            }

                        }

                    }
                }
            }
            msg.Text = "File Upload Complete";
          

        }
        catch (Exception ex)
        {
            msg.Text = "Invalid File Type";
        }
    }
    /// <summary>
    /// No action when the model changes; the selection is read only when Button1 is clicked.
    /// </summary>
    protected void DropDownList1_SelectedIndexChanged(object sender, EventArgs e)
    {

    }

    /// <summary>
    /// Parser for PRO 1400T and HF PRO 1400T. It reads the date-time from field 7 and the machine
    /// number from field 1. The duplicate check and the insert use the dashed date text itself,
    /// escaped by SqlText, rather than the parsed DateTime.
    /// </summary>
    private void Pro1400T()
    {
        try
        {
            ListBox1.Items.Clear();
            int count = 0;
            string line;
            string cardno = "";
            msg.Text = "Please Wait.....";
            DateTime punchDate;
            using (StreamReader reader = File.OpenText(lblfolderpath.Text.ToString()))
            {
                while ((line = reader.ReadLine()) != null)
                {
                    count = count + 1;
                    if (count > 1)
                    {
                        string[] fields = line.Split('\t');
                        string dateText = fields[7].ToString();
                        if (dateText.StartsWith("0"))
                        {
                            dateText = dateText.Remove(0);
                        }
                        if (dateText.Length > 1)
                        {
                            cardno = sReplicate(int.Parse(fields[2].ToString()).ToString(), 8);
                            dateText = dateText.Replace("/", "-");
                            dateText = dateText.Replace("\t", "");
                            punchDate = DateTime.Parse(dateText);
                            DateTime fromDate = DateTime.Parse(txtfromData.Text.Substring(3, 2) + "/" + txtfromData.Text.Substring(0, 2) + "/" + txtfromData.Text.Substring(6, 4));

                            DateTime toDate = DateTime.Parse(txttoDate.Text.Substring(3, 2) + "/" + txttoDate.Text.Substring(0, 2) + "/" + txttoDate.Text.Substring(6, 4));
                            toDate = toDate.AddDays(1);

                            DateTime punchTime = DateTime.Parse(dateText.ToString());
                            if (punchTime >= fromDate && punchTime <= toDate && int.Parse(cardno) > 0)
                            {
                                msg.Text = cardno.ToString() + "<----------------------->" + punchDate.ToString();
                                ListBox1.Items.Add(cardno.ToString() + "<----------------------->" + punchDate.ToString());

                                DataTable existingPunch = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select cardno from dbo.Tran_MachineRawPunch where CardNo='" + cardno.ToString() + "' and  PunchDateTime='" + SqlText(dateText) + "'");
                                if (existingPunch.Rows.Count <= 0)
                                {
                                    Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "insert into dbo.Tran_MachineRawPunch(CardNo,PunchDateTime,MachineNo,ISManual) values('" + cardno.ToString() + "','" + SqlText(dateText) + "','" + SqlText(fields[1].ToString()) + "','N')");
                                }
                            }

                        }


                    }
                }
            }

            msg.Text = "File Upload Complete";
           

        }
        catch (Exception ex)
        {
            msg.Text = "Invalid File Type";
        }
    }


    /// <summary>
    /// Parser for the PRO, AF/RF, AMF and HF PRO groups and "Pro T52F". It matches Pro1400T except
    /// that the date-time comes from field 6 and msg is not set to "Please Wait....." first.
    /// </summary>
    private void Pro_2k()
    {
        try
        {
            ListBox1.Items.Clear();
            int count = 0;
            string cardno = "";
            DateTime punchDate;
            using (StreamReader reader = File.OpenText(lblfolderpath.Text.ToString()))
            {


                string line;

                while ((line = reader.ReadLine()) != null)
                {
                    count = count + 1;
                    if (count > 1)
                    {
                        string[] fields = line.Split('\t');
                        string dateText = fields[6].ToString();
                        if (dateText.StartsWith("0"))
                        {
                            dateText = dateText.Remove(0);
                        }
                        if (dateText.Length > 1)
                        {
                            cardno = sReplicate(int.Parse(fields[2].ToString()).ToString(), 8);
                            dateText = dateText.Replace("/", "-");
                            dateText = dateText.Replace("\t", "");
                            punchDate = DateTime.Parse(dateText);
                            DateTime fromDate = DateTime.Parse(txtfromData.Text.Substring(3, 2) + "/" + txtfromData.Text.Substring(0, 2) + "/" + txtfromData.Text.Substring(6, 4));

                            DateTime toDate = DateTime.Parse(txttoDate.Text.Substring(3, 2) + "/" + txttoDate.Text.Substring(0, 2) + "/" + txttoDate.Text.Substring(6, 4));
                            toDate = toDate.AddDays(1);

                            DateTime punchTime = DateTime.Parse(dateText.ToString());
                            if (punchTime >= fromDate && punchTime <= toDate && int.Parse(cardno) > 0)
                            {
                                msg.Text = cardno.ToString() + "<----------------------->" + punchDate.ToString();
                                ListBox1.Items.Add(cardno.ToString() + "<----------------------->" + punchDate.ToString());

                                DataTable existingPunch = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select cardno from dbo.Tran_MachineRawPunch where CardNo='" + cardno.ToString() + "' and  PunchDateTime='" + SqlText(dateText) + "'");
                                if (existingPunch.Rows.Count <= 0)
                                {
                                    Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "insert into dbo.Tran_MachineRawPunch(CardNo,PunchDateTime,MachineNo,ISManual) values('" + cardno.ToString() + "','" + SqlText(dateText) + "','" + SqlText(fields[1].ToString()) + "','N')");
                                }
                            }

                        }
                    }
                }
            }

            msg.Text = "File Upload Complete";
            

        }
        catch (Exception ex)
        {
            msg.Text = "Invalid File Type";
        }
    }
    /// <summary>
    /// Parser for the Wi-Fi, AP/RP, newer AMF and HF face models, whose date-time column varies:
    /// field 6 is used when it parses as a date, otherwise field 7. The card parsing, range test
    /// and insert for each row sit in an inner try that ignores failures.
    /// </summary>
    private void newface401()
    {
        try
        {
            ListBox1.Items.Clear();
            int count = 0;
            string line;
            string cardno = "";
            msg.Text = "Please Wait.....";
            DateTime punchDate;

            using (StreamReader reader = File.OpenText(lblfolderpath.Text.ToString()))
            {
                while ((line = reader.ReadLine()) != null)
                {
                    count = count + 1;
                    if (count > 1)
                    {
                        string[] fields = line.Split('\t');
                        string punchDateText = "";
                        try
                        {
                            // The trial parse only decides which column to use; its result is not
                            // kept. If field 7 is missing as well, that exception leaves the catch
                            // and ends the whole file in the outer handler.
                            punchDateText = fields[6].ToString();

                            DateTime hh = DateTime.Parse(punchDateText);
                        }
                        catch (Exception eep2)
                        {
                            punchDateText = fields[7].ToString();
                        }
                        string dateText = punchDateText;
                        if (dateText.StartsWith("0"))
                        {
                            dateText = dateText.Remove(0);
                        }
                        if (dateText.Length > 1)
                        {
                            try
                            {
                                cardno = sReplicate(int.Parse(fields[2].ToString()).ToString(), 8);
                                dateText = dateText.Replace("/", "-");
                                dateText = dateText.Replace("\t", "");
                                punchDate = DateTime.Parse(dateText);
                                DateTime fromDate = DateTime.Parse(txtfromData.Text.Substring(3, 2) + "/" + txtfromData.Text.Substring(0, 2) + "/" + txtfromData.Text.Substring(6, 4));

                                DateTime toDate = DateTime.Parse(txttoDate.Text.Substring(3, 2) + "/" + txttoDate.Text.Substring(0, 2) + "/" + txttoDate.Text.Substring(6, 4));
                                toDate = toDate.AddDays(1);

                                DateTime punchTime = DateTime.Parse(dateText.ToString());
                                if (punchTime >= fromDate && punchTime <= toDate && int.Parse(cardno) > 0)
                                {
                                    msg.Text = cardno.ToString() + "<----------------------->" + punchDate.ToString();
                                    ListBox1.Items.Add(cardno.ToString() + "<----------------------->" + punchDate.ToString());
                                    DataTable existingPunch = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select CardNo from dbo.Tran_MachineRawPunch where CardNo='" + cardno.ToString() + "' and  PunchDateTime='" + SqlText(dateText) + "'");
                                    if (existingPunch.Rows.Count <= 0)
                                    {
                                        Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "insert into dbo.Tran_MachineRawPunch(CardNo,PunchDateTime,MachineNo,ISManual) values('" + cardno.ToString() + "','" + SqlText(dateText) + "','" + SqlText(fields[1].ToString()) + "','N')");
                                    }
                                }
                            }
                            catch (Exception er7)
                            {
                            }


                        }
                    }
                }
            }
            msg.Text = "File Upload Complete";            

        }
        catch (Exception ex)
        {
            msg.Text = "Invalid File Type";
        }
    }

    /// <summary>
    /// Upload handler. It checks the input boxes, converts Persian dates when needed, requires a
    /// machine number, a date range and a .txt file, saves the file, and then runs the parsers that
    /// match the selected model text.
    /// </summary>
    protected void Button1_Click1(object sender, EventArgs e)
    {

        // Any '=', '<' or '>' in the machine number or in the alternate date boxes clears that box
        // and ends the click without a message.
        char[] charsToTrim = { '=', '<', '>' };
        {
            if (txtmachineno.Text.IndexOfAny(charsToTrim) >= 0)
            {
                txtmachineno.Text = "";
                return;
            }
        }
        {
            if (txtfromData1.Text.IndexOfAny(charsToTrim) >= 0)
            {
                txtfromData1.Text = "";
                return;
            }
        }
        {
            if (txttoDate1.Text.IndexOfAny(charsToTrim) >= 0)
            {
                txttoDate1.Text = "";
                return;
            }
        }



        try
        {
            // For a Persian session, the alternate date boxes are read by position (year at 0,
            // month at 5, day at 8) and converted by Database.getEnglishDate into dd/MM/yyyy text.
            // The parsers read that format from txtfromData and txttoDate.
            if (Session["language"] == (object)"Persian")
            {
                txtfromData.Text = Database.getEnglishDate(txtfromData1.Text.Substring(0, 4), txtfromData1.Text.Substring(5, 2), txtfromData1.Text.Substring(8, 2), "dd/MM/yyyy");
                txttoDate.Text = Database.getEnglishDate(txttoDate1.Text.Substring(0, 4), txttoDate1.Text.Substring(5, 2), txttoDate1.Text.Substring(8, 2), "dd/MM/yyyy");
            }

        }
        catch (Exception ex)
        {
            // Reached when the conversion throws, for example when the text is too short for the
            // substrings; an alert is shown and nothing is uploaded.
            string script = "<script> alert('Message: Please select fromdate to Todate')</script>";
            this.Page.RegisterStartupScript("vv", script.ToString());
            return;
        }
        ListBox1.Items.Clear();
        try
        {
            // A machine number is required even for models whose parser reads the machine number
            // from the file.
            if (txtmachineno.Text.Trim() == "")
            {
                string script = "<script> alert('Message: Enter Machine No!')</script>";
                this.Page.RegisterStartupScript("vv", script.ToString());
                return;
            }
            // Only empty dates are rejected here; a badly formatted date fails later inside the
            // parser that is called.
            if ((txtfromData.Text == "") || (txttoDate.Text == ""))
            {
                string script = "<script> alert('Message: Please enter fromDate And  TODate!')</script>";
                this.Page.RegisterStartupScript("vv", script.ToString());
                return;
            }
            string filePath = "";
            if (FileUpload1.HasFile)
            {
                string extension;
                extension = Path.GetExtension(Path.GetFileName(FileUpload1.PostedFile.FileName));
                // Only the extensions .txt, .TXT and .Txt are accepted; any other spelling gets
                // the invalid-format alert.
                if (extension == ".txt" || extension == ".TXT" || extension == ".Txt")
                {
                    string UploadDirectory = "Databasebackup";

                    // Four random bytes form the stored file name. The AND with int.MaxValue
                    // clears the sign bit so the name is a non-negative number: -5 (0xFFFFFFFB)
                    // becomes 2147483643.
                    byte[] randomBytes = new byte[4];
                    using (RandomNumberGenerator RandomClass = RandomNumberGenerator.Create())
                    {
                        RandomClass.GetBytes(randomBytes);
                    }
                    int RandomNumber = BitConverter.ToInt32(randomBytes, 0) & int.MaxValue;

                    string UploadLocation = null;

                    // The file is saved without an extension as <application
                    // root>/Databasebackup/<number>; SaveAs fails if that folder does not exist,
                    // which leads to the outer catch.
                    UploadLocation = Path.Combine(Path.Combine(Request.PhysicalApplicationPath, UploadDirectory), RandomNumber.ToString());


                    FileUpload1.PostedFile.SaveAs(UploadLocation);
                    filePath = UploadLocation;
                    // The parsers open the file through lblfolderpath, so the path is stored there
                    // before any of them is called.
                    lblfolderpath.Text = filePath;
                    // The model checks are separate if statements and else-if chains, so a text
                    // listed in more than one group runs each matching parser in turn. "RS 9W"
                    // runs DownloadfromRS10W and then DownloadfromF501, and the second parser
                    // clears ListBox1 before it starts. Some comparisons trim the dropdown text
                    // and others do not.
                    if (DropDownList1.Text.Trim() == "Pro T52F")
                    {
                        Pro_2k();
                    }

                    if (DropDownList1.Text.Trim() == "AF-Series" || DropDownList1.Text.Trim() == "RF-Series" || DropDownList1.Text.Trim() == "PRO 2 K" || DropDownList1.Text.Trim() == "PRO 1500" || DropDownList1.Text.Trim() == "T28 New" || DropDownList1.Text.Trim() == "RS70 New" || DropDownList1.Text.Trim() == "PRO 1001" || DropDownList1.Text.Trim() == "Pro 1900")
                    {
                        Pro_2k();
                    }
                    if (DropDownList1.Text == "AMF 28" || DropDownList1.Text == "AMF 2K" || DropDownList1.Text == "AMF 1900T" || DropDownList1.Text == "AMF 1500" || DropDownList1.Text == "AMF 1900")
                    {
                        Pro_2k();
                    }
                    if (DropDownList1.Text.Trim() == "HF PRO 2 K" || DropDownList1.Text.Trim() == "HF PRO 1500" || DropDownList1.Text.Trim() == "HF28 New" || DropDownList1.Text.Trim() == "HF70 New" || DropDownList1.Text.Trim() == "HF PRO 1001" || DropDownList1.Text.Trim() == "HF Pro 1900")
                    {
                        Pro_2k();
                    }
                    if (DropDownList1.Text == "AMF 20" || DropDownList1.Text == "AMF 70")
                    {
                        DownloadfromT52();
                    }
                    if (DropDownList1.Text.Trim() == "AT-Series" || DropDownList1.Text.Trim() == "RT-Series" || DropDownList1.Text.Trim() == "S02 Controler(HF)" || DropDownList1.Text.Trim() == "S04 Controler(HF)" || DropDownList1.Text.Trim() == "HF52" || DropDownList1.Text.Trim() == "HF16" || DropDownList1.Text.Trim() == "HF28-Old" || DropDownList1.Text.Trim() == "HF62" || DropDownList1.Text.Trim() == "HF61" || DropDownList1.Text.Trim() == "HF20 Old" || DropDownList1.Text.Trim() == "HF70 Old" || DropDownList1.Text.Trim() == "HF10 Old" || DropDownList1.Text.Trim() == "HF61N" || DropDownList1.Text.Trim() == "HF121" || DropDownList1.Text.Trim() == "HF101W" || DropDownList1.Text.Trim() == "HF60" || DropDownList1.Text.Trim() == "HF60")

                    {
                        DownloadfromT52();
                    }
                    if (DropDownList1.Text.Trim() == "RS10W" || DropDownList1.Text.Trim() == "S02 Controler(T)" || DropDownList1.Text.Trim() == "S04 Controler(T)" || DropDownList1.Text.Trim() == "T52" || DropDownList1.Text.Trim() == "T16" || DropDownList1.Text.Trim() == "T28-Old" || DropDownList1.Text.Trim() == "T62" || DropDownList1.Text.Trim() == "T61" || DropDownList1.Text.Trim() == "RS20 Old" || DropDownList1.Text.Trim() == "RS70 Old" || DropDownList1.Text.Trim() == "RS10 Old" || DropDownList1.Text.Trim() == "T61N" || DropDownList1.Text.Trim() == "C121" || DropDownList1.Text.Trim() == "C101W" || DropDownList1.Text.Trim() == "T60" || DropDownList1.Text.Trim() == "T60")

                    {
                        DownloadfromT52();
                    }
                    if (DropDownList1.Text.Trim() == "RS 9W")
                    {
                        DownloadfromRS10W();
                    }

                    if (DropDownList1.Text.Trim() == "AB-Series" || DropDownList1.Text.Trim() == "RB-Series" || DropDownList1.Text == "PRO 1400F" || DropDownList1.Text == "PRO 1100F" || DropDownList1.Text == "RS 910" || DropDownList1.Text == "T501 Mini" || DropDownList1.Text == "T304F Mini" || DropDownList1.Text == "RS 9N" || DropDownList1.Text == "RS 9W" || DropDownList1.Text == "T 304F+" || DropDownList1.Text == "RS 70F" || DropDownList1.Text == "T 28F")
                    {
                        DownloadfromF501();
                    }
                    else
                        if (DropDownList1.Text == "T302" || DropDownList1.Text == "T304" || DropDownList1.Text == "RS850" || DropDownList1.Text == "T401 Old" || DropDownList1.Text == "T501F" || DropDownList1.Text == "RS850F+" || DropDownList1.Text == "T6" || DropDownList1.Text == "T11" || DropDownList1.Text == "T52F (Old)")
                        {
                            DownloadfromF501();
                        }
                        else
                            if (DropDownList1.Text == "HF302" || DropDownList1.Text == "HF304" || DropDownList1.Text == "HF850" || DropDownList1.Text == "HF401 Old" || DropDownList1.Text == "HF501F" || DropDownList1.Text == "HF850F+" || DropDownList1.Text == "HF6" || DropDownList1.Text == "HF11" || DropDownList1.Text == "HF52F (Old)")
                            {
                                DownloadfromF501();
                            }
                            else
                                if (DropDownList1.Text == "T-6,T-11,T-12,T-14")
                                {
                                    DownloadfromT6();
                                }
                                else
                                    if (DropDownList1.Text == "PRO 1400T")
                                    {
                                        Pro1400T();
                                    }
                                    else
                                        if (DropDownList1.Text == "HF PRO 1400T")
                                        {
                                            Pro1400T();
                                        }
                                        else
                                            if (DropDownList1.Text.Trim() == "AP-Series" || DropDownList1.Text.Trim() == "RP-Series" || DropDownList1.Text == "PRO 1400" || DropDownList1.Text == "T52 F(Wifi)" || DropDownList1.Text == "T52F +(Wifi)" || DropDownList1.Text == "RS 9" || DropDownList1.Text == "RS 20 New(Wifi)" || DropDownList1.Text == "T401F+ (Wifi)" || DropDownList1.Text == "PRO 1700" || DropDownList1.Text == "PRO 1800" || DropDownList1.Text == "T401F (New)" || DropDownList1.Text == "RS20+" || DropDownList1.Text == "C101(NRT) WIFI" || DropDownList1.Text == "T62 F" || DropDownList1.Text == "T61 F" || DropDownList1.Text == "Pro1100+" || DropDownList1.Text == "T401F +")
                                            {
                                                newface401();
                                            }

                    // This chain does not depend on the chain above; it is checked for every model
                    // after that chain has finished.
                    if (DropDownList1.Text == "AMF 30" || DropDownList1.Text == "AMF 23" || DropDownList1.Text == "AMF T52F+" || DropDownList1.Text == "AMF T52F" || DropDownList1.Text == "AMF 800" || DropDownList1.Text == "AMF 22" || DropDownList1.Text == "AMF 40" || DropDownList1.Text == "AMF 50" || DropDownList1.Text == "AMF 1400T" || DropDownList1.Text == "AMF 1800" || DropDownList1.Text == "AMF 1001" || DropDownList1.Text == "AMF 1100" || DropDownList1.Text == "AMF 1400" || DropDownList1.Text == "AMF 1700")
                    {
                        newface401();
                    }
                    else
                        if (DropDownList1.Text == "HF PRO 1400" || DropDownList1.Text == "HF 52 F(Wifi)" || DropDownList1.Text == "HF 52F +(Wifi)" || DropDownList1.Text == "HF 9" || DropDownList1.Text == "HF 20 New(Wifi)" || DropDownList1.Text == "HF401F+ (Wifi)" || DropDownList1.Text == "HF PRO 1700" || DropDownList1.Text == "HF PRO 1800" || DropDownList1.Text == "HF401F (New)" || DropDownList1.Text == "HF20+" || DropDownList1.Text == "HF101(NRT) WIFI" || DropDownList1.Text == "HF61 F" || DropDownList1.Text == "HF Pro1100+" || DropDownList1.Text == "HF401F +")
                        {
                            newface401();
                        }
                        else
                            if (DropDownList1.Text == "FaceId(72-73)")
                            {
                                faceId72_73();
                            }
                            else
                                if (DropDownList1.Text == "T-11N")
                                {
                                    Downloadfrom11N();
                                }
                }
                else
                {
                    // Wrong extension: an alert is shown and the click ends without saving the
                    // file.
                    string script = "<script> alert('Message: Invalid LORLEZA File format!')</script>";
                    this.Page.RegisterStartupScript("vv", script.ToString());
                    return;
                }
            }
            else
            {
                // No file was posted with the request.
                string script = "<script> alert('Message: please select File!')</script>";
                this.Page.RegisterStartupScript("vv", script.ToString());
            }
        }
        catch (Exception ex)
        {
            // Catches exceptions outside the parsers, such as a failed SaveAs; each parser handles
            // its own errors and reports them through msg.
            string script = "<script> alert('Message: Invalid LORLEZA File!')</script>";
            this.Page.RegisterStartupScript("vv", script.ToString());
        }
    }
    /// <summary>
    /// Clears the list and shows a save confirmation. It writes nothing itself, because the parsers
    /// have already inserted the rows during the upload.
    /// </summary>
    protected void cmdcancel0_Click1(object sender, EventArgs e)
    {
        ListBox1.Items.Clear();
        msg.Text = "Data Save Complete";
        string script = "<script> alert('Message: Lorleza Log Save Successfully')</script>";
        this.Page.RegisterStartupScript("vv", script.ToString());


    }
    protected void DropDownList1_SelectedIndexChanged1(object sender, EventArgs e)
    {
    }
    /// <summary>
    /// Leaves the page and returns to welcome.aspx.
    /// </summary>
    protected void cmdcancel_Click1(object sender, EventArgs e)
    {
        Response.Redirect("welcome.aspx");
    }
}
