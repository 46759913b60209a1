/*
 * Shows and edits one visitor punch in a customer database chosen by the query string: DbName
 * replaces the Initial Catalog of the main SqlConnFkWeb connection string, and RowId selects the
 * Tran_MachineRawPunch row. On first load the matching row, joined with its temperature reading,
 * supplies the temperature and a base64 image. Button1 stores the visitor's name, address, phone
 * and e-mail on that row, then redirects to a thank-you page.
 */
using System;
using System.Configuration;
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
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;

public partial class visitordata : System.Web.UI.Page
{
    private static void ExecuteSql(string connectionString, string sql, params SqlParameter[] parameters)
    {
        using (SqlConnection connection = new SqlConnection(connectionString))
        using (SqlCommand command = new SqlCommand(sql, connection))
        {
            command.Parameters.AddRange(parameters);
            connection.Open();
            command.ExecuteNonQuery();
        }
    }

    private static DataTable QuerySql(string connectionString, string sql, params SqlParameter[] parameters)
    {
        DataTable table = new DataTable();
        using (SqlConnection connection = new SqlConnection(connectionString))
        using (SqlCommand command = new SqlCommand(sql, connection))
        using (SqlDataAdapter adapter = new SqlDataAdapter(command))
        {
            command.Parameters.AddRange(parameters);
            adapter.Fill(table);
        }
        return table;
    }

    protected void Page_Load(object sender, EventArgs e)
    {


        if (!IsPostBack)
        {


            // Both query-string values are required; if either is missing, ToString is called on
            // null and throws.
            String rowid = Request.QueryString["RowId"].ToString();
            String dbname = Request.QueryString["DbName"].ToString();

            string masterConnstr = System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
            SqlConnectionStringBuilder connectionStringBuilder = new SqlConnectionStringBuilder(masterConnstr);

            string catalogName = connectionStringBuilder.InitialCatalog;

            // Setting InitialCatalog through the builder changes only the database name, keeping
            // the server and credentials of the main connection string.
            connectionStringBuilder.InitialCatalog = dbname;
            string constr = connectionStringBuilder.ConnectionString;



            // Fahrenheit comes from temp with the letter C removed, F = C*9/5+32, so "36.6C" gives
            // 36.6*9/5+32 = 97.88; only rows with temp longer than two characters and CardNo
            // '00000000' are returned.
            String sql = "select      a.Machineno as DeviceID, CardNo as 'Biometric ID',V_name as 'Name', v_Address as 'Address',V_Phoneno as 'Contact No', convert(char(10),PunchDatetime,103) as Punch_Date,convert(char(8),PunchDatetime,108) as Punch_Time,temp as Temp_In_Celsius,  (cast( REPLACE(temp, 'C','') as float  )*9)/5+32  as 'Temp_In_Fahrenheit',Tran_MachineRawPunchid,ImageData  from  Tran_MachineRawPunch a  inner join Temprature_data c on a.Tran_MachineRawPunchid=c.Tran_MachineRawPunch   and  len(temp)>2    and a.Tran_MachineRawPunchid=@RowId       and CardNo='00000000'  order by  PunchDatetime desc ";


            DataTable punchRows = QuerySql(constr, sql, new SqlParameter("@RowId", rowid));
            if (punchRows.Rows.Count > 0)
            {


                try
                {
                    Temp_In_Celsius.Text = punchRows.Rows[0]["Temp_In_Celsius"].ToString();
                    // The ImageData column's text goes straight after the data-URI prefix, so the
                    // column must hold base64 JPEG data for the image to show.
                    Image1.ImageUrl = "data:image/jpg;base64," + punchRows.Rows[0]["ImageData"].ToString();




                }
                catch (Exception ex)
                {
                }
            }

        }

    }



    protected void Button1_Click(object sender, EventArgs e)
    {
        String rowid = Request.QueryString["RowId"].ToString();
        String dbname = Request.QueryString["DbName"].ToString();

        string masterConnstr = System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
        SqlConnectionStringBuilder connectionStringBuilder = new SqlConnectionStringBuilder(masterConnstr);

        string catalogName = connectionStringBuilder.InitialCatalog;

        connectionStringBuilder.InitialCatalog = dbname;
        string constr = connectionStringBuilder.ConnectionString;

        try
        {
            // Adds the EMailid column on first use; when this ALTER throws, the empty catch
            // continues to the update.
            Database.ExecuteText(constr, "Alter table  Tran_machinerawpunch  Add  EMailid Nvarchar(255)");
        }
        catch (Exception ex
            )
        {

            }

            try {
        ExecuteSql(constr, "update Tran_machinerawpunch Set  EMailid=@EMailid, V_name=@V_name,v_Address=@v_Address  ,V_Phoneno=@V_Phoneno  where  Tran_MachineRawPunchid=@RowId", new SqlParameter("@EMailid", txtemail.Text.Trim()), new SqlParameter("@V_name", txtName.Text), new SqlParameter("@v_Address", txtaddress.Text.Trim()), new SqlParameter("@V_Phoneno", no.Text.Trim()), new SqlParameter("@RowId", rowid));
    }
     catch(Exception ex
            )
        {
            // Update errors are rethrown, so the redirect to RegThanks.html happens only after a
            // successful update.
            throw;
        }

        Response.Redirect("RegThanks.html");
    
    }
}
