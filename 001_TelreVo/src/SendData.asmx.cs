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
         DataSet ds = new DataSet();
         SqlConnection connection = new SqlConnection(con);
         if (connection.State == ConnectionState.Open)
         {
             connection.Close();
         }
         connection.Open();
         try
         {
             SqlDataAdapter da = new SqlDataAdapter(qry, connection);
             da.Fill(ds, "ss");
         }
         finally
         {
             connection.Close();
         }
         return ds;
       
     }

    
}
