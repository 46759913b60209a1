/*
 * Runs a partner dashboard page where a signed-in partner, identified by Session["Partnerid"],
 * sees and manages the customer companies linked to it. Page_Load points the Database type at the
 * main connection string, fills the partner's contact, bank and support-engineer fields, loads
 * theme settings into values held on the Database type, and binds the company grid and its two
 * counters. The grid, search box and buttons then start renewals and upgrades through
 * RssPayment.aspx, toggle a company's active flag, show a company's stored login, or find and
 * delete a device by serial number in both the main database and the company's own database.
 * Saving engineer details writes them to the main database and then pushes them to an external
 * dealer API with a PUT request.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Net;

public class Partner_Board : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// Read only by savebank_Click; Page_Load never fills it, so it holds whatever the partner
    /// types on that postback.
    /// </summary>
    protected TextBox txtcontactpersonname;
    protected TextBox ownname;
    protected TextBox txtbankname;
    protected TextBox ownaccount;
    protected TextBox ownifsc;
    protected TextBox ownaddress;
    protected TextBox txtGstno;
    protected TextBox txtemailid;
    protected TextBox ownphone;
    protected Button savebank;
    protected ScriptManager ScriptManager1;
    protected Label lblcompany;
    protected Label LblPresent;
    protected LinkButton txtTotalPresentEmployees;
    protected LinkButton txtViewDetails1;
    protected Label LblLAteArrival;
    protected LinkButton txtTotalLateEmployees;
    protected TextBox support1;
    protected TextBox supp1num;
    protected TextBox support2;
    protected TextBox supp2num;
    protected TextBox support3;
    protected TextBox supp3num;
    protected TextBox support4;
    protected TextBox supp4num;
    protected Button edit;
    protected Button update;
    protected RadioButton RadioButton1;
    protected RadioButton RadioButton2;
    protected TextBox TextBox1;
    protected Button Button3;
    protected Button Btnupgrade;
    protected TextBox txtsearchsrno;
    protected Button Button2;
    protected Button Button1;
    protected Label txtmessage;
    protected Label Label2;
    protected GridView Grid1;
    protected System.Web.UI.HtmlControls.HtmlGenericControl abc;
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected System.Web.UI.HtmlControls.HtmlGenericControl main123;

    protected System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return (System.Web.Profile.DefaultProfile)this.Context.Profile;
        }
    }

    /// <summary>
    /// Stays false until CheckCanSetConsoleColor has changed the console colour without an
    /// exception; SetConsoleColor does nothing while it is false.
    /// </summary>
    private static bool setConsoleColor = false;
    protected ASP.global_asax ApplicationInstance
    {
        get
        {
            return (ASP.global_asax)this.Context.ApplicationInstance;
        }
    }
    /// <summary>
    /// Changes the console foreground colour only after CheckCanSetConsoleColor has set the flag,
    /// so a host with no usable console is left alone.
    /// </summary>
    static void SetConsoleColor(ConsoleColor color)
    {
        if (setConsoleColor)
        {
            Console.ForegroundColor = color;
        }
    }
    /// <summary>
    /// Probes the console by setting a colour and resetting it; any exception leaves colouring
    /// switched off rather than letting it escape.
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

    /// <summary>
    /// Finds the connection string stored for one customer domain in User_Info, using only rows
    /// whose companyPhone is longer than six characters. It returns SQLconstr from the first match,
    /// or "" when none matches. The Show commands open that string, so an empty result makes their
    /// next query throw and they report the company as missing. loginname is trimmed first, so "
    /// ACME " and "ACME" find the same row; a null loginname throws.
    /// </summary>
    public static string getconstring(string loginname, string mainconstr)
    {
        string constr = "";
        DataTable dt = ExecuteParamDataTable(mainconstr, "Select SQLconstr,Domain from User_Info where   len(companyPhone)> 6  and  Domain=@domain", new SqlParameter("@domain", loginname.Trim()));
        if (dt.Rows.Count > 0)
        {
            constr = dt.Rows[0]["SQLconstr"].ToString();
        }
        return constr;
    }

    /// <summary>
    /// Runs a parameterised query and returns every row as a DataTable. SqlDataAdapter.Fill opens
    /// and closes the connection by itself, so no Open call is needed here. A SqlParameter can
    /// belong to only one command, so each call must be given new parameter objects, as every
    /// caller in this page does.
    /// </summary>
    static DataTable ExecuteParamDataTable(string constr, string query, params SqlParameter[] parameters)
    {
        DataTable table = new DataTable();
        using (SqlConnection con = new SqlConnection(constr))
        using (SqlCommand cmd = new SqlCommand(query, con))
        {
            cmd.Parameters.AddRange(parameters);
            using (SqlDataAdapter da = new SqlDataAdapter(cmd))
            {
                da.Fill(table);
            }
        }
        return table;
    }

    /// <summary>
    /// Runs a parameterised statement that returns no rows. ExecuteNonQuery needs an open
    /// connection, hence the explicit Open; the using blocks close the connection even when the
    /// statement throws, and the exception reaches the caller.
    /// </summary>
    static void ExecuteParamText(string constr, string query, params SqlParameter[] parameters)
    {
        using (SqlConnection con = new SqlConnection(constr))
        using (SqlCommand cmd = new SqlCommand(query, con))
        {
            cmd.Parameters.AddRange(parameters);
            con.Open();
            cmd.ExecuteNonQuery();
        }
    }

    /// <summary>
    /// Load runs before any postback event handler, so setting the main connection string here is
    /// what every handler below relies on.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {


        Database._WF_APPLICATION = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
        Database._WF_APPLICATION = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;

        // Response.Redirect with one argument ends the response, so a visitor with no partner id
        // never reaches the queries below.
        if (Session["Partnerid"] == null)
        {
            Response.Redirect("default.aspx");
        }
        // The form, counters and grid are filled only on the first request; postbacks keep the
        // values the controls already hold, so edits are not overwritten.
        if (!IsPostBack)
        {
            // Adds the bank columns to the partner table; every error from this schema change is
            // ignored so that the page keeps loading.
            try
            {
                Database.ExecuteText(Database._WF_APPLICATION, "Alter table PelviTixSupportList Add Add  Bankname Nvarchar(255), nameinBank Nvarchar(255),Bankphoneno Nvarchar(50),BankAcountno  Nvarchar(80),IfscCode  Nvarchar(80), BankAddrress  Nvarchar(80)");
            }
            catch (Exception ex2)
            {
            }

            // Reads this partner's row; the first row fills the contact, bank and engineer text
            // boxes, and no row leaves them empty.
            DataTable partnerRows = Database.ExecuteTextDataTable(Database._WF_APPLICATION, "select email,Companyname,Gsnno,Bankname, nameinBank,Bankphoneno,BankAcountno,IfscCode,BankAddrress, Engineer1, Engineer2, Engineer3, Engineer4, Engineer1Mobile, Engineer2Mobile, Engineer3Mobile, Engineer4Mobile from PelviTixSupportList  where  Partnerid=" + Session["Partnerid"] + "");
            if (partnerRows.Rows.Count > 0)
            {
                txtemailid.Text = partnerRows.Rows[0]["email"].ToString();

                lblcompany.Text = partnerRows.Rows[0]["Companyname"].ToString();

                txtbankname.Text = partnerRows.Rows[0]["Bankname"].ToString();
                txtGstno.Text = partnerRows.Rows[0]["Gsnno"].ToString();
                ownname.Text = partnerRows.Rows[0]["nameinBank"].ToString();
                ownphone.Text = partnerRows.Rows[0]["Bankphoneno"].ToString();
                ownaccount.Text = partnerRows.Rows[0]["BankAcountno"].ToString();
                ownifsc.Text = partnerRows.Rows[0]["IfscCode"].ToString();
                ownaddress.Text = partnerRows.Rows[0]["BankAddrress"].ToString();

                support1.Text = partnerRows.Rows[0]["Engineer1"].ToString();
                support2.Text = partnerRows.Rows[0]["Engineer2"].ToString();
                support3.Text = partnerRows.Rows[0]["Engineer3"].ToString();
                support4.Text = partnerRows.Rows[0]["Engineer4"].ToString();
                supp1num.Text = partnerRows.Rows[0]["Engineer1Mobile"].ToString();
                supp2num.Text = partnerRows.Rows[0]["Engineer2Mobile"].ToString();
                supp3num.Text = partnerRows.Rows[0]["Engineer3Mobile"].ToString();
                supp4num.Text = partnerRows.Rows[0]["Engineer4Mobile"].ToString();
                // An empty bank phone number opens the client-side modal through showModal(), so
                // the partner is asked to fill in bank details before carrying on.
                if (ownphone.Text.Trim() == "")
                {
                    ScriptManager.RegisterStartupScript(this, GetType(), "Pop", "showModal();", true);
                }
            }


            // Gives every user with no lastlogin its on_date, so the one-year lastlogin window
            // used in Binddata and bind2 never meets a null.
            Database.ExecuteText(Database._WF_APPLICATION, "update  User_info set lastlogin=on_date where   lastlogin is null ");
            Database.domain = ConfigurationManager.ConnectionStrings["domain"].ConnectionString;
            // The first row of colors sets the menu type, CSS colour and card classes held on the
            // Database type.
            DataTable dt = Database.ExecuteTextDataTable(Database._WF_APPLICATION, "select * from colors");
            if (dt.Rows.Count > 0)
            {

                Database.menutype = dt.Rows[0]["Menutype"].ToString();
                Database.colorcss = dt.Rows[0]["colorcode"].ToString();
                // A stored color_tpe of five characters or fewer counts as unset and all eight
                // card classes fall back to the defaults; for example "bg-x" has length 4, so the
                // defaults are used, while "bg-info" has length 7 and the stored values are used.
                if (dt.Rows[0]["color_tpe"].ToString().Trim().Length > 5)
                {

                    Database.color_tpe = dt.Rows[0]["color_tpe"].ToString();
                    Database.color_te = dt.Rows[0]["color_te"].ToString();
                    Database.color_tae = dt.Rows[0]["color_tae"].ToString();
                    Database.color_tle = dt.Rows[0]["color_tle"].ToString();
                    Database.color_icon_tpe = dt.Rows[0]["color_icon_tpe"].ToString();
                    Database.color_icon_te = dt.Rows[0]["color_icon_te"].ToString();
                    Database.color_icon_tae = dt.Rows[0]["color_icon_tae"].ToString();
                    Database.color_icon_tle = dt.Rows[0]["color_icon_tle"].ToString();
                }
                else
                {

                    Database.color_tpe = "card card-stats";
                    Database.color_te = "card card-stats";
                    Database.color_tae = "card card-stats";
                    Database.color_tle = "card card-stats";
                    Database.color_icon_tpe = "card-icon";
                    Database.color_icon_te = "card-icon";
                    Database.color_icon_tae = "card-icon";
                    Database.color_icon_tle = "card-icon";

                }
            }

            txtViewDetails1.Text = "View Details";
            Binddata();

        }

    }
    protected void Grid1_RowEditing(object sender, GridViewEditEventArgs e)
    {

    }
    /// <summary>
    /// Stores the data key of the row being updated, the company's domain, in Session["Domain"];
    /// nothing is written to the database here.
    /// </summary>
    protected void Grid1_RowUpdating(object sender, GridViewUpdateEventArgs e)
    {
        {
            string domain = Grid1.DataKeys[e.RowIndex].Value.ToString();
            Session["Domain"] = domain;
        }
    }

    /// <summary>
    /// Handles the grid's Show command, whose argument is the company's domain.
    /// </summary>
    protected void Grid1_RowCommand(object sender, GridViewCommandEventArgs e)
    {

        if (e.CommandName == "Show")
        {

            string loginName = e.CommandArgument.ToString();
            Session["selmeliowebuserACC"] = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;

            string constr = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;

            try
            {
                SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(constr);


                string realdbname = builder.InitialCatalog;

                // The company's own connection string goes into Session["connn"]; an unknown
                // domain stores "" and makes the next query throw.
                Session["connn"] = getconstring(loginName, ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString);

                // Only the first Mst_User row of the company's database is used. Both values are
                // HTML-encoded because the label renders its text as markup, so stored characters
                // such as "<" appear as text, while the literal "&amp;" shows as "&".
                DataTable userRows = Database.ExecuteTextDataTable(Session["connn"].ToString(), "SELECT * FROM Mst_User");
                if (userRows.Rows.Count > 0)
                {
                    string user = userRows.Rows[0]["User_Login_Id"].ToString();
                    string pass = userRows.Rows[0]["User_Password"].ToString();
                    txtmessage.Text = "UserName:  " + HttpUtility.HtmlEncode(user) + "     &amp;    Password  :  " + HttpUtility.HtmlEncode(pass);
                }
            }
            catch (Exception ex2)
            {
                txtmessage.Text = "CompanyName does Not exist????";
            }




        }
    }
    /// <summary>
    /// Always returns "0".
    /// </summary>
    public string expireAccount()
    {
        return "0";
    }
    /// <summary>
    /// Changes the in-memory menu type at once and stores it in every row of colors, so later page
    /// loads read the same value.
    /// </summary>
    protected void btnVertical_Click(object sender, EventArgs e)
    {
        Database.menutype = "V";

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
    /// Writes the colour already held in Database.colorcss back to every colors row and leaves for
    /// admin.aspx; no value is read from the sending control.
    /// </summary>
    protected void cbocolor_SelectedIndexChanged(object sender, EventArgs e)
    {
        Database.ExecuteTextDataTable(Database._WF_APPLICATION, "Update colors set colorcode='" + Database.colorcss + "'");
        Response.Redirect("admin.aspx");
    }

    /// <summary>
    /// Binds the grid to this partner's companies whose on_date is on or before a point 365 days
    /// ago. Dates are compared as yyyyMMdd text, which sorts the same as the dates because the year
    /// comes first, then month, then day. LastLogin is on_date plus one year in dd/mm/yyyy form;
    /// Active 1 shows "Active" and 0 shows "Block". Rows are ordered by the on_date column itself.
    /// </summary>
    void bind2()
    {
        DateTime now = DateTime.Now;

        DateTime newdate = now.AddDays(-365);
        
        string query = "select  Distinct domain from    User_info  where CONVERT(char(10),lastlogin,112) between '" + newdate.ToString("yyyyMMdd") + "' and '" + now.ToString("yyyyMMdd") + "'  and   Partnerid='" + Session["Partnerid"].ToString() + "'";

        Database.ExecuteTextDataTable(Database._WF_APPLICATION, query);
        DataTable dt = Database.ExecuteTextDataTable(ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString, "   select   Distinct CompanyName,CompanyAddress,CompanyEmail,CompanyPhone,Domain,  ''  as  Account_type ,convert(char(10),on_date,103) as on_date, convert(char(10), DATEADD(year, 1, on_date),103)    as LastLogin,CASE WHEN  Active  = 1 THEN 'Active' when Active=0 then 'Block' END  as Active   from user_info   where      Partnerid='" + Session["Partnerid"].ToString() + "' and  CONVERT(char(10),on_date,112)<= '" + newdate.ToString("yyyyMMdd") + "' order by  on_date  ");
        Grid1.DataSource = dt;
        // With ShowHeaderWhenEmpty and EmptyDataText set, an empty result still shows the column
        // headers and "No Data Found" instead of an empty space.
        Grid1.ShowHeaderWhenEmpty = true;
        Grid1.EmptyDataText = "No Data Found";
        Grid1.DataBind();
    }

    /// <summary>
    /// Fills the two counters and binds the grid to every company of this partner. Each counter
    /// query has its own try block, so a failure leaves that label unchanged and does not stop the
    /// grid from binding.
    /// </summary>
    void Binddata()
    {
        
        try
        {
            // Counts distinct domains for the partner; a partner with three companies shows "3".
            DataTable dtPresent = Database.ExecuteTextDataTable(Database._WF_APPLICATION, " select Distinct Domain  from  User_info where Partnerid='" + Session["Partnerid"].ToString() + "'  ");
            LblPresent.Text = dtPresent.Rows.Count.ToString();
        }
        catch (Exception ex)
        {
          
        }
        try
        {
            DateTime now = DateTime.Now;

            DateTime newdate = now.AddDays(-365);
            string query = "select  Distinct domain from    User_info  where CONVERT(char(10),lastlogin,112) between '" + newdate.ToString("yyyyMMdd") + "' and '" + now.ToString("yyyyMMdd") + "'  and   Partnerid='" + Session["Partnerid"].ToString() + "'";

            Database.ExecuteTextDataTable(Database._WF_APPLICATION, query);
            // Counts the partner's domains registered at least 365 days ago, the same set that
            // bind2 lists.
            DataTable dt2 = Database.ExecuteTextDataTable(Database._WF_APPLICATION, "select Distinct Domain  from  User_info where    Partnerid='" + Session["Partnerid"].ToString() + "'  and  CONVERT(char(10),on_date,112)<= '" + newdate.ToString("yyyyMMdd") + "'");
            LblLAteArrival.Text = dt2.Rows.Count.ToString();

        }
        catch (Exception ex)
        {

        }

        // Unlike bind2, there is no date filter here. Sorting is by the dd/mm/yyyy text, so the
        // day of the month leads the order.
        DataTable dt = Database.ExecuteTextDataTable(ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString, "   select   Distinct CompanyName,CompanyAddress,CompanyEmail,CompanyPhone,Domain,  ''  as  Account_type ,convert(char(10),on_date,103) as on_date, convert(char(10), DATEADD(year, 1, on_date),103)    as LastLogin,CASE WHEN  Active  = 1 THEN 'Active' when Active=0 then 'Block' END  as Active   from user_info   where      Partnerid='" + Session["Partnerid"].ToString() + "' order by  convert(char(10),on_date,103)  ");
        Grid1.DataSource = dt;
        Grid1.ShowHeaderWhenEmpty = true;
        Grid1.EmptyDataText = "No Data Found";
        Grid1.DataBind();
    }
    protected void txtViewDetails1_Click(object sender, EventArgs e)
    {


    }
  

    protected void Grid1_RowEditing1(object sender, GridViewEditEventArgs e)
    {

    }
    /// <summary>
    /// Same as Grid1_RowUpdating: keeps the row's domain key in Session["Domain"] and writes
    /// nothing.
    /// </summary>
    protected void Grid1_RowUpdating1(object sender, GridViewUpdateEventArgs e)
    {
        {
            string domain = Grid1.DataKeys[e.RowIndex].Value.ToString();
            Session["Domain"] = domain;
        }
    }

    /// <summary>
    /// Handles the Renew, Block and Show commands; the command argument is the company's domain in
    /// every case.
    /// </summary>
    protected void Grid1_RowCommand1(object sender, GridViewCommandEventArgs e)
    {
        Database._WF_APPLICATION = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
        if (e.CommandName == "Renew")
        {
            // Renew clears the stored user count and puts the partner discount setting in
            // Session["idscountsss"] before leaving for the payment page with Tranid=1. An empty
            // argument does nothing. Because Redirect ends the response, the checks below never
            // run after a renewal.
            Session["LblUsercountt"] = "";

            string loginid = e.CommandArgument.ToString();
            if (loginid.Length > 0)
            {
                Session["idscountsss"] = ConfigurationManager.ConnectionStrings["PartnerDiscount_percent"].ConnectionString;

                Response.Redirect("~/RssPayment.aspx?Tranid=1&loginname=" + loginid + "");
            }
        }
        // Block flips the Active flag: a stored 1 becomes 0, and any other value, 0 or null,
        // becomes 1. A domain with no row is left alone. The grid is rebound so the Active column
        // shows the new state.
        if (e.CommandName == "Block")
        {

            string loginid = e.CommandArgument.ToString();
            DataTable statusRows = ExecuteParamDataTable(Database._WF_APPLICATION, "select Active from user_info where domain=@domain", new SqlParameter("@domain", loginid.Trim()));
            if (statusRows.Rows.Count > 0)
            {
                string active = statusRows.Rows[0]["Active"].ToString();
                if (active == "1")
                {
                    ExecuteParamText(Database._WF_APPLICATION, "Update User_info  set Active=0 where domain=@domain", new SqlParameter("@domain", loginid.Trim()));

                }
                else
                {
                    ExecuteParamText(Database._WF_APPLICATION, "Update User_info  set Active=1 where domain=@domain", new SqlParameter("@domain", loginid.Trim()));
                }
            }
            Binddata();
        }
        // Show repeats Grid1_RowCommand: it looks up the company's connection string and shows the
        // first user's login and password, or a not-found message when any step fails.
        if (e.CommandName == "Show")
        {

            string loginName = e.CommandArgument.ToString();
            Session["selmeliowebuserACC"] = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;

            string constr = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;

            try
            {
                SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(constr);
                string realdbname = builder.InitialCatalog;
                Session["connn"] = getconstring(loginName, ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString);

                DataTable userRows = Database.ExecuteTextDataTable(Session["connn"].ToString(), "SELECT * FROM Mst_User");
                if (userRows.Rows.Count > 0)
                {
                    string user = userRows.Rows[0]["User_Login_Id"].ToString();
                    string pass = userRows.Rows[0]["User_Password"].ToString();
                    txtmessage.Text = "UserName:  " + HttpUtility.HtmlEncode(user) + "     &amp;    Password  :  " + HttpUtility.HtmlEncode(pass);
                }
            }
            catch (Exception ex2)
            {
                txtmessage.Text = "Company Name does Not exist????";
            }





        }

      

    }
   
    /// <summary>
    /// Runs only when the trimmed serial number has two or more characters. The domain column of
    /// Machinedetails is parsed as a connection string and its Initial Catalog is shown as the
    /// corporate id; for example "Data Source=s;Initial Catalog=ABC" shows "ABC". A value that is
    /// not a valid connection string throws out of this handler. An unknown serial clears both
    /// labels.
    /// </summary>
    protected void txtsearchsrno_TextChanged(object sender, EventArgs e)
    {
        if (txtsearchsrno.Text.Trim().Length > 1)
        {
            DataTable dt = ExecuteParamDataTable(Database._WF_APPLICATION, "select * from Machinedetails  where srno=@srno", new SqlParameter("@srno", txtsearchsrno.Text.Trim()));
            if (dt.Rows.Count > 0)
            {


                SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(dt.Rows[0]["domain"].ToString());


                string realdbname = builder.InitialCatalog;
                string corporateId = builder.InitialCatalog;
                txtmessage.Text = "This Device Add in  Corporate Id : " + corporateId.ToString();
            }
            else
            {
                Label2.Text = "";
                txtmessage.Text = "";
            }
        }
    }

    /// <summary>
    /// Removes the device from mst_machinetype1 in the company database given by constr, matching
    /// MachineIp to the serial number; null becomes "". Errors are ignored, so the caller still
    /// deletes the Machinedetails row.
    /// </summary>
    void deletefrommaindb(string constr,string devicesrno)
    {
        try
        {
            ExecuteParamText(constr, "delete  from mst_machinetype1 where MachineIp=@srno", new SqlParameter("@srno", devicesrno ?? ""));
        }
        catch (Exception ex)
        {


        }
    }
    /// <summary>
    /// Deletes a device by serial number: first from the company's own database, then from
    /// Machinedetails, so the lookup row is still there while the company database is being
    /// reached.
    /// </summary>
    protected void Button1_Click(object sender, EventArgs e)
    {
        if (txtsearchsrno.Text.Trim().Length > 0)
        {
            try
            {
                // A null ADDDate is replaced in the query by a fixed early date, so a device with
                // no add date always counts as older than 60 days.
                DataTable dt = ExecuteParamDataTable(Database._WF_APPLICATION, "select domain, isnull( ADDDate,'2019-01-01') as   ADDDate from Machinedetails where srno=@srno", new SqlParameter("@srno", txtsearchsrno.Text.Trim()));
                if (dt.Rows.Count > 0)
                {
                    // When the showpricelist setting is exactly "1", deletion is allowed only
                    // within 60 days of ADDDate. For example, a device added 45 days ago is
                    // deleted, while one added 61 days ago gets the refusal alert and nothing is
                    // removed.
                    if (ConfigurationManager.ConnectionStrings["showpricelist"].ConnectionString == "1")
                    {
                        try
                        {
                            DateTime dt2 = DateTime.Parse(dt.Rows[0]["ADDDate"].ToString());


                            if ((DateTime.Now - dt2).TotalDays > 60)
                            {
                                string strMessagess2 = "<script> alert('Message: Sorry You Cant Delete This Device !')</script>";
                                // Every alert on this page uses the startup-script key "vv", so
                                // only the first script registered with that key in a request is
                                // sent.
                                Page.RegisterStartupScript("vv", strMessagess2.ToString());
                                return;
                            }
                            deletefrommaindb(dt.Rows[0]["domain"].ToString(), txtsearchsrno.Text.Trim());
                            ExecuteParamText(Database._WF_APPLICATION, "delete from Machinedetails where srno=@srno", new SqlParameter("@srno", txtsearchsrno.Text.Trim()));
                            Label2.Text = "";
                            txtmessage.Text = txtsearchsrno.Text.Trim() + " Delete from Database";

                            string strMessagess = "<script> alert(' Serial Number Deleted Successfully')</script>";
                            Page.RegisterStartupScript("vv", strMessagess.ToString());
                        }
                        catch (Exception ex1)
                        {

                        }
                    }
                    else
                    {
                        deletefrommaindb(dt.Rows[0]["domain"].ToString(), txtsearchsrno.Text.Trim());
                        ExecuteParamText(Database._WF_APPLICATION, "delete from Machinedetails where srno=@srno", new SqlParameter("@srno", txtsearchsrno.Text.Trim()));
                        Label2.Text = "";
                        txtmessage.Text = txtsearchsrno.Text.Trim() + " Delete from Database";

                        string strMessagess = "<script> alert(' Serial Number Deleted Successfully')</script>";
                        Page.RegisterStartupScript("vv", strMessagess.ToString());
                    }
                }
                else
                {
                    // No Machinedetails row for the serial gives this alert and deletes nothing.
                    string strMessagess = "<script> alert(' this  Serial Number Not Found in Our Database')</script>";
                    Page.RegisterStartupScript("vv", strMessagess.ToString());
                }
            }
            catch (Exception ex)
            {


            }
        }
    }
    protected void txtViewDetails4_Click(object sender, EventArgs e)
    {
        
    }

    protected void LinkButton1_Click1(object sender, EventArgs e)
    {

    }
    protected void txtViewDetails1_Click1(object sender, EventArgs e)
    {

    }
    protected void DropDownList1_SelectedIndexChanged(object sender, EventArgs e)
    {

    }
    /// <summary>
    /// Each of the DropDownList handlers from here to DropDownList8 writes the value already held
    /// on the Database type back to one colors column, then leaves for admin.aspx; none reads the
    /// dropdown itself.
    /// </summary>
    protected void DropDownList2_SelectedIndexChanged(object sender, EventArgs e)
    {
        Database.ExecuteTextDataTable(Database._WF_APPLICATION, "Update colors set color_te='" + Database.color_te + "'");
        Response.Redirect("admin.aspx");
    }
    
    protected void DropDownList3_SelectedIndexChanged(object sender, EventArgs e)
    {
        Database.ExecuteTextDataTable(Database._WF_APPLICATION, "Update colors set color_tae='" + Database.color_tae + "'");
        Response.Redirect("admin.aspx");
    }

    protected void DropDownList4_SelectedIndexChanged(object sender, EventArgs e)
    {
        Database.ExecuteTextDataTable(Database._WF_APPLICATION, "Update colors set color_tle='" + Database.color_tle + "'");
        Response.Redirect("admin.aspx");
    }

    protected void DropDownList5_SelectedIndexChanged(object sender, EventArgs e)
    {
        Database.ExecuteTextDataTable(Database._WF_APPLICATION, "Update colors set color_icon_tpe='" + Database.color_icon_tpe + "'");
        Response.Redirect("admin.aspx");
    }

    protected void DropDownList6_SelectedIndexChanged(object sender, EventArgs e)
    {
        Database.ExecuteTextDataTable(Database._WF_APPLICATION, "Update colors set color_icon_te='" + Database.color_icon_te + "'");
        Response.Redirect("admin.aspx");
    }

    protected void DropDownList7_SelectedIndexChanged(object sender, EventArgs e)
    {
        Database.ExecuteTextDataTable(Database._WF_APPLICATION, "Update colors set color_icon_tae='" + Database.color_icon_tae + "'");
        Response.Redirect("admin.aspx");
    }

    protected void DropDownList8_SelectedIndexChanged(object sender, EventArgs e)
    {
        Database.ExecuteTextDataTable(Database._WF_APPLICATION, "Update colors set color_icon_tle='" + Database.color_icon_tle + "'");
        Response.Redirect("admin.aspx");
    }
    protected void Button2_Click(object sender, EventArgs e)
    {

    }

    protected void Grid1_DataBound(object sender, EventArgs e)
    {
        
    }

    /// <summary>
    /// Unlocks the eight engineer name and mobile fields; update_Click locks them again after a
    /// successful save.
    /// </summary>
    protected void edit_Click(object sender, EventArgs e)
    {
        support1.Enabled = true;
        support2.Enabled = true;
        support3.Enabled = true;
        support4.Enabled = true;
        supp1num.Enabled = true;
        supp2num.Enabled = true;
        supp3num.Enabled = true;
        supp4num.Enabled = true;

    }

    /// <summary>
    /// Sends postData as a form-encoded body in a PUT request to URL, with the default credentials
    /// on both the request and the proxy, and returns the response body. Any failure, including a
    /// request with no proxy, returns "".
    /// </summary>
    public static string webPostMethod(string postData, string URL)
    {
        var responseString = "";

        try
        {
            var httpWebRequest = (HttpWebRequest)WebRequest.Create(URL);
            httpWebRequest.Method = "PUT";
            httpWebRequest.Credentials = CredentialCache.DefaultCredentials;
            httpWebRequest.UserAgent = "Mozilla/5.0 (compatible; MSIE 9.0; Windows NT 7.1; Trident/5.0)";
            httpWebRequest.Accept = "/";
            httpWebRequest.UseDefaultCredentials = true;
            httpWebRequest.Proxy.Credentials = CredentialCache.DefaultCredentials;

            var dataBytes = System.Text.Encoding.UTF8.GetBytes(postData);
            httpWebRequest.ContentType = "application/x-www-form-urlencoded";
            httpWebRequest.ContentLength = dataBytes.Length;
            var requestStream = httpWebRequest.GetRequestStream();
            requestStream.Write(dataBytes, 0, dataBytes.Length);
            requestStream.Close();

            var httpResponse = (HttpWebResponse)httpWebRequest.GetResponse();
            var responseStream = httpResponse.GetResponseStream();
            var reader = new StreamReader(responseStream);
            responseString = reader.ReadToEnd();
            reader.Close();
            responseStream.Close();
            httpResponse.Close();

        }
        catch (Exception ex)
        {

        }
        return responseString.ToString();
    }
    /// <summary>
    /// Saves the four engineer names and mobiles for this partner, locks the fields again, then
    /// sends the partner's details to the dealer API.
    /// </summary>
    protected void update_Click(object sender, EventArgs e)
    {
        try
        {
            ExecuteParamText(Database._WF_APPLICATION, "Update  PelviTixSupportList set Engineer1=@engineer1,Engineer2=@engineer2,Engineer3=@engineer3,Engineer4=@engineer4,Engineer1Mobile=@mobile1,Engineer2Mobile=@mobile2,Engineer3Mobile=@mobile3,Engineer4Mobile=@mobile4  where  Partnerid=" + Session["Partnerid"] + "",
                new SqlParameter("@engineer1", support1.Text.Trim()),
                new SqlParameter("@engineer2", support2.Text.Trim()),
                new SqlParameter("@engineer3", support3.Text.Trim()),
                new SqlParameter("@engineer4", support4.Text.Trim()),
                new SqlParameter("@mobile1", supp1num.Text.Trim()),
                new SqlParameter("@mobile2", supp2num.Text.Trim()),
                new SqlParameter("@mobile3", supp3num.Text.Trim()),
                new SqlParameter("@mobile4", supp4num.Text.Trim()));
            support1.Enabled = false;
            support2.Enabled = false;
            support3.Enabled = false;
            support4.Enabled = false;
            supp1num.Enabled = false;
            supp2num.Enabled = false;
            supp3num.Enabled = false;
            supp4num.Enabled = false;

            try
            {
                // Reads the saved row back, so the API receives what the database now holds rather
                // than the raw text boxes.
                DataTable partnerRows = Database.ExecuteTextDataTable(Database._WF_APPLICATION, "select  PartnerId, CompanyName,city,state,Email,Gsnno,Personname,Bankphoneno as contactno,Engineer1,Engineer1Mobile,Engineer2,Engineer2Mobile,Engineer3,Engineer3Mobile,Engineer4,Engineer4Mobile  from   PelviTixSupportList where  Partnerid=" + Session["Partnerid"] + "");
                if (partnerRows.Rows.Count > 0)
                {
                    {
                        try
                        {
                            string postData = "CompanyName=" + partnerRows.Rows[0]["CompanyName"].ToString().Trim() + "" +
                                    "&City=" + partnerRows.Rows[0]["city"].ToString().Trim() + "" +
                                    "&State=" + partnerRows.Rows[0]["state"].ToString().Trim() + "" +
                                    "&Email=" + partnerRows.Rows[0]["Email"].ToString().Trim() + "" +
                                    "&Distributorcode=" + Session["Partnerid"].ToString().Trim() + "" +
                                    "&Engineer1=" + partnerRows.Rows[0]["Engineer1"].ToString() + "" +
                                    "&EngineerMobileNo1=" + partnerRows.Rows[0]["Engineer1Mobile"].ToString().Trim() + "" +
                                    "&Engineer2=" + partnerRows.Rows[0]["Engineer2"].ToString().Trim() + "" +
                                    "&EngineerMobileNo2=" + partnerRows.Rows[0]["Engineer2Mobile"].ToString().Trim() + "" +
                                    "&Engineer3=" + partnerRows.Rows[0]["Engineer3"].ToString().Trim() + "" +
                                    "&EngineerMobileNo3=" + partnerRows.Rows[0]["Engineer3Mobile"].ToString().Trim() + "" +
                                    "&Engineer4=" + partnerRows.Rows[0]["Engineer4"].ToString().Trim() + "" +
                                    "&EngineerMobileNo4=" + partnerRows.Rows[0]["Engineer4Mobile"].ToString().Trim() + "";
                            // The same field string goes both in the query string and in the
                            // request body of the PUT.
                            var httpWebRequest = (HttpWebRequest)WebRequest.Create("http://203.0.113.10/api_11676/api/dealer?" + postData);
                            httpWebRequest.ContentType = "text/json";
                            httpWebRequest.Method = "PUT";

                            using (var streamWriter = new StreamWriter(httpWebRequest.GetRequestStream()))
                            {

                                string json = postData;

                                streamWriter.Write(json);
                            }

                            var httpResponse = (HttpWebResponse)httpWebRequest.GetResponse();
                            using (var streamReader = new StreamReader(httpResponse.GetResponseStream()))
                            {
                                // The API response is read and then dropped; a failure anywhere in
                                // this sync is swallowed, so the success alert below still
                                // appears.
                                var result = streamReader.ReadToEnd();
                            }
                        }
                        catch (Exception ex)
                        {

                        }


                    }
                }
            }
            catch (Exception ex)
            {

            }


            string script = "<script> alert('Message: Support Number Save successfully')</script>";
            Page.RegisterStartupScript("vv", script.ToString());

        }
        catch (Exception ex)
        {
            support1.Enabled = true;
            support2.Enabled = true;
            support3.Enabled = true;
            support4.Enabled = true;
            supp1num.Enabled = true;
            supp2num.Enabled = true;
            supp3num.Enabled = true;
            supp4num.Enabled = true;
            string script = "<script> alert('Message: Some Error Found')</script>";
            Page.RegisterStartupScript("vv", script.ToString());
        }

    }
    /// <summary>
    /// Saves the bank details, email and contact person for this partner. There is no try block, so
    /// a database error escapes the handler and no confirmation is shown.
    /// </summary>
    protected void savebank_Click(object sender, EventArgs e)
    {
        ExecuteParamText(Database._WF_APPLICATION, "Update  PelviTixSupportList set email=@email, nameinBank=@nameinBank,Bankphoneno=@bankphoneno,BankAcountno=@bankacountno,IfscCode=@ifsccode,BankAddrress=@bankaddrress,Personname=@personname,Bankname=@bankname  where  Partnerid=" + Session["Partnerid"] + "",
            new SqlParameter("@email", txtemailid.Text.Trim()),
            new SqlParameter("@nameinBank", ownname.Text.Trim()),
            new SqlParameter("@bankphoneno", ownphone.Text.Trim()),
            new SqlParameter("@bankacountno", ownaccount.Text.Trim()),
            new SqlParameter("@ifsccode", ownifsc.Text.Trim()),
            new SqlParameter("@bankaddrress", ownaddress.Text.Trim()),
            new SqlParameter("@personname", txtcontactpersonname.Text.Trim()),
            new SqlParameter("@bankname", txtbankname.Text.Trim()));
    }

    /// <summary>
    /// Activates or renews the company whose domain is typed in TextBox1.
    /// </summary>
    protected void Button3_Click(object sender, EventArgs e)
    {
        // Reading a missing Session["Partnerid"] throws on ToString, and the catch turns that into
        // "", so the comparison below never meets null.
        try
        {
            Session["Partnerid"] = Session["Partnerid"].ToString();
        }
        catch (Exception ex)
        {
            Session["Partnerid"] = "";
        }
        // For partner "4" the company is assigned to this partner and given 500 users, on_date set
        // to now, active set to 1 and 12 free months, with no payment step. Each update has its
        // own try, so the second still runs if the first fails.
        if (Session["Partnerid"].ToString() == "4")
        {
            Database._WF_APPLICATION = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
            try
            {
                ExecuteParamText(Database._WF_APPLICATION, "update    user_info set  Partnerid =" + Session["Partnerid"] + "   where domain=@domain", new SqlParameter("@domain", TextBox1.Text.Trim()));
            }
            catch (Exception ex)
            {

            }
            try
            {
                ExecuteParamText(Database._WF_APPLICATION, "update  user_info  set  users=500,On_Date=GETDATE(), active=1,freesub_month=12 where domain=@domain", new SqlParameter("@domain", TextBox1.Text.Trim()));
            }
            catch (Exception ex)
            {

            }
        }
        else
        {
            Session["LblUsercountt"] = "";

            // With RadioButton2 checked, the partner goes straight to the external payment page
            // with Tid=1, with no check that the domain exists.
            if (RadioButton2.Checked)
            {
                Session["idscountsss"] = ConfigurationManager.ConnectionStrings["PartnerDiscount_percent"].ConnectionString;

                Response.Redirect("https://portal.example/RssPayment.aspx?Tranid=1&Tid=1&loginname=" + TextBox1.Text.Trim() + "");
            }
            else
            if (TextBox1.Text.Trim().Length > 1)
            {
                DataTable rupdlt = ExecuteParamDataTable(Database._WF_APPLICATION, "select Partnerid ,domain from user_info  where domain=@domain", new SqlParameter("@domain", TextBox1.Text.Trim()));
                if (rupdlt.Rows.Count > 0)
                {
                    string loginid = TextBox1.Text.Trim();
                    if (loginid.Length > 0)
                    {
                        try
                        {
                            // A company with a blank Partnerid, "0000" or "2376" is first moved to
                            // this partner; a company owned by any other partner keeps its owner
                            // but is still sent to payment.
                            if (rupdlt.Rows[0]["Partnerid"].ToString().Trim() == "" || rupdlt.Rows[0]["Partnerid"].ToString().Trim() == "0000" || rupdlt.Rows[0]["Partnerid"].ToString() == "2376")
                            {
                                ExecuteParamText(Database._WF_APPLICATION, "update    user_info set  Partnerid =" + Session["Partnerid"] + "   where domain=@domain", new SqlParameter("@domain", TextBox1.Text.Trim()));
                            }
                        }
                        catch (Exception ex)
                        {

                        }

                        Session["idscountsss"] = ConfigurationManager.ConnectionStrings["PartnerDiscount_percent"].ConnectionString;

                        Response.Redirect("~/RssPayment.aspx?Tranid=1&loginname=" + loginid + "");
                    }
                }
                else
                {
                    // An unknown domain gets an alert and no redirect; a domain of one character
                    // or less does nothing at all.
                    string strMessagess = "<script> alert('Message: This Corporate id Not Found in Our Database')</script>";
                    Page.RegisterStartupScript("vv", strMessagess.ToString());
                }
            }
        }
    }

    /// <summary>
    /// Does the same serial-number lookup as txtsearchsrno_TextChanged, started from a button
    /// instead of a text change.
    /// </summary>
    protected void Button2_Click1(object sender, EventArgs e)
    {
        if (txtsearchsrno.Text.Trim().Length > 1)
        {
            DataTable dt = ExecuteParamDataTable(Database._WF_APPLICATION, "select * from Machinedetails  where srno=@srno", new SqlParameter("@srno", txtsearchsrno.Text.Trim()));
            if (dt.Rows.Count > 0)
            {
                SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(dt.Rows[0]["domain"].ToString());
                string realdbname = builder.InitialCatalog;

                string corporateId = builder.InitialCatalog;
                txtmessage.Text = "This Device Add in  Corporate Id : " + corporateId.ToString();
            }
            else
            {
                Label2.Text = "";
                txtmessage.Text = "";
            }
        }
    }

    /// <summary>
    /// Narrows the grid to companies registered at least a year ago; the counters are not
    /// recalculated.
    /// </summary>
    protected void txtTotalLateEmployees_Click(object sender, EventArgs e)
    {
        bind2();
    }

    /// <summary>
    /// Puts back the full company list and recalculates both counters.
    /// </summary>
    protected void txtTotalPresentEmployees_Click(object sender, EventArgs e)
    {
        Binddata();
    }

    /// <summary>
    /// Goes ahead only when RadioButton1 is checked. It uses the same domain lookup and partner
    /// claiming as Button3_Click but sends Tranid=-11 to RssPayment.aspx. Session["upgradeAccount"]
    /// is set to "No" on every click, before the radio check.
    /// </summary>
    protected void Btnupgrade_Click(object sender, EventArgs e)
    {
        Session["upgradeAccount"] = "No";
        if (RadioButton1.Checked)
        {
            Session["LblUsercountt"] = "";

            if (TextBox1.Text.Trim().Length > 1)
            {
                DataTable rupdlt = ExecuteParamDataTable(Database._WF_APPLICATION, "select Partnerid ,domain from user_info  where domain=@domain", new SqlParameter("@domain", TextBox1.Text.Trim()));
                if (rupdlt.Rows.Count > 0)
                {
                    string loginid = TextBox1.Text.Trim();
                    if (loginid.Length > 0)
                    {
                        try
                        {
                            if (rupdlt.Rows[0]["Partnerid"].ToString().Trim() == "" || rupdlt.Rows[0]["Partnerid"].ToString().Trim() == "0000" || rupdlt.Rows[0]["Partnerid"].ToString() == "2376")
                            {
                                ExecuteParamText(Database._WF_APPLICATION, "update    user_info set  Partnerid =" + Session["Partnerid"] + "   where domain=@domain", new SqlParameter("@domain", TextBox1.Text.Trim()));
                            }
                        }
                        catch (Exception ex)
                        {

                        }

                        Session["idscountsss"] = ConfigurationManager.ConnectionStrings["PartnerDiscount_percent"].ConnectionString
                            ;

                        Response.Redirect("~/RssPayment.aspx?Tranid=-11&loginname=" + loginid + "");
                    }
                }
                else
                {
                    string strMessagess = "<script> alert('Message: This Corporate id Not Found in Our Database')</script>";
                    Page.RegisterStartupScript("vv", strMessagess.ToString());
                }
            }
        }
        else
        {
            string strMessagess33 = "<script> alert('Account upgrade can support only for portal.example')</script>";
            Page.RegisterStartupScript("vv", strMessagess33.ToString());
        }
    }
}
