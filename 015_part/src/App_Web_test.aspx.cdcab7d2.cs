/*
 * Admin page whose buttons run fixed SQL reports over user_info joined to a partner table, and
 * either show the rows in Grid1 or send them as a download named .xls; one button instead updates
 * PaymentMode. Every handler first copies the SqlConnFkWeb connection string into the static
 * Database._WF_APPLICATION and then passes that field with the SQL text to a Database method, so
 * the field must be set before each call. The export handlers bind Grid1, copy style colors onto
 * each cell, render the grid to a string, write it into a cleared, buffered response and end the
 * request.
 */
#pragma warning disable 1591

using System;
using System.Configuration;
using System.Data;
using System.IO;
using System.Web.UI;
using System.Web.UI.WebControls;

/// <summary>
/// Admin_test class.
/// </summary>
public class Admin_test : global::System.Web.UI.Page, global::System.Web.SessionState.IRequiresSessionState {
    
    /// <summary>
    /// Form1 control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    
    /// <summary>
    /// Button1 control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.Button Button1;
    
    /// <summary>
    /// Button2 control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.Button Button2;
    
    /// <summary>
    /// Button3 control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.Button Button3;
    
    /// <summary>
    /// Button4 control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.Button Button4;
    
    /// <summary>
    /// Export control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.Button Export;
    
    /// <summary>
    /// BtnPaidUsers control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.Button BtnPaidUsers;
    
    /// <summary>
    /// Btn_set_Verification control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.Button Btn_set_Verification;
    
    /// <summary>
    /// Grid1 control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.GridView Grid1;
    
    /// <summary>
    /// d control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl d;
    
    /// <summary>
    /// Nothing is bound on load, so Grid1 stays empty until one of the click handlers below runs.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e) {
    }
    
    protected void Button1_Click(object sender, EventArgs e) {
        // The static field is shared by every handler on this page; each one reassigns it from
        // configuration before querying rather than relying on an earlier click.
        Database._WF_APPLICATION = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
        // The comma join with u.Partnerid = r.Partnerid keeps only users whose Partnerid has a
        // match in R, and DISTINCT drops rows that repeat after the commas are stripped from the
        // address and email. Style 103 formats CreateDate as dd/mm/yyyy text, so the grid shows it
        // as a string, not a date.
        DataTable dt = Database.ExecuteTextDataTable(Database._WF_APPLICATION, "select  Distinct replace(u.CompanyName, '', '') as CompanyName, replace(CompanyAddress, ',', '') as CompanyAddress, replace(CompanyEmail, ',', '') as CompanyEmail, CAST(CompanyPhone AS NVarchar) as CompanyPhone, domain as COrporateid, convert(char(10), CreateDate, 103) as CreateDate, totaluser, u.Partnerid, R.CompanyName as PartnerCompanyName, R.Email as PartnerEmail, R.Engineer1Mobile as PartnerNO from user_info u, PelviTixSupportList R where totaluser > 5 and  u.Partnerid = r.Partnerid     ");
        Grid1.DataSource = dt;
        // With ShowHeaderWhenEmpty set, an empty result still shows the column headers together
        // with the EmptyDataText message.
        Grid1.ShowHeaderWhenEmpty = true;
        Grid1.EmptyDataText = "No Data Found";
        Grid1.DataBind();
    }
    
    protected void Button2_Click(object sender, EventArgs e) {
        Database._WF_APPLICATION = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
        // Same columns as Button1, but only users whose on_date falls on the same calendar day as
        // CreateDate, and whose CreateDate is on or after a fixed cutoff. Style 112 gives yyyymmdd
        // text, so comparing the strings orders them like dates.
        DataTable dt = Database.ExecuteTextDataTable(Database._WF_APPLICATION, "select  Distinct replace(u.CompanyName, '', '') as CompanyName, replace(CompanyAddress, ',', '') as CompanyAddress, replace(CompanyEmail, ',', '') as CompanyEmail, CAST(CompanyPhone AS NVarchar) as CompanyPhone, domain as COrporateid, convert(char(10), CreateDate, 103) as CreateDate, totaluser, u.Partnerid, R.CompanyName as PartnerCompanyName, R.Email as PartnerEmail, R.Engineer1Mobile as PartnerNO from user_info u, PelviTixSupportList R where totaluser > 5 and  u.Partnerid = r.Partnerid and convert(char(10), u.on_date, 112) = convert(char(10), u.CreateDate, 112)  and convert(char(10), u.CreateDate, 112) >= '20240616'");
        Grid1.DataSource = dt;
        Grid1.ShowHeaderWhenEmpty = true;
        Grid1.EmptyDataText = "No Data Found";
        Grid1.DataBind();
    }
    
    /// <summary>
    /// Left empty so Grid1.RenderControl can render the grid into a plain writer outside the page's
    /// form; without this override ASP.NET throws when a server control renders outside a form with
    /// runat=server.
    /// </summary>
    public override void VerifyRenderingInServerForm(Control control) {
    }
    
    protected void Button3_Click(object sender, EventArgs e) {
        // Clearing and buffering first makes sure no page markup already queued ends up in the
        // downloaded file.
        Response.Clear();
        Response.Buffer = true;
        // The attachment header makes the browser save the output under this file name. The body
        // is HTML table markup, which the Excel content type below asks the client to open as a
        // spreadsheet.
        Response.AddHeader("content-disposition", "attachment;filename=OnlineData_User_more_Then_5.xls");
        Response.Charset = "";
        Response.ContentType = "application/vnd.ms-excel";
        using (StringWriter writer = new StringWriter()) {
            HtmlTextWriter htmlWriter = new HtmlTextWriter(writer);
            // Same query as Button1, so this download holds the same rows the grid shows for that
            // button.
            Database._WF_APPLICATION = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
            DataTable table = Database.ExecuteTextDataTable(Database._WF_APPLICATION, "select  Distinct replace(u.CompanyName, '', '') as CompanyName, replace(CompanyAddress, ',', '') as CompanyAddress, replace(CompanyEmail, ',', '') as CompanyEmail, CAST(CompanyPhone AS NVarchar) as CompanyPhone, domain as COrporateid, convert(char(10), CreateDate, 103) as CreateDate, totaluser, u.Partnerid, R.CompanyName as PartnerCompanyName, R.Email as PartnerEmail, R.Engineer1Mobile as PartnerNO from user_info u, PelviTixSupportList R where totaluser > 5 and  u.Partnerid = r.Partnerid     ");
            Grid1.DataSource = table;
            Grid1.ShowHeaderWhenEmpty = true;
            Grid1.EmptyDataText = "No Data Found";
            Grid1.DataBind();
            string style;
            // Copies the header style color onto each header cell so it is written as an inline
            // style in the rendered markup. With ShowHeaderWhenEmpty set, HeaderRow is still
            // created when no rows come back.
            foreach (TableCell headerCell in Grid1.HeaderRow.Cells) {
                headerCell.BackColor = Grid1.HeaderStyle.BackColor;
            }
            foreach (GridViewRow gridRow in Grid1.Rows) {
                foreach (TableCell rowCell in gridRow.Cells) {
                    // Even RowIndex values take the alternating color and odd ones the normal row
                    // color: rows 0, 2 and 4 use AlternatingRowStyle, rows 1 and 3 use RowStyle.
                    if (gridRow.RowIndex % 2 == 0) {
                        rowCell.BackColor = Grid1.AlternatingRowStyle.BackColor;
                    } else {
                        rowCell.BackColor = Grid1.RowStyle.BackColor;
                    }
                    // Every data cell gets the textmode class, which matches the selector in the
                    // style block written before the table.
                    rowCell.CssClass = "textmode";
                }
            }
            // Renders the bound grid into the StringWriter instead of the page, which is why the
            // empty VerifyRenderingInServerForm override is needed.
            Grid1.RenderControl(htmlWriter);
            // The style block is written to the response ahead of the table markup, so it comes
            // first in the file.
            style = "<style> .textmode { } </style>";
            Response.Write(style);
            Response.Output.Write(writer.ToString());
            Response.Flush();
            // Ending the request stops the rest of the page lifecycle, so the normal page markup
            // is not added after the table in the download.
            Response.End();
        }
    }
    
    /// <summary>
    /// Same export steps as Button3, with a query limited to users created in the last year.
    /// </summary>
    protected void Button4_Click(object sender, EventArgs e) {
        Database._WF_APPLICATION = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
        Response.Clear();
        Response.Buffer = true;
        Response.AddHeader("content-disposition", "attachment;filename=OnlineData_Free_Users_User_more_Then_5.xls");
        Response.Charset = "";
        Response.ContentType = "application/vnd.ms-excel";
        using (StringWriter output = new StringWriter()) {
            HtmlTextWriter html = new HtmlTextWriter(output);
            // The field is set a second time here, again from the same configuration entry.
            Database._WF_APPLICATION = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
            DataTable freeUsers;
            string styleBlock;
            // Adds two filters to the Button1 query: on_date on the same day as CreateDate, and
            // CreateDate later than one year before the current server time. The yyyymmdd string
            // is compared with a DATEADD datetime, so SQL Server converts one side for the
            // comparison.
            freeUsers = Database.ExecuteTextDataTable(Database._WF_APPLICATION, "select  Distinct replace(u.CompanyName, '', '') as CompanyName, replace(CompanyAddress, ',', '') as CompanyAddress, replace(CompanyEmail, ',', '') as CompanyEmail, CAST(CompanyPhone AS NVarchar) as CompanyPhone, domain as COrporateid, convert(char(10), CreateDate, 103) as CreateDate, totaluser, u.Partnerid, R.CompanyName as PartnerCompanyName, R.Email as PartnerEmail, R.Engineer1Mobile as PartnerNO from user_info u, PelviTixSupportList R where totaluser > 5 and  u.Partnerid = r.Partnerid and convert(char(10), u.on_date, 112) = convert(char(10), u.CreateDate, 112)  and  convert(char(10), CreateDate ,112) >   DATEADD(year, -1, getdate())  ");
            Grid1.DataSource = freeUsers;
            Grid1.ShowHeaderWhenEmpty = true;
            Grid1.EmptyDataText = "No Data Found";
            Grid1.DataBind();
            foreach (TableCell header in Grid1.HeaderRow.Cells) {
                header.BackColor = Grid1.HeaderStyle.BackColor;
            }
            foreach (GridViewRow row in Grid1.Rows) {
                foreach (TableCell cell in row.Cells) {
                    if (row.RowIndex % 2 == 0) {
                        cell.BackColor = Grid1.AlternatingRowStyle.BackColor;
                    } else {
                        cell.BackColor = Grid1.RowStyle.BackColor;
                    }
                    cell.CssClass = "textmode";
                }
            }
            Grid1.RenderControl(html);
            styleBlock = "<style> .textmode { } </style>";
            Response.Write(styleBlock);
            Response.Output.Write(output.ToString());
            Response.Flush();
            Response.End();
        }
    }
    
    /// <summary>
    /// The export steps match Button3, and the file name is the same as Button4's, so the two
    /// downloads can only be told apart by their content.
    /// </summary>
    protected void Export_Click(object sender, EventArgs e) {
        Database._WF_APPLICATION = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
        Response.Clear();
        Response.Buffer = true;
        Response.AddHeader("content-disposition", "attachment;filename=OnlineData_Free_Users_User_more_Then_5.xls");
        Response.Charset = "";
        Response.ContentType = "application/vnd.ms-excel";
        using (StringWriter buffer = new StringWriter()) {
            HtmlTextWriter markupWriter = new HtmlTextWriter(buffer);
            Database._WF_APPLICATION = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
            DataTable recentUsers;
            string css;
            // Same rows as Button2: users with totaluser over five, on_date on the same day as
            // CreateDate, and CreateDate on or after the fixed yyyymmdd cutoff.
            recentUsers = Database.ExecuteTextDataTable(Database._WF_APPLICATION, "select  Distinct replace(u.CompanyName, '', '') as CompanyName, replace(CompanyAddress, ',', '') as CompanyAddress, replace(CompanyEmail, ',', '') as CompanyEmail, CAST(CompanyPhone AS NVarchar) as CompanyPhone, domain as COrporateid, convert(char(10), CreateDate, 103) as CreateDate, totaluser, u.Partnerid, R.CompanyName as PartnerCompanyName, R.Email as PartnerEmail, R.Engineer1Mobile as PartnerNO from user_info u, PelviTixSupportList R where totaluser > 5 and  u.Partnerid = r.Partnerid and convert(char(10), u.on_date, 112) = convert(char(10), u.CreateDate, 112)   and convert(char(10),  u.CreateDate,112)>='20240616' ");
            Grid1.DataSource = recentUsers;
            Grid1.ShowHeaderWhenEmpty = true;
            Grid1.EmptyDataText = "No Data Found";
            Grid1.DataBind();
            foreach (TableCell th in Grid1.HeaderRow.Cells) {
                th.BackColor = Grid1.HeaderStyle.BackColor;
            }
            foreach (GridViewRow dataRow in Grid1.Rows) {
                foreach (TableCell td in dataRow.Cells) {
                    if (dataRow.RowIndex % 2 == 0) {
                        td.BackColor = Grid1.AlternatingRowStyle.BackColor;
                    } else {
                        td.BackColor = Grid1.RowStyle.BackColor;
                    }
                    td.CssClass = "textmode";
                }
            }
            Grid1.RenderControl(markupWriter);
            css = "<style> .textmode { } </style>";
            Response.Write(css);
            Response.Output.Write(buffer.ToString());
            Response.Flush();
            Response.End();
        }
    }
    
    /// <summary>
    /// Export whose query is the reverse of Button4's date test, picking older same-day records.
    /// </summary>
    protected void Export_Click1(object sender, EventArgs e) {
        Database._WF_APPLICATION = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
        Response.Clear();
        Response.Buffer = true;
        Response.AddHeader("content-disposition", "attachment;filename=OnlineData_Free_Users_User_more_Then_Payment_not_Done_5.xls");
        Response.Charset = "";
        Response.ContentType = "application/vnd.ms-excel";
        using (StringWriter textOut = new StringWriter()) {
            HtmlTextWriter gridWriter = new HtmlTextWriter(textOut);
            Database._WF_APPLICATION = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
            DataTable unpaidUsers;
            string stylesheet;
            // Keeps totaluser over five and on_date equal to CreateDate, but takes only users
            // whose CreateDate is earlier than one year before now. A row dated exactly at that
            // boundary fits neither this export nor Button4's.
            unpaidUsers = Database.ExecuteTextDataTable(Database._WF_APPLICATION, "select  Distinct replace(u.CompanyName, '', '') as CompanyName, replace(CompanyAddress, ',', '') as CompanyAddress, replace(CompanyEmail, ',', '') as CompanyEmail, CAST(CompanyPhone AS NVarchar) as CompanyPhone, domain as COrporateid, convert(char(10), CreateDate, 103) as CreateDate, totaluser, u.Partnerid, R.CompanyName as PartnerCompanyName, R.Email as PartnerEmail, R.Engineer1Mobile as PartnerNO from user_info u, PelviTixSupportList R where totaluser > 5 and  u.Partnerid = r.Partnerid and convert(char(10), u.on_date, 112) = convert(char(10), u.CreateDate, 112)  and  convert(char(10), CreateDate ,112) <   DATEADD(year, -1, getdate())  ");
            Grid1.DataSource = unpaidUsers;
            Grid1.ShowHeaderWhenEmpty = true;
            Grid1.EmptyDataText = "No Data Found";
            Grid1.DataBind();
            foreach (TableCell headCell in Grid1.HeaderRow.Cells) {
                headCell.BackColor = Grid1.HeaderStyle.BackColor;
            }
            foreach (GridViewRow line in Grid1.Rows) {
                foreach (TableCell field in line.Cells) {
                    if (line.RowIndex % 2 == 0) {
                        field.BackColor = Grid1.AlternatingRowStyle.BackColor;
                    } else {
                        field.BackColor = Grid1.RowStyle.BackColor;
                    }
                    field.CssClass = "textmode";
                }
            }
            Grid1.RenderControl(gridWriter);
            stylesheet = "<style> .textmode { } </style>";
            Response.Write(stylesheet);
            Response.Output.Write(textOut.ToString());
            Response.Flush();
            Response.End();
        }
    }
    
    /// <summary>
    /// Export of users whose on_date differs from CreateDate, with no totaluser filter, so users of
    /// any size are included.
    /// </summary>
    protected void BtnPaidUsers_Click(object sender, EventArgs e) {
        Database._WF_APPLICATION = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
        Response.Clear();
        Response.Buffer = true;
        Response.AddHeader("content-disposition", "attachment;filename=OnlineData_Paid_User.xls");
        Response.Charset = "";
        Response.ContentType = "application/vnd.ms-excel";
        using (StringWriter content = new StringWriter()) {
            HtmlTextWriter renderer = new HtmlTextWriter(content);
            Database._WF_APPLICATION = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
            DataTable paidUsers;
            string cssBlock;
            // Only the partner join and the on_date <> CreateDate day test filter the rows here.
            // Users whose date columns are NULL fail the <> comparison in SQL and are left out.
            paidUsers = Database.ExecuteTextDataTable(Database._WF_APPLICATION, "select  Distinct replace(u.CompanyName, '', '') as CompanyName, replace(CompanyAddress, ',', '') as CompanyAddress, replace(CompanyEmail, ',', '') as CompanyEmail, CAST(CompanyPhone AS NVarchar) as CompanyPhone, domain as COrporateid, convert(char(10), CreateDate, 103) as CreateDate, totaluser, u.Partnerid, R.CompanyName as PartnerCompanyName, R.Email as PartnerEmail, R.Engineer1Mobile as PartnerNO from user_info u, PelviTixSupportList R where      u.Partnerid = r.Partnerid and convert(char(10), u.on_date, 112) <> convert(char(10), u.CreateDate, 112)   ");
            Grid1.DataSource = paidUsers;
            Grid1.ShowHeaderWhenEmpty = true;
            Grid1.EmptyDataText = "No Data Found";
            Grid1.DataBind();
            foreach (TableCell columnHeader in Grid1.HeaderRow.Cells) {
                columnHeader.BackColor = Grid1.HeaderStyle.BackColor;
            }
            foreach (GridViewRow record in Grid1.Rows) {
                foreach (TableCell value in record.Cells) {
                    if (record.RowIndex % 2 == 0) {
                        value.BackColor = Grid1.AlternatingRowStyle.BackColor;
                    } else {
                        value.BackColor = Grid1.RowStyle.BackColor;
                    }
                    value.CssClass = "textmode";
                }
            }
            Grid1.RenderControl(renderer);
            cssBlock = "<style> .textmode { } </style>";
            Response.Write(cssBlock);
            Response.Output.Write(content.ToString());
            Response.Flush();
            Response.End();
        }
    }
    
    /// <summary>
    /// Runs an update rather than a report, then shows a browser alert once the postback returns;
    /// Grid1 is not rebound, so the grid is not refreshed by this handler.
    /// </summary>
    protected void Btn_set_Verification_Click(object sender, EventArgs e) {
        Database._WF_APPLICATION = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
        // Sets PaymentMode to 1 for every user_info row whose on_date is on the same day as
        // CreateDate and whose CreateDate is within the last year. This matches Button4's date
        // filters, but it has no totaluser limit and no partner join, so it can touch users that
        // export leaves out.
        Database.ExecuteText(Database._WF_APPLICATION, "update  user_info   set PaymentMode=1    where   convert(char(10), on_date, 112) = convert(char(10), CreateDate, 112)  and  convert(char(10), CreateDate ,112) >   DATEADD(year, -1, getdate()) ");
        string script = "<script> alert('Message:  Process Complete')</script>";
        // The script is registered under the key vv, and a key can be registered only once per
        // page, so a second registration with the same key in one request would be ignored.
        this.Page.RegisterStartupScript("vv", script.ToString());
    }
    
    /// <summary>
    /// Profile property.
    /// </summary>
    /// <remarks>
    /// Auto-generated property.
    /// </remarks>
    protected global::System.Web.Profile.DefaultProfile Profile {
        // Returns the current request's profile cast to DefaultProfile, so page code can use it
        // without casting.
        get {
            return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }
    
    /// <summary>
    /// ApplicationInstance property.
    /// </summary>
    /// <remarks>
    /// Auto-generated property.
    /// </remarks>
    protected global::ASP.global_asax ApplicationInstance {
        // Returns the running application object cast to the ASP.global_asax type, giving typed
        // access to members defined in Global.asax.
        get {
            return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }
}
