/*
 * Lists the branches the signed-in user may see, lets them open a new-branch form, and deletes
 * checked branches that no machine record refers to. On first load Page_Load sets the container
 * style and fills captions from the session language's XML file. It then sends visitors without
 * Session["uid"] to the login page; otherwise it binds the grid and afterwards checks for
 * permission 2. Every query uses the connection string held in Session["con"], and Binddata limits
 * the rows to the branch ids in Session["Branch_per"]. After a delete pass the grid is rebound so
 * removed branches disappear.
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
using System.Xml;
using System.Data.SqlClient;
using Zaltezo._7;

public partial class BranchList : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Disables caching so a back step in the browser requests the page again and reruns the
        // session checks instead of showing a stored copy.
        Response.Cache.SetCacheability(HttpCacheability.NoCache);

        if (!IsPostBack)
        {
            if (Database.menutype == "H")
            {
                this.branchlist.Attributes.Add("class", "container-fluid");
            }
            else
            {
                this.branchlist.Attributes.Add("class", "container");
            }
            if (Session["language"] != null)
            {
                string language = Session["language"].ToString().Trim();
                // The file name is the trimmed session language, so a value of English reads
                // App_Data/English.xml; a missing file throws here.
                XmlTextReader t = new XmlTextReader(Server.MapPath("~/App_Data/" + language + ".xml"));
                DataSet ds = new DataSet();
                ds.ReadXml(t);
                t.Close();
                // Only the table count is checked, so the file must still hold a BranchList table
                // with at least one row and every column read below, or these lookups throw.
                if (ds.Tables.Count != 0)
                {
                    lblListofBranches.Text = ds.Tables["BranchList"].Rows[0]["lblListofBranches"].ToString();
                    Btnadd.Text = ds.Tables["BranchList"].Rows[0]["cmdadd"].ToString();
                    BtnDel.Text = ds.Tables["BranchList"].Rows[0]["cmddelete"].ToString();
                    Button1.Text = ds.Tables["BranchList"].Rows[0]["cmdclose"].ToString();
                    // Grid column indexes are 0 select, 1 name, 2 address, 3 phone and 4 email;
                    // the assignments below are written out of order, but each index gets its own
                    // caption.
                    Grid1.Columns[0].HeaderText = ds.Tables["BranchList"].Rows[0]["cmdselect"].ToString();
                    Grid1.Columns[1].HeaderText = ds.Tables["BranchList"].Rows[0]["cmdbranchname"].ToString();
                    Grid1.Columns[3].HeaderText = ds.Tables["BranchList"].Rows[0]["cmdphoneno."].ToString();
                    Grid1.Columns[2].HeaderText = ds.Tables["BranchList"].Rows[0]["cmdaddress"].ToString();
                    Grid1.Columns[4].HeaderText = ds.Tables["BranchList"].Rows[0]["cmdemailId"].ToString();
                }
            }
            Title = "Realtime-Branch List";
            if (Session["uid"] == null)
            {
                Response.Redirect("Default.aspx");
            }
            else
            {
                // Binding runs before the rights check, so a user without the permission has the
                // grid built and is then redirected.
                Binddata();
                CheckRights();
            }
        }
    }

    /// <summary>
    /// Reads the user's per column, a comma-separated list of permission numbers, and redirects to
    /// welcome.aspx unless 2 is among them. When no Mst_user row matches the user id, the check is
    /// skipped and the user stays on the page.
    /// </summary>
    private void CheckRights()
    {
        DataTable dt;
        dt = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "Select * from  Mst_user Where  User_Id=" + Session["uid"].ToString().Trim() + "");
        if (dt.Rows.Count > 0)
        {
            string permissionNumber = "";
            int requiredPermission = 2;
            bool found = false;
            string rights = dt.Rows[0]["per"].ToString();
            // Characters build up a number until a comma is reached, and then that number is
            // compared. For 1,2,5, all three are tested, but for 1,2 the trailing 2 is never
            // compared. Two commas in a row hand empty text to Convert.ToInt32, which throws.
            foreach (char chr in rights)
            {
                if (chr.ToString() == ",")
                {
                    if (requiredPermission == Convert.ToInt32(permissionNumber))
                    {
                        found = true;
                    }
                    permissionNumber = "";
                }
                else
                {
                    permissionNumber = permissionNumber + chr.ToString().Trim();
                }
            }
            if (found == false)
            {
                Response.Redirect("welcome.aspx");
            }
        }
    }

    public void Binddata()
    {
        DataTable dt;
        string Branch_per = Session["Branch_per"].ToString();
        // An empty permission list becomes IN(NULL), which matches no row, so the grid binds empty
        // instead of the query failing on IN().
        if (Branch_per.Trim() == "")
        {
            Branch_per = "NULL";
        }
        string sql = " SELECT [BranchId],[Branch_Name],[Address],[PhoneNo],[EmailId]  "
          + " FROM dbo.Mst_Branch where BranchId in(" + Branch_per + ") Order by [Branch_Name] ";

        dt = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), sql);
        Grid1.DataSource = dt;
        Grid1.DataBind();
    }

    protected void Btnadd_Click(object sender, EventArgs e)
    {
        Response.Redirect("Branch.aspx?RowId=0");
    }
    protected void BtnDel_Click(object sender, EventArgs e)
    {
        // Rows are handled in grid order. The first checked branch still used in Mst_MachineType1
        // shows an alert and returns, so checked branches after it are kept, those before it stay
        // deleted, and the grid is not rebound.
        foreach (GridViewRow dr in Grid1.Rows)
        {
            CheckBox chk = ((CheckBox)dr.FindControl("cbRows"));
            if (chk.Checked)
            {
                // The key stored for this grid row is taken as the branch id for the checks and
                // the delete.
                int RowId = Convert.ToInt32((Grid1.DataKeys[dr.RowIndex].Value));
                if ((Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(),
                    "Select *  " + "From Mst_MachineType1 " + "Where branchid=" + RowId + "")).Rows.Count > 0)
                {
                    string Message = "<script> alert('" + "Message:" +
                          "This Branch Already Use in Machine List First Delete Machine from this branch!" +
                          "')</script>";
                    this.Page.RegisterStartupScript("vv", Message.ToString());
                    return;
                }
                // The branch name is read before the delete because the row is gone afterwards and
                // the log entry needs it.
                DataTable dt = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(),
                    " select Branch_Name " + " from Mst_Branch " + " where BranchId=" + RowId + "");
                int result = TelreVo.BusinessObject.DeleteMst_Branch(RowId);
                // A result of 0 counts as success and triggers the log entry; any other value
                // skips logging without a message.
                if (result == 0)
                {
                    if (dt.Rows.Count > 0) { ERPtable.insert_Erp_Log("Branch Delete", dt.Rows[0]["Branch_Name"].ToString() + " Branch Deleted by :" + Session["DisplayName"].ToString(), System.Web.HttpContext.Current.Session["con"].ToString()); }
                }
            }
        }
        Binddata();
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        Response.Redirect("welcome.aspx");
    }
    protected void Grid1_SelectedIndexChanged(object sender, EventArgs e)
    {

    }
}
