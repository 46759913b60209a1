/*
 * Runs an admin page that lists WhatsApp requests, lets an admin record a remark on each, and
 * edits the shared theme settings. On first load it creates or extends the Whatsapp_Request table
 * and the colors columns, setting each schema change in its own try so existing objects are
 * skipped. It then preselects the controls from the Database theme fields and binds the grid. Each
 * theme handler writes its choice to both the Database field and every row of colors, then
 * redirects to admin.aspx. The grid's edit and cancel handlers change Grid1.EditIndex and rebind
 * through BIndGrid, which also recounts the total and pending requests.
 */
using System;
using System.Web.UI;
using System.Data;
using System.Configuration;
using System.Web;
using System.Data.SqlClient;
using System.Web.UI.WebControls;
using System.Net.NetworkInformation;

public partial class Whatsapp_Req : System.Web.UI.Page
{
    /// <summary>
    /// Starts false, so SetConsoleColor has no effect until CheckCanSetConsoleColor succeeds.
    /// </summary>
    static bool setConsoleColor;

    static void SetConsoleColor(ConsoleColor color)
    {
        if (setConsoleColor)
            Console.ForegroundColor = color;
    }

    /// <summary>
    /// Probes whether the console accepts a colour; any exception clears the flag.
    /// </summary>
    static void CheckCanSetConsoleColor()
    {
        try
        {
            Console.ForegroundColor = ConsoleColor.Green;
            Console.ResetColor();

            setConsoleColor = true;
        }
        catch
        {
            setConsoleColor = false;
        }
    }



    protected void Page_Load(object sender, EventArgs e)
    {
        Database._WF_APPLICATION = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString; Database._WF_APPLICATION = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
        // The single-argument Redirect ends the request, so pages without the adminlogin session
        // value never reach the setup below.
        if (Session["adminlogin"] == null) { Response.Redirect("default.aspx"); }
        if (!IsPostBack)
        {

            Database.domain = ConfigurationManager.ConnectionStrings["domain"].ConnectionString; lblcompany.Text = ConfigurationManager.ConnectionStrings["CompanyName"].ConnectionString;
            try
            {
                // Adds the eight card and icon class columns in one statement; if any of them
                // already exists, the whole statement fails and is ignored.
                Database.ExecuteText(Database._WF_APPLICATION, "Alter table  colors Add color_tpe varchar(250), color_te  varchar(250),color_tae varchar(250), color_tle  varchar(250),color_icon_tpe varchar(250),color_icon_te varchar(250),color_icon_tae varchar(250), color_icon_tle varchar(250)");
            }
            catch (Exception ex)
            {
            }

            try
            {

                // These values come from the Database fields, which ViewProfitLoseMatrix fills
                // from colors. If one assignment throws, the dropdowns after it keep their
                // defaults.
                DropDownList1.SelectedValue = Database.color_tpe;
                DropDownList2.SelectedValue = Database.color_te;
                DropDownList3.SelectedValue = Database.color_tae;
                DropDownList4.SelectedValue = Database.color_tle;
                DropDownList5.SelectedValue = Database.color_icon_tpe;
                DropDownList6.SelectedValue = Database.color_icon_te;
                DropDownList7.SelectedValue = Database.color_icon_tae;
                DropDownList8.SelectedValue = Database.color_icon_tle;
            }
            catch (Exception ex)
            {
            }

            cbocolor.SelectedValue = Database.colorcss;
            main123.Attributes.Add("class", Database.colorcss);
            // Only "H" selects the horizontal menu; any other value, including null, selects
            // vertical.
            if (Database.menutype == "H")
            {
                RDVertical.Checked = false;
                RdHorzental.Checked = true;
            }
            else
            {
                RDVertical.Checked = true;
                RdHorzental.Checked = false;
            }

            try
            {
                try
                {
                    // Creates the request table on first use; when it already exists, the error is
                    // swallowed and the ALTERs below still run.
                    Database.ExecuteText(Database._WF_APPLICATION, "CReate Table Whatsapp_Request(id int   identity(1,1),CompanyName Nvarchar(255),PersonName Nvarchar(255),Whatsappnumber Nvarchar(20),Address1 Nvarchar(255),Corporateid Nvarchar(255),on_date datetime)");
                }
                catch (Exception ex)
                {
                }
                try
                {
                    // The column additions are in separate tries, so a column that is already
                    // present does not block the ones after it.
                    Database.ExecuteText(Database._WF_APPLICATION, "ALTER TABLE Whatsapp_Request ADD  Remark Nvarchar(255)");
                }
                catch (Exception ex)
                {
                }
                try
                {
                    Database.ExecuteText(Database._WF_APPLICATION, "ALTER TABLE Whatsapp_Request ADD  Emailid Nvarchar(255),temp1 Nvarchar(255),temp2 Nvarchar(255)");
                }
                catch (Exception ex)
                {
                }
                try
                {
                    // Gives on_date the current time by default, so inserts that omit it still get
                    // a timestamp.
                    Database.ExecuteText(Database._WF_APPLICATION, "ALTER TABLE Whatsapp_Request ADD CONSTRAINT DF_on_date DEFAULT GETDATE() FOR on_date");
                }
                catch (Exception ex)
                {
                }
            }
            catch (Exception ex)
            {
            }



            BIndGrid();

        }

    }



    //---------------------------------------

    protected void btnVertical_Click(object sender, EventArgs e)
    {
        Database.menutype = "V";
        // The UPDATE has no WHERE clause, so every row in colors gets the new menu type.
        Database.ExecuteText(Database._WF_APPLICATION, "update colors set Menutype='V' ");
    }

    protected void btnHorzental_Click(object sender, EventArgs e)
    {
        Database.ExecuteText(Database._WF_APPLICATION, "update colors set Menutype='H' ");
        Database.menutype = "H";
    }

    protected void LinkButton1_Click(object sender, EventArgs e)
    {
        Response.Redirect("GenrateErrorSift.aspx");
    }
    /// <summary>
    /// Doubling single quotes keeps the value a single SQL string literal. The redirect leaves this
    /// page, so it is not reloaded with the new class.
    /// </summary>
    protected void cbocolor_SelectedIndexChanged(object sender, EventArgs e)
    {
        Database.colorcss = cbocolor.SelectedValue.ToString();
        Database.ExecuteTextDataTable(Database._WF_APPLICATION, "Update colors set colorcode='" + Database.colorcss.Replace("'", "''") + "'");
        Response.Redirect("admin.aspx");
    }
    /// <summary>
    /// Each of the eight dropdown handlers trims the chosen class, stores it in its Database field,
    /// writes it to the matching colors column for every row and redirects to admin.aspx.
    /// </summary>
    protected void DropDownList1_SelectedIndexChanged(object sender, EventArgs e)
    {
        Database.color_tpe = DropDownList1.SelectedValue.ToString().Trim();
        Database.ExecuteTextDataTable(Database._WF_APPLICATION, "Update colors set color_tpe='" + Database.color_tpe.Replace("'", "''") + "'");
        Response.Redirect("admin.aspx");

    }
    protected void DropDownList2_SelectedIndexChanged(object sender, EventArgs e)
    {
        Database.color_te = DropDownList2.SelectedValue.ToString().Trim();
        Database.ExecuteTextDataTable(Database._WF_APPLICATION, "Update colors set color_te='" + Database.color_te.Replace("'", "''") + "'");
        Response.Redirect("admin.aspx");
    }
    protected void DropDownList3_SelectedIndexChanged(object sender, EventArgs e)
    {
        Database.color_tae = DropDownList3.SelectedValue.ToString().Trim();
        Database.ExecuteTextDataTable(Database._WF_APPLICATION, "Update colors set color_tae='" + Database.color_tae.Replace("'", "''") + "'");
        Response.Redirect("admin.aspx");
    }
    protected void DropDownList4_SelectedIndexChanged(object sender, EventArgs e)
    {
        Database.color_tle = DropDownList4.SelectedValue.ToString().Trim();
        Database.ExecuteTextDataTable(Database._WF_APPLICATION, "Update colors set color_tle='" + Database.color_tle.Replace("'", "''") + "'");
        Response.Redirect("admin.aspx");
    }
    protected void DropDownList5_SelectedIndexChanged(object sender, EventArgs e)
    {
        Database.color_icon_tpe = DropDownList5.SelectedValue.ToString().Trim();
        Database.ExecuteTextDataTable(Database._WF_APPLICATION, "Update colors set color_icon_tpe='" + Database.color_icon_tpe.Replace("'", "''") + "'");
        Response.Redirect("admin.aspx");
    }
    protected void DropDownList6_SelectedIndexChanged(object sender, EventArgs e)
    {
        Database.color_icon_te = DropDownList6.SelectedValue.ToString().Trim();
        Database.ExecuteTextDataTable(Database._WF_APPLICATION, "Update colors set color_icon_te='" + Database.color_icon_te.Replace("'", "''") + "'");
        Response.Redirect("admin.aspx");
    }
    protected void DropDownList7_SelectedIndexChanged(object sender, EventArgs e)
    {
        Database.color_icon_tae = DropDownList7.SelectedValue.ToString().Trim();
        Database.ExecuteTextDataTable(Database._WF_APPLICATION, "Update colors set color_icon_tae='" + Database.color_icon_tae.Replace("'", "''") + "'");
        Response.Redirect("admin.aspx");
    }
    protected void DropDownList8_SelectedIndexChanged(object sender, EventArgs e)
    {
        Database.color_icon_tle = DropDownList8.SelectedValue.ToString().Trim();
        Database.ExecuteTextDataTable(Database._WF_APPLICATION, "Update colors set color_icon_tle='" + Database.color_icon_tle.Replace("'", "''") + "'");
        Response.Redirect("admin.aspx");
    }


    protected void Grid1_RowEditing(object sender, GridViewEditEventArgs e)
    {
        // Setting EditIndex alone is not enough; the grid must be rebound for the row to render
        // its edit template.
        Grid1.EditIndex = e.NewEditIndex;
        BIndGrid();
    }

    protected void Grid1_RowUpdating(object sender, GridViewUpdateEventArgs e)
    {

    }


    /// <summary>
    /// Reloads all requests newest first by id and refreshes both counters. It runs after every
    /// edit, cancel or update.
    /// </summary>
    private void BIndGrid()
    {

        DataTable requests = Database.ExecuteTextDataTable(Database._WF_APPLICATION, "select  * from Whatsapp_Request order by id desc ");

        Grid1.DataSource = requests;
        Grid1.DataBind();
        Grid1.ShowHeaderWhenEmpty = true;
        Grid1.EmptyDataText = "No Data Found";
        lbltotal.Text = "Total - " + requests.Rows.Count;

        // Counts rows whose Remark is null, since LEN of null is null. A saved empty remark has
        // LEN 0, so it no longer counts as pending.
        DataTable pendingRows = Database.ExecuteTextDataTable(Database._WF_APPLICATION, "Select isnull(count(id), 0) as id from Whatsapp_Request  where len(Remark) is null  ");
        Label1.Text = "Pending - " + pendingRows.Rows[0]["id"].ToString(); //पेंडिग चे मोजतोय की remark is null आहे त्यांची संख्या
    }



    protected void Grid1_RowCancelingEdit(object sender, GridViewCancelEditEventArgs e)
    {

    }
    protected void Grid1_RowCancelingEdit1(object sender, GridViewCancelEditEventArgs e)
    {
        // An EditIndex of -1 leaves edit mode; rebinding restores the read-only rows.
        Grid1.EditIndex = -1;
        BIndGrid();
    }

    protected void Grid1_RowUpdating1(object sender, GridViewUpdateEventArgs e)
    {

        try
        {


            int i = e.RowIndex;

            // Reads the row id from the lbl_ID label and the new remark from the txtempid text box
            // of the edited row. If either control is missing, the null access throws and the
            // update is skipped.
            Label lblid = Grid1.Rows[e.RowIndex].FindControl("lbl_ID") as Label;
            TextBox txtRemark = (TextBox)Grid1.Rows[i].FindControl("txtempid");

            // The remark is trimmed and its quotes are doubled. An emptied box stores '' rather
            // than null, which takes the request off the pending count.
            Database.ExecuteText(Database._WF_APPLICATION, "update  Whatsapp_Request set Remark='" + txtRemark.Text.Trim().Replace("'", "''") + "' where id=" + lblid.Text + "");

        }
        catch (Exception ex)
        {
        }

        // Runs whether or not the update succeeded, so the grid always leaves edit mode and shows
        // the current data.
        Grid1.EditIndex = -1;
        BIndGrid();



    }

}
