/*
 * Sends attendance notices either through the Telegram bot API or by calling a ready-made SMS
 * gateway URL, and flags the matching Tran_Attendance row, found by RowId, with a sent flag and
 * the text. The Telegram methods return the API's response body and let send errors reach the
 * caller, while the gateway methods swallow errors and always return "Sms Send". Every method that
 * marks a row writes the flag before sending, so the row is marked even when delivery fails. Every
 * value put into SQL goes through SqlText first.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Mail;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using Newtonsoft.Json;

#region SendSms Module

public class SendSms
{
    /// <summary>
    /// Makes a value usable inside a single-quoted SQL literal by doubling its quotes, so O'Neil
    /// becomes O''Neil; null becomes an empty string rather than throwing.
    /// </summary>
    private static string SqlText(string value)
    {
        return (value ?? "").Replace("'", "''");
    }

    /// <summary>
    /// Sends the text to an admin chat without marking any attendance row. The text is escaped
    /// into the URL.
    /// </summary>
    public static string TelegramSendMessagetoAdmin(string rwid, string constr, string apilToken, string destID, string sendtext, string imagepath,string empname)
    {
        // SecurityProtocol is process-wide, so switching to TLS 1.2 here also affects every later
        // request in the process, not just this one.
        if (sendtext.Contains("https"))
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;

        var sendurl = "https://api.telegram.org/bot" + apilToken + "/sendMessage?chat_id=" + destID + "&text=" + Uri.EscapeDataString(sendtext);

        WebClient client = new WebClient();
        // The photo upload is started but not awaited, so it runs alongside the text message and
        // its outcome is not seen here; a null imagepath throws before anything is sent.
        if (imagepath.Length > 10)
        {
            SendPhoto(destID, imagepath, apilToken, empname);
        }
        // DownloadString returns the Telegram JSON reply as text and throws a WebException on a
        // network or HTTP error, which reaches the caller.
        return client.DownloadString(sendurl);
    }

    public static string TelegramSendMessageinSms(string rwid, string constr, string apilToken, string destID, string sendtext, string imagepath, string empname)
    {
        if (sendtext.Contains("https"))
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;

        // The row is flagged before the message goes out, so a failed send still leaves Sms1 set.
        Database.ExecuteText(constr, "update Tran_Attendance Set Sms1=1,Sms1Text='" + SqlText(sendtext) + "' WHere RowId='" + SqlText(rwid) + "'");
        var sendurl = "https://api.telegram.org/bot" + apilToken + "/sendMessage?chat_id=" + destID + "&text=" + Uri.EscapeDataString(sendtext);
        WebClient client = new WebClient();
        if (imagepath.Length > 10)
        {
            SendPhoto(destID, imagepath, apilToken, empname);
        }
        return client.DownloadString(sendurl);
    }

    public static string TelegramSendMessageLate(string rwid, string constr, string apilToken, string destID, string sendtext, string imagepath, string empname)
    {
        // Unlike the methods above, TLS 1.2 here depends on the Database.RequiredSSL setting, not
        // on whether the text contains "https".
        if (Database.RequiredSSL == 1)
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;

        // A late notice sets both the late flag and the general Sms1 flag, using two separate
        // statements on the same row.
        Database.ExecuteText(constr, "update Tran_Attendance Set latesms1=1,latesmstext='" + SqlText(sendtext) + "' WHere RowId='" + SqlText(rwid) + "'");
        Database.ExecuteText(constr, "update Tran_Attendance Set Sms1=1,Sms1Text='" + SqlText(sendtext) + "' WHere RowId='" + SqlText(rwid) + "'");
        var sendurl = "https://api.telegram.org/bot" + apilToken + "/sendMessage?chat_id=" + destID + "&text=" + Uri.EscapeDataString(sendtext);
        WebClient client = new WebClient();
        if (imagepath.Length > 10)
        {
            SendPhoto(destID, imagepath, apilToken, empname);
        }
        return client.DownloadString(sendurl);
    }

    public static string TelegramSendMessageOutSms(string rwid, string constr, string apilToken, string destID, string sendtext, string imagepath, string empname)
    {
        if (Database.RequiredSSL == 1)
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;

        // An out notice sets Sms2 and also Sms1, so Sms1 alone does not tell an in notice from an
        // out notice.
        Database.ExecuteText(constr, "update Tran_Attendance Set Sms2=1,Sms2Text='" + SqlText(sendtext) + "'  WHere RowId='" + SqlText(rwid) + "'");
        Database.ExecuteText(constr, "update Tran_Attendance Set Sms1=1,Sms1Text='" + SqlText(sendtext) + "' WHere RowId='" + SqlText(rwid) + "'");
        var sendurl = "https://api.telegram.org/bot" + apilToken + "/sendMessage?chat_id=" + destID + "&text=" + Uri.EscapeDataString(sendtext);
        WebClient client = new WebClient();
        if (imagepath.Length > 10)
        {
            SendPhoto(destID, imagepath, apilToken, empname);
        }
        return client.DownloadString(sendurl);
    }


    public static  void SendPhotoold(string chatId, string filePath, string token, string text)
    {
        try
        {
            if (Database.RequiredSSL == 1)
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;

            var url = string.Format("https://api.telegram.org/bot{0}/sendPhoto", token);

            var fileName = filePath.Split('\\').Last();
            using (var form = new MultipartFormDataContent())
            {
                // you could add some parameters like this
                form.Add(new StringContent(chatId.ToString(), Encoding.UTF8), "chat_id");
               
                using (var stream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                {
                    form.Add(new StreamContent(stream), "photo", fileName);
                    using (var client = new HttpClient())
                    {
                        client.PostAsync(url, form);
                    }
                }
            }
        }
        catch (Exception ex)
        {

        }
    }

    /// <summary>
    /// Uploads the file at filePath as a photo in a multipart form with chat_id; a missing file, a
    /// network error or an HTTP failure is swallowed.
    /// </summary>
    public static async Task SendPhoto(string chatId, string filePath, string token, string text)
    {
        try
        {
            if (Database.RequiredSSL == 1)
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;

            var url = string.Format("https://api.telegram.org/bot{0}/sendPhoto", token);

            // The upload name is the text after the last backslash, so "C:\img\a.jpg" gives
            // "a.jpg", while a path with only forward slashes is sent whole.
            var fileName = filePath.Split('\\').Last();
            using (var form = new MultipartFormDataContent())
            {
                // you could add some parameters like this
                form.Add(new StringContent(chatId.ToString(), Encoding.UTF8), "chat_id");

                using (var stream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                {
                    form.Add(new StreamContent(stream), "photo", fileName);
                    using (var client = new HttpClient())
                    {
                        await client.PostAsync(url, form);
                    }
                }
            }
        }
        catch (Exception ex)
        {

        }
    }




    /// <summary>
    /// Here text is the full gateway URL, message already included, and it is requested as is;
    /// Mobileno plays no part in the request.
    /// </summary>
    public static string Present_inSms(string text, string Mobileno, string rwid, string constr, string sendtext)
    {
        try
        {
            if (text.Contains("https"))
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;

            // The flag is written before the gateway call, so a gateway that fails or times out
            // still leaves Sms1 set.
            Database.ExecuteText(constr, "update Tran_Attendance Set Sms1=1,Sms1Text='" + SqlText(sendtext) + "' WHere RowId='" + SqlText(rwid) + "'");
            WebRequest request = WebRequest.Create(text);
            // A gateway that does not answer within 5 seconds throws, which lands in the catch
            // below.
            request.Timeout = 5000;
            HttpWebResponse rsp = (HttpWebResponse)request.GetResponse();
            Stream data = rsp.GetResponseStream();
            StreamReader reader = new StreamReader(data);
            string responseText = reader.ReadToEnd();
            data.Close();
            reader.Close();
        }
        catch (Exception ex)
        {
            // Any failure, whether in the first update or in the request, leads to the same update
            // being tried once more, and an error on that second try is ignored.
            try
            {
                Database.ExecuteText(constr, "update Tran_Attendance Set Sms1=1,Sms1Text='" + SqlText(sendtext.ToString()) + "' WHere RowId='" + SqlText(rwid) + "'");
            }
            catch (Exception)
            {
            }
        }
        // The same string comes back on success and on failure, so callers cannot use it to tell
        // whether the SMS went out.
        return "Sms Send";
    }

    public static string Late_Sms(string text, string Mobileno, string rwid, string constr, string sendtext)
    {
        try
        {
            if (text.Contains("https"))
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;

            Database.ExecuteText(constr, "update Tran_Attendance Set latesms1=1,latesmstext='" + SqlText(sendtext) + "' WHere RowId='" + SqlText(rwid) + "'");
            Database.ExecuteText(constr, "update Tran_Attendance Set Sms1=1,Sms1Text='" + SqlText(sendtext) + "' WHere RowId='" + SqlText(rwid) + "'");

            WebRequest request = WebRequest.Create(text);
            request.Timeout = 5000;
            HttpWebResponse rsp = (HttpWebResponse)request.GetResponse();
            Stream data = rsp.GetResponseStream();
            StreamReader reader = new StreamReader(data);
            string responseText = reader.ReadToEnd();
            data.Close();
            reader.Close();
        }
        catch (Exception ex)
        {
            try
            {
                // Only the late flag is written again on failure; Sms1 is not retried here.
                Database.ExecuteText(constr, "update Tran_Attendance Set latesms1=1,latesmstext='" + SqlText(sendtext.ToString()) + "' WHere RowId='" + SqlText(rwid) + "'");
            }
            catch (Exception)
            {
            }
        }
        return "Sms Send";
    }

    public static string Present_OutSms(string text, string Mobileno,string rwid,string constr, string sendtext)
    {
        try
        {
            if (text.Contains("https"))
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;

            Database.ExecuteText(constr, "update Tran_Attendance Set Sms2=1,Sms2Text='" + SqlText(sendtext) + "'  WHere RowId='" + SqlText(rwid) + "'"); 
            Database.ExecuteText(constr, "update Tran_Attendance Set Sms1=1,Sms1Text='" + SqlText(sendtext) + "' WHere RowId='" + SqlText(rwid) + "'"); 
            WebRequest request = WebRequest.Create(text);
            request.Timeout = 5000;
            HttpWebResponse rsp = (HttpWebResponse)request.GetResponse();
            Stream data = rsp.GetResponseStream();
            StreamReader reader = new StreamReader(data);
            string responseText = reader.ReadToEnd();
            data.Close();
            reader.Close();
        }
        catch (Exception ex)
        {
            try
            {
                // On failure only Sms2 is written again, not Sms1.
                Database.ExecuteText(constr, "update Tran_Attendance Set Sms2=1,Sms2Text='" + SqlText(sendtext) + "'  WHere RowId='" + SqlText(rwid) + "'"); 
            }
            catch (Exception)
            {
            }
        }
        return "Sms Send";
    }

    public static string AbsentSms(string text, string Mobileno,string rwid,string constr,string sendtext)
    {
        try
        {
            if (text.Contains("https"))
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;

            // An absent notice sets Sms3 and also Sms1, the same two-flag pattern as the late and
            // out notices.
            Database.ExecuteText(constr, "update Tran_Attendance Set Sms3=1,Sms3Text='" + SqlText(sendtext) + "' WHere RowId='" + SqlText(rwid) + "'");
            Database.ExecuteText(constr, "update Tran_Attendance Set Sms1=1,Sms1Text='" + SqlText(sendtext) + "' WHere RowId='" + SqlText(rwid) + "'");
            WebRequest request = WebRequest.Create(text);
            request.Timeout = 5000;
            HttpWebResponse rsp = (HttpWebResponse)request.GetResponse();
            Stream data = rsp.GetResponseStream();
            StreamReader reader = new StreamReader(data);
            string responseText = reader.ReadToEnd();
            data.Close();
            reader.Close();
        }
        catch (Exception ex)
        {
            try
            {
                // As in the other gateway methods, only the notice-specific flag, here Sms3, is
                // written again after a failure.
                Database.ExecuteText(constr, "update Tran_Attendance Set Sms3=1,Sms3Text='" + SqlText(sendtext) + "' WHere RowId='" + SqlText(rwid) + "'");
            }
            catch (Exception)
            {
            }
        }
        return "Sms Send";
    }
}
#endregion
