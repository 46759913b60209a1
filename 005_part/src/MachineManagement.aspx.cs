/*
 * Adds or edits one device record in dbo.mst_machineType1: machine number, model, serial (stored
 * in MachineIp), port, password, branch, in/out mode, time zone, and a comma-joined list of linked
 * machine numbers kept in IsDyndns. On the first request Page_Load checks the session, applies
 * label text from a language XML file, and fills the model, branch, time zone and linked-device
 * lists. It then either loads the row named by the RowId query value or proposes the next free
 * machine number. cmdsave_Click validates the form, then inserts when RowId is 0 or updates when
 * it is positive; in multi-user mode an insert first registers the serial in a shared
 * MachineDetails table and deletes that entry again if the local insert fails. Choosing a model
 * drives the preview image through setimage and fills server address and port hints from
 * configuration, all based on static lists that WebSocketLoader.loaddevice sets up.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Net;
using System.Xml;
public partial class MachineManagement : System.Web.UI.Page
{
    /// <summary>
    /// Runs once per request, but all setup is inside the !IsPostBack block, so postbacks keep the
    /// values the user posted instead of rebinding the lists and reloading the row.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Marks the response as not cacheable so the browser fetches the form again instead of
        // showing an old copy with stale values.
        Response.Cache.SetCacheability(HttpCacheability.NoCache);
        if (!IsPostBack)
        {
            // In multi-user mode the product image starts hidden and is shown only when the IsOem
            // connection-string entry is "1"; otherwise its visibility stays as the markup sets
            // it.
            if (Database.ismultiusers == "1")
            {
                productimg.Visible = false;
                if (System.Configuration.ConfigurationManager.ConnectionStrings["IsOem"].ConnectionString == "1")
                {
                    productimg.Visible = true;
                }
            }

            // Fills the static model lists and devicemodel on WebSocketLoader; the model dropdown
            // and the linked-device query below read them, so this call must come first.
            WebSocketLoader.loaddevice();

            // Reading a missing session value throws NullReferenceException, so this block only
            // checks that the login values exist and sends the user to the start page when they
            // don't.
            try
            {
                Session["fullaccess"].ToString();
                Session["con"].ToString();
                Session["fullaccess"].ToString();
            }
            catch (Exception ex)
            {
                // Response.Redirect(string) ends the response by throwing ThreadAbortException, so
                // the code after the catch does not run for a missing session.
                Response.Redirect("default.aspx");
            }
            // Only a session with fullaccess "1" sees the in/out dropdown; for others it stays
            // hidden but is still posted and saved with its default value.
            if (Session["fullaccess"].ToString().Trim() == "1")
            {
                lblInOutOnlyforAccessControl.Visible = true;
                DropDownList1.Visible = true;
            }
            else
            {
                lblInOutOnlyforAccessControl.Visible = false;
                DropDownList1.Visible = false;
            }
            // Shows the configured server address until a model change replaces it with a
            // model-specific address in cbomachinetype_SelectedIndexChanged.
            Label1.Text = System.Configuration.ConfigurationManager.ConnectionStrings["serverip"].ConnectionString;

            // Menu type "H" gives the page a full-width container; any other value gives a
            // fixed-width one.
            if (Database.menutype == "H")
            {
                MachineManagement12.Attributes.Add("class", "container-fluid");

            }
            else
            {
                MachineManagement12.Attributes.Add("class", "container");


            }


            // Each time zone is listed by display name with its Id as the value, so the saved
            // TimeZone1 is the Id and is matched back by value when a row is loaded.
            foreach (TimeZoneInfo z in TimeZoneInfo.GetSystemTimeZones())
            {
                DropDownList2.Items.Add(new ListItem(z.DisplayName, z.Id));
            }
            // Label text comes from ~/App_Data/<language>.xml, table MachineManagement, first row,
            // one column per control; any failure (missing file, table or column) is swallowed and
            // the markup text stays.
            if (Session["language"] != null)
            {
                try
                {
                    string language = Session["language"].ToString().Trim();
                    XmlTextReader textreader = new XmlTextReader(Server.MapPath("~/App_Data/" + language + ".xml"));
                    DataSet dataSet = new DataSet();
                    dataSet.ReadXml(textreader);
                    textreader.Close();
                    // This only guards against a file with no tables; a file without a
                    // MachineManagement table throws a NullReferenceException here, which the
                    // empty catch absorbs.
                    if (dataSet.Tables.Count != 0)
                    {
                        lblAddEditMachine.Text = dataSet.Tables["MachineManagement"].Rows[0]["lblAddEditMachine"].ToString();


                        Label39.Text = dataSet.Tables["MachineManagement"].Rows[0]["Label39"].ToString();
                        lblMachineType.Text = dataSet.Tables["MachineManagement"].Rows[0]["lblMachineType"].ToString(); ;
                        Label38.Text = dataSet.Tables["MachineManagement"].Rows[0]["Label38"].ToString();
                        lblPortNo.Text = dataSet.Tables["MachineManagement"].Rows[0]["lblPortNo"].ToString();
                        lblMachineName.Text = dataSet.Tables["MachineManagement"].Rows[0]["lblMachineName"].ToString();
                        lblBranchName.Text = dataSet.Tables["MachineManagement"].Rows[0]["lblBranchName"].ToString();
                        cmdsave.Text = dataSet.Tables["MachineManagement"].Rows[0]["cmdsave"].ToString();
                        cmdcancel.Text = dataSet.Tables["MachineManagement"].Rows[0]["cmdcancel"].ToString();
                        lblInOutOnlyforAccessControl.Text = dataSet.Tables["MachineManagement"].Rows[0]["lblInOutOnlyforAccessControl"].ToString();
                        lblSelectCountrieTimeZone.Text = dataSet.Tables["MachineManagement"].Rows[0]["lblSelectCountrieTimeZone"].ToString();

                    }
                }
                catch (Exception ex) { }
            }

            // Second login guard: a session without uid stops here before any database query runs.
            if (Session["uid"] == null)
            {
                Response.Redirect("Default.aspx");
                return;
            }

            // With devicemodel 4 only one list feeds the dropdown. The lists are held as quoted,
            // comma-separated text so they can go straight into SQL IN clauses; removing the
            // quotes and splitting turns, for example, 'A','B' into the items A and B.
            if (WebSocketLoader.devicemodel == 4)
            {
                var pafisModels = WebSocketLoader.Pafisdevicelist.ToString().Replace("'", "").Split(',').ToArray();
                cbomachinetype.DataSource = pafisModels;

                cbomachinetype.DataBind();



            }
            else
            {

                // Every other mode merges all six lists; the Concat order (default, M60, Fcard,
                // Pafis, Smakbio, timmy) is the order users see, and a name found in two lists
                // appears twice.
                string[] defaultModels = WebSocketLoader.DefaultDevice.ToString().Replace("'", "").Split(',');
                string[] pafisModels = WebSocketLoader.Pafisdevicelist.ToString().Replace("'", "").Split(',');
                string[] m60Models = WebSocketLoader.M60devicelist.ToString().Replace("'", "").Split(',');
                string[] fcardModels = WebSocketLoader.Fcarddevicelist.ToString().Replace("'", "").Split(',');
                string[] smakbioModels = WebSocketLoader.Smakbiodevicelist.ToString().Replace("'", "").Split(',');
                string[] timmyModels = WebSocketLoader.timmydevicelist.ToString().Replace("'", "").Split(',');


                var allModels = defaultModels.Concat(m60Models).ToArray().Concat(fcardModels).ToArray().Concat(pafisModels).ToArray().Concat(smakbioModels).ToArray().Concat(timmyModels).ToArray();

                cbomachinetype.DataSource = allModels;
                cbomachinetype.DataBind();
            }






            // Branch_per in the session is a comma-separated list of branch ids inserted into the
            // IN clause, so only permitted branches can be picked; column 0 (id) becomes the value
            // and column 1 (name) the text.
            DataTable dtbranch = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select Distinct Branchid,Branch_Name from dbo.Mst_Branch where BranchId in(" + Session["Branch_per"].ToString() + ") order By Branchid ");


            CboBranch.DataSource = dtbranch;

            CboBranch.DataValueField = dtbranch.Columns[0].ToString();
            CboBranch.DataTextField = dtbranch.Columns[1].ToString();
            CboBranch.DataBind();


            // Linked-device candidates are machines in the permitted branches whose type is in the
            // M60 list (mode 4) or in the Pafis or M60 lists (other modes). The text joins serial,
            // type and password, and the value is MachineNo, aliased as MachineIp.
            DataTable dt;
            if (WebSocketLoader.devicemodel == 4)
            {
                dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString().Trim(), "  Select  MachineIp +'-'+MachineType+ +' / '+ pwd  as  Machineno , MachineNo as MachineIp from dbo.mst_machineType1 m , dbo.mst_branch b where m.branchid=b.branchId   and b.BranchId in(" + Session["Branch_per"].ToString() + ")  and MachineType in (" + WebSocketLoader.M60devicelist + ") order by MachineNo ");

            }
            else
            {

                dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString().Trim(), "  Select  MachineIp +'-'+MachineType+ +' / '+ pwd  as  Machineno , MachineNo as MachineIp from dbo.mst_machineType1 m , dbo.mst_branch b where m.branchid=b.branchId   and b.BranchId in(" + Session["Branch_per"].ToString() + ")  and MachineType in (" + WebSocketLoader.Pafisdevicelist + "," + WebSocketLoader.M60devicelist + ") order by MachineNo ");
            }

            txtDeviceId.DataSource = dt;

            // The value field is the machine number, so IsDyndns stores machine numbers, and the
            // matching loop below compares against these values.
            txtDeviceId.DataValueField = "MachineIp";
            txtDeviceId.DataTextField = "Machineno";
            txtDeviceId.DataBind();

            // RowId above 0 opens an existing machine for editing; 0 starts a new entry and the
            // number is proposed in the else branch.
            if (Convert.ToInt32(Request.QueryString["RowId"].ToString()) > 0)
            {
                try
                {
                    string IsDyndns = "";
                    int ViewRecordId = Convert.ToInt32(Request.QueryString["RowId"].ToString());
                    // Loads the row by MachineId. Finding no row leaves the form empty and matches
                    // no linked devices.
                    DataTable dtmachine = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select * from dbo.mst_machineType1 Where MachineId=" + ViewRecordId + "");
                    if (dtmachine.Rows.Count > 0)
                    {
                        // The serial box is locked in edit mode because the update statement never
                        // writes MachineIp; lbloldsrno keeps the loaded serial.
                        txtmachineip.Enabled = false;
                        txtmachineip.Text = dtmachine.Rows[0]["MachineIp"].ToString();
                        txtmachineno.Text = dtmachine.Rows[0]["MachineNo"].ToString();
                        lbloldsrno.Text = dtmachine.Rows[0]["MachineIp"].ToString().Trim();
                        txtportno.Text = dtmachine.Rows[0]["Port"].ToString();
                        txtpwd.Text = dtmachine.Rows[0]["Pwd"].ToString();
                        // Setting a selection by value throws ArgumentOutOfRangeException when the
                        // value is not in the list, for example a branch outside Branch_per; the
                        // catch below then shows the exception message.
                        CboBranch.SelectedValue = dtmachine.Rows[0]["BranchId"].ToString();
                        DropDownList1.Text = dtmachine.Rows[0]["In_out"].ToString();
                        DropDownList2.Text = dtmachine.Rows[0]["TimeZone1"].ToString();
                        cbomachinetype.Text = dtmachine.Rows[0]["MachineType"].ToString();
                        // setimage reads cbomachinetype.Text, which the line above has just set to
                        // the saved model, so the stored model's picture appears when the page
                        // opens.
                        setimage(cbomachinetype.Text);
                        IsDyndns = dtmachine.Rows[0]["IsDyndns"].ToString();

                    }




                    // A trailing comma is appended so the last id is also handled. Characters
                    // build up in deviceId until a comma, then every list item with that value is
                    // selected. Example: "3,7" becomes "3,7,", which selects items 3 and 7. An
                    // empty value gives ",", which compares "" and selects nothing.
                    IsDyndns = IsDyndns + ",";
                    string deviceId = "";

                    string deviceIdList = IsDyndns;
                    foreach (var ch in deviceIdList)
                    {

                        if (ch == ',')
                        {
                            int gdi = 0;
                            foreach (ListItem item in txtDeviceId.Items)
                            {
                                if (deviceId == item.Value.ToString())
                                {
                                    item.Selected = true;
                                }
                                gdi += 1;
                            }
                            deviceId = "";
                        }
                        else
                        {
                            deviceId = deviceId + ch.ToString();
                        }
                    }



                }
                catch (Exception ex)
                {
                    // The exception message itself is registered as startup script text, and focus
                    // moves to the machine number box.
                    this.Page.RegisterStartupScript("vv", ex.Message.ToString());
                    txtmachineno.Focus();
                }

            }
            else
            {
                try
                {
                    // For a new machine, proposes the highest numeric MachineNo plus one. For
                    // example, a maximum of 15 gives 16. isnull turns an empty table into 1, so
                    // the first proposal is 2. If the cast or parse fails, the catch leaves the
                    // box empty.
                    DataTable maxDeviceRows = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), " Select  isnull(Max(cast(MachineNo as int)),1)  as DeviceId  from mst_machineType1");
                    if (maxDeviceRows.Rows.Count > 0)
                    {
                        txtmachineno.Text = ((int.Parse(maxDeviceRows.Rows[0]["DeviceId"].ToString().Trim())) + 1).ToString();
                    }
                }
                catch (Exception ex)
                {
                }

            }
        }

    }
    /// <summary>
    /// POSTs data as a JSON body to url with a 500 ms timeout, which covers getting the request
    /// stream and the response. It returns the response body, or the exception message if anything
    /// fails, so callers receive a string either way.
    /// </summary>
    public static string SendAnSMSMessage(string data, string url)
    {

        string strResult = "";

        try
        {
            var httpWebRequest = (HttpWebRequest)WebRequest.Create(url);
            httpWebRequest.Timeout = 500;
            httpWebRequest.Method = "POST";
            httpWebRequest.ContentType = "application/json";

            using (var streamWriter = new StreamWriter(httpWebRequest.GetRequestStream()))
            {

                streamWriter.Write(data);
            }

            using (var streamReader = new StreamReader(httpWebRequest.GetResponse().GetResponseStream()))
            {
                strResult = streamReader.ReadToEnd();
            }
        }
        catch (Exception excp) { strResult = excp.Message.ToString(); }



        return strResult;
    }

    /// <summary>
    /// Doubles single quotes so a value can sit inside a quoted SQL literal, and turns null into
    /// "". Example: O'Neil becomes O''Neil. Callers must still add the surrounding quotes
    /// themselves.
    /// </summary>
    private static string SqlText(string value)
    {
        return value == null ? "" : value.Replace("'", "''");
    }


    /// <summary>
    /// Leaves without saving and goes back to the machine list.
    /// </summary>
    protected void cmdcancel_Click(object sender, EventArgs e)
    {



        Response.Redirect("MachineList.aspx");
    }

    /// <summary>
    /// Validates in a fixed order and stops at the first problem: numeric machine number, a chosen
    /// model, forbidden characters, then required fields and branch. After that it runs the insert
    /// or update path chosen by RowId.
    /// </summary>
    protected void cmdsave_Click(object sender, EventArgs e)
    {
        try
        {

            // Only checks that the number parses; the original text, not the parsed value, is what
            // goes into the SQL later. Empty text also fails here, before the length check below.
            int devicenumeric = int.Parse(txtmachineno.Text.Trim());
        }
        catch (Exception ex)
        {
            string stscript = "<script> alert('Message:Required Machine No in Numaric !')</script>";
            this.Page.RegisterStartupScript("vv", stscript.ToString());
            txtmachineno.Focus(); return;
        }

        // The placeholder entry counts as "no model chosen".
        if (cbomachinetype.Text == "--Select Device--")
        {
            string stscript = "<script> alert('Message:Please select Device Model!')</script>";
            this.Page.RegisterStartupScript("vv", stscript.ToString());
            txtmachineno.Focus(); return;
        }

        // Any of = < > in the password, number, serial, model or port clears that one field and
        // returns silently with no alert, so the user only sees the field emptied.
        char[] special = { '=', '<', '>' };
        if (txtpwd.Text.IndexOfAny(special) >= 0)
        {
            txtpwd.Text = ""; return;
        }
        if (txtmachineno.Text.IndexOfAny(special) >= 0)
        {
            txtmachineno.Text = ""; return;
        }
        if (txtmachineip.Text.IndexOfAny(special) >= 0)
        {
            txtmachineip.Text = ""; return;
        }

        if (cbomachinetype.Text.IndexOfAny(special) >= 0)
        {
            cbomachinetype.Text = ""; return;
        }
        if (txtportno.Text.IndexOfAny(special) >= 0)
        {
            txtportno.Text = ""; return;
        }
        // Commas and single quotes are removed from the password after the check, so the saved
        // password can differ from what was typed.
        txtpwd.Text = txtpwd.Text.Replace(",", "");
        txtpwd.Text = txtpwd.Text.Replace("'", "");

        if (txtmachineno.Text.Length <= 0)
        {

            string stscript = "<script> alert('Message:Required Machine No!')</script>";
            this.Page.RegisterStartupScript("vv", stscript.ToString());
            txtmachineno.Focus(); return;
        }
        if (txtmachineip.Text.Length <= 0)
        {

            string stscript = "<script> alert('Message:Required Machine Serial No!')</script>";
            this.Page.RegisterStartupScript("vv", stscript.ToString());
            txtmachineip.Focus();
            return;

        }

        // An empty branch value means the branch query returned no rows for this session's
        // Branch_per.
        if (CboBranch.SelectedValue.ToString().Trim() == "")
        {
            string stscript = "<script> alert('Message: Please create Company & Branch First!')</script>";
            this.Page.RegisterStartupScript("vv", stscript.ToString());
            txtmachineip.Focus();
            return;

        }

        // Joins the values of the selected linked devices into a string with a comma after each,
        // for storage in IsDyndns.
        string devicelist = "";

        foreach (ListItem item in txtDeviceId.Items)
        {
            if (item.Selected)
            {
                devicelist = devicelist + item.Value.ToString() + ",";
            }

        }
        // The trailing comma is removed only when the string is longer than 3 characters. For
        // example, "12,34," becomes "12,34", while a single "5," (length 2) keeps its comma; the
        // load loop above handles both.
        if (devicelist.Length > 3)
        {
            string val = devicelist;
            if (val[(val.Length - 1)].ToString() == ",")
                val = val.Remove(val.Length - 1);
            devicelist = val;
        }

        // RowId 0 is the insert path. Any other value falls through to the update branch below,
        // which also needs a positive value.
        if (Convert.ToInt32(Request.QueryString["RowId"].ToString()) == 0)
        {
            // Points the shared static connection at the central database before the
            // MachineDetails checks; only the insert path sets it.
            Database._WF_APPLICATION = System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
            if (Database.ismultiusers == "1")
            {

                // In multi-user mode a serial may exist only once in MachineDetails across all
                // tenants, so a duplicate stops the save before anything is written.
                if (Database.ExecuteTextDataTable(Database._WF_APPLICATION, "Select srno from  MachineDetails Where srno='" + SqlText(txtmachineip.Text.Trim()) + "'").Rows.Count > 0)
                {
                    string stscript = "<script> alert('Message:This Serial No Already Exist In Our Database!')</script>";
                    this.Page.RegisterStartupScript("vv", stscript.ToString());
                    txtmachineip.Focus();
                    return;
                }

                // With IsRealtimeCloud "1", the serial must already be listed in DeviceList in the
                // SqlConnFkWeb_SSA database; an unlisted serial gets the subscription message and
                // is not saved.
                if (System.Configuration.ConfigurationManager.ConnectionStrings["IsRealtimeCloud"].ConnectionString.ToString() == "1")
                {
                    try
                    {


                        if (Database.ExecuteTextDataTable(System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb_SSA"].ConnectionString, "Select DeviceSrno from  DeviceList Where DeviceSrno='" + SqlText(txtmachineip.Text.Trim()) + "'").Rows.Count == 0)
                        {
                            string stscript = "<script> alert('Message:This device is not eligible for the one-year free subscription offer. To continue using this device, please purchase a  subscription.')</script>";
                            this.Page.RegisterStartupScript("vv", stscript.ToString());
                            txtmachineip.Focus();
                            return;
                        }
                    }
                    catch (Exception ex)
                    {
                        // When DeviceList does not exist yet, it is created and the save stops
                        // with no message. On the next attempt the lookup finds an empty table and
                        // refuses the serial.
                        if (ex.Message.ToString() == "Invalid object name 'DeviceList'.")
                        {
                            Database.ExecuteText(System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb_SSA"].ConnectionString,
                                   "CREATE TABLE[dbo].[DeviceList]( [DeviceSrno][varchar](60) NULL,  [Remark][varchar](50) NULL, [Srno][int] IDENTITY(1, 1) NOT NULL, [on_date][datetime] NULL CONSTRAINT[DF_DeviceList_on_date]  DEFAULT(getdate()) ) ON[PRIMARY]");


                            return;
                        }
                    }
                }


                // Adds the loginID and ApiResult columns to MachineDetails on every insert; when a
                // column already exists the ALTER fails and the error is ignored.
                try
                {
                    Database.ExecuteText(Database._WF_APPLICATION, "Alter Table  MachineDetails Add loginID Nvarchar(255)");
                }
                catch (Exception ex) { }




                try
                {
                    Database.ExecuteText(Database._WF_APPLICATION, "Alter Table   MachineDetails Add ApiResult Nvarchar(500)");
                }
                catch (Exception ex) { }

            }
            try
            {

                if (Database.ismultiusers == "1")
                {
                    // loginID gets the database name (InitialCatalog) from the session connection
                    // string, while Domain gets the whole connection string; the delete below
                    // matches on Domain and srno.
                    SqlConnectionStringBuilder connection = new SqlConnectionStringBuilder(HttpContext.Current.Session["con"].ToString().Trim());
                    string databaseName = connection.InitialCatalog;
                    Database.ExecuteText(Database._WF_APPLICATION, "Insert Into MachineDetails(Domain,srno,loginID) Values('" + HttpContext.Current.Session["con"].ToString().Trim() + "','" + SqlText(txtmachineip.Text.Trim()) + "','" + databaseName + "')");


                }

            }
            catch (Exception ex)
            {

                // If registering the serial centrally fails, the local insert is skipped and the
                // full exception text is shown, JavaScript-encoded so quotes and line breaks don't
                // break the alert.
                string stscript = "<script> alert('Message: " + HttpUtility.JavaScriptStringEncode(ex.ToString()) + "')</script>";
                this.Page.RegisterStartupScript("vv", stscript.ToString());
                return;
            }



            try
            {
                // Widens MachineType to Nvarchar(100) before every insert so longer model names
                // fit; it runs again even when the column is already that size.
                Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "ALTER TABLE  dbo.mst_machineType1 ALTER COLUMN  MachineType   Nvarchar(100)");
                // MachineNo, BranchId and UserId go in unquoted as numbers. MachineNo passed
                // int.Parse above, BranchId comes from the bound branch list, and uid is converted
                // to int here.
                Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "Insert into dbo.mst_machineType1(MachineNo,MachineType,MachineIp,Port,pwd,BranchId,UserId,IsDyndns,In_out,TimeZone1) " +
    "Values(" + txtmachineno.Text.Trim() + ",'" + SqlText(cbomachinetype.Text) + "','" +
    SqlText(txtmachineip.Text) + "','" + SqlText(txtportno.Text) + "','" + SqlText(txtpwd.Text) + "'," +
     CboBranch.SelectedValue.ToString() + "," +
     Convert.ToInt32(Session["uid"].ToString()) + ",'" + SqlText(devicelist.Trim()) + "','" + SqlText(DropDownList1.Text) + "','" +
    SqlText(DropDownList2.Text.Trim()) + "')");



                string stscript = "<script> alert('Message:Record Successfully Save!')</script>";
                this.Page.RegisterStartupScript("vv", stscript.ToString());
                // Response.Redirect throws ThreadAbortException inside this try, so the catch
                // below receives it even after a successful insert, and the alert registered above
                // is not sent.
                Response.Redirect("MachineList.aspx");
            }
            catch (Exception ex)
            {
                // Skipping ThreadAbortException keeps the registry row after a successful save.
                // Any real failure of the local insert removes the central MachineDetails entry
                // again with a parameterised delete, and errors in that cleanup are ignored.
                if (!(ex is System.Threading.ThreadAbortException) && Database.ismultiusers == "1")
                {
                    try
                    {
                        using (SqlConnection con = new SqlConnection(Database._WF_APPLICATION))
                        using (SqlCommand cmd = new SqlCommand("Delete from MachineDetails Where Domain=@domain and srno=@srno", con))
                        {
                            cmd.Parameters.AddWithValue("@domain", HttpContext.Current.Session["con"].ToString().Trim());
                            cmd.Parameters.AddWithValue("@srno", txtmachineip.Text.Trim());
                            con.Open();
                            cmd.ExecuteNonQuery();
                        }
                    }
                    catch (Exception) { }
                }
                // Shows the full exception text, JavaScript-encoded, and the user stays on the
                // form with the typed values.
                string stscript = "<script> alert('Message: " + HttpUtility.JavaScriptStringEncode(ex.ToString()) + "')</script>";
                this.Page.RegisterStartupScript("vv", stscript.ToString());
            }

        }
        else if (Convert.ToInt32(Request.QueryString["RowId"].ToString()) > 0)
        {

            // The update writes every field except MachineIp, so the serial cannot be changed by
            // editing, and MachineDetails is not touched on this path.
            int ViewRecordId = Convert.ToInt32(Request.QueryString["RowId"].ToString());

            Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "Update dbo.mst_machineType1 Set In_out='" +
                SqlText(DropDownList1.Text) + "'" +
                " ,MachineNo=" + txtmachineno.Text + ",MachineType='" + SqlText(cbomachinetype.Text) +
                "',Port='" + SqlText(txtportno.Text) + "',pwd='" + SqlText(txtpwd.Text) + "',BranchId=" +
                CboBranch.SelectedValue.ToString() + ",IsDyndns='" + SqlText(devicelist.Trim()) + "' " +
                ",TimeZone1='" + SqlText(DropDownList2.Text.Trim()) + "' Where MachineId=" + ViewRecordId + "");

            // The old-serial label is cleared before leaving; the redirect ends the response, so
            // the registered alert is not shown.
            lbloldsrno.Text = "";
            string stscript = "<script> alert('Message:Record Successfully Updated!')</script>";
            this.Page.RegisterStartupScript("vv", stscript.ToString());
            Response.Redirect("MachineList.aspx");

        }




    }
    /// <summary>
    /// Hides the image and sets a default source, then picks an image by exact match on
    /// cbomachinetype.Text; the modelname argument is not read. The first matching branch wins, and
    /// a model with no branch leaves the image hidden.
    /// </summary>
    private void setimage(string modelname)
    {
        productimg.Visible = false;
        productimg.Src = "DeviceModel/Pafis/Pro%201800.jpg";
        if (cbomachinetype.Text == "S04 Controler(T)")
        {
            productimg.Src = "DeviceModel/Timmy/2DT.png";
            productimg.Visible = true;
        }

        else if (cbomachinetype.Text == "S02 Controler(T)")
        {
            productimg.Src = "DeviceModel/Timmy/2DT.png";
            productimg.Visible = true;
        }

        else if (cbomachinetype.Text == "T60")
        {
            productimg.Src = "DeviceModel/Timmy/T60.jpg";
            productimg.Visible = true;
        }
        else if (cbomachinetype.Text == "C101W")
        {
            productimg.Src = "DeviceModel/Timmy/C101W.jpg";
            productimg.Visible = true;
        }
        else if (cbomachinetype.Text == "C121")
        {
            productimg.Src = "DeviceModel/Timmy/C121.jpg";
            productimg.Visible = true;
        }
        else if (cbomachinetype.Text == "T61N")
        {
            productimg.Src = "DeviceModel/Timmy/T61N.jpg";
            productimg.Visible = true;
        }
        else if (cbomachinetype.Text == "RS10 Old")
        {
            productimg.Src = "DeviceModel/Timmy/Rs10.jpg";
            productimg.Visible = true;
        }
        else if (cbomachinetype.Text == "RS70 Old")
        {
            productimg.Src = "DeviceModel/Timmy/RS70.jpg";
            productimg.Visible = true;
        }
        else if (cbomachinetype.Text == "RS70 Old")
        {
            productimg.Src = "DeviceModel/Timmy/RS70.jpg";
            productimg.Visible = true;

        }
        else if (cbomachinetype.Text == "T52")
        {
            productimg.Src = "DeviceModel/Timmy/T52.jpg";
            productimg.Visible = true;
        }
        else if (cbomachinetype.Text == "T16")
        {
            productimg.Src = "DeviceModel/Timmy/T16.jpg";
            productimg.Visible = true;

        }
        else if (cbomachinetype.Text == "T28-Old")
        {
            productimg.Src = "DeviceModel/Timmy/T28.jpg";
            productimg.Visible = true;

        }

        else if (cbomachinetype.Text == "T62")
        {
            productimg.Src = "DeviceModel/Timmy/T62.jpg";
            productimg.Visible = true;
        }
        else if (cbomachinetype.Text == "T61")
        {
            productimg.Src = "DeviceModel/Timmy/T61.jpg";
            productimg.Visible = true;
        }
        else if (cbomachinetype.Text == "RS20 Old")
        {
            productimg.Src = "DeviceModel/Timmy/RS20.jpg";
            productimg.Visible = true;
        }

        else if (cbomachinetype.Text == "PRO 1400")
        {
            productimg.Src = "DeviceModel/Pafis/PRO1400.jpg";
            productimg.Visible = true;
        }
        else if (cbomachinetype.Text == "PRO 1400T")
        {
            productimg.Src = "DeviceModel/Pafis/Pro1400T.jpg";
            productimg.Visible = true;

        }
        else if (cbomachinetype.Text == "T52 F(Wifi)")
        {
            productimg.Src = "DeviceModel/Pafis/T401F_Wifi.jpg";
            productimg.Visible = true;
        }
        else if (cbomachinetype.Text == "T52F +(Wifi)")
        {
            productimg.Src = "DeviceModel/Pafis/T401F_Wifi.jpg";
            productimg.Visible = true;
        }
        else if (cbomachinetype.Text == "RS 9")
        {
            productimg.Src = "DeviceModel/Pafis/RS9.jpg";
            productimg.Visible = true;
        }
        else if (cbomachinetype.Text == "RS 20 New(Wifi)")
        {
            productimg.Src = "DeviceModel/Pafis/RS20_.jpg";
            productimg.Visible = true;
        }
        else if (cbomachinetype.Text == "RS 20 New(Wifi)")
        {
            productimg.Src = "DeviceModel/Pafis/RS20_.jpg";
            productimg.Visible = true;
        }
        else if (cbomachinetype.Text == "T401F+ (Wifi)")
        {
            productimg.Src = "DeviceModel/Pafis/T401F_Wifi.jpg";
            productimg.Visible = true;
        }
        else if (cbomachinetype.Text == "PRO 1100")
        {
            productimg.Src = "DeviceModel/Pafis/T401F_Wifi.jpg";
            productimg.Visible = true;
        }
        else if (cbomachinetype.Text == "PRO 1100")
        {
            productimg.Src = "DeviceModel/Pafis/Pro1100.jpg";
            productimg.Visible = true;

        }
        else if (cbomachinetype.Text == "PRO 1700")
        {
            productimg.Src = "DeviceModel/Pafis/Pro1700.jpg";
            productimg.Visible = true;

        }
        else if (cbomachinetype.Text == "PRO 1800")
        {
            productimg.Src = "DeviceModel/Pafis/Pro1800.jpg";
            productimg.Visible = true;
        }
        else if (cbomachinetype.Text == "T401F +")
        {
            productimg.Src = "DeviceModel/Pafis/T401F_.jpg";
            productimg.Visible = true;
        }
        else if (cbomachinetype.Text == "T401F (New)")
        {
            productimg.Src = "DeviceModel/Pafis/T401F_.jpg";
            productimg.Visible = true;
        }
        else if (cbomachinetype.Text == "RS20+")
        {
            productimg.Src = "DeviceModel/Pafis/RS20_.jpg";
            productimg.Visible = true;
        }
        else if (cbomachinetype.Text == "RS101(NRT) WIFI")
        {
            // This model gets an image source, but the image stays hidden.
            productimg.Src = "DeviceModel/Pafis/RS20_.jpg";
            productimg.Visible = false;
        }
        else if (cbomachinetype.Text == "RS61 F")
        {
            productimg.Src = "DeviceModel/Pafis/T61F.jpg";
            productimg.Visible = true;
        }
        else if (cbomachinetype.Text == "RS71F")
        {
            productimg.Src = "DeviceModel/Pafis/T71f.jpg";
            productimg.Visible = true;
        }
        else if (cbomachinetype.Text == "Pro1100+")
        {

            productimg.Src = "DeviceModel/Pafis/Pro1100_.jpg";
            productimg.Visible = true;
        }
        else if (cbomachinetype.Text == "PRO 1400+")
        {

            productimg.Src = "DeviceModel/Promodel/pro1400_plash.png";
            productimg.Visible = true;
        }
        else if (cbomachinetype.Text == "Pro T52F")
        {

            productimg.Src = "DeviceModel/Promodel/t52fpro.png";
            productimg.Visible = true;
        }
        else if (cbomachinetype.Text == "Pro 1900T")
        {

            productimg.Src = "DeviceModel/Promodel/Pro1900T.jpg";
            productimg.Visible = true;
        }
        else if (cbomachinetype.Text == "Pro 1900")
        {

            productimg.Src = "DeviceModel/Promodel/Pro1900.jpg";
            productimg.Visible = true;
        }

        else if (cbomachinetype.Text == "PRO 1001")
        {
            productimg.Src = "DeviceModel/Promodel/Pro1001.jpg";
            productimg.Visible = true;

        }
        else if (cbomachinetype.Text == "RS70 New")
        {
            productimg.Src = "DeviceModel/Promodel/RS70.jpg";
            productimg.Visible = true;

        }
        else if (cbomachinetype.Text == "T28 New")
        {
            productimg.Src = "DeviceModel/Promodel/T28.jpg";
            productimg.Visible = true;

        }
        else if (cbomachinetype.Text == "PRO 1500")
        {
            productimg.Src = "DeviceModel/Promodel/Pro1500.jpg";
            productimg.Visible = true;

        }

        else if (cbomachinetype.Text == "PRO 2 K")
        {
            productimg.Src = "DeviceModel/Promodel/Pro2K.jpg";
            productimg.Visible = true;

        }
        else if (cbomachinetype.Text == "T302")
        {
            productimg.Src = "DeviceModel/Smack/T302.jpg";
            productimg.Visible = true;

        }
        else if (cbomachinetype.Text == "T304")
        {
            productimg.Src = "DeviceModel/Smack/T304.jpg";
            productimg.Visible = true;

        }
        else if (cbomachinetype.Text == "RS 910")
        {
            productimg.Src = "DeviceModel/Smack/RS910.png";
            productimg.Visible = true;

        }
        else if (cbomachinetype.Text == "RS 910(18 Digit)")
        {
            productimg.Src = "DeviceModel/Smack/RS910.png";
            productimg.Visible = true;

        }
        else if (cbomachinetype.Text == "PRO 1400F")
        {
            productimg.Src = "DeviceModel/Promodel/PRO1400F.jpg";
            productimg.Visible = true;

        }
        else if (cbomachinetype.Text == "PRO 1100F")
        {
            productimg.Src = "DeviceModel/Promodel/Pro_1100F.jpg";
            productimg.Visible = true;

        }
        else if (cbomachinetype.Text == "T304F Mini")
        {
            productimg.Src = "DeviceModel/Smack/T304Fmini.png";
            productimg.Visible = true;

        }
        else if (cbomachinetype.Text == "RS 9N")
        {
            productimg.Src = "DeviceModel/Smack/RS9N.png";
            productimg.Visible = true;

        }
        else if (cbomachinetype.Text == "RS 9W")
        {
            productimg.Src = "DeviceModel/Smack/RS9W.png";
            productimg.Visible = true;

        }
        else if (cbomachinetype.Text == "T 304F+")
        {
            productimg.Src = "DeviceModel/Smack/T304FPlus.png";
            productimg.Visible = true;

        }
        else if (cbomachinetype.Text == "Pro1100 Mini")
        {
            // The path contains spaces and is used as given, so the browser requests it with the
            // spaces URL-encoded.
            productimg.Src = "DeviceModel/Smack/Pro 1100 mini.bmp";
            productimg.Visible = true;

        }
        else if (cbomachinetype.Text == "RS 70F")
        {
            // This source has no file extension, so the file on the server must exist under
            // exactly this name.
            productimg.Src = "DeviceModel/Smack/RS70f";
            productimg.Visible = true;

        }
        else if (cbomachinetype.Text == "T 28F")
        {
            productimg.Src = "DeviceModel/Smack/T28f";
            productimg.Visible = true;

        }
        else if (cbomachinetype.Text == "RS850")
        {
            productimg.Src = "DeviceModel/Smack/RS850.jpg";
            productimg.Visible = true;

        }
        else if (cbomachinetype.Text == "T401 Old")
        {
            productimg.Src = "DeviceModel/Smack/T401.jpg";
            productimg.Visible = true;

        }
        else if (cbomachinetype.Text == "T501F")
        {
            productimg.Src = "DeviceModel/Smack/T501F.jpg";
            productimg.Visible = true;

        }
        else if (cbomachinetype.Text == "RS850F+")
        {
            productimg.Src = "DeviceModel/Smack/RS850.jpg";
            productimg.Visible = true;

        }



    }
    /// <summary>
    /// After updating the image, fills the server-address label and port from configuration for the
    /// first list (M60, Fcard, Pafis, Smakbio, timmy) whose text contains the model name. The check
    /// is a substring match on the whole list text, so a name such as "AB" also matches a list that
    /// only contains "ABC". With no match, the label and port keep their previous values.
    /// </summary>
    protected void cbomachinetype_SelectedIndexChanged(object sender, EventArgs e)
    {
        setimage(cbomachinetype.Text.Trim());

        // Quotes are removed first so the list text matches the plain model name shown in the
        // dropdown.
        if (WebSocketLoader.M60devicelist.ToString().Replace("'", "").Contains(cbomachinetype.Text))
        {
            Label1.Text = "Server Ip OR Server URL:> " + System.Configuration.ConfigurationManager.ConnectionStrings["M60devicelist_ServerIP"].ConnectionString;
            txtportno.Text = System.Configuration.ConfigurationManager.ConnectionStrings["M60devicelist_Port"].ConnectionString;
        }
        else if (WebSocketLoader.Fcarddevicelist.ToString().Replace("'", "").Contains(cbomachinetype.Text))
        {
            Label1.Text = "Server Ip OR Server URL :> " + System.Configuration.ConfigurationManager.ConnectionStrings["Fcarddevicelist_ServerIP"].ConnectionString;
            txtportno.Text = System.Configuration.ConfigurationManager.ConnectionStrings["Fcarddevicelist_Port"].ConnectionString;
        }
        else if (WebSocketLoader.Pafisdevicelist.ToString().Replace("'", "").Contains(cbomachinetype.Text))
        {
            Label1.Text = "Server Ip OR Server URL :> " + System.Configuration.ConfigurationManager.ConnectionStrings["Pafisdevicelist_ServerIP"].ConnectionString;
            txtportno.Text = System.Configuration.ConfigurationManager.ConnectionStrings["Pafisdevicelist_Port"].ConnectionString;
        }
        else if (WebSocketLoader.Smakbiodevicelist.ToString().Replace("'", "").Contains(cbomachinetype.Text))
        {
            Label1.Text = "Server Ip OR Server URL :> " + System.Configuration.ConfigurationManager.ConnectionStrings["Smakbiodevicelist_ServerIP"].ConnectionString;
            txtportno.Text = System.Configuration.ConfigurationManager.ConnectionStrings["Smakbiodevicelist_Port"].ConnectionString;
        }
        else if (WebSocketLoader.timmydevicelist.ToString().Replace("'", "").Contains(cbomachinetype.Text))
        {
            Label1.Text = "Server Ip OR Server URL :> " + System.Configuration.ConfigurationManager.ConnectionStrings["timmydevicelist_ServerIP"].ConnectionString;
            txtportno.Text = System.Configuration.ConfigurationManager.ConnectionStrings["timmydevicelist_Port"].ConnectionString;
        }

    }

    /// <summary>
    /// Changing the branch does nothing here; the selected branch is read only when saving.
    /// </summary>
    protected void CboBranch_SelectedIndexChanged(object sender, EventArgs e)
    {
    }







}
