using System;
using System.Web;
using System.Data;
using TelreVo;

// The list that empLeaveApproval.aspx returns to after an approval: the company's leave
// applications, each opening empLeaveApproval.aspx?RowId=<RwId>.
public partial class empLeaveApplicationList : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        Response.Cache.SetCacheability(HttpCacheability.NoCache);
        if (!IsPostBack)
        {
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
        dt = Database.ExecuteTextDataTable(Session["con"].ToString(), " SELECT l.[RwId],e.[EmpName],c.[LTypeName],convert(char(10),l.[FromDate],103) as LeaveFromDate,convert(char(10),l.[ToDate],103) as LeavetoDate,l.[Reason],l.[ApprovedStatus]  FROM [Mst_LeaveApplication] l,[Mst_Employee] e,[Mst_LeaveType] c  where l.EmpId=e.EmpId and c.LeaveTypeId=l.LeaveId  Order by l.[FromDate] Desc  ");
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

    protected void Button1_Click(object sender, EventArgs e)
    {
        Response.Redirect("EmployeeProfile.aspx");
    }
}
