/*
 * Shows one branch record for entry or editing and saves it. On first load the page sets its
 * layout classes from the menu type, takes label texts from a per-language XML file, and fills the
 * company list from the session's permitted company ids. When the RowId query value names an
 * existing branch, the page copies that branch's fields into the form. The save handler rejects
 * fields that contain certain characters, inserts when RowId is 0 and updates otherwise, then
 * turns the returned result code into an alert. After an insert it appends the newest branch id to
 * stored branch permissions and refreshes the session copy.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

public class Branch : System.Web.UI.Page
{
    protected Label lblBranchDetails;
    protected HtmlGenericControl cardheadergreen;
    protected Label lblCompanyName;
    protected DropDownList cbocompany;
    protected Label lblBranchName;
    protected TextBox txtBranch;
    protected Label lblAddress;
    protected TextBox txtAddress;
    protected Label lblPhoneNo;
    protected TextBox txtphoneno;
    protected Label lblEmail;
    protected TextBox txtemail;
    protected Button cmdsave;
    protected Button cmdcancel;
    protected HtmlGenericControl branch;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Turning off caching makes back navigation fetch the form again instead of showing an old
        // copy.
        Response.Cache.SetCacheability(HttpCacheability.NoCache);
        if (!IsPostBack)
        {
            // Only menu type "H" gets the full-width container; both branches set the same header
            // class.
            if (Database.menutype == "H")
            {
                branch.Attributes.Add("class", "container-fluid");
                cardheadergreen.Attributes.Add("class", "card-header card-header-warning card-header-green");
            }
            else
            {
                branch.Attributes.Add("class", "container");                  
                cardheadergreen.Attributes.Add("class", "card-header card-header-warning card-header-green");
            }

            if (Session["language"] != null)
            {
                string lang = Session["language"].ToString().Trim();
                // The file name comes from the session language value, so "en" reads
                // App_Data/en.xml.
                System.Xml.XmlTextReader reader = new System.Xml.XmlTextReader(Server.MapPath("~/App_Data/" + lang + ".xml"));
                //reading the Label text from language xml file
                DataSet ds = new DataSet();
                ds.ReadXml(reader);
                reader.Close();
                // This only checks that some table was read; the "Branch" table and each named
                // column in its first row must exist, or the lookups below throw.
                if (ds.Tables.Count != 0)
                {
                    lblBranchDetails.Text = ds.Tables["Branch"].Rows[0]["lblBranchDetails"].ToString();
                    lblCompanyName.Text = ds.Tables["Branch"].Rows[0]["lblCompanyName"].ToString();                        
                    lblPhoneNo.Text = ds.Tables["Branch"].Rows[0]["lblPhoneNo"].ToString();
                    lblBranchName.Text = ds.Tables["Branch"].Rows[0]["lblBranchName"].ToString();
                    lblEmail.Text = ds.Tables["Branch"].Rows[0]["lblEmail"].ToString();
                    lblAddress.Text = ds.Tables["Branch"].Rows[0]["lbladdress"].ToString();
                    cmdsave.Text = ds.Tables["Branch"].Rows[0]["cmdsave"].ToString();
                    cmdcancel.Text = ds.Tables["Branch"].Rows[0]["cmdcancel"].ToString();

                }
               
            }

            // The login check runs after the labels load, so with no uid in the session no data
            // query runs.
            if (Session["uid"] == null)
            {
                Response.Redirect("Default.aspx");
                return;
            }
            DataTable dt = null;
            string strItems = "";

            // Company_per holds comma-separated ids, and each one is trimmed and parsed as int, so
            // " 3, 7,," becomes "3,7". A non-numeric entry throws FormatException. An empty value
            // leaves the dropdown unbound.
            if (Session["Company_per"].ToString().Length > 0)
            {
                strItems = string.Join(",", Array.ConvertAll(Session["Company_per"].ToString().Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries), s => int.Parse(s.Trim()).ToString()));
                dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "SELECT CompanyId,CompanyName  FROM dbo.Mst_Company  where companyId in(" + strItems + ") Order by [CompanyId] ");
                cbocompany.DataSource = dt;
                // The value and text fields use the result's column names, CompanyId and
                // CompanyName.
                cbocompany.DataValueField = dt.Columns[0].ToString();
                cbocompany.DataTextField = dt.Columns[1].ToString();
                cbocompany.DataBind();
              
            }

            // RowId must be present and must be an integer. When no row comes back, the form stays
            // blank, as it does for a new record.
            DataTable MyDT = TelreVo.BusinessObject.SelectMst_Branch(Convert.ToInt32((Request.QueryString["RowId"]).ToString()));
            if (MyDT.Rows.Count > 0)
            {
                txtBranch.Text = MyDT.Rows[0]["Branch_Name"].ToString();
                txtAddress.Text = MyDT.Rows[0]["Address"].ToString();
                txtphoneno.Text = MyDT.Rows[0]["PhoneNo"].ToString();
                txtemail.Text = MyDT.Rows[0]["EmailId"].ToString();
                // Setting SelectedValue relies on that company being in the list bound above.
                cbocompany.SelectedValue= MyDT.Rows[0]["CompanyId"].ToString();
            }
        }
    }

    protected void cmdsave_Click(object sender, EventArgs e)
    {
        // The fields are checked in order. The first field that holds one of these characters is
        // cleared, and the save stops without a message.
        char[] MyChar = { '=', '<', '>', '/' };
        int intStr = txtBranch.Text.IndexOfAny(MyChar);
        if (intStr >= 0)
        {
            txtBranch.Text = "";
            return;
        }
        intStr = txtAddress.Text.IndexOfAny(MyChar);
        if (intStr >= 0)
        {
            txtAddress.Text = "";
            return;
        }
        intStr = txtphoneno.Text.IndexOfAny(MyChar);
        if (intStr >= 0)
        {
            txtphoneno.Text = "";
            return;
        }
        intStr = txtemail.Text.IndexOfAny(MyChar);
        if (intStr >= 0)
        {
            txtemail.Text = "";
            return;
        }
        intStr = txtemail.Text.IndexOfAny(MyChar);
        if (intStr >= 0)
        {
            txtemail.Text = "";
            return;
        }
        int Result = 0;
        // RowId 0 means insert; any other value updates the branch with that id.
        int rowId = Convert.ToInt32((Request.QueryString["RowId"]).ToString());
        if (rowId == 0) {
            try
            {
                Result = TelreVo.BusinessObject.InsertMst_Branch(txtBranch.Text.ToString().Trim(), txtAddress.Text.ToString().Trim(), txtphoneno.Text.ToString(), txtemail.Text.ToString(), Convert.ToInt32(Session["uid"].ToString()), int.Parse(cbocompany.SelectedValue.ToString()));
                // The highest BranchId is read after the insert, and isnull gives 0 when the table
                // has no rows.
                DataTable LastBranchId = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "select isnull(max(BranchId),0) as branchid from dbo.mst_Branch");
                if (LastBranchId.Rows.Count > 0)
                {
                    // When the max reads as "0", only the user with user_id 1 is updated;
                    // otherwise every user whose Parent_user_id is 1 is updated. Both statements
                    // append a comma and the current max BranchId, so "1,2" becomes "1,2,5".
                    if (LastBranchId.Rows[0]["BranchId"].ToString() == "0")
                    {
                        string strupdate = "Update dbo.mst_user set Branch_per=Branch_per+','+convert(varchar(10),(select Max(BranchId) from dbo.Mst_Branch)) where user_id=1";
                        Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), strupdate);
                        // The current user's row is read again so the session Branch_per matches
                        // the updated stored value.
                        DataTable dtbranchper = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "select * from dbo.mst_user where user_Id=" + Convert.ToInt32(Session["uid"].ToString()).ToString());
                        if (dtbranchper.Rows.Count > 0)
                        {
                            Session["Branch_per"] = dtbranchper.Rows[0]["Branch_per"].ToString();
                        }
                    }
                    else
                    {
                        string strupdate = "Update dbo.mst_user set Branch_per=Branch_per+','+convert(varchar(10),(select Max(BranchId) from dbo.Mst_Branch)) where Parent_user_id=1";
                        Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), strupdate);
                        DataTable dtbranchper = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "select * from dbo.mst_user where user_Id=" + Convert.ToInt32(Session["uid"].ToString()).ToString());
                        if (dtbranchper.Rows.Count > 0)
                        {
                            Session["Branch_per"] = dtbranchper.Rows[0]["Branch_per"].ToString();
                        }
                    }
                }
                
            }
            catch (Exception ex)
            {
                // Any exception from the insert or the permission queries ends in this generic
                // alert, and the page stays as it is.
                string popup_script = "<script> alert('Message: Please check your input')</script>";
                Page.RegisterStartupScript("vv", popup_script.ToString());
                return;

            }
        }
        else
        {
            try
            {
                // Update receives the same fields as insert plus the RowId, and the company comes
                // from the dropdown's selected value.
                Result = TelreVo.BusinessObject.UpdateMst_Branch(txtBranch.Text.ToString().Trim(), txtAddress.Text.ToString().Trim(), txtphoneno.Text.ToString(), txtemail.Text.ToString(), Convert.ToInt32(Session["uid"].ToString()), Convert.ToInt32((Request.QueryString["RowId"]).ToString()),int.Parse(cbocompany.SelectedValue.ToString()));
            }
            catch (Exception ex)
            {
                string popup_script = "<script> alert('Message: Please check your input')</script>";
                Page.RegisterStartupScript("vv", popup_script.ToString());
                return;

            }
           
        }
        // Result code 1 means a duplicate record and 9 means a query error; any other value falls
        // through to the success path.
        if (Result == 1)
        {
            string popup_script = "<script> alert('Message: This Record Alaready Exist')</script>";
            Page.RegisterStartupScript("vv", popup_script.ToString());
            txtBranch.Focus();
            return;
        }
        if (Result == 9)
        {
            string popup_script = "<script> alert('Message: Error In Executing Query')</script>";
            Page.RegisterStartupScript("vv", popup_script.ToString());
            txtemail.Focus();
            return;
        }
       

       
        // On success the page registers a confirmation alert and then redirects to the branch
        // list.
        string poptest_script = "<script> alert('Message: Your Record Successfully Saved')</script>";
        Page.RegisterStartupScript("vv", poptest_script.ToString());
        Response.Redirect("BranchList.aspx");
    }

    /// <summary>
    /// Cancel returns to the list without saving.
    /// </summary>
    protected void cmdcancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("BranchList.aspx");
    }
}
