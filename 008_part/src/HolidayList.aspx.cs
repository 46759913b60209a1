using System;
using System.Web;
using System.Data;
using TelreVo;

// The list that Holiday.aspx returns to after a save: the company's holidays, each opening
// Holiday.aspx?RowId=<HolidayId> for editing.
public partial class HolidayList : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        Response.Cache.SetCacheability(HttpCacheability.NoCache);
        if (!IsPostBack)
        {
            if (Database.menutype == "H")
            {
                holidaylist.Attributes.Add("class", "container-fluid");
            }
            else
            {
                holidaylist.Attributes.Add("class", "container");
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
        dt = Database.ExecuteTextDataTable(Session["con"].ToString(), " SELECT [HolidayId],[HolidayName],convert(char(10),[HolidayDate],103) as HolidayDate,[Description]  FROM [Mst_Holiday]  Order by [Mst_Holiday].[HolidayDate]  ");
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
        Response.Redirect("Holiday.aspx?RowId=0");
    }

    protected void Button1_Click(object sender, EventArgs e)
    {
        Response.Redirect("Welcome.aspx");
    }
}
