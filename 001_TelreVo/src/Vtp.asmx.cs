/*
 * Answers IMEI lookups over a SOAP web service. VTPIMEICheck trims the number, has CountImeiRows
 * count matching VtpData rows, and returns a one-element array holding "1" if any match or "0" if
 * none. Each call opens its own connection.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.Script.Services;



using System.Web.Services;
using System.Data;
using System.Data.SqlClient;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Net.Mail;


[WebService(Namespace = "http://tempuri.org/")]
[WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
public class Vtp : System.Web.Services.WebService
{
    public Vtp()
    {

    }
    [WebMethod]
    public string[] VTPIMEICheck(string IMEINo)
    {
        string[] Res = new string[1];
        // Server and password come from two config connection-string entries; a missing entry
        // throws here, before the try block.
        string con = "SERVER =" + System.Configuration.ConfigurationManager.ConnectionStrings["DbServer"].ConnectionString + ";Database=selmeliowebuser;uid=sa;pwd=" + System.Configuration.ConfigurationManager.ConnectionStrings["DbPassword"].ConnectionString + ";MultipleActiveResultSets=True;";
        try
        {
            int rowCount = CountImeiRows(con, IMEINo.Trim());
            if (rowCount > 0)
            {
                Res[0] = "1";
            }
            else
            {
                Res[0] = "0";
            }

        }
        catch (Exception ex)
        {
            // On any failure the same lookup runs once more; a second failure leaves the method.
            int rowCount = CountImeiRows(con, IMEINo.Trim());
            if (rowCount > 0)
            {
                Res[0] = "1";
            }
            else
            {
                Res[0] = "0";
            }
        }

        return Res;
    }

    /// <summary>
    /// Fills a DataTable with every matching row and returns the row count. The IMEI is sent as a
    /// parameter, not spliced into the SQL text.
    /// </summary>
    private static int CountImeiRows(string con, string imei)
    {
        using (SqlConnection connection = new SqlConnection(con))
        using (SqlCommand command = new SqlCommand("select * from  VtpData Where  imei=@imei", connection))
        {
            command.Parameters.AddWithValue("@imei", imei);
            DataTable table = new DataTable();
            using (SqlDataAdapter adapter = new SqlDataAdapter(command))
            {
                adapter.Fill(table);
            }
            return table.Rows.Count;
        }
    }

}
