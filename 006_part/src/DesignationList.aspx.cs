/*
 * Shows the designation records in a grid, with captions in the session's language, and lets a
 * permitted user add, delete or leave. On first load it sets layout classes, loads captions, sends
 * users without a session id to Default.aspx, binds the grid and checks page rights. Postbacks
 * repeat only the login and rights checks. Delete removes the checked rows and then reloads the
 * grid.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using TelreVo;

public partial class DesignationList : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Marks the response as not cacheable, so the page is requested again each time.
        Response.Cache.SetCacheability(HttpCacheability.NoCache);
        if (!IsPostBack)
        {
            // Menu type "H" gives a full-width layout and any other type a fixed-width container;
            // the header class is the same in both cases.
            if (Database.menutype == "H")
            {
                designationlist.Attributes.Add("class", "container-fluid");
                cardheadergreen.Attributes.Add("class", "card-header card-header-warning card-header-green");
            }
            else
            {
                designationlist.Attributes.Add("class", "container");
                cardheadergreen.Attributes.Add("class", "card-header card-header-warning card-header-green");
            }

            // Captions come from an App_Data XML file named after the session language, so
            // language "en" reads en.xml. The first row of its DesignationList table supplies the
            // button texts and the three grid column headers, and these are applied only when the
            // file yields any tables.
            if (Session["language"] != null)
            {
                string lanChoose = Session["language"].ToString().Trim();

                System.Xml.XmlTextReader xmlreader = new
                   System.Xml.XmlTextReader(Server.MapPath("~/App_Data/" + lanChoose + ".xml"));
                System.Data.DataSet ds = new System.Data.DataSet();
                ds.ReadXml(xmlreader);
                xmlreader.Close();
                if (ds.Tables.Count != 0)
                {
                    lblListofDesignations.Text = ds.Tables["DesignationList"].Rows[0]["lblListofDesignations"].ToString();
                    BtnAdd.Text = ds.Tables["DesignationList"].Rows[0]["cmdsave"].ToString();
                    BtnDel.Text = ds.Tables["DesignationList"].Rows[0]["cmddelete"].ToString();
                    Button1.Text = ds.Tables["DesignationList"].Rows[0]["cmdclose"].ToString();
                    Grid1.Columns[0].HeaderText = ds.Tables["DesignationList"].Rows[0]["Grid1.Columns0"].ToString();
                    Grid1.Columns[1].HeaderText = ds.Tables["DesignationList"].Rows[0]["Grid1.Columns1"].ToString();
                    Grid1.Columns[2].HeaderText = ds.Tables["DesignationList"].Rows[0]["Grid1.Columns2"].ToString();

                }

            }

            // Without a user id in the session, the page redirects to Default.aspx and return
            // skips binding and the rights check.
            if (Session["uid"] == null)
            {
                Response.Redirect("Default.aspx");
                return;
            }

            Binddata();
            CheckRights();
        }
        else
        {
            // Postbacks check login and rights again but do not rebind the grid.
            if (Session["uid"] == null)
            {
                Response.Redirect("Default.aspx");
                return;
            }
            CheckRights();
        }
    }
    private void CheckRights()
    {
        DataTable dt = null;
        // The user's per column holds a comma-separated list of page ids the user may open.
        dt = Database.ExecuteTextDataTable(Session["con"].ToString(), " Select * from  Mst_user Where  User_Id=" + Session["uid"].ToString().Trim());
        if (dt.Rows.Count > 0)
        {
            string currentId = "";
            int CurrentPageId;
            bool IsRight = false;
            string Pages;
            Pages = dt.Rows[0]["per"].ToString();
            CurrentPageId = 4;//for Designation Grid Page
            // Digits are gathered into currentId, with spaces trimmed, and compared at each comma.
            // For "2,4," the second comma closes "4" and sets IsRight; an id with no comma after
            // it is never compared.
            for (int i = 0; i < Pages.Length; i++)
            {
                char c;
                c = Pages[i];
                if (c.ToString() == ",")
                {
                    if (CurrentPageId == Convert.ToInt32(currentId))
                    {
                        IsRight = true;
                    }
                    currentId = "";
                }
                else
                {
                    currentId = currentId + c.ToString().Trim();
                }
            }
            // The redirect happens only when the user row exists and lacks id 4; if no row is
            // found, the page stays open.
            if (IsRight == false)
            {
                Response.Redirect("welcome.aspx");
            }
        }
    }
    public void Binddata()
    {
        DataTable dt;
        dt = Database.ExecuteTextDataTable(Session["con"].ToString(), " SELECT [DesigId],[Desig_Name],[Desig_Description]  FROM [Mst_Designation]  Order by [Desig_Name]  ");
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
        // Passes RowId 0 to Designation.aspx.
        Response.Redirect("Designation.aspx?RowId=0");
    }

    protected void BtnDel_Click(object sender, EventArgs e)
    {
        // Each row whose cbRows checkbox is ticked is deleted by its grid data key as an integer;
        // the rebind afterwards drops the deleted rows from view.
        foreach (GridViewRow row in Grid1.Rows)
        {
            if (((System.Web.UI.WebControls.CheckBox)row.FindControl("cbRows")).Checked)
            {
                int i = TelreVo.BusinessObject.DeleteMst_Designation(Convert.ToInt32(Grid1.DataKeys[row.RowIndex].Value));
            }
        }
        Binddata();
    }

    protected void Button1_Click(object sender, EventArgs e)
    {
        Response.Redirect("Welcome.aspx");
    }
}
