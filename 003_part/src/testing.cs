/*
 * Maintenance page for the main database named by SqlConnFkWeb. Btnget and btnset run whatever SQL
 * is typed in TextBox1, as a query bound to GridView1 or as a command. Button1 runs updatedb, a
 * fixed sequence of table creations, column additions and default-value updates. Most statements
 * sit in their own try block, so one that fails because its table or column already exists does
 * not stop the ones after it, which lets the sequence be run again.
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


public partial class testing : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {

    }
    protected void Btnget_Click(object sender, EventArgs e)
    {
        // Request.IsLocal is true only for requests made from the server itself; any other caller
        // returns before SQL runs.
        if (!Request.IsLocal) return;
        DataTable dt = Database.ExecuteTextDataTable(System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString, TextBox1.Text);
        GridView1.DataSource = dt;
        GridView1.DataBind();

    }
    protected void btnset_Click(object sender, EventArgs e)
    {
        if (!Request.IsLocal) return;
        Database.ExecuteText(System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString, TextBox1.Text);
    }

    /// <summary>
    /// Sets Database._WF_APPLICATION first, because every statement below reads its connection
    /// string from there.
    /// </summary>
    private void updatedb()
    {
        Database._WF_APPLICATION = System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
        Database._WF_APPLICATION = System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;

        try
        {
            // Fills missing partner passwords with the partner id followed by the first four
            // characters of Email, e.g. PartnerId 42 and Email "abcd@host" give "42abcd"; this
            // statement handles NULL pwd and the next handles empty strings.
            Database.ExecuteText(Database._WF_APPLICATION, "update  PelviTixSupportList  set  pwd= cast(PartnerId as Nvarchar) +left(Email,4) where  PartnerId =PartnerId and   pwd is null ");
        }
        catch (Exception ex)
        {
        }
        try
        {
            Database.ExecuteText(Database._WF_APPLICATION, "update  PelviTixSupportList  set  pwd= cast(PartnerId as Nvarchar) +left(Email,4) where  PartnerId =PartnerId and   pwd='' ");
        }
        catch (Exception ex)
        {
        }
        
        try
        {
            Database.ExecuteText(Database._WF_APPLICATION, "ALter table  user_info      Add Partnerid Nvarchar(50) ");
        }
        catch (Exception ex)
        {

        }


        try
        {
            // The update shares a try block with the ALTER, so it runs only when that ALTER
            // completes; if the ALTER throws, the update is skipped and existing passwords are
            // kept.
            Database.ExecuteText(Database._WF_APPLICATION,"ALter table   PelviTixSupportList Add Pwd Nvarchar(50) ");
            Database.ExecuteText(Database._WF_APPLICATION, "update PelviTixSupportList  set Pwd = '<DEFAULT_PARTNER_PASSWORD>'");

        }
        catch (Exception ex)
        {
           
        }



        try
        {

           

            // Creates Mst_user with an identity UserId; if the CREATE throws, the catch moves on
            // to the next step.
            Database.ExecuteText(Database._WF_APPLICATION, "CREATE TABLE [dbo].[Mst_user]([UserId] [bigint] IDENTITY(1,1) NOT NULL,[UserName] [varchar](80) NULL,[User_pwd] [varchar](80) NULL,[On_Date] [datetime] NULL) ON [PRIMARY]");
        }
        catch (Exception ex)
        {
        }

        try
        {

            Database.ExecuteText(Database._WF_APPLICATION, "Alter Table Mst_user Add UserName nvarchar(100), User_pwd nvarchar(100)");
          
        }
        catch (Exception ex)
        {
        }

        // Unlike the steps around it, this check and insert have no try block, so an error here
        // ends updatedb and skips every remaining step; a default admin row is inserted only when
        // Mst_user has no rows.
        if(Database.ExecuteTextDataTable(Database._WF_APPLICATION, "select * from  Mst_user").Rows.Count <= 0) 

        {
            Database.ExecuteText(Database._WF_APPLICATION,"insert into Mst_user(UserName,User_pwd) values('admin','admin@123')");
        }
        

        try
        {
            
            Database.ExecuteTextDataTable(Database._WF_APPLICATION, "Alter Table  user_info Add SQLconstr Nvarchar(3000)");
        }
        catch (Exception ex)
        {
        }

        try
        {
            Database.ExecuteTextDataTable(Database._WF_APPLICATION, " ALter table  User_info Add VisitorAccess Int ");
        }
        catch (Exception ex)
        {
        }

        try
        {
            Database.ExecuteText(Database._WF_APPLICATION,"alter table  user_info add users int");
        }
        catch (Exception ex)
        {
        }


        try
        {
            Database.ExecuteTextDataTable(Database._WF_APPLICATION, "Alter Table  user_info Add SQLconstr Nvarchar(3000)");
        }
        catch (Exception ex)
        {
        }


        try
        {
            // paymentmode 0 here, and users 500 and freesub_month 12 below, are written to all
            // rows only when the ALTER before each completes; if that ALTER throws, its default
            // update is skipped.
            Database.ExecuteTextDataTable(Database._WF_APPLICATION, "Alter table   user_info Add  paymentmode int");
            Database.ExecuteTextDataTable(Database._WF_APPLICATION, "update user_info set   paymentmode=0");



        }
        catch (Exception ex)
        {
        }

        try
        {
            Database.ExecuteTextDataTable(Database._WF_APPLICATION, "Alter table   user_info Add  users  int");
            Database.ExecuteTextDataTable(Database._WF_APPLICATION, "update user_info set   users=500");



        }
        catch (Exception ex)
        {
        }

        try
        {
            Database.ExecuteTextDataTable(Database._WF_APPLICATION, "Alter table   user_info Add  freesub_month  int");
            Database.ExecuteTextDataTable(Database._WF_APPLICATION, "update user_info set   freesub_month=12");



        }
        catch (Exception ex)
        {
        }



        try
        {
            Database.ExecuteTextDataTable(Database._WF_APPLICATION, "create table colors(colorcode varchar(500),Menutype varchar(30))");
        }
        catch (Exception ex)
        {
        }

        try
        {
            Database.ExecuteTextDataTable(Database._WF_APPLICATION, "Alter  table  machinedetails Add   cpu_srno varchar(50)");

          
        }
        catch (Exception ex)
        {
        }

        try
        {
            Database.ExecuteTextDataTable(Database._WF_APPLICATION, "Alter  table  User_info Add DomainName varchar(250)");


        }
        catch (Exception ex)
        {
        }


        try
        {
            Database.ExecuteTextDataTable(Database._WF_APPLICATION, "Alter  table  User_info Add freesub_month int");


        }
        catch (Exception ex)
        {
        }

        try
        {
            Database.ExecuteTextDataTable(Database._WF_APPLICATION, "Alter  table  User_info Add users int");


        }
        catch (Exception ex)
        {
        }
        try
        {
            // Adds eight varchar(250) colour columns to colors in a single statement.
            Database.ExecuteText(Database._WF_APPLICATION, "Alter table  colors Add color_tpe varchar(250), color_te  varchar(250),color_tae varchar(250), color_tle  varchar(250),color_icon_tpe varchar(250),color_icon_te varchar(250),color_icon_tae varchar(250), color_icon_tle varchar(250)");
        }
        catch (Exception ex)
        {
        }

    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        updatedb(); 
    }
}
