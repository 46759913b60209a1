/*
 * Asks one device for its attendance log and copies the returned punches into the attendance
 * table. Button1_Click1 builds JSON date parameters, queues a GET_LOG_DATA command for the
 * session's device and stores the returned transaction id in mTransIdTxt. Timer_Watch polls that
 * transaction's status. Once the status reads RESULT or CANCELLED, it stops the timer and rebinds
 * Grid1 with the log rows for that id. Button3_Click then inserts each grid row into
 * Tran_MachineRawPunch. Page_Load gets msqlConn on each request before these handlers use it.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Data;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using FKWeb;

public partial class LogManager : System.Web.UI.Page
{
    private string msDbConn;
    /// <summary>
    /// Pooled connection obtained in Page_Load for each request and shared by the grid, timer and
    /// command handlers.
    /// </summary>
    private SqlConnection msqlConn;

    /// <summary>
    /// Device id copied from Session["dev_id"]; MakeCmd sends the log request to this device.
    /// </summary>
    private string mDevId;
    private Int32 nCount;

    /// <summary>
    /// Runs on postbacks and timer ticks too. Each time, it rebinds the grid from the id in
    /// mTransIdTxt before any event handler runs.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            mDevId = (String)Session["dev_id"];
            DevID.Text = mDevId;

            msqlConn = FKWeb.FKWebTools.GetDBPool();


            ViewState["SortExpression"] = "update_time ASC";
            BindGridView();
        }
        catch (Exception err)
        {
            msqlConn.Close();
            return;
        }
    }

    /// <summary>
    /// Does nothing until a command has been queued. RESULT and CANCELLED are treated as final; any
    /// other status is shown with the server time, and polling goes on.
    /// </summary>
    protected void Timer_Watch(Object sender, EventArgs e)
    {

        String transid = mTransIdTxt.Text;
        if (transid.Length == 0)
            return;
        //Determine whether executed
        string strProc = "select status from tbl_fkcmd_trans where trans_id=@trans_id";
        SqlCommand cmd = new SqlCommand(strProc, msqlConn);
        cmd.Parameters.AddWithValue("@trans_id", transid);
        SqlDataReader dr = cmd.ExecuteReader();
        try
        {
            if (dr.HasRows)
            {
                if (dr.Read())
                {
                    if ((dr.GetString(0) == "RESULT") || (dr.GetString(0) == "CANCELLED"))
                    {
                        StatusTxt.Text = dr.GetString(0) + " : OK!";
                        Timer.Enabled = false;
                        // The reader is closed before BindGridView runs new commands on the same
                        // connection. A SqlConnection allows only one open reader unless multiple
                        // active result sets are enabled.
                        dr.Close();
                        BindGridView();    //Data update

                        return;
                    }
                    else
                    {
                        StatusTxt.Text = "       Device Status: " + dr.GetString(0) + "&nbsp;&nbsp;&nbsp; Current Time :" + DateTime.Now.ToString("HH:mm:ss tt");
                    }
                }
            }
            dr.Close();
        }
        catch (Exception err)
        {
            // Each error is appended to the status text, so repeated failures keep making the
            // message longer.
            StatusTxt.Text = StatusTxt.Text + err.ToString();
        }
    }


    /// <summary>
    /// Counts, then loads, the log rows for the transaction id in mTransIdTxt. Before any command
    /// is sent, that id is empty, so the grid binds the rows that match an empty id. Errors are
    /// ignored, and the grid keeps the data it had before.
    /// </summary>
    private void BindGridView()
    {
        try
        {
            string transid = mTransIdTxt.Text;

            string strProc = "SELECT COUNT(*) FROM tbl_fkcmd_trans_cmd_result_log_data where trans_id = @trans_id";
            SqlCommand cmd = new SqlCommand(strProc, msqlConn);
            cmd.Parameters.AddWithValue("@trans_id", transid);
            SqlDataReader dr = cmd.ExecuteReader();
            if (dr.HasRows && dr.Read())
            {
                nCount = dr.GetInt32(0);
            }
            dr.Close();
            cmd.Dispose();
            DataSet objDataSet = new DataSet();

            SqlDataAdapter dataAdapter = new SqlDataAdapter("SELECT * FROM tbl_fkcmd_trans_cmd_result_log_data where trans_id = @trans_id", msqlConn);
            dataAdapter.SelectCommand.Parameters.AddWithValue("@trans_id", transid);
            dataAdapter.Fill(objDataSet, "tbl_fkcmd_trans_cmd_result_log_data");
            DataView objDataView = objDataSet.Tables["tbl_fkcmd_trans_cmd_result_log_data"].DefaultView;
            
            Grid1.DataSource = objDataView;
            Grid1.DataBind();
        }

        catch (Exception err)
        {
        }
    }

    protected void Button1_Click1(object sender, EventArgs e)
    {
        if (BeginDate.Text.Trim() == "")
        {
            StatusTxt.Text = "Message: Please select BeginDate";
            return;
        }
        if (EndDate.Text.Trim() == "")
        {
            StatusTxt.Text = "Message: Please select EndDate";
            return;
        }
        // Reorders day/month/year text into year/month/day using the fixed positions 0, 3 and 6,
        // so any single separator works. Text shorter than ten characters makes Substring throw
        // before any command is built.
        string begT = BeginDate.Text.Substring(6, 4) + "/" + BeginDate.Text.Substring(3, 2) + "/" + BeginDate.Text.Substring(0, 2);
        string endT = EndDate.Text.Substring(6, 4) + "/" + EndDate.Text.Substring(3, 2) + "/" + EndDate.Text.Substring(0, 2);

        StatusTxt.Text = "";
        Newtonsoft.Json.Linq.JObject cmdParams = new Newtonsoft.Json.Linq.JObject();
        FKWebCmdTrans mFkCmdTrans = new FKWebCmdTrans();

        if (begT.Length > 0)
        {
            // If Convert.ToDateTime rejects a date, that date is left out of the parameters and
            // its box is cleared. The command is still sent with whatever parameters remain.
            try
            {
                begT = FKWebTools.GetFKTimeString14(Convert.ToDateTime(begT));
                cmdParams.Add(new Newtonsoft.Json.Linq.JProperty("begin_time", begT));
            }
            catch
            {
                BeginDate.Text = "";            //clear incorrect start time
            }
        }
        if (endT.Length > 0)
        {
            try
            {
                endT = FKWebTools.GetFKTimeString14(Convert.ToDateTime(endT));
                cmdParams.Add(new Newtonsoft.Json.Linq.JProperty("end_time", endT));
            }
            catch
            {
                EndDate.Text = "";             //clear incorrect end time
            }
        }
        try
        {
            // The compact JSON with begin_time and end_time becomes the command buffer. MakeCmd
            // returns the transaction id that Timer_Watch and BindGridView later read from
            // mTransIdTxt.
            string cmdParamText = cmdParams.ToString(Newtonsoft.Json.Formatting.None);

            byte[] CmdBuffer = new byte[0];
            mFkCmdTrans.CreateBSCommBufferFromString(cmdParamText, out CmdBuffer);

            mTransIdTxt.Text = FKWebTools.MakeCmd(msqlConn, "GET_LOG_DATA", mDevId, CmdBuffer);
        }
        catch (Exception err)
        {
            StatusTxt.Text = "Fail! Get Log Data! " + err.ToString();
        }
        // Only the begin date is cleared; the end date stays in its box.
        BeginDate.Text = "";
    }
    /// <summary>
    /// Left-pads with zeros up to maxlength, e.g. 123 with 8 gives 00000123; longer values come
    /// back unpadded. The pad count uses the untrimmed length, so spaces around the value reduce
    /// the padding.
    /// </summary>
    string sReplicate(string sVal, int maxlength)
    {
        int padCount = 0;
        string zeros = "";
        padCount = maxlength - sVal.ToString().Length;
        for (int i = 0; i < padCount; i++)
        {
            zeros = zeros + "0";
        }
        return zeros + sVal.ToString().Trim();
    }

    /// <summary>
    /// Inserts one raw punch per grid row: cell 1 is the card number and cell 4 the punch time,
    /// with machine 1 and both flags N. A failing row is counted and the loop goes on, so rows
    /// already inserted stay saved. The success alert appears only when no row failed and the grid
    /// had rows; an empty grid shows nothing.
    /// </summary>
    protected void Button3_Click(object sender, EventArgs e)
    {
        int nFailed = 0;
        for (int i = 0; i <= Grid1.Rows.Count - 1; i++)
        {
            try
            {
                // Single quotes in the cell text are doubled, as SQL requires inside a string
                // literal; the card number is padded to eight characters first.
                Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "INSERT INTO dbo.Tran_MachineRawPunch (Machineno,[CardNo],[PunchDatetime],[P_Day],[ISManual])  VALUES" +
                 "(1, '" + sReplicate(Grid1.Rows[i].Cells[1].Text, 8).Replace("'", "''") + "','" + Grid1.Rows[i].Cells[4].Text.Replace("'", "''") + "','N','N')");
            }
            catch (Exception ex)
            {
                nFailed++;

            }
        }
        if (nFailed > 0)
        {
            StatusTxt.Text = "Fail! Attendance Save: " + nFailed + " row(s) not saved";
        }
        else if (Grid1.Rows.Count > 0)
        {
            string script = "<script> alert('Message: Attendance Save Successfully')</script>";
            this.Page.RegisterStartupScript("vv", script.ToString());
            StatusTxt.Text = "Attendance Save Successfully";
        }
    }
    protected void Button2_Click(object sender, EventArgs e)
    {
        Response.Redirect("DownloadDataFromFace.aspx");
    }
}
