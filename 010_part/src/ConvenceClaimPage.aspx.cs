/*
 * Lists the signed-in employee's conveyance claims and records new ones. Page_Load builds a
 * connection from the string in Session["con"] and calls BindData on every request, postbacks
 * included, so the grid is refilled before Btnsave_Click runs and a claim saved in that click
 * shows only on the next request. Btnsave_Click passes today's date, the trimmed head name and the
 * parsed amount to TelreVo.BusinessObject.Insert_convence_Register.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;

using System.Web.Services;
using TelreVo;

public partial class ConvenceClaimPage : System.Web.UI.Page
{
    SqlConnection con;
    SqlCommand cmd;
    protected void Page_Load(object sender, EventArgs e)
    {
        con = new SqlConnection(HttpContext.Current.Session["con"].ToString());
        BindData();
    }

   
    public void BindData()
    {

        con.Open();
        // isImage = 1 is shown as Approved and any other value, NULL included, as Not Approved;
        // style 103 formats both dates as dd/mm/yyyy.
        cmd = new SqlCommand("select id,Remakr1,Amount, CONVERT(char(10), convinceDate,103) as dd, case  when isImage =1 then 'Approved' else 'Not Approved' End as Convence_Approved_Status,CONVERT(char(10),approvedDate,103) as Approved_Date   from mst_convence_Register where  Empid=@empid", con);
        // A missing empid is sent as DBNull, and Empid = NULL matches no rows, so the grid shows
        // only its header.
        cmd.Parameters.AddWithValue("@empid", Session["empid"] ?? (object)DBNull.Value);
        cmd.CommandType = CommandType.Text;
        SqlDataAdapter da = new SqlDataAdapter(cmd);
        DataSet ds = new DataSet();
        da.Fill(ds);

       
        Grid1.DataSource = ds;
        Grid1.ShowHeaderWhenEmpty = true;
        Grid1.DataBind();
        con.Close();

    }
    protected void Btnsave_Click(object sender, EventArgs e)
    {

        string today = DateTime.Now.ToString("yyyy-MM-dd");
      if(empcvfile.HasFile)
        {
           
            // int.Parse throws on an empty or non-numeric amount, so nothing is inserted then;
            // both branches pass the same arguments whether or not a file is chosen.
            TelreVo.BusinessObject.Insert_convence_Register(System.Web.HttpContext.Current.Session["con"].ToString(), Session["empid"].ToString(), today, Txtconvenceheadname.Text.Trim(),int.Parse(txtamount.Text));
           
        }
      else
        {
            TelreVo.BusinessObject.Insert_convence_Register(System.Web.HttpContext.Current.Session["con"].ToString(), Session["empid"].ToString(), today, Txtconvenceheadname.Text.Trim(), int.Parse(txtamount.Text));
           
        }

    }
}
