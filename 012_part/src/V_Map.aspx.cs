/*
 * Shows one vehicle device's GPS punches on a map page by binding rptMarkers and rptMarkers12 to
 * the same table of punches. Each punch row carries a name, address, coordinates, time and marker
 * image. Binddatadevice fills cbodeptname with devices from the branches listed in
 * Session["Branch_per"]. The first load then queries the session's saved date range, or today, for
 * the selected device, using a fixed vehicle icon. Changing the device, Show Report and Button1
 * rerun the same query with a per-employee photo path, and they store the dates back in session
 * for the next visit. Most failures while loading redirect to default.aspx.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI.HtmlControls;
using System.Drawing;
using TelreVo;
using System.Device;
using System.Web.Security;
using Microsoft.Reporting.WebForms;


public partial class V_Map : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Container width follows menutype on every request, postbacks included.
        if (Database.menutype == "H")
        {

            map123.Attributes.Add("class", "container-fluid");
        }
        else
        {
            map123.Attributes.Add("class", "container");
        }
        if (!IsPostBack)
        {
            try
            {
                // Adds the GpsAddress column on each first load; once the column exists, the ALTER
                // raises an error that is ignored, and the selects below can read the column.
                Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "alter table   Tran_MachineRawPunch Add GpsAddress Nvarchar(500)");
            }
            catch (Exception ex)
            {

            }
            // The device list must be bound before SelectedValue is read below; with no devices
            // bound, SelectedValue is empty.
            Binddatadevice();
            // Hidden1 starts at "0" and becomes "1" just before a query; every handler sets it to
            // "1".
            Hidden1.Value = "0";
            try
            {
                {
                    try
                    {
                        // The dates carry over between visits through Session rptfrdt and rpttodt.
                        // If either is missing, ToString throws, the catch leaves the boxes as
                        // they were, and the check below fills in today.
                        txtdate.Text = Session["rptfrdt"].ToString();
                        txttodate.Text = Session["rpttodt"].ToString();

                    }
                    catch (Exception ex)
                    {

                    }
                    if (txtdate.Text == "" || txttodate.Text == "")
                    {
                        txtdate.Text = System.DateTime.Now.ToString("dd/MM/yyyy");
                        txttodate.Text = System.DateTime.Now.ToString("dd/MM/yyyy");
                    }
                    Hidden1.Value = "1";
                    string frdt, todt;
                    // The dd/MM/yyyy text is rearranged by position into yyyyMMdd: characters 6 to
                    // 9 are the year, 3 to 4 the month, and 0 to 1 the day. This matches
                    // convert(char(10),…,112) in the query, so BETWEEN on these strings compares
                    // in date order. The text must be at least 10 characters long for Substring to
                    // work.
                    frdt = txtdate.Text.Substring(6, 4) + txtdate.Text.Substring(3, 2) + txtdate.Text.Substring(0, 2);
                    todt = txttodate.Text.Substring(6, 4) + txttodate.Text.Substring(3, 2) + txttodate.Text.Substring(0, 2);


                    try
                    {
                        Session["rptfrdt"] = txtdate.Text;
                        Session["rpttodt"] = txttodate.Text;
                        DataTable dt = null;
                        // A selected value of "0" is refused with an alert, so a route map is
                        // built for a single device only.
                        if (cbodeptname.SelectedValue.ToString().Trim() == "0")
                        {
                            string script = "<script> alert('Message: Sorry you cant get all Vehicle Route Map')</script>";
                            Page.RegisterStartupScript("vv", script.ToString());
                            return;
                        }
                        // Selects punches for the device whose MachineIp belongs to the chosen
                        // IsDyndns name, within the date range and with a non-empty V_name, newest
                        // first. The LEFT JOIN keeps punches whose card matches no employee,
                        // showing them as 'Not Added'. V_Address and V_Phoneno become Latitude and
                        // Longitude, and V_name becomes both status and Description. If the
                        // subquery yields more than one distinct MachineIp, the query fails and
                        // the catch redirects.
                        dt = GetData("select ISNULL( EmpName,'Not Added') as  EmpName, GpsAddress,'~/Image/RedVehicle.png' as ImageData ,@DeviceName as Name," +
                            " machineno as deviceID,t.cardno,convert(char(10),PunchDatetime,103) as date1," +
                               "convert(char(8),PunchDatetime,108) as time1,V_name as status,v_Address as Latitude ," +
                              "V_Phoneno as Longitude , V_name as  Description   FROM Tran_MachineRawPunch as t LEFT JOIN Mst_Employee  as e ON t.CardNo = e.CardNo   where convert(char(10),t.punchdatetime,112) Between @FromDate and @ToDate   and len(V_name)>0 and " +
                              " DeviceIp_SRNo=( select distinct  MachineIp from mst_machineType1 where  IsDyndns=@DeviceName) order by  PunchDatetime desc ",
                              new SqlParameter("@DeviceName", cbodeptname.SelectedValue.ToString()),
                              new SqlParameter("@FromDate", frdt),
                              new SqlParameter("@ToDate", todt));
                        rptMarkers.DataSource = dt;
                        rptMarkers.DataBind();
                        rptMarkers12.DataSource = dt;
                        rptMarkers12.DataBind();
                        // Both repeaters are bound before the row check, so an empty result
                        // replaces earlier markers with nothing before the alert.
                        if (dt.Rows.Count <= 0)
                        {
                            string script = "<script> alert('Message:  No Data Found')</script>";
                            Page.RegisterStartupScript("vv", script.ToString());
                            return;
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any failure here, such as a session without a con value, sends the user
                        // to default.aspx.
                        Response.Redirect("default.aspx");
                    }

                }
            }
            catch (Exception ex)
            {
            }

        }
    }

    public void Binddatadevice()
    {
        try
        {
            string[] branches = Session["Branch_per"].ToString().Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            List<string> branchNames = new List<string>();
            List<SqlParameter> branchParams = new List<SqlParameter>();
            for (int i = 0; i < branches.Length; i++)
            {
                branchNames.Add("@Branch" + i);
                branchParams.Add(new SqlParameter("@Branch" + i, branches[i].Trim()));
            }
            DataTable deviceRows = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "Select MachineId,MachineNo,IsDyndns from dbo.mst_machineType1 m , dbo.mst_branch b where m.branchid=b.branchId and b.BranchId in(" + string.Join(",", branchNames) + ") and  len(IsDyndns)>0 order by  IsDyndns   ", branchParams.ToArray());
            // With no matching devices the dropdown is not bound.
            if (deviceRows.Rows.Count > 0)
            {
                cbodeptname.DataSource = deviceRows;
                cbodeptname.DataTextField = "IsDyndns";
                cbodeptname.DataValueField = "IsDyndns";
                cbodeptname.DataBind();
            }
        }
        catch (Exception ex)
        {
            Response.Redirect("default.aspx");
        }
    }
    /// <summary>
    /// Runs a parameterized select on the session connection string, and Fill opens and closes the
    /// connection itself. The parameters are attached to a new command, so each call needs fresh
    /// SqlParameter objects, which every caller here builds inline.
    /// </summary>
    private DataTable GetData(string query, params SqlParameter[] parameters)
    {
        string strConnString = System.Web.HttpContext.Current.Session["con"].ToString();
        SqlCommand cmd = new SqlCommand(query);
        cmd.Parameters.AddRange(parameters);
        using (SqlConnection con = new SqlConnection(strConnString))
        {
            using (SqlDataAdapter sda = new SqlDataAdapter())
            {
                cmd.Connection = con;
                sda.SelectCommand = cmd;
                using (DataTable dt = new DataTable())
                {
                    sda.Fill(dt);
                    return dt;
                }
            }
        }
    }

    /// <summary>
    /// Reruns the first-load query for the newly selected device and current dates. The marker
    /// image is the employee photo path instead of the fixed icon, and the dates are saved back to
    /// session.
    /// </summary>
    protected void cbodeptname_SelectedIndexChanged(object sender, EventArgs e)
    {
        Hidden1.Value = "1";
        string frdt, todt;
        // This date conversion sits outside the try, so text shorter than 10 characters raises an
        // exception here instead of reaching the redirect in the catch.
        frdt = txtdate.Text.Substring(6, 4) + txtdate.Text.Substring(3, 2) + txtdate.Text.Substring(0, 2);
        todt = txttodate.Text.Substring(6, 4) + txttodate.Text.Substring(3, 2) + txttodate.Text.Substring(0, 2);


        try
        {
            Session["rptfrdt"] = txtdate.Text;
            Session["rpttodt"] = txttodate.Text;
            DataTable dt = null;
            if (cbodeptname.SelectedValue.ToString().Trim() == "0")
            {
                string script = "<script> alert('Message: Sorry you cant get all Vehicle Route Map')</script>";
                Page.RegisterStartupScript("vv", script.ToString());
                return;
            }
            string photoPath = "";
            try
            {
                // The photo folder is named after the connection's Initial Catalog, so database
                // db1 and empcode E01 give UserPhoto/db1/E01.Jpg. If the string cannot be parsed,
                // photoPath stays empty and the image is just empcode plus .Jpg.
                SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(System.Web.HttpContext.Current.Session["con"].ToString());
                string dataBaseName = builder.InitialCatalog;
                photoPath = "UserPhoto/" + dataBaseName + "/";
            }
            catch (Exception ex)
            {
            }
            dt = GetData("select ISNULL( EmpName,'Not Added') as  EmpName, GpsAddress,@PhotoPath+empcode+'.Jpg' as ImageData ,@DeviceName as Name," +
                   " machineno as deviceID,t.cardno,convert(char(10),PunchDatetime,103) as date1," +
                      "convert(char(8),PunchDatetime,108) as time1,V_name as status,v_Address as Latitude ," +
                     "V_Phoneno as Longitude , V_name as  Description   FROM Tran_MachineRawPunch as t LEFT JOIN Mst_Employee  as e ON t.CardNo = e.CardNo   where convert(char(10),t.punchdatetime,112) Between @FromDate and @ToDate   and len(V_name)>0 and " +
                     " DeviceIp_SRNo=( select distinct  MachineIp from mst_machineType1 where  IsDyndns=@DeviceName) order by  PunchDatetime desc ",
                     new SqlParameter("@PhotoPath", photoPath),
                     new SqlParameter("@DeviceName", cbodeptname.SelectedValue.ToString()),
                     new SqlParameter("@FromDate", frdt),
                     new SqlParameter("@ToDate", todt));
            rptMarkers.DataSource = dt;
            rptMarkers.DataBind();
            rptMarkers12.DataSource = dt;
            rptMarkers12.DataBind();
            // Only an alert here; the repeaters have already been rebound to the empty table.
            if (dt.Rows.Count <= 0)
            {
                string script = "<script> alert('Message:  No Data Found')</script>";
                Page.RegisterStartupScript("vv", script.ToString());

            }

        }
        catch (Exception ex)
        {
            Response.Redirect("default.aspx");
        }
    }
    /// <summary>
    /// Same steps as the device-change handler: convert the dates, save them to session, reject
    /// "0", build the photo path, query, and bind both repeaters.
    /// </summary>
    protected void cmdShowReport_Click(object sender, EventArgs e)
    {
        Hidden1.Value = "1";
        string frdt, todt;
        frdt = txtdate.Text.Substring(6, 4) + txtdate.Text.Substring(3, 2) + txtdate.Text.Substring(0, 2);
        todt = txttodate.Text.Substring(6, 4) + txttodate.Text.Substring(3, 2) + txttodate.Text.Substring(0, 2);


        try
        {
            Session["rptfrdt"] = txtdate.Text;
            Session["rpttodt"] = txttodate.Text;
            DataTable dt = null;
            if (cbodeptname.SelectedValue.ToString().Trim() == "0")
            {
                string script = "<script> alert('Message: Sorry you cant get all Vehicle Route Map')</script>";
                Page.RegisterStartupScript("vv", script.ToString());
                return;
            }
            string photoPath = "";
            try
            {
                SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(System.Web.HttpContext.Current.Session["con"].ToString());
                string dataBaseName = builder.InitialCatalog;
                photoPath = "UserPhoto/" + dataBaseName + "/";
            }
            catch (Exception ex)
            {
            }
            dt = GetData("select ISNULL( EmpName,'Not Added') as  EmpName, GpsAddress,@PhotoPath+empcode+'.Jpg' as ImageData ,@DeviceName as Name," +
                   " machineno as deviceID,t.cardno,convert(char(10),PunchDatetime,103) as date1," +
                      "convert(char(8),PunchDatetime,108) as time1,V_name as status,v_Address as Latitude ," +
                     "V_Phoneno as Longitude , V_name as  Description   FROM Tran_MachineRawPunch as t LEFT JOIN Mst_Employee  as e ON t.CardNo = e.CardNo   where convert(char(10),t.punchdatetime,112) Between @FromDate and @ToDate   and len(V_name)>0 and " +
                     " DeviceIp_SRNo=( select distinct  MachineIp from mst_machineType1 where  IsDyndns=@DeviceName) order by  PunchDatetime desc ",
                     new SqlParameter("@PhotoPath", photoPath),
                     new SqlParameter("@DeviceName", cbodeptname.SelectedValue.ToString()),
                     new SqlParameter("@FromDate", frdt),
                     new SqlParameter("@ToDate", todt));
            rptMarkers.DataSource = dt;
            rptMarkers.DataBind();
            rptMarkers12.DataSource = dt;
            rptMarkers12.DataBind();
            if (dt.Rows.Count <= 0)
            {
                string script = "<script> alert('Message:  No Data Found')</script>";
                Page.RegisterStartupScript("vv", script.ToString());

            }

        }
        catch (Exception ex)
        {
            Response.Redirect("default.aspx");
        }
    }
    /// <summary>
    /// Repeats the Show Report steps unchanged, so any change to the query must be made in all
    /// three handlers and in the first-load branch.
    /// </summary>
    protected void Button1_Click(object sender, EventArgs e)
    {
        Hidden1.Value = "1";
        string frdt, todt;
        frdt = txtdate.Text.Substring(6, 4) + txtdate.Text.Substring(3, 2) + txtdate.Text.Substring(0, 2);
        todt = txttodate.Text.Substring(6, 4) + txttodate.Text.Substring(3, 2) + txttodate.Text.Substring(0, 2);


        try
        {
            Session["rptfrdt"] = txtdate.Text;
            Session["rpttodt"] = txttodate.Text;
            DataTable dt = null;
            if (cbodeptname.SelectedValue.ToString().Trim() == "0")
            {
                string script = "<script> alert('Message: Sorry you cant get all Vehicle Route Map')</script>";
                Page.RegisterStartupScript("vv", script.ToString());
                return;
            }
            string photoPath = "";
            try
            {
                SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(System.Web.HttpContext.Current.Session["con"].ToString());
                string dataBaseName = builder.InitialCatalog;
                photoPath = "UserPhoto/" + dataBaseName + "/";
            }
            catch (Exception ex)
            {
            }
            dt = GetData("select ISNULL( EmpName,'Not Added') as  EmpName, GpsAddress,@PhotoPath+empcode+'.Jpg' as ImageData ,@DeviceName as Name," +
                   " machineno as deviceID,t.cardno,convert(char(10),PunchDatetime,103) as date1," +
                      "convert(char(8),PunchDatetime,108) as time1,V_name as status,v_Address as Latitude ," +
                     "V_Phoneno as Longitude , V_name as  Description   FROM Tran_MachineRawPunch as t LEFT JOIN Mst_Employee  as e ON t.CardNo = e.CardNo   where convert(char(10),t.punchdatetime,112) Between @FromDate and @ToDate   and len(V_name)>0 and " +
                     " DeviceIp_SRNo=( select distinct  MachineIp from mst_machineType1 where  IsDyndns=@DeviceName) order by  PunchDatetime desc ",
                     new SqlParameter("@PhotoPath", photoPath),
                     new SqlParameter("@DeviceName", cbodeptname.SelectedValue.ToString()),
                     new SqlParameter("@FromDate", frdt),
                     new SqlParameter("@ToDate", todt));
            rptMarkers.DataSource = dt;
            rptMarkers.DataBind();
            rptMarkers12.DataSource = dt;
            rptMarkers12.DataBind();
            if (dt.Rows.Count <= 0)
            {
                string script = "<script> alert('Message:  No Data Found')</script>";
                Page.RegisterStartupScript("vv", script.ToString());

            }

        }
        catch (Exception ex)
        {
            Response.Redirect("default.aspx");
        }
    }
    protected void Button2_Click(object sender, EventArgs e)
    {
        Response.Redirect("welcome.aspx");
    }
}
