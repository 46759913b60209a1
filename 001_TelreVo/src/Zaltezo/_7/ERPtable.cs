/*
 * Copies attendance punches into a table in an external Oracle, SQL Server or MySQL database,
 * building each INSERT from column names, flags and formats held in static fields. setparameters
 * fills those fields from the first row of Erp_tableName on the SqlConnFkWeb database; until it
 * loads a row with Chk_ActiveParallelDB set to "1", the insert methods write nothing. Each insert
 * method appends a column name and a literal for every enabled column, trims the trailing commas
 * and runs the statement on the connection chosen by CBODatabasetype. insert_DatainERP picks the
 * punch direction from the card's punch count that day, while the two manual variants take it from
 * the caller. Errors go to Error_list through insert_Error.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Data;
using MySql.Data;
using MySql.Data.MySqlClient;
using System.Data.SqlClient;
using Oracle.ManagedDataAccess;
using Oracle.ManagedDataAccess.Client;
using System.Configuration;
using log4net.Core;
using Newtonsoft.Json.Linq;
using Newtonsoft;
using System.Net.NetworkInformation;
using AjaxControlToolkit;
namespace Zaltezo._7
{
    /// <summary>
    /// All state lives in static fields, so every caller in the process shares one configuration;
    /// setparameters overwrites it and the insert methods read it without any locking.
    /// </summary>
    public static  class ERPtable
    {
        public static int ERPID1 = 0;
        public static Int32 AllowMobileapp = 0;
        /// <summary>
        /// When true, the employee column gets the Empcode found for the card in Mst_employee
        /// instead of the card number, in the cases each insert method allows.
        /// </summary>
        public static Boolean Chk_IsuploadEmpcode=false;
        public static Boolean Chk_upload_Manual_punch = false;
        public static Boolean Chk_uploadMobile_Att = false;
        /// <summary>
        /// Master switch read by all three insert methods: while it is false they build nothing,
        /// write nothing and return 1. It starts false, so nothing is written until setparameters
        /// loads a row where this column is "1".
        /// </summary>
        public static Boolean Chk_ActiveParallelDB = false;
        /// <summary>
        /// The insert methods act only on the exact, case-sensitive texts "ORACLE", "SQL SERVER"
        /// and "MYSQL"; with any other value the statement is built but never run, and the method
        /// returns 1. SqlText also checks for "MYSQL".
        /// </summary>
        public static string CBODatabasetype = "";
        /// <summary>
        /// The port is used only in the Oracle connection descriptor; the SQL Server and MySQL
        /// connection strings are built from server, database, user and password alone.
        /// </summary>
        public  static String txtportno = "";
        public  static String txtserverName = "";
        public  static String txtdatabasename = "";
        public  static String txtusername = "";
        public  static String txtpwd = "";
        /// <summary>
        /// Target table name, placed into the INSERT text as it stands.
        /// </summary>
        public  static String TxtTableName = "";
        /// <summary>
        /// This field and the other txt fields paired with a chk flag hold column names in the
        /// target table. A column is written only when its flag is true and its name is not empty.
        /// </summary>
        public  static String txtempcode = "";
        public static Boolean chktxtempcode = false;
        /// <summary>
        /// Compared with "Int". In that case the card number is parsed as an integer, so leading
        /// zeros are dropped: "00123" becomes 123.
        /// </summary>
        public  static String CboEmpcodetype = "";
        /// <summary>
        /// Used only by insert_DatainERP, which passes it with the parsed card number to
        /// Database.sReplicate1 when it is non-empty. setparameters turns an empty value into "8".
        /// It must parse as an integer, or int.Parse throws into the outer catch.
        /// </summary>
        public  static String txtdigit = "";
        public  static String txtLogDateTime = "";
        public  static Boolean chktxtLogDateTime = false;
        /// <summary>
        /// A .NET DateTime format applied to the punch time for every target except Oracle. Oracle
        /// always gets a fixed to_date pattern, so this format and the date and time formats below
        /// have no effect there.
        /// </summary>
        public  static String txtLogDateTimeformat = "";
        public  static String txtLogDate = "";
        public  static Boolean chktxtLogDate = false;
        public  static String txtLogDateFormat = "";
        public  static String txtLogTime = "";
        public  static Boolean chktxtLogTime = false;
        public  static String txtLogTimeFormat = "";
        public static Boolean chktxtLogDateTime2 = false;
        public static Boolean chktxtLogDate2 = false;
        public static Boolean chktxtLogTime2 = false;
        public  static String txtDownloadDateTime = "";
        public static Boolean chktxtDownloadDateTime = false;
        /// <summary>
        /// Format for the current local time written to the download column; it is not applied to
        /// attlog.
        /// </summary>
        public  static String DownloadDateTimeFormat = "";
        public  static String txtDirection = "";
        public static Boolean chktxtDirection = false;
        /// <summary>
        /// Values written to the direction column. With both set, the direction is chosen for each
        /// punch; with only one set, that one is always written; with neither set, an empty string
        /// is written.
        /// </summary>
        public  static String txtin = "";
        public  static String txtout = "";
        public static Boolean chktxtDeviceSerialNumber = false;
        public  static String txtDeviceSerialNumber = "";
        public static Boolean chktxtDeviceipAddress = false;
        public static Boolean chktxtdeviceid = false;
        public static String txtdeviceid = "";
        public static String txtDeviceipAddress = "";

        /// <summary>
        /// Prepares text for a single-quoted SQL literal by doubling each single quote, and for
        /// MYSQL by first doubling each backslash. For example, it's becomes it''s, and on MYSQL
        /// a\b becomes a\\b. A null comes back as null, which string concatenation then treats as
        /// empty, giving ''.
        /// </summary>
        private static string SqlText(string value)
        {
            if (value == null)
            {
                return value;
            }
            if (CBODatabasetype == "MYSQL")
            {
                value = value.Replace("\\", "\\\\");
            }
            return value.Replace("'", "''");
        }

        /// <summary>
        /// Writes one punch with the direction supplied by the caller and opens a new connection
        /// for the write. It returns 0 when the Empcode lookup finds no row or when the database
        /// write throws. It returns 1 in every other case, including when the parallel database is
        /// off, when CBODatabasetype matches none of the three types, and when building the
        /// statement throws.
        /// </summary>
        public static int insert_DatainERPmanual(String cardno,String deviceid,String deviceipAddress ,String DeviceSerialno, DateTime attlog, string inputmode1)
        {
            // Set on every call so the Empcode lookup and insert_Error use SqlConnFkWeb even if
            // setparameters has not run. This line is outside the try, so a missing SqlConnFkWeb
            // entry throws to the caller.
            Database._WF_APPLICATION = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
            try
            {
                
                if (Chk_ActiveParallelDB == true)
                {
                    string FieldName = "";
                    string FieldValue = "";

                    // The employee column gets one of three values: the card number as text, the
                    // card number parsed as an integer, or the Empcode looked up by card. Here the
                    // lookup flag is tested first, so the lookup runs whatever CboEmpcodetype
                    // says.
                    if (chktxtempcode == true && txtempcode.Trim().Length > 0)
                    {
                        if (Chk_IsuploadEmpcode == false)
                        {
                            if (CboEmpcodetype.ToString() == "Int")
                            {
                                FieldName = FieldName + txtempcode.ToString() + ",";
                                // int.Parse throws on a non-numeric or out-of-range card number.
                                // The outer catch then logs the error and the method returns 1
                                // without writing. The parsed number is still placed inside
                                // quotes.
                                FieldValue = FieldValue + "'" + int.Parse(cardno).ToString() + "',";

                            }
                            else
                            {
                                FieldName = FieldName + txtempcode.ToString() + ",";
                                FieldValue = FieldValue + "'" + SqlText(cardno) + "',";
                            }
                        }
                        else
                        {
                            // Looks the card up in Mst_employee on the SqlConnFkWeb database. The
                            // cardno compared is formed by passing the parsed card number and 8 to
                            // Database.sReplicate1, and only the first matching row is used.
                            DataTable dt = Database.ExecuteTextDataTable(Database._WF_APPLICATION, "Select Empcode from Mst_employee where cardno='" + Database.sReplicate1(int.Parse(cardno).ToString(), 8) + "'");
                            if (dt.Rows.Count > 0)
                            {
                                FieldName = FieldName + txtempcode.ToString() + ",";
                                FieldValue = FieldValue + "'" + SqlText(dt.Rows[0]["Empcode"].ToString()) + "',";
                            }
                            else
                            {
                                // An unknown card stops here with 0, before any connection to the
                                // target is opened.
                                return 0;
                            }

                        }

                    }
                    // All three time columns come from attlog. For Oracle each one gets the full
                    // date and time through to_date with the pattern dd/MM/yyyy HH:mm:ss. Other
                    // targets get attlog formatted with the column's own format inside quotes; for
                    // example, format HH:mm turns 09:05:30 into '09:05'.
                    if (chktxtLogDateTime == true && txtLogDateTime.Length > 0)
                    {
                        FieldName = FieldName + txtLogDateTime.ToString() + ",";
                        if (CBODatabasetype == "ORACLE")

                        {
                            FieldValue = FieldValue + "to_date('" + attlog.ToString("dd/MM/yyyy HH:mm:ss") + "', 'dd/mm/yyyy hh24:mi:ss')" + ",";

                        }

                        else
                        {
                            FieldValue = FieldValue + "'" + attlog.ToString(txtLogDateTimeformat) + "',";
                        }
                    }
                    if (chktxtLogDate == true && txtLogDate.Length > 0)
                    {
                        FieldName = FieldName + txtLogDate.ToString() + ",";
                        if (CBODatabasetype == "ORACLE")
                        {
                            FieldValue = FieldValue + "to_date('" + attlog.ToString("dd/MM/yyyy HH:mm:ss") + "', 'dd/mm/yyyy hh24:mi:ss')" + ",";

                        }

                        else
                        {
                            FieldValue = FieldValue + "'" + attlog.ToString(txtLogDateFormat) + "',";
                        }
                    }
                    if (chktxtLogTime == true && txtLogTime.Trim().Length > 0)
                    {
                        FieldName = FieldName + txtLogTime.ToString() + ",";
                        if (CBODatabasetype == "ORACLE")
                        {
                            FieldValue = FieldValue + "to_date('" + attlog.ToString("dd/MM/yyyy HH:mm:ss") + "', 'dd/mm/yyyy hh24:mi:ss')" + ",";

                        }

                        else
                        {
                            FieldValue = FieldValue + "'" + attlog.ToString(txtLogTimeFormat) + "',";
                        }
                    }

                    // The device id, address and serial number pass through SqlText and are always
                    // written as quoted text.
                    if (chktxtdeviceid == true && txtdeviceid.Trim().Length > 0)
                    {
                        FieldName = FieldName + txtdeviceid.ToString() + ",";

                        FieldValue = FieldValue + "'" + SqlText(deviceid) + "',";
                    }


                    if (chktxtDeviceipAddress == true && txtDeviceipAddress.Trim().Length > 0)
                    {
                        FieldName = FieldName + txtDeviceipAddress.ToString() + ",";

                        FieldValue = FieldValue + "'" + SqlText(deviceipAddress) + "',";
                    }
                    if (chktxtDeviceSerialNumber == true && txtDeviceSerialNumber.Trim().Length > 0)
                    {
                        FieldName = FieldName + txtDeviceSerialNumber.ToString() + ",";

                        FieldValue = FieldValue + "'" + SqlText(DeviceSerialno) + "',";
                    }
                    // The download column needs a name of at least two characters after trimming,
                    // while the other columns need one. Its value is the local time at the moment
                    // of the call, not the punch time.
                    if (chktxtDownloadDateTime == true && txtDownloadDateTime.Trim().Length > 1)
                    {
                        FieldName = FieldName + txtDownloadDateTime.ToString() + ",";
                        FieldValue = FieldValue + "'" + (DateTime.Now).ToString(DownloadDateTimeFormat) + "',";
                    }
                    if (chktxtDirection == true && txtDirection.Trim().Length > 0)
                    {
                        FieldName = FieldName + txtDirection.ToString() + ",";

                        string direction = "";
                        if (txtin.Trim().Length > 0 && txtout.Trim().Length > 0)
                        {
                            

                            // Only the exact text "In", with that case, selects txtin; any other
                            // value, null included, selects txtout.
                            if (inputmode1 == "In")
                            {
                                direction = txtin;
                            }
                            else
                            {
                                direction = txtout;
                            }


                        }
                        else if (txtin.Trim().Length > 0 && txtout.Trim() == "")
                        {
                            direction = txtin;
                        }
                        else if (txtout.Trim().Length > 0 && txtin.Trim() == "")
                        {
                            direction = txtout;
                        }
                        // The chosen direction value goes between quotes as it stands.
                        FieldValue = FieldValue + "'" + direction + "',";
                    }
                    // Every appended piece ends with a comma, so the last character is removed
                    // from both lists. With no column enabled, both lists stay empty and the
                    // statement is sent with empty column and value lists.
                    if (FieldName.Length > 1)
                    {
                        FieldName = FieldName.Remove(FieldName.Length - 1);
                    }
                    if (FieldValue.Length > 1)
                    {
                        FieldValue = FieldValue.Remove(FieldValue.Length - 1);
                    }
                    // Table and column names come from configuration and go into the statement
                    // unquoted, so they must be valid identifiers in the target database.
                    String insertcmd = "Insert into " + TxtTableName + "( " + FieldName + ") Values( " + FieldValue + " )";
                    if (CBODatabasetype == "ORACLE")
                    {
                        try
                        {
                            // A new connection is built on every call from the stored server,
                            // port, service name, user and password, and the using block disposes
                            // of it. FAILOVER_MODE sets Oracle's failover retry count and delay.
                            using (OracleConnection Oraclecnt = new OracleConnection("Data Source=(DESCRIPTION = (ADDRESS = (PROTOCOL = TCP)(HOST =" + txtserverName.Trim() + ")(PORT = " + txtportno.Trim() + "))     " +
                                                                             "  (CONNECT_DATA =       (SERVER = DEDICATED)  (SERVICE_NAME=" + txtdatabasename.Trim() + ")  " + " (FAILOVER_MODE = (TYPE = SELECT)  (METHOD = BASIC)  (RETRIES = 1800) (DELAY = 5))));" +
                                                                     "User Id=" + txtusername.Trim() + "; Password=" + txtpwd.Trim() + "; "))
                            {
                            if (Oraclecnt.State == System.Data.ConnectionState.Closed)
                            {
                                Oraclecnt.Open();
                            }
                            OracleCommand sqlcmd = new OracleCommand(insertcmd, Oraclecnt);
                            // ExecuteReader runs the INSERT. The returned reader carries no rows
                            // and is disposed at once.
                            sqlcmd.ExecuteReader().Dispose();
                            return 1;
                            }
                        }
                        catch (Exception e)
                        {
                            // The message is prefixed with the database kind so Error_list shows
                            // which target failed. insert_Error strips any quote, comma or slash
                            // from it.
                            insert_Error("Parallel_Data","Oracle "+ e.Message.ToString(),Database._WF_APPLICATION);
                            
                            return 0;
                        }
                    }

                    #region if it is SQL SERVER then Database connection sting is creating
                    else if (CBODatabasetype == "SQL SERVER")
                    {
                        try
                        {
                            // A new pooled connection string is built on each call; with pooling
                            // on, calls that use the same text share connections from one pool.
                            using (SqlConnection SQLcnt = new System.Data.SqlClient.SqlConnection("Data Source=" + txtserverName.Trim() + "; Initial Catalog=" + txtdatabasename.Trim() + ";User ID=" + txtusername.Trim() + ";Password=" + txtpwd.Trim() + ";MultipleActiveResultSets=True;Connect Timeout=120;Min Pool Size=0;Max Pool Size=500000;Pooling=true"))
                            {

                            if (SQLcnt.State == System.Data.ConnectionState.Open)
                            {
                                SQLcnt.Close();
                            }
                            SQLcnt.Open();
                            System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand(insertcmd, SQLcnt);
                            cmd.ExecuteReader();
                            SQLcnt.Close();
                            return 1;
                            }
                        }
                        catch (Exception e)
                        {

                            insert_Error("Parallel_Data", "SQL " + e.Message.ToString(), Database._WF_APPLICATION);
                            return 0;
                        }
                    }

                    #endregion
                    else
                    if (CBODatabasetype == "MYSQL")
                    {
                        try
                        {
                            // Unlike the Oracle and SQL Server branches, a successful write here
                            // has no return inside the try. Control falls through to the return 1
                            // after the branches.
                            using (MySqlConnection SQLcnt = new MySqlConnection("Server=" + txtserverName.Trim() + ";Database=" + txtdatabasename.Trim() + ";Uid=" + txtusername.Trim() + ";Pwd=" + txtpwd.Trim() + ";"))
                            {

                            if (SQLcnt.State == System.Data.ConnectionState.Open)
                            {
                                SQLcnt.Close();
                            }

                            SQLcnt.Open();
                            MySqlCommand cmd = new MySqlCommand(insertcmd, SQLcnt);
                            cmd.ExecuteReader();

                            SQLcnt.Close();
                            }
                        }
                        catch (Exception e)
                        {
                            insert_Error("Parallel_Data", "Mysql " + e.Message.ToString(), Database._WF_APPLICATION);
                            return 0;
                        }
                    }
                }
                return 1;
            }
            catch (Exception e)
            {
                // Reached when building the statement throws, for example on a non-numeric card
                // number. The error is logged and the method still returns 1 below.
                insert_Error("Parallel_Data", e.Message.ToString(), Database._WF_APPLICATION);

            }
            return 1;
        }
        /// <summary>
        /// Builds columns and chooses the direction exactly as insert_DatainERPmanual does, but
        /// runs the INSERT on a connection the caller owns. Only the connection that matches
        /// CBODatabasetype is touched, so the other two may be null. That connection is opened if
        /// it is Closed and is never closed here. Logged messages carry no database prefix.
        /// </summary>
        public static int insert_DatainERPmanual_New(String cardno, String deviceid, String deviceipAddress, String DeviceSerialno, DateTime attlog, string inputmode1, MySqlConnection Mysqlcnt, SqlConnection SQLcnt, OracleConnection Oraclecnt)
        {
            Database._WF_APPLICATION = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
            try
            {
                
                if (Chk_ActiveParallelDB == true)
                {
                    string FieldName = "";
                    string FieldValue = "";

                    if (chktxtempcode == true && txtempcode.Trim().Length > 0)
                    {
                        if (Chk_IsuploadEmpcode == false)
                        {
                            if (CboEmpcodetype.ToString() == "Int")
                            {
                                FieldName = FieldName + txtempcode.ToString() + ",";
                                FieldValue = FieldValue + "'" + int.Parse(cardno).ToString() + "',";

                            }
                            else
                            {
                                FieldName = FieldName + txtempcode.ToString() + ",";
                                FieldValue = FieldValue + "'" + SqlText(cardno) + "',";
                            }
                        }
                        else
                        {
                            // Same lookup as in insert_DatainERPmanual. A miss returns 0 before
                            // the caller's connection is used.
                            DataTable dt = Database.ExecuteTextDataTable(Database._WF_APPLICATION, "Select Empcode from Mst_employee where cardno='" + Database.sReplicate1(int.Parse(cardno).ToString(), 8) + "'");
                            if (dt.Rows.Count > 0)
                            {
                                FieldName = FieldName + txtempcode.ToString() + ",";
                                FieldValue = FieldValue + "'" + SqlText(dt.Rows[0]["Empcode"].ToString()) + "',";
                            }
                            else
                            {
                                return 0;
                            }

                        }

                    }
                    if (chktxtLogDateTime == true && txtLogDateTime.Length > 0)
                    {
                        FieldName = FieldName + txtLogDateTime.ToString() + ",";
                        // Every value is formatted before the connection is checked, so an invalid
                        // custom format string throws here. The outer catch then returns 1 without
                        // opening anything.
                        if (CBODatabasetype == "ORACLE")

                        {
                            FieldValue = FieldValue + "to_date('" + attlog.ToString("dd/MM/yyyy HH:mm:ss") + "', 'dd/mm/yyyy hh24:mi:ss')" + ",";

                        }

                        else
                        {
                            FieldValue = FieldValue + "'" + attlog.ToString(txtLogDateTimeformat) + "',";
                        }
                    }
                    if (chktxtLogDate == true && txtLogDate.Length > 0)
                    {
                        FieldName = FieldName + txtLogDate.ToString() + ",";
                        if (CBODatabasetype == "ORACLE")
                        {
                            FieldValue = FieldValue + "to_date('" + attlog.ToString("dd/MM/yyyy HH:mm:ss") + "', 'dd/mm/yyyy hh24:mi:ss')" + ",";

                        }

                        else
                        {
                            FieldValue = FieldValue + "'" + attlog.ToString(txtLogDateFormat) + "',";
                        }
                    }
                    if (chktxtLogTime == true && txtLogTime.Trim().Length > 0)
                    {
                        FieldName = FieldName + txtLogTime.ToString() + ",";
                        if (CBODatabasetype == "ORACLE")
                        {
                            FieldValue = FieldValue + "to_date('" + attlog.ToString("dd/MM/yyyy HH:mm:ss") + "', 'dd/mm/yyyy hh24:mi:ss')" + ",";

                        }

                        else
                        {
                            FieldValue = FieldValue + "'" + attlog.ToString(txtLogTimeFormat) + "',";
                        }
                    }

                    if (chktxtdeviceid == true && txtdeviceid.Trim().Length > 0)
                    {
                        FieldName = FieldName + txtdeviceid.ToString() + ",";

                        FieldValue = FieldValue + "'" + SqlText(deviceid) + "',";
                    }


                    if (chktxtDeviceipAddress == true && txtDeviceipAddress.Trim().Length > 0)
                    {
                        FieldName = FieldName + txtDeviceipAddress.ToString() + ",";

                        FieldValue = FieldValue + "'" + SqlText(deviceipAddress) + "',";
                    }
                    if (chktxtDeviceSerialNumber == true && txtDeviceSerialNumber.Trim().Length > 0)
                    {
                        FieldName = FieldName + txtDeviceSerialNumber.ToString() + ",";

                        FieldValue = FieldValue + "'" + SqlText(DeviceSerialno) + "',";
                    }
                    if (chktxtDownloadDateTime == true && txtDownloadDateTime.Trim().Length > 1)
                    {
                        FieldName = FieldName + txtDownloadDateTime.ToString() + ",";
                        FieldValue = FieldValue + "'" + (DateTime.Now).ToString(DownloadDateTimeFormat) + "',";
                    }
                    if (chktxtDirection == true && txtDirection.Trim().Length > 0)
                    {
                        FieldName = FieldName + txtDirection.ToString() + ",";
                        string direction = "";
                        if (txtin.Trim().Length > 0 && txtout.Trim().Length > 0)
                        {
                            
                            // As in insert_DatainERPmanual, only the exact text "In" selects
                            // txtin.
                            if(inputmode1=="In")
                            {
                                direction = txtin;
                            }
                            else
                            {
                                direction = txtout;
                            }
                        }
                        else if (txtin.Trim().Length > 0 && txtout.Trim() == "")
                        {
                            direction = txtin;
                        }
                        else if (txtout.Trim().Length > 0 && txtin.Trim() == "")
                        {
                            direction = txtout;
                        }
                        FieldValue = FieldValue + "'" + direction + "',";
                    }
                    if (FieldName.Length > 1)
                    {
                        FieldName = FieldName.Remove(FieldName.Length - 1);
                    }
                    if (FieldValue.Length > 1)
                    {
                        FieldValue = FieldValue.Remove(FieldValue.Length - 1);
                    }
                    String insertcmd = "Insert into " + TxtTableName + "( " + FieldName + ") Values( " + FieldValue + " )";
                    if (CBODatabasetype == "ORACLE")
                    {
                        try
                        {
                            // A connection that is already Open is reused as it is; the method
                            // never closes it, so it stays usable for the caller's next punch.
                            if (Oraclecnt.State == System.Data.ConnectionState.Closed)
                            {
                                Oraclecnt.Open();
                            }
                            OracleCommand sqlcmd = new OracleCommand(insertcmd, Oraclecnt);
                            sqlcmd.ExecuteReader();
                            return 1;

                        }
                        catch (Exception e)
                        {
                            insert_Error("Parallel_Data", e.Message.ToString(), Database._WF_APPLICATION);
                         
                            return 0;
                        }
                    }
                    else if (CBODatabasetype == "SQL SERVER")
                    {
                        try
                        {
                            if (SQLcnt.State == System.Data.ConnectionState.Closed)
                            {
                                SQLcnt.Open();
                            }
                            SqlCommand cmd = new SqlCommand(insertcmd, SQLcnt);
                            cmd.ExecuteReader();
                            return 1;
                        }
                        catch (Exception e)
                        {
                            insert_Error("Parallel_Data", e.Message.ToString(), Database._WF_APPLICATION);
                         
                            return 0;
                        }
                    }
                    else if (CBODatabasetype == "MYSQL")
                    {
                        try
                        {
                            // On success this branch has no return of its own, so it ends at the
                            // return 1 after the branches.
                            if (Mysqlcnt.State == System.Data.ConnectionState.Closed)
                            {
                                Mysqlcnt.Open();
                            }
                            MySqlCommand cmd = new MySqlCommand(insertcmd, Mysqlcnt);
                            // The reader is closed at once, so the same MySqlConnection can take
                            // the next command.
                            cmd.ExecuteReader().Close();
                        }
                        catch (Exception e)
                        {
                            insert_Error("Parallel_Data", e.Message.ToString(), Database._WF_APPLICATION);
                           
                            return 0;
                        }
                    }
                }
                // Also reached when the parallel database is off or when CBODatabasetype matches
                // none of the three types.
                return 1;
            }
            catch(Exception e)
            {
                insert_Error("Parallel_Data", e.Message.ToString(), Database._WF_APPLICATION);
                // Failures outside the write, such as int.Parse on a bad card number, are logged
                // but still return 1. Callers therefore see 0 only for an unknown card or a failed
                // write.
                return 1;
            }
        }
        /// <summary>
        /// Appends a row to the insert_Erp_Log table with the database server's current time.
        /// Quotes, commas and slashes are removed from Error_Name, while quotes in Command_Name are
        /// doubled and a null Command_Name becomes empty. getdate and Identity are SQL Server
        /// syntax, so connstr must reach a SQL Server database.
        /// </summary>
        public static void insert_Erp_Log(string Command_Name, string Error_Name, string connstr)
        {
            try
            {
                // A null Error_Name throws here and is handled by the catch below.
                Error_Name = Error_Name.Replace("'", "");
                Error_Name = Error_Name.Replace(",", "");
                Error_Name = Error_Name.Replace("/", "");
                Database.ExecuteText(connstr, "insert into  insert_Erp_Log(Command_Name,Error_Name,on_date) Values('" + (Command_Name ?? "").Replace("'", "''") + "','" + Error_Name + "',getdate())");
            }
            catch (Exception e)
            {
                // Any failure of the insert, including a missing table, leads to an attempt to
                // create the table. The entry that failed is not written again, and a failure to
                // create the table is ignored.
                try
                {
                    Database.ExecuteText(connstr, "Create Table insert_Erp_Log(id int Identity(1,1),Command_Name Nvarchar(255),Error_Name Nvarchar(max),on_date datetime )");
                }
                catch (Exception ee)
                {
                }
            }

        }
        /// <summary>
        /// Same steps as insert_Erp_Log, but the row goes to Error_list. Each of the three insert
        /// methods logs through this method using the SqlConnFkWeb connection string.
        /// </summary>
        public static void insert_Error(string Command_Name, string Error_Name, string connstr)
        {
            try
            {
                Error_Name = Error_Name.Replace("'", "");
                Error_Name = Error_Name.Replace(",", "");
                Error_Name = Error_Name.Replace("/", "");
                Database.ExecuteText(connstr, "insert into  Error_list(Command_Name,Error_Name,on_date) Values('" + (Command_Name ?? "").Replace("'", "''") + "','" + Error_Name + "',getdate())");
            }
            catch (Exception e)
            {
                // If Error_list already exists, this CREATE fails and is ignored, so an insert
                // error of any other kind leaves no entry.
                try
                {
                    Database.ExecuteText(connstr, "Create Table Error_list(id int Identity(1,1),Command_Name Nvarchar(255),Error_Name Nvarchar(max),on_date datetime )");
                }
                catch (Exception ee)
                {
                }
            }

        }
        /// <summary>
        /// Writes one punch and decides the direction from the day's punches already stored. It
        /// opens a new connection for each call. It does not set Database._WF_APPLICATION, so it
        /// relies on setparameters or a manual variant having set it for the lookups and logging.
        /// Write failures and an Empcode lookup miss return 0; every other path returns 1.
        /// </summary>
        public static int insert_DatainERP(String cardno,String deviceid,String deviceipAddress ,String DeviceSerialno, DateTime attlog )
        {
            try
            {
                if (Chk_ActiveParallelDB == true)
                {
                    string FieldName = "";
                    string FieldValue = "";
                    // Here CboEmpcodetype is tested first. With "Int", the card number is written
                    // as a number and no Empcode lookup is made, whatever Chk_IsuploadEmpcode
                    // says.
                    if (chktxtempcode == true && txtempcode.Trim().Length > 0)
                    {
                        if (CboEmpcodetype.ToString() == "Int")
                        {
                            FieldName = FieldName + txtempcode.ToString() + ",";
                            // With txtdigit set, the parsed number and that width go to
                            // Database.sReplicate1 and the result is quoted. Without txtdigit, the
                            // parsed number is written unquoted; for example, card "0042" gives
                            // 42.
                            if (txtdigit.Length > 0)
                            {
                                FieldValue = FieldValue + "'" + Database.sReplicate1(int.Parse(cardno).ToString(), int.Parse(txtdigit)) + "',";
                            }
                            else
                            {
                                FieldValue = FieldValue + "" + int.Parse(cardno).ToString() + ",";
                            }
                        }
                        else
                        {
                            if (Chk_IsuploadEmpcode == false)
                            {
                                FieldName = FieldName + txtempcode.ToString() + ",";
                                FieldValue = FieldValue + "'" + SqlText(cardno) + "',";
                            }
                            else
                            {
                                // Same Mst_employee lookup as in the manual methods. A miss
                                // returns 0 before the target database is contacted.
                                DataTable dt = Database.ExecuteTextDataTable(Database._WF_APPLICATION, "Select Empcode from Mst_employee where cardno='" + Database.sReplicate1(int.Parse(cardno).ToString(), 8) + "'");
                                if (dt.Rows.Count > 0)
                                {
                                    FieldName = FieldName + txtempcode.ToString() + ",";
                                    FieldValue = FieldValue + "'" + SqlText(dt.Rows[0]["Empcode"].ToString()) + "',";
                                }
                                else
                                {
                                    return 0;
                                }
                            }
                        }
                    }
                    if (chktxtLogDateTime == true && txtLogDateTime.Length > 0)
                    {
                        FieldName = FieldName + txtLogDateTime.ToString() + ",";
                        if (CBODatabasetype == "ORACLE")

                        {
                            FieldValue = FieldValue + "to_date('" + attlog.ToString("dd/MM/yyyy HH:mm:ss") + "', 'dd/mm/yyyy hh24:mi:ss')" + ",";

                        }

                        else
                        {
                            // An empty format string gives DateTime's default text for the current
                            // culture.
                            FieldValue = FieldValue + "'" + attlog.ToString(txtLogDateTimeformat) + "',";
                        }
                    }
                    if (chktxtLogDate == true && txtLogDate.Length > 0)
                    {
                        FieldName = FieldName + txtLogDate.ToString() + ",";
                        if (CBODatabasetype == "ORACLE")
                        {
                            FieldValue = FieldValue + "to_date('" + attlog.ToString("dd/MM/yyyy HH:mm:ss") + "', 'dd/mm/yyyy hh24:mi:ss')" + ",";

                        }

                        else
                        {
                            FieldValue = FieldValue + "'" + attlog.ToString(txtLogDateFormat) + "',";
                        }
                    }
                    if (chktxtLogTime == true && txtLogTime.Trim().Length > 0)
                    {
                        FieldName = FieldName + txtLogTime.ToString() + ",";
                        if (CBODatabasetype == "ORACLE")
                        {
                            FieldValue = FieldValue + "to_date('" + attlog.ToString("dd/MM/yyyy HH:mm:ss") + "', 'dd/mm/yyyy hh24:mi:ss')" + ",";

                        }

                        else
                        {
                            FieldValue = FieldValue + "'" + attlog.ToString(txtLogTimeFormat) + "',";
                        }
                    }
                    if (chktxtdeviceid == true && txtdeviceid.Trim().Length > 0)
                    {
                        FieldName = FieldName + txtdeviceid.ToString() + ",";
                        FieldValue = FieldValue + "'" + SqlText(deviceid) + "',";
                    }
                    if (chktxtDeviceipAddress == true && txtDeviceipAddress.Trim().Length > 0)
                    {
                        FieldName = FieldName + txtDeviceipAddress.ToString() + ",";
                        FieldValue = FieldValue + "'" + SqlText(deviceipAddress) + "',";
                    }
                    if (chktxtDeviceSerialNumber == true && txtDeviceSerialNumber.Trim().Length > 0)
                    {
                        FieldName = FieldName + txtDeviceSerialNumber.ToString() + ",";

                        FieldValue = FieldValue + "'" + SqlText(DeviceSerialno) + "',";
                    }
                    if (chktxtDownloadDateTime == true && txtDownloadDateTime.Trim().Length > 1)
                    {
                        FieldName = FieldName + txtDownloadDateTime.ToString() + ",";
                        FieldValue = FieldValue + "'" + (DateTime.Now).ToString(DownloadDateTimeFormat) + "',";
                    }
                    if (chktxtDirection == true && txtDirection.Trim().Length > 0)
                    {
                        FieldName = FieldName + txtDirection.ToString() + ",";
                        string direction = "";
                        if (txtin.Trim().Length > 0 && txtout.Trim().Length > 0)
                        {
                            // Counts this card's rows in Tran_MachineRawPunch on attlog's day by
                            // comparing punchdatetime in style 112, which is yyyymmdd, with attlog
                            // formatted as yyyyMMdd. The cardno is matched as passed, without
                            // parsing or padding.
                            int countpunch = Database.ExecuteTextDataTable(Database._WF_APPLICATION,"Select cardno from  Tran_MachineRawPunch Where cardno='" + (cardno ?? "").Replace("'", "''") + "' and convert(char(10),punchdatetime,112)= '" + attlog.ToString("yyyyMMdd") + "'").Rows.Count;
                            // An even count gives txtin and an odd count gives txtout: 0 gives in,
                            // 1 gives out, 2 gives (2+1)%2 = 1 and so in, and 3 gives (3+1)%2 = 0
                            // and so out.
                            if (countpunch == 0)
                            {
                                direction = txtin;
                            }
                            else if (countpunch == 1)
                            {
                                direction = txtout;
                            }
                            else if (countpunch > 1)
                            {
                                if ((countpunch + 1) % 2 == 0)
                                {
                                    direction = txtout;
                                }
                                else
                                {
                                    direction = txtin;
                                }
                            }
                        }
                        else if (txtin.Trim().Length > 0 && txtout.Trim() == "")
                        {
                            direction = txtin;
                        }
                        else if (txtout.Trim().Length > 0 && txtin.Trim() == "")
                        {
                            direction = txtout;
                        }
                        FieldValue = FieldValue + "'" + direction + "',";

                    }
                    if (FieldName.Length > 1)
                    {
                        FieldName = FieldName.Remove(FieldName.Length - 1);
                    }
                    if (FieldValue.Length > 1)
                    {
                        FieldValue = FieldValue.Remove(FieldValue.Length - 1);
                    }
                    String insertcmd = "Insert into " + TxtTableName + "( " + FieldName + ") Values( " + FieldValue + " )";
                    // In this method no branch returns inside its try after a successful write;
                    // all three reach the return 1 at the end.
                    if (CBODatabasetype == "ORACLE")
                    {
                        try
                        {
                            using (OracleConnection Oraclecnt = new OracleConnection("Data Source=(DESCRIPTION = (ADDRESS = (PROTOCOL = TCP)(HOST =" + txtserverName.Trim() + ")(PORT = " + txtportno.Trim() + "))     " +
                                                                             "  (CONNECT_DATA =       (SERVER = DEDICATED)  (SERVICE_NAME=" + txtdatabasename.Trim() + ")  " + " (FAILOVER_MODE = (TYPE = SELECT)  (METHOD = BASIC)  (RETRIES = 1800) (DELAY = 5))));" +
                                                                     "User Id=" + txtusername.Trim() + "; Password=" + txtpwd.Trim() + "; "))
                            {
                            if (Oraclecnt.State == System.Data.ConnectionState.Closed)
                            {
                                Oraclecnt.Open();
                            }
                            OracleCommand sqlcmd = new OracleCommand(insertcmd, Oraclecnt);
                            // The connection is disposed when this block ends.
                            sqlcmd.ExecuteReader().Dispose();
                            }
                        }
                        catch (Exception e)
                        {
                            // Write failures here return 0 without calling insert_Error, so
                            // nothing reaches Error_list.
                            return 0;
                        }
                    }

                    #region if it is SQL SERVER then Database connection sting is creating
                    else if (CBODatabasetype == "SQL SERVER")
                    {
                        try
                        {
                            using (SqlConnection SQLcnt = new System.Data.SqlClient.SqlConnection("Data Source=" + txtserverName.Trim() + "; Initial Catalog=" + txtdatabasename.Trim() + ";User ID=" + txtusername.Trim() + ";Password=" + txtpwd.Trim() + ";MultipleActiveResultSets=True;Connect Timeout=120;Min Pool Size=0;Max Pool Size=500000;Pooling=true"))
                            {

                            if (SQLcnt.State == System.Data.ConnectionState.Open)
                            {
                                SQLcnt.Close();
                            }
                            SQLcnt.Open();
                            System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand(insertcmd, SQLcnt);
                            cmd.ExecuteReader();
                            SQLcnt.Close();
                            }
                        }
                        catch (Exception e)
                        {
                            return 0;
                        }
                    }

                    #endregion
                    else
                    if (CBODatabasetype == "MYSQL")
                    {
                        try
                        {
                            using (MySqlConnection SQLcnt = new MySqlConnection("Server=" + txtserverName.Trim() + ";Database=" + txtdatabasename.Trim() + ";Uid=" + txtusername.Trim() + ";Pwd=" + txtpwd.Trim() + ";"))
                            {

                            if (SQLcnt.State == System.Data.ConnectionState.Open)
                            {
                                SQLcnt.Close();
                            }

                            SQLcnt.Open();
                            MySqlCommand cmd = new MySqlCommand(insertcmd, SQLcnt);
                            cmd.ExecuteReader();
                            SQLcnt.Close();
                            }
                        }
                        catch (Exception e)
                        {
                            return 0;
                        }
                    }
                }

            }
            catch (Exception e)
            {
                // Only failures while building the statement, such as a bad card number, a bad
                // txtdigit or a failed lookup query, reach this catch. They are logged and the
                // method still returns 1.
                insert_Error("Parallel_Data", e.Message.ToString(), Database._WF_APPLICATION);
            }
            return 1;
        }
        /// <summary>
        /// Loads the static configuration from the first row of Erp_tableName and ignores any
        /// further rows. Flags are read as text and turn on only for "1", except where noted below.
        /// If the table exists but has no rows, every field keeps its previous value.
        /// </summary>
        public static void setparameters()
        {
            try
            {
                // Also sets the shared Database._WF_APPLICATION that insert_DatainERP depends on.
                Database._WF_APPLICATION = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString.ToString();
                // Any exception in this block falls to the catch, such as a missing table or a
                // column name absent from the row. Fields assigned before the failing step keep
                // their new values.
                DataTable dt = Database.ExecuteTextDataTable(Database._WF_APPLICATION, "select  *  from  Erp_tableName");
                if (dt.Rows.Count > 0)
                {
                    string uploadEmpcodeFlag = dt.Rows[0]["Chk_IsuploadEmpcode"].ToString();
                    if (uploadEmpcodeFlag == "1")
                    {
                        Chk_IsuploadEmpcode = true;
                    }
                    else
                    {
                        Chk_IsuploadEmpcode = false;
                    }
                    string uploadManualPunchFlag = dt.Rows[0]["Chk_upload_Manual_punch"].ToString();
                    if (uploadManualPunchFlag == "1")
                    {
                        Chk_upload_Manual_punch = true;
                    }
                    else
                    {
                        Chk_upload_Manual_punch = false;
                    }
                    string uploadMobileAttFlag = dt.Rows[0]["Chk_uploadMobile_Att"].ToString();
                    if (uploadMobileAttFlag == "1")
                    {
                        Chk_uploadMobile_Att = true;
                    }
                    else
                    {
                        Chk_uploadMobile_Att = false;
                    }
                    string activeParallelDbFlag = dt.Rows[0]["Chk_ActiveParallelDB"].ToString();
                    if (activeParallelDbFlag == "1")
                    {
                        Chk_ActiveParallelDB = true;
                    }
                    else
                    {
                        Chk_ActiveParallelDB = false;
                    }
                    // Stored exactly as read; the insert methods compare it case-sensitively with
                    // "ORACLE", "SQL SERVER" and "MYSQL".
                    CBODatabasetype = dt.Rows[0]["CBODatabasetype"].ToString();
                    txtportno = dt.Rows[0]["txtportno"].ToString();
                    txtserverName = dt.Rows[0]["txtserverName"].ToString();
                    txtdatabasename = dt.Rows[0]["txtdatabasename"].ToString();
                    txtusername = dt.Rows[0]["txtusername"].ToString();
                    txtpwd = dt.Rows[0]["txtpwd"].ToString();
                    TxtTableName = dt.Rows[0]["TxtTableName"].ToString();
                    txtempcode = dt.Rows[0]["txtempcode"].ToString();
                    string empcodeFlag = dt.Rows[0]["chktxtempcode"].ToString();
                    if (empcodeFlag == "1")
                    {
                        chktxtempcode = true;

                    }

                    else
                    {
                        chktxtempcode = false;

                    }
                    CboEmpcodetype = dt.Rows[0]["CboEmpcodetype"].ToString();
                    // An empty txtdigit, which includes NULL because DBNull converts to "", is
                    // replaced by "8" in the in-memory row only; the stored row is not changed.
                    if (dt.Rows[0]["txtdigit"].ToString() == "")
                    {
                        dt.Rows[0]["txtdigit"] = "8";
                    }
                    txtdigit = dt.Rows[0]["txtdigit"].ToString();
                    txtLogDateTime = dt.Rows[0]["txtLogDateTime"].ToString();
                    string logDateTimeFlag = dt.Rows[0]["chktxtLogDateTime"].ToString();
                    // This flag is the opposite of the others: every value except the text
                    // "False" or "0" turns it on, including NULL and 1. The other flags turn on
                    // only for "1".
                    if (logDateTimeFlag == "False" || logDateTimeFlag == "0")
                    {
                        chktxtLogDateTime = false;
                    }
                    else
                    {
                        chktxtLogDateTime = true;
                    }
                    txtLogDateTimeformat = dt.Rows[0]["txtLogDateTimeformat"].ToString();
                    txtLogDate = dt.Rows[0]["txtLogDate"].ToString();
                    string logDateFlag = dt.Rows[0]["chktxtLogDate"].ToString();
                    if (logDateFlag == "1")
                    {
                        chktxtLogDate = true;
                    }
                    else
                    {
                        chktxtLogDate = false;
                    }
                    txtLogDateFormat = dt.Rows[0]["txtLogDateFormat"].ToString();
                    txtLogTime = dt.Rows[0]["txtLogTime"].ToString();
                    string logTimeFlag = dt.Rows[0]["chktxtLogTime"].ToString();
                    if (logTimeFlag == "1")
                    {

                        chktxtLogTime = true;
                    }


                    else
                    {

                        chktxtLogTime = false;
                    }
                    txtLogTimeFormat = dt.Rows[0]["txtLogTimeFormat"].ToString();
                    txtDownloadDateTime = dt.Rows[0]["txtDownloadDateTime"].ToString();
                    // For this flag and for the direction, serial-number and address flags, an
                    // empty value, NULL included, leaves the field as it was instead of turning it
                    // off.
                    if (dt.Rows[0]["chktxtDownloadDateTime"].ToString().Length > 0)
                    {
                        string downloadDateTimeFlag = dt.Rows[0]["chktxtDownloadDateTime"].ToString();
                        if (downloadDateTimeFlag == "1")
                        {
                            chktxtDownloadDateTime = true;
                        }
                        else
                        {
                            chktxtDownloadDateTime = false;
                        }
                    }
                    DownloadDateTimeFormat = dt.Rows[0]["DownloadDateTimeFormat"].ToString();
                    txtDirection = dt.Rows[0]["txtDirection"].ToString();
                    if (dt.Rows[0]["chktxtDirection"].ToString().Length > 0)
                    {
                        string directionFlag = dt.Rows[0]["chktxtDirection"].ToString();
                        if (directionFlag == "1")
                        {
                            chktxtDirection = true;

                        }
                        else
                        {
                            chktxtDirection = false;
                        }
                    }
                    txtin = dt.Rows[0]["txtin"].ToString();
                    txtout = dt.Rows[0]["txtout"].ToString();
                    txtDeviceSerialNumber = dt.Rows[0]["txtDeviceSerialNumber"].ToString();
                    if (dt.Rows[0]["chktxtDeviceSerialNumber"].ToString().Length > 0)
                    {
                        string deviceSerialNumberFlag = dt.Rows[0]["chktxtDeviceSerialNumber"].ToString();
                        if (deviceSerialNumberFlag == "1")
                        {
                            chktxtDeviceSerialNumber = true;
                        }
                        else
                        {
                            chktxtDeviceSerialNumber = false;
                        }
                    }
                    txtdeviceid = dt.Rows[0]["txtdeviceid"].ToString();
                    txtDeviceipAddress = dt.Rows[0]["txtDeviceipAddress"].ToString();
                    txtDeviceipAddress = dt.Rows[0]["txtDeviceipAddress"].ToString();
                    if (dt.Rows[0]["chktxtDeviceipAddress"].ToString().Length > 0)
                    {
                        string deviceIpAddressFlag = dt.Rows[0]["chktxtDeviceipAddress"].ToString();
                        if (deviceIpAddressFlag == "1")
                        {
                            chktxtDeviceipAddress = true;
                        }
                        else
                        {
                            chktxtDeviceipAddress = false;
                        }
                    }

                    // This flag is reset on every load like the first flags, so a NULL turns it
                    // off.
                    string deviceIdFlag = dt.Rows[0]["chktxtdeviceid"].ToString();
                    if (deviceIdFlag == "1")
                    {
                        chktxtdeviceid = true;
                    }
                    else
                    {
                        chktxtdeviceid = false;
                    }
                }
            }
            catch (Exception e)
            {
                // Creates the table with int flags and text settings, then inserts one row that
                // sets only Chk_ActiveParallelDB to 0. The next load therefore finds that row with
                // the parallel database off and every other column NULL. If the CREATE fails, for
                // example because the table exists, its exception leaves this method and the
                // INSERT is skipped.
                Database.ExecuteTextDataTable(Database._WF_APPLICATION, " Create Table Erp_tableName (Chk_IsuploadEmpcode int,Chk_upload_Manual_punch int ,Chk_uploadMobile_Att int, Chk_ActiveParallelDB int  ,CBODatabasetype text,txtportno text,txtserverName text,txtdatabasename text,txtusername text,txtpwd text,TxtTableName text,txtempcode text,chktxtempcode int,CboEmpcodetype text,txtdigit text,txtLogDateTime text,chktxtLogDateTime int,txtLogDateTimeformat text,txtLogDate text,chktxtLogDate int,txtLogDateFormat text,txtLogTime text,chktxtLogTime int,txtLogTimeFormat text,txtDownloadDateTime text,chktxtDownloadDateTime int,DownloadDateTimeFormat text,txtDirection text,chktxtDirection int,txtin text,txtout text,txtDeviceSerialNumber text,chktxtDeviceSerialNumber int,txtdeviceid text,txtDeviceipAddress text,chktxtDeviceipAddress int,chktxtdeviceid int  )");
                Database.ExecuteTextDataTable(Database._WF_APPLICATION, "Insert into Erp_tableName(Chk_ActiveParallelDB) Values(0)");
            }

        }

    }
    
}
