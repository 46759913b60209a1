/*
 * Lists salary setup records in Grid1 for a user who holds permission 34, and lets them delete
 * checked rows, open the add page or go back to the welcome page. The first load checks the
 * session, sets the layout width, loads captions from a per-language XML file, checks rights and
 * then binds the grid. A delete rebinds afterwards so the grid matches the table.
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
public partial class PaySetupList : System.Web.UI.Page
{
    /// <summary>
    /// Parses per the same way as the other pages' rights checks, with 34 as the required code.
    /// Only entries that end in a comma are compared, and when no user row matches, the page goes
    /// on loading.
    /// </summary>
    private void CheckRights()
    {
        string strsqlper = "Select * from  Mst_user Where  User_Id=" + Convert.ToInt32(Session["uid"].ToString().Trim());
        DataTable dtuser = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), strsqlper);

        if (dtuser.Rows.Count > 0)
        {
            string permissionNumber = "";
            Int32 requiredPermission = 34;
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
                // Redirect ends the request here, so the caption, rights and binding steps never
                // run without a uid.
                Response.Redirect("Default.aspx");
            }
            if (Database.menutype == "H")
            {
                paysetuplist12.Attributes.Add("class", "container-fluid");

            }
            else
            {
                paysetuplist12.Attributes.Add("class", "container");
            }
            if (Session["language"] != null)
            {
                String language = Session["language"].ToString().Trim();
                // The file name comes from Session["language"]; for example, a value of English
                // reads ~/App_Data/English.xml.
                XmlTextReader xmlreader = new XmlTextReader(Server.MapPath("~/App_Data/" + language + ".xml"));
                // With no resolver, the reader does not fetch DTDs or external entities that the
                // file refers to.
                xmlreader.XmlResolver = null;
                DataSet ds = new DataSet();
                ds.ReadXml(xmlreader);
                xmlreader.Close();
                // This only guards against a file with no tables. The file must still hold a
                // Paysetuplist table whose first row has every caption column, and Grid1 must have
                // at least five columns, or the lookups below throw.
                if (ds.Tables.Count > 0)
                {
                    lblEmployeeListInSalary.Text = ds.Tables["Paysetuplist"].Rows[0]["lblEmployeeListInSalary"].ToString();
                    BtnAdd.Text = ds.Tables["Paysetuplist"].Rows[0]["cmdAdd"].ToString();
                    BtnDel.Text = ds.Tables["Paysetuplist"].Rows[0]["cmdDel"].ToString();
                    Button1.Text = ds.Tables["Paysetuplist"].Rows[0]["cmdclose"].ToString();
                    Grid1.Columns[0].HeaderText = ds.Tables["Paysetuplist"].Rows[0]["Grid1.Columns0"].ToString();
                    Grid1.Columns[1].HeaderText = ds.Tables["Paysetuplist"].Rows[0]["Grid1.Columns1"].ToString();
                    Grid1.Columns[2].HeaderText = ds.Tables["Paysetuplist"].Rows[0]["Grid1.Columns2"].ToString();
                    Grid1.Columns[3].HeaderText = ds.Tables["Paysetuplist"].Rows[0]["Grid1.Columns3"].ToString();
                    Grid1.Columns[4].HeaderText = ds.Tables["Paysetuplist"].Rows[0]["Grid1.Columns4"].ToString();

                }
            }
            // This runs after the captions are loaded, so a user without permission still causes
            // the XML file to be read before being redirected.
            CheckRights();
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
        DataTable dt = TelreVo.BusinessObject.SelectMst_SalaryDetailAll();
        if (dt.Rows.Count > 0)
        {
            Grid1.DataSource = dt;
            Grid1.DataBind();
        }
        else
        {
            // An empty table is replaced by null, so the grid binds with no rows and shows
            // EmptyDataText.
            dt = null;
            Grid1.DataSource = dt;
            Grid1.DataBind();
            Grid1.EmptyDataText = "There is no record";
        }
    }
    protected void BtnAdd_Click(object sender, EventArgs e)
    {
        Response.Redirect("Paysetup.aspx?RowId=0");
    }
    protected void BtnDel_Click(object sender, EventArgs e)
    {


        foreach (GridViewRow gvRow in Grid1.Rows)
        {
            // cbRows is the checkbox in each row. The row's data key, converted to decimal,
            // identifies the record to delete.
            CheckBox chkSelect = (CheckBox)gvRow.FindControl("cbRows");

            if (chkSelect.Checked)
            {

                int n = TelreVo.BusinessObject.DeleteMst_SalaryDetail(Convert.ToDecimal(Grid1.DataKeys[gvRow.RowIndex].Value));
                // The returned count is not used, so a delete that removes nothing shows no
                // message and the row is still listed after the rebind.
                if (n != 0)
                {
                }

            }

        }
        // Rebinding once after the loop drops the deleted rows from the grid.
        Binddata();
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        Response.Redirect("Welcome.aspx");
    }
}
