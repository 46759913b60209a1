/*
 * Shows and saves one company record, chosen by the RowId query string, with identity numbers,
 * rate fields and named addition and deduction heads. On first load it reads session flags to show
 * or hide Panel1, sets layout CSS classes from Database.menutype, and swaps label captions from an
 * App_Data XML file when the session language is not English. It then binds every user into a
 * check box list and fills the boxes from BusinessObject.SelectMst_Company. Saving empties and
 * rejects any field holding '=', '<', '>' or '/', then calls InsertMst_Company for RowId 0 or
 * UpdateMst_Company otherwise, and reports the outcome through alerts keyed "vv". After an insert,
 * the newest company id is appended to the company_per list of users whose Parent_user_id is 1,
 * and the current user's list is copied into session.
 */
using System;

using System.Configuration;
using System.Web;
using System.Web.SessionState;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Xml;
using System.Data;
using TelreVo;

    public class Company : System.Web.UI.Page
    {
        protected Label lblCompanyDetails;
        protected HtmlGenericControl cardheadergreen;
        protected Label lblCompanyName;
        protected TextBox txtComname;
        protected Label lblAddress;
        protected TextBox txtComaddress;
        protected Label lblEmailId;
        protected TextBox txtComEmail;
        protected Label lblPhoneNo;
        protected TextBox txtComPhone;
        protected Label lblAdvancedCompanyDetails;
        protected Label lblDescription;
        protected TextBox txtComDesc;
        protected Label lblVATNo;
        /// <summary>
        /// This is a drop-down list, not a text box. Setting or reading its Text works on the
        /// selected item's value, so it fills and saves like the other boxes.
        /// </summary>
        protected DropDownList txtComvat;
        protected Label lblPFNo;
        protected TextBox txtComPf;
        protected Label lblTaxNo;
        protected TextBox txtEmpDesignId;
        protected Label lblTinNo;
        protected TextBox txtComtan;
        protected Label lblRegistrationNo;
        protected TextBox txtComReg;
        protected Label lblESINo;
        protected TextBox txtComEsi;
        protected TextBox txtComPancard;
        protected Label lblPF;
        protected TextBox txtpf;
        protected Label lblEPF;
        protected TextBox txtfpf;
        protected Label lblPPF;
        protected TextBox txtppf;
        protected Label lblESI;
        protected TextBox txtesi;
        protected Label lblDefineAdditionHeads;
        protected Label lblDefineAdditionHeadsHead1;
        protected TextBox txtadd1;
        protected Label lblDefineAdditionHeadsHead2;
        protected TextBox txtadd2;
        protected Label lblDefineAdditionHeadsHead3;
        protected TextBox txtadd3;
        protected Label lblDefineAdditionHeadsHead4;
        protected TextBox txtadd4;
        protected Label lblDefineAdditionHeadsHead5;
        protected TextBox txtadd5;
        protected Label lblDefineAdditionHeadsHead6;
        protected TextBox txtadd6;
        protected Label lblDefineAdditionHeadsHead7;
        protected TextBox txtadd7;
        protected Label lblDefineAdditionHeadsHead8Fix;
        protected TextBox txtadd8;
        protected Label lblDefineAdditionHeadsHead9Fix;
        protected TextBox txtadd9;
        protected Label lblDefineAdditionHeadsHead10Fix;
        protected TextBox txtadd10;
        protected Label lblFixedDeductionHeads;
        protected Label lblFixedDeductionHeadsHead1;
        protected TextBox txtFDed1;
        protected Label lblFixedDeductionHeadsHead2;
        protected TextBox txtFDed2;
        protected Label lblFixedDeductionHeadsHead3;
        protected TextBox txtFDed3;
        protected Label lblFixedDeductionHeadsHead4;
        protected TextBox txtFDed4;
        protected Label lblFixedDeductionHeadsHead5;
        protected TextBox txtFDed5;
        protected Label lblDefineDeductionHeads;
        protected Label lblDefineDeductionHeadsHead1;
        protected TextBox txtsub1;
        protected Label lblDefineDeductionHeadsHead2;
        protected TextBox txtsub2;
        protected Label lblDefineDeductionHeadsHead3;
        protected TextBox txtsub3;
        protected Label lblDefineDeductionHeadsHead4;
        protected TextBox txtsub4;
        protected Label lblDefineDeductionHeadsHead5;
        protected TextBox txtsub5;
        /// <summary>
        /// Filled on first load with one item per user, showing user_name.
        /// </summary>
        protected CheckBoxList chkuser;
        protected Panel Panel1;
        protected Button cmdsave;
        protected Button cmdcancel;
        /// <summary>
        /// Gets its container CSS class on first load, depending on Database.menutype.
        /// </summary>
        protected HtmlGenericControl abcs;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Marks the response as not cacheable, so every visit loads the page and its data
            // again.
            Response.Cache.SetCacheability(HttpCacheability.NoCache);
            if (!IsPostBack)
            {
                // Session["fullaccess"] must exist: if it is missing, ToString throws and the
                // catch sends the request to Default.aspx. A trimmed value of "1" shows Panel1,
                // and any other value hides it.
                try
                {
                    if (Session["fullaccess"].ToString().Trim() == "1")
                    {
                        Panel1.Visible = true;
                    }
                    else
                    {
                        Panel1.Visible = false;
                    }

                }
                catch(Exception ex)
                {
                    Response.Redirect("Default.aspx");
                }
                try
                {
                    // When Database.ismultiusers is "1", Panel1 is shown whichever way the
                    // IsRealtimeCloud setting reads. The empty catch absorbs an exception here,
                    // such as a missing IsRealtimeCloud entry, so page loading continues.
                    if (Database.ismultiusers == "1")
                    {
                        if (ConfigurationManager.ConnectionStrings["IsRealtimeCloud"].ConnectionString.ToString() == "1")
                            Panel1.Visible = true;//Admin can Mng.
                        else
                            Panel1.Visible = true;//Admin can Mng.
                    }
                }
                catch (Exception ex)
                {
                  
                }

                // Menu type "H" gives the page a full-width container-fluid wrapper, and any other
                // value gives the fixed-width container. The card header gets the same classes in
                // both cases.
                if (Database.menutype == "H")
                {
                    abcs.Attributes.Add("class", "container-fluid");
                    cardheadergreen.Attributes.Add("class", "card-header card-header-warning card-header-green");

                }
                else
                {
                    abcs.Attributes.Add("class", "container");
                    cardheadergreen.Attributes.Add("class", "card-header card-header-warning card-header-green");
                }

                //for Language translation
                if (Session["language"] != null)
                {
                    if (Session["language"].ToString() != "English")
                    {
                        // The session language value names an XML file directly, so a value X
                        // loads ~/App_Data/X.xml. A missing file throws when ReadXml runs.
                        String path = Session["language"].ToString().Trim();

                        XmlTextReader textReader = new XmlTextReader(Server.MapPath("~/App_Data/" + path + ".xml"));
                        // A null XmlResolver stops the reader from fetching external resources the
                        // document refers to, such as a DTD.
                        textReader.XmlResolver = null;
                        DataSet resultDataSet = new DataSet();
                        // ReadXml builds tables from the XML elements. The page expects a table
                        // named Company whose first row holds one column per caption. If that
                        // table or a named column is absent, the lookups below throw.
                        resultDataSet.ReadXml(textReader);
                        textReader.Close();

                        // This only checks that some table was read, not that the Company table
                        // exists.
                        if (resultDataSet.Tables.Count != 0)
                        {
                            lblCompanyDetails.Text = resultDataSet.Tables["Company"].Rows[0]["lblCompanyDetails"].ToString();
                            lblCompanyName.Text = resultDataSet.Tables["Company"].Rows[0]["lblCompanyName"].ToString();
                            lblAddress.Text = resultDataSet.Tables["Company"].Rows[0]["lblAddress"].ToString();
                            lblAdvancedCompanyDetails.Text = resultDataSet.Tables["Company"].Rows[0]["lblAdvancedCompanyDetails"].ToString();
                            lblPhoneNo.Text = resultDataSet.Tables["Company"].Rows[0]["lblPhoneNo"].ToString();
                            lblEmailId.Text = resultDataSet.Tables["Company"].Rows[0]["lblEmailId"].ToString();
                            lblVATNo.Text = resultDataSet.Tables["Company"].Rows[0]["lblVATNo"].ToString();
                            lblPFNo.Text = resultDataSet.Tables["Company"].Rows[0]["lblPFNo"].ToString();
                            lblTinNo.Text = resultDataSet.Tables["Company"].Rows[0]["lblTinNo"].ToString();
                            lblRegistrationNo.Text = resultDataSet.Tables["Company"].Rows[0]["lblRegistrationNo"].ToString();
                            lblESINo.Text = resultDataSet.Tables["Company"].Rows[0]["lblESINo"].ToString();
                            lblPF.Text = resultDataSet.Tables["Company"].Rows[0]["lblPF"].ToString();
                            lblEPF.Text = resultDataSet.Tables["Company"].Rows[0]["lblEPF"].ToString();
                            lblPPF.Text = resultDataSet.Tables["Company"].Rows[0]["lblPPF"].ToString();
                            lblESI.Text = resultDataSet.Tables["Company"].Rows[0]["lblESI"].ToString();
                            lblDefineAdditionHeads.Text = resultDataSet.Tables["Company"].Rows[0]["lblDefineAdditionHeads"].ToString();
                            lblDefineAdditionHeadsHead1.Text = resultDataSet.Tables["Company"].Rows[0]["lblDefineAdditionHeadsHead1"].ToString();
                            lblDefineAdditionHeadsHead2.Text = resultDataSet.Tables["Company"].Rows[0]["lblDefineAdditionHeadsHead2"].ToString();
                            lblDefineAdditionHeadsHead3.Text = resultDataSet.Tables["Company"].Rows[0]["lblDefineAdditionHeadsHead3"].ToString();
                            lblDefineAdditionHeadsHead4.Text = resultDataSet.Tables["Company"].Rows[0]["lblDefineAdditionHeadsHead4"].ToString();
                            lblDefineAdditionHeadsHead5.Text = resultDataSet.Tables["Company"].Rows[0]["lblDefineAdditionHeadsHead5"].ToString();
                            lblDefineAdditionHeadsHead6.Text = resultDataSet.Tables["Company"].Rows[0]["lblDefineAdditionHeadsHead6"].ToString();
                            lblDefineAdditionHeadsHead7.Text = resultDataSet.Tables["Company"].Rows[0]["lblDefineAdditionHeadsHead7"].ToString();
                            lblDefineAdditionHeadsHead8Fix.Text = resultDataSet.Tables["Company"].Rows[0]["lblDefineAdditionHeadsHead8Fix"].ToString();
                            lblDefineAdditionHeadsHead10Fix.Text = resultDataSet.Tables["Company"].Rows[0]["lblDefineAdditionHeadsHead10Fix"].ToString();
                            lblFixedDeductionHeads.Text = resultDataSet.Tables["Company"].Rows[0]["lblFixedDeductionHeads"].ToString();
                            lblFixedDeductionHeadsHead1.Text = resultDataSet.Tables["Company"].Rows[0]["lblFixedDeductionHeadsHead1"].ToString();
                            lblFixedDeductionHeadsHead2.Text = resultDataSet.Tables["Company"].Rows[0]["lblFixedDeductionHeadsHead2"].ToString();
                            lblFixedDeductionHeadsHead3.Text = resultDataSet.Tables["Company"].Rows[0]["lblFixedDeductionHeadsHead3"].ToString();
                            lblFixedDeductionHeadsHead4.Text = resultDataSet.Tables["Company"].Rows[0]["lblFixedDeductionHeadsHead4"].ToString();
                            lblFixedDeductionHeadsHead5.Text = resultDataSet.Tables["Company"].Rows[0]["lblFixedDeductionHeadsHead5"].ToString();
                            lblDefineDeductionHeads.Text = resultDataSet.Tables["Company"].Rows[0]["lblDefineDeductionHeads"].ToString();
                            lblDefineDeductionHeadsHead1.Text = resultDataSet.Tables["Company"].Rows[0]["lblDefineDeductionHeadsHead1"].ToString();
                            lblDefineDeductionHeadsHead2.Text = resultDataSet.Tables["Company"].Rows[0]["lblDefineDeductionHeadsHead2"].ToString();
                            lblDefineDeductionHeadsHead3.Text = resultDataSet.Tables["Company"].Rows[0]["lblDefineDeductionHeadsHead3"].ToString();
                            lblDefineDeductionHeadsHead4.Text = resultDataSet.Tables["Company"].Rows[0]["lblDefineDeductionHeadsHead4"].ToString();
                            lblDefineDeductionHeadsHead5.Text = resultDataSet.Tables["Company"].Rows[0]["lblDefineDeductionHeadsHead5"].ToString();

                            // The two buttons are translated from the same row as the labels.
                            cmdsave.Text = resultDataSet.Tables["Company"].Rows[0]["cmdsave"].ToString();
                            cmdcancel.Text = resultDataSet.Tables["Company"].Rows[0]["cmdcancel"].ToString();
                        }
                    }
                }

                // With no user id in session, the page redirects here, before any user or company
                // data is loaded.
                if (Session["uid"] == null)
                {
                    Response.Redirect("Default.aspx");
                    return;
                }

                // Only DataTextField is set, so each item's value is the same as its displayed
                // user_name.
                DataTable users = TelreVo.BusinessObject.SelectMst_UserAll();
                if (users.Rows.Count > 0)
                {
                    chkuser.DataSource = users;
                    chkuser.DataTextField = "user_name";
                    chkuser.DataBind();
                }

                // RowId must be a numeric query-string value, or Convert.ToInt32 throws. If no
                // company matches it, for example RowId 0 for a new company, the boxes stay empty
                // except for the head names set after this block.
                DataTable dt = TelreVo.BusinessObject.SelectMst_Company(Convert.ToInt32(Request.QueryString["RowId"].ToString()));
                if (dt.Rows.Count > 0)
                {
                    txtComname.Text = dt.Rows[0]["CompanyName"].ToString();
                    //For Restricting UserType User to make changes in Company Nm!!
                    DataTable firstCompany = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), " select top 1 CompanyName from  mst_company where CompanyName <> 'DEMO' order by  CompanyId");
                    if (firstCompany.Rows.Count > 0)
                    {
                        if ((Database.ismultiusers == "0")
                         && ((firstCompany.Rows[0]["CompanyName"].ToString() == txtComname.Text.Trim())))
                        {
                            txtComname.Enabled = false;
                            txtComname.CssClass="form-control";
                        }

                    }

                    txtComDesc.Text = dt.Rows[0]["Description"].ToString();
                    txtComaddress.Text = dt.Rows[0]["Address"].ToString();
                    txtComPhone.Text = dt.Rows[0]["PhoneNo"].ToString();
                    txtComEmail.Text = dt.Rows[0]["EmailId"].ToString();
                    // Selects the drop-down item whose value matches the stored Vat_No.
                    txtComvat.Text = dt.Rows[0]["Vat_No"].ToString();
                    txtComPf.Text = dt.Rows[0]["Pf_No"].ToString();
                    txtComtan.Text = dt.Rows[0]["Tan_No"].ToString();
                    txtEmpDesignId.Text  = dt.Rows[0]["Reg_No"].ToString();
                    txtComEsi.Text = dt.Rows[0]["Esi_No"].ToString();
                    txtComPancard.Text = dt.Rows[0]["Pan_No"].ToString();
                    txtpf.Text  = dt.Rows[0]["Pf"].ToString();
                    txtesi.Text = dt.Rows[0]["ESI"].ToString();
                    txtfpf.Text  = dt.Rows[0]["Fpf"].ToString();

                    txtadd1.Text  = dt.Rows[0]["Addition1"].ToString();
                    txtadd2.Text  = dt.Rows[0]["Addition2"].ToString();
                    txtadd3.Text  = dt.Rows[0]["Addition3"].ToString();
                    txtadd4.Text  = dt.Rows[0]["Addition4"].ToString();
                    txtadd5.Text  = dt.Rows[0]["Addition5"].ToString();
                    txtadd6.Text  = dt.Rows[0]["Addition6"].ToString();
                    txtadd7.Text  = dt.Rows[0]["Addition7"].ToString();
                    txtadd8.Text  = dt.Rows[0]["Addition8"].ToString();
                    txtadd9.Text  = dt.Rows[0]["Addition9"].ToString();
                    

                    txtsub1.Text  = dt.Rows[0]["Ded1"].ToString();
                    txtsub2.Text  = dt.Rows[0]["Ded2"].ToString();
                    txtsub3.Text  = dt.Rows[0]["Ded3"].ToString();
                    txtsub4.Text  = dt.Rows[0]["Ded4"].ToString();
                    txtsub5.Text  = dt.Rows[0]["Ded5"].ToString();

                    // Deduction heads 4 and 5 end up showing PT and Loan-Advance whatever the
                    // stored FDed4 and FDed5 hold, because the fixed names are written after the
                    // stored values.
                    txtFDed5.Text = "Loan-Advance";
                    
                    txtFDed1.Text = dt.Rows[0]["FDed1"].ToString();
                    txtFDed2.Text = dt.Rows[0]["FDed2"].ToString();
                    txtFDed3.Text = dt.Rows[0]["FDed3"].ToString();
                    txtFDed4.Text = dt.Rows[0]["FDed4"].ToString();
                    txtFDed5.Text = dt.Rows[0]["FDed5"].ToString();

                    txtFDed5.Text = "Loan-Advance";
                    txtFDed4.Text = "PT";
                    txtppf.Text =dt.Rows[0]["PPF"].ToString();
                }

                // Addition heads 10 and 9 are always shown as Conveyance and Bonus, replacing any
                // stored Addition9. They are set even when no company row was found.
                txtadd10.Text = "Conveyance";
                txtadd9.Text = "Bonus";

                DataTable dtshowpayroll = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(),"select  Showpayroll from Dbo.Mst_CorpPolicy");
            }

        }

        protected void cmdsave_Click(object sender, EventArgs e)
        {
//apostrophe not work
char[] forbiddenChars = { '=', '<','>','/'};
// Each box is checked in turn for '=', '<', '>' or '/'. The first box that contains one is
// emptied, and the save stops with no message, so the user sees that box blank. For example, a
// phone entry of 080/123 clears txtComPhone and nothing is written.
if (txtComname.Text.IndexOfAny(forbiddenChars) >= 0)
{txtComname.Text=""; return;}
if (txtComDesc.Text.IndexOfAny(forbiddenChars) >= 0)
{txtComDesc.Text=""; return;}
if (txtComaddress.Text.IndexOfAny(forbiddenChars) >= 0)
{txtComaddress.Text=""; return;}
if (txtComPhone.Text.IndexOfAny(forbiddenChars) >= 0)
{txtComPhone.Text=""; return;}
if (txtComEmail.Text.IndexOfAny(forbiddenChars) >= 0)
{txtComEmail.Text=""; return;}
// For the drop-down, this checks the selected item's value.
if (txtComvat.Text.IndexOfAny(forbiddenChars) >= 0)
{txtComvat.Text=""; return;}
if (txtComPf.Text.IndexOfAny(forbiddenChars) >= 0)
{txtComPf.Text=""; return;}
if (txtComtan.Text.IndexOfAny(forbiddenChars) >= 0)
{txtComtan.Text=""; return;}
if (txtComReg.Text.IndexOfAny(forbiddenChars) >= 0)
{txtComReg.Text=""; return;}
if (txtComEsi.Text.IndexOfAny(forbiddenChars) >= 0)
{txtComEsi.Text=""; return;}
if (txtComPancard.Text.IndexOfAny(forbiddenChars) >= 0)
{txtComPancard.Text=""; return;}
if (txtpf.Text.IndexOfAny(forbiddenChars) >= 0)
{txtpf.Text=""; return;}
if (txtfpf.Text.IndexOfAny(forbiddenChars) >= 0)
{txtfpf.Text=""; return;}
if (txtesi.Text.IndexOfAny(forbiddenChars) >= 0)
{txtesi.Text=""; return;}

if (txtadd1.Text.IndexOfAny(forbiddenChars) >= 0)
{txtadd1.Text=""; return;}
if (txtadd2.Text.IndexOfAny(forbiddenChars) >= 0)
{txtadd2.Text=""; return;}
if (txtadd3.Text.IndexOfAny(forbiddenChars) >= 0)
{txtadd3.Text=""; return;}
if (txtadd4.Text.IndexOfAny(forbiddenChars) >= 0)
{txtadd4.Text=""; return;}
if (txtadd5.Text.IndexOfAny(forbiddenChars) >= 0)
{txtadd5.Text=""; return;}
if (txtadd6.Text.IndexOfAny(forbiddenChars) >= 0)
{txtadd6.Text=""; return;}
if (txtadd7.Text.IndexOfAny(forbiddenChars) >= 0)
{txtadd7.Text=""; return;}
if (txtadd8.Text.IndexOfAny(forbiddenChars) >= 0)
{txtadd8.Text=""; return;}
if (txtadd9.Text.IndexOfAny(forbiddenChars) >= 0)
{txtadd9.Text=""; return;}
if (txtadd10.Text.IndexOfAny(forbiddenChars) >= 0)
{txtadd10.Text=""; return;}

if (txtsub1.Text.IndexOfAny(forbiddenChars) >= 0)
{txtsub1.Text=""; return;}
if (txtsub2.Text.IndexOfAny(forbiddenChars) >= 0)
{txtsub2.Text=""; return;}
if (txtsub3.Text.IndexOfAny(forbiddenChars) >= 0)
{txtsub3.Text=""; return;}
if (txtsub4.Text.IndexOfAny(forbiddenChars) >= 0)
{txtsub4.Text=""; return;}
if (txtsub5.Text.IndexOfAny(forbiddenChars) >= 0)
{txtsub5.Text=""; return;}


if (txtFDed1.Text.IndexOfAny(forbiddenChars) >= 0)
{txtFDed1.Text=""; return;}
if (txtFDed2.Text.IndexOfAny(forbiddenChars) >= 0)
{txtFDed2.Text=""; return;}
if (txtFDed3.Text.IndexOfAny(forbiddenChars) >= 0)
{txtFDed3.Text=""; return;}
if (txtFDed4.Text.IndexOfAny(forbiddenChars) >= 0)
{txtFDed4.Text=""; return;}
if (txtFDed5.Text.IndexOfAny(forbiddenChars) >= 0)
{txtFDed5.Text=""; return;}
if (txtppf.Text.IndexOfAny(forbiddenChars) >= 0)
{txtppf.Text=""; return;}




            // A save goes ahead only if at least one of name, phone or e-mail has text. With all
            // three empty, the else branch shows only the input alert and nothing is written.
            if ((txtComname.Text.Length > 0) || (txtComPhone.Text.Length > 0) || (txtComEmail.Text.Length > 0))
            {

                // Blank rate boxes become "0" so the decimal.Parse calls below succeed. Any other
                // non-numeric text still throws and is reported by the catch as bad input.
                if (txtpf.Text.Length == 0)
                {
                    txtpf.Text = "0";
                }
                if (txtfpf.Text.Length == 0)
                {
                    txtfpf.Text = "0";
                }
                if (txtesi.Text.Length == 0)
                {
                    txtesi.Text = "0";
                }
                int flag=0;
                // RowId must be numeric, as in Page_Load. A value of 0 means insert and any other
                // value updates that CompanyId.
                int RowID = Convert.ToInt32(Request.QueryString["RowId"].ToString());
                if (RowID == 0)
                {
                    try
                    {
                        // Reads the highest companyId before the insert, with isnull turning an
                        // empty table into 0.
                        DataTable maxCompanyRows = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(),
                            "select isnull(Max(companyId),0)as companyId from dbo.mst_company");
                        // An empty PPF box becomes 0.0 for the same parsing reason.
                        if (txtppf.Text.Length <= 0)
                        { txtppf.Text = "0.0"; }


                        // The returned flag drives the messages below: 1 shows the duplicate
                        // alert, 9 shows the query-error alert, and any other value counts as
                        // saved.
                        flag = TelreVo.BusinessObject.InsertMst_Company(txtComname.Text.Trim(), txtComReg.Text, 
                        txtComaddress.Text.Trim(), txtComPhone.Text,   txtComEmail.Text, txtComvat.Text, 
                        txtComPf.Text,  txtComtan.Text, txtEmpDesignId.Text, txtComEsi.Text,   txtComPancard.Text, 
                        decimal.Parse(txtpf.Text),decimal.Parse( txtfpf.Text), decimal.Parse(txtesi.Text),
                        txtadd1.Text, txtadd2.Text, txtadd3.Text, txtadd4.Text, txtadd5.Text, 
                        txtadd6.Text, txtadd7.Text, txtadd8.Text, txtadd9.Text, txtadd10.Text,
                        txtsub1.Text,txtsub2.Text, txtsub3.Text, txtsub4.Text, txtsub5.Text,
                        txtFDed1.Text,txtFDed2.Text, txtFDed3.Text, txtFDed4.Text, txtFDed5.Text,
                            decimal.Parse(txtppf.Text));
                        //give the administrator users access to the new company
                        if (maxCompanyRows.Rows.Count > 0)
                        {

                            // Chooses between a table that was empty before this insert (0) and
                            // one that already held companies.
                            if (maxCompanyRows.Rows[0]["companyId"].ToString() == "0")
                            {
                                // Appends a comma and the current highest companyId to company_per
                                // for every user whose Parent_user_id is 1. For example, "1,2"
                                // becomes "1,2,3" when the new id is 3.
                                string query = "Update dbo.mst_user set company_per=company_per+','+convert(varchar(10),(select Max(companyId) from dbo.mst_company)) where Parent_user_id=1";
                                Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), query);
                            }
                            else
                            {
                                string lguserid = Session["uid"].ToString();
                                string query = "Update dbo.mst_user set company_per=company_per+','+convert(varchar(10),(select Max(companyId) from dbo.mst_company)) where Parent_user_id=1";
                                Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), query);
                            }
                            // Re-reads the current user's row so Session["Company_per"] matches
                            // the list just updated. Session["uid"] is joined into the SQL as a
                            // number.
                            DataTable currentUser = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(),"select * from dbo.mst_user where user_Id=" + Session["uid"].ToString());
                            if (currentUser.Rows.Count>0)
                            {
                                Session["Company_per"] = currentUser.Rows[0]["Company_per"].ToString();
                            }
                        }


                    }
                    catch (Exception topException)
                    {
                        String inputErrorKey = "vv";
                        String inputErrorScript = "<script> alert('Message: Please check your input')</script>";
                        Page.RegisterStartupScript(inputErrorKey, inputErrorScript.ToString());
                        return;
                    }
                }
                else
                {
                    try
                    {

                        // An empty PPF box is defaulted here too, because the update path parses
                        // it the same way.
                        if (txtppf.Text.Length <= 0)
                        { txtppf.Text = "0.0"; }
                        // Takes the same argument order as the insert, with RowID passed just
                        // before PPF to choose the row to update.
                        flag = TelreVo.BusinessObject.UpdateMst_Company(txtComname.Text, txtComReg.Text, txtComaddress.Text, txtComPhone.Text, txtComEmail.Text
                           , txtComvat.Text, txtComPf.Text, txtComtan.Text, txtEmpDesignId.Text, txtComEsi.Text
                           , txtComPancard.Text, decimal.Parse(txtpf.Text),decimal.Parse(txtfpf.Text), Convert.ToDecimal(txtesi.Text), txtadd1.Text,
                            txtadd2.Text, txtadd3.Text, txtadd4.Text, txtadd5.Text, txtadd6.Text,
                            txtadd7.Text, txtadd8.Text, txtadd9.Text, txtadd10.Text, txtsub1.Text,
                            txtsub2.Text, txtsub3.Text, txtsub4.Text, txtsub5.Text, txtFDed1.Text,
                            txtFDed2.Text, txtFDed3.Text, txtFDed4.Text, txtFDed5.Text, RowID, decimal.Parse(txtppf.Text));
                    }
                    catch (Exception topException)
                    {
                        String inputErrorKey = "vv";
                        String inputErrorScript = "<script> alert('Message: Please check your input')</script>";
                        Page.RegisterStartupScript(inputErrorKey, inputErrorScript.ToString());
                        return;
                    }

                }



                // Duplicate: the alert is shown and focus returns to the name box so the user can
                // change it.
                if (flag == 1)
                {
                    String duplicateKey = "vv";
                    String duplicateScript = "<script> alert('Message: This Record Alaready Exist')</script>";
                    Page.RegisterStartupScript(duplicateKey, duplicateScript.ToString());
                    txtComname.Focus();
                    return;
                }
                // Query error: the alert is shown and focus moves to the e-mail box, and the page
                // stays open.
                if (flag == 9)
                {
                    String queryErrorKey = "vv";
                    String queryErrorScript = "<script> alert('Message: Error In Executing Query')</script>";
                    Page.RegisterStartupScript(queryErrorKey, queryErrorScript.ToString());
                    txtComEmail.Focus();
                    return;
                }



                String savedKey = "vv";
                String savedScript = "<script> alert('Message: Your Record Successfully Saved')</script>";
                // Success registers the saved alert, then Response.Redirect ends this response and
                // sends the browser to CompanyList.aspx.
                Page.RegisterStartupScript(savedKey, savedScript.ToString());
                Response.Redirect("CompanyList.aspx");

            }
            else
            {
                // Reached when name, phone and e-mail are all empty.
                String inputErrorKey = "vv";
                String inputErrorScript = "<script> alert('Message: Please check your input')</script>";
                Page.RegisterStartupScript(inputErrorKey, inputErrorScript.ToString());
            }
        }

        protected void cmdcancel_Click(object sender, EventArgs e)
        {
            // Leaves for the company list without checking or saving anything.
            Response.Redirect("CompanyList.aspx");
        }
    }
