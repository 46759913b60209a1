/*
 * Lists devices in a grid and deletes the ones the user checks. Access needs permission number 100
 * in the user's comma-separated permission string. Page_Load runs once per first GET: it sets the
 * shared connection string, picks the layout, sends users without a session uid to Default.aspx,
 * then checks rights before binding the grid. Per-user queries use the connection string in
 * Session["con"]. In multi-user mode, deletion also consults MachineDetails on the shared
 * connection, keyed by the device's MachineIp as srno. That check can refuse deleting devices
 * older than 30 days.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;

public partial class MachineList : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {        
        if (!IsPostBack)
        {
            // Stored on the Database type, so later requests and the delete logic read this same
            // value for MachineDetails queries.
            Database._WF_APPLICATION = System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
            Database._WF_APPLICATION = System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
            Database._WF_APPLICATION = System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString.ToString();
            // Menu type "H" gets a full-width fluid container; any other value gets the
            // fixed-width one.
            if (Database.menutype == "H")
            {
                Machinelist.Attributes.Add("class", "container-fluid");
            }
            else
            {
                Machinelist.Attributes.Add("class", "container");
            }
            // Response.Redirect with one argument ends the response, so the rights check and grid
            // binding below do not run for users without a uid.
            if (Session["uid"] == null)
            {                
               Response.Redirect( "Default.aspx");
               return;
            }  

              // Rights are checked before binding, so a redirect to welcome.aspx happens before
              // the device query runs.
              CheckRights();
              Binddata();
        }
    }

    /// <summary>
    /// Walks the per string one character at a time and compares each number to 100 when a comma
    /// ends it. For "5,100," the token "100" is closed by the comma and matches. In "5,100" the
    /// last token has no comma after it and is never compared. An empty token, as in "5,,", passes
    /// "" to Convert.ToInt32, which throws FormatException. If no user row is found, nothing
    /// redirects.
    /// </summary>
    private void CheckRights()
    {

        DataTable userRows = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "Select per from  Mst_user Where  User_Id=" + Session["uid"].ToString().Trim() + "");



        if (userRows.Rows.Count > 0)
        {
            string permissionNumber = "";
            Boolean FoundPermission = false;

            string permissions = userRows.Rows[0]["per"].ToString();

            for (int index = 0; index < permissions.Length; index++)
            {
                object chr = permissions[index];


                if (chr.ToString() == ",")
                {
                    if (100 == Convert.ToInt32(permissionNumber))
                    {
                        FoundPermission = true;

                    }
                    permissionNumber = "";
                }
                else
                {
                    // Trim removes whitespace characters, so "5, 100," still yields the token
                    // "100".
                    permissionNumber = permissionNumber + chr.ToString().Trim();

                }
            }

            if (!FoundPermission)
            {
                Response.Redirect("welcome.aspx");
            }

        }
    }

    /// <summary>
    /// No body: the paging event is accepted but the grid's page index is not changed here.
    /// </summary>
    protected void Grid1_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {

    }
    /// <summary>
    /// Session["Branch_per"] is placed inside IN(...), so it must hold a comma-separated list of
    /// branch ids. Casting MachineNo to int makes "10" sort after "9".
    /// </summary>
    public void Binddata()
    {
        DataTable Dt = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "Select MachineId,MachineNo,MachineType,MachineIp,Port,Branch_Name,pwd, in_out from dbo.mst_machineType1 m , dbo.mst_branch b where m.branchid=b.branchId and b.BranchId in(" + Session["Branch_per"].ToString() + ")  order BY  cast(MachineNo as int) ");
        if (Dt.Rows.Count > 0)
        {
            Grid1.DataSource = Dt;
            Grid1.DataBind();
        }
        else
        {
            // Binding null clears any rows left from an earlier bind.
            Dt = null;
            Grid1.DataSource = Dt;
            Grid1.DataBind();
            Grid1.EmptyDataText = "There is no record";

        }
    }

    /// <summary>
    /// Each checked row's DataKeys value is taken as its MachineId.
    /// </summary>
    protected void BtnDel_Click(object sender, EventArgs e)
    {
        foreach (GridViewRow gvr in Grid1.Rows)
        {
            CheckBox CheckBox = (CheckBox)gvr.FindControl("cbRows");
            if (CheckBox.Checked)
            {
                int rowID = Convert.ToInt32(Grid1.DataKeys[gvr.RowIndex].Value);
                // When ismultiusers is "1", the device may also have a MachineDetails entry on the
                // shared connection, keyed by its IP.
                if (Database.ismultiusers == "1")
                {
                    DataTable Dtmac = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "Select *  From Mst_MachineType1 Where MachineId=" + rowID + "");
                    // A device with no MachineDetails entry is deleted by IP, which removes every
                    // local row with that IP. An alert is shown, the grid is rebound and the
                    // method returns, so later checked rows wait for another click. If the delete
                    // throws, the exception is swallowed and the code falls through to the path
                    // below.
                    if (Dtmac.Rows.Count > 0 && Database.ExecuteTextDataTable(Database._WF_APPLICATION, "select srno from MachineDetails where srno='" + Dtmac.Rows[0]["machineip"].ToString().Replace("'", "''") + "' ").Rows.Count <= 0)
                    {
                        try
                        {

                            Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "Delete  from Mst_MachineType1 where  MachineIp='" + Dtmac.Rows[0]["MachineIp"].ToString().Replace("'", "''") + "'");
                            string msg1 = "<script> alert('Message: Device Deleted !')</script>";
                            Page.RegisterStartupScript("vv", msg1.ToString());
                            Binddata();
                            return;
                        }
                        catch (Exception ex) { }

                    }
                    SqlConnectionStringBuilder ConnectionString = new SqlConnectionStringBuilder(System.Web.HttpContext.Current.Session["con"].ToString());

                    string Company_name = ConnectionString.InitialCatalog;
                    if (Dtmac.Rows.Count > 0)
                    {
                        // Reads when the device's MachineDetails entry was added.
                        DataTable DTCHECKONDATE = Database.ExecuteTextDataTable(Database._WF_APPLICATION, "select   addDate as  on_Date  from  MachineDetails where srno='" + Dtmac.Rows[0]["machineip"].ToString().Trim().Replace("'", "''") + "' ");
                        if (DTCHECKONDATE.Rows.Count > 0)
                        {
                            // With the showpricelist setting at "1", old devices are kept. An
                            // addDate 40 days ago gives TotalDays 40, which is over 30, so an
                            // alert is shown and the method returns. A date that fails to parse is
                            // ignored and deletion goes on.
                            if (System.Configuration.ConfigurationManager.ConnectionStrings["showpricelist"].ConnectionString == "1")
                            {
                                try
                                {
                                    DateTime SDate = DateTime.Parse(DTCHECKONDATE.Rows[0]["on_date"].ToString());
                                    DateTime EDate = System.DateTime.Now;
                                    TimeSpan t1 = EDate - SDate;
                                    if (t1.TotalDays > 30)
                                    {
                                        string MSG = "<script> alert('Message: Sorry You Cant Delete This Device !')</script>";
                                        Page.RegisterStartupScript("vv", MSG.ToString());
                                        return;
                                    }
                                }
                                catch (Exception Ex)
                                { }
                            }
                        }
                    }
                    
                    // The local row is deleted by id first, then the matching MachineDetails
                    // entry, whose errors are ignored.
                    Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "Delete From Mst_MachineType1 Where MachineId=" + rowID + "");


                    if (Dtmac.Rows.Count > 0)
                    {
                        try
                        {
                            Database.ExecuteTextDataTable(Database._WF_APPLICATION, "Delete  from MachineDetails where  srno='" + Dtmac.Rows[0]["MachineIp"].ToString().Replace("'", "''") + "'");
                        }
                        catch (Exception ex) { }


                    }
                }
                else
                {
                    // Single-user mode removes only the local row.
                    Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "Delete From Mst_MachineType1 Where MachineId=" + rowID + "");
                }
            }
        }

        // Rebinds once after the loop so the grid shows the remaining devices.
        Binddata();

    }

    protected void Button1_Click(object sender, EventArgs e)
    {
        Response.Redirect("welcome.aspx");
    }

    protected void Btnadd_Click(object sender, EventArgs e)
    {
        Response.Redirect("MachineManagement.aspx?RowId=0");
    }
}
