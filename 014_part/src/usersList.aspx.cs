/*
 * Lists user accounts in a pageable Grid1 for a user who holds permission 51, with add, delete and
 * close buttons. Each first load also rewrites the Insert_Mst_User and Update_Mst_User stored
 * procedures, then sets the layout, loads captions from the language XML file, checks rights and
 * binds the grid. Binddata shows every user when the current user has a non-zero Parent_User_Id,
 * and only the current user's own row when that value is 0. Delete refuses the row whose key is 1.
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
using System.Data.SqlClient;


using System.Xml;
using System.Net.Sockets;
public partial class usersList : System.Web.UI.Page
{
    /// <summary>
    /// Checks for code 51 in the user's comma-separated per column. Only entries that end in a
    /// comma are compared, and when no user row matches, the page goes on loading.
    /// </summary>
    private void CheckRights()
    {
        string strsqlper = "Select * from  Mst_user Where  User_Id=" + Convert.ToInt32(Session["uid"].ToString().Trim());
        DataTable dtuser = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), strsqlper);

        if (dtuser.Rows.Count > 0)
        {
            string permissionNumber = "";
            Int32 requiredPermission = 51;
            bool permit = false;
            string percode = dtuser.Rows[0]["per"].ToString();
            for (int i = 0; i < percode.Length; i++)
            {
                if (percode[i].ToString() == ",")
                {
                    if (requiredPermission == Convert.ToInt32(permissionNumber))
                    {
                        permit = true;
                    }
                    permissionNumber = "";

                }
                else
                {
                    permissionNumber = permissionNumber + percode[i].ToString().Trim();
                }

            }

            if (!permit)
            {
                Response.Redirect("welcome.aspx");
                return;
            }

        }


    }
    protected void Page_Load(object sender, EventArgs e)
    {
        Response.Cache.SetCacheability(System.Web.HttpCacheability.NoCache);
        if (!IsPostBack)
        {
            if (Session["uid"] == null)
            {
                // Redirect ends the request, so updateDB and the later steps never run without a
                // uid.
                Response.Redirect("Default.aspx");
            }
            // This runs before the rights check, so any signed-in user who opens the page causes
            // the procedures to be altered on each first load.
            updateDB();
            if (Database.menutype == "H")
            {
                userlist12.Attributes.Add("class", "container-fluid");

            }
            else
            {
                userlist12.Attributes.Add("class", "container");
            }

            if (Session["language"] != null)
            {
                String language = Session["language"].ToString().Trim();
                XmlTextReader xmlreader = new XmlTextReader(Server.MapPath("~/App_Data/" + language + ".xml"));
                xmlreader.XmlResolver = null;
                DataSet ds = new DataSet();
                ds.ReadXml(xmlreader);
                xmlreader.Close();
                // The file must hold a usersList table with these caption columns, and Grid1 must
                // have five columns. The count test only covers a file with no tables.
                if (ds.Tables.Count > 0)
                {
                    txtListofUsers.Text = ds.Tables["usersList"].Rows[0]["txtListofUsers"].ToString();
                    Btnadd.Text = ds.Tables["usersList"].Rows[0]["cmdadd"].ToString();
                    BtnDel.Text = ds.Tables["usersList"].Rows[0]["cmddel"].ToString();
                    Button1.Text = ds.Tables["usersList"].Rows[0]["cmdclose"].ToString();
                    Grid1.Columns[0].HeaderText = ds.Tables["usersList"].Rows[0]["Grid1.Columns0"].ToString();
                    Grid1.Columns[1].HeaderText = ds.Tables["usersList"].Rows[0]["Grid1.Columns1"].ToString();
                    Grid1.Columns[2].HeaderText = ds.Tables["usersList"].Rows[0]["Grid1.Columns2"].ToString();
                    Grid1.Columns[3].HeaderText = ds.Tables["usersList"].Rows[0]["Grid1.Columns3"].ToString();
                    Grid1.Columns[4].HeaderText = ds.Tables["usersList"].Rows[0]["Grid1.Columns4"].ToString();
                }
            }
            CheckRights();

            Title = "Realtime-User list";
            if (Session["uid"] == null)
            {
                Response.Redirect("Default.aspx");
                return;
            }
            Binddata();
        }



    }
    protected void Grid1_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        // A GridView bound in code does not page by itself, so the new index is stored and the
        // data is bound again.
        Grid1.PageIndex = e.NewPageIndex;
   
        Binddata();
    }
    private void updateDB()
    {
        // Any failure here, such as a missing procedure or a database login without ALTER rights,
        // is caught and ignored, so the page still loads.
        try
        {
            Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "  Alter PROCEDURE[dbo].[Insert_Mst_User] @User_Login_Id Nvarchar(25), @User_Name Nvarchar(50),  @User_Password Nvarchar(25),       @Parent_User_Id int,       @User_Enabled bit,@email Nvarchar(50),      @Mobile Nvarchar(50),      @per Nvarchar(max),      @branchper Nvarchar(max),      @companyper Nvarchar(max),   @STATUS SMALLINT OUTPUT AS SET NOCOUNT ON DECLARE @ErrorNo INT Begin try         SELECT @STATUS = 0 BEGIN TRAN btrn IF 0<(SELECT COUNT(*) FROM[Mst_User] WHERE[User_Login_Id] = @User_Login_Id )  BEGIN  SELECT @STATUS =1   SET NOCOUNT OFF COMMIT TRAN btrn RETURN END ELSE BEGIN INSERT INTO[Mst_User] ([User_Login_Id],[User_Name],[User_Password],[Parent_User_Id],[User_Enabled],[email],[Mobile],[per],[branch_per], Company_per) VALUES (@User_Login_Id, @User_Name, @User_Password, @Parent_User_Id, @User_Enabled, @email, @Mobile, @per, @branchper, @companyper) END COMMIT TRAN btrn SET NOCOUNT OFF RETURN End try      BEGIN CATCH ErrorHandler:      SET NOCOUNT OFF SELECT @STATUS =9      ROLLBACK TRAN btrn RETURN END CATCH ");
            Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "  ALter  PROCEDURE [dbo].[Update_Mst_User]       @User_Login_Id Nvarchar(25),       @User_Name Nvarchar(50),      @User_Password Nvarchar(25),      @Parent_User_Id int,       @User_Enabled bit,       @email Nvarchar(50),        @Mobile Nvarchar(50),       @On_Date smalldatetime,       @User_Id int,       @per Nvarchar(max),      @branch_per Nvarchar(max),    @company_per Nvarchar(max),     @STATUS SMALLINT OUTPUT        AS       SET NOCOUNT ON      DECLARE @ErrorNo INT      Begin try        SELECT @STATUS=0      BEGIN TRAN btrnupdt       IF 0<(SELECT COUNT(*) FROM  [Mst_User] WHERE  [User_Id] <> @User_Id And [User_Login_Id] = @User_Login_Id )           BEGIN       SELECT @STATUS =1       SET NOCOUNT OFF       COMMIT TRAN btrnupdt       RETURN      END          ELSE       BEGIN       UPDATE  [Mst_User]        SET [User_Login_Id]=@User_Login_Id,[User_Name]=@User_Name,[User_Password]=@User_Password,[Parent_User_Id]=@Parent_User_Id,[User_Enabled]=@User_Enabled,[email]=@email,[Mobile]=@Mobile,[On_Date]=@On_Date,[per]=@per ,branch_per=@branch_per ,Company_per=@company_per    WHERE [User_Id] = @User_Id       END      COMMIT TRAN btrnupdt      RETURN          End try      BEGIN CATCH      ErrorHandler:       SET NOCOUNT OFF      SELECT @STATUS =9      ROLLBACK TRAN btrnupdt      RETURN       END CATCH");
        }
       catch (Exception ex) { }
    }
    public void Binddata()
    {
        // This needs a Mst_User row for the session uid; with none, dt.Rows[0] below throws.
        string sql = "SELECT Parent_User_Id  FROM dbo.Mst_User  where [User_Id]=" + Convert.ToInt32(Session["uid"]);
        DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), sql);
        // Only the exact value Chiness selects the Chinese empty-grid text. Every other language,
        // or none, gets the English text.
        if (Convert.ToString(Session["language"]) == "Chiness")
        {
            Grid1.EmptyDataText = "无数据";
        }
        else
        {
            Grid1.EmptyDataText = "There is no record";
        }

        // Parent_User_Id sets the scope: a non-zero value lists all users, and 0 lists only the
        // current user's row. For example, uid 7 with parent 0 sees one row, its own.
        if((dt.Rows[0]["Parent_User_Id"].ToString() != "0"))
        {
            DataTable users = TelreVo.BusinessObject.SelectMst_UserAll();

            // When SelectMst_UserAll returns no rows, the grid is not rebound and keeps whatever
            // it showed before.
            if (users.Rows.Count > 0)
            {
                Grid1.DataSource = users;
                Grid1.DataBind();
            }

        }
        else
        {
            // Rows are ordered by login id, but this query only returns rows whose User_Id equals
            // the session uid.
            DataTable users = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "SELECT [User_Id],[User_Login_Id],[User_Name],[User_Password],[User_Enabled],[email],[Mobile],[per]" +
            "    FROM dbo.Mst_User where User_Id=" + Convert.ToInt32(Session["uid"].ToString()) + " Order by [User_Login_Id]");
            Grid1.DataSource = users;
            Grid1.DataBind();
        }

    }
    protected void BtnDel_Click(object sender, EventArgs e)
    {


        foreach (GridViewRow gvRow in Grid1.Rows)
        {
            CheckBox chkSelect = (CheckBox)gvRow.FindControl("cbRows");

            if (chkSelect.Checked)
            {

                 int id = Convert.ToInt32(Grid1.DataKeys[gvRow.RowIndex].Value);

                 // The check runs row by row while deleting. Checked rows above the one keyed 1
                 // are already deleted, checked rows after it are left alone, and the return skips
                 // Binddata.
                 if (id == 1)
                 {
                     string script = "<script> alert('Message: This Record Can not be delete')</script>";

                     // This Page overload does not add script tags itself, which is why the string
                     // includes them.
                     this.Page.RegisterStartupScript("vv", script.ToString());

                     return;

                 }
      
                int n = TelreVo.BusinessObject.DeleteMst_User(id);
                if (n != 0)
                {
                }

            }

        }
            // Rebinding once after all deletes drops the removed rows from the grid.
            Binddata();
      


    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        Response.Redirect("Welcome.aspx");
  
    }
    protected void Btnadd_Click(object sender, EventArgs e)
    {
        Response.Redirect("User.aspx?RowId=0");
    }
}
