/*
 * Lists employees for the leave screen, restricted to the branches in the session, after checking
 * that the user may open it. On first load, Page_Load sets the layout and button captions. It then
 * sends users without a session uid to Default.aspx and tries to add a ProfilePic column to
 * Mst_employee. Finally it binds the grid and checks rights. Binddata fills Grid1 and GridView1
 * from one query and is rerun after deletions. The remaining buttons only redirect.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Drawing;
using System.Drawing.Imaging;
using TelreVo;
using System.Data.OleDb;
using System.Net.Mail;
using System.Net.NetworkInformation;
using System.Xml;
using System.Timers;
using System.Web.Profile;

public partial class AdvanceList : System.Web.UI.Page
{
  
    protected void Page_Load(object sender, EventArgs e)
    {
       
        // Responses are marked no-cache on every request, postbacks included, so the browser shows
        // fresh data instead of a stored copy.
        Response.Cache.SetCacheability(HttpCacheability.NoCache);
        if (!IsPostBack)
    {
     

            if (Database.menutype == "H")
            {
                Leaveemployeelist.Attributes.Add("class", "container-fluid");
            }
            else
            {
                Leaveemployeelist.Attributes.Add("class", "container");
            }
            if (Session["language"] != null)
            {
                string language = Session["language"].ToString().Trim();
                // The language name picks the file, so for "English" it reads
                // ~/App_Data/English.xml. The file must hold a LeaveEmployeeList table for the
                // captions below.
                XmlTextReader reader = new XmlTextReader(Server.MapPath("~/App_Data/" + language + ".xml"));
                DataSet ds = new DataSet();
                ds.ReadXml(reader);
                reader.Close();
                if (ds.Tables.Count!=0)
                {
                    this.BtnAdd.Text = ds.Tables["LeaveEmployeeList"].Rows[0]["cmdAdd"].ToString();
                    this.Button1.Text = ds.Tables["LeaveEmployeeList"].Rows[0]["cmdclose"].ToString();

                }
            }
        Title="Realtime-Employee List For Leave";
        // The check sits after the layout and captions are set, so those run even for a visitor
        // who is then redirected.
        if (Session["uid"]==null)
        {
        Response.Redirect("Default.aspx"); return;
        }
         try
        {
         // Any exception from this ALTER is swallowed, for example when the column already exists,
         // so the page load always continues.
         Database.ExecuteText(HttpContext.Current.Session["con"].ToString(),"Alter TAble Mst_employee Add ProfilePic Image ");
        }
           catch(Exception ExceptionObject)
         {
              
         }
        Binddata();
        CheckRights();
    }
   
    }
  
    void CheckRights()
    {
     // With no matching user row the method returns without redirecting.
     DataTable dt=   Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(),"Select * from  Mst_user Where  User_Id="+Session["uid"].ToString().Trim());
     if (dt.Rows.Count>0)
     {
     //Open PRoles and Responsibility
     string menuId="";
     // Right 28 is the one this page requires.
     int rightId=28;
     bool  found =false;
     String per=dt.Rows[0]["per"].ToString();
     // A piece is compared only when a comma follows it, so the list must end with a comma for its
     // last entry to count.
     for(int i=0;i<per.Length;i++)
     {
         object j=per[i];
         if(j.ToString()==",")
         {
            // Digits are collected into menuId until a comma, so "3,28," matches on the second piece.
            if(rightId==Convert.ToInt32(menuId))
            {
                found=true;
            }
            menuId="";
         }
         else
         {
         menuId=menuId+j.ToString().Trim();    
         }
     }
     if(!(found))
     {
     // A user without right 28 is sent to the welcome page.
     Response.Redirect("welcome.aspx");
     }
     }
    }
    public void Binddata()
    {
        string Branchper="";
        if(Session["Branch_per"]!=null)
        {
         // Branch_per is put straight into the IN list, so it must be a comma-separated list of
         // branch ids such as "1,4".
         Branchper=Session["Branch_per"].ToString();
         if(Branchper.Length==0)
         {
             // An empty Branch_per becomes "0", which keeps "in()" from being empty SQL.
             Branchper="0";
         }
        }
        else
        {
            // With no Branch_per in session "0" is used for this query and stored for the next
            // request.
            Branchper="0";
            Session["Branch_per"]="0";
        }
        // Style 103 formats DateofJoin as dd/mm/yyyy. The Persian step below depends on that
        // layout.
        string SQL ="SELECT [EmpId],[EmpName],[Cardno],[EmpCode],[Dept_Name],[Desig_Name],convert(char(10),[DateofJoin],103) as [DateofJoin],d.Branch_Name as Branch" +
        "  FROM dbo.mst_employee a,dbo.[mst_DEpartment] b, dbo.[mst_designation] c,dbo.mst_branch d" +
        "   where a.[DeptId]=b.[DeptId] and a.branchId=d.branchId and a.DesigId=c.DesigId and a.branchId in("+Branchper+")  Order by Branch_NAme,Empcode";
        DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), SQL);
        if (dt.Rows.Count > 0)
        {
            Grid1.DataSource = dt;
            Grid1.DataBind();
            GridView1.DataSource = dt;
            GridView1.DataBind();
            // Compares the session value's string contents with "Persian".
            if ("Persian".Equals(Session["language"]))
                {
                    for (int i = 0; i <= Grid1.Rows.Count - 1; i++)
                    {
                        string strOldDate = Grid1.Rows[i].Cells[6].Text;
                        DateTime joinDate;
                        // Swapping the day and month pieces turns "25/12/2020" into "12/25/2020",
                        // which DateTime.Parse then reads under the current culture. The result
                        // goes to Database.getPersianDate, and its returned text replaces the
                        // cell.
                        joinDate = DateTime.Parse(strOldDate.Substring(3,2) + "/" + strOldDate.Substring(0,2) + "/" + strOldDate.Substring(6,4));
                        strOldDate = Database.getPersianDate(joinDate);
                        Grid1.Rows[i].Cells[6].Text = strOldDate;
                    }
                }
          
        }
        else
        {
        dt = null;
        // Binding null clears any rows Grid1 showed before. GridView1 is not rebound here.
        Grid1.DataSource = dt;
        Grid1.DataBind();
        Grid1.EmptyDataText = "There is no record";
        }
    }
   
    protected void BtnAdd_Click(object sender, EventArgs e)
    {
      Response.Redirect("welcome.aspx");
    }
    protected void BtnDel_Click(object sender, EventArgs e)
    {
        // The grid rows come back from view state on postback, so these checkboxes are the ones
        // the user saw. Each checked row is deleted by its DataKeys value.
        foreach (GridViewRow row in Grid1.Rows)
        {
            if (((CheckBox)row.FindControl("cbRows")).Checked)
            {
                Int32 i = TelreVo.BusinessObject.Deletemst_employee(Convert.ToInt32(Grid1.DataKeys[row.RowIndex].Value));
                if (i != 0)
                {
                }
            }
        }
        // Rebinding after the deletes drops the removed employees from both grids.
        Binddata();
    }
    protected void BtnImportFromExcel_Click(object sender, EventArgs e)
    {
        Response.Redirect("UploadTemplate.aspx");
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        Response.Redirect("Welcome.aspx");
    }
    protected void Grid1_SelectedIndexChanged(object sender, EventArgs e)
    {

    }
    protected void Grid1_DataBound(object sender, EventArgs e)
    {

    }
}
