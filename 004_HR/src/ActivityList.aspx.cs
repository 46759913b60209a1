using System;
using System.Web;
using System.Data;
using TelreVo;

// The list that ActivityMaster.aspx returns to (save and cancel): the company's activities, each
// opening ActivityMaster.aspx?RowId=<ActivityID> for editing.
public partial class ActivityList : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        Response.Cache.SetCacheability(HttpCacheability.NoCache);
        if (!IsPostBack)
        {
            if (Database.menutype == "H")
            {
                activitylist.Attributes.Add("class", "container-fluid");
            }
            else
            {
                activitylist.Attributes.Add("class", "container");
            }

            if (Session["uid"] == null)
            {
                Response.Redirect("Default.aspx");
                return;
            }

            Binddata();
        }
    }

    public void Binddata()
    {
        DataTable dt;
        dt = Database.ExecuteTextDataTable(Session["con"].ToString(), " SELECT [ActivityID],[ActivityName],[ActivityAddress]  FROM [ActivityList]  Order by [ActivityName]  ");
        if (dt.Rows.Count > 0)
        {
            Grid1.DataSource = dt;
            Grid1.DataBind();
        }
        else
        {
            dt = null;
            Grid1.DataSource = dt;
            Grid1.DataBind();
            Grid1.EmptyDataText = "There is no record";
        }
    }

    protected void BtnAdd_Click(object sender, EventArgs e)
    {
        Response.Redirect("ActivityMaster.aspx?RowId=0");
    }

    protected void Button1_Click(object sender, EventArgs e)
    {
        Response.Redirect("Welcome.aspx");
    }
}
