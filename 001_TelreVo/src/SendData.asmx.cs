using System;
using System.Web;
using System.Web.Services;
using System.Data.SqlClient;
using System.Data;

[WebService(Namespace = "http://tempuri.org/")]
[WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
public class SendData : System.Web.Services.WebService
{

    public SendData()
    {
    }
     [WebMethod]
    public string SendDataonserver(string qry,string con)
    {
        try
        {
            Database.ExecuteText(con, qry);
        }
        catch (Exception ex)
        {
            throw;

        }
        return "Data Upload Successfully";
     }
    [WebMethod]
     public DataSet GetDataTable(string qry, string con)
     {
         DataSet dt = new DataSet();
         SqlConnection con1 = new SqlConnection(con);
         if (con1.State == ConnectionState.Open)
         {
             con1.Close();
         }
         con1.Open();
         try
         {
             SqlDataAdapter da = new SqlDataAdapter(qry, con1);
             da.Fill(dt, "ss");
         }
         finally
         {
             con1.Close();
         }
         return dt;
       
     }

    
}
