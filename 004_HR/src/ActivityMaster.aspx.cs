using System;

using System.Web;
using System.Web.SessionState;
using System.Web.UI.WebControls;
using System.Data;
using TelreVo;

    public class ActivityMaster : System.Web.UI.Page
    {
        protected TextBox txtdept;
        protected TextBox txtdeptdesc;
        protected Button cmdsave;
        protected Button cmdcancel;

        protected void Page_Load(object sender, EventArgs e)
        {
            Response.Cache.SetCacheability(HttpCacheability.NoCache);
            if (!IsPostBack)
            {
                if (Session["uid"] == null)
                {
                    Response.Redirect("Default.aspx");
                    return;
                }

                DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select * from ActivityList Where ActivityID=" + Convert.ToInt32(Request.QueryString["RowId"].ToString()));
                if (dt.Rows.Count > 0)
                {
                    txtdept.Text = dt.Rows[0]["ActivityName"].ToString();
                    txtdeptdesc.Text = dt.Rows[0]["ActivityAddress"].ToString();
                }
            }

        }
     
        protected void cmdsave_Click(object sender, EventArgs e)
        {
            int flag = 0;
            int RowID = Convert.ToInt32(Request.QueryString["RowId"].ToString());
            if (RowID == 0)
            {
                try
                {
                    Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "Insert into  ActivityList(ActivityName,ActivityAddress) Values('" + txtdept.Text.Trim().Replace("'", "''") + "','" + txtdeptdesc.Text.Trim().Replace("'", "''") + "')");
                 }
                catch (Exception topException)
                {
                    String csname12 = "vv";
                    String cstext12 = "<script> alert('Message: Please check your input')</script>";
                    Page.RegisterStartupScript(csname12, cstext12.ToString());
                    return;
                }
            }
            else
            {
                try
                {
                    Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "Update ActivityList Set ActivityName='" + txtdept.Text.Trim().Replace("'", "''") + "' , ActivityAddress='" + txtdeptdesc.Text.Trim().Replace("'", "''") + "' Where ActivityID=" + RowID);
                }
                catch (Exception topException)
                {
                    String csname12 = "vv";
                    String cstext12 = "<script> alert('Message: Please check your input')</script>";
                    Page.RegisterStartupScript(csname12, cstext12.ToString());
                    return;
                }
            }



            if (flag == 1)
            {
                String csname1 = "vv";
                String cstext1 = "<script> alert('Message: This Record Alaready Exist')</script>";
                Page.RegisterStartupScript(csname1, cstext1.ToString());
                txtdept.Focus();
                return;
            }
            if (flag == 9)
            {
                String csname123 = "vv";
                String cstext123 = "<script> alert('Message: Error In Executing Query')</script>";
                Page.RegisterStartupScript(csname123, cstext123.ToString());
                txtdept.Focus();
                return;
            }



            String csname12z = "vv";
            String cstext12z = "<script> alert('Message: Your Record Successfully Saved')</script>";
            Page.RegisterStartupScript(csname12z, cstext12z.ToString());
            Response.Redirect("ActivityList.aspx");
        }

        protected void cmdcancel_Click(object sender, EventArgs e)
        {
            Response.Redirect("ActivityList.aspx");
        }
    }
