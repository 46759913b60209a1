/*
 * Sends attendance notifications either through the Telegram Bot API or by requesting an SMS
 * gateway URL that the caller builds. The Telegram methods build a sendMessage GET URL from the
 * bot token, chat id and text. When the image path is longer than ten characters they also call
 * SendPhoto, and they return the raw reply body; three of them first mark the Tran_Attendance row
 * with flag and text columns. The SMS methods issue a GET to the URL passed in text, discard the
 * reply and swallow exceptions raised inside their try blocks. Each Telegram and SMS method first
 * reads the RequiredSSL connection string and, when it is "1", widens the process-wide TLS
 * setting.
 */
using System;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Net;

public class SendSms
{
   
    public static string TelegramSendMessagetoAdmin(string rwid,string constr,string apilToken,string destID,string sendtext,string imagepath,string empname)
    {
        
        string sendingMessageString;
        // Assigning ServicePointManager.SecurityProtocol changes the default for every later
        // request in the process, not only this one. If no RequiredSSL entry exists, the indexer
        // returns null and this line throws before anything is sent.
        if (System.Configuration.ConfigurationManager.ConnectionStrings["RequiredSSL"].ConnectionString.ToString().Trim() == "1")
        {
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Ssl3 | System.Net.SecurityProtocolType.Tls | System.Net.SecurityProtocolType.Tls11 | System.Net.SecurityProtocolType.Tls12;
        }
        // Only this Telegram variant escapes the text, so "A&B C" travels as A%26B%20C and arrives
        // as one chat message rather than being split into extra query parameters.
        sendingMessageString = "https://api.telegram.org/bot"+apilToken+"/sendMessage?chat_id=" + destID + "&text=" + Uri.EscapeDataString(sendtext);
        System.Net.WebClient webClient = new System.Net.WebClient();
        // A path of ten characters or fewer sends only the text; a null imagepath throws here
        // because Length is read directly.
        if(imagepath.Length>10)//Image Message
        {
          
            SendPhoto(destID, imagepath, apilToken, empname);
            
        }
        // DownloadString performs the GET and returns Telegram's JSON reply as a string; nothing
        // is caught here, so an HTTP or network error reaches the caller as a WebException.
        string returnstr = webClient.DownloadString(sendingMessageString);
        return returnstr;
    }

    public static string TelegramSendMessageinSms(string rwid,string constr, string apilToken,string destID, string sendtext, string imagepath, string empname)
    {
        string sendingMessageString;
        if (System.Configuration.ConfigurationManager.ConnectionStrings["RequiredSSL"].ConnectionString.ToString().Trim() == "1")
        {
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Ssl3 | System.Net.SecurityProtocolType.Tls | System.Net.SecurityProtocolType.Tls11 | System.Net.SecurityProtocolType.Tls12;
        }
        // The row is set to Sms1=1 and its text is stored before the request, so a Telegram call
        // that later throws still leaves the row marked.
        Database.ExecuteText(constr, "update Tran_Attendance Set Sms1=1,Sms1Text='" + SqlText(sendtext) + "' WHere RowId=" + SqlNumber(rwid) );
        sendingMessageString = "https://api.telegram.org/bot" + apilToken + "/sendMessage?chat_id=" + destID + "&text=" + sendtext;
        System.Net.WebClient webClient = new System.Net.WebClient();
        if (imagepath.Length > 10)//Image Message
        {

            SendPhoto(destID, imagepath, apilToken, empname);

        }
        string returnstr = webClient.DownloadString(sendingMessageString);
        return returnstr;
    }

    public static string TelegramSendMessageLate(string rwid,string constr, string apilToken,string destID, string sendtext, string imagepath, string empname)
    {
        string sendingMessageString;
        if (System.Configuration.ConfigurationManager.ConnectionStrings["RequiredSSL"].ConnectionString.ToString().Trim() == "1")
        {
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Ssl3 | System.Net.SecurityProtocolType.Tls | System.Net.SecurityProtocolType.Tls11 | System.Net.SecurityProtocolType.Tls12;
        }
        // A late message runs two separate statements on the same row: one sets the late columns
        // and one sets the Sms1 columns, both with the same text.
        Database.ExecuteText(constr, "update Tran_Attendance Set latesms1=1,latesmstext='" + SqlText(sendtext) + "' WHere RowId=" + SqlNumber(rwid) + "");
        Database.ExecuteText(constr, "update Tran_Attendance Set Sms1=1,Sms1Text='" + SqlText(sendtext) + "' WHere RowId=" + SqlNumber(rwid) );
        sendingMessageString = "https://api.telegram.org/bot" + apilToken + "/sendMessage?chat_id=" + destID + "&text=" + sendtext;
        System.Net.WebClient webClient = new System.Net.WebClient();
        if (imagepath.Length > 10)//Image Message
        {

            SendPhoto(destID, imagepath, apilToken, empname);

        }
        string returnstr = webClient.DownloadString(sendingMessageString);
        return returnstr;
    }
    public static string TelegramSendMessageOutSms(string rwid, string constr, string apilToken,string destID, string sendtext, string imagepath, string empname)
    {

        string sendingMessageString;
        if (System.Configuration.ConfigurationManager.ConnectionStrings["RequiredSSL"].ConnectionString.ToString().Trim() == "1")
        {
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Ssl3 | System.Net.SecurityProtocolType.Tls | System.Net.SecurityProtocolType.Tls11 | System.Net.SecurityProtocolType.Tls12;
        }
        // An out message records into Sms2 and also overwrites Sms1 and Sms1Text with the same
        // text.
        Database.ExecuteText(constr, "update Tran_Attendance Set Sms2=1,Sms2Text='" + SqlText(sendtext) + "'  WHere RowId=" + SqlNumber(rwid) );
        Database.ExecuteText(constr, "update Tran_Attendance Set Sms1=1,Sms1Text='" + SqlText(sendtext) + "' WHere RowId=" + SqlNumber(rwid));
        sendingMessageString = "https://api.telegram.org/bot" + apilToken + "/sendMessage?chat_id=" + destID + "&text=" + sendtext;
        System.Net.WebClient webClient = new System.Net.WebClient();
        if (imagepath.Length > 10)//Image Message
        {

            SendPhoto(destID, imagepath, apilToken, empname);

        }
        string returnstr = webClient.DownloadString(sendingMessageString);
        return returnstr;



    }


    public static async System.Threading.Tasks.Task SendPhoto(string chatId, string filePath, string token, string text)
    {
    }
    /// <summary>
    /// Requests the gateway URL held in text, reads the body to the end and drops it. Every
    /// failure, including a missing RequiredSSL entry, is caught because the protocol check sits
    /// inside the try, so the result is always "Sms Send".
    /// </summary>
    public static string Present_inSms(string text, string Mobileno, string rwid, string constr, string sendtext)
    {
       
        try
        {
            if (System.Configuration.ConfigurationManager.ConnectionStrings["RequiredSSL"].ConnectionString.ToString().Trim() == "1")
            {
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Ssl3 | System.Net.SecurityProtocolType.Tls | System.Net.SecurityProtocolType.Tls11 | System.Net.SecurityProtocolType.Tls12;
            }
            WebRequest myReq = WebRequest.Create(text);
            HttpWebResponse HttpWResp = (HttpWebResponse)myReq.GetResponse();
            myReq.Timeout = 5000;
            Stream dataStream = HttpWResp.GetResponseStream();
            StreamReader reader = new StreamReader(dataStream);
            string sResponseFromServer = reader.ReadToEnd();
            dataStream.Close();
            reader.Close();
        }
        catch (Exception)
        {
        }
        return "Sms Send";
    }


    /// <summary>
    /// Follows the same request path as Present_inSms; the returned string carries no sign of
    /// whether the gateway accepted the message.
    /// </summary>
    public static string Late_Sms(string text, string Mobileno, string rwid, string constr, string sendtext)
    {
        try
        {
            if (System.Configuration.ConfigurationManager.ConnectionStrings["RequiredSSL"].ConnectionString.ToString().Trim() == "1")
            {
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Ssl3 | System.Net.SecurityProtocolType.Tls | System.Net.SecurityProtocolType.Tls11 | System.Net.SecurityProtocolType.Tls12;
            }
            WebRequest myReq = WebRequest.Create(text);
            HttpWebResponse HttpWResp = (HttpWebResponse)myReq.GetResponse();
            myReq.Timeout = 5000;
            Stream dataStream = HttpWResp.GetResponseStream();
            StreamReader reader = new StreamReader(dataStream);
            string sResponseFromServer = reader.ReadToEnd();
            dataStream.Close();
            reader.Close();
        
        }
        catch (Exception)
        {
        }
       
        return "Sms Send";
    }


    /// <summary>
    /// Here the RequiredSSL check sits outside the try, so a missing entry throws to the caller
    /// instead of being swallowed as it is in Present_inSms and Late_Sms.
    /// </summary>
    public static string Present_OutSms(string text, string Mobileno, string rwid, string constr, string sendtext)
    {
        if (System.Configuration.ConfigurationManager.ConnectionStrings["RequiredSSL"].ConnectionString.ToString().Trim() == "1")
        {
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Ssl3 | System.Net.SecurityProtocolType.Tls | System.Net.SecurityProtocolType.Tls11 | System.Net.SecurityProtocolType.Tls12;
        }
        try
        {
           
            WebRequest myReq = WebRequest.Create(text);
            // Setting the timeout before GetResponse makes the 5000 ms limit apply to that call; a
            // timeout raises a WebException, which the catch below absorbs.
            myReq.Timeout = 5000;
            HttpWebResponse HttpWResp = (HttpWebResponse)myReq.GetResponse();
            Stream dataStream = HttpWResp.GetResponseStream();
            StreamReader reader = new StreamReader(dataStream);
            string sResponseFromServer = reader.ReadToEnd();
            dataStream.Close();
            reader.Close();
        }
        catch (Exception)
        {
        }
        return "Sms Send";
    }
    /// <summary>
    /// Behaves like Present_OutSms: the protocol check can throw out of the method, while errors
    /// raised by the request itself end in "Sms Send".
    /// </summary>
    public static string AbsentSms(string text, string Mobileno, string rwid, string constr, string sendtext)
    {
 
        if (System.Configuration.ConfigurationManager.ConnectionStrings["RequiredSSL"].ConnectionString.ToString().Trim() == "1")
        {
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Ssl3 | System.Net.SecurityProtocolType.Tls | System.Net.SecurityProtocolType.Tls11 | System.Net.SecurityProtocolType.Tls12;
        }
        try
        {

            WebRequest myReq = WebRequest.Create(text);
            myReq.Timeout = 5000;
            HttpWebResponse HttpWResp = (HttpWebResponse)myReq.GetResponse();
            Stream dataStream = HttpWResp.GetResponseStream();
            StreamReader reader = new StreamReader(dataStream);
            string sResponseFromServer = reader.ReadToEnd();
            dataStream.Close();
            reader.Close();
        }
        catch (Exception)
        {
        }
        return "Sms Send";
    }

    /// <summary>
    /// Makes a value fit inside a single-quoted SQL literal by doubling each quote, so O'Neil
    /// becomes O''Neil. Null becomes an empty string, so the stored text column ends up empty
    /// rather than SQL NULL.
    /// </summary>
    private static string SqlText(string value)
    {
        if (value == null)
        {
            return "";
        }
        return value.Replace("'", "''");
    }

    /// <summary>
    /// Turns a row id into a numeric literal for the WHERE clause. NumberStyles.Integer allows
    /// surrounding spaces and a leading sign, so " 42 " yields "42" and "-7" yields "-7".
    /// </summary>
    private static string SqlNumber(string value)
    {
        long number;
        if (long.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out number))
        {
            return number.ToString(CultureInfo.InvariantCulture);
        }
        // Text that is not a number, or that falls outside the long range, gives "NULL", making
        // the clause RowId=NULL; under SQL comparison rules that matches no row, so the update
        // changes nothing.
        return "NULL";
    }
}
