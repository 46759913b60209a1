/*
 * Lets the user pick one master report and opens the report viewer page for the session language.
 * The first load sends a visitor with no session user id to Default.aspx, sets the layout class,
 * loads label and button captions from an XML file named after the session language, and finally
 * checks the permission list. The save button stores the chosen report in session, plus the
 * employee type when the employee report is picked, before redirecting.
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

public partial class Master : System.Web.UI.Page
{
    /// <summary>
    /// Same comma-list permission test, with 41 as the required number. A user without it goes to
    /// welcome.aspx, and a user id with no matching row is left on the page.
    /// </summary>
    private void CheckRights()
    {

        DataTable dtUser = Database.ExecuteTextDataTable(Session["con"].ToString(), "Select * from  Mst_user Where  User_Id=" + Session["uid"].ToString().Trim() );

        if (dtUser.Rows.Count > 0)
        {
            string permissionNumber = "";
            string requiredPermission = "41";
            bool found = false;
            string rights = dtUser.Rows[0]["per"].ToString();
            for (int i = 0; i < rights.Length; i++)
            {
                if (rights[i].ToString() == ",")
                {
                    if (Convert.ToInt32(requiredPermission) == Convert.ToInt32(permissionNumber))
                    {
                        found = true;
                    }
                    permissionNumber = "";
                }
                else
                {
                    permissionNumber = permissionNumber + rights[i].ToString().Trim();
                }
            }
            if (found == false)
            {
                Response.Redirect("welcome.aspx");
            }
        }
    }
    
    protected void Page_Load(object sender, EventArgs e)
    {

        if (!IsPostBack)
        {
            if (Session["uid"] == null)
            {
                Response.Redirect("Default.aspx");
            }
            #region

            // Menu type "H" gets the full-width fluid container; any other value gets the
            // fixed-width one.
            if (Database.menutype == "H")
            {
                master12.Attributes.Add("class", "container-fluid");
            }
            else
            {
                master12.Attributes.Add("class", "container");
            }

            if (Session["language"] != null)
            {
                string language = Session["language"].ToString().Trim();
                // Reads ~/App_Data/<language>.xml, so language "Thai" reads Thai.xml. Setting
                // XmlResolver to null stops the reader from fetching external resources the file
                // refers to.
                System.Xml.XmlTextReader xmlreader = new System.Xml.XmlTextReader(Server.MapPath("~/App_Data/" + language + ".xml"));
                xmlreader.XmlResolver = null;
                System.Data.DataSet ds = new System.Data.DataSet();
                //reading the data in the xml file  
                ds.ReadXml(xmlreader);
                xmlreader.Close();
                    // All captions come from the first row of the table named Master, where
                    // columns such as lblcompany and cmdcancel hold each control's text.
                    if (ds.Tables.Count != 0)
                    {
                        lblMasterReport.Text = ds.Tables["Master"].Rows[0]["lblMasterReport"].ToString();
                        lblSelectReport.Text = ds.Tables["Master"].Rows[0]["lblSelectReport"].ToString();
 
                        Label1.Text = ds.Tables["Master"].Rows[0]["lblcompany"].ToString();
                        Label2.Text = ds.Tables["Master"].Rows[0]["lblbranch"].ToString();
                        Label3.Text = ds.Tables["Master"].Rows[0]["lblshiftdetails"].ToString();
                        Label4.Text = ds.Tables["Master"].Rows[0]["lblemployee"].ToString();
                        Label5.Text = ds.Tables["Master"].Rows[0]["lblleavetype"].ToString();
                        Label6.Text = ds.Tables["Master"].Rows[0]["lbldesignation"].ToString();
                        Label7.Text = ds.Tables["Master"].Rows[0]["lbldepartment"].ToString();
                        Label8.Text = ds.Tables["Master"].Rows[0]["lblHoliday"].ToString();
                        cmdsave.Text = ds.Tables["Master"].Rows[0]["cmdshowreport"].ToString();
                        cmdcancel.Text = ds.Tables["Master"].Rows[0]["cmdcancel"].ToString();
                    }

            }
            #endregion

            CheckRights();
        }
    }
    
    protected void cmdsave_Click(object sender, EventArgs e)
    {
        Session["pagename"] = "Master.aspx";
        // The options are tested in turn, so if more than one is checked the later test wins. If
        // none is checked, ReportName keeps whatever the session already held.
        if (optDepartment.Checked == true)
        {
            Session["ReportName"] = "Department";
            
        }
        if (optDesignation.Checked == true)
        {
            Session["ReportName"] = "Desgnation";
            
        }
        if (optBranch.Checked == true)
        {
            Session["ReportName"] = "Branch";
            
        }
        if (optShiftDetails.Checked == true)
        {
            Session["ReportName"] = "ShiftDetail";
        }
        if (optCompany.Checked == true)
        {
            Session["ReportName"] = "Company";
        }
        if (optHoliday.Checked == true)
        {
            Session["ReportName"] = "Holiday";
        }
        if (optLeaveType.Checked == true)
        {
            Session["ReportName"] = "LeaveType";
        }
        if (optEmployee.Checked == true)
        {
            Session["ReportName"] = "Employee";
            // The employee report also stores the drop-down's trimmed text as emptype.
            Session["emptype"] = DropDownList1.Text.Trim();
        }

        // Chooses the viewer page by session language. A language matching none of these values
        // gets no redirect, and the postback re-renders this page.
        if (Session["language"] == "English")
        {
          
            Response.Redirect("ReportViewer.aspx");
        }

        else if (Session["language"] == "Danish")
        {
           
            Response.Redirect("Danish_ReportViewer.aspx");
        }

        else if (Session["language"] == "Swedish")
        {
           
            Response.Redirect("Swedish_ReportViewer.aspx");
        }

        else if (Session["language"] == "Thai")
        {
           
            Response.Redirect("Thai_ReportViewer.aspx");
        }

        else if (Session["language"] == "Persian")
        {
            
            Response.Redirect("Persian_ReportViewer.aspx");
        }

        else if (Session["language"] == "Arabic")
        {
            
            Response.Redirect("Arabic_ReportViewer.aspx");
        }

        else if (Session["language"] == "Turkish")
        {
          
            Response.Redirect("Turkish_ReportViewer.aspx");
        }

        else if (Session["language"] == "vietnamese")
        {
          
            Response.Redirect("ReportViewer_vietnamese.aspx");
        }

        else if (Session["language"] == "Norwegian")
        {
           
            Response.Redirect("Norwegian_ReportViewer.aspx");
        }

        else if (Session["language"] == "Spanish")
        {
           
            Response.Redirect("ReportViewer_Spanish.aspx");
        }
    }
    
    protected void btnClose_Click(object sender, EventArgs e)
    {
        Response.Redirect("welcome.aspx");
    }
}
