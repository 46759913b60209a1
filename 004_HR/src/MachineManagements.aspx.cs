/*
 * Runs a WebForms page that adds or edits one device record in the company database's
 * mst_machineType1 table and keeps a matching serial-number entry in a shared MachineDetails
 * table. The company connection string comes from the session and the other settings come from the
 * connectionStrings section. On the first request, Page_Load fills the model, branch and time-zone
 * lists and applies schema changes. It then loads the row named by the RowId query value, or
 * suggests a new machine number when RowId is not positive. Choosing a model sets the port and
 * picture. Saving validates the fields and then inserts or updates depending on RowId; an insert
 * writes the shared serial entry first and removes it again if the company insert fails.
 */
using System;
using System.Configuration;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Xml;

public partial class MachineManagements : Page, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// Pairs of model text (column 0) and relative image path (column 1). setimage scans the rows
    /// top to bottom and uses the first exact, case-sensitive match, so a repeated model name would
    /// never reach its later row. Several models share one image.
    /// </summary>
    private static readonly string[,] DeviceImages =
    {
        { "S04 Controler(T)", "DeviceModel/Timmy/2DT.png" },
        { "S02 Controler(T)", "DeviceModel/Timmy/2DT.png" },
        { "T60", "DeviceModel/Timmy/T60.jpg" },
        { "C101W", "DeviceModel/Timmy/C101W.jpg" },
        { "C121", "DeviceModel/Timmy/C121.jpg" },
        { "T61N", "DeviceModel/Timmy/T61N.jpg" },
        { "RS10 Old", "DeviceModel/Timmy/Rs10.jpg" },
        { "RS70 Old", "DeviceModel/Timmy/RS70.jpg" },
        { "T52", "DeviceModel/Timmy/T52.jpg" },
        { "T16", "DeviceModel/Timmy/T16.jpg" },
        { "T28-Old", "DeviceModel/Timmy/T28.jpg" },
        { "T62", "DeviceModel/Timmy/T62.jpg" },
        { "T61", "DeviceModel/Timmy/T61.jpg" },
        { "RS20 Old", "DeviceModel/Timmy/RS20.jpg" },
        { "PRO 1400", "DeviceModel/Pafis/PRO1400.jpg" },
        { "PRO 1400T", "DeviceModel/Pafis/Pro1400T.jpg" },
        { "T52 F(Wifi)", "DeviceModel/Pafis/T401F_Wifi.jpg" },
        { "T52F +(Wifi)", "DeviceModel/Pafis/T401F_Wifi.jpg" },
        { "RS 9", "DeviceModel/Pafis/RS9.jpg" },
        { "RS 20 New(Wifi)", "DeviceModel/Pafis/RS20_.jpg" },
        { "T401F+ (Wifi)", "DeviceModel/Pafis/T401F_Wifi.jpg" },
        { "PRO 1100", "DeviceModel/Pafis/Pro1100.jpg" },
        { "PRO 1700", "DeviceModel/Pafis/Pro1700.jpg" },
        { "PRO 1800", "DeviceModel/Pafis/Pro1800.jpg" },
        { "T401F +", "DeviceModel/Pafis/T401F_.jpg" },
        { "T401F (New)", "DeviceModel/Pafis/T401F_.jpg" },
        { "RS20+", "DeviceModel/Pafis/RS20_.jpg" },
        { "RS61 F", "DeviceModel/Pafis/T61F.jpg" },
        { "RS71F", "DeviceModel/Pafis/T71f.jpg" },
        { "T61 F", "DeviceModel/Pafis/T61F.jpg" },
        { "T71F", "DeviceModel/Pafis/T71f.jpg" },
        { "Pro1100+", "DeviceModel/Pafis/Pro1100_.jpg" },
        { "PRO 1400+", "DeviceModel/Promodel/pro1400_plash.png" },
        { "Pro T52F", "DeviceModel/Promodel/t52fpro.png" },
        { "Pro 1900T", "DeviceModel/Promodel/Pro1900T.jpg" },
        { "Pro 1900", "DeviceModel/Promodel/Pro1900.jpg" },
        { "PRO 1001", "DeviceModel/Promodel/Pro1001.jpg" },
        { "RS70 New", "DeviceModel/Promodel/RS70.jpg" },
        { "T28 New", "DeviceModel/Promodel/T28.jpg" },
        { "PRO 1500", "DeviceModel/Promodel/Pro1500.jpg" },
        { "PRO 2 K", "DeviceModel/Promodel/Pro2K.jpg" },
        { "T302", "DeviceModel/Smack/T302.jpg" },
        { "T304", "DeviceModel/Smack/T304.jpg" },
        { "RS 910", "DeviceModel/Smack/RS910.png" },
        { "RS 910(18 Digit)", "DeviceModel/Smack/RS910.png" },
        { "T304F Mini", "DeviceModel/Smack/T304Fmini.png" },
        { "RS 9N", "DeviceModel/Smack/RS9N.png" },
        { "RS 9W", "DeviceModel/Smack/RS9W.png" },
        { "T 304F+", "DeviceModel/Smack/T304FPlus.png" },
        { "Pro1100 Mini", "DeviceModel/Smack/Pro 1100 mini.bmp" },
        { "RS 70F", "DeviceModel/Smack/RS70f" },
        { "T 28F", "DeviceModel/Smack/T28f" },
        { "RS850", "DeviceModel/Smack/RS850.jpg" },
        { "T401 Old", "DeviceModel/Smack/T401.jpg" },
        { "T501F", "DeviceModel/Smack/T501F.jpg" },
        { "RS850F+", "DeviceModel/Smack/RS850.jpg" }
    };

    private static string CompanyConnection
    {
        // Session "con" holds the company connection string; if the key is missing, ToString on
        // null throws. The same text is also stored as the Domain value in MachineDetails.
        get { return HttpContext.Current.Session["con"].ToString(); }
    }

    private static string Setting(string name)
    {
        // Reads the connectionStrings section by name, including plain flags and port numbers such
        // as "IsOem" and "FingerDevicePort". An unknown name makes the indexer return null, so the
        // property access throws.
        return ConfigurationManager.ConnectionStrings[name].ConnectionString;
    }

    private static string SqlText(string value)
    {
        // Doubles apostrophes so the value fits inside a quoted SQL literal, and turns null into
        // an empty string; for example O'Neil becomes O''Neil.
        return value == null ? "" : value.Replace("'", "''");
    }

    private static bool IsOneOf(string value, params string[] candidates)
    {
        // Uses exact, case-sensitive string equality, so "t52" does not match "T52" and
        // surrounding spaces prevent a match.
        return Array.IndexOf(candidates, value) >= 0;
    }

    private void Alert(string message)
    {
        // Always registers under the key "vv", and a startup script already registered under that
        // key in the same request is not added again, so only the first Alert of a request reaches
        // the browser.
        this.Page.RegisterStartupScript("vv", "<script> alert('Message:" + message + "')</script>");
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // Stops the browser from caching the form, so going back shows fresh data.
        Response.Cache.SetCacheability(HttpCacheability.NoCache);
        // All setup runs on the first request only; postbacks rely on view state to keep list
        // items and field values.
        if (IsPostBack)
        {
            return;
        }

        // The picture may show only when both the multi-user flag and the IsOem setting are "1";
        // setimage can later change visibility when an existing record is loaded.
        if (Database.ismultiusers == "1")
        {
            productimg.Visible = Setting("IsOem") == "1";
        }
        else
        {
            productimg.Visible = false;
        }

        try
        {
            // A missing "fullaccess" key throws and is swallowed, leaving these two controls at
            // their markup visibility.
            bool fullAccess = Session["fullaccess"].ToString().Trim() == "1";
            lblInOutOnlyforAccessControl.Visible = fullAccess;
            DropDownList1.Visible = fullAccess;
        }
        catch (Exception)
        {
        }

        Label1.Text = Setting("serverip");
        // Menu type "H" gets the full-width layout class; any other value gets the fixed-width
        // one.
        MachineManagement12.Attributes.Add("class", Database.menutype == "H" ? "container-fluid" : "container");
        txtportno.Text = Setting("FingerDevicePort");

        // Item values are Windows time-zone ids, and these values are what gets saved to
        // TimeZone1.
        foreach (TimeZoneInfo zone in TimeZoneInfo.GetSystemTimeZones())
        {
            DropDownList2.Items.Add(new ListItem(zone.DisplayName, zone.Id));
        }

        if (Session["language"] != null)
        {
            LoadTexts();
        }

        // Labels and lists above are filled before this login check. Response.Redirect(string)
        // ends the request, so the return is never reached at run time.
        if (Session["uid"] == null)
        {
            Response.Redirect("Default.aspx");
            return;
        }

        AddDeviceModels();

        // Run on every first load. The errors these raise once the column already exists or is
        // already altered are swallowed, as are any others.
        TryUpdateSchema("Alter Table mst_machineType1 Add In_out varchar(20) ");
        TryUpdateSchema("ALTER TABLE dbo.mst_machineType1 ALTER COLUMN MachineType  varchar(300) ");
        TryUpdateSchema("ALTER TABLE dbo.mst_machineType1 ALTER COLUMN machineno  varchar(100) ");

        // Branch_per must be a comma-separated list of branch ids because it is pasted directly
        // into the IN clause.
        DataTable branches = Database.ExecuteTextDataTable(CompanyConnection, "Select Distinct Branchid,Branch_Name from dbo.Mst_Branch where BranchId in(" + Session["Branch_per"].ToString() + ") order By Branchid ");
        CboBranch.DataSource = branches;
        // The first column supplies item values (branch id) and the second supplies the displayed
        // name.
        CboBranch.DataValueField = branches.Columns[0].ToString();
        CboBranch.DataTextField = branches.Columns[1].ToString();
        CboBranch.DataBind();

        // RowId must be present and numeric, or this line throws. A positive value edits that
        // MachineId; any other value starts a new record.
        int rowId = Convert.ToInt32(Request.QueryString["RowId"].ToString());
        if (rowId > 0)
        {
            LoadMachine(rowId);
        }
        else
        {
            SuggestMachineNo();
        }
    }

    private void LoadTexts()
    {
        try
        {
            string language = Session["language"].ToString().Trim();
            // The file is App_Data/<language>.xml. Any failure here or below (missing file, table
            // or column) is swallowed, so labels set before the failure keep their translation and
            // the rest keep their markup text.
            XmlTextReader reader = new XmlTextReader(Server.MapPath("~/App_Data/" + language + ".xml"));
            // Clearing the resolver stops the reader from fetching external DTDs or entities.
            reader.XmlResolver = null;
            DataSet texts = new DataSet();
            texts.ReadXml(reader);
            reader.Close();
            if (texts.Tables.Count == 0)
            {
                return;
            }

            // Only the first row of the MachineManagement table is read; its column names match
            // the control ids.
            DataTable page = texts.Tables["MachineManagement"];
            lblAddEditMachine.Text = page.Rows[0]["lblAddEditMachine"].ToString();
            Label39.Text = page.Rows[0]["Label39"].ToString();
            lblMachineType.Text = page.Rows[0]["lblMachineType"].ToString();
            Label38.Text = page.Rows[0]["Label38"].ToString();
            lblPortNo.Text = page.Rows[0]["lblPortNo"].ToString();
            lblMachineName.Text = page.Rows[0]["lblMachineName"].ToString();
            lblBranchName.Text = page.Rows[0]["lblBranchName"].ToString();
            cmdsave.Text = page.Rows[0]["cmdsave"].ToString();
            cmdcancel.Text = page.Rows[0]["cmdcancel"].ToString();
            lblInOutOnlyforAccessControl.Text = page.Rows[0]["lblInOutOnlyforAccessControl"].ToString();
            lblSelectCountrieTimeZone.Text = page.Rows[0]["lblSelectCountrieTimeZone"].ToString();
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Adds text-only items, so each item's value equals its text, and cmdsave and setimage compare
    /// that text.
    /// </summary>
    private void AddModels(params string[] models)
    {
        foreach (string model in models)
        {
            cbomachinetype.Items.Add(model);
        }
    }

    private void AddDeviceModels()
    {
        // WebSocketLoader.devicemodel picks the model family: 1, 2 and 3 each load a different
        // list, and any other value leaves the dropdown empty.
        if (WebSocketLoader.devicemodel == 1)
        {
            AddModels("T52", "T16", "T28-Old", "T62", "T61", "RS20 Old", "RS70 Old", "RS10 Old", "T61N", "C121",
                "C101W", "T60", "S02 Controler(T)", "S04 Controler(T)", "T302", "T304", "T304F Mini", "T501 Mini",
                "RS 9N", "RS 9W", "T 304F+", "RS 910", "RS 910(18 Digit)", "Pro1100 Mini", "RS 70F", "T 28F",
                "RS850", "T401 Old", "T501F", "RS850F+", "T52F (Old)", "PRO 1400", "PRO 1400T", "T52 F(Wifi)",
                "T52F +(Wifi)", "RS 9", "RS10+", "RS 20 New(Wifi)", "T401F+ (Wifi)", "PRO 1100", "PRO 1600",
                "PRO 1700", "PRO 1800", "T401F +", "T401F (New)", "RS20+", "C101(NRT) WIFI", "T61 F", "T62 F",
                "T71F", "Pro1100+", "PRO 2 K", "PRO 1400+", "PRO 1500", "Pro1800+", "Pro 1900", "Pro T52F");
        }

        if (WebSocketLoader.devicemodel == 2)
        {
            // In mode 2 the static WebSocketLoader lists are also rewritten as single-quoted,
            // comma-separated names. Because they are static, every request sees them. Some of
            // these lists differ from the items added next to them.
            WebSocketLoader.timmydevicelist = "'HF52','HF16','HF28-Old','T62','HF61','HF20 Old','HF70 Old','HF10 Old','HF61N','HF121','HF101W','HF60','S02 Controler(HF)','S04 Controler(HF)'";
            AddModels("HF52", "HF16", "HF28-Old", "T62", "HF61", "HF20 Old", "HF70 Old", "HF10 Old", "HF61N",
                "HF121", "HF101W", "HF60", "S02 Controler(HF)", "S04 Controler(HF)");

            WebSocketLoader.Smakbiodevicelist = "'HF302','HF304','HF850','HF401 Old','HF501F','HF850F+'";
            AddModels("HF302", "HF304", "HF850", "HF401 Old", "HF501F", "HF850F+", "HF52F (Old)");

            WebSocketLoader.Pafisdevicelist = "'PRO 1400','PRO 1400T','HF52 F(Wifi)','HF52F +(Wifi)','PRO 1100','PRO 1700','PRO 1800','HF401F +','HF401F (New)','HF20+','HF101(NRT) WIFI','HF61 F','T71F','HF Pro1100+'";
            AddModels("PRO 1400", "PRO 1400T", "HF52 F(Wifi)", "HF52F +(Wifi)", "HF 9", "HF 20 New(Wifi)",
                "HF401F+ (Wifi)", "PRO 1100", "PRO 1700", "PRO 1800", "HF401F +", "HF401F (New)", "HF20+",
                "HF101(NRT) WIFI", "HF61 F", "T71F", "HF Pro1100+");

            WebSocketLoader.Fcarddevicelist = "'HF PRO 2 K','HF PRO 1500','HF28 New','HF PRO 1001','HF Pro 1900','HF Pro 1900T'";
            AddModels("HF PRO 2 K", "HF PRO 1500", "HF28 New", "HF70 New", "HF PRO 1001", "HF Pro 1900", "HF Pro 1900T");
        }

        if (WebSocketLoader.devicemodel == 3)
        {
            AddModels("AMF 20", "AMF 70", "AMF 700", "AMF 1001", "AMF 1100", "AMF 1400", "AMF 1700", "AMF 1800",
                "AMF 1400T", "AMF 50", "AMF 40", "AMF 22", "AMF 800", "AMF T52F", "AMF T52F+", "AMF 23", "AMF 30",
                "AMF 1100 Mini", "AMF 60", "AMF 23+", "AMF 1500", "AMF 1900", "AMF 1900T", "AMF 2K", "AMF 28",
                "AMF 1400+", "AMF 1800+");
        }
    }

    private static void TryUpdateSchema(string sql)
    {
        try
        {
            // Any error is ignored, so the page loads whether or not the statement applied.
            Database.ExecuteTextDataTable(CompanyConnection, sql);
        }
        catch (Exception)
        {
        }
    }

    private void LoadMachine(int rowId)
    {
        // The row is looked up by its MachineId key; when no row exists, the form keeps its
        // defaults, including the suggested-free state.
        DataTable machine = Database.ExecuteTextDataTable(CompanyConnection, "Select * from dbo.mst_machineType1 Where MachineId=" + rowId);
        if (machine.Rows.Count == 0)
        {
            return;
        }

        DataRow row = machine.Rows[0];
        // The MachineIp column holds the serial number. The field is locked during edits, and
        // lbloldsrno keeps the original value so UpdateMachine can rename the MachineDetails
        // entry.
        txtmachineip.Enabled = false;
        txtmachineip.Text = row["MachineIp"].ToString();
        txtmachineno.Text = row["MachineNo"].ToString();
        lbloldsrno.Text = row["MachineIp"].ToString().Trim();
        txtportno.Text = row["Port"].ToString();
        txtpwd.Text = row["Pwd"].ToString();
        // Setting Text on these lists selects the item whose value equals the stored text.
        CboBranch.SelectedValue = row["BranchId"].ToString();
        DropDownList1.Text = row["In_out"].ToString();
        DropDownList2.Text = row["TimeZone1"].ToString();
        cbomachinetype.Text = row["MachineType"].ToString();
        // setimage reads cbomachinetype.Text itself rather than its argument, so the model text
        // must be set first.
        setimage(cbomachinetype.Text);
        txtDeviceId.Text = row["IsDyndns"].ToString();
    }

    private void SuggestMachineNo()
    {
        try
        {
            // Proposes the highest numeric MachineNo plus one. An empty table gives isnull(...,1),
            // so the suggestion is 2; a maximum of 7 gives 8. Any non-numeric MachineNo makes the
            // cast fail, the error is swallowed, and the box stays empty.
            DataTable lastNo = Database.ExecuteTextDataTable(CompanyConnection, " Select  isnull(Max(cast(MachineNo as int)),1)  as DeviceId  from mst_machineType1");
            if (lastNo.Rows.Count > 0)
            {
                txtmachineno.Text = (int.Parse(lastNo.Rows[0]["DeviceId"].ToString().Trim()) + 1).ToString();
            }
        }
        catch (Exception)
        {
        }
    }

    protected void cmdcancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("MachineList.aspx");
    }

    protected void cmdsave_Click(object sender, EventArgs e)
    {
        // If any of these four characters appears in one of the five fields, only that field is
        // cleared and the save stops without a message. Fields are checked in order, so the first
        // offending field is the one cleared.
        char[] forbidden = { '=', '<', '>', '/' };
        if (txtpwd.Text.IndexOfAny(forbidden) >= 0)
        {
            txtpwd.Text = "";
            return;
        }
        if (txtmachineno.Text.IndexOfAny(forbidden) >= 0)
        {
            txtmachineno.Text = "";
            return;
        }
        if (txtmachineip.Text.IndexOfAny(forbidden) >= 0)
        {
            txtmachineip.Text = "";
            return;
        }
        if (cbomachinetype.Text.IndexOfAny(forbidden) >= 0)
        {
            cbomachinetype.Text = "";
            return;
        }
        if (txtportno.Text.IndexOfAny(forbidden) >= 0)
        {
            txtportno.Text = "";
            return;
        }

        // Commas and apostrophes are stripped from the password rather than rejected, so "a,b'c"
        // is saved as "abc".
        txtpwd.Text = txtpwd.Text.Replace(",", "").Replace("'", "");

        if (txtmachineno.Text.Length <= 0)
        {
            Alert("Required Machine No!");
            txtmachineno.Focus();
            return;
        }
        if (txtmachineip.Text.Length <= 0)
        {
            Alert("Required Machine Serial No!");
            txtmachineip.Focus();
            return;
        }
        // SelectedValue is empty when the branch query returned no rows.
        if (CboBranch.SelectedValue.ToString().Trim() == "")
        {
            Alert(" Please create Company & Branch First!");
            txtmachineip.Focus();
            return;
        }

        // RowId 0 inserts and a positive RowId updates that row; a negative value passes
        // validation but saves nothing.
        int rowId = Convert.ToInt32(Request.QueryString["RowId"].ToString());
        if (rowId == 0)
        {
            InsertMachine();
        }
        else if (rowId > 0)
        {
            UpdateMachine(rowId);
        }
    }

    /// <summary>
    /// Returns false only when the query succeeds and finds no row. A found serial and any
    /// exception, such as an unreachable database, both show an alert and return true, so either
    /// one blocks the insert.
    /// </summary>
    private bool IsSerialRegisteredAt(string connectionName, string siteName)
    {
        try
        {
            string sql = "select srno from machinedetails  where srno='" + SqlText(txtmachineip.Text.Trim()) + "'";
            if (Database.ExecuteTextDataTable(Setting(connectionName), sql).Rows.Count == 0)
            {
                return false;
            }
            Alert("This Serial No Already Exist In " + siteName);
        }
        catch (Exception ex)
        {
            Alert(" " + ex.ToString() + " ");
        }
        txtmachineip.Focus();
        return true;
    }

    private void InsertMachine()
    {
        // The two extra serial checks against other databases run only when the "showpricelist"
        // setting is "1".
        if (Setting("showpricelist") == "1")
        {
            if (IsSerialRegisteredAt("SqlConnFkWeb1", "cloudservice.example"))
            {
                return;
            }
            if (IsSerialRegisteredAt("SqlConnFkWeb_SSA", "syncservice.example"))
            {
                return;
            }
        }

        // Database._WF_APPLICATION is static and shared by all requests; UpdateMachine reads it
        // without assigning it, so it uses whatever value was last stored there.
        Database._WF_APPLICATION = Setting("SqlConnFkWeb");
        if (Database.ExecuteTextDataTable(Database._WF_APPLICATION, "Select srno from  MachineDetails Where srno='" + SqlText(txtmachineip.Text.Trim()) + "'").Rows.Count > 0)
        {
            Alert("This Serial No Already Exist In Our Database!");
            txtmachineip.Focus();
            return;
        }

        try
        {
            // The shared serial entry is written before the company row, keyed by the company
            // connection string as Domain, so the catch below can find it again.
            Database.ExecuteText(Database._WF_APPLICATION, "Insert Into MachineDetails(Domain,srno) Values('" + SqlText(CompanyConnection.Trim()) + "','" + SqlText(txtmachineip.Text.Trim()) + "')");
        }
        catch (Exception ex)
        {
            Alert(" " + ex.ToString());
            return;
        }

        // Response.Redirect inside the try throws a ThreadAbortException that this catch also
        // receives. The saved flag keeps that exception from deleting the MachineDetails entry
        // once the company row is in.
        bool saved = false;
        try
        {
            string sql = "Insert into dbo.mst_machineType1(MachineNo,MachineType,MachineIp,Port,pwd,BranchId,UserId,IsDyndns,In_out,TimeZone1) Values('"
                + SqlText(txtmachineno.Text.Trim()) + "','"
                + SqlText(cbomachinetype.Text) + "','"
                + SqlText(txtmachineip.Text) + "','"
                + SqlText(txtportno.Text) + "','"
                + SqlText(txtpwd.Text) + "',"
                + Convert.ToInt64(CboBranch.SelectedValue.ToString()) + ","
                + Convert.ToInt32(Session["uid"].ToString()) + ",'"
                + SqlText(txtDeviceId.Text.Trim()) + "','"
                + SqlText(DropDownList1.Text) + "','"
                + SqlText(DropDownList2.Text.Trim()) + "')";
            Database.ExecuteText(CompanyConnection, sql);
            saved = true;
            Alert("Record Successfully Save!");
            Response.Redirect("MachineList.aspx");
        }
        catch (Exception ex)
        {
            if (!saved)
            {
                try
                {
                    // Removes the entry written above using both domain and serial, so a matching
                    // serial under another domain is left alone. Errors in this cleanup are
                    // ignored.
                    using (System.Data.SqlClient.SqlConnection con = new System.Data.SqlClient.SqlConnection(Database._WF_APPLICATION))
                    using (System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand("Delete from MachineDetails Where Domain=@domain and srno=@srno", con))
                    {
                        cmd.Parameters.AddWithValue("@domain", CompanyConnection.Trim());
                        cmd.Parameters.AddWithValue("@srno", txtmachineip.Text.Trim());
                        con.Open();
                        cmd.ExecuteNonQuery();
                    }
                }
                catch (Exception)
                {
                }
            }
            Alert(" " + ex.ToString());
        }
    }

    private void UpdateMachine(int rowId)
    {
        // Up to one MachineDetails row with this serial is accepted, since the machine's own entry
        // is expected. Two or more rows block the update; zero rows pass.
        if (Database.ExecuteTextDataTable(Database._WF_APPLICATION, "Select * from  MachineDetails Where srno='" + SqlText(txtmachineip.Text.Trim()) + "'").Rows.Count > 1)
        {
            Alert("This Serial No Already Exist In Our Database!");
            txtmachineip.Focus();
            return;
        }

        string sql = "Update dbo.mst_machineType1 Set In_out='" + SqlText(DropDownList1.Text)
            + "' ,MachineNo='" + SqlText(txtmachineno.Text)
            + "',MachineType='" + SqlText(cbomachinetype.Text)
            + "',MachineIp='" + SqlText(txtmachineip.Text)
            + "',Port='" + SqlText(txtportno.Text)
            + "',pwd='" + SqlText(txtpwd.Text)
            + "',BranchId=" + Convert.ToInt64(CboBranch.SelectedValue.ToString())
            + ",IsDyndns='" + SqlText(txtDeviceId.Text.Trim())
            + "' ,TimeZone1='" + SqlText(DropDownList2.Text.Trim())
            + "' Where MachineId=" + rowId;
        // The company row is changed first. If the MachineDetails rename below fails, that error
        // is ignored and the company row stays updated.
        Database.ExecuteText(CompanyConnection, sql);

        try
        {
            // Renames the shared entry from the serial captured at load time to the current one;
            // when both are equal, it rewrites the same value.
            Database.ExecuteText(Database._WF_APPLICATION, "update  MachineDetails set srno='" + SqlText(txtmachineip.Text.Trim()) + "'  where  srno='" + SqlText(lbloldsrno.Text) + "'");
        }
        catch (Exception)
        {
        }

        lbloldsrno.Text = "";
        Alert("Record Successfully Updated!");
        Response.Redirect("MachineList.aspx");
    }

    /// <summary>
    /// Starts hidden with a fallback source. The two NRT WIFI names share one picture, other models
    /// are looked up in DeviceImages, and a model with no match leaves the picture hidden.
    /// </summary>
    private void setimage(string modelname)
    {
        productimg.Visible = false;
        productimg.Src = "DeviceModel/Pafis/Pro%201800.jpg";

        string model = cbomachinetype.Text;
        if (model == "RS101(NRT) WIFI" || model == "C101(NRT) WIFI")
        {
            productimg.Src = "DeviceModel/Pafis/RS20_.jpg";
            productimg.Visible = true;
            return;
        }

        for (int i = 0; i < DeviceImages.GetLength(0); i++)
        {
            if (DeviceImages[i, 0] == model)
            {
                productimg.Src = DeviceImages[i, 1];
                productimg.Visible = true;
                return;
            }
        }
    }

    protected void cbomachinetype_SelectedIndexChanged(object sender, EventArgs e)
    {
        txttimezone.Visible = false;
        setimage(cbomachinetype.Text.Trim());

        string model = cbomachinetype.Text;

        // These checks run one after another rather than as else-if, so when a model is in several
        // groups the last one wins. For example, "T304F Mini" first gets M60port and then
        // PafisPort, and "AMF 30" gets FaceDevicePort and then PafisPort. A model in no group
        // keeps the previous port.
        if (IsOneOf(model, "T302", "T304", "RS850", "T401 Old", "T501F", "RS850F+"))
        {
            txtportno.Text = Setting("FaceDevicePort");
        }
        // "PRO 1600" is the one model with a fixed port rather than a configured one.
        if (model == "PRO 1600")
        {
            txtportno.Text = "8010";
        }
        if (IsOneOf(model, "PRO 2 K", "PRO 1400+", "PRO 1500", "Pro1800+", "Pro 1900", "Pro T52F"))
        {
            txtportno.Text = Setting("Pro2kport");
        }
        if (IsOneOf(model, "RS 910", "RS 910(18 Digit)", "T304F Mini", "PRO 1400", "PRO 1400T", "T52 F(Wifi)", "T52F +(Wifi)",
            "RS 9", "RS 20 New(Wifi)", "T401F+ (Wifi)", "PRO 1100", "PRO 1700", "PRO 1800", "T401F +", "T401F (New)",
            "RS20+", "RS101(NRT) WIFI", "RS61 F", "RS71F", "Pro1100+", "C101(NRT) WIFI", "T61 F", "T71F"))
        {
            if (model == "RS 910(18 Digit)")
            {
                txtportno.Text = Setting("RS910");
            }
            else
            {
                txtportno.Text = Setting("M60port");
            }
        }
        if (IsOneOf(model, "T304F Mini", "RS 9N", "RS 9W", "T 304F+"))
        {
            txtportno.Text = Setting("PafisPort");
        }
        // Only the groups that use FingerDevicePort also show the time-zone box, which was hidden
        // at the top of this handler.
        if (IsOneOf(model, "S04 Controler(T)", "S02 Controler(T)", "T60", "C101W", "C121", "T61N", "RS10 Old", "RS70 Old",
            "T52", "T16", "T28-Old", "T62", "T61", "RS20 Old"))
        {
            txttimezone.Visible = true;
            txtportno.Text = Setting("FingerDevicePort");
        }
        // This check alone trims the model text before comparing; the others compare it exactly as
        // selected.
        if (IsOneOf(model.Trim(), "HF52F (Old)", "HF850F+", "HF501F", "HF401 Old", "HF850", "HF304", "HF302"))
        {
            txtportno.Text = Setting("FaceDevicePort");
        }
        if (IsOneOf(model, "S04 Controler(HF)", "S02 Controler(HF)", "HF60", "HF101W", "HF121", "HF61N", "HF10 Old",
            "RS70 Old", "HF52", "HF16", "T28-Old", "HF62", "T61", "HF20 Old", "HF70 Old", "HF28-Old", "HF61"))
        {
            txttimezone.Visible = true;
            txtportno.Text = Setting("FingerDevicePort");
        }
        if (IsOneOf(model, "HF PRO 1400", "HF PRO 1400T", "HF 52 F(Wifi)", "HF 52F +(Wifi)", "HF 9", "HF 20 New(Wifi)",
            "HF401F+ (Wifi)", "HF PRO 1100", "HF PRO 1700", "HF PRO 1800", "HF401F +", "HF401F (New)", "HF20+",
            "HF101(NRT) WIFI", "HF61 F", "HF71F", "HF Pro1100+"))
        {
            txtportno.Text = Setting("PafisPort");
        }
        if (IsOneOf(model, "HF Pro 1900T", "HF Pro 1900", "HF PRO 1001", "HF70 New", "HF28 New", "HF PRO 1500", "HF PRO 2 K"))
        {
            txtportno.Text = Setting("Pro2kport");
        }
        if (IsOneOf(model, "AMF 20", "AMF 70"))
        {
            txttimezone.Visible = true;
            txtportno.Text = Setting("FingerDevicePort");
        }
        if (IsOneOf(model, "AMF 30", "AMF 23", "AMF T52F+", "AMF T52F", "AMF 800", "AMF 22", "AMF 40", "AMF 50",
            "AMF 1400T", "AMF 1800", "AMF 1001", "AMF 1100", "AMF 1400", "AMF 1700"))
        {
            txtportno.Text = Setting("FaceDevicePort");
        }
        if (IsOneOf(model, "AMF 1100 Mini", "AMF 60", "AMF 23+", "AMF 30", "AMF 23", "AMF T52F+", "AMF T52F", "AMF 800",
            "AMF 22", "AMF 40", "AMF 50", "AMF 1400T", "AMF 1800", "AMF 1001", "AMF 1100", "AMF 1400", "AMF 1700"))
        {
            txtportno.Text = Setting("PafisPort");
        }
        if (IsOneOf(model, "AMF 1800+", "AMF 1400+", "AMF 28", "AMF 2K", "AMF 1900T", "AMF 1500", "AMF 1900"))
        {
            txtportno.Text = Setting("Pro2kport");
        }
    }

    protected void CboBranch_SelectedIndexChanged(object sender, EventArgs e)
    {
    }
}
