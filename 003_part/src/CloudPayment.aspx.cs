/*
 * Shows a subscription payment page for one account. It works out the active user count and base
 * price, adds tax, lets the user switch package or enter a discount code, and passes the amounts
 * to MakePayment.aspx through Session. Page_Load writes configuration into static fields of
 * Database, fills the package list on first load, and rebuilds every amount label from Session on
 * each request. Event handlers run after Page_Load and overwrite those labels, and
 * btnpayment_Click copies the label values back into Session before redirecting.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;

public class CloudPayment : System.Web.UI.Page
{
    protected ScriptManager ScriptManager1;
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
    protected HtmlGenericControl ds;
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

    public string action1 = string.Empty;
    public string hash1 = string.Empty;
    public string txnid1 = string.Empty;
    public string upgradeAccount = "No";


    /// <summary>
    /// Starts as the fixed default and is replaced from the loginname query value only in
    /// Page_Load's first-load branch. A new page instance serves each request, so on postbacks
    /// Label1 is built with this default.
    /// </summary>
    public string loginname = "Realtime";

    /// <summary>
    /// Base price before tax for the current request. Page_Load parses it from Session, and
    /// txtdiscountCode_TextChanged lowers it by the discount.
    /// </summary>
    public decimal amount;

    /// <summary>
    /// Base plus tax, recomputed wherever amount changes.
    /// </summary>
    public decimal totalamount;

    /// <summary>
    /// Static, so one value is shared by every request and user. Page_Load rewrites it from
    /// configuration on each load.
    /// </summary>
    public static int Partner_discount = 0;

    protected void Page_Load(object sender, EventArgs e)
    {

        // The main connection string goes into a static field of Database, which Liccheck and the
        // event handlers read afterwards.
        string con = System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;

        Database._WF_APPLICATION = con;


        lblemail.Text = System.Configuration.ConfigurationManager.ConnectionStrings["email1"].ConnectionString;
        lblphoneno.Text = System.Configuration.ConfigurationManager.ConnectionStrings["Phoneno"].ConnectionString;
        lblbrand.Text = System.Configuration.ConfigurationManager.ConnectionStrings["CompanyName"].ConnectionString;

        try
        {
            // A missing entry throws a NullReferenceException when .ConnectionString is read, and
            // a non-integer value throws in int.Parse. Either way the discount falls back to 0.
            Partner_discount = int.Parse(System.Configuration.ConfigurationManager.ConnectionStrings["PartnerDiscount_percent"].ConnectionString);
        }
        catch (Exception)
        {
            Partner_discount = 0;
        }



        // Tax defaults to 18 percent and is replaced only when the tax entry exists and parses as
        // an int. The value is static, so each request writes it again.
        Database.tax = 18;
        try
        {
            Database.tax = int.Parse(System.Configuration.ConfigurationManager.ConnectionStrings["tax"].ConnectionString);
        }
        catch (Exception)
        {

        }




        main131.Attributes.Add("class", Database.colorcss);

        if (!IsPostBack)
        {
            // The placeholder row has id 0 and total_user 0. The ORDER BY covers the whole union,
            // so the placeholder sorts ahead of every package with a positive user count.
            DataTable dt = Database.ExecuteTextDataTable(Database._WF_APPLICATION

                        , " select  0 as id ,'--Change Package--' as User_Des,0 as total_user  union all  select id,User_Des,total_user from Mst_CloudPrice order by  total_user  ");

            DropDownList12.DataSource = dt;
            DropDownList12.DataValueField = "id";
            DropDownList12.DataTextField = "User_Des";
            DropDownList12.DataBind();
            try
            {
                // If the query value is missing, this throws and the rest of the block is skipped,
                // so no count or price is stored. Unless Session still holds values from an
                // earlier request, the Label1 read below then fails and redirects.
                loginname = Request.QueryString["loginname"].ToString();  
                int TotalUser = Liccheck(loginname);


                Session["LblUsercountt"] = TotalUser;
                // getprice returns an int, which is stored and then replaced by its string form,
                // so readers of this key get a string.
                int pricepercentage = Database.getprice(TotalUser);
                Session["LblAmountValue"] = pricepercentage;
                string amt = Session["LblAmountValue"].ToString();
                Session["LblAmountValue"] = amt;

                Session["DbName"] = loginname;

                if (loginname.Trim() == "realtime")
                {
                    lblAccountName.Text = "realtimedemo";
                    Session["DbName"] = "realtimedemo";
                }


                Database.getconstring(loginname, con);
            }
            catch (Exception)
            {

            }
        }
        try
        {
            lblusertype.Text = Session["LblUsercountt"].ToString(); ;
        }
        catch (Exception)
        {

        }


        // A new random non-negative code is generated on every request, before any event handler
        // runs. txtdiscountCode_TextChanged gives 5 percent when the typed code equals this value.
        double randomtxtcode = new Random().Next();
        txtcode1.Text = randomtxtcode.ToString();

        Session["Tranid"] = "1";

        Session["ProductID"] = 12;

        Label5.Text = "12";

        btnpayment.Enabled = true;

        try
        {
            // The account name comes from the query on every request, not only on first load.
            string productname = Request.QueryString["loginname"].ToString();

            lblAccountName.Text = productname;


        }
        catch (Exception e1)
        {

        }

        // The plain demo login maps to the demo account, and an empty name also falls back to it.
        // After these checks the login box always shows a non-empty account.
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
        // The login box stays locked until LinkButton121 or LinkButton1_Click1 enables it.
        txtloginname.Enabled = false;


        try
        {
            // This read also checks that a price exists in Session. If none does, the user is sent
            // to Default.aspx, and Response.Redirect ends the request there.
            Label1.Text = Session["LblAmountValue"].ToString() + "   payment of  " + loginname + " Account made ";
        }
        catch (Exception)
        {
            Response.Redirect("Default.aspx");
        }

        // Example: with a base of 1000 and tax of 18, the tax is 1000*18/100 = 180 and the total
        // is 1180, all in decimal.
        amount = decimal.Parse(Session["LblAmountValue"].ToString());

        lblusertype.Text = Session["LblUsercountt"].ToString();

        lblservicetax.Text = ((amount * Database.tax) / 100).ToString();

        totalamount = amount + (amount * Database.tax) / 100;


        Session["amtwithtax"] = totalamount.ToString();

        lblpaidamount.Text = ((amount) + ((amount * Database.tax) / 100)).ToString();

        Label1.Text = totalamount.ToString() + "   payment of  " + loginname + " Account  made  ";

        Label2.Text = amount.ToString();

        // The untaxed base written here is overwritten on the next line, so Amount ends as the
        // taxed total.
        Session["Amount"] = amount.ToString();

        Session["Amount"] = lblpaidamount.Text;
    }
    /// <summary>
    /// Finds the User_Info row whose Domain equals the id and takes only its SQLconstr. It then
    /// counts active employees in that account's own database. With no matching row it returns 500.
    /// Query or parse errors propagate; Page_Load catches them.
    /// </summary>
    private int Liccheck(string COrporateid)
    {
        int totalEmployee = 500;

        // Resets the shared static connection string, so callers need not have set it.
        Database._WF_APPLICATION = System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;

        DataTable dt = Database.ExecuteTextDataTable(Database._WF_APPLICATION, "Select CompanyEMail, SQLconstr,companyPhone,paymentmode, DATEDIFF(day, On_Date ,getdate()) AS DiffDate,convert(char(10),On_Date,101) as OnDate,Account_type,convert(char(10),createDate,101) as CreateDate,users,freesub_month from User_Info where  Domain='" + COrporateid.Replace("'", "''") + "'");

        if (dt.Rows.Count > 0)
        {
            // isnull around count makes sure int.Parse receives a number even when no employee is
            // active.
            totalEmployee = int.Parse(Database.ExecuteTextDataTable(dt.Rows[0]["SQLconstr"].ToString(), "Select  isnull(count(Empid),0)   as totalEmployee from dbo.mst_employee where Active=1 ").Rows[0]["totalEmployee"].ToString());
        }

        return totalEmployee;

    }

    /// <summary>
    /// Applies the package picked in DropDownList12. It loads that package's user count and amount
    /// into Session as strings, repeats Page_Load's label and tax calculation from them, and
    /// rebinds the list.
    /// </summary>
    protected void users_SelectedIndexChanged(object sender, EventArgs e)
    {
        // The placeholder sends id 0. When no price row has that id, the handler does nothing.
        DataTable dt2 = Database.ExecuteTextDataTable(Database._WF_APPLICATION, "   select *  from Mst_CloudPrice where id=" + int.Parse(DropDownList12.SelectedValue.ToString()) + " ");

        if (dt2.Rows.Count > 0)
        {

            Session["LblUsercountt"] = dt2.Rows[0]["Total_User"].ToString();
            // Stored as strings so that the next Page_Load can parse them with decimal.Parse.
            Session["LblAmountValue"] = dt2.Rows[0]["amount"].ToString();
            Session["Amount"] = Session["LblAmountValue"];
            try
            {
                lblusertype.Text = Session["LblUsercountt"].ToString(); 
            }
            catch (Exception)
            {

            }


            double randomtxtcode = new Random().Next();
            txtcode1.Text = randomtxtcode.ToString();

            Session["Tranid"] = "1";

            Session["ProductID"] = 12;

            Label5.Text = "12";

            btnpayment.Enabled = true;

            try
            {
                string productname = Request.QueryString["loginname"].ToString();

                lblAccountName.Text = productname;


            }
            catch (Exception e1)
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


            try
            {
                Label1.Text = Session["LblAmountValue"].ToString() + "   payment of  " + loginname + " Account made ";
            }
            catch (Exception)
            {
                Response.Redirect("Default.aspx");
            }

            amount = decimal.Parse(Session["LblAmountValue"].ToString());

            lblusertype.Text = Session["LblUsercountt"].ToString();

            lblservicetax.Text = ((amount * Database.tax) / 100).ToString();

            totalamount = amount + (amount * Database.tax) / 100;


            Session["amtwithtax"] = totalamount.ToString();

            lblpaidamount.Text = ((amount) + ((amount * Database.tax) / 100)).ToString();

            Label1.Text = totalamount.ToString() + "   payment of  " + loginname + " Account  made  ";        

            Label2.Text = amount.ToString();

            // Overwritten with the taxed total at the end of this handler.
            Session["Amount"] = amount.ToString();
             


            string con = System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;

            Database._WF_APPLICATION = con;

             

            System.Data.DataTable dt = Database.ExecuteTextDataTable(Database._WF_APPLICATION

                        , " select  0 as id ,'--Change Package--' as User_Des,0 as total_user  union all  select id,User_Des,total_user from Mst_CloudPrice order by  total_user  ");

            DropDownList12.DataSource = dt;
            DropDownList12.DataValueField = "id";
            DropDownList12.DataTextField = "User_Des";
            DropDownList12.DataBind();
     
            Session["Amount"] = lblpaidamount.Text;

        }
    }
    /// <summary>
    /// Hands the displayed amounts to MakePayment.aspx. Amount and LblAmountValue both get the
    /// taxed total from lblpaidamount, amountwithouttax gets the base from Label2, and
    /// LblUsercountt gets the user count. Page_Load set these labels in this same request, and any
    /// handler that ran before the click may have changed them.
    /// </summary>
    protected void btnpayment_Click(object sender, EventArgs e)
    {

        // DbName changes only when the login box holds text; otherwise the value Page_Load stored
        // is kept.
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
    /// Recomputes the price for a typed code. It looks up an unused coupon (Status=0): dif1 is the
    /// coupon's allowed span in minutes and dif2 the minutes since it was created, so the coupon
    /// counts while dif2 &lt;= dif1. With no coupon row, only a match with txtcode1 gives a
    /// discount. The discount always applies to Label2's base, and tax is added after it.
    /// </summary>
    protected void txtdiscountCode_TextChanged(object sender, EventArgs e)
    {

        DataTable dt1 = Database.ExecuteTextDataTable(Database._WF_APPLICATION,"select id, Type1, DATEDIFF(MINUTE, CreateTime, Endtime) as dif1,DATEDIFF(MINUTE, CreateTime, getdate()) as dif2 from  couponcode  where Couponcode='" + txtdiscountCode.Text.Trim().Replace("'", "''") + "'  And Status=0");

        if (dt1.Rows.Count > 0)
        {
            int AllowMinute = int.Parse(dt1.Rows[0]["dif1"].ToString());
            int ExpireTime = int.Parse(dt1.Rows[0]["dif2"].ToString());
            // When the coupon has expired, nothing changes and the labels keep Page_Load's values.
            if (ExpireTime <= AllowMinute)
            {
                amount = decimal.Parse(Label2.Text.Trim());


                decimal discount;

                discount = 0;
                decimal total;
                total = 0;

                // The string == comparison is case-sensitive after trimming. A coupon of any other
                // type gets 5 percent only if the code also equals txtcode1, and otherwise 0.
                if (dt1.Rows[0]["Type1"].ToString().Trim() == "Dealer")
                {
                    discount = 30;
                }
                else if (dt1.Rows[0]["Type1"].ToString().Trim() == "Distributor")
                {
                    discount = 40;
                }
                else if (txtcode1.Text.Trim() == txtdiscountCode.Text.Trim())
                {
                    discount = 5;
                }

                // Example: with a base of 1000, a Dealer coupon and 18 percent tax, the discount
                // is 300 and the new base is 700. The tax is then 126 and the paid amount is 826.
                total = amount * discount / 100;
                amount = amount - total;
                totalamount = amount + (amount * Database.tax) / 100;

                lblpaidamount.Text = ((amount) + ((amount * Database.tax) / 100)).ToString();

                Label1.Text = totalamount.ToString() + "   payment of  " + loginname + " Account  ";
                Label2.Text = amount.ToString();

                
                lblservicetax.Text = ((amount * Database.tax) / 100).ToString();
            }
        }
        else
        {
            // No unused coupon has this code, so the only possible discount is the 5 percent match
            // with txtcode1.
            amount = decimal.Parse(Label2.Text.Trim());


            decimal discount;

            discount = 0;
            decimal total;
            total = 0;
            if (txtcode1.Text.Trim() == txtdiscountCode.Text.Trim())
            {
                discount = 5;
            }
            else
            {
                discount = 0;
            }

            total = amount * discount / 100;
            amount = amount - total;
            totalamount = amount + (amount * Database.tax) / 100;
            lblpaidamount.Text = ((amount) + ((amount * Database.tax) / 100)).ToString();

  
            Label1.Text = totalamount.ToString() + "  payment of  " + loginname + " Account  made by Selmelio";

            Label2.Text = amount.ToString();
             

            lblservicetax.Text = ((amount * Database.tax) / 100).ToString();
        }

    }




    /// <summary>
    /// Stores a user count and the price that getprice gives for it in Session, both as strings.
    /// int.Parse throws when the count is not numeric.
    /// </summary>
    private void setprice(string Label1)
    {
        Session["LblUsercountt"] = Label1;

        int pricepercentage = Database.getprice(int.Parse(Label1));


        Session["LblAmountValue"] = pricepercentage.ToString();
    }
    /// <summary>
    /// Drops all session state, including the amounts and the account, before returning to the
    /// start page.
    /// </summary>
    protected void LinkButton1_Click(object sender, EventArgs e)
    {
        Session.Clear();
        Response.Redirect("default.aspx");
    }

    /// <summary>
    /// Resolves the typed login to an account. It first tries it as a Domain in User_Info, then as
    /// a srno in Machinedetails, where the Domain column holds a connection string and its Initial
    /// Catalog becomes the account name. A match redirects to RssPayment.aspx. No match, or an
    /// error while resolving, shows an alert and stays on the page.
    /// </summary>
    protected void txtloginname_TextChanged(object sender, EventArgs e)
    {
        try
        {

            string con = System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;

            Database._WF_APPLICATION = con;


            if (txtloginname.Text.Trim() != "")
            {
                DataTable dt1 = Database.ExecuteTextDataTable(Database._WF_APPLICATION, "Select Domain  from User_Info where  Domain='" + txtloginname.Text.Trim().Replace("'", "''") + "'");
                if (dt1.Rows.Count > 0)
                { Session["DbName"] = txtloginname.Text.Trim(); Session["ProductID"] = "12"; txtloginname.Enabled = false;
                    Database.getconstring(txtloginname.Text.Trim(), con); }
                else
                {
                    DataTable dt = Database.ExecuteTextDataTable(Database._WF_APPLICATION, "select Domain from  Machinedetails  where  srno='" + txtloginname.Text.Trim().Replace("'", "''") + "'");
                    if (dt.Rows.Count > 0)
                    {
                        // A Domain value that does not parse as a connection string throws here
                        // and ends in the alert in the catch below.
                        SqlConnectionStringBuilder csb2 = new SqlConnectionStringBuilder(dt.Rows[0]["Domain"].ToString());

                        string corporateid_dbname = csb2.InitialCatalog;


                        txtloginname.Enabled = false;
                        txtloginname.Text = corporateid_dbname;



                        Database.getconstring(txtloginname.Text.Trim(), con);

                    }
                    else

                    {
                        string script = "<script> alert('Message:  This Corporate Id Not Exist Please try Another !')</script>";

                        Page.RegisterStartupScript("vv", script.ToString());
                        return;
                    }
                }
                Response.Redirect("RssPayment.aspx?Tranid=1");

            }
        }
        catch (Exception)
        {

            string script = "<script> alert('Message:  This Corporate Id Not Exist Please try Another !')</script>";

            Page.RegisterStartupScript("vv", script.ToString());

        }




    }

    /// <summary>
    /// Both link handlers only re-enable the login box that Page_Load locks, so another login can
    /// be typed.
    /// </summary>
    protected void LinkButton1_Click1(object sender, EventArgs e)
    {
        txtloginname.Enabled = true;
    }



    protected void LinkButton121_Click(object sender, EventArgs e)
    {
        txtloginname.Enabled = true;
    }
}
