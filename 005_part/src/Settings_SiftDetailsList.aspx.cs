/*
 * Lists shift definitions from TelreVo.BusinessObject.SelectMst_ShiftAll in a grid. Labels and the
 * first six column headers come from an XML file named by Session["language"]. Access needs
 * permission number 7. On first load the page sets the layout and localization, checks the session
 * uid, ensures extra mst_shift columns exist, binds the grid, and then checks rights. Deletion
 * stops at the first checked shift whose code any employee still uses.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using TelreVo;
using System.Data.SqlClient;
using System.Xml;

public partial class SiftDetailsList : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs on postbacks as well, so the browser never reuses a cached copy of the list.
        Response.Cache.SetCacheability(HttpCacheability.NoCache);
        if (!IsPostBack)
        {
            // Both branches give the card header the same class; only the container width differs.
            if (Database.menutype == "H")
            {
                siftdetaillist.Attributes.Add("class", "container-fluid");
                cardheadergreen.Attributes.Add("class", "card-header card-header-warning card-header-green"); 
            }
            else
            {
                siftdetaillist.Attributes.Add("class", "container");
                cardheadergreen.Attributes.Add("class", "card-header card-header-warning card-header-green");
            }
            if (Session["language"] != null)
            {
                string language;
                language = Session["language"].ToString().Trim();
                // The file name is built from the language value: "en" reads ~/App_Data/en.xml.
                XmlTextReader xmlreader = new XmlTextReader(Server.MapPath("~/App_Data/" + language + ".xml"));
                // A null resolver keeps the reader from fetching external entities or DTDs the
                // file refers to.
                xmlreader.XmlResolver = null;

                DataSet ds = new DataSet();
                ds.ReadXml(xmlreader);
                xmlreader.Close();
                // Only the table count is checked. The file must still contain a SiftDetailsList
                // table whose first row has every column named below, and the grid needs at least
                // six columns.
                if (ds.Tables.Count != 0)
                {
                    lblListofShift.Text = ds.Tables["SiftDetailsList"].Rows[0]["lblListofShift"].ToString();
                    lblmsg.Text = ds.Tables["SiftDetailsList"].Rows[0]["lblmsg"].ToString();
                    Btnadd.Text = ds.Tables["SiftDetailsList"].Rows[0]["cmdbtnadd"].ToString();
                    BtnDel.Text = ds.Tables["SiftDetailsList"].Rows[0]["cmdbtnDel"].ToString();
                    Button1.Text = ds.Tables["SiftDetailsList"].Rows[0]["cmdclose"].ToString();

                    Grid1.Columns[0].HeaderText = ds.Tables["SiftDetailsList"].Rows[0]["Grid1.Columns0"].ToString();
                    Grid1.Columns[1].HeaderText = ds.Tables["SiftDetailsList"].Rows[0]["Grid1.Columns1"].ToString();
                    Grid1.Columns[2].HeaderText = ds.Tables["SiftDetailsList"].Rows[0]["Grid1.Columns2"].ToString();
                    Grid1.Columns[3].HeaderText = ds.Tables["SiftDetailsList"].Rows[0]["Grid1.Columns3"].ToString();
                    Grid1.Columns[4].HeaderText = ds.Tables["SiftDetailsList"].Rows[0]["Grid1.Columns4"].ToString();
                    Grid1.Columns[5].HeaderText = ds.Tables["SiftDetailsList"].Rows[0]["Grid1.Columns5"].ToString();
                   
                  
                }
            }
            Title = "Realtime-ShiftDetails List";
            if (Session["uid"] == null)
            {                
              Response.Redirect("Default.aspx");
              return;
            }
            
            // updateDB runs before Binddata so the added columns exist when shifts are read.
            // Rights are checked after binding, and a failed check redirects, which ends the
            // response.
            updateDB();
            Binddata();
            CheckRights();
        }
    }

    /// <summary>
    /// Each block adds columns and then sets defaults in all rows. An ALTER fails once its columns
    /// exist, and when ExecuteText throws, the UPDATE after it is skipped and the error is
    /// swallowed. On a first run, block 1 adds the two Max columns and sets them to '00:00'. Block
    /// 2 then fails because it repeats those columns. Block 3 adds the two lunch columns and sets
    /// them to 0. On later loads all three fail, so existing values are left as they are.
    /// </summary>
    private void updateDB()
    {
        try
        {
            Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "alter table   mst_shift Add MaxEarlyComming2 Nvarchar(10),MaxLateGoing2 Nvarchar(10)");
            Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "update    mst_shift set  MaxEarlyComming2='00:00' ,MaxLateGoing2 ='00:00' ");
        }
        catch (Exception Ex)
        {
        }
        try
        {
            Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "alter table   Mst_Shift Add MaxEarlyComming2 Nvarchar(10),MaxLateGoing2 Nvarchar(10),LunchDeductAccordingtopunch int ,LunchDeduct_lunchbreakexceeds int");
            Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "update    Mst_Shift set  MaxEarlyComming2='00:00' ,MaxLateGoing2 ='00:00',LunchDeductAccordingtopunch =0 ,LunchDeduct_lunchbreakexceeds =0");
        }
        catch (Exception Ex)
        {
        }
        try
        {
            Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "alter table   Mst_Shift Add  LunchDeductAccordingtopunch int ,LunchDeduct_lunchbreakexceeds int");
            Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "update    Mst_Shift set  LunchDeductAccordingtopunch =0 ,LunchDeduct_lunchbreakexceeds =0");
        }
        catch (Exception Ex)
        { }
    }
    /// <summary>
    /// Uses the same comma-terminated parsing as other pages, looking for 7: "3,7," passes, while
    /// "3,7" does not because its last token is never compared.
    /// </summary>
    private void CheckRights()
    {

        DataTable userRows = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "Select * from  Mst_user Where  User_Id=" + Session["uid"].ToString().Trim() + "");

         
        if (userRows.Rows.Count > 0)
        {
            string permissionNumber = "";
            Boolean FoundPermission = false;

            string permissions = userRows.Rows[0]["per"].ToString();

            for (int index = 0; index < permissions.Length; index++)
            {
                object chr = permissions[index];


                if (chr.ToString() == ",")
                {
                    if (7 == Convert.ToInt32(permissionNumber))
                    {
                        FoundPermission = true;

                    }
                    permissionNumber = "";
                }
                else
                {
                    permissionNumber = permissionNumber + chr.ToString().Trim();

                }
            }
            
            if (!FoundPermission)
            {
                Response.Redirect("welcome.aspx");
            }

        
        }
    }
    public void Binddata()
    {
        DataTable Dt;
        Dt = TelreVo.BusinessObject.SelectMst_ShiftAll();
        if (Dt.Rows.Count > 0)
        {
            Grid1.DataSource = Dt;
            Grid1.DataBind();
        }
        else
        {
            Dt = null;
            Grid1.DataSource = Dt;
            Grid1.DataBind();
            Grid1.EmptyDataText = "There is no record";

        }
    }

    protected void Btnadd_Click(object sender, EventArgs e)
    {
        Response.Redirect("SiftDetails.aspx?RowId=0");
    }

    protected void BtnDel_Click(object sender, EventArgs e)
    {
        foreach (GridViewRow gvr in Grid1.Rows)
        {
            CheckBox CheckBox = (CheckBox)gvr.FindControl("cbRows");
            if (CheckBox.Checked)
            {
                int rowID = Convert.ToInt32(Grid1.DataKeys[gvr.RowIndex].Value);

                // The subquery compares with "=", so it expects at most one mst_shift row per
                // ShiftId.
                if (Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "Select  Shiftcode from mst_employee  where Shiftcode=(select Shiftcode from dbo.mst_shift where ShiftId=" + rowID + ")").Rows.Count > 0)
                {
                    // Returning here leaves earlier checked rows deleted but skips the rebind at
                    // the end.
                    Label2.Text = "Some record are used can not be deleted.";
                    string message2 = "<script> alert('Message: This Shift Can\\'t be Delete')</script>";
                    Page.RegisterStartupScript("vv", message2.ToString());
                    return;
                }

                // Only a result of 0 sets the success text.
                int result = TelreVo.BusinessObject.DeleteMst_Shift(rowID);

                if (result == 0)
                {
                    Label2.Text = "This Record Deleted Successfully";
                }
            }
        }
        // Rebinds after the loop so deleted shifts drop out of the grid.
        Binddata();
    }

    protected void Button1_Click(object sender, EventArgs e)
    {
        Response.Redirect("Welcome.aspx");
    }
    protected void Button2_Click(object sender, EventArgs e)
    {
        Response.Redirect("UploadShift.aspx");
    }
}
