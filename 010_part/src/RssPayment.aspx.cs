/*
 * Prices a cloud subscription for one account and hands the figures to MakePayment.aspx through
 * session state. On the first GET, Page_Load takes the account from the loginname query value and
 * counts its employees, or reuses Session["LblUsercountt"]. It then picks the smallest
 * Mst_CloudPrice tier covering that count, applies the configured partner discount and tax, and
 * fills the labels. The package drop-down, discount box and login box each write session keys or
 * labels; where they redirect back here, Page_Load recomputes from those keys. btnpayment_Click
 * copies the displayed totals into session keys before leaving for MakePayment.aspx.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Data;
using System.Security.Cryptography;
using System.Configuration;
using Newtonsoft.Json;

public class RssPayment : System.Web.UI.Page
{
    public string action1 = string.Empty;
    public string hash1 = string.Empty;
    public string TransactionId = string.Empty;
    /// <summary>
    /// Pre-tax price for the current request, set in Page_Load and txtdiscountCode_TextChanged; a
    /// new page instance starts it at zero.
    /// </summary>
    public decimal amount;
    public decimal totalamount;
    /// <summary>
    /// Becomes "Yes" only when Session["upgradeAccount"] is "Yes" and a Tranid query value is
    /// present; every other path leaves "No".
    /// </summary>
    public string upgradeAccount = "No";
    /// <summary>
    /// Static, so one value is shared by every request and session of the application; each
    /// Page_Load overwrites it from configuration.
    /// </summary>
    public static int Partner_discount;

    protected Label lblbrand;
    protected Label lblemail;
    protected Label lblphoneno;
    protected Label Label1;
    protected Label Label4;
    protected Label txtcode1;
    protected Label Label6;
    protected Label lblusertype;
    protected DropDownList DropDownList12;
    protected Label lblAccountName;
    protected TextBox txtloginname;
    protected LinkButton LinkButton121;
    protected Label lblLicenceDays;
    protected Label Label3;
    protected HtmlGenericControl ContentPanel;
    protected Label Label2;
    protected Label lblValidforMonth;
    protected TextBox txtdiscountCode;
    protected Label lbldiscount;
    protected Label Label5;
    protected Label lblservicetax;
    protected Label lblpaidamount;
    protected Button btnpayment;
    protected LinkButton LinkButton1;
    protected HtmlForm form1;
    protected HtmlGenericControl main131;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Database._WF_APPLICATION is static, so pointing it at the SqlConnFkWeb database here
        // affects every request; the tier, coupon and User_Info lookups below run against it.
        Database._WF_APPLICATION = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;

        Database._WF_APPLICATION = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
        // Contact details and brand name are read from the connectionStrings section, so each of
        // these entries must exist or the load throws before any pricing runs.
        lblemail.Text = ConfigurationManager.ConnectionStrings["email1"].ConnectionString;
        lblphoneno.Text = ConfigurationManager.ConnectionStrings["Phoneno"].ConnectionString;
        lblbrand.Text = ConfigurationManager.ConnectionStrings["CompanyName"].ConnectionString;

        // A missing or non-numeric PartnerDiscount_percent entry falls back to 0, so no partner
        // discount is taken.
        try
        {
            Partner_discount = int.Parse(ConfigurationManager.ConnectionStrings["PartnerDiscount_percent"].ConnectionString);
        }
        catch (Exception ex)
        {
            Partner_discount = 0;
        }
        // Tax percentage defaults to 18 and is replaced only when the tax entry parses as an
        // integer; with the default, 1000 becomes 1000 + 180 = 1180.
        Database.tax = 18;
        try
        {
            Database.tax = int.Parse(ConfigurationManager.ConnectionStrings["tax"].ConnectionString);
        }
        catch (Exception ex)
        {
        }

        Int32 Msgi = 0;

        main131.Attributes.Add("class", Database.colorcss);


        // Pricing is worked out only on the first GET; postbacks keep what the controls already
        // show and the event handlers adjust it.
        if (!Page.IsPostBack)
        {

            try
            {
                // A request without loginname throws here, and the outer catch skips the whole
                // tier lookup, leaving any session price from an earlier visit in place.
                string DBNAME1 = Request.QueryString["loginname"].ToString();
                Session["DbName"] = DBNAME1;
                {

                    // The account name "realtime" is shown and stored as "realtimedemo".
                    if (DBNAME1.Trim() == "realtime")
                    {
                        lblAccountName.Text = "realtimedemo";
                        Session["DbName"] = "realtimedemo";
                    }

                    SqlConnectionStringBuilder Builder44 = new SqlConnectionStringBuilder();
                    Builder44.ConnectionString = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
                    string DomainName = Builder44.InitialCatalog;

                    // aa is the account's own connection string, used only for the employee count
                    // below.
                    string aa = Database.getconstring((DBNAME1), ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString);
                
                    int countUser = 0;
                    // The count comes from Session["LblUsercountt"] when it holds text, for
                    // example after a package was chosen in the drop-down; a blank or missing
                    // value falls back to counting rows in the account's mst_employee table.
                    try
                    {
                        if (Session["LblUsercountt"].ToString().Trim() == "")
                        {
                            countUser = int.Parse(Database.ExecuteTextDataTable(aa, " select  isnull(count(empid),0) as empid  from  mst_employee ").Rows[0]["empid"].ToString());


                        }
                        else
                        {
                            countUser = int.Parse(Session["LblUsercountt"].ToString());
                        }
                    }
                    catch (Exception ex)
                    {
                        countUser = int.Parse(Database.ExecuteTextDataTable(aa, " select  isnull(count(empid),0) as empid  from  mst_employee ").Rows[0]["empid"].ToString());
                    }

                    // Picks the smallest tier whose Total_user is at least the count: with tiers
                    // of 10, 25 and 50 users and 12 employees, the 25-user tier is chosen. If no
                    // tier is large enough, no row returns and the session price stays unchanged.
                    DataTable mn = Database.ExecuteTextDataTable(Database._WF_APPLICATION, " select top 1  *  from Mst_CloudPrice  where  Total_user>=" + countUser + "   order by Total_user  ");

                    if (mn.Rows.Count > 0)
                    {

                        // Storing the tier size rather than the raw count makes the next load
                        // resolve to the same tier.
                        Session["LblUsercountt"] = mn.Rows[0]["Total_User"].ToString();

                        Int32 LblAmountValue = int.Parse(mn.Rows[0]["Amount"].ToString());
                        // The partner discount applies only when Session["idscountsss"] holds an
                        // integer; otherwise the parse or the null session value throws, skipping
                        // both the discount and the Tranid=-11 check.
                        try
                        {
                            int.Parse(Session["idscountsss"].ToString());
                            // Integer arithmetic truncates: 999 at 10% gives 999 * 10 / 100 = 99,
                            // so the price becomes 900.
                            LblAmountValue -= LblAmountValue * Partner_discount / 100;
                            try
                            {
                                // Tranid=-11 marks an upgrade: it shows the package drop-down and
                                // sets the session upgrade flag read just below.
                                if (Request.QueryString["Tranid"].ToString() == "-11")
                                {
                                    DropDownList12.Visible = true;
                                    Session["upgradeAccount"] = "Yes";
                                }
                            }
                            catch (Exception ex)
                            {
                            }
                        }
                        catch (Exception ex)
                        {
                        }
                     
                        Session["LblAmountValue"] = LblAmountValue.ToString();

                    }
                }

            }
            catch (Exception ex)
            {
            }

            try
            {
                // Upgrade mode hides the licence and validity controls. If Tranid is absent, the
                // read below throws after the session flag is already set, and the catch resets
                // only the upgradeAccount field to "No".
                if (Session["upgradeAccount"].ToString() == "Yes")
                {
                    Label6.Text = "Subscribed Package for Users";
                    try
                    {
                        Label6.Text = "Upgrade Subscription";
                        Session["upgradeAccount"] = "Yes";
                        upgradeAccount = "Yes";
                        LinkButton121.Visible = false;
                        DropDownList12.Visible = false;
                        lblValidforMonth.Visible = false;

                        lblLicenceDays.Visible = false;
                        Label3.Visible = false;

                        Label5.Visible = false;
                        if (Request.QueryString["Tranid"].ToString() == "-11")
                        {
                            DropDownList12.Visible = true;
                        }
                    }
                    catch (Exception E332)
                    {
                        upgradeAccount = "No";
                    }

                }
            }
            catch (Exception ex)
            {

            }


            try
            {
                lblusertype.Text = Session["LblUsercountt"].ToString();
            }
            catch (Exception c)
            {

            }
            // txtcode1 shows a random non-negative integer; typing that same number into the
            // discount box earns the reduction in txtdiscountCode_TextChanged.
            Random random = new Random();
            double f = random.Next();
            txtcode1.Text = f.ToString();

            // Session["DbName"] is null only when neither the loginname query nor an earlier
            // login-name entry has set it, so the page asks for a login name and disables payment.
            if (Session["DbName"] == null)
            {

                Label1.Text = "you are not Login an Account Please Login First";
                txtloginname.Focus();
                btnpayment.Enabled = false;
                txtloginname.Visible = true;







            }
            else
            {



                // Totals are filled in only when a Tranid query value is present; without it the
                // amount labels stay empty.
                if (Request.QueryString["Tranid"] != null)
                {
                    Session["Tranid"] = Request.QueryString["Tranid"].ToString();

                    Session["ProductID"] = 12;
                    Label5.Text = "12";
                    btnpayment.Enabled = true;
                    try
                    {
                        lblAccountName.Text = Session["DbName"].ToString();
                    }
                    catch (Exception ece)
                    {

                    }

                    if (lblAccountName.Text.Trim() == "realtime")
                    {
                        lblAccountName.Text = "realtimedemo";
                        Session["DbName"] = "realtimedemo";
                    }
                    if (lblAccountName.Text == "")
                    {
                        lblAccountName.Text = "realtimedemo";
                        Session["DbName"] = "realtimedemo";

                    }

                    txtloginname.Text = lblAccountName.Text;
                    txtloginname.Enabled = false;
                    Msgi = int.Parse(Request.QueryString["Tranid"].ToString());




                    Msgi = 1;




                    if (Msgi == 1)
                    {
                        // Without Session["LblAmountValue"] there is no price to show, so the
                        // visitor is sent to Default.aspx.
                        try
                        {
                            Label1.Text = Session["LblAmountValue"].ToString() + "   payment of  " + Session["DbName"].ToString() + " Account made ";
                        }
                        catch (Exception ew)
                        {
                            Response.Redirect("Default.aspx");
                        }

                        // Tax and total come from the session price: 900 at 18% gives a tax of 162
                        // and a total of 1062, which is also kept as Session["amtwithtax"].
                        amount = decimal.Parse(Session["LblAmountValue"].ToString());
                        lblusertype.Text = (Session["LblUsercountt"].ToString()).ToString();
                         lblservicetax.Text = (amount * Database.tax / 100).ToString();
                    }
                    totalamount = amount + ((amount * Database.tax) / 100);
                    Session["amtwithtax"] = totalamount.ToString();
                    lblpaidamount.Text = (amount + ((amount * Database.tax) / 100)).ToString();

                    Label1.Text = totalamount.ToString() + "   payment of  " + Session["DbName"].ToString() + " Account  made  ";
                    // Label2 carries the pre-tax amount; the discount handler and btnpayment_Click
                    // read it back from there.
                    Label2.Text = amount.ToString();
                    Session["Amount"] = amount.ToString();

                }
            }

            Database._WF_APPLICATION = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;

            Database._WF_APPLICATION = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;

            // The placeholder row has id 0 and total_user 0, so it sorts first; selecting it
            // matches a tier only if Mst_CloudPrice has an id of 0.
            DataTable ds5 = Database.ExecuteTextDataTable(Database._WF_APPLICATION, " select  0 as id ,'--Change Package--' as User_Des,0 as total_user  union all  select id,User_Des,total_user from Mst_CloudPrice order by  total_user  ");

            DropDownList12.DataSource = ds5;

            DropDownList12.DataValueField = "id";

            DropDownList12.DataTextField = "User_Des";

            DropDownList12.DataBind();
            // Replaces the pre-tax Session["Amount"] set above with the tax-inclusive paid amount,
            // or with an empty string when no Tranid was given.
            Session["Amount"] = lblpaidamount.Text;


        }

    }

    /// <summary>
    /// The chosen tier's Total_User goes into Session["LblUsercountt"] and the page reloads at the
    /// same URL. Page_Load's tier lookup then resolves to that tier and recomputes the discounted
    /// price and tax.
    /// </summary>
    protected void users_SelectedIndexChanged(object sender, EventArgs e)
    {
        int packageId;
        // A non-numeric selected value ends the handler with nothing changed.
        if (!int.TryParse(DropDownList12.SelectedValue, out packageId))
        {
            return;
        }

        DataTable mn = Database.ExecuteTextDataTable(Database._WF_APPLICATION, "   select *  from Mst_CloudPrice where id=" + packageId.ToString() + " ");

        if (mn.Rows.Count > 0)
        {
            Session["LblUsercountt"] = mn.Rows[0]["Total_User"].ToString();


            Session["LblAmountValue"] = mn.Rows[0]["amount"].ToString();
            Session["Amount"] = Session["LblAmountValue"];
            Response.Redirect(Request.RawUrl.ToString());
        }

    }


    /// <summary>
    /// Hands off to MakePayment.aspx through session: Session["Amount"] and
    /// Session["LblAmountValue"] both get the tax-inclusive total, and Session["amountwithouttax"]
    /// the pre-tax figure from Label2.
    /// </summary>
    protected void btnpayment_Click(object sender, EventArgs e)
    {
        // A typed login name replaces the account chosen earlier; an empty box keeps it.
        if (txtloginname.Text != "")
        {
            Session["DbName"] = txtloginname.Text;
            lblAccountName.Text = txtloginname.Text;
        }


        Session["Amount"] = lblpaidamount.Text.Trim();
        Session["LblUsercountt"] = lblusertype.Text.Trim();
        Session["LblAmountValue"] = lblpaidamount.Text.Trim();


        Session["amountwithouttax"] = Label2.Text;
        Response.Redirect("MakePayment.aspx");



    }


    /// <summary>
    /// Works from the pre-tax amount currently in Label2, not the tier price, so a second code is
    /// applied on top of whatever the first one left.
    /// </summary>
    protected void txtdiscountCode_TextChanged(object sender, EventArgs e)
    {


        // A coupon counts only if Status is 0 and the minutes since CreateTime do not exceed the
        // minutes from CreateTime to Endtime; one lasting 1440 minutes stays valid until 1440
        // minutes after creation. An expired coupon changes nothing.
        DataTable ds = Database.ExecuteTextDataTable(Database._WF_APPLICATION, "select id, Type1, DATEDIFF(MINUTE, CreateTime, Endtime) as dif1,DATEDIFF(MINUTE, CreateTime, getdate()) as dif2 from  couponcode  where Couponcode='" + txtdiscountCode.Text.Trim().Replace("'", "''") + "'  And Status=0");

        if (ds.Rows.Count > 0)
        {

            int a = int.Parse(ds.Rows[0]["dif1"].ToString());
            if (int.Parse(ds.Rows[0]["dif2"].ToString()) <= a)
            {

                amount = int.Parse(Label2.Text.Trim());

                decimal b = 0;


                decimal cc = 0;
                // Dealer coupons take 30% and Distributor coupons 40%. Any other type gives 5%
                // only when the typed code equals the number in txtcode1, and otherwise nothing.
                // With 900 and a Dealer coupon, 270 comes off, leaving 630, tax 113.4 and a total
                // of 743.4.
                if (ds.Rows[0]["Type1"].ToString().Trim() == "Dealer")
                {
                    b = 30;
                }
                else if (ds.Rows[0]["Type1"].ToString().Trim() == "Distributor")
                {
                    b = 40;
                }
                else if (txtcode1.Text.Trim() == txtdiscountCode.Text.Trim())
                {
                    b = 5;
                }
            
                cc = b == 0 ? 0 : (amount * b / 100);
                amount = amount - cc;
                totalamount = amount + ((amount * Database.tax) / 100);
                lblpaidamount.Text = (amount + ((amount * Database.tax) / 100)).ToString();
                Label1.Text = totalamount.ToString() + "   payment of  " + Session["DbName"].ToString() + " Account  ";
                Label2.Text = amount.ToString();
                lblservicetax.Text = (amount * Database.tax / 100).ToString();

            }
        }
        else
        {
            // With no matching coupon row, only the txtcode1 number gives a reduction, computed as
            // amount / 5: 900 becomes 900 - 180 = 720, and all labels are recomputed either way.
            amount = int.Parse(Label2.Text.Trim());

            decimal b1 = 0;

            if (txtcode1.Text.Trim() == txtdiscountCode.Text.Trim())
            {

                b1 = 5;

            }
            else
            {
                b1 = 0;
            }
            decimal cc = b1 == 0 ? 0 : (amount / b1);
            amount = amount - cc;

            totalamount = amount + ((amount * Database.tax) / 100);
            lblpaidamount.Text = (amount + ((amount * Database.tax) / 100)).ToString();
            Label1.Text = totalamount.ToString() + "  payment of  " + Session["DbName"].ToString() + " Account  made by Selmelio";
            Label2.Text = amount.ToString();
            lblservicetax.Text = (amount * Database.tax / 100).ToString();
        }

    }
    private void setprice(string Label1)
    {


        Session["LblUsercountt"] = Label1;
        int aa = Database.getprice(int.Parse(Label1));

        Session["LblAmountValue"] = aa.ToString();
    }
    /// <summary>
    /// Clears all session state before returning to default.aspx, so account, price and user count
    /// must be set again.
    /// </summary>
    protected void LinkButton1_Click(object sender, EventArgs e)
    {
        Session.Clear();
        Response.Redirect("default.aspx");

    }
    /// <summary>
    /// Looks the typed name up in User_Info.Domain first, then in Machinedetails.srno. On a match
    /// the page reloads with Tranid=1 to show totals.
    /// </summary>
    protected void txtloginname_TextChanged(object sender, EventArgs e)
    {
        try
        {
            Database._WF_APPLICATION = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;

            Database._WF_APPLICATION = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
            if (txtloginname.Text.Trim() != "")
            {
                DataTable IPL1 = Database.ExecuteTextDataTable(Database._WF_APPLICATION, "Select Domain  from User_Info where  Domain='" + txtloginname.Text.Trim().Replace("'", "''") + "'");
                if (IPL1.Rows.Count > 0)
                {
                    Session["DbName"] = txtloginname.Text.Trim();
                    Session["ProductID"] = "12";
                    txtloginname.Enabled = false;
                    SqlConnectionStringBuilder Builder44 = new SqlConnectionStringBuilder();
                    Builder44.ConnectionString = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
                    string DomainName = Builder44.InitialCatalog;

                    Database.getconstring((txtloginname.Text.Trim()), ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString);

                }
                else
                {
                    // For a serial number, the Domain column is parsed as a connection string and
                    // its Initial Catalog becomes the login name shown in the box.
                    DataTable ds1 = Database.ExecuteTextDataTable(Database._WF_APPLICATION, "select Domain from  Machinedetails  where  srno='" + txtloginname.Text.Trim().Replace("'", "''") + "'");

                    if (ds1.Rows.Count > 0)
                    {
                        SqlConnectionStringBuilder Builder1 = new SqlConnectionStringBuilder();

                        Builder1.ConnectionString = ds1.Rows[0]["Domain"].ToString();
                        string DomainName = Builder1.InitialCatalog;

                        txtloginname.Enabled = false;
                        txtloginname.Text = DomainName;
                        SqlConnectionStringBuilder Builder44 = new SqlConnectionStringBuilder();
                        Builder44.ConnectionString = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;



                        Database.getconstring((txtloginname.Text.Trim()), ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString);



                    }
                    else
                    {

                        // Neither lookup matched, so an alert is registered and the handler
                        // returns without redirecting.
                        string script = "<script> alert('Message:  This Corporate Id Not Exist Please try Another !')</script>";
                        Page.RegisterStartupScript("vv", script.ToString());
                        return;
                    }
                }
                // The redirect carries Tranid but no loginname, so Page_Load skips the tier lookup
                // and prices from the Session["LblAmountValue"] already stored.
                Response.Redirect("RssPayment.aspx?Tranid=1");
            }
        }
        catch (Exception ex)
        {
            // Any exception during the lookups shows the same not-found alert.
            string script = "<script> alert('Message:  This Corporate Id Not Exist Please try Another !')</script>";
            Page.RegisterStartupScript("vv", script.ToString());
        }
    }
    /// <summary>
    /// Re-enables the login box so another account name can be typed.
    /// </summary>
    protected void LinkButton1_Click1(object sender, EventArgs e)
    {
        txtloginname.Enabled = true;
    }
    protected void LinkButton121_Click(object sender, EventArgs e)
    {
        // Same effect as LinkButton1_Click1: the login box becomes editable again.
        txtloginname.Enabled = true;
    }
}
