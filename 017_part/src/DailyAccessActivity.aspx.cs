/*
 * Builds today's access report. It collects the card numbers that have non-manual punches today,
 * reads each card's punches in time order and folds them into In/Out rows of an in-memory
 * DataTable. That table is bound to GridView1, and the grid rows are then annotated with worked
 * hours and a status. Page_Load calls BindData before CheckRights, on the first request only and
 * only when a uid is in session. The table is also stored in Database.dtpublic, which BtnDel_Click
 * checks before streaming the rendered grid as an Excel download.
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
using System.Data.OleDb;
using System.Data.SqlClient;
using System.IO;
using TelreVo;

public partial class DailyAccessActivity : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        Response.Cache.SetCacheability(HttpCacheability.NoCache);
        if (!IsPostBack)
        {
            if (Database.menutype == "H")
            {
                dailyaccessactivity.Attributes.Add("class", "container-fluid");
            }
            else
            {
                dailyaccessactivity.Attributes.Add("class", "container");
            }
            // Without a uid in session the user is sent to Default.aspx, and Response.Redirect
            // ends the response, so neither BindData nor CheckRights runs.
            if (Session["uid"] == null)
            {
                Response.Redirect("Default.aspx");
            }
            else
            {
                BindData();
                CheckRights();
            }
        }
    }

    /// <summary>
    /// Loads the per column for the session user and redirects to welcome.aspx unless 333 appears
    /// in it as a comma-terminated entry. When no user row is found, no redirect happens and the
    /// page stays open.
    /// </summary>
    private void CheckRights()
    {
        System.Data.DataTable userRows = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select per from  Mst_user Where  User_Id=" + Session["uid"].ToString().Trim() + "");

        if (userRows.Rows.Count > 0)
        {
            string permissionNumber = "";
            int requiredPermission = 333;
            Boolean found = false;
            string permissions = userRows.Rows[0]["per"].ToString();
            // Characters gather in permissionNumber until a comma; the buffer is then compared
            // with 333 and reset. For "101,333," the first comma tests 101 and the second tests
            // 333, setting found. Each character is trimmed, so "101, 333," also matches. An entry
            // with no comma after it is never compared, and two commas in a row make
            // Convert.ToInt32 throw on an empty string.
            for (int k = 0; k < permissions.Length; k++)
            {
                Object chr = (Object)(permissions[k]);
                if (chr.ToString() == ",")
                {
                    if (requiredPermission == Convert.ToInt32(permissionNumber))
                    {
                        found = true;
                    }
                    permissionNumber = "";
                }
                else
                {
                    permissionNumber += chr.ToString().Trim();
                }
            }
            if (found == false)
            {
                Response.Redirect("welcome.aspx");
            }
        }
    }

    /// <summary>
    /// Builds the day's report table and binds it to GridView1; any exception not handled by the
    /// inner catches is traced and shown to the user as a generic alert.
    /// </summary>
    private void BindData()
    {
        try
        {
            // Cleared first so that a day with no rows, or a failure part way through, leaves no
            // earlier table for the Excel export to pick up.
            Database.dtpublic = null;
            System.Data.DataTable activity = new System.Data.DataTable();
            activity.TableName = "dt1";
            activity.Columns.Add(new System.Data.DataColumn("Empname", typeof(string)));
            activity.Columns.Add(new System.Data.DataColumn("Cardno", typeof(string)));
            activity.Columns.Add(new System.Data.DataColumn("punchdate", typeof(string)));
            activity.Columns.Add(new System.Data.DataColumn("InGateName", typeof(string)));
            activity.Columns.Add(new System.Data.DataColumn("In", typeof(string)));
            activity.Columns.Add(new System.Data.DataColumn("Out", typeof(string)));
            activity.Columns.Add(new System.Data.DataColumn("OutGateName", typeof(string)));
            activity.Columns.Add(new System.Data.DataColumn("Status", typeof(string)));
            activity.Columns.Add(new System.Data.DataColumn("FromDate", typeof(string)));
            activity.Columns.Add(new System.Data.DataColumn("Todate", typeof(string)));
            activity.Columns.Add(new System.Data.DataColumn("totalHrs", typeof(string)));
            if (DateTime.Now.ToString("dd/MM/yyyy") != "")
            {
                if (DateTime.Now.ToString("dd/MM/yyyy") != "")
                {
                    string FromDate = DateTime.Now.ToString("MM/dd/yyyy");
                    string toDate = DateTime.Now.ToString("MM/dd/yyyy");
                    // Lists the distinct cards with a non-manual punch today. Style 112 renders
                    // punchdatetime as yyyymmdd text, so a BETWEEN with today at both ends matches
                    // the whole day.
                    System.Data.DataTable cardNumbers = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "select Distinct Cardno from tran_machinerawpunch  where    convert(char(10),punchdatetime,112) Between '" + DateTime.Now.ToString("yyyyMMdd") + "' and  '" + DateTime.Now.ToString("yyyyMMdd") + "'     and ismanual='N'  ");
                    for (int n = 0; n <= cardNumbers.Rows.Count - 1; n++)
                    {
                        // For one card, reads today's non-manual punches in time order. machineip
                        // is the In_out value of the punching machine's type, and pwd from
                        // mst_machineType1 is used as the gate name. Only employees whose
                        // department is in Session["Department_per"] are included, so a card
                        // outside those departments returns no rows and adds nothing.
                        DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "select  tran_machinerawpunchid, convert(char(10),punchdatetime,103) as punchdate,m.pwd, (select In_out from mst_machineType1  where  Machineno=t.machineno) as machineip, convert(char(5),punchdatetime,108) as punchTime,e.empname,e.empcode,e.cardno,dept_name,(select machineno from  tran_machinerawpunch where tran_machinerawpunchid=t.tran_machinerawpunchid) as Machineno from tran_machinerawpunch t,Mst_employee e,mst_department d ,mst_machineType1 m where  t.Machineno=m.machineno and  e.cardno=t.cardno and e.deptid=d.deptid    and convert(char(10),punchdatetime,112) Between '" + DateTime.Now.ToString("yyyyMMdd") + "' and  '" + DateTime.Now.ToString("yyyyMMdd") + "'      and ismanual='N'  and  t.cardno='" + cardNumbers.Rows[n]["Cardno"].ToString() + "'   and  e.Deptid in(" + Session["Department_per"].ToString() + ") order by   punchdatetime ");
                        if (dt.Rows.Count == 1)
                        {
                            DataRow newRow = activity.NewRow();
                            newRow["Empname"] = dt.Rows[0]["Empname"].ToString();
                            newRow["Cardno"] = dt.Rows[0]["Cardno"].ToString();

                            try
                            {
                                if (dt.Rows[0]["machineip"].ToString().Trim() == "In")
                                {
                                    newRow["In"] = dt.Rows[0]["punchTime"].ToString();
                                    newRow["punchdate"] = dt.Rows[0]["punchdate"].ToString();
                                    newRow["InGateName"] = dt.Rows[0]["pwd"].ToString();
                                }
                                else if (dt.Rows[0]["machineip"].ToString().Trim() == "Out")
                                {
                                    // A DataRow column lookup falls back to a case-insensitive
                                    // match, so "out", "fromDate" and "todate" reach the Out,
                                    // FromDate and Todate columns.
                                    newRow["out"] = dt.Rows[0]["punchTime"].ToString();
                                    newRow["punchdate"] = dt.Rows[0]["punchdate"].ToString();
                                    newRow["OutGateName"] = dt.Rows[0]["pwd"].ToString();
                                }
                                else if (dt.Rows[0]["machineip"].ToString().Trim() == "In/Out")
                                {  
                                        newRow["In"] = dt.Rows[0]["punchTime"].ToString();
                                    newRow["punchdate"] = dt.Rows[0]["punchdate"].ToString();
                                    newRow["InGateName"] = dt.Rows[0]["pwd"].ToString();
                                }

                                newRow["totalHrs"] = "00:00";
                                newRow["fromDate"] = DateTime.Now.ToString("dd/MM/yyyy");
                                newRow["todate"] = DateTime.Now.ToString("dd/MM/yyyy");
                                activity.Rows.Add(newRow);
                            }

                            catch
                            {
                                activity.Rows.Add(newRow);
                            }
                        }
                        else if (dt.Rows.Count > 1)
                        {
                            // Walks the punches two at a time, with row i starting a pair and row
                            // i + 1 as its possible end. Lowering i by one in the body makes the
                            // next pass start at i + 1 instead of i + 2. Example with types In,
                            // Out, In, In, Out: pass 0 gives (In 0, Out 1). Pass 2 sees In
                            // followed by In, keeps only In 2 and drops i to 1. Pass 3 gives (In
                            // 3, Out 4), and pass 5 ends the loop.
                            for (int i = 0; i <= dt.Rows.Count; i = i + 2)
                            {

                                if (i > dt.Rows.Count)
                                {
                                    break;
                                }

                                DataRow newRow = activity.NewRow();
                                // When i equals Rows.Count, reading dt.Rows[i] throws and this
                                // catch leaves the loop; this is how the walk ends after the last
                                // row.
                                try
                                {
                                    newRow["Empname"] = dt.Rows[i]["Empname"].ToString();
                                }
                                catch (Exception e1)
                                {
                                    break;
                                }
                                newRow["Cardno"] = dt.Rows[i]["Cardno"].ToString();

                                try
                                {
                                    if (dt.Rows[i]["machineip"].ToString().Trim() == "In")
                                    {
                                        newRow["In"] = dt.Rows[i]["punchTime"].ToString();
                                        newRow["punchdate"] = dt.Rows[i]["punchdate"].ToString();
                                        newRow["InGateName"] = dt.Rows[i]["pwd"].ToString();
                                        // The Out is taken only when the next punch is on the same
                                        // card and came from an Out machine. If row i is the last
                                        // row, dt.Rows[i + 1] throws, and the outer catch adds the
                                        // row with only its In side and no dates.
                                        if (dt.Rows[i]["Cardno"].ToString() == dt.Rows[i + 1]["Cardno"].ToString() && dt.Rows[i + 1]["machineip"].ToString().Trim() == "Out")
                                        {
                                            newRow["out"] = dt.Rows[i + 1]["punchTime"].ToString();
                                            newRow["punchdate"] = dt.Rows[i + 1]["punchdate"].ToString();
                                            newRow["OutGateName"] = dt.Rows[i + 1]["pwd"].ToString();
                                        }
                                        try
                                        {
                                            // With two Ins in a row, the second must start its own
                                            // row, so i steps back by one and the coming += 2
                                            // lands on it.
                                            if (dt.Rows[i]["machineip"].ToString().Trim() == "In" && dt.Rows[i + 1]["machineip"].ToString().Trim() == "In")
                                            {
                                                i = i - 1;
                                            }
                                        }
                                        catch (Exception e2)
                                        {
                                        }

                                    }
                                    else if (dt.Rows[i]["machineip"].ToString().Trim() == "Out")
                                    {
                                        newRow["out"] = dt.Rows[i]["punchTime"].ToString();
                                        newRow["punchdate"] = dt.Rows[i]["punchdate"].ToString();
                                        newRow["OutGateName"] = dt.Rows[i]["pwd"].ToString();
                                        // Each check that matches lowers i by one. For an Out
                                        // followed by an In, only the second check matches, so the
                                        // next pass starts at that In. When row i is the last row,
                                        // dt.Rows[i + 1] throws and the empty catch lets the row
                                        // still be added with its dates.
                                        try
                                        {
                                            if (dt.Rows[i]["machineip"].ToString().Trim() == "Out" && dt.Rows[i + 1]["machineip"].ToString().Trim() == "Out")
                                            {
                                                i = i - 1;
                                            }
                                            if (dt.Rows[i]["machineip"].ToString().Trim() == "Out" && dt.Rows[i + 1]["machineip"].ToString().Trim() == "In")
                                            {
                                                i = i - 1;
                                            }

                                        }
                                        catch (Exception e2)
                                        {
                                        }
                                    }
                                    else if (dt.Rows[i]["machineip"].ToString().Trim() == "In/Out")
                                    {
                                        // An In/Out punch is taken as the In. When the next row
                                        // has the same card number, that row becomes the Out
                                        // whatever its machine type; otherwise i steps back so the
                                        // next row starts a new pair.
                                        newRow["In"] = dt.Rows[i]["punchTime"].ToString();
                                        newRow["punchdate"] = dt.Rows[i]["punchdate"].ToString();
                                        newRow["InGateName"] = dt.Rows[i]["pwd"].ToString();
                                        if (dt.Rows[i]["Cardno"].ToString() == dt.Rows[i + 1]["Cardno"].ToString() )
                                        {
                                            newRow["out"] = dt.Rows[i + 1]["punchTime"].ToString();
                                            newRow["punchdate"] = dt.Rows[i + 1]["punchdate"].ToString();
                                            newRow["OutGateName"] = dt.Rows[i + 1]["pwd"].ToString();
                                        }
                                        else
                                        {
                                            i = i - 1;
                                        }
                                    }


                                    // Only this path sets the report dates; rows added by the
                                    // catch below keep FromDate and Todate empty. totalHrs is not
                                    // set for multi-punch rows.
                                    newRow["fromDate"] = DateTime.Now.ToString("dd/MM/yyyy");
                                    newRow["todate"] = DateTime.Now.ToString("dd/MM/yyyy");
                                    activity.Rows.Add(newRow);
                                }

                                catch
                                {
                                    activity.Rows.Add(newRow);
                                }

                            }
                        }
                    }
                    if (activity.Rows.Count > 0)
                    {
                        Database.dtpublic = activity;
                        GridView1.DataSource = activity;
                        GridView1.DataBind();
                        if (GridView1.Rows.Count > 0)
                        {
                            // GridView renders an empty bound value as "&nbsp;", so a blank cell 4
                            // or 5 marks the row "Mis Punch" in cell 8. Otherwise both cells are
                            // parsed as TimeSpan and cell 5 minus cell 4 goes into cell 6; 17:30
                            // and 09:15 give 08:15:00. A parse failure leaves cell 6 as bound, but
                            // the row is still marked "OK".
                            for (int i = 0; i < GridView1.Rows.Count; i++)
                            {
                                try
                                {
                                    if (GridView1.Rows[i].Cells[4].Text.Trim() == "&nbsp;" || GridView1.Rows[i].Cells[5].Text.Trim() == "&nbsp;")
                                    {
                                        GridView1.Rows[i].Cells[8].Text = "Mis Punch";
                                    }
                                    else
                                    {
                                        try
                                        {
                                            TableCell td = GridView1.Rows[i].Cells[6];
                                            TimeSpan hrs = TimeSpan.Parse(GridView1.Rows[i].Cells[5].Text.Trim());
                                            hrs = hrs.Subtract(TimeSpan.Parse(GridView1.Rows[i].Cells[4].Text.Trim()));
                                            td.Text = hrs.ToString();
                                        }
                                        catch (Exception e1)
                                        {
                                        }
                                        GridView1.Rows[i].Cells[8].Text = "OK";
                                    }
                                }
                                catch (Exception ex)
                                {
                                }
                            }
                            GridView1.Columns[9].Visible = false;
                            GridView1.Columns[10].Visible = false;
                        }
                    }
                }
            }
        }
        catch (Exception e)
        {
            System.Diagnostics.Trace.TraceError(e.ToString());
            ClientScript.RegisterStartupScript(GetType(), "BindDataError", "alert('Unable to load the report.');", true);
        }
    }

    /// <summary>
    /// Left empty so that GridView1.RenderControl can be called from BtnDel_Click outside the
    /// page's server form; the base method throws in that case.
    /// </summary>
    public override void VerifyRenderingInServerForm(Control control)
    {
    }     

    protected void BtnAdd_Click(object sender, EventArgs e)
    {
        Response.Redirect("Connect52_AccessOpen_CloseDoor.aspx");
    }
    /// <summary>
    /// Streams the grid as an HTML table with an Excel MIME type and an .xls file name, so the
    /// browser offers it as a download. Nothing happens when Database.dtpublic is null or empty,
    /// which is what BindData leaves on a day with no rows.
    /// </summary>
    protected void BtnDel_Click(object sender, EventArgs e)
    {
        if (Database.dtpublic != null && Database.dtpublic.Rows.Count > 0)
        {
            Response.Clear();
            Response.Buffer = true;
            Response.AddHeader("content-disposition",
            "attachment;filename=DailyAccessReport.xls");
            Response.Charset = "";
            Response.ContentType = "application/vnd.ms-excel";
            using (StringWriter sw = new StringWriter())
            {
                HtmlTextWriter hw = new HtmlTextWriter(sw);

                // Colors are written onto each cell. Rows with an even RowIndex, starting with the
                // first row at 0, take the alternating color, and odd rows take the normal row
                // color.
                foreach (TableCell cell in GridView1.HeaderRow.Cells)
                {
                    cell.BackColor = GridView1.HeaderStyle.BackColor;
                }
                foreach (GridViewRow row in GridView1.Rows)
                {
                    foreach (TableCell cell in row.Cells)
                    {
                        if (row.RowIndex % 2 == 0)
                        {
                            cell.BackColor = GridView1.AlternatingRowStyle.BackColor;
                        }
                        else
                        {
                            cell.BackColor = GridView1.RowStyle.BackColor;
                        }
                        cell.CssClass = "textmode";
                    }
                }

                GridView1.RenderControl(hw);

                string style = @"<style> .textmode { } </style>";
                Response.Write(style);
                Response.Output.Write(sw.ToString());
                Response.Flush();
                Response.End();
            }
        }
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        Response.Redirect("Welcome.aspx");
    }
 
}
