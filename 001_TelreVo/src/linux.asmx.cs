/*
 * Serves an ASMX web method that reads one device's raw punches in a date range from SQL Server
 * and returns them as DataTable XML. The connection string is built from two configured values,
 * the inputs are quote-escaped by SqlEscape and spliced into the query, and the result is
 * serialized.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Services;

[WebService(Namespace = "http://tempuri.org/")]
[WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]

public class linux : System.Web.Services.WebService
{



    public linux()
    {

    }

    [WebMethod]
    public string GetAttendance(string fromDate, string toDate, string Deviceno)
    {
        string xmlstr = "";
        string connStrXML = "SERVER =" + System.Configuration.ConfigurationManager.ConnectionStrings["DbServer"].ConnectionString + ";DATABASE=appwebuser; User ID =sa; Pwd =" + System.Configuration.ConfigurationManager.ConnectionStrings["DbPassword"].ConnectionString + ";";
        
        DataTable dt = new DataTable();
        // Both dates are parsed as dd/mm/yyyy (style 103), and the upper bound is toDate plus one
        // day, so every punch during toDate itself is included.
        dt = Database.ExecuteTextDataTable(connStrXML, "select cardno,convert(char(10),Punchdatetime,103) as punchdate,convert(char(5),Punchdatetime,108) as PunchTime ,Machineno from tran_machinerawpunch  Where punchdatetime >= convert(datetime,'" + SqlEscape(fromDate) + "',103) and punchdatetime < dateadd(day,1,convert(datetime,'" + SqlEscape(toDate) + "',103))   and machineno='" + SqlEscape(Deviceno) + "' Order by  punchdatetime ,cardno");
        // This name becomes the XML element wrapping each row.
        dt.TableName = "punch";
        using (TextWriter writer = new StringWriter())
        {
            dt.WriteXml(writer);
            xmlstr = writer.ToString();
        }
        return xmlstr;
    }

    private static string SqlEscape(string value)
    {
        // Doubling quotes keeps a value like O'Brien inside one SQL literal; null passes through
        // unchanged.
        return value == null ? null : value.Replace("'", "''");
    }




}
