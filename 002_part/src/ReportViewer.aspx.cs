/*
 * Renders a local RDL report in a ReportViewer control. It feeds the report a one-row
 * company-details table and the rows that clsUserManagement.shw_filter returns for the query
 * string kept in Session["q"]. The report file name and heading come from the user's "UserDefault"
 * profile group. Page_Load and ReportViewer12_Load1 take the same steps, except for where company
 * details come from and when Refresh runs. Each of them hooks LocalReport_SubreportProcessing,
 * which runs the session query again to supply "filterparam" data to subreports.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Microsoft.Reporting.WebForms;
using Microsoft.VisualBasic;
using System.Net.Mail;
using Aspose.Excel;

public partial class ReportViewer : System.Web.UI.Page
{
    /// <summary>
    /// Typed view of the current request's profile, cast from Context.Profile; later code reads the
    /// "UserDefault" group through it.
    /// </summary>
    protected System.Web.Profile.DefaultProfile Profile
    {
        get { return (System.Web.Profile.DefaultProfile)Context.Profile; }
    }
    protected ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)Context.ApplicationInstance; }
    }
    /// <summary>
    /// These start as "" on every request and are only filled from componfo.xml when IsPostBack is
    /// false.
    /// </summary>
    private string comp_name="";
    private string comp_address = "";
    private string comp_phone="";

   

    protected void Page_Load(object sender, EventArgs e)
    {
        clsUserManagement ch = new clsUserManagement();
        if (!IsPostBack)
        {
            DataSet dt = new DataSet();
            // The schema is read before the data, so ReadXml fills tables already shaped by the
            // schema; only the first row of the first table is used.
            dt.ReadXmlSchema(Server.MapPath("~\\Config\\componfo.xml"));
            dt.ReadXml(Server.MapPath("~\\Config\\componfo.xml"));
            comp_name = dt.Tables[0].Rows[0]["comp_name"].ToString();
            comp_address = dt.Tables[0].Rows[0]["comp_address"].ToString();
            comp_phone = dt.Tables[0].Rows[0]["phone"].ToString();
        }
        
        // Holds exactly one row, bound under the name "DataSet2"; the column names are the field
        // names the report reads.
        DataTable dt1 = new DataTable();
        dt1.Columns.Add("comp_name", typeof(string));
        dt1.Columns.Add("comp_address", typeof(string));
        dt1.Columns.Add("comp_phone", typeof(string));
        dt1.Rows.Add(comp_name, comp_address,comp_phone);
        ReportDataSource RDS = new ReportDataSource("DataSet2", dt1);

        // The query string stored in session is passed to shw_filter, and the returned table is
        // bound as "DataSet1".
        string ss = (string)(Session["q"]);
        DataTable dt2 = (DataTable)ch.shw_filter(ss);
        
        ReportDataSource RDS1 = new ReportDataSource("DataSet1", dt2);

        
        // The path is the application root, then "Reports\", then the profile's r_id, then ".rdl";
        // for example, r_id "Sales" selects Reports\Sales.rdl.
        ReportViewer1.LocalReport.ReportPath = Server.MapPath("~/") + "Reports\\" + (string)Profile.GetProfileGroup("UserDefault")["r_id"] + ".rdl";
        ReportViewer1.LocalReport.DataSources.Add(RDS);
        ReportViewer1.LocalReport.DataSources.Add(RDS1);
        this.ReportViewer1.LocalReport.SetParameters(new ReportParameter("rpt_head", (string)Profile.GetProfileGroup("UserDefault")["rpt_title"]));
        ReportViewer1.LocalReport.SubreportProcessing +=
    new SubreportProcessingEventHandler(LocalReport_SubreportProcessing);
        // Every row sets the same parameter again, so the last row decides it: "YES" if its
        // filter_param is empty, otherwise "NO". With no rows, the parameter is not set here.
        for (int i = 0; i < dt2.Rows.Count; i++)
        {
            if (String.IsNullOrEmpty(dt2.Rows[i]["filter_param"].ToString()))
            {
                this.ReportViewer1.LocalReport.SetParameters(new ReportParameter("filterparam/DESCRIPTION", "YES"));
            }
            else
            {
                this.ReportViewer1.LocalReport.SetParameters(new ReportParameter("filterparam/DESCRIPTION", "NO"));
            }
        }
        if (!IsPostBack)
        {
            this.ReportViewer1.LocalReport.Refresh();
        }
         
        
   
    }

    /// <summary>
    /// The report engine raises this when it processes a subreport; the handler queries shw_filter
    /// again instead of reusing the page's table.
    /// </summary>
    void LocalReport_SubreportProcessing(object sender, SubreportProcessingEventArgs e)
    {
        clsUserManagement ch = new clsUserManagement();
        string ss = (string)(Session["q"]);
        DataTable dt1 = (DataTable)ch.shw_filter(ss);
        // One "filterparam" data source is added per row: a row with an empty filter_param gets a
        // source whose Value is null, and any other row gets the field's value.
        for (int i = 0; i < dt1.Rows.Count; i++)
        {
            if (String.IsNullOrEmpty(dt1.Rows[i]["filter_param"].ToString()))
            {
                var customer = new ReportDataSource("filterparam");
                customer.Value = null;
                e.DataSources.Add(customer);
            }
            else
            {
                var customer = new ReportDataSource("filterparam", dt1.Rows[i]["filter_param"]);
                e.DataSources.Add(customer);
            }
        }
    }
    

    protected void cmdcancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("ProductRepAll.aspx");
    }
    /// <summary>
    /// Repeats Page_Load's setup, but company details come from clsUserManagement getters, and
    /// Refresh runs on every call, not only on first load.
    /// </summary>
    protected void ReportViewer12_Load1(object sender, EventArgs e)
    {
        clsUserManagement ch = new clsUserManagement();
        string comp_name = ch.get_comp_name();
        string comp_address = ch.get_comp_add();
        string comp_phone = ch.get_comp_phone();
        DataTable dt1 = new DataTable();
        dt1.Columns.Add("comp_name", typeof(string));
        dt1.Columns.Add("comp_address", typeof(string));
        dt1.Columns.Add("comp_phone", typeof(string));
        dt1.Rows.Add(comp_name, comp_address, comp_phone);
        ReportDataSource RDS = new ReportDataSource("DataSet2", dt1);

        string ss = (string)(Session["q"]);
        DataTable dt2 = (DataTable)ch.shw_filter(ss);

        ReportDataSource RDS1 = new ReportDataSource("DataSet1", dt2);


        ReportViewer1.LocalReport.ReportPath = Server.MapPath("~/") + "Reports\\" + (string)Profile.GetProfileGroup("UserDefault")["r_id"] + ".rdl";
        ReportViewer1.LocalReport.DataSources.Add(RDS);
        ReportViewer1.LocalReport.DataSources.Add(RDS1);
        this.ReportViewer1.LocalReport.SetParameters(new ReportParameter("rpt_head", (string)Profile.GetProfileGroup("UserDefault")["rpt_title"]));
        ReportViewer1.LocalReport.SubreportProcessing +=
    new SubreportProcessingEventHandler(LocalReport_SubreportProcessing);
        for (int i = 0; i < dt2.Rows.Count; i++)
        {
            if (String.IsNullOrEmpty(dt2.Rows[i]["filter_param"].ToString()))
            {
                this.ReportViewer1.LocalReport.SetParameters(new ReportParameter("filterparam/DESCRIPTION", "YES"));
            }
            else
            {
                this.ReportViewer1.LocalReport.SetParameters(new ReportParameter("filterparam/DESCRIPTION", "NO"));
            }
        }
         ReportViewer1.LocalReport.Refresh();
    }
}
