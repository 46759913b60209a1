/*
 * Manages employee loans and salary advances on one Web Forms page. The list view binds loans by
 * Active status (1 live, 2 closed), and the form saves a loan through the Loan_With_Transactions
 * stored procedure, which writes one Loan_Transaction row per monthly instalment. A modal built in
 * ShowEMIPopup lets the user mark instalments paid through the MarkEmiAsPaid page method. Each
 * database call opens its own connection from the string kept in Session["con"], and Page_Load
 * sends the user to Default.aspx when that entry is missing. Schema pieces (the transaction table,
 * extra columns, decimal precision, the procedure) are created or altered on the fly, and PDFs
 * (EMI receipt, closure letter, date-range report) are written with iTextSharp under
 * ~/PDF/PDF_{database name} and opened in a new tab by URL.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Services;
using System.Web.UI.WebControls;
using AjaxControlToolkit;
using Newtonsoft;
using Newtonsoft.Json;
using Microsoft.Reporting.WebForms;
using Heidarpour.WebControlUI;
using Newtonsoft.Json.Linq;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System.Web.Configuration;


public partial class LoanNew : System.Web.UI.Page
{
    /// <summary>
    /// Page method called by submitSelectedEMIs in the modal script, once per selected date. It
    /// reports every outcome as a string instead of throwing: "success" when at least one row
    /// changed, a message when none did, or "Error: ..." from the catch. The client counts only
    /// "success" as done.
    /// </summary>
    [WebMethod]
    public static string MarkEmiAsPaid(int loanId, string emiDate, string remark)
    {
        try
        {
            string connString = HttpContext.Current.Session["con"].ToString();

            using (SqlConnection conn = new SqlConnection(connString))
            {
                conn.Open();

                // Matches on the date part of On_Date only, so any time stored with the instalment
                // does not matter. Ded_Date records the server time of payment and Rmrk takes the
                // remark the user entered.
                string updateQuery = @"
                UPDATE Loan_Transaction
                SET ISPaid = 1,
                    Rmrk = @Remark,
                    Ded_Date = GETDATE()
                WHERE LoanId = @LoanId AND CONVERT(DATE, On_Date) = @EmiDate";

                using (SqlCommand cmd = new SqlCommand(updateQuery, conn))
                {
                    cmd.Parameters.Add("@LoanId", System.Data.SqlDbType.Int).Value = loanId;
                    // emiDate arrives as the yyyy-MM-dd text the modal stores in each checkbox's
                    // data-emidate attribute and is converted to a SQL date when the command runs.
                    cmd.Parameters.Add("@EmiDate", System.Data.SqlDbType.Date).Value = emiDate;
                    cmd.Parameters.Add("@Remark", System.Data.SqlDbType.VarChar).Value = remark;

                    int rowsUpdated = cmd.ExecuteNonQuery();
                    // Only a successful update triggers the closure check, so a call that matched
                    // nothing leaves Mst_Loan untouched.
                    if (rowsUpdated > 0)
                    {
                        // Check if all EMIs are now paid
                        string checkRemainingQuery = @"
                        SELECT COUNT(*) FROM Loan_Transaction 
                        WHERE LoanId = @LoanId AND ISPaid = 0";

                        using (SqlCommand checkCmd = new SqlCommand(checkRemainingQuery, conn))
                        {
                            checkCmd.Parameters.Add("@LoanId", System.Data.SqlDbType.Int).Value = loanId;
                            // COUNT(*) without GROUP BY yields exactly one row, so ExecuteScalar
                            // returns a number here even when nothing matches.
                            int remainingCount = (int)checkCmd.ExecuteScalar();

                            // Zero unpaid rows means this payment was the last one, and the loan
                            // moves to Active = 2, the value BindLoanGrid and ddlLoanStatus treat
                            // as closed. Example: a 12-instalment loan with 11 paid reaches zero
                            // when the twelfth date is marked.
                            if (remainingCount == 0)
                            {
                                // Step 1: Set Mst_Loan.Active = 2 (after all EMIs are paid)
                                string updateLoanStatus = @"
                                UPDATE Mst_Loan
                                SET Active = 2
                                WHERE LoanId = @LoanId";

                                using (SqlCommand updateLoanCmd = new SqlCommand(updateLoanStatus, conn))
                                {
                                    updateLoanCmd.Parameters.Add("@LoanId", System.Data.SqlDbType.Int).Value = loanId;
                                    updateLoanCmd.ExecuteNonQuery();
                                }

                                // Step 2: Switch to "Closure Report & Loan Completion" tab
                                // (No immediate PDF generation at this stage — handled later in FinalCloseLoan)
                                HttpContext.Current.Session["SwitchToClosure"] = true;
                            }
                        }

                        return "success";
                    }

                    // Reached when no row matched the loan and date, for example a date outside
                    // the schedule; the client shows this text in a failure toast.
                    return "No matching EMI found or already paid.";
                }
            }
        }
        catch (Exception ex)
        {
            // Any database error, including a missing Session["con"] entry whose ToString throws,
            // comes back as text prefixed "Error:", which the client shows as a failure.
            return $"Error: {ex.Message}";
        }
    }

    /// <summary>
    /// Page method behind the Generate Closer Letter button; it only builds the letter and returns
    /// its URL, while Active is changed elsewhere (MarkEmiAsPaid, BindLoanGrid, the stored
    /// procedure). The client treats any result containing ".pdf" as success, so the empty string
    /// returned for an unknown loan and "Error: ..." texts both show as failures.
    /// </summary>
    [WebMethod]
    public static string FinalCloseLoan(int loanId)
    {
        try
        {
            // (a) Generate the closure letter PDF
            string closurePdfUrl = GenerateLoanClosureLetter(loanId);

            // (c) Return generated PDF link so it can be opened in a new tab
            return closurePdfUrl;
        }
        catch (Exception ex)
        {
            return $"Error: {ex.Message}";
        }
    }

    /// <summary>
    /// Every request first checks that the session holds a connection string; without one, reading
    /// it throws and the user is sent to Default.aspx. Redirect with endResponse false plus
    /// CompleteRequest skips the rest of the pipeline without the thread abort that a plain
    /// Response.Redirect(url) raises.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            string conn = HttpContext.Current.Session["con"].ToString();
        }
        catch (Exception ex)
        {
            Response.Redirect("Default.aspx", false);
            Context.ApplicationInstance.CompleteRequest();
            return;
        }

        // First load only: prepare the schema, fill the employee list and show the live-loan grid.
        if (!IsPostBack)
        {
            try
            {
                // Creates Loan_Transaction for a database that lacks it. If the call throws, for
                // example because the table already exists, the empty catch lets loading continue;
                // the same three statements are repeated in BindLoanGrid's catch.
                Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), @"CREATE TABLE [dbo].[Loan_Transaction](
	                [TranId] [int] IDENTITY(1,1) NOT NULL,
	                [Empid] [int] NULL,
	                [on_Date] [datetime] NULL,
	                [AMount] [decimal](10, 2) NULL,
	                [LoanId] [int] NULL,
	                [ISpaid] [int] NULL CONSTRAINT [DF_Loan_Transaction_ISpaid]  DEFAULT ((0)),
                    [Ded_Date] [datetime] NULL,
                    [Rmrk] [nvarchar](200) NULL
                ) ON [PRIMARY]");
            }
            catch (Exception ex)
            { }

            try
            {
                // Adds the status columns that the grid filter and closure logic read from
                // MSt_Loan. Each statement sits in its own try so one failure does not skip the
                // next.
                Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), @" Alter table MSt_Loan Add Active int ,ApprovedStatus int, Approvedby int ");
            }
            catch (Exception ex)
            { }
            try
            {
                // Covers a Loan_Transaction that exists without the Ded_Date and Rmrk columns that
                // MarkEmiAsPaid writes; the create above already includes them for new tables.
                Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), @"alter table  Loan_Transaction Add  [Ded_Date] [datetime] NULL,[Rmrk] [nvarchar](200) NULL ");
            }
            catch (Exception ex)
            { }


            LoadEmployees();
            BindLoanGrid(1); // Default to showing "Live Loans"
            Btnadd.Visible = true; // Show Add button by default
            loanForm.Visible = false;
            loanList.Visible = true;
            btnSave.InnerHtml = "<i class='bi bi-save'></i> Save";
            // The modal's print prompt opens LoanNew.aspx?printReceipt=1&loanId=N in a new tab,
            // and this branch builds that loan's receipt and redirects the tab to the PDF. A
            // non-numeric loanId or an empty result leaves the normal page showing.
            if (Request.QueryString["printReceipt"] == "1" && int.TryParse(Request.QueryString["loanId"], out int printLoanId))
            {
                string pdfUrl = GenerateEmiReceiptPdf(printLoanId);
                if (!string.IsNullOrEmpty(pdfUrl))
                {
                    Response.Redirect(pdfUrl);
                }
            }

        }
    }

    /// <summary>
    /// Writes a receipt listing every instalment of the loan with its paid state and returns the
    /// site-absolute URL of the file. It returns an empty string when the loan has no instalment
    /// rows or PDF writing fails. Called from Page_Load's print branch and from the ViewEmiReceipt
    /// grid command.
    /// </summary>
    public static string GenerateEmiReceiptPdf(int loanId)
    {
        string connString = HttpContext.Current.Session["con"].ToString();
        if (string.IsNullOrEmpty(connString))
            throw new Exception("Session connection string is missing.");

        // Extract database name from connection string
        var builder = new SqlConnectionStringBuilder(connString);
        // InitialCatalog names the database, so each database gets its own PDF folder, e.g.
        // ~/PDF/PDF_Payroll for Initial Catalog=Payroll.
        string dbName = builder.InitialCatalog;

        // Set up folder paths
        string folderName = $"PDF_{dbName}";
        string folderPath = $"~/PDF/{folderName}";
        string fullFolderPath = HttpContext.Current.Server.MapPath(folderPath);

        // MapPath has turned the app-relative folder into a disk path; the folder is created on
        // first use.
        if (!Directory.Exists(fullFolderPath))
            Directory.CreateDirectory(fullFolderPath);

        // File naming
        string fileName = $"EMIReceipt_{loanId}_{dbName}_{DateTime.Now:yyyyMMddHHmmss}.pdf";
        string fullPath = Path.Combine(fullFolderPath, fileName);
        string relativeFile = $"{folderPath}/{fileName}";

        DataTable dt = new DataTable();

        // The inner join on Loan_Transaction yields one row per instalment ordered by due date,
        // each repeating the employee and company fields. The left joins keep rows whose
        // department, designation or company is missing, with DBNull in those columns.
        using (SqlConnection conn = new SqlConnection(connString))
        using (SqlCommand cmdDetails = new SqlCommand(@"
        SELECT 
            emp.EmpId, emp.EmpName, dept.Dept_Name, desg.Desig_Name,
            lt.on_Date, lt.Amount, lt.ISPaid, lt.Ded_Date, lt.Rmrk AS Remark,
            comp.CompanyName, comp.Address
        FROM Mst_Loan loan
        INNER JOIN Mst_Employee emp ON emp.EmpId = loan.EmpId
        LEFT JOIN Mst_Department dept ON emp.DeptId = dept.DeptId
        LEFT JOIN Mst_Designation desg ON emp.DesigId = desg.DesigId
        LEFT JOIN Mst_Company comp ON emp.CompanyId = comp.CompanyId
        INNER JOIN Loan_Transaction lt ON loan.LoanId = lt.LoanId
        WHERE loan.LoanId = @LoanId
        ORDER BY lt.on_Date", conn))
        {
            cmdDetails.Parameters.AddWithValue("@LoanId", loanId);
            using (SqlDataAdapter adapter = new SqlDataAdapter(cmdDetails))
            {
                // SqlDataAdapter.Fill opens the closed connection and closes it again, so no
                // explicit Open is needed.
                adapter.Fill(dt);
            }
        }

        // No instalment rows (or no such loan) means no file is created; callers test for the
        // empty string.
        if (dt.Rows.Count == 0) return "";

        // PDF Generation
        try
        {
            // The nested using disposes the Document before the FileStream, which closes the PDF
            // and writes its trailer while the stream is still open.
            using (FileStream fs = new FileStream(fullPath, FileMode.Create))
            using (Document doc = new Document(PageSize.A4, 40, 40, 60, 60))
            {
                PdfWriter.GetInstance(doc, fs);
                doc.Open();

                var titleStyle = FontFactory.GetFont("Helvetica-Bold", 14);
                var headingStyle = FontFactory.GetFont("Helvetica-Bold", 10);
                var normalStyle = FontFactory.GetFont("Helvetica", 8);
                var amountStyle = FontFactory.GetFont("Helvetica-Bold", 9, BaseColor.Blue);


                // Title
                doc.Add(new Paragraph("EMI Payment Receipt", titleStyle) { Alignment = Element.ALIGN_CENTER });
                doc.Add(new Paragraph("\n"));

                // Header data comes from the first row, since every row repeats the same employee
                // and company values.
                DataRow first = dt.Rows[0];

                // Company Info
                PdfPTable companyTable = new PdfPTable(1) { WidthPercentage = 100 };
                companyTable.DefaultCell.Border = PdfPCell.NO_BORDER;
                companyTable.AddCell(new Phrase(first["CompanyName"]?.ToString(), headingStyle));
                companyTable.AddCell(new Phrase(first["Address"]?.ToString(), normalStyle));
                doc.Add(companyTable);
                doc.Add(new Paragraph("\n"));

                // Employee Info
                PdfPTable empTable = new PdfPTable(4) { WidthPercentage = 100 };
                empTable.DefaultCell.Border = PdfPCell.NO_BORDER;

                empTable.AddCell(new Phrase("Emp ID:", headingStyle));
                empTable.AddCell(new Phrase(first["EmpId"].ToString(), normalStyle));
                empTable.AddCell(new Phrase("Emp Name:", headingStyle));
                empTable.AddCell(new Phrase(first["EmpName"].ToString(), normalStyle));
                empTable.AddCell(new Phrase("Emp Department:", headingStyle));
                // A missing department or designation comes back as DBNull, whose ToString is
                // empty, so the cell is left blank.
                empTable.AddCell(new Phrase(first["Dept_Name"].ToString(), normalStyle));
                empTable.AddCell(new Phrase("Emp Designation:", headingStyle));
                empTable.AddCell(new Phrase(first["Desig_Name"].ToString(), normalStyle));

                doc.Add(empTable);
                doc.Add(new Paragraph("\n"));

                // EMI Table
                PdfPTable emiTable = new PdfPTable(5) { WidthPercentage = 100 };
                // Relative widths for the five columns in header order; the remark column gets the
                // widest share (3 of 10.5).
                emiTable.SetWidths(new float[] { 2f, 1.5f, 2f, 2f, 3f });

                emiTable.AddCell(new Phrase("EMI Date", headingStyle));
                emiTable.AddCell(new Phrase("Amount", headingStyle));
                emiTable.AddCell(new Phrase("Status", headingStyle));
                emiTable.AddCell(new Phrase("Paid Date", headingStyle));
                emiTable.AddCell(new Phrase("Remark", headingStyle));

                decimal totalPaidAmount = 0;
                foreach (DataRow row in dt.Rows)
                {
                    // ISPaid is stored as an int; Convert.ToBoolean turns any non-zero value into
                    // Paid and zero into Pending.
                    bool isPaid = Convert.ToBoolean(row["ISPaid"]);
                    // Ded_Date stays NULL until MarkEmiAsPaid sets it, so unpaid rows show a dash.
                    string deductedDate = row["Ded_Date"] != DBNull.Value ? Convert.ToDateTime(row["Ded_Date"]).ToString("dd-MMM-yyyy") : "-";

                    emiTable.AddCell(new Phrase(Convert.ToDateTime(row["on_Date"]).ToString("dd-MMM-yyyy"), normalStyle));
                    emiTable.AddCell(new Phrase("₹" + Convert.ToDecimal(row["Amount"]).ToString("N2"), normalStyle));
                    emiTable.AddCell(new Phrase(isPaid ? "Paid" : "Pending", normalStyle));
                    emiTable.AddCell(new Phrase(deductedDate, normalStyle));
                    emiTable.AddCell(new Phrase(row["Remark"]?.ToString() ?? "", normalStyle));

                    // Only paid instalments count toward the total. Example: three instalments of
                    // 1,120.00 with two paid give 2,240.00, printed in words as Two Thousand Two
                    // Hundred and Forty Rupees only.
                    if (isPaid)
                        totalPaidAmount += Convert.ToDecimal(row["Amount"]);
                }

                doc.Add(emiTable);
                doc.Add(new Paragraph("\n"));

                // Total Summary
                string amountInWords = NumberToWords(totalPaidAmount);
                PdfPTable summaryTable = new PdfPTable(2) { WidthPercentage = 50, HorizontalAlignment = Element.ALIGN_RIGHT };
                summaryTable.DefaultCell.Border = PdfPCell.NO_BORDER;
                summaryTable.AddCell(new Phrase("Total Paid Amount:", headingStyle));
                summaryTable.AddCell(new Phrase("₹" + totalPaidAmount.ToString("N2"), amountStyle));
                summaryTable.AddCell(new Phrase("Amount in Words:", headingStyle));
                summaryTable.AddCell(new Phrase(amountInWords + " only", normalStyle));
                doc.Add(summaryTable);

                doc.Add(new Paragraph("\n"));
                doc.Add(new Paragraph($"This Report is Generated Automatically by System \n {DateTime.Now.ToString("dd-MMM-yyyy hh:mm tt")}", FontFactory.GetFont("Helvetica-Oblique", 8)) { Alignment = Element.ALIGN_RIGHT });

                // Footer

                doc.Add(new Paragraph("Regards\nFor " + first["CompanyName"]?.ToString(), normalStyle));
                doc.Add(new Paragraph("\n\n<Authorised Signatory>", normalStyle));
            }
        }
        catch (Exception)
        {
            // Any iTextSharp or file error reaches the caller only as an empty string.
            return ""; // Failed to generate
        }

        // VirtualPathUtility.ToAbsolute turns the ~/ path into one rooted at the application, e.g.
        // /App/PDF/PDF_{db}/EMIReceipt_{loanId}_{db}_{timestamp}.pdf, which the browser can open
        // directly.
        return VirtualPathUtility.ToAbsolute(relativeFile);
    }


    /// <summary>
    /// Builds a one-page closure letter addressed to the loan's employee and returns its
    /// site-absolute URL, or an empty string when no row matches. Unlike the receipt, failures here
    /// are not caught locally; FinalCloseLoan turns them into an "Error: ..." result.
    /// </summary>
    public static string GenerateLoanClosureLetter(int loanId)
    {
        string connString = HttpContext.Current.Session["con"].ToString();
        if (string.IsNullOrEmpty(connString))
            throw new Exception("Session connection string is missing.");

        // Extract DB name
        var builder = new SqlConnectionStringBuilder(connString);
        string dbName = builder.InitialCatalog;

        // Folder setup
        string folderName = $"PDF_{dbName}";
        string folderPath = $"~/PDF/{folderName}";
        string fullFolderPath = HttpContext.Current.Server.MapPath(folderPath);
        if (!Directory.Exists(fullFolderPath))
            Directory.CreateDirectory(fullFolderPath);

        // File name
        string fileName = $"LoanClosure_{loanId}_{dbName}_{DateTime.Now:yyyyMMddHHmmss}.pdf";
        string fullPath = Path.Combine(fullFolderPath, fileName);
        string relativeFile = $"{folderPath}/{fileName}";

        // Fetch Loan + Employee Details
        string query = @"
        SELECT 
            emp.EmpName, emp.EmpCode, desg.Desig_Name,
            loan.LoanId, loan.TotalAmount, loan.on_Date,
            comp.CompanyName,comp.Address
            FROM Mst_Loan loan
            INNER JOIN Mst_Employee emp ON emp.EmpId = loan.EmpId
            LEFT JOIN Mst_Designation desg ON emp.DesigId = desg.DesigId
            LEFT JOIN Mst_Company comp ON emp.CompanyId = comp.CompanyId
            WHERE loan.LoanId = @LoanId";

        DataTable dt = new DataTable();
        using (SqlConnection conn = new SqlConnection((HttpContext.Current.Session["con"].ToString())))
        using (SqlCommand cmd = new SqlCommand(query, conn))
        {
            cmd.Parameters.AddWithValue("@LoanId", loanId);
            using (SqlDataAdapter adapter = new SqlDataAdapter(cmd))
            {
                adapter.Fill(dt);
            }
        }

        if (dt.Rows.Count == 0) return "";

        DataRow loanRow = dt.Rows[0];
        string empName = loanRow["EmpName"].ToString();
        string empCode = loanRow["EmpCode"].ToString();
        string designation = loanRow["Desig_Name"].ToString();
        string companyName = loanRow["CompanyName"].ToString();
        string companyAddress = loanRow["Address"].ToString();
        string loanIdNo = loanRow["LoanId"].ToString();
        decimal loanAmount = Convert.ToDecimal(loanRow["TotalAmount"]);
        // on_Date on MSt_Loan is the GETDATE() value written by the stored procedure's insert, so
        // the letter names the month the loan was entered, not StartFrom.
        DateTime approvalDate = Convert.ToDateTime(loanRow["on_Date"]);
        string approvalMonthYear = approvalDate.ToString("MMMM yyyy"); // e.g. May 2025
        string approvalDateStr = approvalDate.ToString("dd/MM/yyyy");  // e.g. 16/07/2025

        // Convert number to words
        string amountInWords = NumberToWords((long)loanAmount);

        // Create PDF
        using (FileStream stream = new FileStream(fullPath, FileMode.Create))
        {
            // The Document is not in a using block; doc.Close at the end finishes the PDF before
            // the stream's using releases the file.
            Document doc = new Document(PageSize.A4, 40, 40, 60, 60);
            PdfWriter.GetInstance(doc, stream);
            doc.Open();

            var titleFont = FontFactory.GetFont("Helvetica-Bold", 16, BaseColor.Orange);
            var normalFont = FontFactory.GetFont("Helvetica", 11);
            var boldFont = FontFactory.GetFont("Helvetica-Bold", 11);

            // Title
            doc.Add(new Paragraph("LOAN CLOSURE LETTER", titleFont) { Alignment = Element.ALIGN_CENTER });
            doc.Add(new Paragraph("\n"));
            doc.Add(new Paragraph(companyName, normalFont));
            doc.Add(new Paragraph(companyAddress, normalFont));
            // The letter date is the server's current date in dd/MM/yyyy, while approvalDateStr in
            // the subject is the loan's on_Date.
            doc.Add(new Paragraph(DateTime.Now.ToString("dd/MM/yyyy")) { Alignment = Element.ALIGN_RIGHT });
            doc.Add(new Paragraph("\n"));

            doc.Add(new Paragraph("To", normalFont));
            doc.Add(new Paragraph(empName, boldFont));
            doc.Add(new Paragraph(empCode, normalFont));
            doc.Add(new Paragraph(designation, normalFont));
            doc.Add(new Paragraph("\n"));

            // Subject line
            Paragraph subject = new Paragraph($"Sub. – Loan closure intimation (Your Loan {loanIdNo} {approvalDateStr})", boldFont);
            subject.SpacingAfter = 10f; // 🟢 Extra white space after the subject line
            doc.Add(subject);
            // Greets by the first space-separated word of the name; a name with no spaces is used
            // whole.
            doc.Add(new Paragraph($"Dear {empName.Split(' ')[0]},\n", normalFont));

            // Loan Summary
            doc.Add(new Paragraph($"We refer to the above Loan {loanIdNo} of Rs {loanAmount:N2} ({amountInWords} only), advanced to you in {approvalMonthYear}.\n", normalFont));

            // Closure info
            doc.Add(new Paragraph($"We are pleased to inform you that the last instalment due towards this loan was successfully recovered, and, in effect, your Loan {loanIdNo} stands closed.\n", normalFont));

            // Ask for confirmation
            doc.Add(new Paragraph("Please confirm receipt of the same.\n", normalFont));

            // Footer
            doc.Add(new Paragraph("\nRegards\nFor " + companyName, normalFont));
            doc.Add(new Paragraph("\n\n<Authorised Signatory>", normalFont));

            doc.Close();
        }

        return VirtualPathUtility.ToAbsolute(relativeFile);
    }

    /// <summary>
    /// Spells a whole number in Indian grouping (Hundred, Thousand, Lakh, Crore). It splits the
    /// number into a three-digit units group and two-digit thousand, lakh and crore groups, then
    /// words each from the highest non-zero one down. Example: 1,234,567 gives Twelve Lakh Thirty
    /// Four Thousand Five Hundred and Sixty Seven.
    /// </summary>
    private string NUmtoWord(int amt)
    {
        int amount = amt;
        if (amount == 0)
        {
            return ("Zero");
        }
        else
        {
            // num[0] holds the last three digits, num[1] thousands, num[2] lakhs and num[3]
            // crores.
            int[] num = new int[4];
            int first = 0;
            int u, h, t;
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            if (amount < 0)
            {
                sb.Append("Minus ");
                amount = -amount;
            }
            string[] words0 = { "", "One ", "Two ", "Three ", "Four ", "Five ", "Six ", "Seven ", "Eight ", "Nine " };
            string[] words1 = { "Ten ", "Eleven ", "Twelve ", "Thirteen ", "Fourteen ", "Fifteen ", "Sixteen ", "Seventeen ", "Eighteen ", "Nineteen " };
            string[] words2 = { "Twenty ", "Thirty ", "Forty ", "Fifty ", "Sixty ", "Seventy ", "Eighty ", "Ninety " };
            string[] words3 = { "Thousand ", "Lakh ", "Crore " };
            num[0] = amount % 1000; // units
            num[1] = amount / 1000; // thousands
            num[2] = amount / 100000; // lakhs
            // Removing the lakh part leaves two thousand digits. For 1,234,567, num[1] is 1234
            // before and 34 after, num[2] becomes 12 and num[3] is 0.
            num[1] = num[1] - 100 * num[2]; // thousands
            num[3] = amount / 10000000; // crores
            num[2] = num[2] - 100 * num[3]; // lakhs
            // Finds the highest non-zero group so the wording loop starts there; if only the units
            // group is non-zero, first stays 0.
            for (int i = 3; i > 0; i--)
            {
                if (num[i] != 0)
                {
                    first = i;
                    break;
                }
            }
            for (int i = first; i >= 0; i--)
            {
                // Empty groups add nothing, not even their scale word, so 1,000,005 reads Ten Lakh
                // and Five.
                if (num[i] == 0) continue;
                u = num[i] % 10; // ones
                t = num[i] / 10;
                h = num[i] / 100; // hundreds
                t = t - 10 * h; // tens
                if (h > 0) sb.Append(words0[h] + "Hundred ");
                if (u > 0 || t > 0)
                {
                    // "and" goes after a hundred, or before the final units group even when no
                    // hundred precedes it, as in Ten Lakh and Five.
                    if (h > 0 || i == 0) sb.Append("and ");
                    // t picks the word list: 0 uses the plain ones words, 1 the teens indexed by
                    // the units digit (17 gives words1[7], Seventeen), and 2 to 9 a tens word at t
                    // - 2 followed by the ones word.
                    if (t == 0)
                        sb.Append(words0[u]);
                    else if (t == 1)
                        sb.Append(words1[u]);
                    else
                        sb.Append(words2[t - 2] + words0[u]);
                }
                if (i != 0) sb.Append(words3[i - 1]);
            }
            return sb.ToString().TrimEnd();
        }
    }

    /// <summary>
    /// Spells a rupee amount: the whole part through ConvertWholeNumberToWords plus "Rupees", and,
    /// when the rounded fractional part is non-zero, "and ... Paise". Example: 1234.56 gives One
    /// Thousand Two Hundred and Thirty-Four Rupees and Fifty-Six Paise.
    /// </summary>
    private static string NumberToWords(decimal number)
    {
        if (number == 0)
            return "Zero";

        if (number < 0)
            return "Minus " + NumberToWords(Math.Abs(number));

        string words = "";

        int rupees = (int)Math.Floor(number);
        // Math.Round uses banker's rounding by default, so a fraction exactly halfway between two
        // paise goes to the even one: 0.565 × 100 = 56.5 rounds to 56.
        int paise = (int)Math.Round((number - rupees) * 100);

        // Convert rupees
        words = ConvertWholeNumberToWords(rupees) + " Rupees";

        // Add paise only if greater than 0
        if (paise > 0)
        {
            words += " and " + ConvertWholeNumberToWords(paise) + " Paise";
        }

        return words;
    }

    /// <summary>
    /// Peels off crores, lakhs, thousands and hundreds, wording each count with a recursive call,
    /// then appends the last two digits from the 0–19 table or as tens-hyphen-units. Counts above
    /// 99 recurse further, so 1,500,000,000 becomes One Hundred and Fifty Crore.
    /// </summary>
    private static string ConvertWholeNumberToWords(int number)
    {
        if (number == 0)
            return "Zero";

        string words = "";

        if ((number / 10000000) > 0) // Crore
        {
            words += ConvertWholeNumberToWords(number / 10000000) + " Crore ";
            number %= 10000000;
        }
        if ((number / 100000) > 0) // Lakh
        {
            words += ConvertWholeNumberToWords(number / 100000) + " Lakh ";
            number %= 100000;
        }
        if ((number / 1000) > 0) // Thousand
        {
            words += ConvertWholeNumberToWords(number / 1000) + " Thousand ";
            number %= 1000;
        }
        if ((number / 100) > 0) // Hundred
        {
            words += ConvertWholeNumberToWords(number / 100) + " Hundred ";
            number %= 100;
        }
        if (number > 0)
        {
            // "and" is inserted only when a larger unit was written, so 34 alone is Thirty-Four
            // but 234 is Two Hundred and Thirty-Four.
            if (words != "")
                words += "and ";

            var unitsMap = new[] { "Zero", "One", "Two", "Three", "Four", "Five", "Six", "Seven", "Eight", "Nine", "Ten",
                               "Eleven", "Twelve", "Thirteen", "Fourteen", "Fifteen", "Sixteen", "Seventeen", "Eighteen", "Nineteen" };
            var tensMap = new[] { "Zero", "Ten", "Twenty", "Thirty", "Forty", "Fifty", "Sixty", "Seventy", "Eighty", "Ninety" };

            if (number < 20)
                words += unitsMap[number];
            else
            {
                words += tensMap[number / 10];
                if ((number % 10) > 0)
                    words += "-" + unitsMap[number % 10];
            }
        }

        // Trim removes the trailing space a unit word leaves when nothing follows, e.g. 2000 gives
        // Two Thousand.
        return words.Trim();
    }


    /// <summary>
    /// Fills ddlEmployee with active employees sorted by name; each item shows Name/EmpId and posts
    /// back the EmpId. Called on first load and again each time the add form opens.
    /// </summary>
    private void LoadEmployees()
    {
        string query = "SELECT EmpId, EmpName, EmpCode FROM MSt_Employee where active=1 ORDER BY EmpName";

        using (SqlConnection conn = new SqlConnection(HttpContext.Current.Session["con"].ToString()))
        using (SqlDataAdapter da = new SqlDataAdapter(query, conn))
        {
            DataTable dt = new DataTable();
            da.Fill(dt);

            // Add a new column for display in the dropdown
            dt.Columns.Add("EmpDisplay", typeof(string));
            foreach (DataRow row in dt.Rows)
            {
                row["EmpDisplay"] = row["EmpName"] + "/" + row["EmpId"];
            }

            ddlEmployee.DataSource = dt;
            ddlEmployee.DataTextField = "EmpDisplay";
            ddlEmployee.DataValueField = "EmpId";
            ddlEmployee.DataBind();
        }
    }

    /// <summary>
    /// Returns the employee's name for an id. It returns an empty string when the id is null or
    /// DBNull, when no row matches (ExecuteScalar gives null) or when the name is NULL (DBNull's
    /// ToString is empty).
    /// </summary>
    public string GetEmployeeName(object empId)
    {
        if (empId == null || empId == DBNull.Value)
            return string.Empty;

        string query = "SELECT EmpName FROM MSt_Employee WHERE EmpId = @EmpId";

        using (SqlConnection conn = new SqlConnection(HttpContext.Current.Session["con"].ToString()))
        using (SqlCommand cmd = new SqlCommand(query, conn))
        {
            cmd.Parameters.AddWithValue("@EmpId", empId);
            conn.Open();
            object result = cmd.ExecuteScalar();

            return result != null ? result.ToString() : string.Empty;
        }
    }

    /// <summary>
    /// Binds gvLoans with loans whose Active equals the given status (1 live, 2 closed) and updates
    /// the count labels. It then closes, on the same open connection, any listed loan that has no
    /// unpaid instalment. Those updates run after DataBind, so a loan closed here still appears in
    /// this list until the next bind.
    /// </summary>
    private void BindLoanGrid(int activeStatus)
    {
        // Creates Loan_With_Transactions when missing, so it exists before btnSave_Click calls it;
        // the check runs on every bind.
        EnsureStoredProcedure();  // Ensure procedure exists

        // The inner join on MSt_Employee leaves out loans whose employee row is missing.
        // EmpDisplay is built in SQL in the same Name/Id form as the dropdown.
        string query = @"
        SELECT 
            l.LoanId, l.Loan_Name, l.Loan_Type, l.EmpId, l.Term, l.Amount, l.IntRate, 
            l.StartFrom, l.TotalAmount,
            e.EmpName + '/' + CAST(e.EmpId AS VARCHAR(10)) AS EmpDisplay
            FROM MSt_Loan l
            INNER JOIN MSt_Employee e ON e.EmpId = l.EmpId
            WHERE l.Active = @ActiveStatus
            ORDER BY l.LoanId DESC";

        try
        {
            using (SqlConnection conn = new SqlConnection(HttpContext.Current.Session["con"].ToString()))
            using (SqlCommand cmd = new SqlCommand(query, conn))
            {
                cmd.Parameters.AddWithValue("@ActiveStatus", activeStatus);
                conn.Open();
                SqlDataAdapter da = new SqlDataAdapter(cmd);
                DataTable dt = new DataTable();
                da.Fill(dt);

                gvLoans.DataSource = dt;
                gvLoans.DataBind();

                lblNoData.Text = dt.Rows.Count == 0 ? "No Record Found." : "";
                lblTotalRecords.Text = "Total Records: " + dt.Rows.Count;

                // 🔥 **After binding data, verify closure status for each loan**
                foreach (DataRow row in dt.Rows)
                {
                    // The closure sweep reuses the connection the adapter used. It is still open
                    // because conn.Open was called explicitly, and Fill leaves an already open
                    // connection open.
                    int loanId = Convert.ToInt32(row["LoanId"]);

                    // If all EMIs are paid, mark it as closed (Active = 2)
                    string closureCheckQuery = @"
                        SELECT COUNT(*) 
                        FROM Loan_Transaction 
                        WHERE LoanId = @LoanId AND ISPaid = 0";

                    using (SqlCommand closureCmd = new SqlCommand(closureCheckQuery, conn))
                    {
                        closureCmd.Parameters.Add("@LoanId", System.Data.SqlDbType.Int).Value = loanId;
                        int remainingEmis = (int)closureCmd.ExecuteScalar();

                        // A loan with no Loan_Transaction rows also counts zero here and is moved
                        // to Active = 2.
                        if (remainingEmis == 0)
                        {
                            // Automatically move loan to "Closed" category
                            string updateLoanQuery = @"
                                UPDATE Mst_Loan
                                SET Active = 2
                                WHERE LoanId = @LoanId";

                            using (SqlCommand updateCmd = new SqlCommand(updateLoanQuery, conn))
                            {
                                updateCmd.Parameters.Add("@LoanId", System.Data.SqlDbType.Int).Value = loanId;
                                updateCmd.ExecuteNonQuery();
                            }
                        }

                    }
                }
            }
        }
        catch (Exception ex)
        {
            // Only this exact message, raised when MSt_Loan has no Active column, reruns the
            // schema setup from Page_Load. Any other exception is dropped with no message, and
            // nothing is rebound after the repair in this request.
            if (ex.Message.ToString() == "Invalid column name 'Active'.")
            {
                try
                {
                    Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), @"CREATE TABLE [dbo].[Loan_Transaction](
	                [TranId] [int] IDENTITY(1,1) NOT NULL,
	                [Empid] [int] NULL,
	                [on_Date] [datetime] NULL,
	                [AMount] [decimal](10, 2) NULL,
	                [LoanId] [int] NULL,
	                [ISpaid] [int] NULL CONSTRAINT [DF_Loan_Transaction_ISpaid]  DEFAULT ((0)),
                    [Ded_Date] [datetime] NULL,
                    [Rmrk] [nvarchar](200) NULL
                ) ON [PRIMARY]");
                }
                catch (Exception ex1)
                { }

                try
                {
                    Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), @" Alter table MSt_Loan Add Active int ,ApprovedStatus int, Approvedby int ");
                }
                catch (Exception ex1)
                { }
                try
                {
                    Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), @"alter table  Loan_Transaction Add  [Ded_Date] [datetime] NULL,[Rmrk] [nvarchar](200) NULL ");
                }
                catch (Exception ex1)
                { }
            }
        }
    }

    /// <summary>
    /// Value 2 is the closed list, where adding is hidden. Any other value shows the Add button and
    /// is passed through as the Active filter.
    /// </summary>
    protected void ddlLoanStatus_SelectedIndexChanged(object sender, EventArgs e)
    {
        int selectedValue = int.Parse(ddlLoanStatus.SelectedValue);

        if (selectedValue == 2) // Closed
        {
            Btnadd.Visible = false;
        }
        else // Live
        {
            Btnadd.Visible = true;
        }

        BindLoanGrid(selectedValue);
    }

    /// <summary>
    /// Switches to the empty form. LoadEmployees rebinds the dropdown after ClearFormFields, so the
    /// list reflects the current active employees.
    /// </summary>
    protected void Btnadd_Click(object sender, EventArgs e)
    {
        ClearFormFields();
        loanList.Visible = false;
        loanForm.Visible = true;
        lblLoanFormTitle.Text = "Add New Loan";
        LoadEmployees();
        ddlEmployee.Enabled = true;        // Re-enable for add

        btnSave.InnerHtml = "<i class='bi bi-save'></i> Save";
    }

    /// <summary>
    /// Saves the form as a new loan (hidden id empty or 0) or as an update of that id. The steps
    /// run in order: fix column precision, parse inputs, refuse an update if an instalment is paid
    /// or the type changed, refuse a second live loan for the employee, and only then let the
    /// procedure write the loan and rebuild its schedule. Parsing errors land in the catch and show
    /// as an alert.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        if (!Page.IsValid)
            return;

        try
        {
            int loanId = 0;
            // A non-numeric hidden value leaves loanId at 0, and the save is treated as an insert.
            if (!string.IsNullOrEmpty(hdnLoanId.Value))
                int.TryParse(hdnLoanId.Value, out loanId);

            // Alters Amount, IntRate and TotalAmount to their expected precision before any value
            // is written.
            EnsureLoanDecimalColumns();

            string loanName = txtLoanName.Text.Trim();
            int empId = Convert.ToInt32(ddlEmployee.SelectedValue);
            string loanType = ddlLoanType.SelectedValue;
            decimal amount = Convert.ToDecimal(txtAmount.Text);
            decimal intRate = Convert.ToDecimal(txtIntRate.Text);
            int term = Convert.ToInt32(txtTerm.Text);
            // An advance is a single interest-free deduction, whatever the rate and term boxes
            // hold.
            if (loanType == "Advance")
            {
                intRate = 0;
                term = 1;
            }
            // Correct simple interest formula:
            decimal monthlyRate = intRate / 100;

            // Total repayable as simple interest with IntRate taken per month: amount × (1 +
            // rate/100 × term); dividing by term and multiplying back changes nothing apart from
            // decimal rounding. Example: 12,000 at 1 for 12 months gives 12,000 × 1.12 = 13,440.
            decimal totalAmount = amount * (1 + (monthlyRate * term)) / term * term;

            // The total box shows a whole number, and Convert.ToInt64 rounds halves to even, so
            // 13,440.50 shows 13440; the unrounded totalAmount is what the procedure receives.
            txtTotalAmount.Text = Convert.ToInt64(totalAmount).ToString();

            string actionType = loanId == 0 ? "Insert" : "Update";

            using (SqlConnection conn = new SqlConnection(HttpContext.Current.Session["con"].ToString()))
            {
                conn.Open();

                if (actionType == "Update")
                {
                    // 🔒 Check if EMI has been paid — if so, restrict Update
                    string checkPaidQuery = "SELECT COUNT(*) FROM Loan_Transaction WHERE LoanId = @LoanId AND ISPaid = 1";
                    // The procedure's update deletes and regenerates every instalment, so an
                    // update is refused once any instalment is paid.
                    using (SqlCommand checkCmd = new SqlCommand(checkPaidQuery, conn))
                    {
                        checkCmd.Parameters.AddWithValue("@LoanId", loanId);
                        int paidCount = (int)checkCmd.ExecuteScalar();

                        if (paidCount > 0)
                        {
                            ScriptManager.RegisterStartupScript(this, this.GetType(), "showalert",
                                "alert('Loan cannot be updated as one or more EMIs are already paid.');", true);
                            return;
                        }
                    }

                    // 🔒 Check if Loan_Type has changed — restrict Update if so
                    string checkTypeQuery = "SELECT Loan_Type FROM MSt_Loan WHERE LoanId = @LoanId";
                    // The stored type is compared with the chosen one case-insensitively; any
                    // difference refuses the update.
                    using (SqlCommand typeCmd = new SqlCommand(checkTypeQuery, conn))
                    {
                        typeCmd.Parameters.AddWithValue("@LoanId", loanId);
                        string existingLoanType = Convert.ToString(typeCmd.ExecuteScalar());

                        if (!string.Equals(existingLoanType, loanType, StringComparison.OrdinalIgnoreCase))
                        {
                            ScriptManager.RegisterStartupScript(this, this.GetType(), "showalert",
                                "alert('Loan Type cannot be changed after creation.');", true);
                            return;
                        }
                    }
                }

                // ✅ Check only one ACTIVE loan/advance per employee
                if (HasActiveLoan(empId, loanType, loanId))
                {
                    // HasActiveLoan counts any live loan of this employee other than the one being
                    // edited, so the check blocks a second loan of either type.
                    string msg = $"This employee already has an active {loanType}.";
                    ScriptManager.RegisterStartupScript(this, this.GetType(), "showalert",
                        $"alert('{msg}');", true);
                    return;
                }

                // Proceed to save due to Update process
                using (SqlCommand cmd = new SqlCommand("Loan_With_Transactions", conn))
                {
                    // The procedure inserts or updates MSt_Loan, writes one Loan_Transaction row
                    // per month of the term and sets Active from the unpaid count; its text is in
                    // EnsureStoredProcedure.
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("@ActionType", actionType);
                    cmd.Parameters.AddWithValue("@LoanId", loanId);
                    cmd.Parameters.AddWithValue("@Loan_Name", loanName);
                    cmd.Parameters.AddWithValue("@Loan_Type", loanType);
                    cmd.Parameters.AddWithValue("@EmpId", empId);
                    cmd.Parameters.AddWithValue("@Amount", amount);
                    cmd.Parameters.AddWithValue("@Term", term);
                    cmd.Parameters.AddWithValue("@IntRate", intRate);
                    // StartFrom must be in dd/MM/yyyy; any other format throws FormatException,
                    // which the catch below shows as an alert.
                    DateTime startFrom = DateTime.ParseExact(txtStartFrom.Text, "dd/MM/yyyy", null);
                    cmd.Parameters.AddWithValue("@StartFrom", startFrom);
                    cmd.Parameters.AddWithValue("@TotalAmount", totalAmount);

                    // ✅ Add output parameter
                    SqlParameter outputParam = new SqlParameter("@NewLoanId", SqlDbType.Int)
                    {
                        Direction = ParameterDirection.Output
                    };
                    cmd.Parameters.Add(outputParam);

                    cmd.ExecuteNonQuery();

                    // ✅ Success popup + redirect
                    string alertMessage = actionType == "Insert" ? "Loan added successfully!" : "Loan updated successfully!";

                    // The startup script alerts and then reloads LoanNew.aspx on the client, so
                    // the list the user ends up on comes from that new request.
                    ScriptManager.RegisterStartupScript(
                        this,
                        this.GetType(),
                        "redirectAfterAlert",
                        $"alert('{alertMessage}'); window.location='LoanNew.aspx';",
                        true
                    );
                }
            }

            // On the server the view is also reset to the list and rebound with live loans for
            // this response.
            btnCancel_Click(sender, e);
            BindLoanGrid(1); // Refresh grid to show "Live Loans"
        }
        catch (Exception ex)
        {
            ScriptManager.RegisterClientScriptBlock(this, GetType(), "alert", "alert('Message: " + ex.Message + "');", true);
        }
    }

    /// <summary>
    /// Advance fixes rate 0 and term 1 and locks both boxes, while switching back to a loan type
    /// clears and unlocks them. btnSave_Click enforces the same advance values on the server.
    /// </summary>
    protected void ddlLoanType_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (ddlLoanType.SelectedValue == "Advance")
        {
            txtIntRate.Enabled = false;
            txtTerm.Enabled = false;
            txtIntRate.Text = "0";
            txtTerm.Text = "1";
        }
        else
        {
            txtIntRate.Enabled = true;
            txtTerm.Enabled = true;
            txtIntRate.Text = "";
            txtTerm.Text = "";
        }
    }

    /// <summary>
    /// Counts the employee's loans with Active = 1 of any type, leaving out the loan being edited
    /// when loanId is positive so an update does not conflict with itself. Example: an employee
    /// with live loan #5 can save changes to #5 but cannot add a new loan.
    /// </summary>
    private bool HasActiveLoan(int empId, string loanType, int loanId)
    {
        string query = @"SELECT COUNT(*) 
                     FROM Mst_Loan 
                     WHERE EmpId = @EmpId 
                       AND Active = 1 ";

        if (loanId > 0)
        {
            query += " AND LoanId <> @LoanId";
        }

        using (SqlConnection conn = new SqlConnection(HttpContext.Current.Session["con"].ToString()))
        using (SqlCommand cmd = new SqlCommand(query, conn))
        {
            cmd.Parameters.AddWithValue("@EmpId", empId);

            if (loanId > 0)
            {
                cmd.Parameters.AddWithValue("@LoanId", loanId);
            }

            conn.Open();
            int count = (int)cmd.ExecuteScalar();
            return count > 0;
        }
    }

    /// <summary>
    /// Returns to the list without rebinding; the form fields keep their values until
    /// ClearFormFields runs on the next add.
    /// </summary>
    protected void btnCancel_Click(object sender, EventArgs e)
    {
        loanList.Visible = true;
        loanForm.Visible = false;
        btnSave.InnerHtml = "<i class='bi bi-save'></i> Save";
    }

    /// <summary>
    /// Resets the form for an add. The hidden id must be empty so btnSave_Click treats the next
    /// save as an insert, and rate 0 with term 1 match the advance defaults.
    /// </summary>
    private void ClearFormFields()
    {
        hdnLoanId.Value = "";  // Clear hidden LoanId
        txtLoanName.Text = "";
        ddlEmployee.SelectedIndex = 0;
        ddlLoanType.SelectedIndex = 0;
        txtAmount.Text = "";
        txtIntRate.Text = "0";
        txtTerm.Text = "1";
        txtStartFrom.Text = "";
        txtTotalAmount.Text = "";
    }

    /// <summary>
    /// Grid buttons pass the LoanId as CommandArgument. EditLoan fills and shows the form with an
    /// Update caption, ShowEMI builds the instalment modal, and ViewEmiReceipt builds the receipt
    /// and opens it in a new tab when one was produced.
    /// </summary>
    protected void gvLoans_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName == "EditLoan")
        {
            int loanId = Convert.ToInt32(e.CommandArgument);
            LoadLoanForEdit(loanId);
            loanForm.Visible = true;
            loanList.Visible = false;
            btnSave.InnerHtml = "<i class='bi bi-pencil-square'></i> Update";
        }
        else if (e.CommandName == "ShowEMI")
        {
            int loanId = Convert.ToInt32(e.CommandArgument);
            ShowEMIPopup(loanId);
        }
        else if (e.CommandName == "ViewEmiReceipt")
        {
            int loanId = Convert.ToInt32(e.CommandArgument);
            string pdfUrl = GenerateEmiReceiptPdf(loanId);

            if (!string.IsNullOrEmpty(pdfUrl))
            {
                string script = $"<script>window.open('{pdfUrl}', '_blank');</script>";
                // This ClientScript overload adds no script tags of its own, which is why the
                // script string carries them.
                ClientScript.RegisterStartupScript(this.GetType(), "OpenPDF", script);
            }
        }
    }

    /// <summary>
    /// Builds the HTML for the instalment modal: employee header, one row per instalment with a
    /// checkbox on unpaid ones, a hidden remark box and one action button. It registers a startup
    /// script that puts the HTML into the element emiResult, stores the loan id on #emiModal,
    /// defines the client functions and shows the modal.
    /// </summary>
    private void ShowEMIPopup(int loanId)
    {
        StringBuilder sb = new StringBuilder();

        // Step 1️⃣ — Get employee details and EMI info
        string query = @"
        SELECT 
            emp.EmpCode, emp.EmpName, dept.Dept_Name, desg.Desig_Name,
            lt.on_Date, lt.Amount, lt.ISPaid
        FROM Mst_Loan AS loan
        INNER JOIN Mst_Employee AS emp ON emp.EmpId = loan.EmpId
        LEFT JOIN Mst_Department AS dept ON emp.DeptId = dept.DeptId
        LEFT JOIN Mst_Designation AS desg ON emp.DesigId = desg.DesigId
        INNER JOIN Loan_Transaction AS lt ON loan.LoanId = lt.LoanId
        WHERE loan.LoanId = @LoanId
        ORDER BY lt.on_Date";

        using (SqlConnection conn = new SqlConnection(HttpContext.Current.Session["con"].ToString()))
        using (SqlCommand cmd = new SqlCommand(query, conn))
        {
            cmd.Parameters.AddWithValue("@LoanId", loanId);
            conn.Open();

            // The reader is closed by hand further down, because the second command runs on the
            // same connection, which cannot run another command while a reader is open unless
            // multiple active result sets are enabled.
            SqlDataReader reader = cmd.ExecuteReader();

            // Capture header info once
            string empCode = "", empName = "", deptName = "", desigName = "";
            bool headerFilled = false;

            // Start rendering the EMI table
            sb.Append("<div class='table-responsive' style='max-height: 250px; overflow-y: auto;'>");
            sb.Append("<table class='table table-bordered table-hover'>");
            sb.Append("<thead class='bg-warning'><tr>");
            sb.Append("<th width='50'><input type='checkbox' id='selectAllEmis' onclick='toggleAllEMIs(this)'/></th>");
            sb.Append("<th>DATE</th><th>AMOUNT</th><th>STATUS</th>");
            sb.Append("</tr></thead><tbody>");

            // Step 2️⃣ — Loop EMI rows
            while (reader.Read())
            {
                // Employee fields are taken from the first row only, since every row repeats them.
                if (!headerFilled)
                {
                    empCode = Convert.ToString(reader["EmpCode"]);
                    empName = Convert.ToString(reader["EmpName"]);
                    deptName = Convert.ToString(reader["Dept_Name"]);
                    desigName = Convert.ToString(reader["Desig_Name"]);
                    headerFilled = true;
                }

                // rowDate is the yyyy-MM-dd value sent back to MarkEmiAsPaid as emiDate;
                // displayDate is only shown.
                string rowDate = Convert.ToDateTime(reader["on_Date"]).ToString("yyyy-MM-dd");
                string displayDate = Convert.ToDateTime(reader["on_Date"]).ToString("dd-MMM-yyyy");
                string amount = Convert.ToDecimal(reader["Amount"]).ToString("N2");
                bool isPaid = Convert.ToBoolean(reader["ISPaid"]);
                string status = isPaid ? "<span class='badge bg-success'>Paid</span>" : "<span class='badge bg-danger'>Pending</span>";
                // Paid instalments get an empty cell instead of a checkbox, so they cannot be
                // selected again.
                string checkbox = isPaid ? "<td></td>" :
                    $"<td><input type='checkbox' class='emi-checkbox' data-emidate='{rowDate}'></td>";

                sb.Append($@"<tr>{checkbox}<td>{displayDate}</td><td class='text-end'>₹{amount}</td><td>{status}</td></tr>");
            }

            sb.Append("</tbody></table></div>");

            // ✅ Step 3 — Insert Header Info ABOVE the EMI Table
            if (headerFilled)
            {
                // Inserted at position 0 after the loop because the header values are known only
                // once a row has been read; with no instalment rows the header is left out. Values
                // are HTML-encoded before they go into the markup.
                sb.Insert(0, $@"
                <div style='display: grid; grid-template-columns: repeat(2, 1fr); gap: 8px; margin-bottom: 12px; font-size: 13px;'>
                    <div><strong>Emp Code:</strong> {HttpUtility.HtmlEncode(empCode)}</div>
                    <div><strong>Emp Name:</strong> {HttpUtility.HtmlEncode(empName)}</div>
                    <div><strong>Emp Department:</strong> {HttpUtility.HtmlEncode(deptName)}</div>
                    <div><strong>Emp Designation:</strong> {HttpUtility.HtmlEncode(desigName)}</div>
                </div>");
            }

            reader.Close();

            // Step 4 — Check if ALL EMIs are paid → enable Final Closure
            DataTable dtStatus = new DataTable();
            // A separate query over the same loan decides which button is shown.
            using (SqlCommand checkCmd = new SqlCommand("SELECT ISPaid FROM Loan_Transaction WHERE LoanId = @LoanId", conn))
            {
                checkCmd.Parameters.AddWithValue("@LoanId", loanId);
                using (SqlDataAdapter da = new SqlDataAdapter(checkCmd))
                {
                    da.Fill(dtStatus);
                }
            }

            // All returns true on an empty table, so a loan with no instalment rows also gets the
            // closure-letter button. Example: ISPaid values 1, 1, 0 give false, which shows Mark
            // Selected as Paid.
            bool allPaid = dtStatus.AsEnumerable().All(row => Convert.ToInt32(row["ISPaid"]) == 1);

            // Add Remark box
            sb.Append(@"
            <div class='mt-3' id='remarkSection' style='display:none; margin-top:-10px !important'>
                <label><strong>Remark:</strong></label>
                <textarea id='remarkText' class='form-control' rows='2' placeholder='Enter remark (required)...' required></textarea>
            </div>");

            sb.Append("<div class='mt-2 d-flex justify-content-end gap-2'>");

            if (!allPaid)
            {
                sb.Append(@"
                <button class='btn btn-success btn-sm' onclick='submitSelectedEMIs()'>
                    <i class='bi bi-check-circle'></i> Mark Selected as Paid
                </button>");
            }
            else
            {
                sb.Append(@"
                <button class='btn btn-success btn-sm' onclick='finalCloseLoan()'>
                    <i class='bi bi-lock'></i> Generate Closer Letter
                </button>");
            }

            sb.Append("</div>");
        }

        // Client-side script for the EMI modal
        string script = $@"
        $('#emiModal').data('loanid', {loanId});

        function toggleAllEMIs(source) {{
            var isChecked = source.checked;
            $('.emi-checkbox').each(function () {{
                $(this).prop('checked', isChecked);
            }});
            // Manually trigger the change event to update the UI
            $('.emi-checkbox').trigger('change');
        }}

        $(document).on('change', '.emi-checkbox', function () {{
            const anyChecked = $('.emi-checkbox:checked').length > 0;
            const allChecked = $('.emi-checkbox').length > 0 && 
                            $('.emi-checkbox:checked').length === $('.emi-checkbox').length;
        
            $('#selectAllEmis').prop('checked', allChecked);
            $('#remarkSection').toggle(anyChecked);
        }});

        function submitSelectedEMIs() {{
            const selectedDates = $('.emi-checkbox:checked').map(function () {{
                return $(this).data('emidate');
            }}).get();

            const remark = $('#remarkText').val().trim();
            const loanId = $('#emiModal').data('loanid');

            if (selectedDates.length === 0) {{
                showToast('error', 'Please select at least one EMI.');
                return;
            }}

            if (remark === '') {{
                showToast('error', 'Remark is required for marking EMI as paid.');
                $('#remarkText').focus();
                return;
            }}

            if (!confirm(`Mark ${{selectedDates.length}} EMI(s) as paid?`)) return;

            let completed = 0;
            const total = selectedDates.length;
            const successfulDates = [];
            const failedItems = [];

            let finalized = false;
            function finalize() {{
                if (finalized || completed !== total) return;
                finalized = true;

                if (successfulDates.length > 0) {{
                    const shouldPrint = confirm(`${{successfulDates.length}} EMI(s) marked as paid. Do you want to print the receipt?`);
                    if (shouldPrint) {{
                        const url = `LoanNew.aspx?printReceipt=1&loanId=${{encodeURIComponent(loanId)}}`;
                        const win = window.open(url, '_blank');
                        if (!win) {{
                            alert('Popup was blocked. Please allow popups for this site and try again.');
                        }}
                        // Small delay so the new tab can open before reload
                        setTimeout(() => location.reload(), 500);
                        return;
                    }}
                }}

                // No successful EMIs or user chose not to print
                location.reload();
            }}

            selectedDates.forEach(function (date) {{
                $.ajax({{
                    type: 'POST',
                    url: 'LoanNew.aspx/MarkEmiAsPaid',
                    data: JSON.stringify({{ loanId: loanId, emiDate: date, remark: remark }}),
                    contentType: 'application/json; charset=utf-8',
                    dataType: 'json'
                }})
                .done(function (response) {{
                    const ok = response && (response.d === 'success' || response.d === true);
                    if (ok) {{
                        successfulDates.push(date);
                        showToast('success', `EMI for ${{date}} marked as paid`);
                    }} else {{
                        failedItems.push({{ date, msg: response ? response.d : 'Unknown response' }});
                        showToast('error', `Failed to mark ${{date}}: ${{response ? response.d : 'Unknown response'}}`);
                        console.log('Failed response:', response);
                    }}
                }})
                .fail(function (xhr) {{
                    failedItems.push({{ date, msg: xhr.statusText }});
                    showToast('error', `Error for ${{date}}: ${{xhr.statusText}}`);
                }})
                .always(function () {{
                    completed++;
                    finalize();
                }})
            }})
        }}

        function finalCloseLoan() {{
            const loanId = $('#emiModal').data('loanid');
            const shouldPrint = confirm('Do you want to print the final closure report?');
            if (!shouldPrint) {{
                showToast('info', 'Final Closure Report cancelled by user.');
                return;
            }}
            
            $.ajax({{
                type: 'POST',
                url: 'LoanNew.aspx/FinalCloseLoan',
                data: JSON.stringify({{ loanId: loanId }}),
                contentType: 'application/json; charset=utf-8',
                dataType: 'json',
                success: function (response) {{
                    const result = response.d;
                    if (result && result.toLowerCase().includes('.pdf')) {{
                        showToast('success', 'Loan marked as Final Closed. Generating letter...');
                        window.open(result, '_blank');               
                    }} else {{
                        showToast('error', 'Failed to close loan: ' + result);
                    }}
                }},
                error: function (xhr) {{
                    showToast('error', 'Error: ' + xhr.statusText);
                }},
                complete: function () {{
                    setTimeout(() => location.href = 'LoanNew.aspx?status=closure', 100);
                }}
            }});
        }}

        function showToast(type, message) {{
            $('.alert[role=""alert""]').remove();

            const alertClass = type === 'error' ? 'alert-danger'
                            : type === 'success' ? 'alert-success'
                            : 'alert-warning';

            const toast = $(`<div class='alert ${{alertClass}} alert-dismissible fade show'
                role='alert'
                style='position:fixed;top:20px;right:20px;z-index:9999;min-width:260px;max-width:400px;'>
                ${{message}}
                <button type='button' class='btn-close' data-bs-dismiss='alert' aria-label='Close'></button>
            </div>`);

            $('body').append(toast);

            setTimeout(() => {{
                toast.alert('close');
            }}, 5000);
        }}

        $(document).ready(function () {{
            new bootstrap.Modal(document.getElementById('emiModal')).show();
        }});";

        // The HTML is encoded with JavaScriptStringEncode to fit inside a double-quoted JavaScript
        // string, and the client script follows, its braces doubled because it lives in an
        // interpolated string. submitSelectedEMIs posts one MarkEmiAsPaid request per checked date
        // with the shared remark and counts completions in always(). It runs finalize once all
        // have returned, offering the printReceipt tab if any succeeded, and reloads either way.
        // finalCloseLoan opens the returned PDF and always navigates to
        // LoanNew.aspx?status=closure.
        ScriptManager.RegisterStartupScript(this, this.GetType(), "ShowEMIModal",
            $"document.getElementById('emiResult').innerHTML = \"{HttpUtility.JavaScriptStringEncode(sb.ToString())}\";{script}", true);
    }

    /// <summary>
    /// Any status other than 1 is treated as closed (2). Paging rebinds by status alone, so a
    /// date-filtered list from btnSearchDate_Click is replaced by the full list for that status.
    /// </summary>
    protected void gvLoans_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        gvLoans.PageIndex = e.NewPageIndex;
        int statusVal = (Convert.ToInt32(ddlLoanStatus.SelectedValue) == 1) ? 1 : 2;
        BindLoanGrid(statusVal);
    }

    /// <summary>
    /// Copies one MSt_Loan row into the form and stores its id in hdnLoanId, which makes the next
    /// save an update. When no row matches, the form is left as it was.
    /// </summary>
    private void LoadLoanForEdit(int loanId)
    {
        string query = "SELECT * FROM MSt_Loan WHERE LoanId = @LoanId";

        using (SqlConnection conn = new SqlConnection(HttpContext.Current.Session["con"].ToString()))
        using (SqlCommand cmd = new SqlCommand(query, conn))
        {
            cmd.Parameters.AddWithValue("@LoanId", loanId);
            conn.Open();
            SqlDataReader dr = cmd.ExecuteReader();

            if (dr.Read())
            {
                hdnLoanId.Value = loanId.ToString();
                txtLoanName.Text = dr["Loan_Name"].ToString();
                // Setting SelectedValue needs the employee in the dropdown, which holds only
                // active employees.
                ddlEmployee.SelectedValue = dr["EmpId"].ToString();
                ddlLoanType.SelectedValue = dr["Loan_Type"].ToString();
                // Amount and rate are shown in N2 with group separators, e.g. 12,000.00.
                txtAmount.Text = Convert.ToDecimal(dr["Amount"]).ToString("N2");
                txtIntRate.Text = Convert.ToDecimal(dr["IntRate"]).ToString("N2");
                txtTerm.Text = dr["Term"].ToString();
                txtStartFrom.Text = Convert.ToDateTime(dr["StartFrom"]).ToString("dd/MM/yyyy");
                decimal pamount = Convert.ToDecimal(dr["Amount"]);
                decimal pintRate = Convert.ToDecimal(dr["IntRate"]); ;
                int pterm = Convert.ToInt32(dr["Term"]);

                // The total shown here divides the interest by 12: 12,000 at 12 for 12 months
                // gives 12,000 + 12,000 × 12 / 100 × 12 / 12 = 13,440.
                decimal totalAmount = pamount + (pamount * pintRate / 100 * pterm / 12);

                txtTotalAmount.Text = Convert.ToInt64(totalAmount).ToString("0");
                lblLoanFormTitle.Text = "Edit Loan/Advance";
            }
        }
    }

    /// <summary>
    /// Both dates must parse as dd/MM/yyyy, and then the grid is rebound with loans of the selected
    /// status whose StartFrom falls in the range. The export button shows only when neither the
    /// no-records nor the invalid-date message is set.
    /// </summary>
    protected void btnSearchDate_Click(object sender, EventArgs e)
    {
        DateTime fromDate, toDate;

        bool validFrom = DateTime.TryParseExact(txtFromDate.Text.Trim(), "dd/MM/yyyy", null, System.Globalization.DateTimeStyles.None, out fromDate);
        bool validTo = DateTime.TryParseExact(txtToDate.Text.Trim(), "dd/MM/yyyy", null, System.Globalization.DateTimeStyles.None, out toDate);

        if (validFrom && validTo)
        {
            // Now fetch filtered Loan data
            DataTable dt = GetFilteredBonusData(fromDate, toDate, ddlLoanStatus.SelectedValue);

            gvLoans.DataSource = dt;
            gvLoans.DataBind();

            lblNoData.Text = dt.Rows.Count == 0 ? "No records found in selected date range." : "";

            lblTotalRecords.Text = "Total Records: " + dt.Rows.Count;
        }
        else
        {
            lblNoData.Text = "Invalid date format. Use dd/mm/yyyy.";
        }

        btnExportPdf.Visible = !(lblNoData.Text == "No records found in selected date range.") &&
                       !(lblNoData.Text == "Invalid date format. Use dd/mm/yyyy.");
    }

    /// <summary>
    /// Returns loans with the status picked in ddlLoanStatus and StartFrom between the two dates,
    /// both ends included, newest id first. The inner join on Mst_Company leaves out employees
    /// without a company row. Used by the date search and the PDF export.
    /// </summary>
    private DataTable GetFilteredBonusData(DateTime fromDate, DateTime toDate, string bonusStatus)
    {
        string query = @"SELECT 
                l.LoanId,l.Loan_Name,l.Loan_Type,l.EmpId,l.Term,l.Amount, 
                l.IntRate,l.StartFrom,l.TotalAmount,
                e.EmpName + '/' + CAST(e.EmpId AS VARCHAR(10)) AS EmpDisplay,
                c.CompanyName
                FROM MSt_Loan l
                INNER JOIN MSt_Employee e 
                    ON e.EmpId = l.EmpId
                INNER JOIN Mst_Company c
                    ON c.CompanyId = e.CompanyId
                WHERE l.Active = @ActiveStatus
                  AND l.StartFrom BETWEEN @FromDate AND @ToDate
                ORDER BY l.LoanId DESC";


        using (SqlConnection conn = new SqlConnection(HttpContext.Current.Session["con"].ToString()))
        using (SqlCommand cmd = new SqlCommand(query, conn))
        {
            cmd.Parameters.AddWithValue("@FromDate", fromDate);
            cmd.Parameters.AddWithValue("@ToDate", toDate);
            cmd.Parameters.AddWithValue("@ActiveStatus", ddlLoanStatus.SelectedValue); // 🆕 new filter

            SqlDataAdapter da = new SqlDataAdapter(cmd);

            DataTable dt = new DataTable();
            da.Fill(dt);
            if (!dt.Columns.Contains("EmpDisplay"))
            {
                dt.Columns.Add("EmpDisplay", typeof(string));
                foreach (DataRow row in dt.Rows)
                {
                    row["EmpDisplay"] = row["EmpName"] + " / " + row["EmpId"];
                }
            }


            return dt;
        }
    }

    /// <summary>
    /// Re-runs the date-range query and writes a ten-column A4 report with a grand-total row under
    /// ~/PDF/PDF_{database}, then opens it in a new tab. The dates are parsed again from the text
    /// boxes, so the report follows their current contents, not the last search.
    /// </summary>
    protected void btnExportPdf_Click(object sender, EventArgs e)
    {
        if (!DateTime.TryParseExact(txtFromDate.Text.Trim(), "dd/MM/yyyy", null, System.Globalization.DateTimeStyles.None, out var fromDate) ||
        !DateTime.TryParseExact(txtToDate.Text.Trim(), "dd/MM/yyyy", null, System.Globalization.DateTimeStyles.None, out var toDate))
        {
            lblNoData.Text = "Generate pdf : Invalid date format. Use dd/mm/yyyy.";
            return;
        }

        // Extract database name from connection string
        var builder = new SqlConnectionStringBuilder(HttpContext.Current.Session["con"].ToString());
        string dbName = builder.InitialCatalog;

        // Set up folder paths
        string folderName = $"PDF_{dbName}";
        string folderPath = $"~/PDF/{folderName}";
        string fullFolderPath = HttpContext.Current.Server.MapPath(folderPath);

        if (!Directory.Exists(fullFolderPath))
        {
            Directory.CreateDirectory(fullFolderPath);
        }

        // Generate file name
        string fileName = $"LoanReport_{dbName}_{DateTime.Now:yyyyMMddHHmmss}.pdf";
        string fullPath = Path.Combine(fullFolderPath, fileName);
        string relativeFile = $"{folderPath}/{fileName}";

        DataTable dt = GetFilteredBonusData(fromDate, toDate, ddlLoanStatus.SelectedValue);

        // Prepare output table
        DataTable dtOutput = new DataTable();
        dtOutput.Columns.Add("ID");
        dtOutput.Columns.Add("Type");
        dtOutput.Columns.Add("Loan Name");
        dtOutput.Columns.Add("Employee Name");
        dtOutput.Columns.Add("Amount");
        dtOutput.Columns.Add("Interest");
        dtOutput.Columns.Add("Term");
        dtOutput.Columns.Add("Total Amount");
        dtOutput.Columns.Add("Loan Date");
        dtOutput.Columns.Add("Company");

        // totalAmount sums the principal column and totalAdvance the Total Amount column; both
        // appear in the grand-total row.
        decimal totalAmount = 0;
        decimal totalAdvance = 0;

        foreach (DataRow d in dt.Rows)
        {
            decimal Amount = Convert.ToDecimal(d["Amount"]);
            decimal TotalAmount = Convert.ToDecimal(d["TotalAmount"]);
            {
                totalAmount += Amount;
                totalAdvance += TotalAmount;

                // Values are copied as display strings: amounts in N2, the start date in
                // dd/MM/yyyy and EmpDisplay in Name/Id form.
                dtOutput.Rows.Add(
                d["LoanId"],
                d["Loan_Type"],
                d["Loan_Name"],
                d["EmpDisplay"],
                Amount.ToString("N2"),
                d["IntRate"],
                d["Term"],
                TotalAmount.ToString("N2"),
                Convert.ToDateTime(d["StartFrom"]).ToString("dd/MM/yyyy"),
                d["CompanyName"]);
            }
        }

        // Generate PDF
        using (FileStream fs = new FileStream(fullPath, FileMode.Create, FileAccess.Write, FileShare.None))
        {
            Document doc = new Document(PageSize.A4, 20, 20, 20, 20);
            PdfWriter.GetInstance(doc, fs);
            doc.Open();

            // Title
            Font titleFont = FontFactory.GetFont("Arial", 16, Font.BOLD);
            string reportTitle = $"Loan Report ({ddlLoanStatus.SelectedItem.Text})";
            doc.Add(new Paragraph(reportTitle, titleFont) { Alignment = Element.ALIGN_CENTER, SpacingAfter = 10 });

            // From/To Date
            Font rangeFont = FontFactory.GetFont("Arial", 10, Font.NORMAL);
            doc.Add(new Paragraph($"From: {fromDate:dd/MM/yyyy}   To: {toDate:dd/MM/yyyy}", rangeFont)
            { Alignment = Element.ALIGN_CENTER, SpacingAfter = 20 });

            // Company Name
            string companyName = dt.Rows.Count > 0 ? "Company: " + dt.Rows[0]["CompanyName"].ToString() : "Company Name";
            Font companyFont = FontFactory.GetFont("Arial", 10, Font.BOLD, BaseColor.Blue);
            // The company line uses the first row's company only; an empty result prints the
            // literal text Company Name.
            doc.Add(new Paragraph(companyName, companyFont) { Alignment = Element.ALIGN_LEFT, SpacingAfter = 5 });

            // Table
            PdfPTable table = new PdfPTable(dtOutput.Columns.Count)
            {
                WidthPercentage = 100
            };

            //Column Width Distribution
            float[] widths = new float[] { 0.8f, 1.5f, 2.3f, 4f, 1.6f, 1.6f, 1.2f, 2.4f, 1.9f, 0f };
            // One relative width per output column, in order. The table has as many columns as
            // dtOutput, so this array must keep ten entries or SetWidths throws.
            table.SetWidths(widths);

            // Table Header
            Font cellFont = FontFactory.GetFont("Arial", 10, Font.BOLD, BaseColor.White);
            foreach (DataColumn col in dtOutput.Columns)
            {
                PdfPCell cell = new PdfPCell(new Phrase(col.ColumnName, cellFont))
                {
                    BackgroundColor = new BaseColor(52, 73, 94),
                    HorizontalAlignment = Element.ALIGN_CENTER,
                    Padding = 5
                };
                table.AddCell(cell);
            }

            // Data Cell

            Font dataFont = FontFactory.GetFont("Arial", 9, Font.NORMAL, BaseColor.Black);
            bool alternate = false;

            foreach (DataRow row in dtOutput.Rows)
            {
                foreach (var item in row.ItemArray)
                {
                    PdfPCell dataCell = new PdfPCell(new Phrase(item?.ToString() ?? "", dataFont))
                    {
                        BackgroundColor = alternate ? new BaseColor(230, 230, 230) : BaseColor.White,
                        Padding = 5
                    };
                    table.AddCell(dataCell);
                }
                // Rows alternate between light grey and white.
                alternate = !alternate;
            }

            // Grand Total
            Font footerFont = FontFactory.GetFont("Arial", 9, Font.BOLD, BaseColor.Black);
            BaseColor footerBg = BaseColor.White;

            // The grand-total row must fill exactly ten cells: the label spanning 4, the principal
            // total under Amount, blanks under Interest and Term, the payable total under Total
            // Amount, and blanks under Loan Date and Company. Adding or removing a column means
            // changing this row too.
            table.AddCell(new PdfPCell(new Phrase("Grand Total", footerFont))
            {
                Colspan = 4,
                HorizontalAlignment = Element.ALIGN_RIGHT,
                Padding = 5,
                Border = Rectangle.TOP_BORDER,
                BackgroundColor = footerBg
            });
            table.AddCell(new PdfPCell(new Phrase(totalAmount.ToString("N2"), footerFont))
            {
                HorizontalAlignment = Element.ALIGN_RIGHT,
                Padding = 5,
                Border = Rectangle.TOP_BORDER,
                BackgroundColor = footerBg
            });
            table.AddCell(new PdfPCell(new Phrase("", footerFont))
            {
                Padding = 5,
                Border = Rectangle.NO_BORDER,
                BackgroundColor = footerBg
            });
            table.AddCell(new PdfPCell(new Phrase("", footerFont))
            {
                Padding = 5,
                Border = Rectangle.NO_BORDER,
                BackgroundColor = footerBg
            });
            table.AddCell(new PdfPCell(new Phrase(totalAdvance.ToString("N2"), footerFont))
            {
                HorizontalAlignment = Element.ALIGN_LEFT,
                Padding = 5,
                Border = Rectangle.TOP_BORDER,
                BackgroundColor = footerBg
            });
            table.AddCell(new PdfPCell(new Phrase("", footerFont))
            {
                Padding = 5,
                Border = Rectangle.NO_BORDER,
                BackgroundColor = footerBg
            });
            table.AddCell(new PdfPCell(new Phrase("", footerFont))
            {
                Padding = 5,
                Border = Rectangle.NO_BORDER,
                BackgroundColor = footerBg
            });
            doc.Add(table);
            doc.Close();
        }

        // Open PDF
        string script = $"window.open('{ResolveUrl(relativeFile)}', '_blank');";
        // ResolveUrl turns the ~/ path into a URL the browser can open from this page.
        ScriptManager.RegisterStartupScript(this, this.GetType(), "OpenPDF", script, true);
    }


    /// <summary>
    /// Reads the precision and scale of Mst_Loan's IntRate, Amount and TotalAmount from
    /// INFORMATION_SCHEMA and alters any that differ: IntRate to DECIMAL(10,2), the two amounts to
    /// DECIMAL(18,2). Absent columns are skipped, not created, and the check runs before every
    /// save.
    /// </summary>
    private void EnsureLoanDecimalColumns()
    {
        using (SqlConnection conn = new SqlConnection(HttpContext.Current.Session["con"].ToString()))
        {
            conn.Open();

            string checkQuery = @"SELECT COLUMN_NAME, NUMERIC_PRECISION, NUMERIC_SCALE
                              FROM INFORMATION_SCHEMA.COLUMNS 
                              WHERE TABLE_NAME='Mst_Loan'
                              AND COLUMN_NAME IN ('IntRate','Amount','TotalAmount')";

            Dictionary<string, string> currentDefinitions = new Dictionary<string, string>();

            using (SqlCommand checkCmd = new SqlCommand(checkQuery, conn))
            using (SqlDataReader reader = checkCmd.ExecuteReader())
            {
                while (reader.Read())
                {
                    string colName = reader["COLUMN_NAME"].ToString();
                    // Stored as "precision|scale", e.g. 18|2, and split again below.
                    string definition = reader["NUMERIC_PRECISION"] + "|" + reader["NUMERIC_SCALE"];
                    // If tables of that name exist in more than one schema, the first row read for
                    // each column wins.
                    if (!currentDefinitions.ContainsKey(colName))
                        currentDefinitions.Add(colName, definition);
                }
            }

            // Check IntRate must be DECIMAL(10,2)
            if (currentDefinitions.ContainsKey("IntRate"))
            {
                string[] parts = currentDefinitions["IntRate"].Split('|');
                int precision = Convert.ToInt32(parts[0]);
                int scale = Convert.ToInt32(parts[1]);

                if (!(precision == 10 && scale == 2))
                {
                    new SqlCommand("ALTER TABLE Mst_Loan ALTER COLUMN IntRate DECIMAL(10,2)", conn).ExecuteNonQuery();
                }
            }

            // Check Amount must be DECIMAL(18,2)
            if (currentDefinitions.ContainsKey("Amount"))
            {
                string[] parts = currentDefinitions["Amount"].Split('|');
                int precision = Convert.ToInt32(parts[0]);
                int scale = Convert.ToInt32(parts[1]);

                if (!(precision == 18 && scale == 2))
                {
                    new SqlCommand("ALTER TABLE Mst_Loan ALTER COLUMN Amount DECIMAL(18,2)", conn).ExecuteNonQuery();
                }
            }

            // Check TotalAmount must be DECIMAL(18,2)
            if (currentDefinitions.ContainsKey("TotalAmount"))
            {
                string[] parts = currentDefinitions["TotalAmount"].Split('|');
                int precision = Convert.ToInt32(parts[0]);
                int scale = Convert.ToInt32(parts[1]);

                if (!(precision == 18 && scale == 2))
                {
                    new SqlCommand("ALTER TABLE Mst_Loan ALTER COLUMN TotalAmount DECIMAL(18,2)", conn).ExecuteNonQuery();
                }
            }
        }
    }


    /// <summary>
    /// Creates Loan_With_Transactions only when sys.objects has no procedure of that name; an
    /// existing procedure is never altered, so edits to this text reach only databases that lack
    /// it. Each instalment is Amount × (1 + IntRate/100 × Term) / Term rounded to whole units, e.g.
    /// 12,000 at 1 over 12 gives 1,120 on 12 monthly dates. An update deletes and rebuilds the
    /// whole schedule, and afterwards Active is 2 if no unpaid row remains, else 1.
    /// </summary>
    private void EnsureStoredProcedure()
    {
        // Instalment dates come from DATEADD(MONTH, i, StartFrom), which keeps the day of month
        // where it can; a start on the 31st falls on the last day of shorter months.
        string query = @"CREATE PROCEDURE [dbo].[Loan_With_Transactions]
    @ActionType NVARCHAR(10),
    @LoanId INT = 0,
    @Loan_Name NVARCHAR(100),
    @Loan_Type NVARCHAR(50),
    @EmpId INT,
    @Term INT,
    @Amount DECIMAL(18, 2),
    @IntRate DECIMAL(5, 2),
    @StartFrom DATE,
    @TotalAmount DECIMAL(18, 2),
	@NewLoanId INT OUTPUT
AS
BEGIN
    SET NOCOUNT ON;

    DECLARE @i INT = 0;
    DECLARE @EMIDate DATE;
    DECLARE @MonthlyRate DECIMAL(10, 4);
    DECLARE @EMI DECIMAL(18, 2);
    DECLARE @CurrentLoanId INT;
    DECLARE @IsPaid BIT = 0;
   

    SET @MonthlyRate = @IntRate / 100.0;

    IF @ActionType = 'Insert'
    BEGIN
        INSERT INTO MSt_Loan (Loan_Name, Loan_Type, EmpId, Term, Amount, IntRate, StartFrom, TotalAmount, on_Date, Active)
        VALUES (@Loan_Name, @Loan_Type, @EmpId, @Term, @Amount, @IntRate, @StartFrom, @TotalAmount, GETDATE(), 1);

        SET @NewLoanId = SCOPE_IDENTITY();
        SET @CurrentLoanId = @NewLoanId;

        WHILE @i < @Term
        BEGIN
            SET @EMIDate = DATEADD(MONTH, @i, @StartFrom);
            SET @EMI = (@Amount * (1 + (@MonthlyRate * @Term))) / @Term;
            SET @EMI=ROUND(@EMI,0)
            INSERT INTO Loan_Transaction (Empid, on_Date, Amount, LoanId, ISPaid)
            VALUES (@EmpId, @EMIDate, @EMI, @NewLoanId, @IsPaid);

            SET @i += 1;
        END
    END
    ELSE IF @ActionType = 'Update'
    BEGIN
        UPDATE MSt_Loan
        SET Loan_Name = @Loan_Name,
            Loan_Type = @Loan_Type,
            EmpId = @EmpId,
            Term = @Term,
            Amount = @Amount,
            IntRate = @IntRate,
            StartFrom = @StartFrom,
            TotalAmount = @TotalAmount
        WHERE LoanId = @LoanId;

        SET @NewLoanId = @LoanId;
        SET @CurrentLoanId = @LoanId;

        DELETE FROM Loan_Transaction WHERE LoanId = @LoanId;

        WHILE @i < @Term
        BEGIN
            SET @EMIDate = DATEADD(MONTH, @i, @StartFrom);
            SET @EMI = (@Amount * (1 + (@MonthlyRate * @Term))) / @Term;
              SET @EMI=ROUND(@EMI,0)
            INSERT INTO Loan_Transaction (Empid, on_Date, Amount, LoanId, ISPaid)
            VALUES (@EmpId, @EMIDate, @EMI, @LoanId, @IsPaid);

            SET @i += 1;
        END
    END

    
    IF NOT EXISTS (
        SELECT 1 FROM Loan_Transaction
        WHERE LoanId = @CurrentLoanId AND ISPaid = 0
    )
    BEGIN
        UPDATE MSt_Loan SET Active = 2 WHERE LoanId = @CurrentLoanId;
    END
    ELSE
    BEGIN
        UPDATE MSt_Loan SET Active = 1 WHERE LoanId = @CurrentLoanId;
    END
END 

";

        using (SqlConnection conn = new SqlConnection(HttpContext.Current.Session["con"].ToString()))
        {
            conn.Open();
            // type 'P' limits the check to SQL stored procedures, and ExecuteScalar returns null
            // when no row matches.
            string checkProc = @"SELECT 1 FROM sys.objects WHERE type = 'P' AND name = 'Loan_With_Transactions'";

            using (SqlCommand checkCmd = new SqlCommand(checkProc, conn))
            {
                var exists = checkCmd.ExecuteScalar();

                if (exists == null)
                {
                    using (SqlCommand createCmd = new SqlCommand(query, conn))
                    {
                        // CREATE PROCEDURE must be the only statement in its batch, which is why
                        // it is sent as a command of its own.
                        createCmd.ExecuteNonQuery();
                    }
                }
            }
        }
    }

}
