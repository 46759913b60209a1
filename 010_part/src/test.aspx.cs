/*
 * For a session with uid set, the button inserts one fixed manual punch record through
 * TelreVo.BusinessObject.Insert_Tran_ManualPunch; without uid it answers with status 401 and
 * inserts nothing.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

public partial class test : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {

    }

    protected void Button1_Click(object sender, EventArgs e)
    {
        if (Session["uid"] == null)
        {
            Response.StatusCode = 401;
            return;
        }
        // The connection string is assembled from the DbServer and DbPassword entries, and every
        // punch value passed is a literal.
        TelreVo.BusinessObject.Insert_Tran_ManualPunch("Data Source=" + System.Configuration.ConfigurationManager.ConnectionStrings["DbServer"].ConnectionString + ";Initial Catalog=appdb;User ID=sa;Password=" + System.Configuration.ConfigurationManager.ConnectionStrings["DbPassword"].ConnectionString + ";Min Pool Size=0;Max Pool Size=2000000;Pooling=true;MultipleActiveResultSets=True;", "00000001", "Mar 01 2022 23:50:04", "1", "N", "N", "", "", "RSS1100921");
}
}
