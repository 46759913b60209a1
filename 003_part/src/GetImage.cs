/*
 * Streams the ImageData bytes of one Tran_ManualPunch_loc row into the response, choosing the row
 * by the id query string and using the connection string stored in session under "con".
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using System.Data.Sql; 
using System.Data.SqlClient;

public partial class GetImage : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
        string   PKID = Request.QueryString["id"];

           // A missing session value, a missing id or an id that is not an integer throws, and the
           // outer catch returns an empty response.
           string connectionString = System.Web.HttpContext.Current.Session["con"].ToString(); 
            string query = "  select * from Tran_ManualPunch_loc   where ID= @ID";

           SqlConnection connection = new SqlConnection(connectionString);
           SqlCommand command = new SqlCommand(query, connection);
            
            // Add Parameters to Command Parameters collection          
            command.Parameters.Add("@ID", SqlDbType.Int).Value = Int32.Parse(PKID);

            connection.Open();
            
           SqlDataReader dr = command.ExecuteReader();
            if (dr.Read())
            {
           try { 
               // The cast fails when the column holds DBNull, and this catch ignores it, so
               // nothing is written.
               byte[] bytes = (byte[])dr["ImageData"];
                Response.BinaryWrite(bytes);
            }catch(Exception ex) 
           {
           
           }
           }
            connection.Close();
           
        }
        catch (Exception ex)
        {
           
        }
    }
}
