/*
 * Shows the signed-in employee's conveyance entries and saves new ones. Page_Load builds the
 * SqlConnection from Session["con"] that BindData later opens, and any failure there, including a
 * missing empid, sends the user to default.aspx. BindData lists the employee's rows newest first
 * with dd/mm/yyyy dates and a text approval status. Btnsave_Click inserts through
 * TelreVo.BusinessObject and then rebinds the grid.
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
using System.Data.SqlClient;

using Zaltezo._7;

public partial class convence_Register : System.Web.UI.Page
{
    SqlConnection con;
    SqlCommand cmd;

    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            con = new SqlConnection(System.Web.HttpContext.Current.Session["con"].ToString());
            // Reading empid throws when it is absent, and the catch below turns that into a
            // redirect to default.aspx.
            Session["empid"] = Session["empid"].ToString();
            if (!IsPostBack)
            {
                BindData();
            }
        }
        catch (Exception ex)
        {
            Response.Redirect("default.aspx");
        }
    }
    public void BindData()
    {
        try
        {
            con.Open();

            // Style 103 formats dates as dd/mm/yyyy. An isImage value of 1 maps to Approved, and
            // any other value, including NULL, maps to Not Approved.
            cmd = new SqlCommand("select id,Remakr1,Amount, CONVERT(char(10), convinceDate,103) as dd, case  when isImage =1 then 'Approved' else 'Not Approved' End as Convence_Approved_Status,CONVERT(char(10),approvedDate,103) as Approved_Date   from mst_convence_Register where  Empid=@empid  order by  convinceDate desc  ", con);
            cmd.CommandType = CommandType.Text;
            cmd.Parameters.AddWithValue("@empid", (object)Session["empid"] ?? DBNull.Value);
            SqlDataAdapter da = new SqlDataAdapter(cmd);

            DataSet ds = new DataSet();
            da.Fill(ds);
            Grid1.DataSource = ds;
            Grid1.ShowHeaderWhenEmpty = true;
            Grid1.DataBind();

            con.Close();
        }
        catch (Exception ex)
        {
            Response.Redirect("default.aspx");
        }
    }
    protected void Btnsave_Click(object sender, EventArgs e)
    {

        try
        {
            string date = txtdate.Value.ToString();
            // Expects dd/mm/yyyy and rebuilds it as yyyy/mm/dd from characters 6 to 9, 3 to 4 and
            // 0 to 1. Shorter input throws, as does a non-integer amount in int.Parse, and either
            // case shows the save alert.
            date = date.Substring(6, 4) + "/" + date.Substring(3, 2) + "/" + date.Substring(0, 2);
            if (empcvfile.HasFile)
            {
                TelreVo.BusinessObject.Insert_convence_Register(System.Web.HttpContext.Current.Session["con"].ToString(),
                        Session["empid"].ToString(), date, Txtconvenceheadname.Text.Trim(), int.Parse(txtamount.Text));
            }
            else
            {
                TelreVo.BusinessObject.Insert_convence_Register(System.Web.HttpContext.Current.Session["con"].ToString(),
                       Session["empid"].ToString(), date, Txtconvenceheadname.Text.Trim(), int.Parse(txtamount.Text));
            }
            // Fields are cleared only after the insert and rebind succeed, so after a failure the
            // entered values remain for correction.
            BindData();
            Txtconvenceheadname.Text = "";
            txtamount.Text = "0";
            txtdate.Value = "";
           
        }
        catch (Exception ex)
        {
            ClientScript.RegisterStartupScript(GetType(), "saveError", "alert('The entry could not be saved. Please check the date and amount and try again.');", true);
        }

    }
}
