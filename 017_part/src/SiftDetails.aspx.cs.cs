/*
 * Lets a user view, edit and save one row of mst_shift, chosen by the RowId query-string value,
 * with 0 meaning a new shift. On the first request Page_Load relabels the controls from a
 * per-language XML file, requires Session["uid"], fills the dropdowns, and copies the stored shift
 * settings into the form. cmdsave_Click and Button1_Click check the form, turn hh:mm text into
 * decimals, insert or update the core row through BusinessObject, and then write the remaining
 * columns with follow-up UPDATE statements. Every database call uses the connection string in
 * Session["con"], and the text-changed handlers recompute durations from start and end times.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using TelreVo;
using System.Xml;

public partial class SiftDetails : System.Web.UI.Page
{
    /// <summary>
    /// Runs on every request, but everything after the title and cache header sits inside the
    /// IsPostBack check, so the form is filled from the database only on the first request. On
    /// postbacks the controls keep the values the user posted, which is what the save handlers
    /// read.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        Title = "File->:Shift Master";
        // Set on every request, postbacks included, so the response carries a no-cache header and
        // the browser is told not to reuse a stored copy of the form.
        Response.Cache.SetCacheability(HttpCacheability.NoCache);
        if (!IsPostBack)
        {
            
            
            Panel1.Visible = true;
            // Database.menutype "H" selects the full-width container class and any other value
            // selects the fixed-width one. The card header gets the same class in both branches.
            if (Database.menutype == "H")
            {
                siftdetail.Attributes.Add("class", "container-fluid");
                cardheadergreen.Attributes.Add("class", "card-header card-header-warning card-header-green");
            }
            else
            {
                siftdetail.Attributes.Add("class", "container");  
                cardheadergreen.Attributes.Add("class", "card-header card-header-warning card-header-green");
            }
            //language setting
            if (Session["language"] != null)
            {
                // The language value names the resource file directly, so "en" reads
                // ~/App_Data/en.xml. The file must contain a SiftDetails element whose first row
                // has one column for each control relabelled below.
                string language = Session["language"].ToString().Trim();
                XmlTextReader xmlreader = new XmlTextReader(Server.MapPath("~/App_Data/" + language + ".xml"));
                DataSet ds = new DataSet();
                // Load data 
                ds.ReadXml(xmlreader);
                // The reader is closed as soon as ReadXml has copied everything into the DataSet,
                // so the file handle is not held while the labels are assigned.
                xmlreader.Close();
                // This guards only against a file that produced no tables at all. Once any table
                // exists, the code expects the SiftDetails table and every column named below to
                // be present, and a missing one makes the indexing throw.
                if (ds.Tables.Count != 0)
                {
                    //Panel lblSiftDetails
                    lblShiftDetails.Text = ds.Tables["SiftDetails"].Rows[0]["lblShiftDetails"].ToString();
                    lblShiftName.Text = ds.Tables["SiftDetails"].Rows[0]["lblShiftName"].ToString();
                    lblShiftCode.Text = ds.Tables["SiftDetails"].Rows[0]["lblShiftCode"].ToString();
                    lblThreecharacteronly.Text = ds.Tables["SiftDetails"].Rows[0]["lblThreecharacteronly"].ToString();
                    lblStartTime.Text = ds.Tables["SiftDetails"].Rows[0]["lblStartTime"].ToString();
                    lblEndTime.Text = ds.Tables["SiftDetails"].Rows[0]["lblEndTime"].ToString();
                    lblShiftDuration.Text = ds.Tables["SiftDetails"].Rows[0]["lblShiftDuration"].ToString();
                    lblShiftBreakDetail.Text = ds.Tables["SiftDetails"].Rows[0]["lblShiftBreakDetail"].ToString();
                    lblBreak1.Text = ds.Tables["SiftDetails"].Rows[0]["lblBreak1"].ToString();
                    // The second break label is set to empty text instead of being read from the
                    // XML row.
                    lblBreak2.Text = "";
                    lblBeginTime.Text = ds.Tables["SiftDetails"].Rows[0]["lblBeginTime"].ToString();
                    lblEndTimes.Text = ds.Tables["SiftDetails"].Rows[0]["lblEndTimes"].ToString();
                    lblBreak1Duration.Text = ds.Tables["SiftDetails"].Rows[0]["lblBreak1Duration"].ToString();
                    lblBreak2Duration.Text = ds.Tables["SiftDetails"].Rows[0]["lblBreak2Duration"].ToString();
                    lblSecondWeeklyOffDays.Text = ds.Tables["SiftDetails"].Rows[0]["lblSecondWeeklyOffDays"].ToString();
                    lblFirstWeeklyOff.Text = ds.Tables["SiftDetails"].Rows[0]["lblFirstWeeklyOff"].ToString();
                    lblSecondWeeklyOff.Text = ds.Tables["SiftDetails"].Rows[0]["lblSecondWeeklyOff"].ToString();
                    lblSecondWOType.Text = ds.Tables["SiftDetails"].Rows[0]["lblSecondWOType"].ToString();
                    lblHalfDayShift.Text = ds.Tables["SiftDetails"].Rows[0]["lblHalfDayShift"].ToString();
                    lblRemoveDuplicatePunch.Text = ds.Tables["SiftDetails"].Rows[0]["lblRemoveDuplicatePunch"].ToString();
                    lblMaxEarlyHourAllow.Text = ds.Tables["SiftDetails"].Rows[0]["lblMaxEarlyHourAllow"].ToString();
                    lblMaxOTAllow.Text = ds.Tables["SiftDetails"].Rows[0]["lblMaxOTAllow"].ToString();
                    Rdnone.Text = ds.Tables["SiftDetails"].Rows[0]["Rdnone"].ToString();
                    rdlimitedshift.Text = ds.Tables["SiftDetails"].Rows[0]["rdlimitedshift"].ToString();
                    lblNoofPresentforWeeklyOff.Text = ds.Tables["SiftDetails"].Rows[0]["lblNoofPresentforWeeklyOff"].ToString();
                    lblMarkasAbsentasweeklyOffas.Text = ds.Tables["SiftDetails"].Rows[0]["lblMarkasAbsentasweeklyOffas"].ToString();
                    lblMarkasAbsentasweeklyOffass.Text = ds.Tables["SiftDetails"].Rows[0]["lblMarkasAbsentasweeklyOffass"].ToString();
                    chkaaa.Text = ds.Tables["SiftDetails"].Rows[0]["chkaaa"].ToString();
                    chllal.Text = ds.Tables["SiftDetails"].Rows[0]["chllal"].ToString();
                    lblAbsentOnSinglePunch.Text = ds.Tables["SiftDetails"].Rows[0]["lblAbsentOnSinglePunch"].ToString();
                    lblOTOption.Text = ds.Tables["SiftDetails"].Rows[0]["lblOTOption"].ToString();
                    lblOTOutTimeShiftEndtime.Text = ds.Tables["SiftDetails"].Rows[0]["lblOTOutTimeShiftEndtime"].ToString();
                    lblOTWorkinghrsShifthrs.Text = ds.Tables["SiftDetails"].Rows[0]["lblOTWorkinghrsShifthrs"].ToString();
                    lblOTEarlyComingLateDeparture.Text = ds.Tables["SiftDetails"].Rows[0]["lblOTEarlyComingLateDeparture"].ToString();
                    lblWorkingOption.Text = ds.Tables["SiftDetails"].Rows[0]["lblWorkingOption"].ToString();
                    lblCalculateAllInOut.Text = ds.Tables["SiftDetails"].Rows[0]["lblCalculateAllInOut"].ToString();
                    lblCalcualteFirstInLastOut.Text = ds.Tables["SiftDetails"].Rows[0]["lblCalcualteFirstInLastOut"].ToString();
                    lblCalcualteFirstInLastOutWithLunch.Text = ds.Tables["SiftDetails"].Rows[0]["lblCalcualteFirstInLastOutWithLunch"].ToString();
                    cmdsave.Text = ds.Tables["SiftDetails"].Rows[0]["cmdsave"].ToString();
                    cmdcancel.Text = ds.Tables["SiftDetails"].Rows[0]["cmdcancel"].ToString();
                    // Button1 takes its caption from the cmdupdate column, because its click
                    // handler is the second save path below.
                    Button1.Text = ds.Tables["SiftDetails"].Rows[0]["cmdupdate"].ToString();
                
                }
            }
            

            


            // Labels are applied before this check, so an unauthenticated request still reads the
            // language file before it is sent to Default.aspx. The return stops the rest of the
            // loading from running.
            if (Session["uid"] == null)
            {
                Response.Redirect("Default.aspx");
                return;
            }
            //Create field isnightshift If not  exist.
            try
            {
                // This adds the IsNIghtshift column. Once the column exists, every later ALTER
                // fails and the empty catch swallows the error, which is how the step runs only
                // while the column is missing. Any other failure is swallowed in the same way.
                Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), " Alter Table  mst_shift Add IsNIghtshift Nvarchar(15)   ");
            }
            catch (Exception ex)
            {

            }
            //Half Day Shift DropDownList 
            DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "  select 0 as ShiftId, 'None' as ShiftCode  union all   SELECT  [ShiftId],[ShiftCode]  FROM [Mst_Shift]  Order by ShiftId   ");
            cbohalfdayshift.DataSource = dt;
            cbohalfdayshift.DataValueField = dt.Columns[0].ToString();
            cbohalfdayshift.DataTextField = dt.Columns[1].ToString();
            cbohalfdayshift.DataBind();
            //Second WeekOff DropDownList    
            DataTable secondOffTypes = TelreVo.BusinessObject.Select_IIWOtypeList();
            cboSWOtype.DataSource = secondOffTypes;
            cboSWOtype.DataValueField = secondOffTypes.Columns[0].ToString();
            cboSWOtype.DataTextField = secondOffTypes.Columns[1].ToString();
            cboSWOtype.DataBind();
            //First WeekOff DropDownList  
            DataTable firstOffDays = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select 1 as DayId, 'Sunday' as DayName union all select 2 as DayId, 'Monday' as DayName union all select 3 as DayId, 'Tuesday' as DayName union all select 4 as DayId, 'Wednesday' as DayName union all select 5 as DayId, 'Thursday' as DayName union all select 6 as DayId, 'Friday' as DayName union all select 7 as DayId, 'Saturday' as DayName union all select top 1  8 as DayId, 'None' as DayName from Mst_user ");
            cboFWOff.DataSource = firstOffDays;
            cboFWOff.DataValueField = firstOffDays.Columns[0].ToString();
            cboFWOff.DataTextField = firstOffDays.Columns[1].ToString();
            cboFWOff.DataBind();
            // Builds the same eight-entry day list as above, separately for the second weekly-off
            // dropdown, so both lists share the ids 1 to 8.
            DataTable secondOffDays = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select 1 as DayId, 'Sunday' as DayName union all select 2 as DayId, 'Monday' as DayName union all select 3 as DayId, 'Tuesday' as DayName union all select 4 as DayId, 'Wednesday' as DayName union all select 5 as DayId, 'Thursday' as DayName union all select 6 as DayId, 'Friday' as DayName union all select 7 as DayId, 'Saturday' as DayName union all select  top 1 8 as DayId, 'None' as DayName from Mst_user ");
            cboSWOff.DataSource = secondOffDays;
            cboSWOff.DataValueField = secondOffDays.Columns[0].ToString();
            cboSWOff.DataTextField = secondOffDays.Columns[1].ToString();
            cboSWOff.DataBind();
            //Data binding in selected row
            DataTable shiftSettings = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "SELECT MaxEarlyComming2,MaxLateGoing2, LunchDeductAccordingtopunch,LunchDeduct_lunchbreakexceeds, IsNIghtshift, twoshiftinaday,Awaaslal,dbo.FmtTime([DuplidatePunchMin]) AS [DuplidatePunchMin],dbo.FmtTime([MaxEarlyComming]) AS [MaxEarlyComming],dbo.FmtTime([MaxLateGoing]) AS [MaxLateGoing],[MinPresentForWO],[AWAasAAA],[OTFormula],[WorkHrCalc],[ShowPayroll],isnull(SalCalMode,0)as SalCalMode,AbsentonSinglePunch,shifttype  FROM dbo.mst_shift  where  shiftid=" + Convert.ToInt32(Request.QueryString["RowId"].ToString()) + " ");
            // When no row matches, as when RowId does not name an existing shift, every control
            // below keeps its markup default.
            if (shiftSettings.Rows.Count > 0)
            {
                // Both lunch boxes are cleared first, and each is checked only when its column
                // text is exactly "1". Any exception leaves them in the cleared state.
                try
                {
                    ChkLunchDeductAccordingtopunch.Checked = false;
                    ChkLunchDeduct_lunchbreakexceeds.Checked = false;
                    if (shiftSettings.Rows[0]["LunchDeductAccordingtopunch"].ToString().Trim() == "1")
                    {
                        ChkLunchDeductAccordingtopunch.Checked = true;
                    }
                    if (shiftSettings.Rows[0]["LunchDeduct_lunchbreakexceeds"].ToString().Trim() == "1")
                    {
                        ChkLunchDeduct_lunchbreakexceeds.Checked = true;
                    }
                }
                catch (Exception ex)
                {
                }
                // The stored night-shift text is used directly as the dropdown value, and save
                // writes SelectedValue back the same way.
                cboisnightshift.SelectedValue = shiftSettings.Rows[0]["IsNIghtshift"].ToString().Trim();
                // TwoShiftaRoundView Check box Check value.
                if (shiftSettings.Rows[0]["twoshiftinaday"].ToString().Trim() == "1")
                {
                    CheckBox1.Checked = true;
                    DropDownList1.SelectedValue = "1";
                }
                else
                {
                    DropDownList1.SelectedValue = "0";
                }
                //Always Conting Chceked Box value.
                CheckBox1.Checked = false;
                // This mapping mirrors save: 1 for rdnashift, 2 for rdlimitedshift and 0 for
                // Rdnone. Any other stored value leaves the three radios as the markup set them.
                if (shiftSettings.Rows[0]["shifttype"].ToString().Trim() == "1")
                {
                    rdnashift.Checked = true;
                    Rdnone.Checked = false;
                    rdlimitedshift.Checked = false;
                }
                else if (shiftSettings.Rows[0]["shifttype"].ToString().Trim() == "2")
                {
                    rdnashift.Checked = false;
                    rdlimitedshift.Checked = true;
                    Rdnone.Checked = false;
                }
                else if (shiftSettings.Rows[0]["shifttype"].ToString().Trim() == "0")
                {
                    Rdnone.Checked = true;
                    rdnashift.Checked = false;
                    rdlimitedshift.Checked = false;
                }

                // Only the exact text "False" unchecks the box. Any other text, "True" included,
                // checks it, and save writes 1 or 0 back.
                if (shiftSettings.Rows[0]["SalCalMode"].ToString() == "False")
                {
                    Chkfix.Checked = false;
                }
                else
                {
                    Chkfix.Checked = true;
                }

                // A four-character time gets a leading zero so the box always shows hh:mm. For
                // example "9:30" becomes "09:30", while a five-character value such as "12:15"
                // stays unchanged.
                txtchekmin.Text = shiftSettings.Rows[0]["DuplidatePunchMin"].ToString();
                if (txtchekmin.Text.Length == 4)
                {
                    txtchekmin.Text = "0" + txtchekmin.Text;
                }
                txtmaxearly.Text = shiftSettings.Rows[0]["MaxEarlyComming"].ToString();
                if (txtmaxearly.Text.Length == 4)
                {
                    txtmaxearly.Text = "0" + txtmaxearly.Text;
                }
                txtmaxrate.Text = shiftSettings.Rows[0]["MaxLateGoing"].ToString();
                if (txtmaxrate.Text.Length == 4)
                {
                    txtmaxrate.Text = "0" + txtmaxrate.Text;
                }
                // MinPresentForWO goes into an HTML input's Value. Save later passes it through
                // SqlNumber, so only digits, dots and a leading minus get back to the table.
                txtnoofweek.Value = shiftSettings.Rows[0]["MinPresentForWO"].ToString();
                // bool.Parse accepts only "True" or "False" (any case), so a null or numeric
                // AWAasAAA makes it throw. This line is outside any try block, so such an
                // exception ends Page_Load.
                chkaaa.Checked = bool.Parse(shiftSettings.Rows[0]["AWAasAAA"].ToString());
                try
                {
                    // Awaaslal counts as checked only when its trimmed text is "1". Any exception
                    // while reading it falls back to unchecked.
                    chllal.Checked = shiftSettings.Rows[0]["Awaaslal"].ToString().Trim() == "1" ? true : false;
                }
                catch (Exception ex)
                {
                    chllal.Checked = false;
                }
                // Save always writes ShowPayroll=1, so after one save through this page this box
                // loads as checked.
                chkpayroll.Checked = bool.Parse(shiftSettings.Rows[0]["ShowPayroll"].ToString());
                // OTFormula maps 1 to optout, 2 to optworking and 3 to optearly, mirroring save.
                // Int32.Parse throws on a null or empty value, and any other number leaves the
                // radios untouched.
                if (Int32.Parse(shiftSettings.Rows[0]["OTFormula"].ToString()) == 1)
                {
                    optout.Checked = true;
                    optearly.Checked = false;
                    optworking.Checked = false;
                }
                else if (Int32.Parse(shiftSettings.Rows[0]["OTFormula"].ToString()) == 2)
                {
                    optworking.Checked = true;
                    optout.Checked = false;
                    optearly.Checked = false;
                }
                else if (Int32.Parse(shiftSettings.Rows[0]["OTFormula"].ToString()) == 3)
                {
                    optearly.Checked = true;
                    optworking.Checked = false;
                    optout.Checked = false;
                }
                // WorkHrCalc maps 1 to all in/out, 2 to first in/last out and 3 to first in/last
                // out with lunch. These are the same codes save produces from these radios.
                if (Int32.Parse(shiftSettings.Rows[0]["WorkHrCalc"].ToString()) == 1)
                {
                    RdCalFirstinLastOut.Checked = false;
                    RdCalFirstInLastOutWithLunch.Checked = false;
                    rdcalallinout.Checked = true;
                }
                else if (Int32.Parse(shiftSettings.Rows[0]["WorkHrCalc"].ToString()) == 2)
                {
                    RdCalFirstinLastOut.Checked = true;
                    RdCalFirstInLastOutWithLunch.Checked = false;
                    rdcalallinout.Checked = false;
                }
                else if (Int32.Parse(shiftSettings.Rows[0]["WorkHrCalc"].ToString()) == 3)
                {
                    RdCalFirstInLastOutWithLunch.Checked = true;
                    RdCalFirstinLastOut.Checked = false;
                    rdcalallinout.Checked = false;
                }
                // The stored value must match one of chk2's item values. Save sends SelectedValue
                // back through SqlNumber.
                chk2.SelectedValue = shiftSettings.Rows[0]["AbsentonSinglePunch"].ToString();

            }

            // A second lookup by the same RowId returns the core row (code, name, times, breaks)
            // written by InsertMst_Shift and UpdateMst_Shift. Only when it finds a row are the
            // off-day and time fields filled.
            DataTable shiftTable = TelreVo.BusinessObject.SelectMst_Shift(Convert.ToInt32(Request.QueryString["RowId"].ToString()));
            if (shiftTable.Rows.Count > 0)
            {
               //select Second week day from database
                DataTable offDays = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select FirstOffDay,SecondOffDaytype,SecondOffDay,HalfDayShiftID,SecondWeekOffDays from Mst_shift where shiftid=" + Convert.ToInt32(Request.QueryString["RowId"].ToString()) + " ");
                // FindByText returns null when no item has the stored day name, IndexOf(null)
                // gives -1, and SelectedIndex -1 clears the selection.
                if (offDays.Rows.Count > 0)
                {
                    cboFWOff.SelectedIndex = cboFWOff.Items.IndexOf(cboFWOff.Items.FindByText(offDays.Rows[0]["FirstOffDay"].ToString().Trim()));
                    // Save stores the type's text (None, Half or Full), so this maps that text
                    // back to the list values 1, 2 and 3. Any other text leaves the list's current
                    // selection.
                    if (offDays.Rows[0]["SecondOffDayType"].ToString().Trim() == "None")
                    {
                        cboSWOtype.SelectedValue = "1";
                    }
                    if (offDays.Rows[0]["SecondOffDayType"].ToString().Trim() == "Half")
                    {
                        cboSWOtype.SelectedValue = "2";
                    }
                    if (offDays.Rows[0]["SecondOffDayType"].ToString().Trim() == "Full")
                    {
                        cboSWOtype.SelectedValue = "3";
                    }
                    // The stored value is first tried as an item value. The chain below then maps
                    // a stored day name to the ids 1 to 7 and None to 8. Saturday is chosen by
                    // index 6, which in the list order Sunday to Saturday is the seventh item, id
                    // 7.
                    cboSWOff.SelectedValue = offDays.Rows[0]["SecondOffDay"].ToString();
                    // HalfDayShiftId holds the ShiftId saved from the half-day dropdown's value,
                    // with 0 for the None row.
                    cbohalfdayshift.SelectedValue = offDays.Rows[0]["HalfDayShiftId"].ToString();
                    if (offDays.Rows[0]["SecondOffDay"].ToString().Trim() == "Sunday")
                    {
                        cboSWOff.SelectedValue = "1";
                    }
                    if (offDays.Rows[0]["SecondOffDay"].ToString().Trim() == "Monday")
                    {
                        cboSWOff.SelectedValue = "2";
                    }
                    if (offDays.Rows[0]["SecondOffDay"].ToString().Trim() == "Tuesday")
                    {
                        cboSWOff.SelectedValue = "3";
                    }
                    if (offDays.Rows[0]["SecondOffDay"].ToString().Trim() == "Wednesday")
                    {
                        cboSWOff.SelectedValue = "4";
                    }
                    if (offDays.Rows[0]["SecondOffDay"].ToString().Trim() == "Thursday")
                    {
                        cboSWOff.SelectedValue = "5";
                    }
                    if (offDays.Rows[0]["SecondOffDay"].ToString().Trim() == "Friday")
                    {
                        cboSWOff.SelectedValue = "6";
                    }
                    if (offDays.Rows[0]["SecondOffDay"].ToString().Trim() == "Saturday")
                    {
                        cboSWOff.SelectedIndex = 6;
                    }
                    if (offDays.Rows[0]["SecondOffDay"].ToString().Trim() == "None")
                    {
                        cboSWOff.SelectedValue = "8";
                    }
                }
                // The stored list has five positions, each holding its own number or 0. For
                // example "1,0,3,0,0," checks chksw1 and chksw3, and a 0 matches no case. The
                // trailing empty piece then makes int.Parse throw after the five positions are
                // handled, and the catch ends the loop.
                String[] substrings = null;
                if (!offDays.Rows[0]["SecondWeekOffDays"].ToString().Trim().Equals(""))
                {
                    try
                    {
                        substrings = offDays.Rows[0]["SecondWeekOffDays"].ToString().Trim().Trim().Split(',');
                        for (int i = 0; i <= substrings.Length - 1; i++)
                        {
                            switch (int.Parse(substrings[i].ToString()))
                            {
                                case 1:
                                    chksw1.Checked = true;
                                    break;
                                case 2:
                                    chksw2.Checked = true;
                                    break;
                                case 3:
                                    chksw3.Checked = true;
                                    break;
                                case 4:
                                    chksw4.Checked = true;
                                    break;
                                case 5:
                                    chksw5.Checked = true;
                                    break;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                    }
                }
                // TimeSpan.Parse reads the stored time text and the "hh\:mm" format keeps only
                // hours and minutes, so "09:30:00" shows as "09:30". Start, end and break times
                // have no try block, so a value that does not parse ends Page_Load.
                txtSftCode.Text = shiftTable.Rows[0]["ShiftCode"].ToString();
                txtsftname.Text = shiftTable.Rows[0]["ShiftName"].ToString();
                txtsftstarttime.Value = TimeSpan.Parse(shiftTable.Rows[0]["StartTime"].ToString()).ToString(@"hh\:mm");
                txtsiftendtime.Value = TimeSpan.Parse(shiftTable.Rows[0]["EndTime"].ToString()).ToString(@"hh\:mm");
                // A duration that does not parse shows as "00:00" instead of stopping the load.
                try
                {
                    txtsiftduration.Value = TimeSpan.Parse(shiftTable.Rows[0]["ShiftDuration"].ToString()).ToString(@"hh\:mm");
                }
                catch (Exception ex)
                {
                    txtsiftduration.Value = "00:00";
                }
                txtbegen1time.Value = TimeSpan.Parse(shiftTable.Rows[0]["Break1Begun"].ToString()).ToString(@"hh\:mm");
                txtend1time.Value = TimeSpan.Parse(shiftTable.Rows[0]["Break1End"].ToString()).ToString(@"hh\:mm");
                try
                {
                    // When the break-1 duration does not parse, the box keeps whatever value it
                    // already had.
                    txtbreak1duration.Value = TimeSpan.Parse(shiftTable.Rows[0]["Break1Duration"].ToString()).ToString(@"hh\:mm");
                }
                catch (Exception ex)
                {
                }
               
                txtbegen2time.Value = TimeSpan.Parse(shiftTable.Rows[0]["Break2Begun"].ToString()).ToString(@"hh\:mm");
                txtend2time.Value = TimeSpan.Parse(shiftTable.Rows[0]["Break2End"].ToString()).ToString(@"hh\:mm");
                // The shift code is locked whenever an existing row was loaded, so the code sent
                // on update is the loaded one.
                txtSftCode.Enabled = false;
                // Chkbreak1 is checked unless the duration text is exactly "0.00". The
                // CheckedChanged handlers called here have empty bodies, so the calls leave the
                // page state unchanged.
                if (txtbreak1duration.Value == "0.00")
                {
                    Chkbreak1.Checked = false;
                    Chkbreak2_CheckedChanged(null, null);
                }
                else
                {
                    Chkbreak1.Checked = true;
                    Chkbreak2_CheckedChanged(null, null);
                }
                // Chkbreak2 uses the same rule on the second break's duration text, being checked
                // unless that text is exactly "0.00".
                if (txtbreak2duration.Value == "0.00")
                {
                    Chkbreak2.Checked = false;
                    Chkbreak1_CheckedChanged(null, null);
                }
                else
                {
                    Chkbreak2.Checked = true;
                    Chkbreak1_CheckedChanged(null, null);
                }
            }
        }

    }
    /// <summary>
    /// Turns a checkbox into 1 or 0 so it can be concatenated straight into the UPDATE statements
    /// for AWAasAAA and Awaaslal.
    /// </summary>
    private int checkbooldata(CheckBox chk)
    {
        int checkData = 0;
        if (chk.Checked)
        {
            checkData = 1;
        }
        else
        {
            checkData = 0;
        }
        return checkData;
    }
    /// <summary>
    /// Doubles each single quote so the value stays inside the quoted SQL literal it is
    /// concatenated into. For example O'Day becomes O''Day, and null becomes an empty string.
    /// </summary>
    private static string SqlText(string value)
    {
        return (value ?? "").Replace("'", "''");
    }
    /// <summary>
    /// Keeps only digits and dots, and puts back a minus when the trimmed input starts with one. So
    /// " -2.5x" gives "-2.5" and "00.05" stays "00.05", while text with no digits gives an empty
    /// string that is concatenated as is.
    /// </summary>
    private static string SqlNumber(string value)
    {
        string digits = System.Text.RegularExpressions.Regex.Replace(value ?? "", @"[^0-9.]", "");
        return (value ?? "").Trim().StartsWith("-") ? "-" + digits : digits;
    }
    /// <summary>
    /// Save flow: check the fields, derive codes from the radios, convert times to decimals, then
    /// insert when RowId is 0 or update otherwise. The core columns go through BusinessObject and
    /// the rest through follow-up UPDATEs, and the result code picks the alert. Any early return
    /// leaves the user on the page.
    /// </summary>
    protected void cmdsave_Click(object sender, EventArgs e)
    {
        // The first field found holding any of = < > / is emptied and the click ends silently, so
        // a user with several bad fields clears them one per click.
        char[] charsToTrim = { '=', '<', '>', '/' };
        if (txtSftCode.Text.IndexOfAny(charsToTrim) > -1)
        {
            txtSftCode.Text = "";
            return;
        }
        if (txtsftname.Text.IndexOfAny(charsToTrim) > -1)
        {
            txtsftname.Text = "";
            return;
        }
        if (txtsiftduration.Value.IndexOfAny(charsToTrim) > -1)
        {
            txtsiftduration.Value = "";
            return;
        }
        if (txtsftstarttime.Value.IndexOfAny(charsToTrim) > -1)
        {
            txtsftstarttime.Value = "";
            return;
        }
        if (txtsiftendtime.Value.IndexOfAny(charsToTrim) > -1)
        {
            txtsiftendtime.Value = "";
            return;
        }
        if (txtsiftduration.Value.IndexOfAny(charsToTrim) > -1)
        {
            txtsiftduration.Value = "";
            return;
        }
        if (txtnoofweek.Value.IndexOfAny(charsToTrim) > -1)
        {
            txtnoofweek.Value = "";
            return;
        }
        if (txtchekmin.Text.IndexOfAny(charsToTrim) > -1)
        {
            txtchekmin.Text = "";
            return;
        }
        if (txtmaxearly.Text.IndexOfAny(charsToTrim) > -1)
        {
            txtmaxearly.Text = "";
            return;
        }
        if (txtmaxrate.Text.IndexOfAny(charsToTrim) > -1)
        {
            txtmaxrate.Text = "";
            return;
        }
        decimal start;
        decimal end;
        decimal duration;

        decimal break1begin;
        decimal break1end;
        decimal break1duration;
        decimal break2begin;
        decimal break2end;
        decimal break2duration;
        // Only the exact spellings "OFF" and "off" are rejected, after trimming. The alert is
        // registered under key "vv", which every message in this handler shares.
        if (txtSftCode.Text.Trim() == "OFF")
        {
            string script = "<script> alert('Message: You cannot create a shift code with the name “OFF” because this name is reserved by the system.')</script>";
            Page.RegisterStartupScript("vv", script.ToString());
            return;
        }
        if (txtSftCode.Text.Trim() == "off")
        {
            string script = "<script> alert('Message: You cannot create a shift code with the name “OFF” because this name is reserved by the system.')</script>";
            Page.RegisterStartupScript("vv", script.ToString());
            return;
        }
        // The length is measured on the untrimmed text, while the insert and update pass the
        // trimmed code.
        if (txtSftCode.Text.Length != 3)
        {

            string script = "<script> alert('Message: Shift code length must be 3 characters ! ')</script>";
            Page.RegisterStartupScript("vv", script.ToString());
            txtSftCode.Focus();
            return;
        }
        // oTFormula stays 0 if no OT radio is checked, and result stays 0 until BusinessObject
        // returns a status.
        int oTFormula = 0;
        int result = 0;

        if (optout.Checked)
        {
            oTFormula = 1;
        }
        else if (optworking.Checked)
        {
            oTFormula = 2;
        }
        else if (optearly.Checked)
        {
            oTFormula = 3;
        }
        // Later checks override earlier ones. If no working radio is checked the text stays "",
        // and Convert.ToInt32("") throws FormatException while the follow-up SQL is built. That
        // escapes on the insert path and is turned into the "check your input" alert on the edit
        // path.
        string WorkingOptions = "";
        if (rdcalallinout.Checked == true)
        {
            WorkingOptions = "1";
        }
        if (RdCalFirstinLastOut.Checked == true)
        {
            WorkingOptions = "2";
        }
        if (RdCalFirstInLastOutWithLunch.Checked == true)
        {
            WorkingOptions = "3";
        }
        // The colons are replaced in the controls themselves, so "00:05" becomes "00.05" both in
        // the SQL (through SqlNumber) and in the box the user sees if the page returns with an
        // alert.
        string timeText = txtchekmin.Text;
        timeText = timeText.Replace(':', '.');
        txtchekmin.Text = timeText;
        timeText = txtmaxearly.Text;
        timeText = timeText.Replace(':', '.');
        txtmaxearly.Text = timeText;
        timeText = txtmaxrate.Text;
        timeText = timeText.Replace(':', '.');
        txtmaxrate.Text = timeText;
        timeText = txtnoofweek.Value;
        timeText = timeText.Replace(':', '.');
        txtnoofweek.Value = timeText;
        // Builds a positional list with one entry per checkbox, each holding its number or 0. With
        // 1, 3 and 5 checked it gives "1,0,3,0,5", because the comma after 5 is removed. With box
        // 5 unchecked the list ends in "0,", for example "1,0,3,0,0,".
        string SecondOffDayhidden;
        SecondOffDayhidden = "";
        if (chksw1.Checked == true)
        {
            SecondOffDayhidden += "1,";
        }
        else
        {
            SecondOffDayhidden += "0,";
        }
        if (chksw2.Checked == true)
        {
            SecondOffDayhidden += "2,";
        }
        else
        {
            SecondOffDayhidden += "0,";
        }
        if (chksw3.Checked == true)
        {
            SecondOffDayhidden += "3,";
        }
        else
        {
            SecondOffDayhidden += "0,";
        }
        if (chksw4.Checked == true)
        {
            SecondOffDayhidden += "4,";
        }
        else
        {
            SecondOffDayhidden += "0,";
        }
        if (chksw5.Checked == true)
        {
            SecondOffDayhidden += "5,";
            SecondOffDayhidden = SecondOffDayhidden.Remove(SecondOffDayhidden.Length - 1, 1);
        }
        else
        {
            SecondOffDayhidden += "0,";
        }
        // "08:30" becomes "08.30" and then 8.30m. Convert.ToDecimal parses with the current
        // culture's number format, and empty or malformed text throws before anything is written.
        start = System.Convert.ToDecimal(txtsftstarttime.Value.ToString().Replace(':', '.'));
        end = System.Convert.ToDecimal(txtsiftendtime.Value.ToString().Replace(':', '.'));

        // The duration text comes from the change handlers below, which leave it as hh:mm, so
        // "08:00" is sent as 8.00m.
        duration = System.Convert.ToDecimal(txtsiftduration.Value.ToString().Replace(':', '.'));

        if (Chkbreak1.Checked == true)
        {
            break1begin = System.Convert.ToDecimal(txtbegen1time.Value.ToString().Replace(':', '.'));
            break1end = System.Convert.ToDecimal(txtend1time.Value.ToString().Replace(':', '.'));
            break1duration = System.Convert.ToDecimal(txtbreak1duration.Value.ToString().Replace(':', '.'));

        }
        else
        {
            // decimal(0, 0, 0, false, 1) is zero with one decimal place (0.0). All three values
            // for an unchecked break are sent as this zero.
            break1begin = new decimal(0, 0, 0, false, 1);
            break1end = new decimal(0, 0, 0, false, 1);
            break1duration = new decimal(0, 0, 0, false, 1);

        }
        if (Chkbreak2.Checked == true)
        {
            break2begin = System.Convert.ToDecimal(txtbegen2time.Value.ToString().Replace(':', '.'));
            break2end = System.Convert.ToDecimal(txtend2time.Value.ToString().Replace(':', '.'));
            break2duration = System.Convert.ToDecimal(txtbreak2duration.Value.ToString().Replace(':', '.'));
        }
        else
        {
            break2begin = new decimal(0, 0, 0, false, 1);
            break2end = new decimal(0, 0, 0, false, 1);
            break2duration = new decimal(0, 0, 0, false, 1);
        }
        // salCalMode is 1 when Chkfix is checked and 0 otherwise. Load reads it back through the
        // "False" text check.
        int salCalMode = 0;
        if (Chkfix.Checked)
        {
            salCalMode = 1;
        }
        else
        {
            salCalMode = 0;
        }
        // RowId 0 selects the insert path. Any other value updates that ShiftId, and RowId is
        // parsed here the same way as in Page_Load.
        int rowid = Convert.ToInt32(Request.QueryString["RowId"].ToString());
        if (rowid == 0)
        {
            // Status 0 lets the follow-up updates run. 1 and 9 are turned into the "already exist"
            // and "error executing" alerts below.
            result = BusinessObject.InsertMst_Shift(txtSftCode.Text.ToString().Trim(), txtsftname.Text.ToString().Trim(), start, end, duration, break1begin, break1end, break1duration, break2begin, break2end, break2duration, Convert.ToInt32(Session["uid"].ToString()), HttpContext.Current.Session["con"].ToString());
            // Once the shift is inserted (status 0), the highest ShiftId is the new row, and the
            // follow-up updates target it.
            DataTable dtshiftid = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select Max(ShiftId) as ShiftId  from mst_shift");
            // The three follow-ups run only when the insert reported 0 and the MAX query returned
            // a row. They fill the columns InsertMst_Shift does not take.
            if (result == 0 && dtshiftid.Rows.Count > 0)
            {
                //Update other field.
                int shifttype = 0;


                // This is the inverse of the load mapping: rdnashift 1, rdlimitedshift 2, Rdnone
                // 0, and 0 when none is checked.
                if (rdnashift.Checked == true)
                {
                    shifttype = 1;
                }
                else if (rdlimitedshift.Checked == true)
                {
                    shifttype = 2;
                }
                else if (Rdnone.Checked == true)
                {
                    shifttype = 0;
                }
                int Lunchdduct = 0;
                int lunchbreakexceeds = 0;
                if (ChkLunchDeductAccordingtopunch.Checked == true)
                {
                    Lunchdduct = 1;
                }
                if (ChkLunchDeduct_lunchbreakexceeds.Checked == true)
                {
                    lunchbreakexceeds = 1;
                }
                // Day and type are stored as the dropdown texts (for example "Monday", "Half"),
                // which the load chain maps back to values. The half-day shift is stored as its
                // ShiftId, and the week-off list is concatenated as built above.
                Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), " Update  mst_shift  set  LunchDeduct_lunchbreakexceeds=" + lunchbreakexceeds + ", LunchDeductAccordingtopunch =" + Lunchdduct + ", shifttype =" + shifttype + ", FirstOffDay='" + SqlText(cboFWOff.SelectedItem.Text.Trim()) + "',SecondOffDaytype='" + SqlText(cboSWOtype.SelectedItem.Text.Trim()) + "',SecondOffDay='" + SqlText(cboSWOff.SelectedItem.Text.Trim()) + "',HalfDayShiftID='" + SqlText(cbohalfdayshift.SelectedValue.ToString()) + "',SecondWeekOffDays='" + SecondOffDayhidden + "'  where shiftid=" + dtshiftid.Rows[0]["shiftid"].ToString() + "");
                // Numeric fields pass through SqlNumber after the colon-to-dot change, so "00:05"
                // is written as 00.05. ShowPayroll is always set to 1.
                Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), " Update  mst_shift  set DuplidatePunchMin=" + SqlNumber(txtchekmin.Text.Trim()) + ",MaxEarlyComming=" + SqlNumber(txtmaxearly.Text.Trim()) + ",MaxLateGoing=" + SqlNumber(txtmaxrate.Text.Trim()) + ",MinPresentForWO=" + SqlNumber(txtnoofweek.Value.Trim()) + ", AWAasAAA=" + checkbooldata(chkaaa) + ", OTFormula= " + oTFormula + ",WorkHrCalc=" + Convert.ToInt32(WorkingOptions) + ",ShowPayroll=1,absentonsinglePunch=" + SqlNumber(chk2.SelectedValue.ToString()) + " ,Awaaslal=" + checkbooldata(chllal) + " where shiftid=" + dtshiftid.Rows[0]["shiftid"].ToString() + "");
                string twoShiftInDay = "0";
                twoShiftInDay = DropDownList1.SelectedValue.ToString();
                // twoshiftinaday comes from DropDownList1 ("0" or "1"), and the night-shift value
                // is stored as text in the column added by Page_Load.
                Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), " Update  mst_shift  set twoshiftinaday=" + SqlNumber(twoShiftInDay) + ",isnightshift='" + SqlText(cboisnightshift.SelectedValue.Trim()) + "' ,SalCalMode=" + salCalMode + " where shiftid=" + dtshiftid.Rows[0]["shiftid"].ToString() + "");
            }
        }
        else
        {
            // On the edit path, any exception from the update or the follow-up SQL raises a
            // "check your input" alert and ends the save there.
            try
            {
                // The update is keyed by rowid. Its status goes through the same 1 and 9 checks
                // below as the insert's status.
                result = BusinessObject.UpdateMst_Shift(txtSftCode.Text.ToString().Trim(), txtsftname.Text.ToString().Trim(), start, end, duration, break1begin, break1end, break1duration, break2begin, break2end, break2duration, Convert.ToInt32(Session["uid"].ToString()), rowid, HttpContext.Current.Session["con"].ToString());
                int shifttype = 0;


                if (rdnashift.Checked == true)
                {
                    shifttype = 1;
                }
                else if (rdlimitedshift.Checked == true)
                {
                    shifttype = 2;
                }
                else if (Rdnone.Checked == true)
                {
                    shifttype = 0;
                }
                int Lunchdduct = 0;
                int lunchbreakexceeds = 0;
                if (ChkLunchDeductAccordingtopunch.Checked == true)
                {
                    Lunchdduct = 1;
                }
                if (ChkLunchDeduct_lunchbreakexceeds.Checked == true)
                {
                    lunchbreakexceeds = 1;
                }
                // These are the same three follow-up statements as the insert path, keyed by rowid
                // instead of the highest ShiftId.
                Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), " Update  mst_shift  set   LunchDeduct_lunchbreakexceeds=" + lunchbreakexceeds + ", LunchDeductAccordingtopunch =" + Lunchdduct + ", shifttype=" + shifttype + ", FirstOffDay='" + SqlText(cboFWOff.SelectedItem.Text.Trim()) + "',SecondOffDaytype='" + SqlText(cboSWOtype.SelectedItem.Text.Trim()) + "',SecondOffDay='" + SqlText(cboSWOff.SelectedItem.Text.Trim()) + "',HalfDayShiftID='" + SqlText(cbohalfdayshift.SelectedValue.ToString()) + "',SecondWeekOffDays='" + SecondOffDayhidden + "'  where shiftid=" + rowid + "");
                Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "Update  mst_shift  set DuplidatePunchMin=" + SqlNumber(txtchekmin.Text.Trim()) + ",MaxEarlyComming=" + SqlNumber(txtmaxearly.Text.Trim()) + ",MaxLateGoing=" + SqlNumber(txtmaxrate.Text.Trim()) + ",MinPresentForWO=" + SqlNumber(txtnoofweek.Value.Trim()) + ", AWAasAAA=" + checkbooldata(chkaaa) + ", OTFormula= " + oTFormula + ",WorkHrCalc=" + Convert.ToInt32(WorkingOptions) + ",ShowPayroll=1,absentonsinglePunch=" + SqlNumber(chk2.SelectedValue.ToString()) + ",Awaaslal=" + checkbooldata(chllal) + "  where shiftid=" + rowid + "");
                string twoShiftInDay = "0";
                twoShiftInDay = DropDownList1.SelectedValue.ToString();
                Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), " Update  mst_shift  set  SalCalMode=" + salCalMode + ", IsNIghtshift='" + SqlText(cboisnightshift.SelectedValue.Trim()) + "' ,twoshiftinaday=" + SqlNumber(twoShiftInDay) + " where shiftid=" + rowid + "");
            }
            catch (Exception ex)
            {
                // The save ends here on any exception, including a failure inside UpdateMst_Shift
                // or a bad WorkingOptions value.
                string script = "<script> alert('Message: Please check your input')</script>";
                Page.RegisterStartupScript("vv", script.ToString());
                return;
            }
        }
        // On the insert path a status of 1 or 9 means the follow-up updates were skipped. The user
        // stays on the page with the code box focused.
        if (result == 1)
        {
            string script = "<script> alert('Message: This Record Alaready Exist')</script>";
            Page.RegisterStartupScript("vv", script.ToString());
            txtSftCode.Focus();
            return;
        }

        if (result == 9)
        {
            string script = "<script> alert('Message: Error In Executing Query')</script>";
            Page.RegisterStartupScript("vv", script.ToString());
            txtSftCode.Focus();
            return;
        }

        // Reached with status 0 on either path. The user is sent back to the shift list.
        string savedScript = "<script> alert('Message: Your Record Successfully Saved')</script>";
        Page.RegisterStartupScript("vv", savedScript.ToString());
        Response.Redirect("SiftDetailsList.aspx");
    }
    /// <summary>
    /// Leaves without saving. Nothing on this page has been written by then.
    /// </summary>
    protected void cmdcancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("SiftDetailsList.aspx"); 
    }
    /// <summary>
    /// Page_Load calls this and Chkbreak2_CheckedChanged with null sender and args. Both bodies are
    /// empty, so those calls change nothing.
    /// </summary>
    protected void Chkbreak1_CheckedChanged(object sender, EventArgs e)
    {

    }
    protected void Chkbreak2_CheckedChanged(object sender, EventArgs e)
    {

    }
    /// <summary>
    /// Recomputes the shift duration whenever the start time changes. TimeSpan.ToString gives
    /// "hh:mm:ss", and the three Remove calls drop ":ss", so "08:00:00" becomes "08:00".
    /// </summary>
    protected void txtsftstarttime_TextChanged(object sender, EventArgs e)
    {
        String durationText;
        try
        {
            // This constant is used only when the shift crosses midnight, in the branch below.
            TimeSpan timeSpan = TimeSpan.Parse("23:58:59");
            TimeSpan startTime = TimeSpan.Parse(txtsftstarttime.Value);
            TimeSpan endTime = TimeSpan.Parse(txtsiftendtime.Value);
            if (endTime < startTime)
            {
                // For an overnight shift the span is 23:58:59 − start + end + 00:01:01, which
                // equals 24h − start + end. For example, 22:00 to 06:00 gives 1:58:59 + 6:00 +
                // 0:01:01 = 08:00:00. Because endTime < startTime, the sum stays under one day, so
                // ToString never gains a day part.
                timeSpan = timeSpan.Subtract(startTime);
                TimeSpan duration = timeSpan.Add(endTime);
                duration = duration.Add(TimeSpan.Parse("00:01:01"));
                txtsiftduration.Value = duration.ToString();
                durationText = txtsiftduration.Value;
                durationText = durationText.Remove(durationText.Length - 1);
                durationText = durationText.Remove(durationText.Length - 1);
                durationText = durationText.Remove(durationText.Length - 1);
                txtsiftduration.Value = durationText;
            }
            else
            {
                // With end at or after start the duration is a plain difference. For example 09:00
                // to 17:30 gives "08:30", and equal times give "00:00".
                TimeSpan duration = endTime.Subtract(startTime);
                txtsiftduration.Value = duration.ToString();
                durationText = txtsiftduration.Value;
                durationText = durationText.Remove(durationText.Length - 1);
                durationText = durationText.Remove(durationText.Length - 1);
                durationText = durationText.Remove(durationText.Length - 1);
                txtsiftduration.Value = durationText;
            }
        }
        catch (Exception)
        {

        }
    }
    /// <summary>
    /// Repeats the start-time handler's computation, so editing either end of the shift refreshes
    /// the duration the same way, including the overnight case.
    /// </summary>
    protected void txtsiftendtime_TextChanged(object sender, EventArgs e)
    {
        try
        {
            TimeSpan timeSpan = TimeSpan.Parse("23:58:59");
            TimeSpan startTime = TimeSpan.Parse(txtsftstarttime.Value);
            TimeSpan endTime = TimeSpan.Parse(txtsiftendtime.Value);
            String durationText;
            if (endTime < startTime)
            {
                // Uses the same arithmetic as the start-time handler's overnight branch: 23:58:59
                // minus start, plus end, plus 00:01:01, which totals 24h minus start plus end.
                timeSpan = timeSpan.Subtract(startTime);
                TimeSpan duration = timeSpan.Add(endTime);
                duration = duration.Add(TimeSpan.Parse("00:01:01"));
                txtsiftduration.Value = duration.ToString();
                durationText = txtsiftduration.Value;
                durationText = durationText.Remove(durationText.Length - 1);
                durationText = durationText.Remove(durationText.Length - 1);
                durationText = durationText.Remove(durationText.Length - 1);
                txtsiftduration.Value = durationText;
            }
            else
            {
                TimeSpan duration = endTime.Subtract(startTime);
                txtsiftduration.Value = duration.ToString();
                durationText = txtsiftduration.Value;
                durationText = durationText.Remove(durationText.Length - 1);
                durationText = durationText.Remove(durationText.Length - 1);
                durationText = durationText.Remove(durationText.Length - 1);
                txtsiftduration.Value = durationText;
            }
        }
        catch (Exception)
        {

        }
    }
    /// <summary>
    /// Recomputes break 1's duration. Here the overnight branch uses 23:59:59 and 00:00:01, which
    /// also sum to 24 hours: 23:30 to 00:15 gives 0:29:59 + 0:15 + 0:00:01 = "00:45". This handler
    /// has no try, so text that does not parse throws.
    /// </summary>
    protected void txtend1time_TextChanged(object sender, EventArgs e)
    {
        String durationText;
        TimeSpan timeSpan = TimeSpan.Parse("23:59:59");
        TimeSpan startTime = TimeSpan.Parse(txtbegen1time.Value);
        TimeSpan endTime = TimeSpan.Parse(txtend1time.Value);
        if (endTime < startTime)
        {
            timeSpan = timeSpan.Subtract(startTime);
            TimeSpan duration = timeSpan.Add(endTime);
            duration = duration.Add(TimeSpan.Parse("00:00:01"));
            txtbreak1duration.Value = duration.ToString();
            durationText = txtbreak1duration.Value;
            durationText = durationText.Remove(durationText.Length - 1);
            durationText = durationText.Remove(durationText.Length - 1);
            durationText = durationText.Remove(durationText.Length - 1);
            txtbreak1duration.Value = durationText;
        }
        else
        {
            // A same-day break is a plain difference: 13:00 to 13:30 gives "00:30:00", trimmed to
            // "00:30".
            TimeSpan duration = endTime.Subtract(startTime);
            txtbreak1duration.Value = duration.ToString();
            durationText = txtbreak1duration.Value;
            durationText = durationText.Remove(durationText.Length - 1);
            durationText = durationText.Remove(durationText.Length - 1);
            durationText = durationText.Remove(durationText.Length - 1);
            txtbreak1duration.Value = durationText;
        }
    }
    /// <summary>
    /// Computes break 2's duration exactly as break 1's handler does, writing to txtbreak2duration,
    /// which save reads when Chkbreak2 is checked.
    /// </summary>
    protected void txtend2time_TextChanged(object sender, EventArgs e)
    {

        TimeSpan timeSpan = TimeSpan.Parse("23:59:59");
        TimeSpan startTime = TimeSpan.Parse(txtbegen2time.Value);
        TimeSpan endTime = TimeSpan.Parse(txtend2time.Value);
        String durationText;
        if (endTime < startTime)
        {
            timeSpan = timeSpan.Subtract(startTime);
            TimeSpan duration = timeSpan.Add(endTime);
            duration = duration.Add(TimeSpan.Parse("00:00:01"));
            txtbreak2duration.Value = duration.ToString();
            durationText = txtbreak2duration.Value;
            durationText = durationText.Remove(durationText.Length - 1);
            durationText = durationText.Remove(durationText.Length - 1);
            durationText = durationText.Remove(durationText.Length - 1);
            txtbreak2duration.Value = durationText;
        }
        else
        {
            TimeSpan duration = endTime.Subtract(startTime);
            txtbreak2duration.Value = duration.ToString();
            durationText = txtbreak2duration.Value;
            durationText = durationText.Remove(durationText.Length - 1);
            durationText = durationText.Remove(durationText.Length - 1);
            durationText = durationText.Remove(durationText.Length - 1);
            txtbreak2duration.Value = durationText;
        }
    }
    protected void txtbegen2time_TextChanged(object sender, EventArgs e)
    {

    }
    protected void cboFWOff_SelectedIndexChanged(object sender, EventArgs e)
    {

    }
    protected void cboSWOff_SelectedIndexChanged1(object sender, EventArgs e)
    {

    }
    protected void cboSWOtype_SelectedIndexChanged1(object sender, EventArgs e)
    {

    }
    protected void cbohalfdayshift_SelectedIndexChanged(object sender, EventArgs e)
    {

    }
    /// <summary>
    /// Follows the cmdsave_Click flow with these differences: no reserved "OFF" check; the insert
    /// follow-ups write neither the lunch flags nor SalCalMode; the edit path also copies the
    /// off-day settings to Mst_employee; and its catch does not return.
    /// </summary>
    protected void Button1_Click(object sender, EventArgs e)
    {
        char[] charsToTrim = { '=', '<', '>', '/' };
        if (txtSftCode.Text.IndexOfAny(charsToTrim) > -1)
        {
            txtSftCode.Text = "";
            return;
        }
        if (txtsftname.Text.IndexOfAny(charsToTrim) > -1)
        {
            txtsftname.Text = "";
            return;
        }
        if (txtsiftduration.Value.IndexOfAny(charsToTrim) > -1)
        {
            txtsiftduration.Value = "";
            return;
        }
        if (txtsftstarttime.Value.IndexOfAny(charsToTrim) > -1)
        {
            txtsftstarttime.Value = "";
            return;
        }
        if (txtsiftendtime.Value.IndexOfAny(charsToTrim) > -1)
        {
            txtsiftendtime.Value = "";
            return;
        }
        if (txtsiftduration.Value.IndexOfAny(charsToTrim) > -1)
        {
            txtsiftduration.Value = "";
            return;
        }
        if (txtnoofweek.Value.IndexOfAny(charsToTrim) > -1)
        {
            txtnoofweek.Value = "";
            return;
        }
        if (txtchekmin.Text.IndexOfAny(charsToTrim) > -1)
        {
            txtchekmin.Text = "";
            return;
        }
        if (txtmaxearly.Text.IndexOfAny(charsToTrim) > -1)
        {
            txtmaxearly.Text = "";
            return;
        }
        if (txtmaxrate.Text.IndexOfAny(charsToTrim) > -1)
        {
            txtmaxrate.Text = "";
            return;
        }
        decimal start;
        decimal end;
        decimal duration;

        decimal break1begin;
        decimal break1end;
        decimal break1duration;
        decimal break2begin;
        decimal break2end;
        decimal break2duration;

        // The length rule matches cmdsave_Click and is measured on the untrimmed text.
        if (txtSftCode.Text.Length != 3)
        {

            string script = "<script> alert('Message: Shift code length must be 3 characters ! ')</script>";
            Page.RegisterStartupScript("vv", script.ToString());
            txtSftCode.Focus();
            return;
        }
        int oTFormula = 0;
        int result = 0;

        if (optout.Checked)
        {
            oTFormula = 1;
        }
        else if (optworking.Checked)
        {
            oTFormula = 2;
        }
        else if (optearly.Checked)
        {
            oTFormula = 3;
        }
        string WorkingOptions = "";
        if (rdcalallinout.Checked == true)
        {
            WorkingOptions = "1";
        }
        if (RdCalFirstinLastOut.Checked == true)
        {
            WorkingOptions = "2";
        }
        if (RdCalFirstInLastOutWithLunch.Checked == true)
        {
            WorkingOptions = "3";
        }
        string timeText = txtchekmin.Text;
        timeText = timeText.Replace(':', '.');
        txtchekmin.Text = timeText;
        timeText = txtmaxearly.Text;
        timeText = timeText.Replace(':', '.');
        txtmaxearly.Text = timeText;
        timeText = txtmaxrate.Text;
        timeText = timeText.Replace(':', '.');
        txtmaxrate.Text = timeText;
        timeText = txtnoofweek.Value;
        timeText = timeText.Replace(':', '.');
        txtnoofweek.Value = timeText;
        string SecondOffDayhidden;
        SecondOffDayhidden = "";
        if (chksw1.Checked == true)
        {
            SecondOffDayhidden += "1,";
        }
        else
        {
            SecondOffDayhidden += "0,";
        }
        if (chksw2.Checked == true)
        {
            SecondOffDayhidden += "2,";
        }
        else
        {
            SecondOffDayhidden += "0,";
        }
        if (chksw3.Checked == true)
        {
            SecondOffDayhidden += "3,";
        }
        else
        {
            SecondOffDayhidden += "0,";
        }
        if (chksw4.Checked == true)
        {
            SecondOffDayhidden += "4,";
        }
        else
        {
            SecondOffDayhidden += "0,";
        }
        if (chksw5.Checked == true)
        {
            SecondOffDayhidden += "5,";
            SecondOffDayhidden = SecondOffDayhidden.Remove(SecondOffDayhidden.Length - 1, 1);
        }
        else
        {
            SecondOffDayhidden += "0,";
        }
        start = System.Convert.ToDecimal(txtsftstarttime.Value.ToString().Replace(':', '.'));
        end = System.Convert.ToDecimal(txtsiftendtime.Value.ToString().Replace(':', '.'));

        duration = System.Convert.ToDecimal(txtsiftduration.Value.ToString().Replace(':', '.'));

        if (Chkbreak1.Checked == true)
        {
            break1begin = System.Convert.ToDecimal(txtbegen1time.Value.ToString().Replace(':', '.'));
            break1end = System.Convert.ToDecimal(txtend1time.Value.ToString().Replace(':', '.'));
            break1duration = System.Convert.ToDecimal(txtbreak1duration.Value.ToString().Replace(':', '.'));

        }
        else
        {
            break1begin = new decimal(0, 0, 0, false, 1);
            break1end = new decimal(0, 0, 0, false, 1);
            break1duration = new decimal(0, 0, 0, false, 1);

        }
        if (Chkbreak2.Checked == true)
        {
            break2begin = System.Convert.ToDecimal(txtbegen2time.Value.ToString().Replace(':', '.'));
            break2end = System.Convert.ToDecimal(txtend2time.Value.ToString().Replace(':', '.'));
            break2duration = System.Convert.ToDecimal(txtbreak2duration.Value.ToString().Replace(':', '.'));
        }
        else
        {
            break2begin = new decimal(0, 0, 0, false, 1);
            break2end = new decimal(0, 0, 0, false, 1);
            break2duration = new decimal(0, 0, 0, false, 1);
        }
        // As in cmdsave_Click, RowId 0 inserts and any other value updates that ShiftId.
        int rowid = Convert.ToInt32(Request.QueryString["RowId"].ToString());
        if (rowid == 0)
        {
            result = BusinessObject.InsertMst_Shift(txtSftCode.Text.ToString().Trim(), txtsftname.Text.ToString().Trim(), start, end, duration, break1begin, break1end, break1duration, break2begin, break2end, break2duration, Convert.ToInt32(Session["uid"].ToString()), HttpContext.Current.Session["con"].ToString());
            // As on the other insert path, the highest ShiftId is taken to be the row just
            // inserted.
            DataTable dtshiftid = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select Max(ShiftId) as ShiftId  from mst_shift");
            if (result == 0 && dtshiftid.Rows.Count > 0)
            {
                //Update other field.
                int shifttype = 0;
                if (rdnashift.Checked == true)
                {
                    shifttype = 1;
                }
                else if (rdlimitedshift.Checked == true)
                {
                    shifttype = 2;
                }
                else if (Rdnone.Checked == true)
                {
                    shifttype = 0;
                }
                // Unlike cmdsave_Click's insert path, this statement sets no lunch-deduction
                // columns.
                Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), " Update  mst_shift  set shifttype=" + shifttype + ", FirstOffDay='" + SqlText(cboFWOff.SelectedItem.Text.Trim()) + "',SecondOffDaytype='" + SqlText(cboSWOtype.SelectedItem.Text.Trim()) + "',SecondOffDay='" + SqlText(cboSWOff.SelectedItem.Text.Trim()) + "',HalfDayShiftID='" + SqlText(cbohalfdayshift.SelectedValue.ToString()) + "',SecondWeekOffDays='" + SecondOffDayhidden + "'  where shiftid=" + dtshiftid.Rows[0]["shiftid"].ToString() + "");
                Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), " Update  mst_shift  set DuplidatePunchMin=" + SqlNumber(txtchekmin.Text.Trim()) + ",MaxEarlyComming=" + SqlNumber(txtmaxearly.Text.Trim()) + ",MaxLateGoing=" + SqlNumber(txtmaxrate.Text.Trim()) + ",MinPresentForWO=" + SqlNumber(txtnoofweek.Value.Trim()) + ", AWAasAAA=" + checkbooldata(chkaaa) + ", OTFormula= " + oTFormula + ",WorkHrCalc=" + Convert.ToInt32(WorkingOptions) + ",ShowPayroll=1,absentonsinglePunch=" + SqlNumber(chk2.SelectedValue.ToString()) + " ,Awaaslal=" + checkbooldata(chllal) + " where shiftid=" + dtshiftid.Rows[0]["shiftid"].ToString() + "");
                string twoShiftInDay = "0";
                twoShiftInDay = DropDownList1.SelectedValue.ToString();
                // SalCalMode is not written here, so a shift created through this button keeps
                // whatever default the table gives it.
                Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), " Update  mst_shift  set twoshiftinaday=" + SqlNumber(twoShiftInDay) + ",isnightshift='" + SqlText(cboisnightshift.SelectedValue.Trim()) + "' where shiftid=" + dtshiftid.Rows[0]["shiftid"].ToString() + "");
            }
        }
        else
        {
            try
            {
                result = BusinessObject.UpdateMst_Shift(txtSftCode.Text.ToString().Trim(), txtsftname.Text.ToString().Trim(), start, end, duration, break1begin, break1end, break1duration, break2begin, break2end, break2duration, Convert.ToInt32(Session["uid"].ToString()), rowid, HttpContext.Current.Session["con"].ToString());
                int shifttype = 0;
                if (rdnashift.Checked == true)
                {
                    shifttype = 1;
                }
                else if (rdlimitedshift.Checked == true)
                {
                    shifttype = 2;
                }
                else if (Rdnone.Checked == true)
                {
                    shifttype = 0;
                }
                Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), " Update  mst_shift  set shifttype=" + shifttype + ", FirstOffDay='" + SqlText(cboFWOff.SelectedItem.Text.Trim()) + "',SecondOffDaytype='" + SqlText(cboSWOtype.SelectedItem.Text.Trim()) + "',SecondOffDay='" + SqlText(cboSWOff.SelectedItem.Text.Trim()) + "',HalfDayShiftID='" + SqlText(cbohalfdayshift.SelectedValue.ToString()) + "',SecondWeekOffDays='" + SecondOffDayhidden + "'  where shiftid=" + rowid + "");
                // Every employee whose shiftid is this row gets the same half-day shift (code text
                // and id), off-day names, type and week-off list as the shift.
                Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), " Update  Mst_employee   set HalfDayShiftCode='" + SqlText(cbohalfdayshift.SelectedItem.Text.ToString()) + "', FirstOffDay ='" + SqlText(cboFWOff.SelectedItem.Text.Trim()) + "',SecondOffDaytype='" + SqlText(cboSWOtype.SelectedItem.Text.Trim()) + "',SecondOffDay='" + SqlText(cboSWOff.SelectedItem.Text.Trim()) + "',HalfDayShiftID='" + SqlText(cbohalfdayshift.SelectedValue.ToString()) + "',SecondWeekOffDays='" + SecondOffDayhidden + "'  where shiftid=" + rowid + "");
                Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "Update  mst_shift  set DuplidatePunchMin=" + SqlNumber(txtchekmin.Text.Trim()) + ",MaxEarlyComming=" + SqlNumber(txtmaxearly.Text.Trim()) + ",MaxLateGoing=" + SqlNumber(txtmaxrate.Text.Trim()) + ",MinPresentForWO=" + SqlNumber(txtnoofweek.Value.Trim()) + ", AWAasAAA=" + checkbooldata(chkaaa) + ", OTFormula= " + oTFormula + ",WorkHrCalc=" + Convert.ToInt32(WorkingOptions) + ",ShowPayroll=1,absentonsinglePunch=" + SqlNumber(chk2.SelectedValue.ToString()) + ",Awaaslal=" + checkbooldata(chllal) + "  where shiftid=" + rowid + "");
                string twoShiftInDay = "0";
                twoShiftInDay = DropDownList1.SelectedValue.ToString();
                // SalCalMode is not part of this path's updates, so editing through this button
                // leaves the stored value as it was.
                Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), " Update  mst_shift  set  IsNIghtshift='" + SqlText(cboisnightshift.SelectedValue.Trim()) + "' ,twoshiftinaday=" + SqlNumber(twoShiftInDay) + " where shiftid=" + rowid + "");
            }
            catch (Exception ex)
            {
                // Without a return the code falls through to the status checks. If UpdateMst_Shift
                // itself threw, result is still 0, so the success alert and the redirect follow
                // this message.
                string script = "<script> alert('Message: Please check your input')</script>";
                Page.RegisterStartupScript("vv", script.ToString());
            }
        }
        // The status codes mean the same here as in cmdsave_Click: 1 means a duplicate and 9 means
        // a query error.
        if (result == 1)
        {
            string script = "<script> alert('Message: This Record Alaready Exist')</script>";
            Page.RegisterStartupScript("vv", script.ToString());
            txtSftCode.Focus();
            return;
        }

        if (result == 9)
        {
            string script = "<script> alert('Message: Error In Executing Query')</script>";
            Page.RegisterStartupScript("vv", script.ToString());
            txtSftCode.Focus();
            return;
        }

        // Reached whenever result is 0, including after the caught exception above.
        string savedScript = "<script> alert('Message: Your Record Successfully Saved')</script>";
        Page.RegisterStartupScript("vv", savedScript.ToString());
        Response.Redirect("SiftDetailsList.aspx");
    }

}
