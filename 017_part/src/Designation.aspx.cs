/*
 * Edits one designation record chosen by the RowId query string. On first load it localizes labels
 * from an XML file and fills the two text boxes from the stored record. On save it inserts when
 * RowId is 0 and otherwise updates that row. Results from the business layer become alerts, and
 * both save and cancel return to DesignationList.aspx.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Xml;
using TelreVo;

public partial class Designation : System.Web.UI.Page
{
 protected void Page_Load(object sender, EventArgs e)
   {
       Response.Cache.SetCacheability(HttpCacheability.NoCache);
       if (!IsPostBack)
       {
           if (Database.menutype == "H")
           {
               designation.Attributes.Add("class", "container-fluid");
               cardheadergreen.Attributes.Add("class", "card-header card-header-warning card-header-green");
           }
           else
           {
               designation.Attributes.Add("class", "container");
               cardheadergreen.Attributes.Add("class", "card-header card-header-warning card-header-green");
           }
           // Label texts come from App_Data/<language>.xml, read into a DataSet whose Designation
           // table supplies row 0; without a language in session the markup texts stay.
           string languagedata;
           if (Session["language"] != null)
           {
               languagedata = Session["language"].ToString().Trim();
               XmlTextReader rd = new XmlTextReader(Server.MapPath("~/App_Data/" + languagedata + ".xml"));
               DataSet ds = new System.Data.DataSet();
               ds.ReadXml(rd);
               rd.Close();
               if (ds.Tables.Count != 0)
               {
                   lblDesignationDetails.Text = ds.Tables["Designation"].Rows[0]["lblDesignationDetails"].ToString();
                   lblDesignationName.Text = ds.Tables["Designation"].Rows[0]["lblDesignationName"].ToString();
                   lblDescription.Text = ds.Tables["Designation"].Rows[0]["lblDescription"].ToString();
                   cmdsave.Text = ds.Tables["Designation"].Rows[0]["cmdsave"].ToString();
                   cmdcancel.Text = ds.Tables["Designation"].Rows[0]["cmdcancel"].ToString();
               }
           }
           // The uid check follows the language step. The redirect ends the response, so nothing
           // below runs for a request without a uid.
           if (Session["uid"] == null)
               Response.Redirect("Default.aspx");
           DataTable dt;
           // RowId must be present and numeric, or this line throws; the boxes are filled only
           // when a row comes back.
           dt = BusinessObject.SelectMst_Designation(Convert.ToInt32(Request.QueryString["RowId"].ToString()));
           if (dt.Rows.Count > 0)
           {
               txtdesignation.Text = dt.Rows[0]["Desig_Name"].ToString();
               txtdesgdesc.Text = dt.Rows[0]["Desig_Description"].ToString();
           }
       }
   }
 protected void cmdsave_Click(object sender, EventArgs e)
   {
       // Text containing any of = < > / is rejected by clearing that box and returning, with no
       // message and no save.
       char[] IncorrectChkChar = { '=', '<', '>', '/' };
       if (txtdesignation.Text.IndexOfAny(IncorrectChkChar) >= 0)
       {
           txtdesignation.Text = "";
           return;
       }
       if (txtdesgdesc.Text.IndexOfAny(IncorrectChkChar) >= 0)
       {
           txtdesgdesc.Text = "";
           return;
       }
       int result = 0;
       int rowid = Convert.ToInt32(Request.QueryString["RowId"].ToString());
       string insertErrorScript;
       string updateErrorScript;
       // RowId 0 means insert, and any other value updates that row; both calls pass the trimmed
       // texts and the session uid.
       if (rowid == 0)
       {
           try
           {
               result = BusinessObject.InsertMst_Designation(txtdesignation.Text.ToString().Trim(),txtdesgdesc.Text.ToString().Trim(),Convert.ToInt32(Session["uid"].ToString()));
           }
           catch (Exception ex)
           {
               insertErrorScript = "<script> alert('Message: Please check your input')</script>";
               this.Page.RegisterStartupScript("vv", insertErrorScript.ToString());
               return;
           }
       }
       else
       {
           try
           {
               result = BusinessObject.UpdateMst_Designation(txtdesignation.Text.ToString().Trim(),txtdesgdesc.Text.ToString().Trim(),Convert.ToInt32(Session["uid"].ToString()), rowid);
           }
           catch (Exception ex)
           {
               updateErrorScript = "<script> alert('Message: Please check your input')</script>";
               this.Page.RegisterStartupScript("vv", updateErrorScript.ToString());
               return;
           }
       }
       string duplicateScript;
       // The business layer's return code decides the outcome: 1 means a duplicate designation, 9
       // a failed query, and any other value is treated as saved.
       if (result == 1)
       {
           duplicateScript = "<script> alert('Message: This Record Alaready Exist')</script>";
           this.Page.RegisterStartupScript("vv", duplicateScript.ToString());
           txtdesignation.Focus();
           return;
       }
       string queryErrorScript;
       if (result == 9)
       {
           queryErrorScript = "<script> alert('Message: Error In Executing Query')</script>";
           this.Page.RegisterStartupScript("vv", queryErrorScript.ToString());
           txtdesignation.Focus();
           return;
       }
       string savedScript;
       savedScript = "<script> alert('Message: Your Record Successfully Saved')</script>";
       this.Page.RegisterStartupScript("vv", savedScript.ToString());
       Response.Redirect("DesignationList.aspx");
   }
 protected void cmdcancel_Click(object sender, EventArgs e)
   {
       Response.Redirect("DesignationList.aspx");
   }
}
