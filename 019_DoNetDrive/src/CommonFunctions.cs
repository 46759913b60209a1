using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Net.Http;
using System.Security.Cryptography;
using FirebaseAdmin.Messaging;
using FirebaseAdmin;
using Google.Apis.Auth.OAuth2;
using Microsoft.VisualBasic.CompilerServices;

#region COMMON FUNCTIONS MODULE

/// <summary>
/// Static helpers for images, number and date formatting, input checks and push notifications; most
/// of them catch their own errors and return an empty, null or false result instead of throwing.
/// </summary>
public class CommonFunctions
{
    /// <summary>
    /// Takes a base64 image and returns a 40x40 JPEG as base64, stretched without keeping the
    /// aspect ratio. Returns an empty string on bad base64 or undecodable image data.
    /// </summary>
    public static string resizeimage(string baseimage)
    {
        string finalimage = "";
        try
        {
            var decoded = Convert.FromBase64String(baseimage);
            byte[] bytes =decoded;
            Image image;
            using (MemoryStream ms = new MemoryStream(bytes))
            using (Image loImage = Image.FromStream(ms))
            {
                image = new Bitmap(loImage);
            }
            // A fixed 40x40 output, so a 400x200 source is squashed to 40x40 rather than scaled to
            // 40x20.
            var  _imageHeight = 40;
            var  _imageWidth = 40;
            Bitmap outputimage = new Bitmap(_imageWidth, _imageHeight);
            using (Graphics graphics = Graphics.FromImage(outputimage))
            {
                graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;

                graphics.DrawImage(image, 0, 0, _imageWidth, _imageHeight);

            }
            // From here on, image refers to the resized bitmap, so the save below writes the 40x40
            // copy.
            image = outputimage;
            using (MemoryStream ms = new MemoryStream())
            {
                image.Save(ms, System.Drawing.Imaging.ImageFormat.Jpeg);
                var jpegBytes=ms.ToArray();
                var s = Convert.ToBase64String(jpegBytes); 
                finalimage=s;
            }
        }
        catch (Exception ex)
        {

        }
        return finalimage;
    }

    /// <summary>
    /// Sends one push message to a single device token. Nothing is sent when the token or the
    /// message is 5 characters or shorter, and every failure is swallowed, so callers cannot tell
    /// whether it was delivered.
    /// </summary>
    public async System.Threading.Tasks.Task SendNotificationFromFirebaseCloud(string message, string deviceId,string title,int type,string imageurl)
    {
        if (deviceId.Length > 5 && message.Length > 5)
        {
            try
            {
                // imageurl is cleared before it is checked, so the resize branch and the ImageUrl
                // message below are never reached.
                imageurl = "";
                try
                {
                    if (imageurl.Length > 0)
                    {
                        imageurl = resizeimage(imageurl);
                    }
                }
                catch (Exception ex)
                {
                }
                var currdir = System.IO.Directory.GetCurrentDirectory();
                currdir += "//lorlerio2021-de5bc32355fc.json";
                try
                {
                    // The Firebase app is a process-wide default, created only on first use; later
                    // calls reuse it, and any error from creating it is ignored here.
                    if (FirebaseApp.DefaultInstance == null)
                    {
                        FirebaseApp.Create(new AppOptions()
                        {
                            Credential = GoogleCredential.FromFile(currdir),
                        });
                    }
                }
                catch (Exception ex)
                {
                }
                // This registration token comes from the client FCM SDKs.
                var registrationToken = deviceId;
                Message notifications;
                // A message carries ImageUrl only when the image string is longer than one
                // character; otherwise it is a plain title and body.
                if (imageurl.Length > 1)
                {
                    // See documentation on defining a message payload.
                    notifications = new Message()
                    {
                        Token = registrationToken,
                        Notification = new Notification()
                        {
                            Title = title,
                            Body = message,
                            ImageUrl=imageurl
                        }
                    };
                }
                else
                {
                    notifications = new Message()
                    {
                        Token = registrationToken,
                        Notification = new Notification()
                        {
                            Title = title,
                            Body = message
                        }
                    };
                }
                // Send a message to the device corresponding to the provided
                // registration token.
                string response = await FirebaseMessaging.DefaultInstance.SendAsync(notifications);
                var finalresult = response;
                    }
            catch (Exception ex)
            {
            }
        }
    }
    /// <summary>
    /// Push to the newer mobile app, sent the same way.
    /// </summary>
    public System.Threading.Tasks.Task SendNotificationFromFirebaseCloud_NewMobileapp(string message, string deviceId, string title, int type, string imageurl)
    {
        return SendNotificationFromFirebaseCloud(message, deviceId, title, type, imageurl);
    }
    /// <summary>
    /// Scales a base64 image to fit inside lnWidth x lnHeight, keeping the aspect ratio, and
    /// returns a PNG as base64. Returns null when decoding fails.
    /// </summary>
    public static string CreateThumbnail(string lcFilename, int lnWidth, int lnHeight)
    {
        System.Drawing.Bitmap bmpOut = null;
        try
        {

            System.Drawing.Bitmap loBMP = null;

            var bitmapData = Convert.FromBase64String(lcFilename);
            var streamBitmap = new MemoryStream(bitmapData);
            streamBitmap.Position = 0;
            using (var loImage = System.Drawing.Image.FromStream(streamBitmap))
            {
                loBMP = new Bitmap(loImage);
            }
            streamBitmap.Close();
            streamBitmap = null;
            bitmapData = null;
            System.Drawing.Bitmap bmp = loBMP;

            System.Drawing.Imaging.ImageFormat loFormat = bmp.RawFormat;

            decimal lnRatio;
            int lnNewWidth = 0;
            int lnNewHeight = 0;
            //*** If the image is smaller than a thumbnail just return it
            if (bmp.Width < lnWidth && bmp.Height < lnHeight)
            {
                var ms = new MemoryStream();
                bmp.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                var originalPng = ms.ToArray();
                return Convert.ToBase64String(originalPng);
            }
            // The longer side sets the ratio. For example, an 800x600 image with a 200x200 box
            // gives a ratio of 0.25 and an output of 200x150; the short side is truncated, not
            // rounded.
            if (bmp.Width > bmp.Height)
            {
                lnRatio = (decimal)lnWidth / bmp.Width;
                lnNewWidth = lnWidth;
                decimal lnTemp = bmp.Height * lnRatio;
                lnNewHeight = (int)lnTemp;
            }
            else
            {
                lnRatio = (decimal)lnHeight / bmp.Height;
                lnNewHeight = lnHeight;
                decimal lnTemp = bmp.Width * lnRatio;
                lnNewWidth = (int)lnTemp;
            }
           bmpOut = new Bitmap(lnNewWidth, lnNewHeight);


            // ***** This code creates cleaner (though bigger) thumbnails and properly
            // ***** and handles GIF files better by generating a white background for
            // ***** transparent images (as opposed to black)
            Graphics g = Graphics.FromImage(bmpOut);
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            // Fills with white first so transparent pixels come out white in the PNG rather than
            // black.
            g.FillRectangle(Brushes.White, 0, 0, lnNewWidth, lnNewHeight);
            g.DrawImage(bmp, 0, 0, lnNewWidth, lnNewHeight);
            bmp.Dispose();
        }
        catch
        {
            return null;
        }
        var thumbnailStream = new MemoryStream();
        bmpOut.Save(thumbnailStream, System.Drawing.Imaging.ImageFormat.Png);
        var thumbnailPng = thumbnailStream.ToArray();
        return Convert.ToBase64String(thumbnailPng);
    }

    /// <summary>
    /// Returns true when str contains any of [ ] ' ! @ % #. The ref modifier is there but str is
    /// never changed.
    /// </summary>
    public static bool CheckSpecialCharacters(ref string str)
    {
        bool blnSplCharExists = false;
        int intI = 0;
        string[] spchars = { "[", "]", "'", "!", "@", "%", "#" };
        string[] array = spchars;
        for (intI = 0; intI <= array.Length - 1; intI++)
        {
            if (str.Contains(array[intI]))
            {
                return true;
            }
        }

        return blnSplCharExists;
    }

    /// <summary>
    /// Formats minutes as hours:mm. For example, 125 gives "2:05" and 7 gives "00:07". Only values
    /// under 60 get the 00 hour prefix, so the hour is not zero-padded once it is 1 or more.
    /// </summary>
    public static string ConvertMinuteToProperFormat(int minute)
    {
        if (minute >= 60)
        {
            return $"{minute / 60}:{VBClass.Format1((minute - ((minute / 60) * 60)).ToString(), 2)}";
        }

        if (minute < 10)
        {
            return $"00:0{minute}";
        }

        return $"00:{minute}";
    }

    public static string ConvertNumberInWords(double num)
    {
        return "";
    }

    public static string cWord3(decimal Num)
    {
        return "";
    }

    public static string cWordG3(decimal Num)
    {
        return "";
    }

    /// <summary>
    /// Returns a number from min up to max, with max excluded. When max equals min, Random.Next
    /// returns min; when max is below min, Random.Next throws.
    /// </summary>
#if !NETFRAMEWORK // RandomNumberGenerator.GetInt32 is not in .NET Framework; the site does not call this
    public static int GetRandomNumber(int min, int max)
    {
        int functionReturnValue = 0;
        int rndNumber = max > min ? RandomNumberGenerator.GetInt32(min, max) : new Random().Next(min, max);
        functionReturnValue = Convert.ToInt32(Math.Round(new decimal(rndNumber)));
        return functionReturnValue;
    }
#endif

    public static bool IsValidEMailAddress(string emailAddress)
    {
        bool functionReturnValue = false;
        // Needs at least one dot in the domain part, so "user@localhost" fails. The \w class also
        // accepts Unicode letters and digits.
        functionReturnValue = Regex.IsMatch(emailAddress, @"^([\w-]+\.)*?[\w-]+@[\w-]+\.([\w-]+\.)*?[\w]+$");
        return functionReturnValue;
    }

    public static string NumToWord(decimal Num)
    {
        return "";
    }

    /// <summary>
    /// Left-pads VarInt with zeros to StringLength characters. For example, (7, 3) gives "007". A
    /// value that is already long enough comes back unchanged, and the minus sign of a negative
    /// value counts toward the length.
    /// </summary>
    public static string PrefixZero(int VarInt, int StringLength)
    {
        string functionReturnValue = null;

        int iLen = 0;
        int intCounter = 0;
        string varString = null;
        string sReturn = null;
        if (VarInt.ToString().Length >= StringLength)
        {
            sReturn = Conversions.ToString(VarInt);
            return sReturn;
        }

        iLen = StringLength - VarInt.ToString().Length;
        for (intCounter = 0; intCounter < iLen; intCounter++)
        {
            varString = "0" + varString;
        }

        sReturn = varString + VarInt;
        functionReturnValue = sReturn;
        return functionReturnValue;
    }

    /// <summary>
    /// Pads varString in place. A string that already reaches StringLength is left as it is.
    /// </summary>
    public static void PrefixZeroInString(ref string varString, int StringLength)
    {
        int iLen = 0;
        int intCounter = 0;
        if (varString.Length >= StringLength)
        {
            return;
        }

        iLen = StringLength - varString.Length;
        for (intCounter = 0; intCounter < iLen; intCounter++)
        {
            varString = "0" + varString;
        }
    }

    /// <summary>
    /// Removes only leading spaces, not tabs. An empty string or one made only of spaces returns
    /// "".
    /// </summary>
    public static string RemoveStringPrecedingBlanks(string inString)
    {
        int i = 0;
        string functionReturnValue = "";
        for (i = 0; i < inString.Length; i++)
        {
            if ((VBClass.Mid(inString, i + 1, 1) ?? "") != (" " ?? ""))
            {
                return inString.Remove(0, i);
            }
        }

        return functionReturnValue;
    }

    /// <summary>
    /// Removes the characters \ / : * &gt; &lt; | and ", which are among those Windows does not
    /// allow in file names.
    /// </summary>
    public static void RemoveSybolicChareters(ref string str)
    {
        str = str.Replace("\\", "");
        str = str.Replace("/", "");
        str = str.Replace(":", "");
        str = str.Replace("*", "");
        str = str.Replace(">", "");
        str = str.Replace("<", "");
        str = str.Replace("|", "");
        str = str.Replace("\"", "");

    }

    public static string retWord(decimal Num)
    {
        return "";
    }

    /// <summary>
    /// Repeats str intD times. Zero or a negative count gives "".
    /// </summary>
    public static string strReplicate(string str, int intD)
    {
        int i = 0;
        string functionReturnValue = "";
        int intCountSpace = intD;
        for (i = 1; i <= intCountSpace; i++)
        {
            functionReturnValue += str;
        }

        return functionReturnValue;
    }

    public static bool ThumbnailCallback()
    {
        return false;
    }

    /// <summary>
    /// True when VB conversion rules can turn strValue into an Int32, so strings like "12.6" pass
    /// because they round, while out-of-range values fail.
    /// </summary>
    public static bool ValidateInteger(object strValue)
    {
        int n = 0;
        bool functionReturnValue = false;
        Exception objException = default;
        try
        {
            n = Conversions.ToInteger(strValue);
        }
        catch (Exception ex)
        {
            objException = ex;
            ProjectData.SetProjectError(objException);
            functionReturnValue = false;
            ProjectData.ClearProjectError();
            return functionReturnValue;
        }

        return true;


    }

    public static bool ValidateNumeric(object strValue)
    {
        decimal n = 0m;
        bool functionReturnValue = false;
        Exception objException = default;
        try
        {
            n = Conversions.ToDecimal(strValue);
        }
        catch (Exception ex)
        {
            objException = ex;
            ProjectData.SetProjectError(objException);
            functionReturnValue = false;
            ProjectData.ClearProjectError();
            return functionReturnValue;
        }

        return true;
    }

    /// <summary>
    /// Uses VB date parsing, so any value that the current culture reads as a date or time passes,
    /// not just a time of day.
    /// </summary>
    public static bool ValidateTime(object strValue)
    {
        DateTime n = default;
        bool functionReturnValue = false;
        Exception objException = default;
        try
        {
            n = Conversions.ToDate(strValue);
        }
        catch (Exception ex)
        {
            objException = ex;
            ProjectData.SetProjectError(objException);
            functionReturnValue = false;
            ProjectData.ClearProjectError();
            return functionReturnValue;
        }

        return true;

    }

    /// <summary>
    /// Builds yyyy-MM-dd, with THH:mm:ss appended when IncludeTime is set. DateTime.MinValue (year
    /// 1) is written as year 1900, while its month and day stay 01-01.
    /// </summary>
    public string ConverDateToString(DateTime varDate, bool IncludeTime)
    {
        string varString = null;
        if (varDate.Year == 1)
        {
            varString = "1900";
        }
        else
        {
            varString = Conversions.ToString(varDate.Year);
        }

        if (Conversions.ToString(varDate.Month).Length == 1)
        {
            varString = varString + "-0" + Conversions.ToString(varDate.Month);
        }
        else
        {
            varString = varString + "-" + Conversions.ToString(varDate.Month);
        }

        if (Conversions.ToString(varDate.Day).Length == 1)
        {
            varString = varString + "-0" + Conversions.ToString(varDate.Day);
        }
        else
        {
            varString = varString + "-" + Conversions.ToString(varDate.Day);
        }

        if (!IncludeTime)
        {
            return varString;
        }

        varString = varString + "T";
        if (Conversions.ToString(varDate.Hour).Length == 1)
        {
            varString = varString + "0" + Conversions.ToString(varDate.Hour);
        }
        else
        {
            varString = varString + Conversions.ToString(varDate.Hour);
        }

        varString = varString + ":";
        if (Conversions.ToString(varDate.Minute).Length == 1)
        {
            varString = varString + "0" + Conversions.ToString(varDate.Minute);
        }
        else
        {
            varString = varString + Conversions.ToString(varDate.Minute);
        }

        varString = varString + ":";
        if (Conversions.ToString(varDate.Second).Length == 1)
        {
            varString = varString + "0" + Conversions.ToString(varDate.Second);
        }
        else
        {
            varString = varString + Conversions.ToString(varDate.Second);
        }

        return varString;
    }

    /// <summary>
    /// Returns a three-letter English month abbreviation for 1 to 12, and "" for any other index.
    /// </summary>
    public string GetMonthName(int MonthIndex)
    {
        string strMonthName = "";

        switch (MonthIndex)
        {
            case 1:
                {
                    strMonthName = "Jan";
                    break;
                }

            case 2:
                {
                    strMonthName = "Feb";
                    break;
                }

            case 3:
                {
                    strMonthName = "Mar";
                    break;
                }

            case 4:
                {
                    strMonthName = "Apr";
                    break;
                }

            case 5:
                {
                    strMonthName = "May";
                    break;
                }

            case 6:
                {
                    strMonthName = "Jun";
                    break;
                }

            case 7:
                {
                    strMonthName = "Jul";
                    break;
                }

            case 8:
                {
                    strMonthName = "Aug";
                    break;
                }

            case 9:
                {
                    strMonthName = "Sep";
                    break;
                }

            case 10:
                {
                    strMonthName = "Oct";
                    break;
                }

            case 11:
                {
                    strMonthName = "Nov";
                    break;
                }

            case 12:
                {
                    strMonthName = "Dec";
                    break;
                }
        }

        return strMonthName;
    }


    /// <summary>
    /// Reads "h.m" as hours and minutes. For example, "9.5" gives "09:50" because the fraction is
    /// padded on the right. Input with no dot throws IndexOutOfRangeException.
    /// </summary>
    public static string FmtTime(string str)
    {
        string[] strTime = str.Split('.');
        return strTime[0].PadLeft(2, '0') + ":" + strTime[1].PadRight(2, '0');
    }

    /// <summary>
    /// Total minutes from "h.m". For example, "2.30" gives 150, but "2.5" gives 125, unlike FmtTime
    /// which reads it as 50. Input without a dot throws.
    /// </summary>
    public static long GetTotMin(string str)
    {
        string[] strTime = str.Split('.');
        return long.Parse(strTime[0].ToString()) * 60 + long.Parse(strTime[1].ToString());
    }

    public static string HourMinute(string intime, string outtime)
    {
        System.DateTime start = System.DateTime.Parse(intime);
        System.DateTime end = System.DateTime.Parse(outtime);
        // An out time earlier than the in time is taken as the next day. For example, in 22:00 and
        // out 02:00 gives "04:00".
        if (start > end)
        {
            end = end.AddHours(24);
        }
        System.TimeSpan ts = new TimeSpan();
        ts = end - start;
        // Uses ts.Hours, so any span of 24 hours or more loses its whole days.
        var formatted = ts.Hours.ToString("00") + ":" + ts.Minutes.ToString("00");
        return formatted.ToString();
    }
}

#endregion
