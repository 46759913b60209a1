/*
 * Builds a month-by-month table comparing each month's subscriber count and income with its
 * renewals, and binds it to Grid1. Page_Load redirects anyone without an admin session, then on
 * first load reads the shared theme settings from the colors table into Database fields and fills
 * user_info.user_price from Mst_CloudPrice. Nothing is shown until one of the button handlers
 * runs. Each of these handlers runs two grouped queries, pairs their rows by position and fills
 * one output row per month from the first query. Parse failures inside a row are swallowed, so the
 * affected cells stay blank.
 */
using System;
using System.Web.UI;
using System.Data;
using System.Configuration;
using System.Web;
using System.Data.SqlClient;
using System.Web.UI.WebControls;
using System.Net.NetworkInformation;

public partial class ViewProfitLoseMatrix : System.Web.UI.Page
{
    /// <summary>
    /// Starts false, so SetConsoleColor does nothing until CheckCanSetConsoleColor has succeeded
    /// once.
    /// </summary>
    static bool setConsoleColor;

    /// <summary>
    /// Changes the console text colour only when the earlier probe showed the console accepts it.
    /// </summary>
    static void SetConsoleColor(ConsoleColor color)
    {
        if (setConsoleColor)
            Console.ForegroundColor = color;
    }

    /// <summary>
    /// Tests console colour support by setting a colour and resetting it; any exception, such as
    /// when no console is attached, leaves the flag false.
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


    protected void Page_Load(object sender, EventArgs e)
    {
        Database._WF_APPLICATION = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString; Database._WF_APPLICATION = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
        // The single-argument Redirect ends the request, so nothing below runs for a visitor
        // without the adminlogin session value.
        if (Session["adminlogin"] == null) { Response.Redirect("default.aspx"); }
        // Theme loading, the schema change and the price update run only on the first GET, not on
        // the postbacks from the buttons.
        if (!IsPostBack)
        {


            Database.domain = ConfigurationManager.ConnectionStrings["domain"].ConnectionString; lblcompany.Text = ConfigurationManager.ConnectionStrings["CompanyName"].ConnectionString;
            // Only the first row of colors is read; if the table is empty, the Database theme
            // fields keep whatever values they already had.
            DataTable colorRows = Database.ExecuteTextDataTable(Database._WF_APPLICATION, "select * from colors");
            if (colorRows.Rows.Count > 0)
            {
                Database.menutype = colorRows.Rows[0]["Menutype"].ToString();
                Database.colorcss = colorRows.Rows[0]["colorcode"].ToString();

                // A stored card class of five characters or fewer, including a blank one, is
                // treated as unset, and all eight card and icon classes fall back to the defaults
                // below.
                if (colorRows.Rows[0]["color_tpe"].ToString().Trim().Length > 5)
                {
                    Database.color_tpe = colorRows.Rows[0]["color_tpe"].ToString();
                    Database.color_te = colorRows.Rows[0]["color_te"].ToString();
                    Database.color_tae = colorRows.Rows[0]["color_tae"].ToString();
                    Database.color_tle = colorRows.Rows[0]["color_tle"].ToString();
                    Database.color_icon_tpe = colorRows.Rows[0]["color_icon_tpe"].ToString();
                    Database.color_icon_te = colorRows.Rows[0]["color_icon_te"].ToString();
                    Database.color_icon_tae = colorRows.Rows[0]["color_icon_tae"].ToString();
                    Database.color_icon_tle = colorRows.Rows[0]["color_icon_tle"].ToString();
                }
                else
                {
                    // These defaults replace all eight values together, so a partly filled row
                    // never mixes stored and default classes.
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


            // main123 gets the stored colour class as its CSS class; if colors had no row, this is
            // whatever value Database.colorcss already held.
            main123.Attributes.Add("class", Database.colorcss);




            try
            {
                // Adds user_price on every first load; once the column exists the statement
                // throws, and the empty catch lets the page go on.
                Database.ExecuteText(Database._WF_APPLICATION, "alter table user_info add user_price int");
            }
            catch (Exception ex)
            {
            }



            try
            {
                // Copies the Amount of the Mst_CloudPrice row whose Total_User equals the user's
                // totaluser, only for sizes above 2; other users keep their existing user_price,
                // which the matrix queries read as 0 when it is null.
                Database.ExecuteText(Database._WF_APPLICATION, "Update user_info set user_price = emp.Amount  from Mst_CloudPrice emp INNER JOIN user_info dept on emp.Total_User = dept.totaluser  where Total_User> 2");

            }
            catch (Exception ex)
            {
            }


            Binddata();
        }

    }

    void Binddata()
    {



    }

    protected void Button1_Click(object sender, EventArgs e)
    {

    }
    protected void btnExport_Click(object sender, EventArgs e)
    {

    }
    public override void VerifyRenderingInServerForm(Control control)
    {

    }



    protected void Button3_Click(object sender, EventArgs e)
    {
        Response.Redirect("admin.aspx");
    }



    /// <summary>
    /// Fills the matrix for months before a fixed cutoff date. The user count and price sum come
    /// from the first query, and the renewal count and price sum from the second.
    /// </summary>
    protected void Btn_View_Profit_Lose_Matrix_Click(object sender, EventArgs e)
    {

        string connectionString = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;

        // One row per calendar month of On_Date, ordered by month, counting users with totaluser
        // above 0 and summing their prices with nulls as 0. Months from different years fall into
        // the same group.
        DataTable monthlyUsers = Database.ExecuteTextDataTable(connectionString, "select  MONTH(On_Date) as Month_number,count(Domain) as Total_User,sum(isnull(user_price,0))  as user_price  from User_info u1 where convert(char(10), On_Date, 112) < '20220331' and totaluser >0 Group by MONTH(On_Date)    order by   MONTH(On_Date)       ");

        // Counts as renewals only records whose On_Date day differs from their CreateDate day,
        // limited to two On_Date years, grouped and ordered by month like the first query so that
        // row positions usually line up.
        DataTable renewals = Database.ExecuteTextDataTable(connectionString, " select    count(Domain) as Total_Num_Of_Renewval,sum(isnull(user_price,0))  as user_price  from User_info u1 where convert(char(10), On_Date, 112) < '20220331' and year(On_Date) in (2021, 2022)      and  convert(char(10), On_Date, 112) <> convert(char(10), CreateDate, 112) and totaluser >0  Group by MONTH(On_Date)   order by   MONTH(On_Date) ");

        DataTable lossUsers = Database.ExecuteTextDataTable(connectionString, " select top 1 0 as Loss_User from user_info      ");



        DataTable dtProduct = new DataTable();
        dtProduct.TableName = "Product";
        dtProduct.Columns.Add("Month_number");
        dtProduct.Columns.Add("Total_User");
        dtProduct.Columns.Add("Total_Num_Of_Renewval");
        dtProduct.Columns.Add("Loss_User");
        dtProduct.Columns.Add("TotalExpectIncome");
        dtProduct.Columns.Add("TotalRecivedIncome");
        dtProduct.Columns.Add("TotallossIncome");


        // renewals.Rows[i] is paired with monthlyUsers.Rows[i] by position, not by Month_number.
        // If the renewal table has fewer rows, the lookup throws and the outer catch handles that
        // row.
        for (int i = 0; i < monthlyUsers.Rows.Count; i++)
        {
            var row = dtProduct.NewRow();
            try
            {
                row["Month_number"] = monthlyUsers.Rows[i]["Month_number"].ToString();

                row["Total_User"] = monthlyUsers.Rows[i]["Total_User"].ToString();  // यात नवे नविन जोडलेले ग्राहक सुजुन झालेले ग्राहक सर्व असतील
                row["Total_Num_Of_Renewval"] = renewals.Rows[i]["Total_Num_Of_Renewval"].ToString(); //ह्यात नवा नविन ग्राहक वगळुन जे नविनीकरण मागील व ह्यात झालेले सर्व

                try
                {
                    // Keeps Total_User at least as large as the renewal count by swapping them.
                    // With 5 users and 8 renewals, Total_User becomes 8 and the renewal count
                    // becomes 5, so Loss_User below is 3 rather than -3.
                    if (int.Parse(row["Total_Num_Of_Renewval"].ToString()) > int.Parse(row["Total_User"].ToString()))
                    {
                        string previousTotal = row["Total_User"].ToString();
                        row["Total_User"] = row["Total_Num_Of_Renewval"].ToString();  // यात नवे नविन जोडलेले ग्राहक सुजुन झालेले ग्राहक सर्व असतील
                        row["Total_Num_Of_Renewval"] = previousTotal; //ह्यात नवा नविन ग्राहक वगळुन जे नविनीकरण मागील व ह्यात झालेले सर्व
                    }
                }
                catch (Exception ex)
                {
                }



                //-------------------------------
                try
                {
                    // Received income is the renewal price sum; if it cannot be parsed, the cell
                    // stays empty and the next steps still run.
                    row["TotalRecivedIncome"] = int.Parse(renewals.Rows[i]["user_price"].ToString()).ToString();
                }
                catch (Exception ex)
                {
                }

                try
                {
                    row["TotalExpectIncome"] = int.Parse(monthlyUsers.Rows[i]["user_price"].ToString()).ToString();
                }
                catch (Exception ex)
                {
                }

                try
                {
                    // Loss_User uses the possibly swapped counts, while TotallossIncome uses the
                    // unswapped price sums. For example, expected 12000 minus received 9000 gives
                    // 3000, and it can be negative. A parse failure on either line leaves both
                    // cells as they were.
                    row["Loss_User"] = int.Parse(row["Total_User"].ToString()) - int.Parse(row["Total_Num_Of_Renewval"].ToString());
                    row["TotallossIncome"] = (int.Parse(monthlyUsers.Rows[i]["user_price"].ToString()) - int.Parse(renewals.Rows[i]["user_price"].ToString())).ToString();
                }
                catch (Exception ex)
                {
                }
            }
            catch (Exception ex)
            {
                // Reached when Month_number, Total_User or the renewal lookup throws. Cells set
                // before the failure keep their values and the row is still added.
                row["Loss_User"] = "0";
            }
            // Every row of monthlyUsers yields exactly one output row, even when parts of it
            // failed.
            dtProduct.Rows.Add(row);
        }

        // The table is rebound on every click. With no monthly rows the grid shows only its header
        // and the "No Data Found" text.
        Grid1.DataSource = dtProduct;
        Grid1.ShowHeaderWhenEmpty = true;
        Grid1.EmptyDataText = "No Data Found";
        Grid1.DataBind();

    }



    /// <summary>
    /// Same pairing and arithmetic as the earlier handler, but for months after the cutoff.
    /// Renewals here are limited to customers created before a second, earlier cutoff and renewed
    /// in a later pair of years.
    /// </summary>
    protected void Btn_View_Profit_Lose_MatrixNew_Click(object sender, EventArgs e)
    {

        string connectionString = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;

        // Identical to the first handler's monthly query except that it keeps dates after the
        // cutoff instead of before it.
        DataTable monthlyUsers = Database.ExecuteTextDataTable(connectionString, "select  MONTH(On_Date) as Month_number,count(Domain) as Total_User,sum(isnull(user_price,0))  as user_price  from User_info u1 where convert(char(10), On_Date, 112) > '20220331'  and totaluser >0 Group by MONTH(On_Date)  order by   MONTH(On_Date)     ");

        // Filters on CreateDate rather than On_Date for the cutoff. The month groups can therefore
        // differ in number from the monthly query, which shifts the positional pairing in the loop
        // below.
        DataTable renewals = Database.ExecuteTextDataTable(connectionString, " select    count(Domain) as Total_Num_Of_Renewval,sum(isnull(user_price,0))  as user_price  from User_info u1 where convert(char(10), CreateDate , 112) < '20210331'  and year(On_Date) in (2022, 2023)      and  convert(char(10), On_Date, 112) <> convert(char(10), CreateDate, 112) and totaluser >0 Group by MONTH(On_Date)  order by   MONTH(On_Date)");

        DataTable lossUsers = Database.ExecuteTextDataTable(connectionString, " select top 1 0 as Loss_User from user_info      ");



        DataTable dtProduct = new DataTable();
        dtProduct.TableName = "Product";
        dtProduct.Columns.Add("Month_number");
        dtProduct.Columns.Add("Total_User");
        dtProduct.Columns.Add("Total_Num_Of_Renewval");
        dtProduct.Columns.Add("Loss_User");
        dtProduct.Columns.Add("TotalExpectIncome");
        dtProduct.Columns.Add("TotalRecivedIncome");
        dtProduct.Columns.Add("TotallossIncome");


        // Row building matches the first handler step for step; see the comments there for the
        // swap, the income cells and the failure handling.
        for (int i = 0; i < monthlyUsers.Rows.Count; i++)
        {
            var row = dtProduct.NewRow();
            try
            {
                row["Month_number"] = monthlyUsers.Rows[i]["Month_number"].ToString();

                row["Total_User"] = monthlyUsers.Rows[i]["Total_User"].ToString();  // यात नवे नविन जोडलेले ग्राहक सुजुन झालेले ग्राहक सर्व असतील
                row["Total_Num_Of_Renewval"] = renewals.Rows[i]["Total_Num_Of_Renewval"].ToString(); //ह्यात नवा नविन ग्राहक वगळुन जे नविनीकरण मागील व ह्यात झालेले सर्व

                try
                {
                    if (int.Parse(row["Total_Num_Of_Renewval"].ToString()) > int.Parse(row["Total_User"].ToString()))
                    {
                        string previousTotal = row["Total_User"].ToString();
                        row["Total_User"] = row["Total_Num_Of_Renewval"].ToString();  // यात नवे नविन जोडलेले ग्राहक सुजुन झालेले ग्राहक सर्व असतील
                        row["Total_Num_Of_Renewval"] = previousTotal; //ह्यात नवा नविन ग्राहक वगळुन जे नविनीकरण मागील व ह्यात झालेले सर्व
                    }
                }
                catch (Exception ex)
                {
                }



                //-------------------------------
                try
                {
                    row["TotalRecivedIncome"] = int.Parse(renewals.Rows[i]["user_price"].ToString()).ToString();
                }
                catch (Exception ex)
                {
                }

                try
                {
                    row["TotalExpectIncome"] = int.Parse(monthlyUsers.Rows[i]["user_price"].ToString()).ToString();
                }
                catch (Exception ex)
                {
                }

                try
                {
                    row["Loss_User"] = int.Parse(row["Total_User"].ToString()) - int.Parse(row["Total_Num_Of_Renewval"].ToString());
                    row["TotallossIncome"] = (int.Parse(monthlyUsers.Rows[i]["user_price"].ToString()) - int.Parse(renewals.Rows[i]["user_price"].ToString())).ToString();
                }
                catch (Exception ex)
                {
                }
            }
            catch (Exception ex)
            {
                row["Loss_User"] = "0";
            }
            dtProduct.Rows.Add(row);
        }

        Grid1.DataSource = dtProduct;
        Grid1.ShowHeaderWhenEmpty = true;
        Grid1.EmptyDataText = "No Data Found";
        Grid1.DataBind();

    }


    //----------------------------------------------------------------------


    protected void Btn_View_Profit_Lose_MatrixNew_Click_old(object sender, EventArgs e)
    {

        // Fills the same columns, but the renewal count is copied from the user count and incomes
        // are counts multiplied by a fixed 3000.
        string connectionString = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;

        // Returns only month and user count, with no price sum, for dates after the cutoff.
        DataTable monthlyUsers = Database.ExecuteTextDataTable(connectionString, "select  MONTH(On_Date) as Month_number,count(Domain) as Total_User from User_info u1 where convert(char(10), On_Date, 112) > '20220331'  and totaluser >0 Group by MONTH(On_Date)  order by   MONTH(On_Date)       ");

        DataTable renewals = Database.ExecuteTextDataTable(connectionString, " select    count(Domain) as Total_Num_Of_Renewval from User_info u1 where convert(char(10), On_Date, 112) > '20220331' and year(On_Date) in (2022, 2023)      and  convert(char(10), On_Date, 112) <> convert(char(10), CreateDate, 112) and totaluser >0 Group by MONTH(On_Date)  order by   MONTH(On_Date) desc ");

        DataTable lossUsers = Database.ExecuteTextDataTable(connectionString, " select top 1 0 as Loss_User from user_info      ");



        DataTable dtProduct = new DataTable();
        dtProduct.TableName = "Product";
        dtProduct.Columns.Add("Month_number");
        dtProduct.Columns.Add("Total_User");
        dtProduct.Columns.Add("Total_Num_Of_Renewval");
        dtProduct.Columns.Add("Loss_User");
        dtProduct.Columns.Add("TotalExpectIncome");
        dtProduct.Columns.Add("TotalRecivedIncome");
        dtProduct.Columns.Add("TotallossIncome");


        for (int i = 0; i < monthlyUsers.Rows.Count; i++)
        {
            var row = dtProduct.NewRow();
            try
            {
                row["Month_number"] = monthlyUsers.Rows[i]["Month_number"].ToString();

                row["Total_User"] = monthlyUsers.Rows[i]["Total_User"].ToString();  // यात नवे नविन जोडलेले ग्राहक सुजुन झालेले ग्राहक सर्व असतील
                // The renewal cell is a copy of Total_User, so the swap check below never finds
                // the renewal count larger.
                row["Total_Num_Of_Renewval"] = row["Total_User"].ToString();

                try
                {
                    if (int.Parse(row["Total_Num_Of_Renewval"].ToString()) > int.Parse(row["Total_User"].ToString()))
                    {
                        string previousTotal = row["Total_User"].ToString();
                        row["Total_User"] = row["Total_Num_Of_Renewval"].ToString();  // यात नवे नविन जोडलेले ग्राहक सुजुन झालेले ग्राहक सर्व असतील
                        row["Total_Num_Of_Renewval"] = previousTotal;
                    }
                }
                catch (Exception ex)
                {
                }

                //-------------------------------
                try
                {
                    // Received income is the renewal count times 3000; a count of 4 gives 12000.
                    // Loss_User and TotallossIncome are never set in this handler, so those cells
                    // stay empty.
                    row["TotalRecivedIncome"] = (int.Parse(row["Total_Num_Of_Renewval"].ToString()) * 3000).ToString();
                }
                catch (Exception ex)
                {
                }

                try
                {
                    // Expected income uses the same multiplier on Total_User, so it always equals
                    // the received figure here.
                    row["TotalExpectIncome"] = (int.Parse(row["Total_User"].ToString()) * 3000).ToString();
                }
                catch (Exception ex)
                {
                }
            }
            catch (Exception ex)
            {
                row["Loss_User"] = "0";
            }
            dtProduct.Rows.Add(row);
        }

        // Binds the same way as the other handlers, replacing whatever matrix was shown before.
        Grid1.DataSource = dtProduct;
        Grid1.ShowHeaderWhenEmpty = true;
        Grid1.EmptyDataText = "No Data Found";
        Grid1.DataBind();
    }

}
