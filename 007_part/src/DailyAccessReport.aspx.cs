/*
 * Builds a one-day access report from non-manual machine punches, shows it in GridView1 and can
 * send the grid as an Excel download. Page_Load checks the session user, fills txtdate from the
 * client date kept in session, binds the report and then checks the page right through
 * CheckRights. BindData first finds the cards that punched on the chosen day. It then loads each
 * card's punches in time order, pairs them into In/Out rows by gate type, binds the rows, and
 * writes a duration and a status into grid cells. The bound table is also kept on
 * Database.dtpublic, which BtnDel_Click requires before it renders the grid as an .xls attachment.
 */
using System;
using System.Linq;
using System.Web;
using System.IO;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using MySql.Data.MySqlClient;
using Oracle.ManagedDataAccess.Client;
using System.Data.SqlClient;
using Microsoft.Reporting.WebForms;
using System.Data;
using System.Globalization;
using Heidarpour.WebControlUI;
using Excel = Aspose.Excel;

public partial class DailyAccessReport : System.Web.UI.Page
{
    /// <summary>
    /// Runs setup only on the first request, so postbacks from the date box or buttons keep the
    /// grid they already have.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Marks the response as not cacheable, so the browser asks the server again instead of
        // showing a stored report.
        Response.Cache.SetCacheability(HttpCacheability.NoCache);
        if (!IsPostBack)
        {
            // Database.menutype "H" gives the report a full-width container-fluid wrapper; any
            // other value gives the fixed-width container class.
            if (Database.menutype == "H")
            {
                Dailyaccessreport12.Attributes.Add("class", "container-fluid");
            }
            else
            {
                Dailyaccessreport12.Attributes.Add("class", "container");
            }
            // Without a logged-in user id in session the page goes to Default.aspx; the return
            // keeps the date and binding steps below from running.
            if (Session["uid"] == null)
            {
                Response.Redirect("Default.aspx");
                return;
            }

            // ClientDate1 is parsed with the server culture and rewritten month-first with
            // two-digit month and day, a shape that BindData's M/d/yyyy pattern accepts.
            txtdate.Text = DateTime.Parse(HttpContext.Current.Session["ClientDate1"].ToString()).ToString("MM/dd/yyyy");

            // The report is bound before CheckRights runs; a failed check then redirects to
            // welcome.aspx.
            BindData(txtdate.Text.Trim());
            CheckRights();
        }
    }
    /// <summary>
    /// Reads the user's per text for the session user id and looks for right 334 in it. Without a
    /// user row, or without the right, the user is sent to welcome.aspx.
    /// </summary>
    private void CheckRights()
    {
        DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select per from  Mst_user Where  User_Id=" + Session["uid"].ToString().Trim() + "");
        if (dt.Rows.Count > 0)
        {
            string currentId = "";
            // Hard-coded right id this page requires.
            int rightId = 334;

            bool Checked = false;
            string permissions = dt.Rows[0]["per"].ToString();

            // Walks per character by character, collecting an id until a comma ends it. For
            // "12,334," the first comma compares 12 and the second compares 334, which sets
            // Checked. Digits after the last comma are never compared.
            for (int i = 0; i < permissions.Length; i++)
            {
                Object ch = permissions[i];
                if (ch.ToString() == ",")
                {
                    // Convert.ToInt32 parses the collected token. Spaces were already trimmed from
                    // each character, so " 334" still matches.
                    if (rightId == Convert.ToInt32(currentId))
                    {
                        Checked = true;

                    }
                    currentId = "";
                }
                else
                {
                    currentId = currentId + ch.ToString().Trim();
                }
            }

            // Redirects unless some comma-ended token matched.
            if (Checked == false)
                Response.Redirect("welcome.aspx");
        }
        else
            Response.Redirect("welcome.aspx");

    }
    /// <summary>
    /// Builds the report rows for one day. Each card that punched that day is queried on its own,
    /// and its time-ordered punches become rows of In and Out times with gate names. The rows are
    /// bound to GridView1 and stored on Database.dtpublic. Every exception inside is swallowed,
    /// leaving whatever the grid already showed.
    /// </summary>
    private void BindData(string date)
    {
        DateTime parsedDate;
        // Text that does not match M/d/yyyy returns before Database.dtpublic is reset, so the grid
        // and the exportable table keep their previous content.
        if (!DateTime.TryParseExact(date, "M/d/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out parsedDate))
        {
            return;
        }
        try
        {
            // Cleared first so that a day with no rows, or an exception, leaves nothing for
            // BtnDel_Click to export.
            Database.dtpublic = null;
            // All columns are strings because the punch query already returns formatted date and
            // time text.
            DataTable dts = new DataTable();
            dts.TableName = "dt1";
            dts.Columns.Add(new DataColumn("Empname", typeof(string)));
            dts.Columns.Add(new DataColumn("Cardno", typeof(string)));
            dts.Columns.Add(new DataColumn("punchdate", typeof(string)));
            dts.Columns.Add(new DataColumn("InGateName", typeof(string)));
            dts.Columns.Add(new DataColumn("In", typeof(string)));
            dts.Columns.Add(new DataColumn("Out", typeof(string)));
            dts.Columns.Add(new DataColumn("OutGateName", typeof(string)));
            dts.Columns.Add(new DataColumn("Status", typeof(string)));
            dts.Columns.Add(new DataColumn("FromDate", typeof(string)));
            dts.Columns.Add(new DataColumn("Todate", typeof(string)));
            dts.Columns.Add(new DataColumn("totalHrs", typeof(string)));

            if (DateTime.Now.ToString("dd/MM/yyyy") != "")
            {
                if (DateTime.Now.ToString("dd/MM/yyyy") != "")
                {
                    string fromdate = DateTime.Now.ToString("MM/dd/yyyy");
                    string todate = DateTime.Now.ToString("MM/dd/yyyy");
                    // Compares punchdatetime as yyyyMMdd text (SQL Server style 112) against the
                    // parsed day, giving a single-day range. Manual punches (ismanual 'N' only)
                    // are left out.
                    DataTable dtcardno = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "select Distinct Cardno from tran_machinerawpunch  where    convert(char(10),punchdatetime,112) Between '" + parsedDate.ToString("yyyyMMdd").Trim() + "' and  '" + parsedDate.ToString("yyyyMMdd").Trim() + "'    and ismanual='N'  ");
                    // One row-building pass per distinct card number.
                    for (int ij = 0; ij <= dtcardno.Rows.Count - 1; ij++)
                    {
                        // machineip is the In_out value of the punch's machine type and decides
                        // how a punch is placed. pwd from mst_machineType1 becomes the gate name.
                        // punchdate is dd/mm/yyyy text (style 103) and punchTime is hh:mm text
                        // (style 108). Rows are limited to the session's department list and
                        // ordered by punch time, which the pairing below depends on.
                        DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "select  tran_machinerawpunchid, convert(char(10),punchdatetime,103) as punchdate,m.pwd, (select In_out from mst_machineType1  where  Machineno=t.machineno) as machineip, convert(char(5),punchdatetime,108) as punchTime,e.empname,e.empcode,e.cardno,dept_name,(select machineno from  tran_machinerawpunch where tran_machinerawpunchid=t.tran_machinerawpunchid) as Machineno from tran_machinerawpunch t,Mst_employee e,mst_department d ,mst_machineType1 m where  t.Machineno=m.machineno and  e.cardno=t.cardno and e.deptid=d.deptid    and convert(char(10),punchdatetime,112) Between '" + parsedDate.ToString("yyyyMMdd").Trim() + "' and  '" + parsedDate.ToString("yyyyMMdd").Trim() + "'        and ismanual='N'  and  t.cardno='" + dtcardno.Rows[ij]["Cardno"].ToString().Replace("'", "''") + "'   and  e.Deptid in(" + Session["Department_per"].ToString() + ") order by   punchdatetime ");

                        // A single punch gives one row with only an In or only an Out side.
                        if (dt.Rows.Count == 1)
                        {

                            DataRow drow = dts.NewRow();
                            drow["Empname"] = dt.Rows[0]["Empname"].ToString();
                            drow["Cardno"] = dt.Rows[0]["Cardno"].ToString();


                            try
                            {
                                if (dt.Rows[0]["machineip"].ToString().Trim() == "In")
                                {
                                    drow["In"] = dt.Rows[0]["punchTime"].ToString();
                                    drow["punchdate"] = dt.Rows[0]["punchdate"].ToString();
                                    drow["InGateName"] = dt.Rows[0]["pwd"].ToString();

                                }
                                else
                                {
                                    if (dt.Rows[0]["machineip"].ToString().Trim() == "Out")
                                    {
                                        // The lowercase "out" still finds the Out column, because
                                        // DataRow column lookup falls back to a case-insensitive
                                        // match. The same holds for fromDate and todate.
                                        drow["out"] = dt.Rows[0]["punchTime"].ToString();
                                        drow["punchdate"] = dt.Rows[0]["punchdate"].ToString();
                                        drow["OutGateName"] = dt.Rows[0]["pwd"].ToString();
                                    }
                                    else
                                    {
                                        // An In/Out gate on a lone punch is shown as an In.
                                        if (dt.Rows[0]["machineip"].ToString().Trim() == "In/Out")
                                        {
                                            drow["In"] = dt.Rows[0]["punchTime"].ToString();
                                            drow["punchdate"] = dt.Rows[0]["punchdate"].ToString();
                                            drow["InGateName"] = dt.Rows[0]["pwd"].ToString();
                                        }
                                    }
                                }
                                // totalHrs is filled only on this single-punch path.
                                drow["totalHrs"] = "00:00";



                                // Both date columns get the server's current date in dd/MM/yyyy
                                // form.
                                drow["fromDate"] = DateTime.Now.ToString("dd/MM/yyyy");
                                drow["todate"] = DateTime.Now.ToString("dd/MM/yyyy");
                             
                                dts.Rows.Add(drow);
                            }
                            catch
                            {
                                // A failure while filling still adds the partly filled row.
                                dts.Rows.Add(drow);
                            }
                        }
                        else
                        {
                            if (dt.Rows.Count > 1)
                            {
                                // Steps two rows at a time so that each step can take an In punch
                                // and the Out punch after it. When i reaches Rows.Count, reading
                                // Rows[i] throws and the catch at 184 ends the loop. The i - 1
                                // adjustments below make the next step advance by only one row.
                                for (int i = 0; i <= dt.Rows.Count; i = i + 2)
                                {
                                    if (i > dt.Rows.Count)
                                    {
                                        break;
                                    }
                                    DataRow drow = dts.NewRow();
                                    try
                                    {
                                        drow["Empname"] = dt.Rows[i]["Empname"].ToString();
                                    }
                                    catch (Exception)
                                    {
                                        break;
                                    }
                                    drow["Cardno"] = dt.Rows[i]["Cardno"].ToString();


                                    try
                                    {
                                        // An In punch opens a row and takes the next punch as its
                                        // Out only when that punch is an Out.
                                        if (dt.Rows[i]["machineip"].ToString().Trim() == "In")
                                        {
                                            drow["In"] = dt.Rows[i]["punchTime"].ToString();
                                            drow["punchdate"] = dt.Rows[i]["punchdate"].ToString();
                                            drow["InGateName"] = dt.Rows[i]["pwd"].ToString();
                                            // On the last row, Rows[i + 1] throws. The outer catch
                                            // then adds the row with only its In side and without
                                            // the date stamps.
                                            if (dt.Rows[i]["Cardno"].ToString() == dt.Rows[i + 1]["Cardno"].ToString() && dt.Rows[i + 1]["machineip"].ToString().Trim() == "Out")
                                            {
                                                drow["out"] = dt.Rows[i + 1]["punchTime"].ToString();
                                                drow["punchdate"] = dt.Rows[i + 1]["punchdate"].ToString();
                                                drow["OutGateName"] = dt.Rows[i + 1]["pwd"].ToString();
                                            }
                                            try
                                            {
                                                // Two Ins in a row: i - 1 makes the next step start
                                                // at the second In. For In, In, Out the first row
                                                // gets only an In, and the next step pairs rows 1
                                                // and 2.
                                                if (dt.Rows[i]["machineip"].ToString().Trim() == "In" && dt.Rows[i + 1]["machineip"].ToString().Trim() == "In")
                                                {
                                                    i = i - 1;
                                                }


                                            }
                                            catch (Exception)
                                            {

                                            }
                                        }
                                        else
                                        {
                                            // An Out that is not preceded by its In forms a row of
                                            // its own with only an Out side.
                                            if (dt.Rows[i]["machineip"].ToString().Trim() == "Out")
                                            {
                                                // Keeps the Out's index because the checks below may
                                                // lower i before the Out fields are read.
                                                int outRow = i;
                                                try
                                                {
                                                    // When the next punch is Out or In, i - 1 makes the
                                                    // next step start at that punch. For Out, In, Out:
                                                    // row 0 stands alone, then rows 1 and 2 pair. At i
                                                    // == 0 the second check reads Rows[-1], which
                                                    // throws; the empty catch absorbs it, and the same
                                                    // one-row advance still happens. On the last row the
                                                    // throw is absorbed too and the Out is still filled.
                                                    if (dt.Rows[i]["machineip"].ToString().Trim() == "Out" && dt.Rows[i + 1]["machineip"].ToString().Trim() == "Out")
                                                    {
                                                        i = i - 1;
                                                    }
                                                    if (dt.Rows[i]["machineip"].ToString().Trim() == "Out" && dt.Rows[i + 1]["machineip"].ToString().Trim() == "In")
                                                    {
                                                        i = i - 1;
                                                    }

                                                }
                                                catch (Exception)
                                                {

                                                }

                                                drow["out"] = dt.Rows[outRow]["punchTime"].ToString();
                                                drow["punchdate"] = dt.Rows[outRow]["punchdate"].ToString();
                                                drow["OutGateName"] = dt.Rows[outRow]["pwd"].ToString();
                                            }
                                            else
                                            {
                                                // An In/Out punch is used as an In and takes the
                                                // next punch of the same card as its Out, whatever
                                                // that punch's type is.
                                                if (dt.Rows[i]["machineip"].ToString().Trim() == "In/Out")
                                                {
                                                    drow["In"] = dt.Rows[i]["punchTime"].ToString();
                                                    drow["punchdate"] = dt.Rows[i]["punchdate"].ToString();
                                                    drow["InGateName"] = dt.Rows[i]["pwd"].ToString();
                                                    if (dt.Rows[i]["Cardno"].ToString() == dt.Rows[i + 1]["Cardno"].ToString())
                                                    {
                                                        drow["out"] = dt.Rows[i + 1]["punchTime"].ToString();
                                                        drow["punchdate"] = dt.Rows[i + 1]["punchdate"].ToString();
                                                        drow["OutGateName"] = dt.Rows[i + 1]["pwd"].ToString();
                                                    }
                                                    else
                                                    {
                                                        // With no following punch for the same card, the
                                                        // next step starts at the next row.
                                                        i = i - 1;
                                                    }
                                                }
                                            }
                                        }

                                        drow["fromDate"] = DateTime.Now.ToString("dd/MM/yyyy");
                                        drow["todate"] = DateTime.Now.ToString("dd/MM/yyyy");

                                        // Each pair adds one report row; the catch below still
                                        // adds the row after a partial fill.
                                        dts.Rows.Add(drow);
                                    }
                                    catch
                                    {
                                        dts.Rows.Add(drow);
                                    }

                                }

                            }

                        }

                    }
                    // Only a non-empty result is published to Database.dtpublic and bound.
                    if (dts.Rows.Count > 0)
                    {
                        Database.dtpublic = dts;
                        GridView1.DataSource = dts;
                        GridView1.DataBind();
                        if (GridView1.Rows.Count > 0)
                        {

                            // Works on the rendered grid cells, not the DataTable, so the
                            // positions refer to GridView1's column order.
                            for (int i = 0; i < GridView1.Rows.Count; i++)
                            {
                                try
                                {
                                    // GridView renders an empty bound value as "&nbsp;", so a
                                    // blank cell 4 or cell 5 marks the row "Mis Punch" in cell 8.
                                    if (GridView1.Rows[i].Cells[4].Text.Trim() == "&nbsp;" || GridView1.Rows[i].Cells[5].Text.Trim() == "&nbsp;")
                                    {
                                        GridView1.Rows[i].Cells[8].Text = "Mis Punch";
                                    }
                                    else
                                    {
                                        try
                                        {
                                            TableCell durationCell;

                                            TimeSpan duration;

                                            durationCell = GridView1.Rows[i].Cells[6];
                                            // Cells 5 and 4 are parsed as times and subtracted
                                            // into cell 6. For "17:30" and "09:15" cell 6 shows
                                            // 08:15:00; an earlier second time gives a negative
                                            // span. A parse failure leaves cell 6 as bound, and
                                            // the row is still marked "OK".
                                            duration = TimeSpan.Parse(GridView1.Rows[i].Cells[5].Text.Trim());


                                            duration = duration.Subtract(TimeSpan.Parse(GridView1.Rows[i].Cells[4].Text.Trim()));
                                            durationCell.Text = duration.ToString();
                                           

                                        }
                                        catch (Exception)
                                        {
                                        }

                                        GridView1.Rows[i].Cells[8].Text = "OK";
                                    }

                                }
                                catch (Exception)
                                {

                                }


                            }

                            // Hides grid columns 9 and 10 after the status pass.
                            GridView1.Columns[9].Visible = false;
                            GridView1.Columns[10].Visible = false;

                        }
                    }

                }
            }

        }
        catch (Exception)
        {

        }
    }
    /// <summary>
    /// Same per-card pairing as BindData, with these differences. It also filters by
    /// Session["Branch_per"] and compares the day as mm/dd/yyyy text (style 101) plus the year. It
    /// writes "Miss Punch" or "OK" to cell 7 without a duration, hides columns 8 and 9, and sets
    /// empty-grid text.
    /// </summary>
    private void BindData12(string date)
    {
        string branchIds="";
        // An empty branch list becomes "0" so that the IN list in the query has a value.
        if (Session["Branch_per"] != null)
        {
            branchIds = Session["Branch_per"].ToString();
            if (branchIds.Length == 0)
            {
                branchIds = "0";
            }
        }
        else
        {
            Session["Branch_per"] = "0";
        }
        try
        {
            Database.dtpublic = null;
            DataTable dts = new DataTable();
            dts.TableName = "dt1";
            dts.Columns.Add(new DataColumn("Empname", typeof(string)));
            dts.Columns.Add(new DataColumn("Cardno", typeof(string)));
            dts.Columns.Add(new DataColumn("punchdate", typeof(string)));
            dts.Columns.Add(new DataColumn("InGateName", typeof(string)));
            dts.Columns.Add(new DataColumn("In", typeof(string)));
            dts.Columns.Add(new DataColumn("Out", typeof(string)));
            dts.Columns.Add(new DataColumn("OutGateName", typeof(string)));
            dts.Columns.Add(new DataColumn("Status", typeof(string)));
            dts.Columns.Add(new DataColumn("FromDate", typeof(string)));
            dts.Columns.Add(new DataColumn("Todate", typeof(string)));

            if (DateTime.Now.ToString("dd/MM/yyyy") != "")
            {
                if (DateTime.Now.ToString("dd/MM/yyyy") != "")
                {
                    string fromdate = "";
                    string todate = "";
                    fromdate= DateTime.Now.ToString("MM/dd/yyyy");
                    todate = DateTime.Now.ToString("MM/dd/yyyy");

                    fromdate = date;
                    todate = date;
                    // Characters 6 to 9 are the year only for two-digit month and day text such as
                    // MM/dd/yyyy. The year is added to the query because style-101 text compares
                    // as a plain string.
                    string year = fromdate.Substring(6, 4);
                    // The date text is compared with punchdatetime rendered as mm/dd/yyyy (style
                    // 101), so the input must use that same form.
                    DataTable dtcardno = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "select Distinct Cardno from tran_machinerawpunch  where    convert(char(10),punchdatetime,101) Between '" + fromdate.Trim() + "' and  '" + todate.Trim() + "' and  year(punchdatetime)=" + year + "   and ismanual='N'   and cardno='00051189'");
                    for (int ij = 0; ij <= dtcardno.Rows.Count - 1; ij++)
                    {
                        // Same columns as the BindData query, narrowed further to the session's
                        // branch list.
                        DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "select  tran_machinerawpunchid, convert(char(10),punchdatetime,103) as punchdate,m.pwd, (select In_out from mst_machineType1  where  Machineno=t.machineno) as machineip, convert(char(5),punchdatetime,108) as punchTime,e.empname,e.empcode,e.cardno,dept_name,(select machineno from  tran_machinerawpunch where tran_machinerawpunchid=t.tran_machinerawpunchid) as Machineno from tran_machinerawpunch t,Mst_employee e,mst_department d ,mst_machineType1 m where  t.Machineno=m.machineno and  e.cardno=t.cardno and e.deptid=d.deptid    and convert(char(10),punchdatetime,101) Between '" + fromdate.Trim() + "' and  '" + todate.Trim() + "' and  year(punchdatetime)=" + year + "   and ismanual='N' and   t.cardno='" + dtcardno.Rows[ij]["Cardno"].ToString().Replace("'", "''") + "' and e.branchId in(" + branchIds + ") and  e.Deptid in(" + Session["Department_per"].ToString() + ") order by   punchdatetime ");

                        if (dt.Rows.Count == 1)
                        {

                            DataRow drow = dts.NewRow();
                            drow["Empname"] = dt.Rows[0]["Empname"].ToString();
                            drow["Cardno"] = dt.Rows[0]["Cardno"].ToString();


                            try
                            {
                                if (dt.Rows[0]["machineip"].ToString().Trim() == "In")
                                {
                                    drow["In"] = dt.Rows[0]["punchTime"].ToString();
                                    drow["punchdate"] = dt.Rows[0]["punchdate"].ToString();
                                    drow["InGateName"] = dt.Rows[0]["pwd"].ToString();

                                }
                                else
                                {
                                    if (dt.Rows[0]["machineip"].ToString().Trim() == "Out")
                                    {
                                        drow["out"] = dt.Rows[0]["punchTime"].ToString();
                                        drow["punchdate"] = dt.Rows[0]["punchdate"].ToString();
                                        drow["OutGateName"] = dt.Rows[0]["pwd"].ToString();
                                    }
                                    else
                                    {
                                        if (dt.Rows[0]["machineip"].ToString().Trim() == "In/Out")
                                        {
                                            drow["In"] = dt.Rows[0]["punchTime"].ToString();
                                            drow["punchdate"] = dt.Rows[0]["punchdate"].ToString();
                                            drow["InGateName"] = dt.Rows[0]["pwd"].ToString();
                                        }
                                    }
                                }
                                drow["fromDate"] = DateTime.Now.ToString("dd/MM/yyyy");
                                drow["todate"] = DateTime.Now.ToString("dd/MM/yyyy");
                                dts.Rows.Add(drow);
                            }
                            catch
                            {
                                dts.Rows.Add(drow);
                            }
                        }
                        else
                        {
                            // Multi-punch pairing, stepping two rows at a time; the exception on
                            // Rows[i] at i == Rows.Count ends it.
                            if (dt.Rows.Count > 1)
                            {
                                for (int i = 0; i <= dt.Rows.Count; i = i + 2)
                                {
                                    if (i > dt.Rows.Count)
                                    {
                                        break;
                                    }
                                    DataRow drow = dts.NewRow();
                                    try
                                    {
                                        drow["Empname"] = dt.Rows[i]["Empname"].ToString();
                                    }
                                    catch (Exception)
                                    {

                                        break;
                                    }


                                    drow["Cardno"] = dt.Rows[i]["Cardno"].ToString();


                                    try
                                    {
                                        if (dt.Rows[i]["machineip"].ToString().Trim() == "In")
                                        {
                                            drow["In"] = dt.Rows[i]["punchTime"].ToString();
                                            drow["punchdate"] = dt.Rows[i]["punchdate"].ToString();
                                            drow["InGateName"] = dt.Rows[i]["pwd"].ToString();
                                            if (dt.Rows[i]["Cardno"].ToString() == dt.Rows[i + 1]["Cardno"].ToString() && dt.Rows[i + 1]["machineip"].ToString().Trim() == "Out")
                                            {
                                                drow["out"] = dt.Rows[i + 1]["punchTime"].ToString();
                                                drow["punchdate"] = dt.Rows[i + 1]["punchdate"].ToString();
                                                drow["OutGateName"] = dt.Rows[i + 1]["pwd"].ToString();
                                            }
                                            try
                                            {
                                                if (dt.Rows[i]["machineip"].ToString().Trim() == "In" && dt.Rows[i + 1]["machineip"].ToString().Trim() == "In")
                                                {
                                                    i = i - 1;
                                                }


                                            }
                                            catch (Exception)
                                            {

                                            }
                                        }
                                        else
                                        {
                                            // Here only two Outs in a row lower i.
                                            if (dt.Rows[i]["machineip"].ToString().Trim() == "Out")
                                            {
                                                try
                                                {
                                                    if (dt.Rows[i]["machineip"].ToString().Trim() == "Out" && dt.Rows[i + 1]["machineip"].ToString().Trim() == "Out")
                                                    {
                                                        i = i - 1;
                                                    }

                                                }
                                                catch (Exception)
                                                {

                                                }

                                                drow["out"] = dt.Rows[i]["punchTime"].ToString();
                                                drow["punchdate"] = dt.Rows[i]["punchdate"].ToString();
                                                drow["OutGateName"] = dt.Rows[i]["pwd"].ToString();
                                            }
                                            else
                                            {
                                                if (dt.Rows[i]["machineip"].ToString().Trim() == "In/Out")
                                                {
                                                    drow["In"] = dt.Rows[i]["punchTime"].ToString();
                                                    drow["punchdate"] = dt.Rows[i]["punchdate"].ToString();
                                                    drow["InGateName"] = dt.Rows[i]["pwd"].ToString();
                                                    if (dt.Rows[i]["Cardno"].ToString() == dt.Rows[i + 1]["Cardno"].ToString())
                                                    {
                                                        drow["out"] = dt.Rows[i + 1]["punchTime"].ToString();
                                                        drow["punchdate"] = dt.Rows[i + 1]["punchdate"].ToString();
                                                        drow["OutGateName"] = dt.Rows[i + 1]["pwd"].ToString();
                                                    }
                                                    else
                                                    {
                                                        i = i - 1;
                                                    }
                                                }
                                            }
                                        }
                                        drow["fromDate"] = DateTime.Now.ToString("dd/MM/yyyy");
                                        drow["todate"] = DateTime.Now.ToString("dd/MM/yyyy");
                                        dts.Rows.Add(drow);
                                    }
                                    catch
                                    {
                                        dts.Rows.Add(drow);
                                    }

                                }

                            }

                        }

                    }
                    // As in BindData, only a non-empty table is stored and bound.
                    if (dts.Rows.Count > 0)
                    {
                        Database.dtpublic = dts;
                        GridView1.DataSource = dts;
                        GridView1.DataBind();
                        if (GridView1.Rows.Count > 0)
                        {

                            for (int i = 0; i < GridView1.Rows.Count; i++)
                            {
                                try
                                {
                                    // A blank cell 4 or 5 gives "Miss Punch" in cell 7; otherwise
                                    // "OK".
                                    if (GridView1.Rows[i].Cells[4].Text.Trim() == "&nbsp;" || GridView1.Rows[i].Cells[5].Text.Trim() == "&nbsp;")
                                    {
                                        GridView1.Rows[i].Cells[7].Text = "Miss Punch";
                                    }
                                    else
                                    {
                                        GridView1.Rows[i].Cells[7].Text = "OK";
                                    }

                                }
                                catch (Exception)
                                {

                                }


                            }

                            GridView1.Columns[8].Visible = false;
                            GridView1.Columns[9].Visible = false;

                        }
                    }

                }
            }

        }
        catch (Exception)
        {

        }

        // Set after the bind attempt, so an empty bound grid still shows its header and the "No
        // Data Found" text.
        GridView1.ShowHeaderWhenEmpty = true;
        GridView1.EmptyDataText = "No Data Found";
    }
    /// <summary>
    /// Left empty so that GridView1.RenderControl in BtnDel_Click can render the grid outside the
    /// page's server form, where ASP.NET would otherwise throw.
    /// </summary>
    public override void VerifyRenderingInServerForm(Control control)
    {

    }
    
    
    protected void BtnAdd_Click(object sender, EventArgs e)
    {
        // Leaves the report for the door open/close page.
        Response.Redirect("Connect52_AccessOpen_CloseDoor.aspx");
    }
    /// <summary>
    /// Sends the grid as an Excel file: the grid's HTML is served with the ms-excel content type
    /// and an .xls attachment name. It does nothing unless BindData stored a non-empty table on
    /// Database.dtpublic.
    /// </summary>
    protected void BtnDel_Click(object sender, EventArgs e)
    {
        


        if (Database.dtpublic != null && Database.dtpublic.Rows.Count > 0)
        {
            // Clears any buffered output so the file holds only the style block and the grid
            // markup.
            Response.Clear();
            Response.Buffer = true;

            Response.AddHeader("content-disposition", "attachment;filename=DailyAccessReport.xls");
            Response.Charset = "";

            Response.ContentType = "application/vnd.ms-excel";

            using (StringWriter sw = new StringWriter())
            {
                HtmlTextWriter hw = new HtmlTextWriter(sw);

                // Copies style colours onto each cell, so the colours travel inside the rendered
                // HTML instead of depending on page stylesheets.
                foreach (TableCell cell in GridView1.HeaderRow.Cells)
                {
                    cell.BackColor = GridView1.HeaderStyle.BackColor;
                }
                foreach (GridViewRow row in GridView1.Rows)
                {
                    foreach (TableCell cell in row.Cells)
                    {
                        // Even row indexes take the AlternatingRowStyle colour, so the first data
                        // row gets the alternate colour.
                        if (row.RowIndex % 2 == 0)
                        {
                            cell.BackColor = GridView1.AlternatingRowStyle.BackColor;
                        }
                        else
                        {
                            cell.BackColor = GridView1.RowStyle.BackColor;
                        }
                        // Tags every data cell with textmode, matching the style block written
                        // before the grid.
                        cell.CssClass = "textmode";
                    }
                }






                // Renders the grid into the string writer; VerifyRenderingInServerForm allows this
                // outside the form.
                GridView1.RenderControl(hw);

                string style = @"<style> .textmode { } </style>";
                Response.Write(style);
                Response.Output.Write(sw.ToString());
                Response.Flush();
                // Response.End stops the page, so none of the normal page markup is appended to
                // the file.
                Response.End();
            }

        }
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        // Returns to Welcome.aspx.
        Response.Redirect("Welcome.aspx");
    }
    protected void txtdate_TextChanged(object sender, EventArgs e)
    {
        // Ignores text of one character or less; anything longer goes to BindData, which ignores
        // text that does not parse as M/d/yyyy.
        if (txtdate.Text.Trim().Length > 1)
        {
            BindData(txtdate.Text.Trim());
        }
    }
    protected void txtdate_TextChanged1(object sender, EventArgs e)
    {
        // Same rebind as txtdate_TextChanged for a second handler name, with the same length
        // check.
        if (txtdate.Text.Trim().Length > 1)
        {
            BindData(txtdate.Text.Trim());
        }
    }
}
