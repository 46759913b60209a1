/*
 * Forwards single attendance punches from the local database to outside HTTP endpoints whose
 * settings sit in a row of the Third_PartyApi table. insert_DatainERPmanual_New reads that row,
 * builds either a query string or a flat JSON object from the punch, and hands it to
 * uploadData_inapi. insert_DatainERPmanual_New_API instead picks one of two fixed formats by
 * ApiName and calls either a signed form POST or a token-then-JSON upload. Each sender takes the
 * row's database-named columns by position as HTTP method, auth mode and credentials, and most
 * take one as the URL. Results and errors are recorded through insert_Error into Error_list, and
 * missing tables and columns are created on demand when a read or insert fails.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;

namespace Zaltezo._7
{
    /// <summary>
    /// Stateless static helpers with no fields, so every call reloads its settings through the
    /// connection string it is given. The one process-wide effect is the TLS protocol setting on
    /// ServicePointManager, made before https requests.
    /// </summary>
    public static class ThirtPartyApi
    {
        /// <summary>
        /// Posts one signed swipe record as form parameters. In the shown caller the arguments
        /// arrive by position: URL is TxtTableName, Password is the txtdatabasename column and is
        /// parsed as a PEM private key, APIID is TxtValue1, and data is the comma-separated swipe
        /// string. MethodName, AuthType, UserName, Content_Type, DataSendingFormat and api_key are
        /// accepted but not read. Nothing is returned, so the outcome is visible only as a row in
        /// Error_list.
        /// </summary>
        private static void uploadData_greytHR(string URL, string MethodName, string AuthType, string UserName, string Password, string Content_Type, string DataSendingFormat, string api_key, string APIID, string data, string sqlconstr)
        {
            // ServicePointManager.SecurityProtocol is process-wide, so setting it here also
            // changes the protocols offered by every later request in the process. A failure to
            // set it is swallowed and the upload still goes ahead.
            if (URL.Contains("https"))
            {
                try
                {
                    System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls | System.Net.SecurityProtocolType.Tls11 | System.Net.SecurityProtocolType.Tls12;
                }
                catch (Exception) { }
            }
            try
            {
                string apiUrl = URL;
                // The Password argument is the PEM signing key text here, not a password.
                string keyString = Password;
                try
                {
                    try
                    {

                        var url = apiUrl.Trim();
                        var kStr = keyString;

                        // The signature is computed over exactly the string later sent as the
                        // swipes parameter, as UTF-8 bytes, so data must not change after this
                        // line or the sign value will not match it. A key string that is not a
                        // readable PEM private key throws here, and the catch below logs the
                        // failure together with the data.
                        var signature = Sign(data, kStr);
                        // The configured URL is only the base address. The request path is the
                        // fixed resource on the next line, and Trim removes stray spaces from the
                        // stored value.
                        var client = new RestSharp.RestClient(url.Trim());
                        var request = new RestSharp.RestRequest("/v2/attendance/asca/swipes", RestSharp.Method.POST);
                        // AddParameter without an explicit type on a POST request sends swipes,
                        // sign and id as form fields in the request body.
                        request.AddParameter("swipes", data);
                        request.AddParameter("sign", signature.Trim());
                        // A null APIID throws here on Trim, and that exception is logged by the
                        // catch below.
                        request.AddParameter("id", APIID.Trim());

                        // Execute reports HTTP error statuses in the response instead of throwing.
                        // Rejections and transport failures therefore both reach the log line
                        // below, with a failed transport showing as a ResponseStatus other than
                        // Completed.
                        RestSharp.IRestResponse response = client.Execute(request);
                        // Error_list doubles as the general log: the status, the response body and
                        // the posted data are written for every attempt, successes included.
                        // insert_Error strips quotes, commas and slashes, so the stored text
                        // differs from the exact payload.
                        insert_Error("Third Party API", response.ResponseStatus.ToString() + ":" + response.Content + ":" + data, sqlconstr);

                    }
                    catch (Exception ex)
                    {
                        // Exceptions from key parsing, signing or request building end here. The
                        // message and the swipe data are logged, and the caller receives no
                        // signal.
                        insert_Error("Third Party API", ex.Message.ToString() + ":" + data, sqlconstr);
                    }

                }
                catch (Exception) { }
            }
            catch (Exception) { }
        }
        /// <summary>
        /// Sends JSON swipes in two steps: a Basic-auth request for a token, then a POST of the
        /// JSON body using that token as a Bearer credential. In the shown caller UserName is
        /// txtserverName, Password is txtdatabasename, MethodName is CBODatabasetype (used only for
        /// the token request), and JsaonData is the prepared swipes JSON. The URL argument is
        /// replaced before use, and Content_Type, DataSendingFormat, api_key and APIID are not
        /// read.
        /// </summary>
        private static void uploadData_ZingHr(string URL, string MethodName, string AuthType, string UserName, string Password, string Content_Type, string DataSendingFormat, string api_key, string APIID, string JsaonData, string sqlconstr)
        {
            // The passed URL is overwritten here, so the https check below is always true and the
            // TxtTableName setting has no effect on where this method connects.
            URL = "https://mservices.zinghr.com/etl/api/v2/Auth/GenerateJWTToken?apiPermission=SSWP";
            if (URL.Contains("https"))
            {
                try
                {
                    System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls | System.Net.SecurityProtocolType.Tls11 | System.Net.SecurityProtocolType.Tls12;
                }
                catch (Exception) { }
            }
            try
            {
                try
                {
                    string username = UserName;
                    string password = Password;

                    // Credentials are joined as user:password and encoded as ISO-8859-1 before
                    // Base64, so characters outside that code page become a question mark in the
                    // header.
                    string authHeader = Convert.ToBase64String(Encoding.GetEncoding("ISO-8859-1").GetBytes(username + ":" + password));
                    var request = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(URL);
                    // The token request uses whatever verb is stored in CBODatabasetype, and no
                    // body is written for it, so the endpoint must accept that verb without
                    // content.
                    request.Method = MethodName;
                    request.Headers.Add("Authorization", "Basic " + authHeader);
                    // The 10-second limit applies only to the token call. The swipe request below
                    // keeps the HttpWebRequest default timeout of 100 seconds.
                    request.Timeout = 10 * 1000;
                    string responseFromServer = "";

                    // GetResponse throws WebException on non-success status codes, so a rejected
                    // login goes straight to the catch and is logged with the JSON.
                    var response = (System.Net.HttpWebResponse)request.GetResponse();
                    using (var reader = new System.IO.StreamReader(response.GetResponseStream()))
                    {
                        responseFromServer = reader.ReadToEnd();
                        reader.Close();

                        // The token reply must be a JSON object with a message member. If that
                        // member is missing, the indexer yields null and ToString throws, which
                        // lands in the catch. Any message other than Success ends the method
                        // silently, with nothing logged.
                        Newtonsoft.Json.Linq.JObject tokenResponse = Newtonsoft.Json.Linq.JObject.Parse(responseFromServer);
                        if (tokenResponse["message"].ToString() == "Success")
                        {
                            string bearerToken = tokenResponse["data"].ToString();
                            // A data value of 10 characters or fewer is treated as no token, and
                            // such replies also end the method without a log entry.
                            if (bearerToken.Length > 10)
                            {
                                // The upload endpoint is fixed as well. The token response is
                                // still open while the swipe request runs, because response.Close
                                // is reached only after the upload.
                                var swipeRequest = (System.Net.HttpWebRequest)System.Net.WebRequest.Create("https://mservices.zinghr.com/etl/api/v2/TNA/SynSwipes");

                                swipeRequest.Method = "POST";
                                swipeRequest.ContentType = "application/json";
                                swipeRequest.Headers.Add("Authorization", "Bearer " + bearerToken);

                                // Writing through GetRequestStream supplies the body, and
                                // disposing the writer closes the stream, which has to happen
                                // before GetResponse is called. StreamWriter writes UTF-8 by
                                // default.
                                using (var streamWriter = new System.IO.StreamWriter(swipeRequest.GetRequestStream()))
                                {
                                    streamWriter.Write(JsaonData);
                                }
                                var httpResponse = (System.Net.HttpWebResponse)swipeRequest.GetResponse();
                                using (var streamReader = new System.IO.StreamReader(httpResponse.GetResponseStream()))
                                {
                                    // The swipe reply body is read and discarded. Only an
                                    // exception, such as one raised for a non-success status,
                                    // changes what gets logged.
                                    streamReader.ReadToEnd();
                                    streamReader.Close();

                                    // On success the logged text is the token call's message, not
                                    // anything from the upload reply, followed by the JSON that
                                    // was sent.
                                    insert_Error("Third Party API", tokenResponse["message"].ToString() + ":" + JsaonData.ToString(), sqlconstr);
                                }

                                response.Close();
                                httpResponse.Close();
                            }

                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any failure in either step is logged with the exception message and the full
                    // JSON, including network errors, non-success codes and JSON parsing errors.
                    // Nothing is returned to the caller.
                    insert_Error("Third Party API", ex.Message.ToString() + ":" + JsaonData, sqlconstr);
                }

            }
            catch (Exception) { }
        }

        /// <summary>
        /// Sends one punch to the generic endpoint configured in the first Third_PartyApi row, but
        /// only when Chk_ActiveParallelDB is 1. Returns 0 only when employee codes are required for
        /// the query-string format and no Mst_employee row matches the card. Every other path
        /// returns 1, including caught exceptions and a disabled setting. inputmode1 is not read,
        /// and settings are read afresh on each call.
        /// </summary>
        public static int insert_DatainERPmanual_New(string cardno, string deviceid, string deviceipAddress, string DeviceSerialno, DateTime attlog, string inputmode1, string constr)
        {
            string db_type = "";
            string serverport = "";
            string serverID = "";
            string database = "";
            string dbUser = "";
            string dbPassword = "";
            string tablename = "";
            string empcode = "";
            string DataSendingFormat = "";
            bool chkIsuploadEmpcode = false;
            bool chkupload_Manual_punch = false;
            bool chkOutSourcingFlag = false;
            bool activate_higher_db = false;
            bool chkempcode = false;
            // This default digit count applies when the settings row is missing or unreadable. The
            // same value is substituted below when txtdigit is blank.
            string digit = "8";
            string objlogdate = "";
            bool chkobjlogdate = false;
            string objdownloadtime = "";
            bool chkobjdownloadtime = false;
            string objlogdatetime = "";
            bool chklogdatetime = false;
            string objlogtime = "";
            bool chkobjlogtime = false;
            string downloadformat = "";
            string objdirection = "";
            bool chkobjdirection = false;
            string deviceSerialno = "";
            bool chkobjdeviceSerialno = false;
            string objdeviceid = "";
            string objdeviceip = "";
            bool chkobjdeviceip = false;
            bool chkobjdeviceid = false;
            string objlogdatetimeformat = "";
            string logtimeformate = "";
            string objlogdateformat = "";
            string CboEmpcodetype = "";
            DataTable dtdata;

            try
            {

                // Only the first row returned is used. If the table is missing or lacks any column
                // read below, the read throws and the catch creates what is absent. An empty table
                // throws nothing and leaves every flag false, so nothing is sent.
                dtdata = Database.ExecuteTextDataTable(constr, "select  *  from  Third_PartyApi");
                if (dtdata.Rows.Count > 0)
                {
                    DataSendingFormat = dtdata.Rows[0]["CboDataSendingFormat"].ToString();
                    // Each check column counts as on only when its text is exactly 1. NULL, empty,
                    // 0 and True all read as off.
                    chkIsuploadEmpcode = dtdata.Rows[0]["Chk_IsuploadEmpcode"].ToString() == "1";
                    chkupload_Manual_punch = dtdata.Rows[0]["Chk_upload_Manual_punch"].ToString() == "1";
                    chkOutSourcingFlag = dtdata.Rows[0]["Chk_uploadMobile_Att"].ToString() == "1";
                    activate_higher_db = (dtdata.Rows[0]["Chk_ActiveParallelDB"].ToString() == "1");
                    db_type = dtdata.Rows[0]["CBODatabasetype"].ToString();
                    serverport = dtdata.Rows[0]["txtportno"].ToString();
                    serverID = dtdata.Rows[0]["txtserverName"].ToString();
                    database = dtdata.Rows[0]["txtdatabasename"].ToString();
                    dbUser = dtdata.Rows[0]["txtusername"].ToString();
                    dbPassword = dtdata.Rows[0]["txtpwd"].ToString();

                    tablename = dtdata.Rows[0]["TxtTableName"].ToString();
                    empcode = dtdata.Rows[0]["txtempcode"].ToString();
                    chkempcode = (dtdata.Rows[0]["chktxtempcode"].ToString() == "1");
                    CboEmpcodetype = dtdata.Rows[0]["CboEmpcodetype"].ToString();
                    // A blank txtdigit is replaced with 8 only in the in-memory row. The database
                    // value stays blank, so the substitution repeats on every call.
                    if (dtdata.Rows[0]["txtdigit"].ToString() == "")
                    {
                        dtdata.Rows[0]["txtdigit"] = "8";
                    }
                    digit = dtdata.Rows[0]["txtdigit"].ToString();
                    objlogdatetime = dtdata.Rows[0]["txtLogDateTime"].ToString();
                    // Unlike the other flags, this one is on unless the text is False or 0. An
                    // empty or NULL cell therefore enables the log date-time field.
                    chklogdatetime = dtdata.Rows[0]["chktxtLogDateTime"].ToString() == "False" || dtdata.Rows[0]["chktxtLogDateTime"].ToString() == "0" ? false : true;
                    objlogdatetimeformat = dtdata.Rows[0]["txtLogDateTimeformat"].ToString();
                    objlogdate = dtdata.Rows[0]["txtLogDate"].ToString();
                    chkobjlogdate = (dtdata.Rows[0]["chktxtLogDate"].ToString() == "1");
                    objlogdateformat = dtdata.Rows[0]["txtLogDateFormat"].ToString();
                    objlogtime = dtdata.Rows[0]["txtLogTime"].ToString();
                    chkobjlogtime = (dtdata.Rows[0]["chktxtLogTime"].ToString() == "1");
                    logtimeformate = dtdata.Rows[0]["txtLogTimeFormat"].ToString();
                    objdownloadtime = dtdata.Rows[0]["txtDownloadDateTime"].ToString();
                    // The length guard keeps the default false when the cell is empty. The result
                    // matches the plain comparison, since an empty string is never 1.
                    if (dtdata.Rows[0]["chktxtDownloadDateTime"].ToString().Length > 0)
                    {
                        chkobjdownloadtime = (dtdata.Rows[0]["chktxtDownloadDateTime"].ToString() == "1");
                    }
                    downloadformat = dtdata.Rows[0]["DownloadDateTimeFormat"].ToString();
                    objdirection = dtdata.Rows[0]["txtDirection"].ToString();
                    if (dtdata.Rows[0]["chktxtDirection"].ToString().Length > 0)
                    {
                        chkobjdirection = (dtdata.Rows[0]["chktxtDirection"].ToString() == "1");
                    }
                    deviceSerialno = dtdata.Rows[0]["txtDeviceSerialNumber"].ToString();
                    if (dtdata.Rows[0]["chktxtDeviceSerialNumber"].ToString().Length > 0)
                    {
                        chkobjdeviceSerialno = (dtdata.Rows[0]["chktxtDeviceSerialNumber"].ToString() == "1");
                    }
                    objdeviceid = dtdata.Rows[0]["txtdeviceid"].ToString();
                    objdeviceip = dtdata.Rows[0]["txtDeviceipAddress"].ToString();
                    objdeviceip = dtdata.Rows[0]["txtDeviceipAddress"].ToString();
                    if (dtdata.Rows[0]["chktxtDeviceipAddress"].ToString().Length > 0)
                    {
                        chkobjdeviceip = (dtdata.Rows[0]["chktxtDeviceipAddress"].ToString() == "1");
                    }
                    chkobjdeviceid = (dtdata.Rows[0]["chktxtdeviceid"].ToString() == "1");
                }
            }
            catch (Exception ex)
            {
                // Self-repair runs whenever the settings read fails. Each step has its own catch,
                // so a CREATE that fails because the table exists does not stop the ALTERs from
                // adding missing columns. An ALTER that fails because its columns already exist
                // does not stop the next step either.
                try
                {

                    Database.ExecuteTextDataTable(constr, " Create Table Third_PartyApi (Chk_IsuploadEmpcode int,Chk_upload_Manual_punch int ,Chk_uploadMobile_Att int, Chk_ActiveParallelDB int  ,CBODatabasetype text,txtportno text,txtserverName text,txtdatabasename text,txtusername text,txtpwd text,TxtTableName Nvarchar(Max),txtempcode text,chktxtempcode int,CboEmpcodetype text,txtdigit text,txtLogDateTime text,chktxtLogDateTime int,txtLogDateTimeformat text,txtLogDate text,chktxtLogDate int,txtLogDateFormat text,txtLogTime text,chktxtLogTime int,txtLogTimeFormat text,txtDownloadDateTime text,chktxtDownloadDateTime int,DownloadDateTimeFormat text,txtDirection text,chktxtDirection int,txtin text,txtout text,txtDeviceSerialNumber text,chktxtDeviceSerialNumber int,txtdeviceid text,txtDeviceipAddress text,chktxtDeviceipAddress int,chktxtdeviceid int ,CboDataSendingFormat text )");
                }
                catch (Exception ex1) { }
                try
                {
                    Database.ExecuteTextDataTable(constr, " Alter Table Third_PartyApi Add txtJsonArrayName Nvarchar(125), cboJsonType Nvarchar(8) , txtJsonArrayLength Nvarchar(8)");
                }
                catch (Exception ex2) { }
                try
                {
                    Database.ExecuteTextDataTable(constr, " Alter Table Third_PartyApi Add Lblvalue1 Nvarchar(2000), TxtValue1 Nvarchar(max) ");
                }
                catch (Exception ex3) { }
                try
                {

                    // A default row with Chk_ActiveParallelDB 0 is inserted after any read
                    // failure, not only when the table was just created. This call keeps its
                    // default settings, so the current punch is not sent.
                    Database.ExecuteTextDataTable(constr, "Insert into Third_PartyApi(Chk_ActiveParallelDB) Values(0)");
                }
                catch (Exception ex4) { }
            }


            int isrowaffected = 0;
            // Any DataSendingFormat other than the exact text Body, empty included, builds a query
            // string to append to the URL. Body builds a JSON object that is written as the
            // request body.
            if (DataSendingFormat != "Body")
            {
                try
                {

                    if (activate_higher_db)
                    {
                        // post_data starts with ? so that uploadData_inapi can append it directly
                        // to the stored URL. Each included field adds name=value&, and the
                        // trailing & is removed at the end.
                        string post_data = "?";
                        if (chkempcode && empcode.Trim().Length > 0)
                        {
                            post_data = post_data + empcode.ToString() + "=";

                            // With Chk_IsuploadEmpcode off, the card number itself is sent. cardno
                            // must parse as an int; otherwise int.Parse throws, and the whole send
                            // is logged under Parallel_Data_API.
                            if (chkIsuploadEmpcode == false)
                            {
                                // For the Int type the parsed number is sent, so leading zeros are
                                // dropped: a cardno of 000123 goes out as 123. Other types pass
                                // the parsed number and the txtdigit count to sReplicate1.
                                if (CboEmpcodetype.ToString() == "Int")
                                {
                                    if (digit.Length > 0)
                                    {
                                        post_data = post_data + int.Parse(cardno).ToString() + "&";
                                    }
                                    else if (digit.Length <= 0)
                                    {
                                        post_data = post_data + Database.sReplicate1(int.Parse(cardno).ToString(), int.Parse(digit)) + "&";
                                    }
                                }
                                else
                                {
                                    post_data = post_data + Database.sReplicate1(int.Parse(cardno).ToString(), int.Parse(digit)) + "&";
                                }


                            }
                            else if (chkIsuploadEmpcode == true)
                            {

                                // The employee lookup always passes a count of 8 to sReplicate1,
                                // whatever txtdigit says, so Mst_employee.cardno must be stored in
                                // that form to match.
                                DataTable dtemp = Database.ExecuteTextDataTable(constr, "Select Empcode from Mst_employee where cardno='" + Database.sReplicate1(int.Parse(cardno).ToString(), 8) + "'");

                                if (dtemp.Rows.Count > 0)
                                {
                                    post_data = post_data + dtemp.Rows[0]["Empcode"].ToString() + "&";
                                }
                                else if (dtemp.Rows.Count == 0)
                                {
                                    // When no employee matches, the punch is not sent at all and 0
                                    // is returned. This is the only path that returns 0.
                                    return isrowaffected;

                                }
                            }
                            else
                            {

                                post_data = post_data + cardno + "&";
                            }

                        }

                        // Each optional field needs both its check flag and a non-empty parameter
                        // name. The date-time, date and time fields all format the same attlog
                        // value, each with its own stored format string, and an empty format
                        // string gives the default DateTime text.
                        if (chklogdatetime && objlogdatetime.Length > 0)
                        {
                            post_data = post_data + objlogdatetime.ToString() + "=";
                            post_data = post_data + attlog.ToString(objlogdatetimeformat) + "&";

                        }
                        if (chkobjlogdate && objlogdate.Length > 0)
                        {

                            post_data = post_data + objlogdate.ToString() + "=";
                            post_data = post_data + attlog.ToString(objlogdateformat) + "&";
                        }

                        if (chkobjlogtime && objlogtime.Trim().Length > 0)
                        {

                            post_data = post_data + objlogtime.ToString() + "=";
                            post_data = post_data + attlog.ToString(logtimeformate) + "&";
                        }

                        // Device id and IP take the deviceid and deviceipAddress arguments as
                        // values, each under its own configured parameter name.
                        if (chkobjdeviceid && objdeviceid.Trim().Length > 0)
                        {

                            post_data = post_data + objdeviceid.ToString() + "=";
                            post_data = post_data + deviceid + "&";
                        }
                        if (chkobjdeviceip && objdeviceip.Trim().Length > 0)
                        {

                            post_data = post_data + objdeviceip.ToString() + "=";
                            post_data = post_data + deviceipAddress + "&";
                        }
                        // The parameter name here comes from the txtDeviceSerialNumber setting,
                        // while the value is the DeviceSerialno argument. The two identifiers
                        // differ only in case.
                        if (chkobjdeviceSerialno && deviceSerialno.Trim().Length > 0)
                        {

                            post_data = post_data + deviceSerialno.ToString() + "=";
                            post_data = post_data + DeviceSerialno + "&";
                        }
                        // The download-time name must be longer than one character, unlike the
                        // other names. Its value is the sending machine's current local time in
                        // DownloadDateTimeFormat, not the punch time.
                        if (chkobjdownloadtime && objdownloadtime.Trim().Length > 1)
                        {

                            post_data = post_data + objdownloadtime.ToString() + "=";
                            post_data = post_data + System.DateTime.Now.ToString(downloadformat) + "&";
                        }
                        // The direction parameter carries the employee name looked up by the raw
                        // card number, or the text No Employee Found when no row matches. It is
                        // not an in/out value.
                        if (chkobjdirection && objdirection.Trim().Length > 0)
                        {
                            post_data = post_data + objdirection.ToString() + "=";

                            string empname = "No Employee Found";
                            DataTable dtemp = Database.ExecuteTextDataTable(constr, "select EmpName from Mst_employee where cardno='" + (cardno ?? "").Replace("'", "''") + "'");
                            if (dtemp.Rows.Count > 0)
                            {
                                empname = dtemp.Rows[0]["EmpName"].ToString();
                            }
                            post_data = post_data + empname + "&";
                        }


                        // When no field was added, post_data stays as the single ? and is still
                        // appended to the URL.
                        if (post_data.Length > 1)
                        {
                            post_data = post_data.Remove((post_data.Length - 1));
                        }

                        post_data = post_data;
                        // Arguments are passed by position, so the settings columns take other
                        // roles. TxtTableName is the URL, CBODatabasetype the HTTP method,
                        // txtportno the auth type, txtserverName the user name or token,
                        // txtdatabasename the password or key value, txtpwd the content type, and
                        // txtusername the API key placement.
                        uploadData_inapi(tablename, db_type, serverport, serverID, database, dbPassword, DataSendingFormat, dbUser, post_data, constr);
                    }
                }
                catch (Exception ex)
                {
                    // Failures while building or sending are logged and swallowed, and the method
                    // still returns 1.
                    insert_Error("Parallel_Data_API", ex.Message.ToString(), constr);
                }

            }
            else
            {
                try
                {

                    if (activate_higher_db)
                    {
                        // The JSON object is assembled by string concatenation. Every value,
                        // numbers and dates included, is written as a JSON string.
                        string json_data = "{";
                        if (chkempcode && empcode.Trim().Length > 0)
                        {
                            json_data = json_data + "\"" + empcode.Trim() + "\":";
                            // For the Int type (the digit count is always non-empty after the
                            // default), the parsed card number is written without leading zeros.
                            // The non-Int branch passes the txtdigit count to sReplicate1.
                            if (chkIsuploadEmpcode == false)
                            {

                                if (CboEmpcodetype.ToString() == "Int")
                                {
                                    if (digit.Length > 0)
                                    {
                                        json_data = json_data + "\"" + int.Parse(cardno).ToString() + "\"";

                                    }
                                }
                                else
                                {
                                    json_data = json_data + "\"" + (Database.sReplicate1(int.Parse(cardno).ToString(), int.Parse(digit))) + "\"";
                                }


                            }
                            else if (chkIsuploadEmpcode == true)
                            {
                                // As in the query-string path, the lookup uses a count of 8. Here,
                                // though, a missing employee falls back to the raw cardno instead
                                // of stopping the send.
                                DataTable dtemp = Database.ExecuteTextDataTable(constr, "Select Empcode from Mst_employee where cardno='" + Database.sReplicate1(int.Parse(cardno).ToString(), 8) + "'");
                                if (dtemp.Rows.Count > 0)
                                {
                                    json_data = json_data + "\"" + dtemp.Rows[0]["Empcode"].ToString() + "\"";
                                }
                                else
                                {
                                    json_data = json_data + "\"" + cardno + "\"";
                                }
                            }

                        }
                        // When the URL setting contains this marker, an extra FK_BIOMETRIC_ID
                        // member with an empty value is added. uploadData_inapi later wraps the
                        // whole object in a dataTable array when the API key goes in a header.
                        if (tablename.Contains("hrone"))
                        {
                            json_data = json_data + ",\"FK_BIOMETRIC_ID\":\"\"";
                        }
                        if (chklogdatetime && objlogdatetime.Length > 0)
                        {
                            // A length above 5 is the test that a member has already been written.
                            // The bare opening brace has length 1, while even a one-letter member
                            // such as {"a":"1" is 8 long, so a comma is prefixed only from the
                            // second member on.
                            if (json_data.Length > 5)
                            {
                                json_data = json_data + ",\"" + objlogdatetime.Trim() + "\":";
                            }
                            else
                            {
                                json_data = json_data + "\"" + objlogdatetime.Trim() + "\":";
                            }
                            // The date-time, date and time members can all be sent together, each
                            // formatting the same attlog with its own pattern.
                            json_data = json_data + "\"" + attlog.ToString(objlogdatetimeformat) + "\"";
                        }
                        if (chkobjlogdate && objlogdate.Length > 0)
                        {
                            if (json_data.Length > 5)
                            {
                                json_data = json_data + ",\"" + objlogdate.Trim() + "\":";
                            }
                            else
                            {
                                json_data = json_data + "\"" + objlogdate.Trim() + "\":";
                            }
                            json_data = json_data + "\"" + attlog.ToString(objlogdateformat) + "\"";
                        }
                        if (chkobjlogtime && objlogtime.Trim().Length > 0)
                        {
                            if (json_data.Length > 5)
                            {
                                json_data = json_data + ",\"" + objlogtime.Trim() + "\":";
                            }
                            else
                            {
                                json_data = json_data + "\"" + objlogtime.Trim() + "\":";
                            }
                            json_data = json_data + "\"" + attlog.ToString(logtimeformate) + "\"";
                        }
                        if (chkobjdeviceid && objdeviceid.Trim().Length > 0)
                        {
                            if (json_data.Length > 5)
                            {
                                json_data = json_data + ",\"" + objdeviceid.Trim() + "\":";
                            }
                            else
                            {
                                json_data = json_data + "\"" + objdeviceid.Trim() + "\":";
                            }
                            json_data = json_data + "\"" + deviceid + "\"";
                        }
                        if (chkobjdeviceip && objdeviceip.Trim().Length > 0)
                        {
                            if (json_data.Length > 5)
                            {
                                json_data = json_data + ",\"" + objdeviceip.Trim() + "\":";
                            }
                            else
                            {
                                json_data = json_data + "\"" + objdeviceip.Trim() + "\":";
                            }
                            json_data = json_data + "\"" + deviceipAddress + "\"";
                        }
                        if (chkobjdeviceSerialno && deviceSerialno.Trim().Length > 0)
                        {
                            if (json_data.Length > 5)
                            {
                                json_data = json_data + ",\"" + deviceSerialno.Trim() + "\":";
                            }
                            else
                            {
                                json_data = json_data + "\"" + deviceSerialno.Trim() + "\":";
                            }
                            json_data = json_data + "\"" + DeviceSerialno + "\"";
                        }
                        // As in the query-string path, the name must exceed one character, and the
                        // value is the current local time rather than the punch time.
                        if (chkobjdownloadtime && objdownloadtime.Trim().Length > 1)
                        {
                            if (json_data.Length > 5)
                            {
                                json_data = json_data + ",\"" + objdownloadtime.Trim() + "\":";
                            }
                            else
                            {
                                json_data = json_data + "\"" + objdownloadtime.Trim() + "\":";
                            }
                            json_data = json_data + "\"" + System.DateTime.Now.ToString(downloadformat) + "\"";
                        }
                        // The direction member again carries the employee name, looked up with the
                        // card passed through sReplicate1 with a count of 8. Unlike the
                        // query-string path, the fallback is the card number rather than fixed
                        // text, and a cardno that is not an int throws here.
                        if (chkobjdirection && objdirection.Trim().Length > 0)
                        {
                            if (json_data.Length > 5)
                            {
                                json_data = json_data + ",\"" + objdirection.Trim() + "\":";
                            }
                            else
                            {
                                json_data = json_data + "\"" + objdirection.Trim() + "\":";
                            }
                            DataTable dtemp = Database.ExecuteTextDataTable(constr, "Select EmpName from Mst_employee where cardno='" + Database.sReplicate1(int.Parse(cardno).ToString(), 8) + "'");
                            if (dtemp.Rows.Count > 0)
                            {
                                json_data = json_data + "\"" + dtemp.Rows[0]["EmpName"].ToString() + "\"";
                            }
                            else
                            {
                                json_data = json_data + "\"" + cardno + "\"";
                            }
                        }
                        if (json_data.Length > 5)
                        {
                            if (json_data[json_data.Length - 1].ToString() == ",")
                            {

                                json_data = json_data.Remove(json_data.Length - 1);
                            }
                        }
                        // Members are joined with leading commas, so closing the brace completes
                        // the object. With no enabled fields and no marker, the result is {}.
                        json_data = json_data + "}";

                        // The settings are mapped to URL, method, auth and credentials by
                        // position, the same way as in the query-string path.
                        uploadData_inapi(tablename, db_type, serverport, serverID, database, dbPassword, DataSendingFormat, dbUser, json_data, constr);
                    }

                }
                catch (Exception ex)
                {
                    // Errors are logged and swallowed, and the method below still returns 1.
                    insert_Error("Parallel_Data_API", ex.Message.ToString(), constr);
                }

            }
            return 1;
        }

        /// <summary>
        /// Sends one punch in one of two fixed formats chosen by ApiName. Settings come only from a
        /// Third_PartyApi row whose TxtTableName is longer than 10 characters. An ApiName matching
        /// neither format does nothing after the settings read. The upload happens only when
        /// Chk_ActiveParallelDB is 1, and TxtValue1 is passed on as the APIID for the signed
        /// format.
        /// </summary>
        public static void insert_DatainERPmanual_New_API(string cardno, string deviceid, string deviceipAddress, string DeviceSerialno, DateTime attlog, string inputmode1, string constr, string ApiName)
        {

            string db_type = "";
            string serverport = "";
            string serverID = "";
            string database = "";
            string dbUser = "";
            string dbPassword = "";
            string tablename = "";
            string empcode = "";
            string DataSendingFormat = "";
            bool chkIsuploadEmpcode = false;
            bool chkupload_Manual_punch = false;
            bool chkOutSourcingFlag = false;
            bool activate_higher_db = false;
            bool chkempcode = false;
            string digit = "8";
            string objlogdate = "";
            bool chkobjlogdate = false;
            string objdownloadtime = "";
            bool chkobjdownloadtime = false;
            string objlogdatetime = "";
            bool chklogdatetime = false;
            string objlogtime = "";
            bool chkobjlogtime = false;
            string downloadformat = "";
            string objdirection = "";
            bool chkobjdirection = false;
            string deviceSerialno = "";
            bool chkobjdeviceSerialno = false;
            string objdeviceid = "";
            string objdeviceip = "";
            bool chkobjdeviceip = false;
            bool chkobjdeviceid = false;
            string objlogdatetimeformat = "";
            string logtimeformate = "";
            string objlogdateformat = "";

            string APIKEY = "";
            string APIValue = "";

            string CboEmpcodetype = "";
            try
            {
                // The length filter skips rows whose URL setting is blank or short, so a row
                // holding only the default insert from the catch below is never chosen. With no
                // qualifying row, all flags stay off and nothing is uploaded.
                DataTable dtdata = Database.ExecuteTextDataTable(constr, "select  *  from  Third_PartyApi where  len(txtTableName)>10");
                if (dtdata.Rows.Count > 0)
                {

                    // Lblvalue1 and TxtValue1 are read here, so a table created before those
                    // columns existed fails this read, and the catch below adds them.
                    APIKEY = dtdata.Rows[0]["Lblvalue1"].ToString();
                    APIValue = dtdata.Rows[0]["TxtValue1"].ToString();
                    DataSendingFormat = dtdata.Rows[0]["CboDataSendingFormat"].ToString();
                    chkIsuploadEmpcode = dtdata.Rows[0]["Chk_IsuploadEmpcode"].ToString() == "1";
                    chkupload_Manual_punch = dtdata.Rows[0]["Chk_upload_Manual_punch"].ToString() == "1";
                    chkOutSourcingFlag = dtdata.Rows[0]["Chk_uploadMobile_Att"].ToString() == "1";
                    activate_higher_db = (dtdata.Rows[0]["Chk_ActiveParallelDB"].ToString() == "1");
                    db_type = dtdata.Rows[0]["CBODatabasetype"].ToString();
                    serverport = dtdata.Rows[0]["txtportno"].ToString();
                    serverID = dtdata.Rows[0]["txtserverName"].ToString();
                    database = dtdata.Rows[0]["txtdatabasename"].ToString();
                    dbUser = dtdata.Rows[0]["txtusername"].ToString();
                    dbPassword = dtdata.Rows[0]["txtpwd"].ToString();

                    tablename = dtdata.Rows[0]["TxtTableName"].ToString();
                    empcode = dtdata.Rows[0]["txtempcode"].ToString();
                    chkempcode = (dtdata.Rows[0]["chktxtempcode"].ToString() == "1");
                    CboEmpcodetype = dtdata.Rows[0]["CboEmpcodetype"].ToString();
                    if (dtdata.Rows[0]["txtdigit"].ToString() == "")
                    {
                        dtdata.Rows[0]["txtdigit"] = "8";
                    }
                    digit = dtdata.Rows[0]["txtdigit"].ToString();
                    objlogdatetime = dtdata.Rows[0]["txtLogDateTime"].ToString();
                    chklogdatetime = dtdata.Rows[0]["chktxtLogDateTime"].ToString() == "False" || dtdata.Rows[0]["chktxtLogDateTime"].ToString() == "0" ? false : true;
                    objlogdatetimeformat = dtdata.Rows[0]["txtLogDateTimeformat"].ToString();
                    objlogdate = dtdata.Rows[0]["txtLogDate"].ToString();
                    chkobjlogdate = (dtdata.Rows[0]["chktxtLogDate"].ToString() == "1");
                    objlogdateformat = dtdata.Rows[0]["txtLogDateFormat"].ToString();
                    objlogtime = dtdata.Rows[0]["txtLogTime"].ToString();
                    chkobjlogtime = (dtdata.Rows[0]["chktxtLogTime"].ToString() == "1");
                    logtimeformate = dtdata.Rows[0]["txtLogTimeFormat"].ToString();
                    objdownloadtime = dtdata.Rows[0]["txtDownloadDateTime"].ToString();
                    if (dtdata.Rows[0]["chktxtDownloadDateTime"].ToString().Length > 0)
                    {
                        chkobjdownloadtime = (dtdata.Rows[0]["chktxtDownloadDateTime"].ToString() == "1");
                    }
                    downloadformat = dtdata.Rows[0]["DownloadDateTimeFormat"].ToString();
                    objdirection = dtdata.Rows[0]["txtDirection"].ToString();
                    if (dtdata.Rows[0]["chktxtDirection"].ToString().Length > 0)
                    {
                        chkobjdirection = (dtdata.Rows[0]["chktxtDirection"].ToString() == "1");
                    }
                    deviceSerialno = dtdata.Rows[0]["txtDeviceSerialNumber"].ToString();
                    if (dtdata.Rows[0]["chktxtDeviceSerialNumber"].ToString().Length > 0)
                    {
                        chkobjdeviceSerialno = (dtdata.Rows[0]["chktxtDeviceSerialNumber"].ToString() == "1");
                    }
                    objdeviceid = dtdata.Rows[0]["txtdeviceid"].ToString();
                    objdeviceip = dtdata.Rows[0]["txtDeviceipAddress"].ToString();
                    objdeviceip = dtdata.Rows[0]["txtDeviceipAddress"].ToString();
                    if (dtdata.Rows[0]["chktxtDeviceipAddress"].ToString().Length > 0)
                    {
                        chkobjdeviceip = (dtdata.Rows[0]["chktxtDeviceipAddress"].ToString() == "1");
                    }
                    chkobjdeviceid = (dtdata.Rows[0]["chktxtdeviceid"].ToString() == "1");
                }
            }
            catch (Exception ex)
            {
                try
                {

                    Database.ExecuteTextDataTable(constr, " Create Table Third_PartyApi (Chk_IsuploadEmpcode int,Chk_upload_Manual_punch int ,Chk_uploadMobile_Att int, Chk_ActiveParallelDB int  ,CBODatabasetype text,txtportno text,txtserverName text,txtdatabasename text,txtusername text,txtpwd text,TxtTableName Nvarchar(Max),txtempcode text,chktxtempcode int,CboEmpcodetype text,txtdigit text,txtLogDateTime text,chktxtLogDateTime int,txtLogDateTimeformat text,txtLogDate text,chktxtLogDate int,txtLogDateFormat text,txtLogTime text,chktxtLogTime int,txtLogTimeFormat text,txtDownloadDateTime text,chktxtDownloadDateTime int,DownloadDateTimeFormat text,txtDirection text,chktxtDirection int,txtin text,txtout text,txtDeviceSerialNumber text,chktxtDeviceSerialNumber int,txtdeviceid text,txtDeviceipAddress text,chktxtDeviceipAddress int,chktxtdeviceid int ,CboDataSendingFormat text )");
                }
                catch (Exception ex1) { }
                try
                {
                    // This ALTER declares cboJsonType with length 80, while the same statement in
                    // insert_DatainERPmanual_New uses 8. Whichever method runs first on a table
                    // lacking the column sets its width.
                    Database.ExecuteTextDataTable(constr, " Alter Table Third_PartyApi Add txtJsonArrayName Nvarchar(125), cboJsonType Nvarchar(80) , txtJsonArrayLength Nvarchar(8)");
                }
                catch (Exception ex2) { }
                try
                {
                    Database.ExecuteTextDataTable(constr, " Alter Table Third_PartyApi Add Lblvalue1 Nvarchar(2000), TxtValue1 Nvarchar(max) ");
                }
                catch (Exception ex3) { }
                try
                {

                    Database.ExecuteTextDataTable(constr, "Insert into Third_PartyApi(Chk_ActiveParallelDB) Values(0)");
                }
                catch (Exception ex4) { }
            }

            // ApiName must match exactly after trimming, so a difference in letter case selects
            // neither format. A null ApiName throws here, outside any catch.
            if (ApiName.Trim() == "greytHR")
            {
                // The timestamp uses a literal T, milliseconds and the local UTC offset from zzz,
                // written in a form like +05:30.
                var datetime = attlog.ToString("yyyy-MM-ddTHH:mm:ss.fffzzz");
                // Only the exact text In maps to 1. Anything else, including Out or null, maps to
                // 0.
                if (inputmode1 == "In")
                {
                    inputmode1 = "1";

                }
                else
                {
                    inputmode1 = "0";
                }
                // The card is replaced by Mst_employee.EmpCode when the raw card number matches a
                // row. Otherwise the card number itself is sent as the identifier.
                DataTable dted = Database.ExecuteTextDataTable(constr, "select EmpCode from Mst_employee WHere cardno='" + (cardno ?? "").Replace("'", "''") + "'");
                if(dted.Rows.Count > 0)
                    {
                        cardno = dted.Rows[0]["EmpCode"].ToString();
                    }
                else
                    {
                        cardno = cardno;
                    }
                // This single comma-separated record is both the swipes value and the exact text
                // that Sign signs, so it must not change after this point. Its fields, in order,
                // are the timestamp, the identifier, the fixed location text and the flag.
                var swipes_str = datetime + "," + cardno + ",Main Door," + inputmode1;

// The employee lookup above runs even when uploading is off. Only the send itself depends on
// Chk_ActiveParallelDB.
if (activate_higher_db)
                {
               // By position, TxtTableName becomes the base URL, txtdatabasename the PEM key, and
               // TxtValue1 the id parameter.
               uploadData_greytHR(tablename, db_type, serverport, serverID, database, dbPassword, DataSendingFormat, dbUser, APIValue, swipes_str, constr);
                }

            }
            else if (ApiName.Trim() == "ZingHr")
            {
                // This format uses a space instead of T and has no fraction or offset. The same
                // text is sent as both swipe time and receive time.
                var datetime = attlog.ToString("yyyy-MM-dd HH:mm:ss");
                if (inputmode1 == "In")
                {
                    inputmode1 = "1";
                }
                else
                {
                    inputmode1 = "0";
                }
                // Unlike the other paths, cardno goes to sReplicate1 as given, without int.Parse,
                // using the txtdigit count. A blank txtdigit was already replaced by 8, but a
                // non-numeric one makes int.Parse throw out of this method, since this part has no
                // catch.
                string paddedCardNo = Database.sReplicate1(cardno, int.Parse(digit));

                // uniqueId is the current local time as HHmmss, so two punches sent within the
                // same second share a value. inOutFlag and source both carry the 1/0 flag, while
                // terminalId and swipeLocation carry the device serial and IP.
                var swipes_str = "{\"swipes\":[{\"empIdentification\":\"" + paddedCardNo + "\",\"swipeDateTime\":\"" + datetime + "\",\"terminalId\":\"" + DeviceSerialno + "\",\"swipeReceiveDateTime\":\"" + datetime + "\",\"uniqueId\":\"" + System.DateTime.Now.ToString("HHmmss") + "\",\"swipeLocation\":\"" + deviceipAddress + "\",\"inOutFlag\":\"" + inputmode1 + "\",\"source\":\"" + inputmode1 + "\"}]}";

                if (activate_higher_db)
                {
                    // Here txtserverName and txtdatabasename become the Basic-auth user name and
                    // password for the token call, and CBODatabasetype becomes its HTTP verb.
                    uploadData_ZingHr(tablename, db_type, serverport, serverID, database, dbPassword, DataSendingFormat, dbUser, APIValue, swipes_str, constr);
                }

            }
        }

        /// <summary>
        /// Returns a Base64 RSA signature with SHA-1 over the UTF-8 bytes of data. keyString must
        /// be PEM text that getPrivateKey can turn into an RSA private key. Parse or cast failures
        /// throw to the caller.
        /// </summary>
        public static string Sign(string data, string keyString)
        {

            var privateKey = getPrivateKey(keyString);
            var signer = Org.BouncyCastle.Security.SignerUtilities.GetSigner("SHA1withRSA");
            signer.Init(true, privateKey);
            var bytes = System.Text.Encoding.UTF8.GetBytes(data);

            // The whole payload is fed in one block. GenerateSignature returns as many bytes as
            // the key modulus is long: a 2048-bit key gives 256 bytes, which Base64 turns into 344
            // characters.
            signer.BlockUpdate(bytes, 0, bytes.Length);
            return Convert.ToBase64String(signer.GenerateSignature());

        }

        /// <summary>
        /// Reads the first PEM object from the text and casts it to an RSA private key with CRT
        /// parameters. If the PEM yields another object type, such as a key pair or a public key,
        /// the cast throws InvalidCastException. If ReadObject returns null, the null passes the
        /// cast and is returned as is.
        /// </summary>
        private static Org.BouncyCastle.Crypto.Parameters.RsaPrivateCrtKeyParameters getPrivateKey(string keyString)
        {
            using (var reader = new System.IO.StringReader(keyString))
            {
                var pemReader = new Org.BouncyCastle.OpenSsl.PemReader(reader);
                var keyObject = pemReader.ReadObject();
                return (Org.BouncyCastle.Crypto.Parameters.RsaPrivateCrtKeyParameters)keyObject;
            }


        }
        /// <summary>
        /// Performs the same steps as uploadData_inapi with the same parameters, and returns the
        /// same kind of result. That is the response body on success or the exception message on
        /// failure, and both are logged.
        /// </summary>
        private static string uploadData_inapi_hrone(string URL, string MethodName, string AuthType, string UserName, string Password, string Content_Type, string DataSendingFormat, string api_key_type, string data, string sqlconstr)
        {
            if (URL.Contains("https"))
            {
                try
                {
                    System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls | System.Net.SecurityProtocolType.Tls11 | System.Net.SecurityProtocolType.Tls12;
                }
                catch (Exception) { }
            }


            if (AuthType.Trim() == "API Key" && api_key_type.Trim() == "Query Params")
            {
                data = data + "&" + UserName.ToString().Trim()
                                 + "=" + Password.Trim();
            }



            string returncval = "";

            try
            {

                if (DataSendingFormat != "Body")
                {
                    URL = URL + data;
                }
                var request = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(URL);
                request.Method = MethodName;
                request.ContentType = Content_Type;


                if (AuthType == "Basic Auth")
                {
                    string authHeader = Convert.ToBase64String(Encoding.GetEncoding("ISO-8859-1").GetBytes(UserName + ":" + Password));
                    request.Headers.Add("Authorization", "Basic " + authHeader);
                }
                if (AuthType == "Bearer token")
                {

                    request.Headers.Add("Authorization", "Bearer " + UserName);
                }
                if (AuthType.Trim() == "API Key" && api_key_type.Trim() == "Header")
                {
                    if (URL.Contains("hrone"))
                    {
                        data = "{\"dataTable\":[" + data + "]}";
                    }
                    request.Headers.Add(UserName, Password);
                    try
                    {
                        DataTable dtheader = Database.ExecuteTextDataTable(sqlconstr, "select Lblvalue1,TxtValue1 from Third_PartyApi");
                        if (dtheader.Rows[0]["Lblvalue1"].ToString().Length > 1 && dtheader.Rows[0]["TxtValue1"].ToString().Length > 1)
                        {
                            request.Headers.Add(dtheader.Rows[0]["Lblvalue1"].ToString(), dtheader.Rows[0]["TxtValue1"].ToString());
                        }
                    }
                    catch (Exception ex)
                    {
                        if (ex.Message.ToString() == "Column 'Txtkey1' does not belong to table .")
                        {
                            try
                            {
                                Database.ExecuteTextDataTable(sqlconstr, " Alter Table Third_PartyApi Add Lblvalue1 Nvarchar(2000), TxtValue1 Nvarchar(max) ");
                            }
                            catch (Exception ex3) { }
                        }
                    }
                }


                request.Timeout = 7 * 1000;
                if (DataSendingFormat == "Body")
                {
                    using (var streamWriter = new System.IO.StreamWriter(request.GetRequestStream()))
                    {
                        streamWriter.Write(data);
                    }
                }
                var httpResponse = (System.Net.HttpWebResponse)request.GetResponse();
                using (var streamReader = new System.IO.StreamReader(httpResponse.GetResponseStream()))
                {
                    var result = streamReader.ReadToEnd();
                    returncval = result;
                    insert_Error("Third Party API", result.ToString(), sqlconstr);
                }
            }
            catch (Exception error)
            {
                returncval = error.Message.ToString();
                insert_Error("Third Party API", returncval.ToString(), sqlconstr);


            }
            return returncval;

        }
        /// <summary>
        /// Sends data to a configured HTTP endpoint and returns the response body, or the exception
        /// message when anything fails. Either text is also written to Error_list. For formats
        /// other than Body, data is appended to the URL (the shown caller starts it with ?); for
        /// Body it is written as the request body. AuthType selects Basic Auth, Bearer token or API
        /// Key, and api_key_type chooses query-string or header placement for the key.
        /// </summary>
        private static string uploadData_inapi(string URL, string MethodName, string AuthType, string UserName, string Password, string Content_Type, string DataSendingFormat, string api_key_type, string data, string sqlconstr)
        {
            if (URL.Contains("https"))
            {
                try
                {
                    System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls | System.Net.SecurityProtocolType.Tls11 | System.Net.SecurityProtocolType.Tls12;
                }
                catch (Exception) { }
            }


            // For query-string API keys, &name=value is appended from UserName and Password. With
            // the Body format, this suffix lands at the end of the body text instead of the URL.
            if (AuthType.Trim() == "API Key" && api_key_type.Trim() == "Query Params")
            {
                data = data + "&" + UserName.ToString().Trim()
                                 + "=" + Password.Trim();
            }



            string returncval = "";

            try
            {

                if (DataSendingFormat != "Body")
                {
                    // The data is appended to the URL before the marker wrap below, so that wrap
                    // only changes what is written as a body.
                    URL = URL + data;
                }
                // WebRequest.Create throws for a URL that is not absolute. That exception is
                // logged through the catch and returned as the message.
                var request = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(URL);
                request.Method = MethodName;
                request.ContentType = Content_Type;


                // The Basic and Bearer comparisons are exact while the API Key checks trim, so a
                // stored auth type with trailing spaces only works for API Key mode.
                if (AuthType == "Basic Auth")
                {
                    // Credentials are joined as user:password, encoded as ISO-8859-1 and then
                    // Base64. For example, user a with password b gives YTpi.
                    string authHeader = Convert.ToBase64String(Encoding.GetEncoding("ISO-8859-1").GetBytes(UserName + ":" + Password));
                    request.Headers.Add("Authorization", "Basic " + authHeader);
                }
                if (AuthType == "Bearer token")
                {

                    // In Bearer mode the token text comes from UserName, and Password is not used.
                    request.Headers.Add("Authorization", "Bearer " + UserName);
                }
                if (AuthType.Trim() == "API Key" && api_key_type.Trim() == "Header")
                {
                    // When the URL contains the marker, the JSON object built by
                    // insert_DatainERPmanual_New is wrapped as the only element of a dataTable
                    // array, so {"a":"1"} becomes {"dataTable":[{"a":"1"}]}.
                    if (URL.Contains("hrone"))
                    {
                        data = "{\"dataTable\":[" + data + "]}";
                    }
                    // The key goes in a header named by UserName, with Password as its value.
                    // Headers.Add throws for restricted or invalid header names, and that ends the
                    // whole send in the outer catch.
                    request.Headers.Add(UserName, Password);
                    try
                    {
                        // An optional second header comes from the first Third_PartyApi row, added
                        // only when both label and value are longer than one character. An empty
                        // table makes Rows[0] throw, which the inner catch absorbs, so the request
                        // continues without that header.
                        DataTable dtheader = Database.ExecuteTextDataTable(sqlconstr, "select Lblvalue1,TxtValue1 from Third_PartyApi");
                        if (dtheader.Rows[0]["Lblvalue1"].ToString().Length > 1 && dtheader.Rows[0]["TxtValue1"].ToString().Length > 1)
                        {
                            request.Headers.Add(dtheader.Rows[0]["Lblvalue1"].ToString(), dtheader.Rows[0]["TxtValue1"].ToString());
                        }
                    }
                    catch (Exception ex)
                    {
                        // Only an exception whose message equals this exact literal triggers the
                        // attempt to add the two columns. Any other failure is ignored here.
                        if (ex.Message.ToString() == "Column 'Txtkey1' does not belong to table .")
                        {
                            try
                            {
                                Database.ExecuteTextDataTable(sqlconstr, " Alter Table Third_PartyApi Add Lblvalue1 Nvarchar(2000), TxtValue1 Nvarchar(max) ");
                            }
                            catch (Exception ex3) { }
                        }
                    }
                }


                // The 7-second timeout covers both getting the request stream and getting the
                // response. A timeout surfaces as a WebException in the catch.
                request.Timeout = 7 * 1000;
                // The body is written only for the Body format. In the other formats the request
                // carries no content, and data has already travelled in the URL.
                if (DataSendingFormat == "Body")
                {
                    using (var streamWriter = new System.IO.StreamWriter(request.GetRequestStream()))
                    {
                        streamWriter.Write(data);
                    }
                }
                // Non-success status codes throw WebException, so the catch returns the exception
                // message rather than the server's error body.
                var httpResponse = (System.Net.HttpWebResponse)request.GetResponse();
                using (var streamReader = new System.IO.StreamReader(httpResponse.GetResponseStream()))
                {
                    var result = streamReader.ReadToEnd();
                    returncval = result;
                    insert_Error("Third Party API", result.ToString(), sqlconstr);
                }
            }
            catch (Exception error)
            {
                returncval = error.Message.ToString();
                insert_Error("Third Party API", returncval.ToString(), sqlconstr);


            }
            return returncval;

        }

        /// <summary>
        /// Writes one row into Error_list with the current database time, serving as the log for
        /// successful results as well as failures. Error_Name loses every single quote, comma and
        /// slash before insertion, while Command_Name keeps its text with quotes doubled. If the
        /// insert fails, the method tries to create the table but does not write the message again,
        /// and any failure in that step is swallowed.
        /// </summary>
        public static void insert_Error(string Command_Name, string Error_Name, string connstr)
        {
            try
            {
                // Removing these characters changes logged payloads: a swipe record a,b,c is
                // stored as abc, and a path a/b is stored as ab.
                Error_Name = Error_Name.Replace("'", "");
                Error_Name = Error_Name.Replace(",", "");
                Error_Name = Error_Name.Replace("/", "");
                Database.ExecuteText(connstr, "insert into  Error_list(Command_Name,Error_Name,on_date) Values('" + (Command_Name ?? "").Replace("'", "''") + "','" + Error_Name + "',getdate())");
            }
            catch (Exception ex)
            {
                try
                {
                    Database.ExecuteText(connstr, "Create Table Error_list(id int Identity(1,1),Command_Name Nvarchar(255),Error_Name Nvarchar(max),on_date datetime )");
                }
                catch (Exception ex1) { }
            }
        }
    }
}
