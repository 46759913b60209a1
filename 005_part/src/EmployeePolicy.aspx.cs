/*
 * Loads one attendance policy row from dbo.Mst_EmpOfficeTime into an ASP.NET form and writes the
 * form back as an insert or an update. The RowId query-string value picks the row on load, and on
 * save it decides between an insert (0) and an update (any other id). Page_Load does its work only
 * on the first request: it tries to add two columns, sets layout and language texts, then fills
 * the controls from two queries on the same row. cmdsave_Click turns the HH:MM boxes into decimals
 * and builds one SQL statement by concatenation through sqlstr and val, then redirects to
 * EmployeepolicyList.aspx. The change handlers keep the late-mark list, the half-day hour and the
 * single-punch choice in step with other inputs.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class EmployeePolicy : System.Web.UI.Page
{
    /// <summary>
    /// Runs on every request, but all of its work sits inside the first-load branch. On a postback
    /// the controls keep what the user posted, and the click and change handlers below act on those
    /// values.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Marks the response as not cacheable, so the browser asks for the form again instead of
        // showing a stored copy of the policy.
        Response.Cache.SetCacheability(HttpCacheability.NoCache);

        // Everything below is first-load setup. Running it on a postback would reload the row and
        // overwrite the user's edits before cmdsave_Click reads them.
        if (!IsPostBack)
        {
            // Tries to add the cl column that backs the short-leave checkbox. When the column
            // already exists the ALTER fails and the empty catch lets the page go on, so this
            // costs one failing statement on each first load.
            try { Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), " Alter Table dbo.Mst_EmpOfficeTime Add cl int "); }
            catch (Exception ex) { }
            // Same pattern for chkIsRotate. The NOT NULL column carries a default of 1, so rows
            // that already exist get 1 when the column is first created.
            try { Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "ALTER TABLE dbo.Mst_EmpOfficeTime ADD chkIsRotate INT NOT NULL CONSTRAINT DF_Mst_EmpOfficeTime_chkIsRotate DEFAULT (1)"); }
            catch (Exception ex) { }

            // A menutype of "H" gives the full-width container and any other value gives the
            // fixed-width one. The card header class is the same in both branches.
            if (Database.menutype == "H")
            {
                Employeepolicy.Attributes.Add("class", "container-fluid");
                cardheadergreen.Attributes.Add("class", "card-header card-header-warning card-header-green");
            }
            else
            {
                Employeepolicy.Attributes.Add("class", "container");
                cardheadergreen.Attributes.Add("class", "card-header card-header-warning card-header-green");
            }

            try
            {
                // The IsRealtimeCloud flag is read from the connectionStrings section, not
                // appSettings. A value of "1" shows the extra-deduction panel and anything else
                // hides it.
                if (System.Configuration.ConfigurationManager.ConnectionStrings["IsRealtimeCloud"].ConnectionString.ToString() == "1")
                {
                    PnlExtradeduction.Visible = true;
                }
                else
                {
                    PnlExtradeduction.Visible = false;
                }
            }
            catch (Exception ex)
            {
                // When the entry is absent, the indexer returns null and reading ConnectionString
                // throws, so the panel is shown by default.
                PnlExtradeduction.Visible = true;
            }


            #region For Language
            // Translated captions come from ~/App_Data/<language>.xml. With no language in
            // session, the markup's own texts stay. The file needs an EmployeePolicy table whose
            // first row has one column for each control name read below.
            if (Session["language"] != null)
            {
                string LangProvider = Session["language"].ToString().Trim();
                System.Xml.XmlTextReader xmlreader = new System.Xml.XmlTextReader(Server.MapPath("~/App_Data/" + LangProvider + ".xml"));
                System.Data.DataSet ds = new System.Data.DataSet();
                ds.ReadXml(xmlreader);
                xmlreader.Close();

                // This only checks that the file produced some table. A file without the
                // EmployeePolicy table, or without one of the listed columns, throws here and
                // stops the page load.
                if (ds.Tables.Count != 0)
                {
                    //For 'EmployeePolicy.aspx'.
                    lblEmployeesPolicyDetails.Text = ds.Tables["EmployeePolicy"].Rows[0]["lblEmployeesPolicyDetails"].ToString();
                    lblPolicyName.Text = ds.Tables["EmployeePolicy"].Rows[0]["lblPolicyName"].ToString();
                    lblAdvancedEmployeePolicyDetails.Text = ds.Tables["EmployeePolicy"].Rows[0]["lblAdvancedEmployeePolicyDetails"].ToString();
                    lblPermittedLateArrival.Text = ds.Tables["EmployeePolicy"].Rows[0]["lblPermittedLateArrival"].ToString();
                    lblPermitedEarlyDeparture.Text = ds.Tables["EmployeePolicy"].Rows[0]["lblPermitedEarlyDeparture"].ToString();
                    lblMarkasHalfDayifworkinghourLessThan.Text = ds.Tables["EmployeePolicy"].Rows[0]["lblMarkasHalfDayifworkinghourLessThan"].ToString();
                    lblMarkasAbsentifworkinghourLessThan.Text = ds.Tables["EmployeePolicy"].Rows[0]["lblMarkasAbsentifworkinghourLessThan"].ToString();
                    lblLateArrival.Text = ds.Tables["EmployeePolicy"].Rows[0]["lblLateArrival"].ToString();
                    lblEarlyDeparture.Text = ds.Tables["EmployeePolicy"].Rows[0]["lblEarlyDeparture"].ToString();
                    lblOtherEmployeePolicyDetails.Text = ds.Tables["EmployeePolicy"].Rows[0]["lblOtherEmployeePolicyDetails"].ToString();
                    lblRequiredPunchesInDay.Text = ds.Tables["EmployeePolicy"].Rows[0]["lblRequiredPunchesInDay"].ToString();
                    lblSinglePunchOnly.Text = ds.Tables["EmployeePolicy"].Rows[0]["lblSinglePunchOnly"].ToString();
                    lblEnableLateCommingSetting.Text = ds.Tables["EmployeePolicy"].Rows[0]["lblEnableLateCommingSetting"].ToString();

                    // The " (CL)" suffix is added in code, so the translated text for RdCutLeave
                    // is stored without it.
                    RdCutLeave.Text = ds.Tables["EmployeePolicy"].Rows[0]["RdCutLeave"].ToString()+" (CL)";
                    lblNoOfLateInaMonth.Text = ds.Tables["EmployeePolicy"].Rows[0]["lblNoOfLateInaMonth"].ToString();
                    lblCutDays.Text = ds.Tables["EmployeePolicy"].Rows[0]["lblCutDays"].ToString();
                    // The lunch-as-overtime checkbox caption is blanked instead of being read from
                    // the language file.
                    ChkShowLunchAsOt.Text = "";
                    chkotcal.Text = ds.Tables["EmployeePolicy"].Rows[0]["chkotcal"].ToString();
                    chkmaxot.Text = ds.Tables["EmployeePolicy"].Rows[0]["chkmaxot"].ToString();
                    lblIgnoreOvertime.Text = ds.Tables["EmployeePolicy"].Rows[0]["lblIgnoreOvertime"].ToString();
                    cmdsave.Text = ds.Tables["EmployeePolicy"].Rows[0]["cmdsave"].ToString();
                    cmdcancel.Text = ds.Tables["EmployeePolicy"].Rows[0]["cmdcancel"].ToString();
                }
            }
            #endregion For Language

            Title = "File-> Employee Policy";
            // Default lunch-as-overtime time for a new policy; the row's ShowLunchAsOtTime
            // replaces it further down when one exists.
            txtShowLunchAsOt.Value = "00:00";

            // With no user id in session the page redirects to Default.aspx. Response.Redirect
            // ends the response, so none of the loading below runs.
            if (Session["uid"] == null)
            {
                Response.Redirect("Default.aspx");
            }
            else
            {
                // RowId must be present and numeric, because Convert.ToInt32 throws on a missing
                // or non-numeric value. The time columns pass through dbo.FmtTime, so the boxes
                // receive formatted text and not the stored decimals.
                DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(),
                            "   SELECT cl,txtLate1,txtLate2,txtLate3,txtLate4,cboLateded1,cboLateded2,cboLateded3,cboLateded4,txtEalry1,txtEalry2,txtEalry3,txtEalry4,cboEarlyded1,cboEarlyded2,cboEarlyded3,cboEarlyded4, IgnoreOTSetting ,chkhrsinday,hrsforday,hrsinday ,Maxotintmonth ,maxotsetting," +
                            "[OTimePoliceId],[OfficeTimePolicyName],dbo.FmtTime([LateHour]) as  [LateHour],dbo.FmtTime([EarlyHour]) as  [EarlyHour],  dbo.FmtTime([DayMaxworkHour]) as [DayMaxworkHour]," +
                            "dbo.FmtTime([PresentDuration]) as [PresentDuration],   dbo.FmtTime([HalfDayWorkHour]) as [HalfDayWorkHour],dbo.FmtTime([HalfDayAbsentHour]) as [HalfDayAbsentHour],[RoundClock]," +
                            "  [TimeLoss],[HalfDay],[ShortLeave],[OverStay],[OverTime],[OTRate],[RequiredPunch],[SinglePunchValue]   ,LateTime,LateArrival,Showforlate,EarlyDept,Showforealry,chkisRotate FROM [Mst_EmpOfficeTime] " +
                            " WHERE   [OTimePoliceId] = " + Convert.ToInt32(Request.QueryString["RowId"].ToString()) + " ORDER BY [OTimePoliceId]  ");

                // A RowId of 0, or an id with no row, returns nothing and falls to the else
                // branch, which prepares an empty form for a new policy.
                if (dt.Rows.Count > 0)
                {
                    // Lookups on a DataRow column name fall back to a case-insensitive match, so
                    // txtlate2 finds the txtLate2 column selected above. The same holds for
                    // cbolateded1 and cboLateded1.
                    txtlate1.Value = dt.Rows[0]["txtLate1"].ToString();
                    txtlate2.Value = dt.Rows[0]["txtlate2"].ToString();
                    txtlate3.Value = dt.Rows[0]["txtlate3"].ToString();
                    txtlate4.Value = dt.Rows[0]["txtlate4"].ToString();

                    txtEalry1.Value = dt.Rows[0]["txtEalry1"].ToString();
                    txtEalry2.Value = dt.Rows[0]["txtEalry2"].ToString();
                    txtEalry3.Value = dt.Rows[0]["txtEalry3"].ToString();
                    txtEalry4.Value = dt.Rows[0]["txtEalry4"].ToString();

                    // Blank tier times become 00:00, so every tier box holds HH:MM text.
                    // cmdsave_Click stores that text back unchanged.
                    if (txtlate1.Value.Trim() == "") { txtlate1.Value = "00:00"; }
                    if (txtlate2.Value.Trim() == "") { txtlate2.Value = "00:00"; }
                    if (txtlate3.Value.Trim() == "") { txtlate3.Value = "00:00"; }
                    if (txtlate4.Value.Trim() == "") { txtlate4.Value = "00:00"; }

                    if (txtEalry1.Value.Trim() == "") { txtEalry1.Value = "00:00"; }
                    if (txtEalry2.Value.Trim() == "") { txtEalry2.Value = "00:00"; }
                    if (txtEalry3.Value.Trim() == "") { txtEalry3.Value = "00:00"; }
                    if (txtEalry4.Value.Trim() == "") { txtEalry4.Value = "00:00"; }

                    // Setting Text on a list control selects the item whose value equals the
                    // stored text.
                    cbolateded1.Text = dt.Rows[0]["cbolateded1"].ToString();
                    cbolateded2.Text = dt.Rows[0]["cbolateded2"].ToString();
                    cbolateded3.Text = dt.Rows[0]["cbolateded3"].ToString();
                    cbolateded4.Text = dt.Rows[0]["cbolateded4"].ToString();

                    cboEarlyded1.Text = dt.Rows[0]["cboEarlyded1"].ToString();
                    cboEarlyded2.Text = dt.Rows[0]["cboEarlyded2"].ToString();
                    cboEarlyded3.Text = dt.Rows[0]["cboEarlyded3"].ToString();
                    cboEarlyded4.Text = dt.Rows[0]["cboEarlyded4"].ToString();

                    IgnoreOTSetting.Value = dt.Rows[0]["IgnoreOTSetting"].ToString();
                    // A blank value, or one that is only a colon, is shown as 00:00.
                    if (IgnoreOTSetting.Value == "" || IgnoreOTSetting.Value == ":") { IgnoreOTSetting.Value = "00:00"; }

                    txtpolicyname.Text = dt.Rows[0]["OfficeTimePolicyName"].ToString();
                    // A four-character time is padded to five, so 9:30 becomes 09:30 and each box
                    // shows HH:MM. The padding changes only the in-memory DataTable, not the
                    // database.
                    if (dt.Rows[0]["LateHour"].ToString().Length == 4)
                    {
                        dt.Rows[0]["LateHour"] = "0" + dt.Rows[0]["LateHour"].ToString();
                    }
                    txtlatearrival.Value = dt.Rows[0]["LateHour"].ToString();
                    if (dt.Rows[0]["EarlyHour"].ToString().Length == 4)
                    {
                        dt.Rows[0]["EarlyHour"] = "0" + dt.Rows[0]["EarlyHour"].ToString();
                    }
                    txtearlydeparture.Value = dt.Rows[0]["EarlyHour"].ToString();

                    if (dt.Rows[0]["DayMaxworkHour"].ToString().Length == 4)
                    {
                        dt.Rows[0]["DayMaxworkHour"] = "0" + dt.Rows[0]["DayMaxworkHour"].ToString();
                    }
                    txtmaxworkinghour.Text = dt.Rows[0]["DayMaxworkHour"].ToString();
                    if (dt.Rows[0]["PresentDuration"].ToString().Length == 4)
                    {
                        dt.Rows[0]["PresentDuration"] = "0" + dt.Rows[0]["PresentDuration"].ToString();
                    }
                    txtdurationformakingpresent.Value = dt.Rows[0]["PresentDuration"].ToString();
                    if (dt.Rows[0]["HalfDayWorkHour"].ToString().Length == 4)
                    {
                        dt.Rows[0]["HalfDayWorkHour"] = "0" + dt.Rows[0]["HalfDayWorkHour"].ToString();
                    }
                    txtmaxworkinghourhalf.Text = dt.Rows[0]["HalfDayWorkHour"].ToString();
                    if (dt.Rows[0]["HalfDayAbsentHour"].ToString().Length == 4)
                    {
                        dt.Rows[0]["HalfDayAbsentHour"] = "0" + dt.Rows[0]["HalfDayAbsentHour"].ToString();
                    }
                    txtmaxabsentsortday.Value = dt.Rows[0]["HalfDayAbsentHour"].ToString();

                    // Convert.ToBoolean on a string accepts only "True" or "False" (any case).
                    // These bit columns must therefore be non-null, because the empty string from
                    // a NULL throws.
                    chkhalfdaymaking.Checked = System.Convert.ToBoolean(dt.Rows[0]["HalfDay"].ToString());
                    chkoverstayallow.Checked = System.Convert.ToBoolean(dt.Rows[0]["OverStay"].ToString());
                    chkovertimeallow.Checked = System.Convert.ToBoolean(dt.Rows[0]["OverTime"].ToString());
                    chkroundclock.Checked = System.Convert.ToBoolean(dt.Rows[0]["RoundClock"].ToString());
                    // The short-leave checkbox is read from the cl column, not from ShortLeave.
                    // Saving writes the same checkbox to both columns.
                    chkshortleavemaking.Checked = dt.Rows[0]["cl"].ToString() == "1" ? true:false;
                    chkconsidertimeless.Checked = System.Convert.ToBoolean(dt.Rows[0]["TimeLoss"].ToString());
                    txtovertimerate.Text = dt.Rows[0]["OTRate"].ToString();
                    // Each stored value has to match one of the items in its drop-down.
                    cboRequiredpunchinday.SelectedValue = dt.Rows[0]["RequiredPunch"].ToString();
                    cbosinglepunchonly.SelectedValue = dt.Rows[0]["SinglePunchValue"].ToString();

                    // Rotation is switched on whatever chkIsRotate holds in the row. It is set
                    // again after the if/else, so the new-policy form gets it too.
                    chkisRotate.Checked = true;

                    // LateTime holds the late-penalty mode. "CutDays" or "CutLeave" picks the
                    // matching radio button, and any other value leaves both unchecked.
                    RdCutDays.Checked = dt.Rows[0]["LateTime"].ToString().Trim() == "CutDays" ? true : false;
                    RdCutLeave.Checked = dt.Rows[0]["LateTime"].ToString().Trim() == "CutLeave" ? true : false;
                    // The late-mark list depends on the mode. Cutting leave offers only Full Day,
                    // while cutting days, or no mode, offers the 0 and percentage steps. Both
                    // radio handlers repeat the same rebuild.
                    DropDownList1.Items.Clear();
                    if (RdCutLeave.Checked == true)
                    {
                        DropDownList1.Items.Add("Full Day");
                    }
                    else
                    {
                        DropDownList1.Items.Add("0");
                        DropDownList1.Items.Add("0%");
                        DropDownList1.Items.Add("25%");
                        DropDownList1.Items.Add("50%");
                        DropDownList1.Items.Add("75%");
                        DropDownList1.Items.Add("100%");
                    }

                    // These settings are compared with "1" after trimming, rather than converted
                    // with Convert.ToBoolean like the bit columns above, because cmdsave_Click
                    // writes them as 1 or 0.
                    chkotcal.Checked = (dt.Rows[0]["chkhrsinday"].ToString().Trim() == "1" ? true : false);
                    chkmaxot.Checked = (dt.Rows[0]["maxotsetting"].ToString().Trim()=="1" ? true : false);
                    // These three values are stored and shown as plain text and are not converted
                    // here.
                    txtmoofhrs.Text = dt.Rows[0]["hrsforday"].ToString().Trim();
                    txtequaltoday.Text = (dt.Rows[0]["hrsinday"].ToString().Trim());
                    txtotinmonth.Text = dt.Rows[0]["Maxotintmonth"].ToString().Trim();


                    // A second read of the same row with SELECT * picks up the late-count,
                    // lunch-overtime and active-flag columns that the first query does not list.
                    DataTable policyRows = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "select * from  dbo.Mst_EmpOfficeTime Where OTimePoliceId= " + Convert.ToInt32(Request.QueryString["RowId"].ToString()) + "");

                    if (policyRows.Rows.Count > 0)
                    {
                        Cbonooflate.Text = policyRows.Rows[0]["NoOfLateInAMonth"].ToString();

                        // LateSettingEnable is compared with "True", the string form of a bit
                        // value. chkActiveEralygoing and chkativelate are compared with "1", since
                        // save writes them as 1 or 0.
                        if (policyRows.Rows[0]["LateSettingEnable"].ToString() == "True")
                        {
                            chkLateactive.Checked = true;
                        }
                        else
                        {
                            chkLateactive.Checked = false;
                        }

                        if (policyRows.Rows[0]["chkActiveEralygoing"].ToString() == "1")
                        {
                            chkActiveEralygoing.Checked = true;
                        }
                        else
                        {
                            chkActiveEralygoing.Checked = false;
                        }

                        if (policyRows.Rows[0]["chkativelate"].ToString() == "1")
                        {
                            chkativelate.Checked = true;
                        }
                        else
                        {
                            chkativelate.Checked = false;
                        }
                        

                        // This has to run after the list rebuild above, so the stored MarkifLate
                        // text can select one of the items now in the list.
                        DropDownList1.Text = policyRows.Rows[0]["MarkifLate"].ToString().Trim();
                        // txtlatetime gets the LateTime column, the same CutDays or CutLeave text
                        // that picked the radio button.
                        txtlatetime.Text = policyRows.Rows[0]["LateTime"].ToString().Trim();
                        txtShowLunchAsOt.Value = policyRows.Rows[0]["ShowLunchAsOtTime"].ToString().Trim();
                        // EnableShowLunchAsOt comes back as the string form of a bit, so only
                        // "True" checks the box.
                        if (policyRows.Rows[0]["EnableShowLunchAsOt"].ToString().Trim() == "True")
                            ChkShowLunchAsOt.Checked = true;
                        else
                            ChkShowLunchAsOt.Checked = false;
                    }
                }
                else
                {
                    // New-policy form: the percentage list matches the default where neither radio
                    // button is checked, and both time boxes start at 00:00.
                    DropDownList1.Items.Add("0");
                    DropDownList1.Items.Add("0%");
                    DropDownList1.Items.Add("25%");
                    DropDownList1.Items.Add("50%");
                    DropDownList1.Items.Add("75%");
                    DropDownList1.Items.Add("100%");

                    txtShowLunchAsOt.Value = "00:00";
                    IgnoreOTSetting.Value = "00:00";
                }

                // Applies to both the loaded and the new-policy form.
                chkisRotate.Checked = true;
            }
        }
    }
    #region Convert Bool to Binary
    /// <summary>
    /// Returns the flag as the text "1" or "0", so it can be concatenated straight into the SQL
    /// statements in cmdsave_Click.
    /// </summary>
    private string val(Boolean a)
    {
        if (a) { return "1"; } else { return "0"; }
    }
    /// <summary>
    /// The same 1/0 mapping as val, but it takes the CheckBox itself and returns an int. It is used
    /// for the cl column.
    /// </summary>
    private int boltoint(CheckBox chk)
    {
        int intcheck=0;
        if (chk.Checked)
        {
            intcheck = 1;
        }
        return intcheck;
    }
    #endregion Convert Bool to Binary

    /// <summary>
    /// Doubles every single quote so the text can sit inside a '...' literal in the concatenated
    /// SQL; for example, it's becomes it''s. A null becomes an empty string, so the column receives
    /// '' and not NULL.
    /// </summary>
    private string sqlstr(string a)
    {
        if (a == null) { return ""; }
        return a.Replace("'", "''");
    }

    #region saving code

    /// <summary>
    /// Checks a set of text fields for forbidden characters, converts the time boxes to decimals,
    /// then inserts or updates according to RowId. On success it redirects to the list.
    /// </summary>
    protected void cmdsave_Click(object sender, EventArgs e)
    {
        // A field that contains = < > or / is cleared and the save stops without a message.
        // Because each check returns, only the first offending field is cleared on each click.
        char[] chkspecialcharacter={'=','<','>','/'};

        if (txtpolicyname.Text.IndexOfAny(chkspecialcharacter) >= 0)
        {
            txtpolicyname.Text = "";
            return;
        }
        if (txtlatearrival.Value.IndexOfAny(chkspecialcharacter) >= 0)
        {
            txtlatearrival.Value = "";
            return;
        }
        if (txtearlydeparture.Value.IndexOfAny(chkspecialcharacter) >= 0)
        {
            txtearlydeparture.Value = "";
            return;
        }
        if (txtmaxworkinghour.Text.IndexOfAny(chkspecialcharacter) >= 0)
        {
            txtmaxworkinghour.Text = "";
            return;
        }

        if (txtdurationformakingpresent.Value.IndexOfAny(chkspecialcharacter) >= 0)
        {
            txtdurationformakingpresent.Value = "";
            return;
        }
        if (txtmaxworkinghourhalf.Text.IndexOfAny(chkspecialcharacter) >= 0)
        {
            txtmaxworkinghourhalf.Text = "";
            return;
        }

        if (txtmaxabsentsortday.Value.IndexOfAny(chkspecialcharacter) >= 0)
        {
            txtmaxabsentsortday.Value = "";
            return;
        }

        if (txtovertimerate.Text.IndexOfAny(chkspecialcharacter) >= 0)
        {
            txtovertimerate.Text = "";
            return;
        }

       int permitted = 0;

       // The selected late-mark item text, such as 50% or Full Day. It is stored in MarkifLate.
       String Showforlate = DropDownList1.Text.Trim();

        decimal permittedlatearrival = 0;
        decimal permittededrdepartuer = 0;
        decimal Noofmaxhoruinday = 0;
        decimal Presentdurationhour = 0;
        decimal HalfDayhourstart = 0;
        decimal Sortdayhourwithabsentday = 0;
        decimal otratedecimal = 0;

        // Each time is stored as a decimal by swapping the colon for a period, so 09:30 becomes
        // 9.30. The minutes stay as the two digits after the point and are not a fraction of an
        // hour.
        permittedlatearrival = Convert.ToDecimal(txtlatearrival.Value.ToString().Replace(':', '.'));
        permittededrdepartuer = Convert.ToDecimal(txtearlydeparture.Value.ToString().Replace(':', '.'));
        Noofmaxhoruinday = Convert.ToDecimal(txtmaxworkinghour.Text.ToString().Replace(':', '.'));
        Presentdurationhour = Convert.ToDecimal(txtdurationformakingpresent.Value.ToString().Replace(':', '.').Trim());
        HalfDayhourstart = Convert.ToDecimal(txtmaxworkinghourhalf.Text.ToString().Replace(':', '.'));

        // The value written to DayMaxworkHour is the present duration, not the maximum-hours box
        // parsed above. The half-day start parsed above is also recomputed from it.
        Noofmaxhoruinday = Presentdurationhour;

        // Worked example: a present duration of 08:00 gives 8.00 and a half-day start of 7.99, and
        // 08:30 gives 8.29. A zero or negative duration stores 0.00.
        if (Noofmaxhoruinday > 0.0M)
        {
            HalfDayhourstart = Noofmaxhoruinday - 0.01M;
        }
        else
        {
            HalfDayhourstart = 0.00M;
        }
        Sortdayhourwithabsentday = Convert.ToDecimal(txtmaxabsentsortday.Value.ToString().Replace(':', '.'));
        // An empty overtime rate is stored as 0. Any other text goes through decimal.Parse.
        if (txtovertimerate.Text.ToString().Trim().Length == 0)
        {
            otratedecimal = 0;
        }
        else
        {
            otratedecimal = decimal.Parse(txtovertimerate.Text.ToString());
        }

        // RowId 0 means a new policy. Any other number updates the row with that OTimePoliceId.
        int RowId = Convert.ToInt32(Request.QueryString["RowId"].ToString());

        if (RowId == 0)
        {
            try
            {
                String EnableShowLunchAsOt = "";
                // On insert, a lunch time shorter than three characters falls back to 00:00, while
                // the update branch writes the box as entered. In this branch the local holds the
                // time text; in the update branch the same name holds the 1/0 flag.
                if (txtShowLunchAsOt.Value.Length < 3)
                { EnableShowLunchAsOt = "00:00"; }
                else { EnableShowLunchAsOt = txtShowLunchAsOt.Value.Trim(); }

                // Only the insert path checks for a duplicate name, comparing the trimmed name
                // exactly. On a match it alerts, puts focus on the name box and returns without
                // writing.
                if (Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "select  OfficeTimePolicyName from  dbo.Mst_EmpOfficeTime" +
                    " where OfficeTimePolicyName='" + sqlstr(txtpolicyname.Text.ToString().Trim()) + "'").Rows.Count > 0)
                {
                  string  script1 = "<script> alert('Message: This Employee Office Time Policy Already Exist')</script>";
                  this.Page.RegisterStartupScript("vv", script1.ToString());
                    txtpolicyname.Focus();
                    return;
                }

                // latetime stays empty when neither radio button is checked, so LateTime is stored
                // as ''.
                string latetime = "";
                if (RdCutDays.Checked == true)
                { latetime = "CutDays"; }
                else if (RdCutLeave.Checked == true)
                { latetime = "CutLeave"; }

                int activeearlygoing = 0; int chkactivelate = 0; int chkisrotate = 0;
                if (chkativelate.Checked) { chkactivelate = 1; }
                if (chkActiveEralygoing.Checked) { activeearlygoing = 1; }
                if (chkisRotate.Checked) { chkisrotate = 1; }

                // The column list must line up one-to-one with the value list below. ShortLeave
                // and cl both receive the short-leave checkbox, and chkIsRotate comes last.
                String NewEmpTimeInsert = "Insert into dbo.Mst_EmpOfficeTime(OfficeTimePolicyName,LateHour,EarlyHour,DayMaxworkHour,PresentDuration,HalfDayWorkHour,HalfDayAbsentHour,RoundClock,TimeLoss,HalfDay,ShortLeave,OverStay" +
                ",OverTime,OTRate,RequiredPunch,SinglePunchValue,By_User,LateSettingEnable" +
                ",NoOfLateInAMonth,MarkifLate,LateTime,EnableShowLunchAsOt,ShowLunchAsOtTime,chkhrsinday,hrsforday,hrsinday ,Maxotintmonth ,maxotsetting,IgnoreOTSetting,txtLate1,txtLate2,txtLate3,txtLate4,cboLateded1,cboLateded2,cboLateded3,cboLateded4,txtEalry1" +
                       ",txtEalry2,txtEalry3,txtEalry4,cboEarlyded1,cboEarlyded2,cboEarlyded3,cboEarlyded4,chkativelate,chkActiveEralygoing ,cl,chkIsRotate) ";
                // Decimals and ints are concatenated unquoted, and text values are quoted through
                // sqlstr. int.Parse of the punch and late-count lists throws on non-numeric text
                // and lands in the catch. Here the chkativelate and chkActiveEralygoing flags are
                // quoted, while the update writes them bare.
                String NewEmpTimeValues = " Values(N'" + sqlstr(txtpolicyname.Text.ToString().Trim()) + "'," + permittedlatearrival + "," + permittededrdepartuer + ","
                    + Noofmaxhoruinday + "," + Presentdurationhour + "," + HalfDayhourstart + "," + Sortdayhourwithabsentday + "," + val(chkroundclock.Checked) + ","
                + val(chkconsidertimeless.Checked)
                + "," + val(chkhalfdaymaking.Checked) + "," + val(chkshortleavemaking.Checked) + "," + val(chkoverstayallow.Checked) + "," + val(chkovertimeallow.Checked) + ","
                 + otratedecimal + "," + int.Parse(cboRequiredpunchinday.SelectedValue.ToString()) + "," + decimal.Parse(cbosinglepunchonly.SelectedValue.ToString()) + ","
                + Convert.ToInt32(Session["uid"].ToString()) + "," + val(chkLateactive.Checked) + "," + int.Parse(Cbonooflate.Text.Trim()) + ",'" + sqlstr(Showforlate) + "','"+latetime.Trim()+"', "
                + val(ChkShowLunchAsOt.Checked) + ",'" + sqlstr(EnableShowLunchAsOt) + "'," + val(chkotcal.Checked) + ",'" + sqlstr(txtmoofhrs.Text.Trim()) + "','" + sqlstr(txtequaltoday.Text.Trim()) + "','" + sqlstr(txtotinmonth.Text.Trim()) + "'," + val(chkmaxot.Checked) + "," + "'" + sqlstr(IgnoreOTSetting.Value.Trim()) + "'" +
                ",'" + sqlstr(txtlate1.Value.Trim()) + "','" + sqlstr(txtlate2.Value.Trim()) + "','" + sqlstr(txtlate3.Value.Trim()) + "','" + sqlstr(txtlate4.Value.Trim()) + "','" + sqlstr(cbolateded1.Text.Trim()) + "','" + sqlstr(cbolateded2.Text.Trim()) + "','" + sqlstr(cbolateded3.Text.Trim()) + "','" + sqlstr(cbolateded4.Text.Trim()) + "','" + sqlstr(txtEalry1.Value.Trim()) + "' ,'" + sqlstr(txtEalry2.Value.Trim()) + "','" + sqlstr(txtEalry3.Value.Trim()) + "','" + sqlstr(txtEalry4.Value.Trim()) + "'," +
                "'" + sqlstr(cboEarlyded1.Text.Trim()) + "','" + sqlstr(cboEarlyded2.Text.Trim()) + "','" + sqlstr(cboEarlyded3.Text.Trim()) + "','" + sqlstr(cboEarlyded4.Text.Trim()) + "','"+chkactivelate+"','"+activeearlygoing+"', "+ boltoint(chkshortleavemaking)+ ", "+ chkisrotate+ " )";
                Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), NewEmpTimeInsert + " " + NewEmpTimeValues);
            }
            catch (Exception ex)
            {
              // Any exception from the duplicate check, the parses or the insert shows one generic
              // alert. The user stays on the form with the input intact.
              string  script1 = "<script> alert('Message: Please check your input')</script>";
              this.Page.RegisterStartupScript("vv", script1.ToString());
              return;
            }
        }
        else
        {
            try
            {
                int EnableShowLunchAsOt = 0;
                if (ChkShowLunchAsOt.Checked) { EnableShowLunchAsOt = 1; }
                else { EnableShowLunchAsOt = 0; }

                string latetime = "";
                if (RdCutDays.Checked == true) { latetime = "CutDays"; }
                else if (RdCutLeave.Checked == true) { latetime = "CutLeave"; }

                int activeearlygoing = 0; int chkactivelate = 0; int chkisrotate = 0;
                if (chkativelate.Checked) { chkactivelate = 1; }
                if (chkActiveEralygoing.Checked) { activeearlygoing = 1; }
                if (chkisRotate.Checked) { chkisrotate = 1; }

                // Sets the same columns as the insert for the row RowId points to.
                // ShowLunchAsOtTime takes the box as typed, and EnableShowLunchAsOt is the 1/0
                // flag.
                String Updateemtime = "Update dbo.Mst_EmpOfficeTime Set OfficeTimePolicyName=N'" + sqlstr(txtpolicyname.Text.ToString().Trim()) + "',LateHour=" + permittedlatearrival + ",EarlyHour=" + permittededrdepartuer + ",DayMaxworkHour=" + Noofmaxhoruinday + ","
                  + "PresentDuration=" + Presentdurationhour + ",HalfDayWorkHour=" + HalfDayhourstart + ",HalfDayAbsentHour=" + Sortdayhourwithabsentday + ",RoundClock=" + val(chkroundclock.Checked) + ",TimeLoss=" + val(chkconsidertimeless.Checked) + ",HalfDay=" + val(chkhalfdaymaking.Checked) + ",ShortLeave=" + val(chkshortleavemaking.Checked)
                  + ",OverStay=" + val(chkoverstayallow.Checked) + ",OverTime=" + val(chkovertimeallow.Checked) + ",OTRate=" + otratedecimal + ",RequiredPunch=" + int.Parse(cboRequiredpunchinday.SelectedValue.ToString())
                  + ",SinglePunchValue=" + decimal.Parse(cbosinglepunchonly.SelectedValue.ToString()) + ",By_User=" + Convert.ToInt32(Session["uid"].ToString()) + ",LateSettingEnable=" + val(chkLateactive.Checked)
                  + ",NoOfLateInAMonth=" + int.Parse(Cbonooflate.Text.Trim()) + ",MarkifLate='" + sqlstr(Showforlate) + "',LateTime='"+latetime.Trim()+"',ShowLunchAsOtTime='" + sqlstr(txtShowLunchAsOt.Value.Trim())
                  + "',EnableShowLunchAsOt=" + EnableShowLunchAsOt + "  ,chkhrsinday=" + val(chkotcal.Checked) + ",hrsforday='" + sqlstr(txtmoofhrs.Text.Trim()) + "',hrsinday='" + sqlstr(txtequaltoday.Text.Trim()) + "' ,Maxotintmonth='" + sqlstr(txtotinmonth.Text.Trim()) + "' " +
                  "  ,maxotsetting=" + val(chkmaxot.Checked) + ", IgnoreOTSetting='" + sqlstr(IgnoreOTSetting.Value.Trim()) + "' ,txtLate1='" + sqlstr(txtlate1.Value.Trim()) + "', txtLate2='" + sqlstr(txtlate2.Value.Trim()) + "' ,txtLate3='" + sqlstr(txtlate3.Value.Trim()) + "',txtLate4='" + sqlstr(txtlate4.Value.Trim()) + "',cboLateded1='" + sqlstr(cbolateded1.Text.Trim()) + "', cboLateded2='" + sqlstr(cbolateded2.Text.Trim()) + "',cboLateded3='" + sqlstr(cbolateded3.Text.Trim()) + "',cboLateded4='" + sqlstr(cbolateded4.Text.Trim()) + "',txtEalry1='" + sqlstr(txtEalry1.Value.Trim()) + "', "
                  + "txtEalry2='" + sqlstr(txtEalry2.Value.Trim()) + "', txtEalry3='" + sqlstr(txtEalry3.Value.Trim()) + "', txtEalry4='" + sqlstr(txtEalry4.Value.Trim()) + "', cboEarlyded1='" + sqlstr(cboEarlyded1.Text.Trim()) + "', cboEarlyded2='" + sqlstr(cboEarlyded2.Text.Trim()) + "', cboEarlyded3='" + sqlstr(cboEarlyded3.Text.Trim()) + "', cboEarlyded4='" + sqlstr(cboEarlyded4.Text.Trim()) + "',chkativelate=" + chkactivelate + ", "
                  + "chkActiveEralygoing=" + activeearlygoing + " ,cl="+boltoint(chkshortleavemaking)+",chkIsRotate="+chkisrotate+"  where OTimePoliceId=" + RowId + " ";
                Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), Updateemtime);
            }
            catch (Exception ex)
            {
                // Any failure while building or running the update shows the same generic alert
                // and keeps the form as entered.
                string	script1 = "<script> alert('Message: Please check your input')</script>";
                this.Page.RegisterStartupScript("vv", script1.ToString());
                return;
            }
        }

        if (permitted == 1)
        {
           string script1 = "<script> alert('Message: This Record Alaready Exist')</script>";
           this.Page.RegisterStartupScript("vv", script1.ToString());
            txtpolicyname.Focus();
            return;
        }
        if (permitted == 9)
        {
           string script1 = "<script> alert('Message: Error In Executing Query')</script>";
           this.Page.RegisterStartupScript("vv", script1.ToString());
            txtpolicyname.Focus();
            return;
        }

        // Reached only after the write succeeds. The redirect to the list ends the response.
        string script = "<script> alert('Message: Your Record Successfully Saved')</script>";
        this.Page.RegisterStartupScript("vv", script.ToString());
        Response.Redirect("EmployeepolicyList.aspx");

    }
    #endregion saving code

    #region Cancel code
    /// <summary>
    /// Leaves for the list without writing anything, so unsaved edits are dropped.
    /// </summary>
    protected void cmdcancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("EmployeepolicyList.aspx");
    }
    #endregion Cancel code
    protected void chkLateactive_CheckedChanged(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Rebuilds the late-mark list. The result depends only on RdCutLeave.Checked, so this handler
    /// and the one below give the same list for the same state. Clearing the items drops any
    /// earlier selection.
    /// </summary>
    protected void RdCutDays_CheckedChanged(object sender, EventArgs e)
    {
        DropDownList1.Items.Clear();
        if (RdCutLeave.Checked == true)
        {
            DropDownList1.Items.Add("Full Day");
        }
        else
        {
            DropDownList1.Items.Add("0");
            DropDownList1.Items.Add("0%");
            DropDownList1.Items.Add("25%");
            DropDownList1.Items.Add("50%");
            DropDownList1.Items.Add("75%");
            DropDownList1.Items.Add("100%");
        }
    }
    /// <summary>
    /// Same rebuild as RdCutDays_CheckedChanged, so the list follows the radio button pair
    /// whichever one raised the event.
    /// </summary>
    protected void RdCutLeave_CheckedChanged(object sender, EventArgs e)
    {
        DropDownList1.Items.Clear();
        if (RdCutLeave.Checked == true)
        {
            DropDownList1.Items.Add("Full Day");
        }
        else
        {
            DropDownList1.Items.Add("0");
            DropDownList1.Items.Add("0%");
            DropDownList1.Items.Add("25%");
            DropDownList1.Items.Add("50%");
            DropDownList1.Items.Add("75%");
            DropDownList1.Items.Add("100%");
        }
    }
    /// <summary>
    /// Fills an empty lunch-overtime time with 00:00, so the save has a time to store when the
    /// option is switched on.
    /// </summary>
    protected void ChkShowLunchAsOt_CheckedChanged(object sender, EventArgs e)
    {
        if (txtShowLunchAsOt.Value.Length < 1)
        { txtShowLunchAsOt.Value = "00:00"; }
    }
    protected void RadioButton1_CheckedChanged(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Proposes a half-day hour one minute below the present duration and writes it to
    /// txtmaxworkinghourhalf. For example, 08:30 gives 8:29, 08:00 gives 7:59, and a zero hour part
    /// such as 00:30 is left unchanged.
    /// </summary>
    protected void txtdurationformakingpresent_changed(object sender, EventArgs e)
    {
        int minutes=0, hours=0; 
        // A value with no colon has no second part. Indexing it throws in the minutes block, and
        // minutes falls back to 0.
        string[] split = txtdurationformakingpresent.Value.Split(new Char[] { ':' });
        try
        {
            // A hour part that is not a number leaves hours at 0.
            hours = int.Parse(split[0]);
        }
        catch (Exception ex)
        {
          
        }
        try
        {
          minutes = int.Parse(split[1]);
            // Sixty or more minutes shows an alert and returns, so the half-day box keeps its
            // previous value.
            if (minutes >= 60)
            {
                string script1 = "<script> alert('Message:  Please Provide Valid Minutes')</script>";
                this.Page.RegisterStartupScript("vv", script1.ToString());
                return;
            }
        }
        catch (Exception ex)
        {
            minutes = 0;
        }

        // Takes one minute off when both parts are positive. When the minutes are already 0, the
        // next check borrows an hour and sets 59 minutes.
        if (hours > 0 && minutes > 0)
        { minutes = minutes - 1; }
        if (hours > 0 && minutes == 0)
        {
            hours = hours - 1;
            minutes = 59;
        }
        // The result is not zero-padded, so it reads 8:29, not 08:29. cmdsave_Click recomputes the
        // half-day start from the present duration in any case.
        string finalvalue = hours.ToString() + ":" + minutes.ToString();
        txtmaxworkinghourhalf.Text = finalvalue;
    }

    #region Another
    protected void DropDownList1_change(object sender, EventArgs e)
    {
        // Reads the required-punches list. A value of 5 sets the single-punch list to 2, a value
        // of 1 sets it to 1, and any other value leaves it as it is.
        string requiredPunches = cboRequiredpunchinday.SelectedValue.ToString();
        if (requiredPunches == "5")
        {
            cbosinglepunchonly.SelectedValue = "2";
        }
        if (requiredPunches == "1")
        {
            cbosinglepunchonly.SelectedValue = "1";
        }
    }
    #endregion Another
}
