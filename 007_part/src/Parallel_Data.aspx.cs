/*
 * Lets a signed-in user set up a connection to an external database, test it, save the connection
 * and field-mapping settings, and push raw punch records into that database. Page_Load checks the
 * session and the user's rights, then fills the controls from the single row of Erp_tableName,
 * creating that table if the read fails. The three connection-string builders read the text boxes
 * directly, so the test and upload handlers use whatever is on screen, not what was saved. Saving
 * replaces the settings row and then refreshes ERPtable's parameters. Uploading reads the distinct
 * card numbers in a date range, then sends each card's punches in time order to
 * ERPtable.insert_DatainERPmanual_New, alternating In and Out.
 */
using System;
using System.Configuration;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web;
using System.Web.UI.HtmlControls;
using Oracle.ManagedDataAccess.Client;
using System.Data.Common;
using System.Data.SqlClient;
using MySql.Data.MySqlClient;
using System.Data.Odbc;
using Zaltezo._7;
using Microsoft.Reporting.WebForms;
using System.Data.OleDb;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;


public partial class Parallel_Data : System.Web.UI.Page
{
    /// <summary>
    /// Column name used to read the card number from each punch row in the upload loop.
    /// </summary>
    private const string Cardno = "CardNo";
    private const string Date_Time = "DateTime";
    public System.Data.DataTable dt;
    protected void Page_Load(object sender, EventArgs e)
    {
        // Set on every request before anything else, because every settings and punch query on
        // this page runs against Database._WF_APPLICATION.
        Database._WF_APPLICATION = System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ToString();
        try
        {
            // A missing Session["con"] makes ToString throw, and the catch sends the user to
            // Default.aspx. Response.Redirect ends the response, so the rest of Page_Load does not
            // run.
            string connstr = System.Web.HttpContext.Current.Session["con"].ToString();
        }
        catch (Exception ee)
        {
            Response.Redirect("Default.aspx");
        }
        // Settings are loaded only on the first GET, so on a postback the values the user has
        // edited, held in view state, are not overwritten from the database.
        if (!IsPostBack)
        {
            try
            {
                // The GPS label and the mobile-attendance checkbox are shown only when
                // AllowMobileapp is 1. Any exception is ignored and leaves them as the markup sets
                // them.
                if (ERPtable.AllowMobileapp == 1)
                {
                    LblGps.Visible = true;
                    Chk_uploadMobile_Att.Visible = true;
                }

            }
            catch (Exception e1) { }

                // Menu type "H" gives the upload panel a full-width layout. Any other value gives
                // it a fixed-width one.
                if (Database.menutype == "H")
                {
                    uploadfromusb.Attributes.Add("class", "container-fluid");
                }
                else
                {
                    uploadfromusb.Attributes.Add("class", "container");
                }
                System.Data.DataTable settings = null;
            // The rights check runs before the settings read. If it redirects, no settings are
            // loaded.
            CheckRights();
            try
            {
                
               // All rows are read but only row 0 is used, because the save handler always leaves
               // a single row.
               settings= Database.ExecuteTextDataTable(Database._WF_APPLICATION, "select  *  from  Erp_tableName");
                if (settings.Rows.Count > 0)
                {
                    // Flags are stored as int 1 or 0. Any other value, including a NULL column
                    // (DBNull.ToString gives ""), leaves the checkbox unchecked.
                    Chk_upload_Manual_punch.Checked = (settings.Rows[0]["Chk_upload_Manual_punch"].ToString() == "1" ? true : false);
                    Chk_IsuploadEmpcode.Checked = (settings.Rows[0]["Chk_IsuploadEmpcode"].ToString()=="1"?true:false) ;
                    Chk_ActiveParallelDB.Checked = (settings.Rows[0]["Chk_ActiveParallelDB"].ToString() == "1" ? true : false);
                    Chk_uploadMobile_Att.Checked = (settings.Rows[0]["Chk_uploadMobile_Att"].ToString() == "1" ? true : false);
                    Chk_ActiveParallelDB.Checked = (settings.Rows[0]["Chk_ActiveParallelDB"].ToString() == "1" ? true : false);
                    CBODatabasetype.Text = (settings.Rows[0]["CBODatabasetype"].ToString());
                    txtportno.Text = (settings.Rows[0]["txtportno"].ToString());
                    txtserverName.Text = (settings.Rows[0]["txtserverName"].ToString());
                    txtdatabasename.Text = (settings.Rows[0]["txtdatabasename"].ToString());
                    txtusername.Text = (settings.Rows[0]["txtusername"].ToString()); 
                    txtpwd.Text = (settings.Rows[0]["txtpwd"].ToString());
                    TxtTableName.Text = (settings.Rows[0]["TxtTableName"].ToString());
                    txtempcode.Text = (settings.Rows[0]["txtempcode"].ToString());
                    chktxtempcode.Checked = (settings.Rows[0]["chktxtempcode"].ToString()=="1"?true:false) ;
                    CboEmpcodetype.Text = (settings.Rows[0]["CboEmpcodetype"].ToString());
                
                    // An empty digit count is replaced by "8" only in the in-memory row, for
                    // display. The database keeps the empty value until the next save.
                    if (settings.Rows[0]["txtdigit"].ToString() == "")
                    {
                        settings.Rows[0]["txtdigit"] = "8";
                    }
                    txtdigit.Text = (settings.Rows[0]["txtdigit"].ToString());
                    txtLogDateTime.Text = (settings.Rows[0]["txtLogDateTime"].ToString()); 
                    chktxtLogDateTime.Checked = (settings.Rows[0]["chktxtLogDateTime"].ToString()=="1"?true:false) ;

                    txtLogDateTimeformat.Text = (settings.Rows[0]["txtLogDateTimeformat"].ToString()); 
                    txtLogDate.Text = (settings.Rows[0]["txtLogDate"].ToString()); 
                    chktxtLogDate.Checked = (settings.Rows[0]["chktxtLogDate"].ToString()=="1"?true:false);
                    txtLogDateFormat.Text = (settings.Rows[0]["txtLogDateFormat"].ToString()); 
                    txtLogTime.Text = (settings.Rows[0]["txtLogTime"].ToString()); 
                    chktxtLogTime.Checked =(settings.Rows[0]["chktxtLogTime"].ToString()=="1"?true:false);
                    txtLogTimeFormat.Text = (settings.Rows[0]["txtLogTimeFormat"].ToString()); 

                    txtDownloadDateTime.Text = (settings.Rows[0]["txtDownloadDateTime"].ToString()); 

                    // Unlike the flags above, this flag and the other guarded ones keep their
                    // markup default when the column is empty or NULL, instead of being unchecked.
                    if (settings.Rows[0]["chktxtDownloadDateTime"].ToString().Length > 0)
                    {
                        chktxtDownloadDateTime.Checked = (settings.Rows[0]["chktxtDownloadDateTime"].ToString() == "1" ? true : false);
                    }
                    DownloadDateTimeFormat.Text = (settings.Rows[0]["DownloadDateTimeFormat"].ToString()); 
                    txtDirection.Text = (settings.Rows[0]["txtDirection"].ToString()); 
                    if (settings.Rows[0]["chktxtDirection"].ToString().Length > 0)
                    {
                        chktxtDirection.Checked = (settings.Rows[0]["chktxtDirection"].ToString() == "1" ? true : false);
                    }
                    txtin.Text = (settings.Rows[0]["txtin"].ToString()); 
                    txtout.Text=(settings.Rows[0]["txtout"].ToString()); 

                    txtDeviceSerialNumber.Text = (settings.Rows[0]["txtDeviceSerialNumber"].ToString()); 

                    if (settings.Rows[0]["chktxtDeviceSerialNumber"].ToString().Length > 0)
                    {
                        chktxtDeviceSerialNumber.Checked = (settings.Rows[0]["chktxtDeviceSerialNumber"].ToString() == "1" ? true : false);
                    }
                    txtdeviceid.Text = (settings.Rows[0]["txtdeviceid"].ToString()); 
                    txtDeviceipAddress.Text = (settings.Rows[0]["txtDeviceipAddress"].ToString()); 

                    txtDeviceipAddress.Text = (settings.Rows[0]["txtDeviceipAddress"].ToString()); 

                    if (settings.Rows[0]["chktxtDeviceipAddress"].ToString().Length > 0)
                    {
                        chktxtDeviceipAddress.Checked = (settings.Rows[0]["chktxtDeviceipAddress"].ToString() == "1" ? true : false);
                    }
                    chktxtdeviceid.Checked = (settings.Rows[0]["chktxtdeviceid"].ToString()=="1"?true:false );
                }   
            }
            catch (Exception ee)
            {
                // Reached by any exception in the block, not only a missing table. The table is
                // created with every column, and one row is inserted with Chk_ActiveParallelDB = 0
                // and every other column NULL, so the next load finds a row.
                Database.ExecuteTextDataTable(Database._WF_APPLICATION, " Create Table Erp_tableName (Chk_IsuploadEmpcode int,Chk_upload_Manual_punch int ,Chk_uploadMobile_Att int, Chk_ActiveParallelDB int  ,CBODatabasetype text,txtportno text,txtserverName text,txtdatabasename text,txtusername text,txtpwd text,TxtTableName text,txtempcode text,chktxtempcode int,CboEmpcodetype text,txtdigit text,txtLogDateTime text,chktxtLogDateTime int,txtLogDateTimeformat text,txtLogDate text,chktxtLogDate int,txtLogDateFormat text,txtLogTime text,chktxtLogTime int,txtLogTimeFormat text,txtDownloadDateTime text,chktxtDownloadDateTime int,DownloadDateTimeFormat text,txtDirection text,chktxtDirection int,txtin text,txtout text,txtDeviceSerialNumber text,chktxtDeviceSerialNumber int,txtdeviceid text,txtDeviceipAddress text,chktxtDeviceipAddress int,chktxtdeviceid int  )");
                Database.ExecuteTextDataTable(Database._WF_APPLICATION, "Insert into Erp_tableName(Chk_ActiveParallelDB) Values(0)");
            }

        }
    }
    /// <summary>
    /// Turns a checkbox into the 1 or 0 stored in the int flag columns, matching the "1"
    /// comparisons in Page_Load.
    /// </summary>
    private int getval(CheckBox chk)
    {
        int value = 0;
        if (chk.Checked) { value = 1; } else { value = 0; }
        return value;

    }
    /// <summary>
    /// Doubles each single quote so the value can sit inside a '...' SQL literal. For example,
    /// O'Neil becomes O''Neil. Every text value in the save insert passes through here.
    /// </summary>
    private string sqltext(string sVal)
    {
        return sVal.Replace("'", "''");
    }
    /// <summary>
    /// Builds an inline connect descriptor from the server, port and service-name boxes, with no
    /// tnsnames entry. For example, server dbhost and port 1521 give (HOST =dbhost)(PORT = 1521).
    /// The failover part asks the client to retry SELECT failover up to 1800 times, 5 seconds
    /// apart.
    /// </summary>
    private string OracleConnString()
    {
        OracleConnectionStringBuilder builder = new OracleConnectionStringBuilder();
        builder.DataSource = "(DESCRIPTION = " +
                       "(ADDRESS = (PROTOCOL = TCP)(HOST =" + txtserverName.Text.Trim() + ")(PORT = " + txtportno.Text.Trim() + "))     " +
                       "(CONNECT_DATA =       " +
                       "(SERVER = DEDICATED)  " +
                       "(SERVICE_NAME=" + txtdatabasename.Text.Trim() + ")  " +
                       "(FAILOVER_MODE = (TYPE = SELECT)  (METHOD = BASIC)  (RETRIES = 1800) (DELAY = 5))))";
        builder.UserID = txtusername.Text.Trim();
        builder.Password = txtpwd.Text.Trim();
        return builder.ConnectionString;
    }
    /// <summary>
    /// Uses SQL authentication from the boxes, with multiple active result sets on, a 120-second
    /// connect timeout and pooling enabled. The port box is not used.
    /// </summary>
    private string SqlServerConnString()
    {
        SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder();
        builder.DataSource = txtserverName.Text.Trim();
        builder.InitialCatalog = txtdatabasename.Text.Trim();
        builder.UserID = txtusername.Text.Trim();
        builder.Password = txtpwd.Text.Trim();
        builder.MultipleActiveResultSets = true;
        builder.ConnectTimeout = 120;
        builder.MinPoolSize = 0;
        builder.MaxPoolSize = 500000;
        builder.Pooling = true;
        return builder.ConnectionString;
    }
    /// <summary>
    /// Only server, database, user and password are set, so the MySQL driver's default port applies
    /// whatever is in the port box.
    /// </summary>
    private string MySqlConnString()
    {
        MySqlConnectionStringBuilder builder = new MySqlConnectionStringBuilder();
        builder.Server = txtserverName.Text.Trim();
        builder.Database = txtdatabasename.Text.Trim();
        builder.UserID = txtusername.Text.Trim();
        builder.Password = txtpwd.Text.Trim();
        return builder.ConnectionString;
    }
    /// <summary>
    /// Reads the user's row through the session connection. Its per column is a list of page ids,
    /// each ended by a comma. Characters are collected until a comma, and the collected id is then
    /// compared with this page's id. For example, "5,102,7," yields 5, 102 and 7, so 102 matches.
    /// An id with no comma after it is never compared: with "5,102", 102 is skipped and the user is
    /// redirected.
    /// </summary>
    private void CheckRights()
    {
        System.Data.DataTable userRows = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select * from  Mst_user Where  User_Id=" + Session["uid"].ToString().Trim() + "");
        if (userRows.Rows.Count > 0)
        {
            string currentId = "";
            // The id this page looks for in the user's rights list.
            int pageId = 102;
            bool found = false;
            string Rights = userRows.Rows[0]["per"].ToString();
            for (int i = 0; i < Rights.Length; i++)
            {
                if (Rights[i].ToString() == ",")
                {

                    if (pageId == Convert.ToInt32(currentId))
                    {
                        found = true;
                    }
                    currentId = "";
                }
                else
                {
                    currentId += Rights[i].ToString().Trim();
                }
            }
            if (found == false)
            {
                // No matching id in the list sends the user to the welcome page.
                Response.Redirect("welcome.aspx");
            }
        }
        else
        {
            // An unknown user id is treated the same as a user without rights.
            Response.Redirect("welcome.aspx");
        }
    }

    /// <summary>
    /// Left-pads with zeros to a width of 8, since maxlength is set to 8 before use. For example,
    /// "123" gets five zeros and becomes "00000123". A value of 8 or more characters gets no
    /// padding because the loop count is zero or negative.
    /// </summary>
    private string sReplicate(string sVal, int maxlength)
    {
        maxlength = 8;
        int padCount = 0;
        string padded = "";
        padCount = maxlength - sVal.ToString().Length;
        for (int i = 0; i < padCount; i++)
        {
            padded += "0";
        }
        padded = padded + sVal.ToString().Trim();
        return padded;
    }

   
    /// <summary>
    /// Leaves the page without saving anything. The other cancel handlers below do the same.
    /// </summary>
    protected void cmdcancel_Click1(object sender, EventArgs e)
    {
        Response.Redirect("welcome.aspx");
    }
    protected void cmdsave_Click(object sender, EventArgs e)
    {
       
       
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        try
        {

            string connstr = Database._WF_APPLICATION;
        }
        catch (Exception ex)
        {

            string connstr = Database._WF_APPLICATION;
        }
        return;
    }
    protected void Button1_Click1(object sender, EventArgs e)
    {

        
    }
    protected void cmdcancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("welcome.aspx");
    }
    /// <summary>
    /// Tests a connection built from the current boxes, not from the saved row, by opening and
    /// closing it. The result is shown as an alert. A type other than the three handled ones does
    /// nothing and shows no message.
    /// </summary>
    protected void cmdsave_Click1(object sender, EventArgs e)
    {
        if (CBODatabasetype.Text.Trim() == "ORACLE")
        {
                string connstr = OracleConnString();

                try
            {
                DbConnection oracleconn =
                    new Oracle.ManagedDataAccess.Client.OracleConnection(connstr);

                oracleconn.Open();
                oracleconn.Close();

                string script = "<script> alert('Message:Connection successfully created')</script>";
                // Every alert on this page uses the key "vv". ASP.NET keeps only the first script
                // registered under a key in a request, so each path here registers just one.
                this.Page.RegisterStartupScript("vv", script.ToString());
            }
            catch (Exception ex)
            {
                // JavaScriptStringEncode escapes quotes and line breaks in the driver's message so
                // it cannot end the alert string early.
                string script = "<script> alert('Message: " + HttpUtility.JavaScriptStringEncode(ex.Message.ToString()) + "')</script>";
                this.Page.RegisterStartupScript("vv", script.ToString());
            }
        
    }
        else if (CBODatabasetype.Text.Trim() == "SQL SERVER")//-------------------------SQLSERVER------------------------
        {
            string connstr = SqlServerConnString();

            try
            {
                SqlConnection connection = new SqlConnection(connstr);
                connection.Open();
                connection.Close();
                string script = "<script> alert('Message:Connection successfully created')</script>";
                this.Page.RegisterStartupScript("vv", script.ToString());

            }
            catch (Exception ex)
            {
                string script = "<script> alert('Message:" + HttpUtility.JavaScriptStringEncode(ex.Message.ToString()) + "')</script>";
                this.Page.RegisterStartupScript("vv", script.ToString());

            }
        }
        else if (CBODatabasetype.Text.Trim() == "MYSQL")   //------------MYSQL--------
        {
            string connstr = MySqlConnString();

            try
            {
                DbConnection connection = new MySqlConnection(connstr);
                connection.Open();
                connection.Close();
                string script = "<script> alert('Message:Connection successfully created')</script>";
                this.Page.RegisterStartupScript("vv", script.ToString());

            }
            catch (Exception ex)
            {
                // The MySQL failure is also written through ERPtable.insert_Error before it is
                // shown.
                ERPtable.insert_Error("Parallel_Data", "SQL " + ex.Message.ToString(), Database._WF_APPLICATION);
                string script = "<script> alert('Message: " + HttpUtility.JavaScriptStringEncode(ex.Message.ToString()) + "')</script>";
                this.Page.RegisterStartupScript("vv", script.ToString());

            }
        }
        else
        {
            return;
        }
    }
    /// <summary>
    /// Saves the settings. The server, database, user and password boxes must all be non-blank; the
    /// port and the mapping fields may be empty.
    /// </summary>
    protected void Button1_Click2(object sender, EventArgs e)
    {
        if (txtserverName.Text.Trim() == "" || txtdatabasename.Text.Trim() == "" || txtusername.Text.Trim() == "" || txtpwd.Text.Trim() == "")
        {
            string script = "<script> alert('Message: Missing Server Details ? Server Name or Username Or password')</script>";
            this.Page.RegisterStartupScript("vv", script.ToString());
            return;
        }
        //-------------------TABLE CREATION-------------
        try
        {
            // The delete and the insert run as one batch in one transaction, so the table ends
            // with exactly the new row. With XACT_ABORT ON, a run-time error in the insert also
            // rolls back the delete.
            string clearSql = "SET XACT_ABORT ON; BEGIN TRAN; Delete  from  Erp_tableName; ";
            // The column list and the values must stay aligned pair by pair. Note that
            // txtLogDateTimeformat comes before chktxtLogDateTime here, unlike the table layout,
            // so any added field must go in the same place in both lists.
            Database.ExecuteText(Database._WF_APPLICATION, clearSql + "Insert into Erp_tableName (Chk_IsuploadEmpcode,Chk_upload_Manual_punch ,Chk_uploadMobile_Att,Chk_ActiveParallelDB ,CBODatabasetype,txtportno,txtserverName,txtdatabasename,txtusername,txtpwd,TxtTableName,txtempcode,chktxtempcode,CboEmpcodetype,txtdigit,txtLogDateTime,txtLogDateTimeformat,chktxtLogDateTime,txtLogDate,chktxtLogDate,txtLogDateFormat,txtLogTime,chktxtLogTime,txtLogTimeFormat    ,txtDownloadDateTime ,chktxtDownloadDateTime ,DownloadDateTimeFormat ,txtDirection ,chktxtDirection ,txtin ,txtout ,txtDeviceSerialNumber ,chktxtDeviceSerialNumber ,txtdeviceid ,txtDeviceipAddress,chktxtDeviceipAddress,chktxtdeviceid)   " +
                "Values("+ 
getval(Chk_IsuploadEmpcode)+", "+getval(Chk_upload_Manual_punch)+","+getval(Chk_uploadMobile_Att)+","+getval(Chk_ActiveParallelDB)+" ,'" +sqltext(CBODatabasetype.Text.Trim())+"','"+sqltext(txtportno.Text.Trim()) +"','"+ sqltext(txtserverName.Text.Trim())+"','"+ sqltext(txtdatabasename.Text.Trim())+"','"+ sqltext(txtusername.Text.Trim())+"','"+ sqltext(txtpwd.Text.Trim())+"','"+ sqltext(TxtTableName.Text.Trim())+"','"+ sqltext(txtempcode.Text.Trim())+"',"+getval(chktxtempcode)+",'"+
sqltext(CboEmpcodetype.Text.Trim()) + "','" + sqltext(txtdigit.Text.Trim()) + "','" + sqltext(txtLogDateTime.Text.Trim()) + "','" + sqltext(txtLogDateTimeformat.Text.Trim()) + "'," + getval(chktxtLogDateTime) + ", '" + sqltext(txtLogDate.Text.Trim()) + "'," + getval(chktxtLogDate) + ",'" + sqltext(txtLogDateFormat.Text.Trim()) + "' ,'" + sqltext(txtLogTime.Text.Trim()) + "'," + getval(chktxtLogTime) + ",'" + sqltext(txtLogTimeFormat.Text.Trim()) + "','" + sqltext(txtDownloadDateTime.Text.Trim()) + "' ,"+getval(chktxtDownloadDateTime)+",'" + sqltext(DownloadDateTimeFormat.Text.Trim()) + "' ,'" + sqltext(txtDirection.Text.Trim()) + "'," + getval(chktxtDirection) + ",'" + sqltext(txtin.Text.Trim()) + "','" +sqltext(txtout.Text.Trim()) + "','" + sqltext(txtDeviceSerialNumber.Text.Trim()) + "'," + getval(chktxtDeviceSerialNumber) + ",'" + sqltext(txtdeviceid.Text.Trim()) + "','" + sqltext(txtDeviceipAddress.Text.Trim()) + "'," + getval(chktxtDeviceipAddress)  +","+getval(chktxtdeviceid )+"); COMMIT TRAN;");
        }
        catch (Exception ex)
        {
            // Hit when the existing table has no Chk_IsuploadEmpcode column. The table is dropped
            // and recreated with the full layout, and the same row is inserted again outside any
            // transaction. Any earlier settings are lost.
            if (ex.Message.Contains("Invalid column name 'Chk_IsuploadEmpcode'."))
            {
                Database.ExecuteText(Database._WF_APPLICATION, "Drop Table Erp_tableName");
                Database.ExecuteTextDataTable(Database._WF_APPLICATION, " Create Table Erp_tableName (Chk_IsuploadEmpcode int,Chk_upload_Manual_punch int ,Chk_uploadMobile_Att int, Chk_ActiveParallelDB int  ,CBODatabasetype text,txtportno text,txtserverName text,txtdatabasename text,txtusername text,txtpwd text,TxtTableName text,txtempcode text,chktxtempcode int,CboEmpcodetype text,txtdigit text,txtLogDateTime text,chktxtLogDateTime int,txtLogDateTimeformat text,txtLogDate text,chktxtLogDate int,txtLogDateFormat text,txtLogTime text,chktxtLogTime int,txtLogTimeFormat text,txtDownloadDateTime text,chktxtDownloadDateTime int,DownloadDateTimeFormat text,txtDirection text,chktxtDirection int,txtin text,txtout text,txtDeviceSerialNumber text,chktxtDeviceSerialNumber int,txtdeviceid text,txtDeviceipAddress text,chktxtDeviceipAddress int,chktxtdeviceid int  )");

                Database.ExecuteText(Database._WF_APPLICATION, "Insert into Erp_tableName (Chk_IsuploadEmpcode,Chk_upload_Manual_punch ,Chk_uploadMobile_Att,Chk_ActiveParallelDB ,CBODatabasetype,txtportno,txtserverName,txtdatabasename,txtusername,txtpwd,TxtTableName,txtempcode,chktxtempcode,CboEmpcodetype,txtdigit,txtLogDateTime,txtLogDateTimeformat,chktxtLogDateTime,txtLogDate,chktxtLogDate,txtLogDateFormat,txtLogTime,chktxtLogTime,txtLogTimeFormat    ,txtDownloadDateTime ,chktxtDownloadDateTime ,DownloadDateTimeFormat ,txtDirection ,chktxtDirection ,txtin ,txtout ,txtDeviceSerialNumber ,chktxtDeviceSerialNumber ,txtdeviceid ,txtDeviceipAddress,chktxtDeviceipAddress,chktxtdeviceid)   " +
                    "Values(" +
    getval(Chk_IsuploadEmpcode) + ", " + getval(Chk_upload_Manual_punch) + "," + getval(Chk_uploadMobile_Att) + "," + getval(Chk_ActiveParallelDB) + " ,'" + sqltext(CBODatabasetype.Text.Trim()) + "','" + sqltext(txtportno.Text.Trim()) + "','" + sqltext(txtserverName.Text.Trim()) + "','" + sqltext(txtdatabasename.Text.Trim()) + "','" + sqltext(txtusername.Text.Trim()) + "','" + sqltext(txtpwd.Text.Trim()) + "','" + sqltext(TxtTableName.Text.Trim()) + "','" + sqltext(txtempcode.Text.Trim()) + "'," + getval(chktxtempcode) + ",'" +
    sqltext(CboEmpcodetype.Text.Trim()) + "','" + sqltext(txtdigit.Text.Trim()) + "','" + sqltext(txtLogDateTime.Text.Trim()) + "','" + sqltext(txtLogDateTimeformat.Text.Trim()) + "'," + getval(chktxtLogDateTime) + ", '" + sqltext(txtLogDate.Text.Trim()) + "'," + getval(chktxtLogDate) + ",'" + sqltext(txtLogDateFormat.Text.Trim()) + "' ,'" + sqltext(txtLogTime.Text.Trim()) + "'," + getval(chktxtLogTime) + ",'" + sqltext(txtLogTimeFormat.Text.Trim()) + "','" + sqltext(txtDownloadDateTime.Text.Trim()) + "' ," + getval(chktxtDownloadDateTime) + ",'" + sqltext(DownloadDateTimeFormat.Text.Trim()) + "' ,'" + sqltext(txtDirection.Text.Trim()) + "'," + getval(chktxtDirection) + ",'" + sqltext(txtin.Text.Trim()) + "','" + sqltext(txtout.Text.Trim()) + "','" + sqltext(txtDeviceSerialNumber.Text.Trim()) + "'," + getval(chktxtDeviceSerialNumber) + ",'" + sqltext(txtdeviceid.Text.Trim()) + "','" + sqltext(txtDeviceipAddress.Text.Trim()) + "'," + getval(chktxtDeviceipAddress) + "," + getval(chktxtdeviceid) + ")");

            }


            // Every failure is logged, including the one recovered above. Only the other failures
            // show an alert and stop. The recovered case goes on to refresh the parameters and
            // report success.
            ERPtable.insert_Error("Parallel_Data", "SQL " + ex.Message.ToString(), Database._WF_APPLICATION);
            if (!ex.Message.Contains("Invalid column name 'Chk_IsuploadEmpcode'."))
            {
                string script = "<script> alert('Message: " + HttpUtility.JavaScriptStringEncode(ex.Message.ToString()) + "')</script>";
                this.Page.RegisterStartupScript("vv", script.ToString());
                return;
            }
        }
        //-------------------TABLE CREATION-------------

      
        //------------------write parameter in static variable---------------------
        ERPtable.setparameters();
        //------------------write parameter in static variable---------------------

        string successScript = "<script> alert('Message: Parallel Database Setting save successfully ')</script>";
        // Shown both after a normal save and after the table was rebuilt.
        this.Page.RegisterStartupScript("vv", successScript.ToString());
        return;

    }
    /// <summary>
    /// Needs at least one date. If only one is filled, the other stays at today's date from the
    /// defaults below.
    /// </summary>
    protected void Btn_uploadAttendance_Click(object sender, EventArgs e)
    {
        if (txtfromdate.Text.Trim() == "" && txttodate.Text.Trim() == "")
        {
          string script=  "<script> alert('Message: Required Date')</script>";
           this.Page.RegisterStartupScript("vv", script.ToString());
            return;

        }
        try
        {
            // Refreshes ERPtable's parameters before any punch is read or sent.
            ERPtable.setparameters();

            DateTime fromDate = DateTime.Now;
            DateTime toDate = DateTime.Now;
            try
            {
                // The box is read by position as dd?MM?yyyy: characters 0–1 are the day, 3–4 the
                // month and 6–9 the year, rebuilt as yyyy-MM-dd. Text that is too short or does
                // not parse is ignored, and the date stays today.
                fromDate = DateTime.Parse(txtfromdate.Text.Substring(6, 4) + "-" + txtfromdate.Text.Substring(3, 2) + "-" + txtfromdate.Text.Substring(0, 2));

            }
            catch (Exception esssss)
            {

            }
            try
            {
                toDate = DateTime.Parse(txttodate.Text.Substring(6, 4) + "-" + txttodate.Text.Substring(3, 2) + "-" + txttodate.Text.Substring(0, 2));
            }
            catch (Exception esssss)
            {

            }

            string query;
            System.Data.DataTable cardNumbers = null;
            // Style 112 turns each punch time into a yyyyMMdd string. The string comparison
            // includes both end days in full, whatever the time of the punch.
            query = "select  distinct cardno from Tran_MachineRawPunch where    convert(char(10),punchdatetime,112) Between  '" + fromDate.ToString("yyyyMMdd") + "'  and  '" + toDate.ToString("yyyyMMdd") + "' ";
            cardNumbers = Database.ExecuteTextDataTable(Database._WF_APPLICATION, query);


            // All three connections are built up front from the current boxes, whichever type is
            // chosen. Each call below receives only the one that matches, with null for the other
            // two.
            OracleConnection oracleconn = new OracleConnection(OracleConnString());

          

            SqlConnection sqlConn = new SqlConnection(SqlServerConnString());



            MySqlConnection mySqlConn = new MySqlConnection(MySqlConnString());

            for (int i = 0; i <= cardNumbers.Rows.Count - 1; i++)
            {
                System.Data.DataTable punches = null;
                // Joins each punch to its machine row. The machine's MachineIp column is returned
                // as DeviceSrno and its pwd column as Machineip, and the calls below read them
                // under those aliases. The order by punch time is what makes the In/Out
                // alternation follow the day's sequence.
                punches = Database.ExecuteTextDataTable(Database._WF_APPLICATION, "select CardNo,PunchDatetime,inout,m.MachineNo,MachineIp as DeviceSrno,pwd as Machineip from Tran_MachineRawPunch T ,Mst_MachineType1 m where m.MachineNo=t.MachineNo  and  cardno='"+ sqltext(cardNumbers.Rows[i]["cardno"].ToString()) + "'  and   convert(char(10),punchdatetime,112) Between  '" + fromDate.ToString("yyyyMMdd") + "'  and  '" + toDate.ToString("yyyyMMdd") + "' order by punchdatetime   ");
                if (punches.Rows.Count > 0)
                {
                    for (int ij = 0; ij <= punches.Rows.Count - 1; ij++)
                    {
                        // Direction comes from position alone, and the stored inout column is not
                        // used. Index 0 is In and 1 is Out. After that, (ij + 1) % 2 gives Out for
                        // odd indexes and In for even ones: ij = 2 gives 3 % 2 = 1, so In, and ij
                        // = 3 gives 4 % 2 = 0, so Out.
                        string Transactiontype = "In";
                        if (ij == 0)
                        {
                            Transactiontype = "In";
                        }
                        else if (ij == 1)
                        {
                            Transactiontype = "Out";
                        }
                        if (ij > 1)
                        {

                            if (((ij + 1) % 2) == 0)
                            {
                                Transactiontype = "Out";
                            }
                            else
                            {
                                Transactiontype = "In";
                            }
                        }
                        int istatus = 0;
                        // The Oracle branch compares the drop-down text without trimming; the
                        // other two compare ERPtable.CBODatabasetype. The last three arguments are
                        // the MySQL, SQL Server and Oracle connections, in that order.
                        if (CBODatabasetype.Text == "ORACLE")
                        {
                            istatus = ERPtable.insert_DatainERPmanual_New(punches.Rows[ij][Cardno].ToString(), punches.Rows[ij]["MachineNo"].ToString(), punches.Rows[ij]["Machineip"].ToString(), punches.Rows[ij]["DeviceSrno"].ToString(), DateTime.Parse(punches.Rows[ij]["PunchDatetime"].ToString()), Transactiontype, null, null, oracleconn);
                        }
                        else if (ERPtable.CBODatabasetype == "SQL SERVER")
                        {
                            istatus = ERPtable.insert_DatainERPmanual_New(punches.Rows[ij][Cardno].ToString(), punches.Rows[ij]["MachineNo"].ToString(), punches.Rows[ij]["Machineip"].ToString(), punches.Rows[ij]["DeviceSrno"].ToString(), DateTime.Parse(punches.Rows[ij]["PunchDatetime"].ToString()), Transactiontype, null, sqlConn, null);
                        }
                        else if (ERPtable.CBODatabasetype == "MYSQL")
                        {
                            istatus = ERPtable.insert_DatainERPmanual_New(punches.Rows[ij][Cardno].ToString(), punches.Rows[ij]["MachineNo"].ToString(), punches.Rows[ij]["Machineip"].ToString(), punches.Rows[ij]["DeviceSrno"].ToString(), DateTime.Parse(punches.Rows[ij]["PunchDatetime"].ToString()), Transactiontype, mySqlConn, null, null);
                        }
                    }
                }
            }
        }
        catch (Exception eee)
        {
            // Any failure ends the whole upload: later cards are skipped and no alert is shown.
            // Only the log entry, tagged with the chosen type, records it.
            ERPtable.insert_Error("Parallel_Data", CBODatabasetype.Text + " " + eee.Message.ToString(), Database._WF_APPLICATION);
            return;
        }
        // Reached only when every card's loop finished without an exception.
        string successScript = "<script> alert('Message:Attendance Logs Successfully Uploaded')</script>";
        this.Page.RegisterStartupScript("vv", successScript.ToString());

    }
   
    protected void cmdcancel_Click2(object sender, EventArgs e)
    {
        Response.Redirect("welcome.aspx");
    }
    /// <summary>
    /// Opens the error log page, where entries written by ERPtable.insert_Error from this page can
    /// be viewed.
    /// </summary>
    protected void BtnViewError_Click(object sender, EventArgs e)
    {
        Response.Redirect("Error_log.aspx");
    }
}
