/*
 * Exposes ASMX web methods that send HTML e-mail through SmtpClient. One of them renders a GST
 * invoice from the first row of a DataTable into an in-memory A4 PDF with iTextSharp and mails it
 * as an attachment. Most senders build a single MailMessage, take the sender address, password,
 * port and host from named entries in the connectionStrings configuration section, enable SSL and
 * report the outcome as a bool. The helpers ConvertDataTableToHTMLTable and DivToHtml turn a
 * DataTable or an HtmlGenericControl into the HTML body before sending. sendmailUser instead reads
 * its SMTP settings from a database table, and it and SendPDFEmail_Admin change static
 * ServicePointManager settings that persist for later requests, while the class itself holds no
 * fields.
 */
using System;
using System.Xml.Serialization;
using System.Linq;
using System.Text;

using System.Windows.Forms;
using System.Configuration;
using System.IO;
using System.Net;
using System.Net.Mail;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Services;
using System.Web.UI;
using System.Web.UI.HtmlControls;

using iTextSharp.text;
using iTextSharp.text.pdf;
using iTextSharp.text.html.simpleparser;
using HTMLWorker = iTextSharp.text.html.simpleparser.HtmlWorker;
/// <summary>
/// Sends e-mail messages and invoice PDFs.
/// </summary>
[WebService(Namespace = "http://tempuri.org/")]
[WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]

public class SendEmail : System.Web.Services.WebService
{
    /// <summary>
    /// ASMX creates a new instance of the service for each request, so instance state could not
    /// carry over between calls; the constructor does no work.
    /// </summary>
    public SendEmail()
    {
    }

    /// <summary>
    /// Turns a DataTable into a bordered HTML table: one header row from the column names, then one
    /// row per DataRow with one cell per column, in column order. For a table with columns Name and
    /// Days and two rows, the result is a header row of two cells followed by two data rows of two
    /// cells each. A table with no rows still yields the header row, and one with no columns yields
    /// rows with no cells.
    /// </summary>
    private string ConvertDataTableToHTMLTable(DataTable table)
    {
        //Building an HTML string.
        StringBuilder html = new StringBuilder();
        // Wraps the table in an html/body document so the result can be used directly as an HTML
        // mail body.
        html.Append("<html><head></head><title>Converting the datatable to a html table</title></head><body>");
        //Building the Header row.
        DataTable dt = table;
        html.Append("<table border=1><tr>");
        // Header text is each column's ColumnName exactly as it appears in the DataTable.
        for (int i = 0; i < dt.Columns.Count; i++)
        {
            html.Append("<td><strong>" + dt.Columns[i].ColumnName + "</strong></td>");
        }
        html.Append("</tr>");
        //Building the Data rows.
        for (int i = 0; i < dt.Rows.Count; i++)
        {
            html.Append("<tr>");

            for (int j = 0; j < dt.Columns.Count; j++)
            {
                // Each cell uses the value's ToString, so a DBNull becomes an empty cell and dates
                // and numbers take the current culture's format.
                html.Append("<td>" + dt.Rows[i][j].ToString() + "</td>");
            }
            html.Append("</tr>");
        }
        //Table end.
        html.Append("</table>");
        // The string is closed only after every row has been appended, so the returned markup is
        // complete in one piece.
        html.Append("</body></html>");

        return html.ToString();
    }
    /// <summary>
    /// Mails the given DataTable, rendered by ConvertDataTableToHTMLTable, as a high-priority HTML
    /// message with a fixed subject and a blank display name. Returns true when SmtpClient.Send
    /// completes and false when it throws. Configuration lookups and address parsing happen before
    /// the try, so errors there reach the caller as exceptions instead.
    /// </summary>
    [WebMethod]
    public bool sendmailTable_admin(string toadd, DataTable link)
    {
        // Mail settings are stored as connection-string entries named email1, pwd1, port1 and
        // smtp1, and the same address serves as both the From address and the SMTP user name. A
        // missing entry makes the indexer return null, so reading ConnectionString then throws
        // before anything is sent.
        string emailid = System.Configuration.ConfigurationManager.ConnectionStrings["email1"].ConnectionString;
        string to = toadd; //To address    
        // MailAddressCollection.Add accepts a comma-separated list, so toadd may name several
        // recipients; a null or empty value throws ArgumentException and a malformed one throws
        // FormatException.
        MailMessage message = new MailMessage();
        //Set the recipient address of the mail message    
        message.To.Add(to);
        //Set the sender address of the mail message    
        message.From = new MailAddress(emailid, " ", System.Text.Encoding.UTF8);
        //Set the subject of the mail message    
        message.Subject = "Attendance Management System";
        // UTF-8 for subject and body keeps non-ASCII text intact through SMTP header and content
        // encoding.
        message.SubjectEncoding = System.Text.Encoding.UTF8;
        //Set the body of the mail message    
        message.Body = ConvertDataTableToHTMLTable(link);
        message.BodyEncoding = System.Text.Encoding.UTF8;
        //Set the format of the mail message body as HTML    
        message.IsBodyHtml = true;
        //Set the priority of the mail message to high    
        message.Priority = MailPriority.High;

        //Instantiate a new instance of SmtpClient 
        SmtpClient smtp = new SmtpClient();
        //Set the credentials inside a NetworkCredential object    
        smtp.Credentials = new System.Net.NetworkCredential(emailid, ConfigurationManager.ConnectionStrings["pwd1"].ConnectionString.Trim());
        // Trim removes stray whitespace from the stored values; int.Parse throws FormatException
        // if port1 is not a whole number, and this also happens outside the try.
        smtp.Port = int.Parse(ConfigurationManager.ConnectionStrings["port1"].ConnectionString.Trim());
        smtp.Host = ConfigurationManager.ConnectionStrings["smtp1"].ConnectionString.Trim();
        // With EnableSsl, SmtpClient upgrades the plain connection with STARTTLS on the configured
        // port rather than opening an implicit SSL connection.
        smtp.EnableSsl = true;    
        // Only Send sits inside the try; every step above it throws straight to the caller.
        try
        {
            //Send the mail message    
            smtp.Send(message);    
            // True means only that the SMTP server accepted the message, not that it reached the
            // mailbox.
            return true;
        }
        catch (Exception ex)
        {
            string msg = string.Empty;
            while (ex != null)
            {
                msg += ex.ToString();
                ex = ex.InnerException;
            }
            // Any exception thrown by Send, such as a rejected login, an unknown host or a
            // timeout, ends here as false.
            return false;
        }
    }

    /// <summary>
    /// Builds an invoice as one HTML string from row 0 of dt1, converts it to an A4 PDF in memory
    /// and mails it as an attachment to the EmailAddress stored in that row. subject picks the
    /// template and also prefixes the mail subject and body; totalusers appears beside Total in two
    /// of the three templates. Errors during PDF creation or sending are appended to Error.txt,
    /// while errors while building the HTML, such as an empty table, a missing column or a null
    /// subject, propagate to the caller.
    /// </summary>
    [WebMethod]
    public void SendPDFEmail_Admin(DataTable dt1,string emailid, string subject, string Bodytest,string totalusers)
    {


        string domain = System.Configuration.ConfigurationManager.ConnectionStrings["domain"].ConnectionString;
        using (StringWriter sw = new StringWriter())
        {
            using (HtmlTextWriter hw = new HtmlTextWriter(sw))
            {
                StringBuilder sb = new StringBuilder();

                // Template choice: the exact string upgradeAccount gives the user-upgrade invoice,
                // either renewal subject compared after Trim gives the licence-renewal invoice,
                // and anything else gives the software-renewal invoice. For example,
                // upgradeAccount with a trailing space is not trimmed here and falls through to
                // the last branch, while a renewal subject with a trailing space still matches the
                // second. A null subject fails the first test and then throws
                // NullReferenceException on Trim.
                if (subject == "upgradeAccount")
                {
                    // Reads row 0 only; an empty table throws IndexOutOfRangeException here.
                    // Columns used are InvoiceNUmber, in_date, companyName, Address, EmailAddress,
                    // Mobileno, GSTNumber, payment_status, Domain, Payamount_withoutTAX, CGST,
                    // SGST, IGST, Payamount_withTAX, PaymentDate and TRan_id; a missing one throws
                    // ArgumentException and a DBNull prints as empty text. in_date fills both
                    // Invoice Date and Payment Date, and Payamount_withTAX appears as the line
                    // amount, the footer total and the transaction amount.
                    sb.Append("<!DOCTYPE html><div style='margin: 5px auto; padding: 10px; max-width: 850px; background-color: #fff; border: 1px solid #ccc; -moz-border-radius: 6px; -webkit-border-radius: 6px; -o-border-radius: 6px; border-radius: 6px; font-family:' Poppins', sans-serif; color: #535b61; font-family:'Poppins', sans-serif !important; font-size: 14px; line-height: 22px;'> <header> <center> <h4 style='margin-bottom:0;;font-size: 20px;'> <b>GST TAX Invoice</b> </h4> </center> <div style='display: flex; flex-wrap: wrap; align-items: center!important; margin-top:2%; margin-bottom: 2%;'> <div style='margin-bottom:3; width:50%;'>  </div><div style='text-align:right; width:50%;'> <p style='margin-bottom:0px;'> <b>Invoice Number - "
                        + dt1.Rows[0]["InvoiceNUmber"].ToString() + "</b> </p><p style='margin-bottom:0px;'> <b>Invoice Date - "
                        + dt1.Rows[0]["in_date"].ToString() + " </b> </p></div></div><hr style='margin-top:1%;margin-bottom:1%;'> </header> <main style='width:98%;margin-left:1.5%;'> <div style='display: flex; flex-wrap: wrap;'> <div style='width:50%;'> <b> SAMPLE VENDOR CO. </b> <br>Unit 1, Example Business Park, <br>Example City-000000 <br/> Email : account@vendor.example <br/> GST: 00AAAAA0000A0Z0 </div><div style='width:50%;text-align:right; height:150px; margin-top: 10%; font-size: 15px;font-weight: 500;'> <strong>Buyer:</strong> <address> <label>"
                        + dt1.Rows[0]["companyName"].ToString() + "</label> <br/> <label>"
                        + dt1.Rows[0]["Address"].ToString() + "</label> <br/> Email : <label>"
                        + dt1.Rows[0]["EmailAddress"].ToString() + "</label> <br/> Phone : <label>"
                        + dt1.Rows[0]["Mobileno"].ToString() + "</label> <br/> GST : <label>"
                        + dt1.Rows[0]["GSTNumber"].ToString() + "</label> </address> </div></div><div style='margin-bottom:5px; display: flex; flex-wrap: wrap;'> </div><div class='row paymentsts' style='margin-top:10px; display: flex; flex-wrap: wrap; margin-top:10px;'> <div style='margin-bottom:5px;width:50%;'> <strong>Payment Status:</strong> <br><span> <label>"
                        + dt1.Rows[0]["payment_status"].ToString() + "</label> </span> </div><div style='margin-bottom:5px;text-align:right;width: 50%;'> <strong>Payment Date:</strong> <br><span> <label>"
                        + dt1.Rows[0]["in_date"].ToString() + "</label> </span> </div></div><div style='position: relative; display: flex; flex-direction: column; min-width: 0; word-wrap: break-word; background-color: #fff; background-clip: border-box; border: 1px solid rgba(0, 0, 0, .125); border-radius: .25rem; margin-top:6px;'> <div> <div class='table-responsive' style='overflow-x: auto;-webkit-overflow-scrolling: touch'> <table class='table table-bordered' style='caption-side: bottom; border-collapse: collapse; width: 100%; margin-bottom: 1rem; color: #212529; vertical-align: top; border-color: black; border:.5px solid black; border-bottom-width: 1px; font-size: 14px;'> <thead> <tr> <td class='col-6' style='padding-top:4px;border: 1px solid #999; padding: 0.5rem;'> <strong>Order Details</strong> </td><td class='col-2r' style='text-align:center;padding-top:4px;border: 1px solid #999; padding: 0.5rem;'> <strong>HSN/SAC</strong> </td><td class='col-2' style='text-align:center;padding-top:4px;border: 1px solid #999; padding: 0.5rem;''> <strong>Rate</strong> </td><td class=' col-2' style='text-align:center;padding-top:4px;border: 1px solid #999; padding: 0.5rem;''> <strong> CGST @9%</strong> </td><td class=' col-2'style='text-align:center;padding-top:4px;border: 1px solid #999; padding: 0.5rem;''> <strong> SGST @9%</strong> </td><td class=' col-2' style='text-align:center;padding-top:4px;border: 1px solid #999; padding: 0.5rem;''> <strong> IGST @9%</strong> </td><td class=' col-2'style='text-align:center;padding-top:4px;border: 1px solid #999; padding: 0.5rem;''> <strong>Amount</strong> </td></tr></thead> <tbody style=' border: 1px solid #999; padding: 0.5rem;'> <tr style='border: 1px solid #999; padding: 0.5rem;'> <td style='border: 1px solid #999; padding: 0.5rem;'> <span> <span style='font-weight:500;'>User Upgrade</span>  <label></label>   </span> <br/> Corporate ID - <label>"
                        + dt1.Rows[0]["Domain"].ToString() + "</label> </td><td style='text-align:center;border: 1px solid #999; padding: 0.5rem;'> <label>920729</label> </td><td style='text-align:center;border: 1px solid #999; padding: 0.5rem;'> <label>"
                        + dt1.Rows[0]["Payamount_withoutTAX"].ToString() + "</label> </td><td style='text-align:center;border: 1px solid #999; padding: 0.5rem;'> <label>"
                        + dt1.Rows[0]["CGST"].ToString() + "</label> </td><td style='text-align:center;border: 1px solid #999; padding: 0.5rem;'> <label>"
                        + dt1.Rows[0]["SGST"].ToString() + "</label> </td><td style='text-align:center;border: 1px solid #999; padding: 0.5rem;'> <label>"
                        + dt1.Rows[0]["IGST"].ToString() + "</label> </td><td style='text-align:center;border: 1px solid #999; padding: 0.5rem;'> <label>"
                        + dt1.Rows[0]["Payamount_withTAX"].ToString() + "</label> </td></tr></tbody> <tfoot style='padding: .5rem 1rem;'> <tr style='border:0.5px solid black;'> <td colspan='6' class='text-end border-bottom-0' style='border: 1px solid #999; padding: 0.5rem;'> <strong>Total: "
                        + totalusers + " </strong> </td><td style='text-align:center;border: 1px solid #999; padding: 0.5rem;'> <b> <label>"
                        + dt1.Rows[0]["Payamount_withTAX"].ToString() + "</label> </b> </td></tr></tfoot> </table> </div></div></div><br><div class='d-print-none' style='overflow-x: auto; -webkit-overflow-scrolling: touch;'> <table class='table table-bordered' style='caption-side: bottom; border-collapse: collapse; width: 100%; margin-bottom: 1rem; color: #212529; vertical-align: top; border-color: black; border:.5px solid black; padding: .5rem .5rem; border-bottom-width: 1px; font-size: 14px;'> <thead style='border:.5px solid black;'> <tr> <td style='border:.5px solid black;text-align:center;'> <strong>Transaction Date</strong> </td><td style='border:.5px solid black;text-align:center;'> <strong>Transaction ID</strong> </td><td style='text-align:center;'> <strong>Amount</strong> </td></tr></thead> <tbody> <tr style='border: #000;'> <td style='text-align:center; border:0.5px solid black;'> <label>"
                        + dt1.Rows[0]["PaymentDate"].ToString() + "</label> </td><td style='text-align:center;border:0.5px solid black;'> <label>"
                        + dt1.Rows[0]["TRan_id"].ToString() + "</label> </td><td style='text-align:center;border:0.5px solid black;'><label>"
                        + dt1.Rows[0]["Payamount_withTAX"].ToString() + "</label> </td></tr></tbody> </table> </div></main></div>");
                }
                else if(subject.Trim()=="Renew -Attendance & Payroll WithOut Mobile APP" || subject.Trim()== "Renew -Attendance & Payroll with Mobile APP")
                {
                    // Same layout and columns as the upgrade template, but the InvoiceNUmber value
                    // is labelled as a licence key, the line item reads as a 12-month localhost
                    // renewal with Domain shown as a serial number, and the Total label carries no
                    // totalusers value.
                    sb.Append("<!DOCTYPE html><div style='margin: 5px auto; padding: 10px; max-width: 850px; background-color: #fff; border: 1px solid #ccc; -moz-border-radius: 6px; -webkit-border-radius: 6px; -o-border-radius: 6px; border-radius: 6px; font-family:' Poppins', sans-serif; color: #535b61; font-family:'Poppins', sans-serif !important; font-size: 14px; line-height: 22px;'> <header> <center> <h4 style='margin-bottom:0;;font-size: 20px;'> <b>GST TAX Invoice (Localhost licence )</b> </h4> </center> <div style='display: flex; flex-wrap: wrap; align-items: center!important; margin-top:2%; margin-bottom: 2%;'> <div style='margin-bottom:3; width:50%;'>  </div><div style='text-align:right; width:50%;'> <p style='margin-bottom:0px;'> <b>Licence Key - "
                        + dt1.Rows[0]["InvoiceNUmber"].ToString() + "</b> </p><p style='margin-bottom:0px;'> <b>Invoice Date - "
                        + dt1.Rows[0]["in_date"].ToString() + " </b> </p></div></div><hr style='margin-top:1%;margin-bottom:1%;'> </header> <main style='width:98%;margin-left:1.5%;'> <div style='display: flex; flex-wrap: wrap;'> <div style='width:50%;'> <b> SAMPLE VENDOR CO. </b> <br>Unit 1, Example Business Park, <br>Example City-000000 <br/> Email : account@vendor.example <br/> GST: 00AAAAA0000A0Z0 </div><div style='width:50%;text-align:right; height:150px; margin-top: 10%; font-size: 15px;font-weight: 500;'> <strong>Buyer:</strong> <address> <label>"
                        + dt1.Rows[0]["companyName"].ToString() + "</label> <br/> <label>"
                        + dt1.Rows[0]["Address"].ToString() + "</label> <br/> Email : <label>"
                        + dt1.Rows[0]["EmailAddress"].ToString() + "</label> <br/> Phone : <label>"
                        + dt1.Rows[0]["Mobileno"].ToString() + "</label> <br/> GST : <label>"
                        + dt1.Rows[0]["GSTNumber"].ToString() + "</label> </address> </div></div><div style='margin-bottom:5px; display: flex; flex-wrap: wrap;'> </div><div class='row paymentsts' style='margin-top:10px; display: flex; flex-wrap: wrap; margin-top:10px;'> <div style='margin-bottom:5px;width:50%;'> <strong>Payment Status:</strong> <br><span> <label>"
                        + dt1.Rows[0]["payment_status"].ToString() + "</label> </span> </div><div style='margin-bottom:5px;text-align:right;width: 50%;'> <strong>Payment Date:</strong> <br><span> <label>"
                        + dt1.Rows[0]["in_date"].ToString() + "</label> </span> </div></div><div style='position: relative; display: flex; flex-direction: column; min-width: 0; word-wrap: break-word; background-color: #fff; background-clip: border-box; border: 1px solid rgba(0, 0, 0, .125); border-radius: .25rem; margin-top:6px;'> <div> <div class='table-responsive' style='overflow-x: auto;-webkit-overflow-scrolling: touch'> <table class='table table-bordered' style='caption-side: bottom; border-collapse: collapse; width: 100%; margin-bottom: 1rem; color: #212529; vertical-align: top; border-color: black; border:.5px solid black; border-bottom-width: 1px; font-size: 14px;'> <thead> <tr> <td class='col-6' style='padding-top:4px;border: 1px solid #999; padding: 0.5rem;'> <strong>Order Details</strong> </td><td class='col-2r' style='text-align:center;padding-top:4px;border: 1px solid #999; padding: 0.5rem;'> <strong>HSN/SAC</strong> </td><td class='col-2' style='text-align:center;padding-top:4px;border: 1px solid #999; padding: 0.5rem;''> <strong>Rate</strong> </td><td class=' col-2' style='text-align:center;padding-top:4px;border: 1px solid #999; padding: 0.5rem;''> <strong> CGST @9%</strong> </td><td class=' col-2'style='text-align:center;padding-top:4px;border: 1px solid #999; padding: 0.5rem;''> <strong> SGST @9%</strong> </td><td class=' col-2' style='text-align:center;padding-top:4px;border: 1px solid #999; padding: 0.5rem;''> <strong> IGST @9%</strong> </td><td class=' col-2'style='text-align:center;padding-top:4px;border: 1px solid #999; padding: 0.5rem;''> <strong>Amount</strong> </td></tr></thead> <tbody style=' border: 1px solid #999; padding: 0.5rem;'> <tr style='border: 1px solid #999; padding: 0.5rem;'> <td style='border: 1px solid #999; padding: 0.5rem;'> <span> <span style='font-weight:500;'>Localhost Renewal</span> - <label>12</label> months </span> <br/> Serial No - <label>"
                        + dt1.Rows[0]["Domain"].ToString() + "</label> </td><td style='text-align:center;border: 1px solid #999; padding: 0.5rem;'> <label>920729</label> </td><td style='text-align:center;border: 1px solid #999; padding: 0.5rem;'> <label>"
                        + dt1.Rows[0]["Payamount_withoutTAX"].ToString() + "</label> </td><td style='text-align:center;border: 1px solid #999; padding: 0.5rem;'> <label>"
                        + dt1.Rows[0]["CGST"].ToString() + "</label> </td><td style='text-align:center;border: 1px solid #999; padding: 0.5rem;'> <label>"
                        + dt1.Rows[0]["SGST"].ToString() + "</label> </td><td style='text-align:center;border: 1px solid #999; padding: 0.5rem;'> <label>"
                        + dt1.Rows[0]["IGST"].ToString() + "</label> </td><td style='text-align:center;border: 1px solid #999; padding: 0.5rem;'> <label>"
                        + dt1.Rows[0]["Payamount_withTAX"].ToString() + "</label> </td></tr></tbody> <tfoot style='padding: .5rem 1rem;'> <tr style='border:0.5px solid black;'> <td colspan='6' class='text-end border-bottom-0' style='border: 1px solid #999; padding: 0.5rem;'> <strong>Total:   </strong> </td><td style='text-align:center;border: 1px solid #999; padding: 0.5rem;'> <b> <label>"
                        + dt1.Rows[0]["Payamount_withTAX"].ToString() + "</label> </b> </td></tr></tfoot> </table> </div></div></div><br><div class='d-print-none' style='overflow-x: auto; -webkit-overflow-scrolling: touch;'> <table class='table table-bordered' style='caption-side: bottom; border-collapse: collapse; width: 100%; margin-bottom: 1rem; color: #212529; vertical-align: top; border-color: black; border:.5px solid black; padding: .5rem .5rem; border-bottom-width: 1px; font-size: 14px;'> <thead style='border:.5px solid black;'> <tr> <td style='border:.5px solid black;text-align:center;'> <strong>Transaction Date</strong> </td><td style='border:.5px solid black;text-align:center;'> <strong>Transaction ID</strong> </td><td style='text-align:center;'> <strong>Amount</strong> </td></tr></thead> <tbody> <tr style='border: #000;'> <td style='text-align:center; border:0.5px solid black;'> <label>"
                        + dt1.Rows[0]["PaymentDate"].ToString() + "</label> </td><td style='text-align:center;border:0.5px solid black;'> <label>"
                        + dt1.Rows[0]["TRan_id"].ToString() + "</label> </td><td style='text-align:center;border:0.5px solid black;'><label>"
                        + dt1.Rows[0]["Payamount_withTAX"].ToString() + "</label> </td></tr></tbody> </table> </div></main></div>");

                }
                else
                {
                   
                    // Default template: the same columns again, with the line item as a 12-month
                    // software renewal, Domain labelled as the corporate ID and totalusers shown
                    // beside Total.
                    sb.Append("<!DOCTYPE html><div style='margin: 5px auto; padding: 10px; max-width: 850px; background-color: #fff; border: 1px solid #ccc; -moz-border-radius: 6px; -webkit-border-radius: 6px; -o-border-radius: 6px; border-radius: 6px; font-family:' Poppins', sans-serif; color: #535b61; font-family:'Poppins', sans-serif !important; font-size: 14px; line-height: 22px;'> <header> <center> <h4 style='margin-bottom:0;;font-size: 20px;'> <b>GST TAX Invoice</b> </h4> </center> <div style='display: flex; flex-wrap: wrap; align-items: center!important; margin-top:2%; margin-bottom: 2%;'> <div style='margin-bottom:3; width:50%;'>  </div><div style='text-align:right; width:50%;'> <p style='margin-bottom:0px;'> <b>Invoice Number - "
                        + dt1.Rows[0]["InvoiceNUmber"].ToString() + "</b> </p><p style='margin-bottom:0px;'> <b>Invoice Date - "
                        + dt1.Rows[0]["in_date"].ToString() + " </b> </p></div></div><hr style='margin-top:1%;margin-bottom:1%;'> </header> <main style='width:98%;margin-left:1.5%;'> <div style='display: flex; flex-wrap: wrap;'> <div style='width:50%;'> <b> SAMPLE VENDOR CO. </b> <br>Unit 1, Example Business Park, <br>Example City-000000 <br/> Email : account@vendor.example <br/> GST: 00AAAAA0000A0Z0 </div><div style='width:50%;text-align:right; height:150px; margin-top: 10%; font-size: 15px;font-weight: 500;'> <strong>Buyer:</strong> <address> <label>"
                        + dt1.Rows[0]["companyName"].ToString() + "</label> <br/> <label>"
                        + dt1.Rows[0]["Address"].ToString() + "</label> <br/> Email : <label>"
                        + dt1.Rows[0]["EmailAddress"].ToString() + "</label> <br/> Phone : <label>"
                        + dt1.Rows[0]["Mobileno"].ToString() + "</label> <br/> GST : <label>"
                        + dt1.Rows[0]["GSTNumber"].ToString() + "</label> </address> </div></div><div style='margin-bottom:5px; display: flex; flex-wrap: wrap;'> </div><div class='row paymentsts' style='margin-top:10px; display: flex; flex-wrap: wrap; margin-top:10px;'> <div style='margin-bottom:5px;width:50%;'> <strong>Payment Status:</strong> <br><span> <label>"
                        + dt1.Rows[0]["payment_status"].ToString() + "</label> </span> </div><div style='margin-bottom:5px;text-align:right;width: 50%;'> <strong>Payment Date:</strong> <br><span> <label>"
                        + dt1.Rows[0]["in_date"].ToString() + "</label> </span> </div></div><div style='position: relative; display: flex; flex-direction: column; min-width: 0; word-wrap: break-word; background-color: #fff; background-clip: border-box; border: 1px solid rgba(0, 0, 0, .125); border-radius: .25rem; margin-top:6px;'> <div> <div class='table-responsive' style='overflow-x: auto;-webkit-overflow-scrolling: touch'> <table class='table table-bordered' style='caption-side: bottom; border-collapse: collapse; width: 100%; margin-bottom: 1rem; color: #212529; vertical-align: top; border-color: black; border:.5px solid black; border-bottom-width: 1px; font-size: 14px;'> <thead> <tr> <td class='col-6' style='padding-top:4px;border: 1px solid #999; padding: 0.5rem;'> <strong>Order Details</strong> </td><td class='col-2r' style='text-align:center;padding-top:4px;border: 1px solid #999; padding: 0.5rem;'> <strong>HSN/SAC</strong> </td><td class='col-2' style='text-align:center;padding-top:4px;border: 1px solid #999; padding: 0.5rem;''> <strong>Rate</strong> </td><td class=' col-2' style='text-align:center;padding-top:4px;border: 1px solid #999; padding: 0.5rem;''> <strong> CGST @9%</strong> </td><td class=' col-2'style='text-align:center;padding-top:4px;border: 1px solid #999; padding: 0.5rem;''> <strong> SGST @9%</strong> </td><td class=' col-2' style='text-align:center;padding-top:4px;border: 1px solid #999; padding: 0.5rem;''> <strong> IGST @9%</strong> </td><td class=' col-2'style='text-align:center;padding-top:4px;border: 1px solid #999; padding: 0.5rem;''> <strong>Amount</strong> </td></tr></thead> <tbody style=' border: 1px solid #999; padding: 0.5rem;'> <tr style='border: 1px solid #999; padding: 0.5rem;'> <td style='border: 1px solid #999; padding: 0.5rem;'> <span> <span style='font-weight:500;'>Software Renewal</span> - <label>12</label> months </span> <br/> Corporate ID - <label>"
                        + dt1.Rows[0]["Domain"].ToString() + "</label> </td><td style='text-align:center;border: 1px solid #999; padding: 0.5rem;'> <label>920729</label> </td><td style='text-align:center;border: 1px solid #999; padding: 0.5rem;'> <label>"
                        + dt1.Rows[0]["Payamount_withoutTAX"].ToString() + "</label> </td><td style='text-align:center;border: 1px solid #999; padding: 0.5rem;'> <label>"
                        + dt1.Rows[0]["CGST"].ToString() + "</label> </td><td style='text-align:center;border: 1px solid #999; padding: 0.5rem;'> <label>"
                        + dt1.Rows[0]["SGST"].ToString() + "</label> </td><td style='text-align:center;border: 1px solid #999; padding: 0.5rem;'> <label>"
                        + dt1.Rows[0]["IGST"].ToString() + "</label> </td><td style='text-align:center;border: 1px solid #999; padding: 0.5rem;'> <label>"
                        + dt1.Rows[0]["Payamount_withTAX"].ToString() + "</label> </td></tr></tbody> <tfoot style='padding: .5rem 1rem;'> <tr style='border:0.5px solid black;'> <td colspan='6' class='text-end border-bottom-0' style='border: 1px solid #999; padding: 0.5rem;'> <strong>Total: "
                        + totalusers + " </strong> </td><td style='text-align:center;border: 1px solid #999; padding: 0.5rem;'> <b> <label>"
                        + dt1.Rows[0]["Payamount_withTAX"].ToString() + "</label> </b> </td></tr></tfoot> </table> </div></div></div><br><div class='d-print-none' style='overflow-x: auto; -webkit-overflow-scrolling: touch;'> <table class='table table-bordered' style='caption-side: bottom; border-collapse: collapse; width: 100%; margin-bottom: 1rem; color: #212529; vertical-align: top; border-color: black; border:.5px solid black; padding: .5rem .5rem; border-bottom-width: 1px; font-size: 14px;'> <thead style='border:.5px solid black;'> <tr> <td style='border:.5px solid black;text-align:center;'> <strong>Transaction Date</strong> </td><td style='border:.5px solid black;text-align:center;'> <strong>Transaction ID</strong> </td><td style='text-align:center;'> <strong>Amount</strong> </td></tr></thead> <tbody> <tr style='border: #000;'> <td style='text-align:center; border:0.5px solid black;'> <label>"
                        + dt1.Rows[0]["PaymentDate"].ToString() + "</label> </td><td style='text-align:center;border:0.5px solid black;'> <label>"
                        + dt1.Rows[0]["TRan_id"].ToString() + "</label> </td><td style='text-align:center;border:0.5px solid black;'><label>"
                        + dt1.Rows[0]["Payamount_withTAX"].ToString() + "</label> </td></tr></tbody> </table> </div></main></div>");
                }
                  

                // The finished HTML is handed to the parser as a TextReader over the built string.
                StringReader sr = new StringReader(sb.ToString());
                // A4 page with margins given in points as left, right, top, bottom: 10 on three
                // sides and none at the bottom.
                Document pdfDoc = new Document(PageSize.A4, 10f, 10f, 10f, 0f);
                // HTMLWorker adds the elements it parses straight to pdfDoc, which it can only do
                // while that document is open.
                HTMLWorker htmlparser = new HTMLWorker(pdfDoc);
                // The PDF is built entirely in memory and no file is written for it.
                using (MemoryStream memoryStream = new MemoryStream())
                {
                    // ServicePointManager settings are static, so these apply to every later
                    // connection in the application domain, not just the sends below.
                    System.Net.ServicePointManager.Expect100Continue = true;
                    // Assigning Tls12 alone limits new connections to TLS 1.2.
                    System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
                    
                    try
                    {
                        // GetInstance ties pdfDoc to memoryStream and must run before Open; Open,
                        // Parse and Close must then follow in that order, since content can only
                        // be added to an open document.
                        PdfWriter writer = PdfWriter.GetInstance(pdfDoc, memoryStream);
                        pdfDoc.Open();

                        htmlparser.Parse(sr);
                        // Close writes the remaining PDF structure, so the bytes are complete only
                        // after this call.
                        pdfDoc.Close();

                        // ToArray copies the buffer and works even on a closed MemoryStream, so
                        // the bytes remain usable after memoryStream is closed.
                        byte[] bytes = memoryStream.ToArray();
                        memoryStream.Close();
                        
                        // The loop runs twice, so the same invoice goes twice to the same
                        // recipients, each pass building a new message, attachment and client. If
                        // the first send throws, control leaves the loop for the catch and the
                        // second send is not attempted.
                        for (int i = 0; i < 2; i++)
                        {

                            // Sender is the email1 entry and the recipient is the EmailAddress
                            // column of row 0; this constructor parses both and throws
                            // FormatException on a malformed address.
                            MailMessage mailMessage = new MailMessage(ConfigurationManager.ConnectionStrings["email1"].ConnectionString, dt1.Rows[0]["EmailAddress"].ToString());
                            // Fixed copy and blind-copy recipients are added to every invoice
                            // message.
                            mailMessage.CC.Add("account@vendor.example");
                            mailMessage.Bcc.Add("info@vendor.example");
                            // The suffix is appended directly to subject, so a subject of
                            // upgradeAccount produces a mail subject starting with that exact
                            // word.
                            mailMessage.Subject = subject + " System Genrated Invoice";
                            mailMessage.Body = subject + "  System Genrated Invoice PDF Attachment";
                            // Each attachment reads its own MemoryStream over the shared byte
                            // array from position zero, so the second pass does not depend on a
                            // stream the first send has already read.
                            mailMessage.Attachments.Add(new Attachment(new MemoryStream(bytes), "GSt_Invice.pdf"));
                            mailMessage.IsBodyHtml = true;
                            SmtpClient smtp = new SmtpClient();
                            // Unlike the other senders, host, password and port are used here
                            // without Trim; int.Parse still tolerates leading and trailing
                            // whitespace in the port.
                            smtp.Host = ConfigurationManager.ConnectionStrings["smtp1"].ConnectionString;
                            smtp.EnableSsl = true;
                            NetworkCredential NetworkCred = new NetworkCredential();
                            NetworkCred.UserName = ConfigurationManager.ConnectionStrings["email1"].ConnectionString;
                            NetworkCred.Password = ConfigurationManager.ConnectionStrings["pwd1"].ConnectionString;
                            // Setting UseDefaultCredentials to true installs the process's default
                            // credentials, and assigning Credentials on the next line replaces
                            // them with NetworkCred; in the reverse order the default credentials
                            // would be used.
                            smtp.UseDefaultCredentials = true;
                            smtp.Credentials = NetworkCred;
                            smtp.Port = int.Parse(ConfigurationManager.ConnectionStrings["port1"].ConnectionString);
                            // With no Timeout set, Send waits up to SmtpClient's default of 100
                            // seconds.
                            smtp.Send(mailMessage);

                        }

                        
                    }
                    catch (Exception eIP)
                    {
                        // Server.MapPath resolves Error.txt relative to the current request's
                        // path, and the true argument appends to the file, creating it if absent.
                        // Only exceptions thrown inside the try above reach this log.
                        using (StreamWriter writer = new StreamWriter(Server.MapPath("Error.txt"), true))
                        {
                            writer.WriteLine("-----------------------------------------------------------------------------");
                            // DateTime.Now records the server's local time for the entry.
                            writer.WriteLine("Date : " + DateTime.Now.ToString());
                            writer.WriteLine();

                            // Writes type, message and stack trace for the caught exception and
                            // then for each inner exception, outermost first, until InnerException
                            // is null.
                            while (eIP != null)
                            {
                                writer.WriteLine(eIP.GetType().FullName);
                                writer.WriteLine("Message : " + eIP.Message);
                                writer.WriteLine("StackTrace : " + eIP.StackTrace);

                                eIP = eIP.InnerException;
                            }
                        }
                    }


                }
            }
        }
    }

    /// <summary>
    /// General-purpose HTML sender: sub is both the subject and the display name of the From
    /// address, and link is used verbatim as the HTML body. Uses the same configuration entries,
    /// SSL setting and true/false result as sendmailTable_admin.
    /// </summary>
    [WebMethod]
    public bool sendmail_Admin(string toadd, string link, string sub)
    {
        string emailid = System.Configuration.ConfigurationManager.ConnectionStrings["email1"].ConnectionString;
        string to = toadd; //To address    
        MailMessage message = new MailMessage();
        //Set the recipient address of the mail message    
        message.To.Add(to);
        //Set the sender address of the mail message    
        message.From = new MailAddress(emailid, sub, System.Text.Encoding.UTF8);
        //Set the subject of the mail message    
        message.Subject = sub;
        message.SubjectEncoding = System.Text.Encoding.UTF8;
        //Set the body of the mail message    
        message.Body = link;
        message.BodyEncoding = System.Text.Encoding.UTF8;
        //Set the format of the mail message body as HTML    
        message.IsBodyHtml = true;
        //Set the priority of the mail message to high    
        message.Priority = MailPriority.High;

        //Instantiate a new instance of SmtpClient 
        SmtpClient smtp = new SmtpClient();
        //Set the credentials inside a NetworkCredential object    
        smtp.Credentials = new System.Net.NetworkCredential(emailid, ConfigurationManager.ConnectionStrings["pwd1"].ConnectionString.Trim());
        // Port and host come from the same port1 and smtp1 entries as the other
        // configuration-based senders, trimmed before use.
        smtp.Port = int.Parse(ConfigurationManager.ConnectionStrings["port1"].ConnectionString.Trim());
        smtp.Host = ConfigurationManager.ConnectionStrings["smtp1"].ConnectionString.Trim();
        smtp.EnableSsl = true;
        try
        {
            smtp.Send(message);
            return true;
        }
        catch (Exception ex)
        {
            string msg = string.Empty;
            while (ex != null)
            {
                msg += ex.ToString();
                ex = ex.InnerException;
            }
            // A send failure of any kind is turned into false here.
            return false;
        }
    }
    /// <summary>
    /// Billing variant of sendmail_Admin that adds fixed copy and blind-copy recipients and
    /// defaults the subject. It has no WebMethod attribute, so the web service does not expose it
    /// and it is reachable only from .NET code.
    /// </summary>
    public bool sendmail_Admin_Bill(string toadd, string link, string sub)
    {
        string emailid = System.Configuration.ConfigurationManager.ConnectionStrings["email1"].ConnectionString;
        string to = toadd; //To address   
        // A blank or whitespace-only sub is replaced by a default subject, which then also serves
        // as the sender display name; a null sub throws NullReferenceException on Trim.
        if(sub.Trim()=="")
        {
            sub = "Cloud Renew Invoice";
        }
        MailMessage message = new MailMessage();
        //Set the recipient address of the mail message    
        message.To.Add(to);
        // Copy and blind-copy addresses are fixed, so every billing mail goes to them as well as
        // to toadd.
        message.CC.Add("account@vendor.example");
        message.Bcc.Add("billing@vendor.example");
        //Set the sender address of the mail message    
        message.From = new MailAddress(emailid, sub, System.Text.Encoding.UTF8);
        //Set the subject of the mail message    
        message.Subject = sub;
        message.SubjectEncoding = System.Text.Encoding.UTF8;
        //Set the body of the mail message    
        message.Body = link;
        message.BodyEncoding = System.Text.Encoding.UTF8;
        //Set the format of the mail message body as HTML    
        message.IsBodyHtml = true;
        //Set the priority of the mail message to high    
        message.Priority = MailPriority.High;

        //Instantiate a new instance of SmtpClient 
        SmtpClient smtp = new SmtpClient();
        //Set the credentials inside a NetworkCredential object    
        smtp.Credentials = new System.Net.NetworkCredential(emailid, ConfigurationManager.ConnectionStrings["pwd1"].ConnectionString.Trim());
        smtp.Port = int.Parse(ConfigurationManager.ConnectionStrings["port1"].ConnectionString.Trim());
        smtp.Host = ConfigurationManager.ConnectionStrings["smtp1"].ConnectionString.Trim();
        smtp.EnableSsl = true;
        try
        {
            //Send the mail message    
            smtp.Send(message);
            // As in the other senders, true only means the server accepted the message.
            return true;
        }
        catch (Exception ex)
        {
            string msg = string.Empty;
            while (ex != null)
            {
                msg += ex.ToString();
                ex = ex.InnerException;
            }
            return false;
        }
    }
    /// <summary>
    /// Renders the control and its children through RenderControl into a string, producing the
    /// markup the control would write into a page.
    /// </summary>
    private string DivToHtml(HtmlGenericControl hgc)
    {
        StringBuilder html = new StringBuilder();
        HtmlTextWriter writer = new HtmlTextWriter(new StringWriter(html));

        hgc.RenderControl(writer);
        return html.ToString();
    }

    /// <summary>
    /// Same as sendmail_Admin except that the body is the HTML rendered from link by DivToHtml.
    /// </summary>
    [WebMethod]
    public bool sendmailDIV(string toadd, HtmlGenericControl link, string sub)
    {
        string emailid = System.Configuration.ConfigurationManager.ConnectionStrings["email1"].ConnectionString;
        string to = toadd; //To address    
        MailMessage message = new MailMessage();
        //Set the recipient address of the mail message    
        message.To.Add(to);
        //Set the sender address of the mail message    
        message.From = new MailAddress(emailid, sub, System.Text.Encoding.UTF8);
        //Set the subject of the mail message    
        message.Subject = sub;
        message.SubjectEncoding = System.Text.Encoding.UTF8;
        //Set the body of the mail message    
        message.Body = DivToHtml(link);
        message.BodyEncoding = System.Text.Encoding.UTF8;
        //Set the format of the mail message body as HTML    
        message.IsBodyHtml = true;
        //Set the priority of the mail message to high    
        message.Priority = MailPriority.High;

        //Instantiate a new instance of SmtpClient 
        SmtpClient smtp = new SmtpClient();
        //Set the credentials inside a NetworkCredential object    
        smtp.Credentials = new System.Net.NetworkCredential(emailid, ConfigurationManager.ConnectionStrings["pwd1"].ConnectionString.Trim());
        smtp.Port = int.Parse(ConfigurationManager.ConnectionStrings["port1"].ConnectionString.Trim());
        smtp.Host = ConfigurationManager.ConnectionStrings["smtp1"].ConnectionString.Trim();
        smtp.EnableSsl = true;
        try
        {
            smtp.Send(message);
            return true;
        }
        catch (Exception ex)
        {
            string msg = string.Empty;
            while (ex != null)
            {
                msg += ex.ToString();
                ex = ex.InnerException;
            }
            return false;
        }
    }
    /// <summary>
    /// Sends link as HTML under a fixed subject; sub is used only as the display name of the From
    /// address. Settings and result follow sendmail_Admin.
    /// </summary>
    [WebMethod]
    public bool sendmailtopartner(string toadd, string link, string sub)
    {
        string emailid = System.Configuration.ConfigurationManager.ConnectionStrings["email1"].ConnectionString;
        string to = toadd; //To address    
        MailMessage message = new MailMessage();
        //Set the recipient address of the mail message    
        message.To.Add(to);
        //Set the sender address of the mail message    
        message.From = new MailAddress(emailid, sub, System.Text.Encoding.UTF8);
        //Set the subject of the mail message    
        message.Subject = "Sample Vendor";
        // The subject here is a fixed literal regardless of sub.
        message.SubjectEncoding = System.Text.Encoding.UTF8;
        //Set the body of the mail message    
        message.Body = link;
        message.BodyEncoding = System.Text.Encoding.UTF8;
        //Set the format of the mail message body as HTML    
        message.IsBodyHtml = true;
        //Set the priority of the mail message to high    
        message.Priority = MailPriority.High;

        //Instantiate a new instance of SmtpClient 
        SmtpClient smtp = new SmtpClient();
        //Set the credentials inside a NetworkCredential object    
        smtp.Credentials = new System.Net.NetworkCredential(emailid, ConfigurationManager.ConnectionStrings["pwd1"].ConnectionString.Trim());
        smtp.Port = int.Parse(ConfigurationManager.ConnectionStrings["port1"].ConnectionString.Trim());
        smtp.Host = ConfigurationManager.ConnectionStrings["smtp1"].ConnectionString.Trim();
        smtp.EnableSsl = true;
        try
        {
            smtp.Send(message);
            return true;
        }
        catch (Exception ex)
        {
            string msg = string.Empty;
            while (ex != null)
            {
                msg += ex.ToString();
                ex = ex.InnerException;
            }
            return false;
        }
    }
    /// <summary>
    /// Sends through a separate account whose address, host and port are written in the code; only
    /// the password comes from the partnerpwd configuration entry, used untrimmed. Returns true or
    /// false like the other senders.
    /// </summary>
    [WebMethod]
    public bool sendmailtopartner_localhost(string toadd, string link, string sub)
    {
        string emailid = System.Configuration.ConfigurationManager.ConnectionStrings["email1"].ConnectionString;
        string to = toadd; //To address    
        MailMessage message = new MailMessage();
        //Set the recipient address of the mail message    
        message.To.Add(to);
        //Set the sender address of the mail message    
        message.From = new MailAddress("info@partner-mail.example", sub, System.Text.Encoding.UTF8);
        //Set the subject of the mail message    
        message.Subject = sub;
        message.SubjectEncoding = System.Text.Encoding.UTF8;
        //Set the body of the mail message    
        message.Body = link;
        message.BodyEncoding = System.Text.Encoding.UTF8;
        //Set the format of the mail message body as HTML    
        message.IsBodyHtml = true;
        //Set the priority of the mail message to high    
        message.Priority = MailPriority.High;

        //Instantiate a new instance of SmtpClient 
        SmtpClient smtp = new SmtpClient();
        //Set the credentials inside a NetworkCredential object    
        smtp.Credentials = new System.Net.NetworkCredential("info@partner-mail.example", ConfigurationManager.ConnectionStrings["partnerpwd"].ConnectionString);
        // Port 587 with EnableSsl means mail submission upgraded by STARTTLS.
        smtp.Port = 587;
        smtp.Host = "smtp.office365.com";
        smtp.EnableSsl = true;
        // Timeout is in milliseconds: Send gives up after 8 seconds instead of the default 100,
        // and that failure returns false.
        smtp.Timeout = 8000;    
        try
        {
            smtp.Send(message);
            return true;
        }
        catch (Exception ex)
        {
            string msg = string.Empty;
            while (ex != null)
            {
                msg += ex.ToString();
                ex = ex.InnerException;
            }
            return false;
        }
    }

    /// <summary>
    /// Certificate check installed by sendmailUser: accepts a server certificate only when
    /// SslPolicyErrors is None, meaning the chain, name and availability checks all passed.
    /// </summary>
    private bool RemoteServerCertificateValidationCallback(object sender,System.Security.Cryptography.X509Certificates.X509Certificate certificate,System.Security.Cryptography.X509Certificates.X509Chain chain,System.Net.Security.SslPolicyErrors sslPolicyErrors)
    {
        return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
    }

    /// <summary>
    /// Sends an HTML message using SMTP settings read from the SMS_API table in the database named
    /// by constr, instead of from configuration. Nothing is sent when that table has no rows, and
    /// the method returns no result either way.
    /// </summary>
    [WebMethod]
    // for  employee attendance status and system genrated email 
    public void sendmailUser(string toadd, string link, string sub, string constr)
    {
        // Static setting: from here on every new connection in the application domain is limited
        // to TLS 1.2.
        System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
        string smtpHost = "";
        string port = "";
        string mail = "";
        string pasword = "";
        // Only row 0 is used, even if the table holds several rows.
        DataTable dtbl = Database.ExecuteTextDataTable(constr, "Select Smtp_Name,Smtp_port,Smtp_Email,smtp_pwd  from SMS_API ");
        // With no rows the method returns without sending and without raising any error.
        if (dtbl.Rows.Count > 0)
        {
            smtpHost = dtbl.Rows[0]["Smtp_Name"].ToString();
            port = dtbl.Rows[0]["Smtp_port"].ToString();
            mail = dtbl.Rows[0]["Smtp_Email"].ToString();
            pasword = dtbl.Rows[0]["smtp_pwd"].ToString();
            // The stored address is used both as the From address and as the SMTP user name.
            string emailid = mail;
            string to = toadd; //To address    
            // toadd may hold several comma-separated addresses; an empty value throws
            // ArgumentException here, outside the try.
            MailMessage message = new MailMessage();
            //Set the recipient address of the mail message    
            message.To.Add(to);
            //Set the sender address of the mail message    
            message.From = new MailAddress(emailid, sub, System.Text.Encoding.UTF8);
            //Set the subject of the mail message    
            message.Subject = sub.Trim();
            // The subject is trimmed, but the untrimmed sub is used as the display name above.
            message.SubjectEncoding = System.Text.Encoding.UTF8;
            //Set the body of the mail message    
            message.Body = link;
            message.BodyEncoding = System.Text.Encoding.UTF8;
            message.IsBodyHtml = true;
            message.Priority = MailPriority.High;
            SmtpClient smtpClient = new SmtpClient();
            // Replaces the process-wide certificate callback on each call, so it also governs TLS
            // connections made later elsewhere in the application domain.
            ServicePointManager.ServerCertificateValidationCallback = new System.Net.Security.RemoteCertificateValidationCallback(RemoteServerCertificateValidationCallback);
            smtpClient.Credentials = new System.Net.NetworkCredential(emailid, pasword);
            // int.Parse throws FormatException for an empty or non-numeric Smtp_port value; this
            // happens outside the try, so that error reaches the caller.
            smtpClient.Port = int.Parse(port);
            smtpClient.Host = smtpHost;
            smtpClient.EnableSsl = true;
            // Timeout is in milliseconds, so Send gives up after 5 seconds.
            smtpClient.Timeout = 5000;
            try
            {
                smtpClient.Send(message);
            }
            catch (Exception ex)
            {
            }
        }
     }
}
