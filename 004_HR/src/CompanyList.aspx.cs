using System;
using System.Web;
using System.Data;
using TelreVo;

// The list that Company.aspx returns to (save and cancel): the companies of the signed-in
// company's database, each opening Company.aspx?RowId=<CompanyId> for editing.
public partial class CompanyList : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        Response.Cache.SetCacheability(HttpCacheability.NoCache);
        if (!IsPostBack)
        {
            if (Database.menutype == "H")
            {
                companylist.Attributes.Add("class", "container-fluid");
            }
            else
            {
                companylist.Attributes.Add("class", "container");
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
        dt = Database.ExecuteTextDataTable(Session["con"].ToString(), " SELECT [CompanyId],[CompanyName],[Address],[PhoneNo]  FROM [Mst_Company]  Order by [CompanyName]  ");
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
        Response.Redirect("Company.aspx?RowId=0");
    }

    protected void Button1_Click(object sender, EventArgs e)
    {
        Response.Redirect("Welcome.aspx");
    }
}
